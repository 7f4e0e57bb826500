/*
 * Copies the music and sound-effect switches between the device settings store and the audio
 * system. LoadSettings applies the stored values; SaveSettings stores the current ones and writes
 * them out.
 */
using UnityEngine;

namespace PocketShooter
{
    public class SettingsService : AbstractService, ISettingsService
    {
        public void LoadSettings()
        {
            Audio.ToggleMusic( DevicePersistency.Settings.MusicEnabled );
            Audio.ToggleSFX( DevicePersistency.Settings.SFXEnabled);
        }

        public void SaveSettings()
        {
            DevicePersistency.Settings.MusicEnabled = Audio.BGMEnabled;
            DevicePersistency.Settings.SFXEnabled   = Audio.SFXEnabled;
            DevicePersistency.Save();
        }
    }
}
