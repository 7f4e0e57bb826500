// Stand-in for the audio toolkit's AudioItem, the settings of one audio id.
public class AudioItem
{
    public enum LoopMode
    {
        DoNotLoop = 0,
        LoopSequence = 1,
    }

    public LoopMode Loop = LoopMode.DoNotLoop;
}
