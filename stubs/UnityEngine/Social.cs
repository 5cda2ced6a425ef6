// Stand-in for the Unity engine (UnityEngine): Social.localUser, a sign-in service whose user is UNITY_SOCIAL_USER.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }

    internal class LocalUser : ILocalUser
    {
        public string userName { get; private set; } = string.Empty;
        public string id { get; private set; } = string.Empty;
        public bool underage { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Unlike Unity's platform sign-in, this stub signs in whoever UNITY_SOCIAL_USER names
            // and fails if it is unset or empty.
            string user = Environment.GetEnvironmentVariable("UNITY_SOCIAL_USER");
            if (string.IsNullOrEmpty(user))
            {
                userName = string.Empty;
                id = string.Empty;
                callback(false);
                return;
            }
            userName = user;
            id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(user))).Substring(0, 16);
            underage = false;
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();
    }
}
