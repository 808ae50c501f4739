/*
 * Drives a feedback popup whose email and feedback text are saved to PlayerPrefs as the user types
 * and restored when it is enabled, so drafts survive closing it. Submit starts a coroutine that
 * clears an invalid email, shows a sending status, and waits on FeedbackSender. It then reads the
 * static LastResultSuccess to show success or failure. A successful send empties and saves the
 * feedback and counts toward a cap that fires an event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace TELRANOR
{
	public class DirectFeedbackPopup : MonoBehaviour
	{
		[Space]
		[SerializeField] private InputField emailInputField = default;
		[SerializeField] private InputField feedbackInputField = default;
		[SerializeField] private Text sendingStatusText = default;
		[SerializeField] private Button submitButton = default;

		[Space]
		[SerializeField, Multiline] private string sendingPrompt;
		[SerializeField, Multiline] private string successPrompt;
		[SerializeField, Multiline] private string failPrompt;

		/// <summary>
		/// Compared with &gt;= after every submit and never reset here, so once reached the event
		/// fires again after each later submit, success or not.
		/// </summary>
		[SerializeField] private int maxSuccessSubmits = 10;

		[Space]
		[SerializeField] private UnityEvent onStartSending = new UnityEvent();
		[SerializeField] private UnityEvent onFinishSending = new UnityEvent();
		[SerializeField] private UnityEvent onMaxedSuccessSubmits = new UnityEvent();
		
		private int successSubmitsCount;

		private const string EmailKey = "FeedbackEmail";
		private const string FeedbackContentKey = "FeedbackContent";
		
		public void Awake()
		{
			// Hooked in Awake so every edit saves its draft at once.
			feedbackInputField.onValueChanged.AddListener(OnFeedbackChanged);
			emailInputField.onValueChanged.AddListener(OnEmailChanged);
		}

		public void OnEnable()
		{
			LoadEmailAddress();
			LoadContent();
			// Sets the submit button's state from the restored text.
			OnFeedbackChanged(feedbackInputField.text);
		}

		public void Submit()
		{
			StartCoroutine(SubmitCoroutine());
		}

		IEnumerator SubmitCoroutine()
		{
			if (emailInputField.text.IsValidEmail())
			{
				SaveEmailAddress();
			}
			else
			{
				// An invalid address is blanked, so the feedback goes out with an empty email.
				emailInputField.text = String.Empty;
			}

			onStartSending.Invoke();
			sendingStatusText.text = sendingPrompt;

			yield return FeedbackSender.SendUserFeedBack(emailInputField.text, feedbackInputField.text);

			if (FeedbackSender.LastResultSuccess)
			{
				sendingStatusText.text = successPrompt;
				feedbackInputField.text = String.Empty;
				// Saves the now-empty field so the sent text is not restored next time.
				SaveContent();
				successSubmitsCount++;
			}
			else
			{
				sendingStatusText.text = failPrompt;
			}

			onFinishSending.Invoke();

			if (successSubmitsCount >= maxSuccessSubmits)
			{
				onMaxedSuccessSubmits.Invoke();
			}
		}
		
		void OnEmailChanged(string value)
		{
			SaveEmailAddress();
		}

		void OnFeedbackChanged(string value)
		{
			var trimmedContent = value.Trim();
			// Whitespace-only feedback counts as empty and keeps the button disabled.
			submitButton.interactable = trimmedContent != String.Empty;
			SaveContent();
		}

		void LoadEmailAddress()
		{
			emailInputField.text = PlayerPrefs.GetString(EmailKey, String.Empty);
		}

		void SaveEmailAddress()
		{
			// Stored trimmed, so reloading drops surrounding spaces.
			PlayerPrefs.SetString(EmailKey, emailInputField.text.Trim());
		}

		void LoadContent()
		{
			feedbackInputField.text = PlayerPrefs.GetString(FeedbackContentKey, String.Empty);
		}

		void SaveContent()
		{
			PlayerPrefs.SetString(FeedbackContentKey, feedbackInputField.text.Trim());
		}
	}
}
