/*
 * Holds the player's display name. It starts from the serialized value and is replaced by the
 * social platform user name once the user is authenticated. That happens at once if already
 * authenticated, or else after requesting authentication and receiving the callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace TELRANOR
{
    public class PlayerInfo : MonoBehaviour
    {
        [SerializeField] private string playerName = "Lisa";

        public string PlayerName
        {
            get
            {
                return playerName;
            }
            private set
            {
                playerName = value;
            }
        }

        public void Awake()
        {
            if (Social.localUser.authenticated)
            {
                GetPlayerNameFromSocial();
            }
            else
            {
                // Subscribes before TryAuthenticate, so a callback raised during that call is not
                // missed.
                FMod.LoginToSocialPlatform.OnUserAuthenticated += OnUserAuthenticated;
                FMod.LoginToSocialPlatform.TryAuthenticate();
            }
        }

        public void OnDestroy()
        {
            FMod.LoginToSocialPlatform.OnUserAuthenticated -= OnUserAuthenticated;
        }

        private void OnUserAuthenticated()
        {
            // Unsubscribes itself so the name is read only once; the later removal in OnDestroy is
            // a no-op for a handler already removed.
            FMod.LoginToSocialPlatform.OnUserAuthenticated -= OnUserAuthenticated;

            GetPlayerNameFromSocial();
        }

        private void GetPlayerNameFromSocial()
        {
            PlayerName = Social.localUser.userName;

            if (DevMode.IsOn)
            {
                Debug.LogFormat("Player's name: {0}", PlayerName);
            }
        }
    }
}
