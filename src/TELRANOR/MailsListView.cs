/*
 * Feeds the player's mails to an EnhancedScroller, newest first, with a spacer cell above and
 * below. It keeps the saved mail list object read at Awake and reloads the scroller whenever a
 * mail is unlocked. The template cells in the scene are hidden at Awake, and the scroller provides
 * cell instances from them.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

namespace TELRANOR
{
    [RequireComponent(typeof(EnhancedScroller))]
    public class MailsListView : MonoBehaviour, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Filled by Reset when the component is added or reset in the editor; RequireComponent
        /// guarantees the scroller exists.
        /// </summary>
        [SerializeField, HideInInspector] private EnhancedScroller enhancedScroller;

        [SerializeField] private MailThumbnailViewCell mailThumbnailViewCell;
        [SerializeField] private EnhancedScrollerCellView additionalView;

        [Space]
        [SerializeField] private float topAdditionViewHeight;
        [SerializeField] private float bottomAdditionViewHeight;
        [SerializeField] private float thumbnailHeight;

        /// <summary>
        /// Refers to the same list object as the player data, so its Count reflects mails added
        /// later.
        /// </summary>
        private List<MailData> mailsData;

        #region MonoBehaviour Callbacks

        public void Reset()
        {
            enhancedScroller = GetComponent<EnhancedScroller>();
        }

        public void Awake()
        {
            mailThumbnailViewCell.gameObject.SetActive(false); // Should just be a prefab
            additionalView.gameObject.SetActive(false); // Should just be a prefab

            this.mailsData = GameEntry.Instance.playerDataObject.Data.mails;
        }

        public void Start()
        {
            // The delegate is set in Start, after Awake has read mailsData.
            enhancedScroller.Delegate = this;
            MailHelper.OnMailUnlocked += MailHelper_OnMailUnlocked;
        }

        public void OnDestroy()
        {
            MailHelper.OnMailUnlocked -= MailHelper_OnMailUnlocked;
        }

        #endregion

        private void MailHelper_OnMailUnlocked(MailInfo mailInfo)
        {
            enhancedScroller.ReloadData();
        }

        #region IEnhancedScrollerDelegate

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            EnhancedScrollerCellView cellView;

            // Index 0 is the top spacer and Count + 1 the bottom one.
            if (dataIndex == 0 || dataIndex == mailsData.Count + 1) // Addition view
            {
                cellView = scroller.GetCellView(additionalView);
            }
            else // Real View
            {
                cellView = scroller.GetCellView(mailThumbnailViewCell);

                // Reverses the order: with 3 mails, dataIndex 1 maps to mailsData[2] (the latest)
                // and dataIndex 3 to mailsData[0].
                int originalIndex = mailsData.Count - dataIndex;
                (cellView as MailThumbnailViewCell).SetData(mailsData[originalIndex]);
            }

            // The templates were deactivated in Awake, so cells made from them need activating.
            cellView.gameObject.SetActive(true);

            return cellView;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            if (dataIndex == 0)
            {
                return topAdditionViewHeight;
            }
            else if (dataIndex == mailsData.Count + 1)
            {
                return bottomAdditionViewHeight;
            }

            return thumbnailHeight;
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // For example, 3 mails give 5 cells, with indices 0 and 4 as spacers.
            return mailsData.Count + 2; // Add a Top and a Bottom to object
        }

        #endregion
    }
}
