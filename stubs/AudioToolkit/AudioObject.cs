// Stand-in for the audio toolkit's AudioObject, the handle of one playing sound. There are no clips, so its
// length is 0.
public class AudioObject
{
    public AudioItem audioItem = new AudioItem();

    public float clipLength
    {
        get { return 0; }
    }
}
