/*
 * Opens the Facebook app request dialog with the configured message and title. It then writes the
 * recipient count into an optional Text, using resultMessage as the format.
 */
namespace FMod {
	using UnityEngine;
	using Facebook.Unity;
	using UnityEngine.UI;

	public class FacebookAppRequestLauncher : MonoBehaviour {
		[SerializeField] private string message;
		[SerializeField] private Text resultText;
		[SerializeField] private string title = "Invite friends";
		[SerializeField] private string resultMessage = "{0} invitations sent!";

		public void ShowAppRequestUI() {
			try {
				FB.AppRequest(message, title: title, callback: OnRequestResult);
			}
			catch (System.Exception e) {
				Debug.LogException(e);
			}
		}

		void OnRequestResult(IAppRequestResult rs) {
			Debug.Log(string.Format("{0} {1} {2}", rs.Cancelled, rs.Error, rs.RawResult));
			// Any non-empty error returns here, so the Text keeps its previous content.
			if (rs.Error != null && rs.Error != string.Empty) {
				return;
			}
			// Recipients are counted by iterating To; a null To shows 0.
			int totalTo = 0;
			if (rs.To != null) {
				foreach (var user in rs.To) {
					totalTo++;
				}
			}
			if (resultText != null) {
				resultText.text = string.Format(resultMessage, totalTo);
			}
		}
	}
}
