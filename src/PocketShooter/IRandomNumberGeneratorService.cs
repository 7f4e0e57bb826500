/*
 * Random integers within a given range and random percentages as floats.
 */
namespace PocketShooter
{
    public interface IRandomNumberGeneratorService : IService
    {
        int GetRandomInteger(int rangeStart, int rangeEnd);
        float GetRandomPercentage();
    }
}
