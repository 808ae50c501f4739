/*
 * Persistent single instance that reports scores to two platform leaderboards, one for the most
 * recent score and one for the best.
 */
namespace FMod {
	using UnityEngine.Serialization;
	using UnityEngine;

	public class SocialScore : MonoBehaviour {
		public static SocialScore Instance { get; private set; }

		[SerializeField]
		[FormerlySerializedAs("leaderboardId")]
		MString mostRecentLeaderboardId;

		[SerializeField]
		MString bestScoreLeaderboardId;

		public void Awake() {
			if (Instance == null) {
				Instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else {
				// Duplicates created by later scene loads destroy themselves.
				DestroyImmediate(gameObject);
			}
		}

		public void SubmitMostRecentScore(long score) {
			// Scores are sent only on non-iOS device builds; in the editor and on iPhone they are
			// only logged.
			if (Application.platform != RuntimePlatform.IPhonePlayer && !Application.isEditor) {
				Social.ReportScore(score, mostRecentLeaderboardId, null);
			}
			else {
				Debug.Log($"Submitted most recent score: {score}");
			}
		}

		public void SubmitBestScore(long score) {
			if (Application.platform != RuntimePlatform.IPhonePlayer && !Application.isEditor) {
				Social.ReportScore(score, bestScoreLeaderboardId, null);
			}
			else {
				Debug.Log($"Submitted best score: {score}");
			}
		}
	}
}
