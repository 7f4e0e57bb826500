/*
 * Base service lifecycle: Start plus a pause callback taking a bool; settings services add load
 * and save.
 */
using UnityEngine;

namespace PocketShooter
{
	public interface IService
	{
		void Start();
		void OnApplicationPause(bool pause);
	}

	public interface ISettingsService : IService
	{
		void LoadSettings();
		void SaveSettings();
	}
}
