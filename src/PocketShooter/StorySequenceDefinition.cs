using System;

namespace PocketShooter
{
    [Serializable]
    public class StorySequenceDefinition : Definition
    {
        /// <summary>
        /// The index of the sequence in the saved bit set of seen sequences (PEStorySequences),
        /// so it must be unique and must not change once saves exist.
        /// </summary>
        [MustBeNonnegativeInt]
        protected int sid;

        public StorySequenceDefinition() { }

        public int Sid { get { return sid; } }
    }
}
