/*
 * Wraps Unity's global random generator, seeding it from the scheduler's UTC time at Start.
 */
using UnityEngine;

namespace PocketShooter
{
    public class RandomNumberGeneratorService : AbstractService, IRandomNumberGeneratorService
    {
        public RandomNumberGeneratorService()
        {
        }

        public override void Start()
        {
            UnityEngine.Random.seed = (int)ServiceLocator.Get<IScheduler>().UtcNow.Ticks;
        }

        public int GetRandomInteger(int min, int max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public float GetRandomPercentage()
        {
            // Integer Range(0, 100) excludes 100, so results run from 0.00 to 0.99 in steps of
            // 0.01.
            return UnityEngine.Random.Range(0, 100) / 100f;
        }

    }
}
