/*
 * Measures wall-clock seconds between two calls and logs them as an analytics event value.
 */
using UnityEngine;

namespace TELRANOR
{
	public class AnalyticsDurationLogger : MonoBehaviour
	{
		[SerializeField]
		private string eventName;
		
		private System.DateTime startTime;

		public void StartMeasure ()
		{
			startTime = System.DateTime.Now;
		}

		public void StopAndLog ()
		{
			// For example, a start at 10:00:00 and a stop at 10:00:02.5 logs 2.5.
			var duration = (float)(System.DateTime.Now - startTime).TotalSeconds;
			
			FMod.Analytics.LogEvent(eventName, duration);
		}
	}
}
