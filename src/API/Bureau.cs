using PocketShooter;

namespace API
{
    /// <summary>
    /// The bureau screen's actions: each state change runs inside a GameStateService write.
    /// </summary>
    public static class Bureau
    {
        /// <summary>
        /// Gives each bureau slot unlocked since the last call its mission, starting its decryption.
        /// </summary>
        public static void InitializeSlots()
        {
            ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    ServiceLocator.Get<BureauMissionsService>().InitializeSlots();
                }
            );
        }

        /// <summary>
        /// Pays the cost to finish the slot decrypting now. Returns false and charges nothing when
        /// the player cannot pay.
        /// </summary>
        public static bool TrySpeedUpDecryption(Currency cost)
        {
            return ServiceLocator.Get<GameStateService>().Write(() =>
                {
                    PlayerService playerService = ServiceLocator.Get<PlayerService>();
                    if (!playerService.CanAfford(cost))
                    {
                        return false;
                    }

                    BureauMissionsService service = ServiceLocator.Get<BureauMissionsService>();
                    int secondsRemaining = (int)service.GetRemainingDecryptionTime().TotalSeconds;
                    playerService.Charge(cost);
                    service.SpeedUpDecryption();
                    TrackingService.TrackSpendingAction(SpendingActionVOFactory.SpeedupBureau(cost, secondsRemaining));
                    return true;
                }
            );
        }
    }
}
