// Part of the stand-in of the Unity engine: Application (scene loading, data folder).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string m_DataPath;

        /// <summary>Name of the scene loaded last.</summary>
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Folder for saved data; the host may set it. Default: ~/.tanks. It is created when read.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (m_DataPath == null)
                    m_DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tanks");
                Directory.CreateDirectory(m_DataPath);
                return m_DataPath;
            }
            set { m_DataPath = value; }
        }

        /// <summary>Loads the scene of that index at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.SceneCount) Debug.LogError("Level " + index + " is not registered");
            else Engine.RequestLoad(index);
        }

        /// <summary>Loads the scene of that name at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0) Debug.LogError("Level '" + name + "' is not registered");
            else Engine.RequestLoad(index);
        }
    }
}
