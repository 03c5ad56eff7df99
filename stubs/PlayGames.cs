// Stand-in for Unity's Social API (UnityEngine.SocialPlatforms) and the Google Play Games plug-in: a local player signed in at once, achievements remembered.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly List<string> reported = new List<string>();
        bool authenticated;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; }
        public IReadOnlyCollection<string> Reported => reported;
        public ILocalUser localUser => this;
        public string userName => "Player";

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public bool IsAuthenticated() => authenticated;

        /// <summary>
        /// Sign-in succeeds at once, with no sign-in flow, and never reports false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        /// <summary>
        /// progress is ignored: any report records the ID once and succeeds at once.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!reported.Contains(achievementID)) reported.Add(achievementID);
            callback(true);
        }

        public void ShowAchievementsUI() => Console.WriteLine("achievements: " + (reported.Count == 0 ? "none" : string.Join(", ", reported)));
    }
}
