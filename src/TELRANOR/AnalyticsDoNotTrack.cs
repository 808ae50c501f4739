/*
 * Sets the analytics doNotTrack flag to true when the object awakes.
 */
using FMod;
using UnityEngine;

namespace TELRANOR
{
	public class AnalyticsDoNotTrack : MonoBehaviour
	{
		public void Awake ()
		{
			Analytics.doNotTrack = true;
		}
	}
}
