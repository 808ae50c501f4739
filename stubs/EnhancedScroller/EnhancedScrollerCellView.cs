// Stand-in for EnhancedScroller v2's cell view base class (EnhancedUI).
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        [NonSerialized] public int dataIndex;
        [NonSerialized] public int cellIndex;

        public virtual void RefreshCellView() { }
    }
}
