// Stand-in for Unity's saved settings, resources and audio (PlayerPrefs, Resources, Sprite, AudioSource):
// only what the game's scripts call. Saved settings go to a file in the working directory; a sound is a printed line.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        const string fileName = "PlayerPrefs.txt";    // one "key=value" a line

        static Dictionary<string, int> load()
        {
            Dictionary<string, int> prefs = new Dictionary<string, int>();
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string[] keyValue = line.Split('=');
                    prefs[keyValue[0]] = int.Parse(keyValue[1]);
                }
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return load().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = load();
            prefs[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kvp in prefs)
            { lines.Add(kvp.Key + "=" + kvp.Value); }
            File.WriteAllLines(fileName, lines);
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // The resource named by path when Resources/<path>.png lies beside the program, else null
        public static T Load<T>(string path) where T : Object, new()
        {
            if (!File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png")))
            { return null; }
            return new T { name = Path.GetFileName(path) };
        }
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            System.Console.WriteLine("sound: " + gameObject.name + " plays");
        }

        public void Stop()
        {
            System.Console.WriteLine("sound: " + gameObject.name + " stops");
        }
    }
}
