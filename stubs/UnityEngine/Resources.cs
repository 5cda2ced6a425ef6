// Stand-in for the Unity engine (UnityEngine): Resources.Load of the placeholder assets shipped in the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Unlike Unity, which loads any asset type, only audio files match here, each giving an
        /// empty AudioClip; other paths give null.
        /// </summary>
        public static Object Load(string path)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(root))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                string withoutExtension = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
                if (!string.Equals(withoutExtension, path, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension != ".ogg" && extension != ".wav" && extension != ".mp3")
                {
                    continue;
                }
                Object asset;
                if (!loaded.TryGetValue(file, out asset) || asset == null)
                {
                    asset = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
                    loaded[file] = asset;
                }
                return asset;
            }
            return null;
        }
    }
}
