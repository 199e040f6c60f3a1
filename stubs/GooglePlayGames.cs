// Stand-in for the Google Play Games sign-in service: signs a local player in, keeps reported progress and best scores in memory, no network.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        internal bool _requestAuthCode;

        public class Builder
        {
            bool _requestAuthCode;

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                _requestAuthCode = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { _requestAuthCode = _requestAuthCode };
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        /// <summary>
        /// Succeeds at once with no sign-in screen, unlike the real client, where sign-in can fail
        /// or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void Authenticate(Action<bool, string> callback)
        {
            authenticated = true;
            callback(true, null);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        PlayGamesClientConfiguration _config;
        PlayGamesLocalUser _user = new PlayGamesLocalUser();
        public Dictionary<string, double> progress = new Dictionary<string, double>();
        public Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform { _config = configuration };
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                InitializeInstance(new PlayGamesClientConfiguration());
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return _user; }
        }

        public string GetServerAuthCode()
        {
            // A new random string each call when signed in with auth codes requested, not a code
            // issued by Google.
            return _user.authenticated && _config._requestAuthCode ? Guid.NewGuid().ToString("N") : null;
        }

        public void SignOut()
        {
            _user.authenticated = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (_user.authenticated)
                this.progress[achievementID] = Math.Max(progress, this.progress.GetValueOrDefault(achievementID));
            if (callback != null)
                callback(_user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (_user.authenticated)
                bestScores[board] = Math.Max(score, bestScores.GetValueOrDefault(board));
            if (callback != null)
                callback(_user.authenticated);
        }

        /// <summary>
        /// Does nothing, where the plug-in opens its achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
        }

        public void ShowLeaderboardUI()
        {
        }
    }
}
