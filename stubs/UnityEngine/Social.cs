// Stand-in for the Unity engine: the platform's sign-in (Google Play or Game Center), plain. It
// succeeds when the host has named a player signed in on the device, and fails when none is named.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; private set; }

        /// <summary>The stand-in's own: the player signed in on the device, or null.</summary>
        public static string devicePlayer { get; set; }

        internal static void Reset()
        {
            devicePlayer = null;
            localUser = new LocalUser();
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string userName { get { return authenticated ? devicePlayer : null; } }

            public string id { get { return authenticated ? "G:" + devicePlayer.ToLowerInvariant().Replace(' ', '-') : null; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !string.IsNullOrEmpty(devicePlayer);
                callback(authenticated);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }

        string userName { get; }

        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
