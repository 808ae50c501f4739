/*
 * Logs either the configured event with its set value, or a named event with value 1.
 */
using UnityEngine;

namespace FMod
{
	public class AnalyticsLogger : MonoBehaviour
	{
		[SerializeField]
		private string eventName;
		
		[SerializeField]
		private float valueToSum = 1;

		public void LogEvent ()
		{
			Analytics.LogEvent(eventName, valueToSum);
		}
		
		/// <summary>
		/// The given name replaces the field, and the value is fixed at 1.
		/// </summary>
		public void LogEvent (string eventName)
		{
			Analytics.LogEvent(eventName, 1);
		}
	}
}
