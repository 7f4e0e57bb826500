/*
 * Purchasable definitions carry a cost and a level requirement.
 */
namespace PocketShooter
{
    public interface IPurchasable : System.ICloneable, IDefinition
    {
        ParamsCost ParamsCost { get; }

        ParamsLevelRequirement ParamsLevelRequirement { get; }
    }
}
