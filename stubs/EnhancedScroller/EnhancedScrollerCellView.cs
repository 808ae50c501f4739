// Stand-in for EnhancedScroller v2's cell view base class (EnhancedUI).
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public virtual void RefreshCellView() { }
    }
}
