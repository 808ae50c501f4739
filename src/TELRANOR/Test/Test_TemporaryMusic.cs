/*
 * From the context menu, plays a serialized scaled clip as temporary music on the shared lifetime
 * music player.
 */
using UnityEngine;

namespace TELRANOR.Test
{
	public class Test_TemporaryMusic : MonoBehaviour
	{
		[SerializeField]
		private ScaledAudioClip scaledAudioClip;

		[ContextMenu("Test")]
		public void Test()
		{
			GameEntry.Instance.lifeTimeMusic.PlayTemporaryMusic(scaledAudioClip);
		}
	}
}
