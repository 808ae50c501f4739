using UnityEngine;
using UnityEngine.SocialPlatforms;


namespace TELRANOR
{
    public class ResetAllAchievements : MonoBehaviour
    {
        public void ResetAll()
        {
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
