
/*
 * Evaluator IDs with explicit numbers; undefined is 0 and so the default.
 */
namespace PocketShooter
{
    public enum ParamEvaluatorID
    {
        undefined = 0,
        activeTab = 1
    }
}
