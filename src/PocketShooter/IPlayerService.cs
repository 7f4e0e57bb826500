/*
 * Exposes the current player, affordability checks and XP left to the next level; events announce
 * player and XP changes.
 */
using System;

namespace PocketShooter
{
    public interface IPlayerService : IService
    {
        event Action PlayerChanged;
        event Action<int> PlayerXpChanged;

        SMPlayer Player { get; }

        void Update();

        bool CanAfford(Currency value);

        int CalculateRemainingXPUntilNextLevel();
    }
}
