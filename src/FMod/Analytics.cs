/*
 * The game's analytics. Events and screens are written to the log as "Analytics: ..." lines. They
 * are held in a cache until FlushCache is first called (once the Facebook SDK is ready), then
 * written as they come. Nothing is logged or cached while doNotTrack is set.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace FMod
{
	public static class Analytics
	{
		public static bool doNotTrack;

		private static List<string> cache = new List<string>();

		public static void LogEvent (string eventName, float value = 0, Dictionary<string, object> parameters = null)
		{
			string line = string.Format(CultureInfo.InvariantCulture, "event {0} value={1}", eventName, value);
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					line += string.Format(CultureInfo.InvariantCulture, " {0}={1}", parameter.Key, parameter.Value);
				}
			}

			Log(line);
		}

		public static void SetScreen (string screenName, string screenClass)
		{
			Log(string.Format("screen {0} class={1}", screenName, screenClass));
		}

		public static void ClearScreen (string screenClass)
		{
			Log(string.Format("clear screen class={0}", screenClass));
		}

		public static void LogSE_CompleteTutorial (bool completed)
		{
			LogEvent("tutorial_complete", 1, new Dictionary<string, object> { { "completed", completed } });
		}

		/// <summary>
		/// Writes what was cached, unless doNotTrack is set, and ends caching.
		/// </summary>
		public static void FlushCache ()
		{
			if (cache == null)
				return;

			var lines = cache;
			cache = null;
			if (!doNotTrack)
			{
				lines.ForEach(Write);
			}
		}

		private static void Log (string line)
		{
			if (doNotTrack)
				return;

			if (cache != null)
				cache.Add(line);
			else
				Write(line);
		}

		private static void Write (string line)
		{
			Debug.Log("Analytics: " + line);
		}
	}
}
