using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsServiceTests : EngineTest
    {
        [Fact]
        public void SavedAudioSettingsComeBackOnLoad()
        {
            new GameObject("GameController").AddComponent<GameController>();
            var settings = ServiceLocator.Get<SettingsService>();
            Audio.ToggleMusic(false);
            Audio.ToggleSFX(true);

            settings.SaveSettings();
            Audio.ToggleMusic(true);
            Audio.ToggleSFX(false);
            settings.LoadSettings();

            Assert.False(Audio.BGMEnabled);
            Assert.True(Audio.SFXEnabled);
            Assert.Contains("\"MusicEnabled\": false", System.IO.File.ReadAllText(System.IO.Path.Combine(Application.persistentDataPath, "device_persistency.json")));
        }
    }
}
