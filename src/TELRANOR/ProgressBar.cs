using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    /// <summary>
    /// Shows a progress from 0 to 1 on the Slider beside it.
    /// </summary>
    [RequireComponent(typeof(Slider))]
    public class ProgressBar : MonoBehaviour
    {
        public void SetValue(float value)
        {
            GetComponent<Slider>().normalizedValue = value;
        }
    }
}
