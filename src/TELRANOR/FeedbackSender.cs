/*
 * Sends user feedback as a form post. SendUserFeedBack takes a UserData snapshot of device,
 * locale, version and game progress and fills form fields under fixed entry names. It posts them
 * and yields until the request ends. The outcome is stored in the static LastResultSuccess, which
 * callers read after the coroutine finishes. UserData is built only through GetCurrentUserData,
 * which reads GameEntry.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace TELRANOR
{
	public static class FeedbackSender
	{
		/// <summary>
		/// Holds only the outcome of the most recently finished send.
		/// </summary>
		public static bool LastResultSuccess { get; private set; }

		const string GoogleFormUrl =
			"https://docs.google.com/forms/d/e/YOUR_FORM_ID/formResponse";

		const string EntryFeedback = "entry.1720821450";
		const string EntryEmail = "entry.222384669";
		const string EntryDeviceId = "entry.1502039598";
		const string EntryDeviceModel = "entry.2020331214";
		const string EntryDeviceOS = "entry.605231244";
		const string EntryLanguage = "entry.1978721657";
		const string EntryCountry = "entry.959450588";
		const string EntryTimeZone = "entry.97873184";
		const string EntryAppVersion = "entry.1720858054";
		const string EntryAppVersionName = "entry.1818321564";
		const string EntryCollectsCount = "entry.1608153800";
		const string EntryCatsCount = "entry.1738700927";
		const string EntryEngagementDays = "entry.1654196079";

		public static IEnumerator SendUserFeedBack(string email, string feedback)
		{
			var wwwForm = GetWWWForm(email, feedback, UserData.GetCurrentUserData());

			// The using block disposes the request once the result is read, on failure as well.
			using (var w = UnityWebRequest.Post(GoogleFormUrl, wwwForm))
			{
				yield return w.SendWebRequest();

				// Either a transport failure or an HTTP error status counts as failure; anything
				// else is success.
				if (w.isNetworkError || w.isHttpError)
				{
					LastResultSuccess = false;
					Debug.LogFormat("Sending feedback failed, {0}", w.error);
				}
				else
				{
					LastResultSuccess = true;
					Debug.Log("Sending feedback succeeded");
				}
			}

			// Yields one more frame before the coroutine ends.
			yield return null;
		}

		static WWWForm GetWWWForm(string email, string feedback, UserData userData)
		{
			var form = new WWWForm();

			form.AddField(EntryFeedback, feedback);
			form.AddField(EntryEmail, email);
			form.AddField(EntryDeviceId, userData.DeviceId);
			form.AddField(EntryDeviceModel, userData.DeviceModel);
			form.AddField(EntryDeviceOS, userData.DeviceOS);
			form.AddField(EntryLanguage, userData.Language);
			form.AddField(EntryCountry, userData.Country);
			form.AddField(EntryTimeZone, userData.TimeZone);
			form.AddField(EntryAppVersion, userData.AppVersion);
			form.AddField(EntryAppVersionName, userData.AppVersionName);
			// Counts go out as decimal text, since form fields take strings.
			form.AddField(EntryCollectsCount, userData.CollectsCount.ToString());
			form.AddField(EntryCatsCount, userData.CatsCount.ToString());
			form.AddField(EntryEngagementDays, userData.EngagementDays.ToString());

			return form;
		}
	}

	public class UserData
	{
		/// <summary>
		/// The private constructor means instances only come from GetCurrentUserData.
		/// </summary>
		private UserData()
		{
		}

		public string Time { get; private set; }
		public string DeviceId { get; private set; }
		public string DeviceModel { get; private set; }
		public string DeviceOS { get; private set; }
		public string Language { get; private set; }
		public string Country { get; private set; }
		public string TimeZone { get; private set; }
		public string AppVersion { get; private set; }
		public string AppVersionName { get; private set; }
		public int CollectsCount { get; private set; }
		public int CatsCount { get; private set; }
		public int EngagementDays { get; private set; }

		public static UserData GetCurrentUserData()
		{
			return new UserData()
			{
				Time = DateTime.Now.ToString(),
				DeviceId = SystemInfo.deviceUniqueIdentifier,
				DeviceModel = SystemInfo.deviceModel,
				DeviceOS = SystemInfo.operatingSystem,
				Language = Application.systemLanguage.ToString(),
				Country = GetCountry(),
				TimeZone = GetTimeZone(),
				AppVersion = Application.version,
				AppVersionName = "rl-1-1-2",
				CatsCount = GameEntry.Instance.playerDataObject.Data.catsData.Count,
				CollectsCount = GameEntry.Instance.lowPlayerDataObject.Data.collectsCount,
				EngagementDays = GameEntry.Instance.lowPlayerDataObject.Data.EngagementDays
			};
		}

		static string GetCountry()
		{
			return "<Unkown>";
		}

		static string GetTimeZone()
		{
			try
			{
				// If the lookup throws, the "<Unkown>" placeholder is sent instead.
				return System.TimeZone.CurrentTimeZone.StandardName;
			}
			catch (Exception)
			{
				return "<Unkown>";
			}
		}
	}
}
