/*
 * Links a slider both ways to SoundManager.EffectVolume and shows an on/off label. The slider is
 * set from the stored volume before the listener is attached, so loading does not trigger a write.
 * Each user change stores normalizedValue, which stays 0 to 1 whatever the slider's range, and the
 * label reads off only at exactly zero. OnDisable removes the listener to pair with OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TELRANOR
{
    public class SoundSettingController : MonoBehaviour
    {
        [SerializeField] private Slider slider;
        [SerializeField] private Text statusText;

        [SerializeField] private string onString = "on";
        [SerializeField] private string offString = "off";

        public void OnEnable()
        {
            this.slider.normalizedValue = EVROLIN.SoundManager.EffectVolume;
            SetStatusText();

            this.slider.onValueChanged.AddListener(OnSliderValue_Changed);
        }

        public void OnDisable()
        {
            this.slider.onValueChanged.RemoveListener(OnSliderValue_Changed);
        }

        private void OnSliderValue_Changed(float value)
        {
            EVROLIN.SoundManager.EffectVolume = this.slider.normalizedValue;
            SetStatusText();
        }

        private void SetStatusText()
        {
            this.statusText.text = EVROLIN.SoundManager.EffectVolume > 0 ? this.onString : this.offString;
        }
    }
}
