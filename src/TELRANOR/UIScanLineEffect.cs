/*
 * Plays a scan-line reveal over a UI panel: the top container grows from zero to its starting
 * height over the duration, a thin mid strip rides just below its edge and a bottom strip fills
 * the rest, with mid and bottom nudged sideways. Subclasses set up in OnInit, which runs once
 * before the first play, and copy content in SyncContent every frame. The mid and bottom strips
 * are hidden again before onFinished fires.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace TELRANOR
{
    [ExecuteInEditMode]
    public class UIScanLineEffect : MonoBehaviour
    {
        [Header("Content")]
        [SerializeField]
        protected RectTransform contentTop;

        [SerializeField]
        protected RectTransform contentMid;

        [SerializeField]
        protected RectTransform contentBottom;

        [Header("Container")]
        [SerializeField]
        private RectTransform containerTop;

        [SerializeField]
        private RectTransform containerMid;

        [SerializeField]
        private RectTransform containerBottom;

        [Header("Default params")]
        [SerializeField]
        private float duration = 1.0f;
        [SerializeField]
        private float midMaxHeight = 5f;
        [SerializeField]
        private float midHorizontalDeviation = -5f;
        [SerializeField]
        private float bottomHorizontalDeviation = 7f;

        [Header("Event")]
        [FormerlySerializedAs("onFinish")]
        [SerializeField] private UnityEvent onFinished = new UnityEvent();

        private bool isInEffect;
        private float fullHeight;
        /// <summary>
        /// Set by Init so that OnInit runs only before the first play.
        /// </summary>
        private bool inited;

        public bool IsInEffect { get { return this.isInEffect; } private set { this.isInEffect = value; } }
        public float FullHeight { get { return fullHeight; } private set { this.fullHeight = value; } }

        [ContextMenu("StartEffect")]
        public void StartEffect()
        {
            this.StartEffect(
                this.duration,
                this.midMaxHeight,
                this.midHorizontalDeviation,
                this.bottomHorizontalDeviation);
        }

        /// <summary>
        /// Init runs lazily on the first play, so subclass components are fetched then rather than
        /// in Awake.
        /// </summary>
        public void StartEffect(float duration, float midMaxHeight, float midHorizontalDeviation, float bottomHorizontalDeviation)
        {
            if (!this.inited)
            {
                this.Init();
            }
            if (this.IsInEffect)
            {
                StopAllCoroutines();
                TransformHelper.SetHeight(this.containerTop, this.FullHeight);
            }
            StartCoroutine(this.PlayEffect(duration, midMaxHeight, midHorizontalDeviation, bottomHorizontalDeviation));
        }

        private IEnumerator PlayEffect(float duration, float midMaxHeight, float midHorizontalDeviation, float bottomHorizontalDeviation)
        {
            this.IsInEffect = true;
            // Read at the start of every play; the last frame sets the top container back to
            // exactly this height.
            this.FullHeight = this.containerTop.sizeDelta.y;
            // Captured before any strip moves; the mid content is pinned to this world Y every
            // frame, and a missing top content falls back to the origin.
            var contentPos = this.contentTop != null ? this.contentTop.position : Vector3.zero;

            this.ShowMidAndBottom();
            this.SetMidAndBottomDeviation(midHorizontalDeviation, bottomHorizontalDeviation);

            float time = 0.0f;
            // A duration of zero or less skips the loop, so the strips are shown, hidden and
            // onFinished fires in the same frame.
            while (time < duration)
            {
                // MoveTowards clamps at duration, so the final frame lands exactly on it and the
                // top reaches full height.
                time = Mathf.MoveTowards(time, duration, Time.deltaTime);
                var topHeight = Mathf.Lerp(0, fullHeight, time / duration);
                // The three heights always sum to fullHeight: with 100, a cap of 5 and half the
                // time gone, top is 50, mid 5 and bottom 45; at top 98, mid is 2 and bottom 0.
                var midHeight = Mathf.Min(midMaxHeight, fullHeight - topHeight);
                var bottomHeight = Mathf.Max(0, fullHeight - topHeight - midHeight);

                // move upon top
                TransformHelper.SetHeight(containerTop, topHeight);

                // move below top
                TransformHelper.SetHeight(this.containerBottom, bottomHeight);

                // move below containerTop
                this.containerMid.offsetMax = new Vector2(this.containerMid.offsetMax.x, -topHeight);

                // move upon containerBottom
                this.containerMid.offsetMin = new Vector2(this.containerMid.offsetMin.x, bottomHeight);

                // Keeps the mid copy at the top content's starting world Y, so it does not follow
                // its container as the strip slides down.
                if (this.contentMid != null)
                {
                    var contentMidPos = this.contentMid.position;
                    contentMidPos.y = contentPos.y;
                    this.contentMid.position = contentMidPos;
                }

                // Runs after the strips are laid out for this frame, so subclasses copy content
                // into the current layout.
                this.SyncContent();

                yield return null;
            }

            this.HideMidAndBottom();
            // IsInEffect is still true while onFinished listeners run.
            this.onFinished.Invoke();
            this.IsInEffect = false;
        }

        private void Init()
        {
            this.OnInit();
            this.inited = true;
        }

        protected virtual void SyncContent() { }
        protected virtual void OnInit() { }

        #region helper
        private void ShowMidAndBottom()
        {
            this.containerMid.gameObject.SetActive(true);
            this.containerBottom.gameObject.SetActive(true);
        }

        private void HideMidAndBottom()
        {
            this.containerMid.gameObject.SetActive(false);
            this.containerBottom.gameObject.SetActive(false);
        }

        private void SetMidAndBottomDeviation(float midHorizontalDeviation, float bottomHorizontalDeviation)
        {
            // Both offsets start from containerTop's position and do not stack: with the defaults
            // and the top at x 0, mid lands at -5 and bottom at 7.
            var anchoredPosition = containerTop.anchoredPosition;
            anchoredPosition.x += midHorizontalDeviation;
            containerMid.anchoredPosition = anchoredPosition;
            anchoredPosition = containerTop.anchoredPosition;
            anchoredPosition.x += bottomHorizontalDeviation;
            containerBottom.anchoredPosition = anchoredPosition;
        }
        #endregion
   }
}
