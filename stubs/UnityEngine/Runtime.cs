// Stand-in for the Unity engine (not Unity itself): the small runtime classes the game's scripts
// call, with no rendering, audio or asset pipeline behind them.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A GameObject named after the asset when a file Resources/path.* stands beside the
        /// program, else null.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (Directory.Exists(folder) && Directory.GetFiles(folder, name + ".*").Length > 0)
                return new GameObject(name);
            return null;
        }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>
        /// The folder for saves: by default a ClickerCore folder in the user's local application
        /// data, created on first use.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClickerCore");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class AudioClip : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            this.Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.Rendering
{
}
