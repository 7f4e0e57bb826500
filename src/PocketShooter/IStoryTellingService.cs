/*
 * Decides when story dialogue must show after UI elements or before a mission, and prepares a
 * sequence by ID.
 */
namespace PocketShooter
{
    public interface IStoryTellingService : IService
    {
        StorySequenceDefinition ActiveDialogue { get; }
        bool NeedToShowDialogueAfter(UIElement element);
        bool NeedToShowDialogueBeforeMission(string missionID, UIElement screen);
        bool SetupSequenceToShow(string sequenceID);
    }
}
