/*
 * Starts an error-reporting service with an id picked by the current environment and platform,
 * then forwards breadcrumbs, user ids and return-to-foreground notices to it. Init has to run
 * first. LeaveBreadcrumb and SetUserId skip the service until it reports itself initialized.
 * ReturnFromBackground calls it without that check.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
	public class SBSWrapper
	{
		private const string SBS_ID_CI_IOS = "YOUR_SBS_ID_CI_IOS";
		private const string SBS_ID_DEVELOPMENT_IOS = "YOUR_SBS_ID_DEVELOPMENT_IOS";
		private const string SBS_ID_STAGING_IOS = "YOUR_SBS_ID_STAGING_IOS";
		private const string SBS_ID_PRODUCTION_IOS = "YOUR_SBS_ID_PRODUCTION_IOS";
		private const string SBS_ID_CI_ANDROID = "YOUR_SBS_ID_CI_ANDROID";
		private const string SBS_ID_DEVELOPMENT_ANDROID = "YOUR_SBS_ID_DEVELOPMENT_ANDROID";
		private const string SBS_ID_STAGING_ANDROID = "YOUR_SBS_ID_STAGING_ANDROID";
		private const string SBS_ID_PRODUCTION_ANDROID = "YOUR_SBS_ID_PRODUCTION_ANDROID";

		/// <summary>
		/// Keys join the environment and platform names, so "staging" + "Android" gives
		/// "stagingAndroid"; only the editor environment lists the desktop editor platforms, and
		/// the editor and design environments share the CI ids.
		/// </summary>
		private static readonly Dictionary<string, string> SbsIds = new Dictionary<string, string> {
			{ EnvironmentType.editor.ToString() + RuntimePlatform.IPhonePlayer  , SBS_ID_CI_IOS },
			{ EnvironmentType.editor.ToString() + RuntimePlatform.WindowsEditor , SBS_ID_CI_IOS },
			{ EnvironmentType.editor.ToString() + RuntimePlatform.OSXEditor     , SBS_ID_CI_IOS },
			{ EnvironmentType.design.ToString() + RuntimePlatform.IPhonePlayer  , SBS_ID_CI_IOS },
			{ EnvironmentType.development.ToString() + RuntimePlatform.IPhonePlayer, SBS_ID_DEVELOPMENT_IOS },
			{ EnvironmentType.staging.ToString() + RuntimePlatform.IPhonePlayer , SBS_ID_STAGING_IOS },
			{ EnvironmentType.production.ToString() + RuntimePlatform.IPhonePlayer, SBS_ID_PRODUCTION_IOS },
			{ EnvironmentType.editor.ToString() + RuntimePlatform.Android       , SBS_ID_CI_ANDROID },
			{ EnvironmentType.design.ToString() + RuntimePlatform.Android       , SBS_ID_CI_ANDROID },
			{ EnvironmentType.development.ToString() + RuntimePlatform.Android  , SBS_ID_DEVELOPMENT_ANDROID },
			{ EnvironmentType.staging.ToString() + RuntimePlatform.Android      , SBS_ID_STAGING_ANDROID },
			{ EnvironmentType.production.ToString() + RuntimePlatform.Android   , SBS_ID_PRODUCTION_ANDROID },
		};

		public static void Init(){
			string sbsIdKey = Config.Enviroment.ToString () + Application.platform.ToString ();
			string sbsId;
			// A pair missing from the table, such as development in a desktop editor, logs an
			// error and leaves the service uninitialized.
			if (!SbsIds.TryGetValue (sbsIdKey, out sbsId)) {
				Debug.LogError ("sbs: environment+platform not supported " + sbsIdKey);
				return;
			}

			PSAssert.ValidString (sbsId, "sbs: invalid id for environment+platform " + sbsIdKey);
			Alsanor.Services.ErrorAnalytics.ErrorAnalytics.Init (sbsId, 50);
			PSAssert.Validate (Alsanor.Services.ErrorAnalytics.ErrorAnalytics.isInitialized, "sbs: not initialized");
		}

		public static void LeaveBreadcrumb(string msg)
		{
			if (Alsanor.Services.ErrorAnalytics.ErrorAnalytics.isInitialized) {
				Alsanor.Services.ErrorAnalytics.ErrorAnalytics.AddBreadcrumb (msg);
			}
		}

		public static void SetUserId(string id){
			PSDebug.Log ("sbs: trying to set user id: " + id);
			PSAssert.ValidString(id, "sbs: invalid user id string");
			// The guard below skips the update when Init has not succeeded.
			PSAssert.Validate (Alsanor.Services.ErrorAnalytics.ErrorAnalytics.isInitialized, "sbs: not initialized");

			if (Alsanor.Services.ErrorAnalytics.ErrorAnalytics.isInitialized) {
				Alsanor.Services.ErrorAnalytics.ErrorAnalytics.UpdateCustomUserId (id);
			}
		}

		public static void ReturnFromBackground(){
			Alsanor.Services.ErrorAnalytics.ErrorAnalytics.NotifyStart ();
		}
	}
}
