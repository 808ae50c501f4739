// Stands in for the Unity engine's SocialPlatforms part: the interfaces of the Social API.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } }
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
    public interface IAchievementDescription { string id { get; set; } }
}
