// Stand-in for Google Play Games (GooglePlayGames), a sign-in service, plain: it hands out a server
// auth code for the player signed in through Social.localUser.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesClientConfiguration configuration;

        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            return Instance;
        }

        /// <summary>No player signed in, or no server auth code asked for in the configuration: no code.</summary>
        public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback)
        {
            bool asked = configuration != null && configuration.RequestsServerAuthCode;
            callback(asked && Social.localUser.authenticated ? "auth-code:" + Social.localUser.id : null);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal bool RequestsServerAuthCode;

        public class Builder
        {
            readonly PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration();

            public Builder AddOauthScope(string scope)
            {
                return this;
            }

            public Builder RequestIdToken()
            {
                return this;
            }

            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                configuration.RequestsServerAuthCode = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return configuration;
            }
        }
    }
}
