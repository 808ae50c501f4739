/*
 * Runs a three-page horizontal ScrollRect with optional left and right pages beside a center page,
 * and snaps to the nearest filled page when a drag ends. SetSprites fills the three images, works
 * out each page's normalized scroll position and recenters the view. In play mode, Update watches
 * which page is nearest and raises a peek event when that changes. Snap animates to the nearest
 * page and raises a switch event if it lands on a side. In edit mode, Update only keeps every
 * container as wide as this object.
 */
namespace TELRANOR
{

	using UnityEngine;
	using UnityEngine.UI;
	using System.Collections;
	using UnityEngine.EventSystems;

	[RequireComponent(typeof(ScrollRect))]
	[ExecuteInEditMode]
	public class TripleSwipe : UIBehaviour, IEndDragHandler, IBeginDragHandler
	{
        #region Components
        [SerializeField, HideInInspector] private ScrollRect scrollRect;
        #endregion

        #region Containers
        [Header("Containers")]
        [SerializeField] private RectTransform leftContainer;
        [SerializeField] private RectTransform centerContainer;
        [SerializeField] private RectTransform rightContainer;
        #endregion

        #region Images
        [Header("Images")]
        [SerializeField] private Image leftImage;
        [SerializeField] private Image centerImage;
        [SerializeField] private Image rightImage;
        #endregion

        #region Events
        /// <summary>
        /// Invoked when the scroll position comes closest to the left slot.
        /// </summary>
        public event System.Action onPeekLeft = () => { };

        /// <summary>
        /// Invoked when the scroll position comes closest to the right slot.
        /// </summary>
        public event System.Action onPeekRight = () => { };

        /// <summary>
        /// Invoked when the scroll position comes back closest to the center slot.
        /// </summary>
        public event System.Action onStopPeeking = () => { };

        /// <summary>
        /// Invoke when switched current index to left.
        /// </summary>
        public event System.Action onSwitchLeft = () => { }; 

        /// <summary>
        /// Invoke when switched current index to right.
        /// </summary>
        public event System.Action onSwitchRight = () => { };
		#endregion

		#region Other Components
		[Space]
		[SerializeField] private float snapTime = 0.2f;
		#endregion

		#region Internal
		/// <summary>
		/// Normalized horizontal scroll positions of the three pages. A side with no sprite gets
		/// -1, which lies outside the 0 to 1 range; the sprite checks in GetSnapPosition also
		/// exclude it from snapping.
		/// </summary>
		private float leftPos;
		private float centerPos = 0.5f;
		private float rightPos = 1f;
		private PosName lastPeekingPos;

		private enum PosName
		{
			Left,
			Center,
			Right,
		}
		#endregion


		#region Functions
		protected override void Awake()
		{
			base.Awake();
			CorrectContainersWidth();
		}

		public void Update()
		{
			if (Application.isPlaying)
			{
				var snapPos = GetSnapPosition();

				// Events fire only when the nearest page changes, so holding a drag near one page
				// raises its event once.
				if (snapPos.posName != lastPeekingPos)
				{
					lastPeekingPos = snapPos.posName;

					switch (lastPeekingPos)
					{
						case PosName.Left: onPeekLeft(); break;
						case PosName.Center: onStopPeeking(); break;
						case PosName.Right: onPeekRight(); break;
					}
				}
			}
			else
			{
				// Outside play mode, keep the page widths matching this object while the layout is
				// edited.
				CorrectContainersWidth();
			}
		}

		public void SetSprites(Sprite leftSprite, Sprite centerSprite, Sprite rightSprite)
		{
			leftImage.sprite = leftSprite;
			centerImage.sprite = centerSprite;
			rightImage.sprite = rightSprite;

			leftImage.gameObject.SetActive(leftSprite != null);
			centerImage.gameObject.SetActive(centerSprite != null);
			rightImage.gameObject.SetActive(rightSprite != null);

			CalculatePositions();
			LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());

			scrollRect.horizontalNormalizedPosition = centerPos;
			// Marking center as already seen stops the next Update from raising onStopPeeking for
			// this programmatic recentering.
			lastPeekingPos = PosName.Center;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			StartCoroutine(Snap());
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			// Cancels a running snap so its tween does not fight the user's drag.
			StopAllCoroutines();
		}

		public void CorrectContainersWidth()
		{
            float width = GetComponent<RectTransform>().rect.width;

			// Each page gets the full width of this object, so one page fills the view at a time.
			leftContainer.GetComponent<RectTransform>().SetWidth(width);
			centerContainer.GetComponent<RectTransform>().SetWidth(width);
			rightContainer.GetComponent<RectTransform>().SetWidth(width);

			LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
		}
		#endregion
		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();
		}
		#region Snap
		struct SnapPos
		{
			public float pos;
			public PosName posName;
		}

		private IEnumerator Snap()
		{
			// The target is chosen from where the drag ended. The position is then lerped from its
			// current value to the target over snapTime, and landing on center raises no switch
			// event.
			var snapPos = GetSnapPosition();
			var endPos = snapPos.pos;
			var startPos = scrollRect.horizontalNormalizedPosition;

            /*
             * Animate the scroll position towards the snap position
             */

			yield return StartCoroutine( CoroutineHelper.DoFor(new CoroutineHelper.DoForAction((float t)=>
            {
                scrollRect.horizontalNormalizedPosition = Mathf.Lerp(startPos, endPos, t); 
            }), snapTime));

            /*
             * Invoke the switch event of the side that was snapped to
             */

            //Left(Originally to go backwards)
            if (snapPos.posName == PosName.Left) onSwitchLeft();
            //Right(Originally to go forwards)
            else if (snapPos.posName == PosName.Right) onSwitchRight();
        }

		private SnapPos GetSnapPosition()
		{
			var minPos = leftPos;
			var minSnapDist = SnapDistance(leftPos);
			var minPosName = PosName.Left;

			// A side without a sprite gets infinite distance so it can never win, while the center
			// is always a candidate. Ties keep the earlier slot because the comparisons are
			// strict. With all three sprites at position 0.3, left is 0.3 away, center 0.2 and
			// right 0.7, so center wins; at 0.2, left wins.
			if (leftImage.sprite == null) minSnapDist = float.PositiveInfinity;

			var centerSnapDist = SnapDistance(centerPos);
			if (centerSnapDist < minSnapDist)
			{
				minPos = centerPos;
				minSnapDist = SnapDistance(centerPos);
				minPosName = PosName.Center;
			}

			var rightSnapDist = SnapDistance(rightPos);
			if (rightImage.sprite == null) rightSnapDist = float.PositiveInfinity;

			if (rightSnapDist < minSnapDist)
			{
				return new SnapPos { pos = rightPos, posName = PosName.Right };
			}

			return new SnapPos { pos = minPos, posName = minPosName };
		}

		private float SnapDistance(float snapPos)
		{
			return Mathf.Abs(scrollRect.horizontalNormalizedPosition - snapPos);
		}
		#endregion

		#region Content position
		private void CalculatePositions()
		{
			leftPos = leftImage.sprite == null ? -1 : 0;
			// Both sides filled gives 0, 0.5 and 1. With no left sprite, center sits at 0 and
			// right at 1. With no right sprite, left sits at 0 and center at 1, as the view then
			// holds just two pages.
			centerPos = leftImage.sprite == null ? 0 : rightImage.sprite == null ? 1 : 0.5f;
			rightPos = rightImage.sprite == null ? -1: 1;
		}
		#endregion
	}
}
