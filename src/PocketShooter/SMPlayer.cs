namespace PocketShooter
{
    /// <summary>
    /// The player as the game shows it, read from the saved player state.
    /// </summary>
    public class SMPlayer
    {
        readonly PEPlayer _player;

        public SMPlayer(PEPlayer player)
        {
            _player = player;
        }

        public int Level
        {
            get { return _player.Level; }
        }
    }
}
