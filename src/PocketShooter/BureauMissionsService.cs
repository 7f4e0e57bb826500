using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    /// <summary>
    /// The bureau's slots, kept in the game state's PEBureauMissions: one per bureau slot unlocked
    /// (UnlockService), each holding a bureau mission and a reward once it is decrypted. The slots
    /// decrypt one after another, each for the minutes of the "bureau_decryption" XP row at the
    /// player's level; gems (the "bureau_speedup" equation of the seconds left) finish the slot
    /// decrypting now.
    /// </summary>
    public class BureauMissionsService : AbstractService, IBureauMissionsService
    {
        private const string DECRYPTION_TIME = "bureau_decryption";
        private const string SPEEDUP_EQUATION = "bureau_speedup";

        public int DecryptionTimeForPlayerLevelInMinutes
        {
            get
            {
                int level = ServiceLocator.Get<IPlayerService>().Player.Level;
                return Definitions.XPs.GetByID(DECRYPTION_TIME).GetXpForLevel(level);
            }
        }

        public int DecryptedSlotsCount
        {
            get { return GetBureauSlots().Count(slot => slot.IsDecrypted); }
        }

        public List<BureauSlot> GetBureauSlots()
        {
            return Persistency.PeBureauMissions.Slots;
        }

        public IEnumerable<BureauSlot> GetSlotsInFuture()
        {
            return GetBureauSlots().Where(slot => !slot.IsDecrypted);
        }

        public BureauMissionDefinition GetBureauMissionDefinition(BureauSlot slot, DifficultyModifier difficulty)
        {
            return Definitions.BureauMissions.All.Find(
                mission => mission.id == slot.BureauMissionDefinitionID && mission.difficulty == difficulty);
        }

        /// <summary>
        /// Until the slot decrypting now is done; zero once every slot is decrypted.
        /// </summary>
        public TimeSpan GetRemainingDecryptionTime()
        {
            DateTime now = ServiceLocator.Get<IScheduler>().UtcNow;
            return GetSlotsInFuture().Select(slot => slot.DateDecryptionWillFinish - now).DefaultIfEmpty(TimeSpan.Zero).Min();
        }

        public Currency SpeedupCosts()
        {
            string error = string.Empty;
            int secondsLeft = (int)GetRemainingDecryptionTime().TotalSeconds;
            return Currency.Money((int)EquationSolver.Solve(SPEEDUP_EQUATION, secondsLeft, ref error));
        }

        /// <summary>
        /// Adds a slot for each bureau slot unlocked since the last call, with a random bureau
        /// mission and one of its rewards. A new slot starts decrypting when the last one is done,
        /// or now when none is decrypting.
        /// </summary>
        public void InitializeSlots()
        {
            List<BureauSlot> slots = GetBureauSlots();
            DateTime now = ServiceLocator.Get<IScheduler>().UtcNow;
            TimeSpan decryptionTime = TimeSpan.FromMinutes(DecryptionTimeForPlayerLevelInMinutes);
            var random = ServiceLocator.Get<IRandomNumberGeneratorService>();

            while (slots.Count < ServiceLocator.Get<IUnlockService>().GetAmountOfUnlockedBureauSlots())
            {
                DateTime start = slots.Select(slot => slot.DateDecryptionWillFinish).Where(time => time > now).DefaultIfEmpty(now).Max();
                BureauMissionDefinition mission = Definitions.BureauMissions.All.Where(m => m.difficulty == DifficultyModifier.normal).Random();
                int rewardIndex = random.GetRandomInteger(0, mission.reward.Length);
                slots.Add(new BureauSlot
                {
                    DateDecryptionWillFinish = start + decryptionTime,
                    BureauMissionDefinitionID = mission.id,
                    RewardID = mission.reward[rewardIndex],
                    RewardAmount = mission.amount[rewardIndex]
                });
            }
        }

        /// <summary>
        /// Finishes the slot decrypting now; the slots after it move up by the same time.
        /// </summary>
        public void SpeedUpDecryption()
        {
            TimeSpan remainingDecryptionTime = GetRemainingDecryptionTime();
            foreach (BureauSlot slot in GetSlotsInFuture().ToList())
            {
                slot.SpeedupDecryption(remainingDecryptionTime);
            }
        }
    }
}
