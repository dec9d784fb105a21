// Stand-in for UnityEngine's Resources and TextAsset (engine not available here): text files under Engine.ResourcesPath.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Only these text files are searched, so other asset kinds such as sprites or prefabs give
        /// null here, unlike Unity, which loads them.
        /// </summary>
        private static readonly string[] extensions = { ".xml", ".txt", ".json", ".bytes" };

        // "Hero" finds Resources/Hero.xml (or .txt, .json, .bytes); null when there is none.
        public static Object Load(string path)
        {
            foreach (string ext in extensions)
            {
                string file = Path.Combine(Engine.ResourcesPath, path + ext);
                if (File.Exists(file))
                {
                    TextAsset asset = new TextAsset();
                    asset.name = Path.GetFileName(path);
                    asset.text = File.ReadAllText(file);
                    return asset;
                }
            }
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }
}
