/*
 * Holds process-wide static settings: an app name, the selected player ID, an AI switch and flags
 * that switch bullet spawning, muzzle flashes and bullet visuals on or off.
 */
namespace PocketShooter
{
    public static class Global
    {
        public static string AppName = "Max Ammo";
        public static string SelectedPlayerID = "assault";
        public static bool ProcessAI = true;
        public static bool DebugVFX = true;
        public static bool DebugBullets = true;
        public static bool DebugHitVFX = true;
        public static bool DebugHitTextVFX = true;
        public static bool DebugBulletsVFX = true;
        public static bool DebugBulletsFlash = true;
    }
}
