namespace PocketShooter
{
    /// <summary>
    /// Picks the story sequence to show and records the seen ones in the game state
    /// (PEStorySequences).
    /// </summary>
    public class StoryTellingService : AbstractService, IStoryTellingService
    {
        public StorySequenceDefinition ActiveDialogue { get; private set; }

        public bool NeedToShowDialogueAfter(UIElement element)
        {
            return ActiveDialogueNotYetSeen();
        }

        public bool NeedToShowDialogueBeforeMission(string missionID, UIElement screen)
        {
            return ActiveDialogueNotYetSeen();
        }

        /// <summary>
        /// Makes the sequence the active dialogue if it is not yet seen, otherwise clears it.
        /// </summary>
        public bool SetupSequenceToShow(string sequenceID)
        {
            ActiveDialogue = Persistency.PeStorySequences.NotYetSeen(sequenceID)
                ? Definitions.StorySequences.GetByID(sequenceID)
                : null;
            return ActiveDialogue != null;
        }

        /// <summary>
        /// Call inside a game state write. skipped does not change what is saved.
        /// </summary>
        public void SetSequenceSeen(StorySequenceDefinition sequence, bool skipped)
        {
            Persistency.PeStorySequences.SetSequenceSeen(sequence.id);
            EventMessenger.Dispatch(new StorySequenceSeenEvent());
        }

        bool ActiveDialogueNotYetSeen()
        {
            return ActiveDialogue != null && Persistency.PeStorySequences.NotYetSeen(ActiveDialogue.id);
        }
    }
}
