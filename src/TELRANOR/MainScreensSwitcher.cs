/*
 * Selects one main menu screen by turning on its toggle within a toggle group, optionally playing
 * a sound. The public entry points differ only in whether sound plays; each maps a MainScreen
 * value to its toggle and passes it to the private SwitchTo.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace TELRANOR
{
    public class MainScreensSwitcher : MonoBehaviour
    {
        /// <summary>
        /// FormerlySerializedAs lets data stored under the old field names load into these fields,
        /// so the toggles assigned before the renames stay assigned.
        /// </summary>
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("chatToggle")] public Toggle collectToggle;
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("missionToggle")] public Toggle inventoryToggle;
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("projectToggle")] public Toggle storeToggle;
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("baseToggle")] public Toggle mailToggle;
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("fileToggle")] public Toggle achievementToggle;
        [SerializeField, UnityEngine.Serialization.FormerlySerializedAs("settingToggle")] public Toggle settingToggle;

        [Space]
        [SerializeField] private AudioSource audioSource;

        public void SwitchToStore(bool playSound)
        {
            SwitchTo(MainScreen.Store, playSound);
        }

        public void SwitchWithSound(MainScreen screen)
        {
            SwitchTo(screen, true);
        }

        public void SwitchWithoutSound(MainScreen screen)
        {
            SwitchTo(screen, false);
        }

        public void SwitchTo(MainScreen screen, bool playSound)
        {
            switch (screen)
            {
                case MainScreen.Collect:
                    SwitchTo(collectToggle, playSound);
                    break;
                case MainScreen.Inventory:
                    SwitchTo(inventoryToggle, playSound);
                    break;
                case MainScreen.Store:
                    SwitchTo(storeToggle, playSound);
                    break;
                case MainScreen.Mail:
                    SwitchTo(mailToggle, playSound);
                    break;
                case MainScreen.Achievements:
                    SwitchTo(achievementToggle, playSound);
                    break;
                case MainScreen.Setting:
                    SwitchTo(settingToggle, playSound);
                    break;
                // Any MainScreen value without a case here throws, so a new screen needs its own
                // case.
                default:
                    throw new NotImplementedException();
            }
        }

        private void SwitchTo(Toggle toggle, bool playSound)
        {
            // Sound plays only when the toggle was off, so selecting the screen that is already
            // current is silent.
            if (!toggle.isOn && playSound)
            {
                audioSource.Play();
            }

            toggle.isOn = true;
            // NotifyToggleOn makes the group switch its other toggles off. The toggle must belong
            // to a group, because the group is used without a null check.
            toggle.group.NotifyToggleOn(toggle);
        }
    }
}
