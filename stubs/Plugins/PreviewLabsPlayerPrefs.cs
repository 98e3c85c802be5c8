// Stand-in for PreviewLabs.PlayerPrefs, a file-backed replacement of Unity's PlayerPrefs: string keys kept in
// memory and written to PlayerPrefs.txt under Application.persistentDataPath by Flush.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null || loadedFrom != FilePath) Load();
                return data;
            }
        }

        static void Load()
        {
            loadedFrom = FilePath;
            data = new Dictionary<string, string>();
            if (!File.Exists(loadedFrom)) return;
            foreach (string line in File.ReadAllLines(loadedFrom))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) data[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Data.TryGetValue(key, out string v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Data[key] = value; }

        /// Writes the keys to the file.
        public static void Flush()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, Data.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
        }

        /// Drops the changes made since the last Flush.
        public static void deleteCurrentRecord() { data = null; }

        /// Deletes every key, in memory and in the file.
        public static void deleteAllRecord()
        {
            data = new Dictionary<string, string>();
            loadedFrom = FilePath;
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }
}
