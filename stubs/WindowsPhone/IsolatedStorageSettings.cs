// Stand-in for the Windows Phone SDK: the app's settings, kept in a file in the app's own folder.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        internal static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "ApplicationSettings.json");
        static IsolatedStorageSettings applicationSettings;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// Read from the file when first used in a run. The app stores text only, and text is what is kept.
        /// </summary>
        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (applicationSettings == null)
                {
                    applicationSettings = new IsolatedStorageSettings();
                    if (File.Exists(FilePath))
                        foreach (KeyValuePair<string, string> pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
                            applicationSettings.values[pair.Key] = pair.Value;
                }
                return applicationSettings;
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return values.Remove(key);
        }

        internal void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values.ToDictionary(pair => pair.Key, pair => pair.Value + "")));
        }

        /// <summary>
        /// A new run of the app reads the file again.
        /// </summary>
        internal static void Unload()
        {
            applicationSettings = null;
        }
    }
}
