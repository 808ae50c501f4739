/*
 * Holds button handlers for a demo scene. It turns analytics tracking off on Awake, loads the next
 * or the main scene, requests notification permission, wipes saved data and PlayerPrefs, and can
 * turn tracking back on.
 */
namespace TELRANOR.Test
{
	using FENRADEX.Core.Architecture.WritableData;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public class DemoSceneController : MonoBehaviour
	{
		[SerializeField]
		private string mainSceneName = "Main";

		public void Awake()
		{
			FMod.Analytics.doNotTrack = true;
		}

		public void RequestRealNotificationPermission()
		{
			RealNotificationsManager.RequestPermission();
		}

		public void LoadTheNextScene()
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
		}

		public void LoadTheMainScene()
		{
			SceneManager.LoadScene(mainSceneName);
		}

		public void ClearAllData()
		{
			WritableDataManagerProvider.GetManager().DeleteAllData();
			// Save writes the deletion to disk at once instead of waiting for a normal quit.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		public void TrackAnalytics()
		{
			FMod.Analytics.doNotTrack = false;
		}
	}
}
