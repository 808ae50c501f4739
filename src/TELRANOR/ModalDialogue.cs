/*
 * Reusable modal popup. Show fills the title, content and button text, stores the ok and cancel
 * callbacks, optionally freezes time and plays an open sound. The UI then calls OnClosed, which
 * schedules ProceedClose through the coroutine helper. ProceedClose restores the time scale and
 * runs the cancel callback if IsCancelled was set, otherwise the ok callback. Show resets
 * IsCancelled, so the cancel path must set it between Show and OnClosed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class ModalDialogue : MonoBehaviour
    {
        [System.Serializable]
        public struct DialogueInfo
        {
            public string title;
            [Multiline]
            public string content;
            public string okButton;
            [Space]
            public bool hasCloseButton;
            [Space]
            public AudioSource openSound;
            [Space]
            public bool freezeTime;

            /// <summary>
            /// Only the OK label is filled in; the other fields keep their defaults: no close
            /// button, no time freeze and the default open sound.
            /// </summary>
            public static DialogueInfo Default
            {
                get
                {
                    return new DialogueInfo()
                    {
                        okButton = "OK"
                    };
                }
            }
        }

        #region Inspector

        [SerializeField] private Text title;
        [SerializeField] private Text content;
        [SerializeField] private Text okButtonText;

        [SerializeField] private GameObject closeButton;

        [Space]
        [SerializeField] private AudioSource defaultOpenSound;

        #endregion

        private Action okCallback;
        private Action cancelledCallback;

        /// <summary>
        /// Makes a second OnClosed for the same Show log an error and return.
        /// </summary>
        private bool isShowing = false;

        private DialogueInfo currentDialogueInfo;

        public bool IsCancelled { get; set; }

        public void Show(DialogueInfo dialogueInfo, Action okCallback = null, Action cancelledCallback = null)
        {
            currentDialogueInfo = dialogueInfo;

            IsCancelled = false;
            title.text = dialogueInfo.title.ToUpper();
            content.text = dialogueInfo.content;
            okButtonText.text = dialogueInfo.okButton;

            closeButton.gameObject.SetActive(dialogueInfo.hasCloseButton);

            this.okCallback = okCallback;
            this.cancelledCallback = cancelledCallback;

            if (dialogueInfo.freezeTime)
            {
                // ProceedClose sets the time scale back to exactly 1, not to whatever it was
                // before.
                Time.timeScale = 0;
            }

            gameObject.SetActive(true);

            // A dialog with no sound of its own falls back to defaultOpenSound.
            if (dialogueInfo.openSound == null)
            {
                defaultOpenSound.Play();
            }
            else
            {
                dialogueInfo.openSound.Play();
            }

            isShowing = true;
        }

        public void OnClosed()
        {
            if (isShowing == false)
            {
                Debug.LogError("OnClosed when not showing");
                return;
            }

            // Cleared before ProceedClose is scheduled, so a repeated OnClosed is rejected even
            // before the callbacks run.
            isShowing = false;
            GameEntry.Instance.coroutineHelper.Execute(CoroutineHelper.DoInNextFrame(ProceedClose));
        }

        private void ProceedClose()
        {
            // Reads the info stored by Show, so only dialogs that froze time unfreeze it.
            if (currentDialogueInfo.freezeTime)
            {
                Time.timeScale = 1;
            }

            if (IsCancelled == false)
            {
                if (okCallback != null)
                {
                    okCallback();
                }
            }
            else
            {
                if (cancelledCallback != null)
                {
                    cancelledCallback();
                }
            }
        }
    }
}
