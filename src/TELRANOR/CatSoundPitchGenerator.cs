/*
 * Returns a random pitch from Unity's float Random.Range, between 0.5 and 3 inclusive.
 */
using UnityEngine;

namespace TELRANOR
{
	public static class CatSoundPitchGenerator
	{
		#region Const
		private const float PitchMin = 0.5f;
		private const float PitchMax = 3f;
		#endregion

		#region Public Functions
		public static float GetRandomPitch()
		{
			return UnityEngine.Random.Range(PitchMin, PitchMax);
		}
		#endregion
	}
}
