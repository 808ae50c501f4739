/*
 * Shows the shared modal dialogue with a serialized DialogueInfo from the context menu, passing
 * null for both remaining arguments.
 */
using UnityEngine;

namespace TELRANOR.Test
{
	public class Test_General : MonoBehaviour
	{
		[SerializeField]
		private ModalDialogue.DialogueInfo dialogueInfo;

		[ContextMenu("ShowDialogue")]
		public void ShowDialogue()
		{
			GameEntry.Instance.modalDialogue.Show(dialogueInfo, null, null);
		}
	}
}
