/*
 * Loads the embedded JSON settings once, on first access of Settings, and answers lookups by a
 * colon-separated path into the parsed object.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Reflection;

namespace CyviMex
{
    /// <summary>
    /// Lazily created singleton that reads appsettings.json embedded as the resource
    /// "CyviMex.appsettings.json".
    /// </summary>
    public class AppSettingsManager
    {
        static AppSettingsManager _instance;
        const string Namespace = "CyviMex";
        const string FileName = "appsettings.json";
        JObject _secrets;
        AppSettingsManager()
        {
            try
            {
                // If the resource or its JSON cannot be read, the exception is swallowed and
                // _secrets stays null, so every later lookup returns an empty string.
                using (StreamReader file = new StreamReader(typeof(AppSettingsManager).GetTypeInfo().Assembly.GetManifestResourceStream($"{Namespace}.{FileName}")))
                {

                    var content = file.ReadToEnd();

                    _secrets = JObject.Parse(content);
                }
            }
            catch (Exception)
            {

            }
        }

        public static AppSettingsManager Settings
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppSettingsManager();
                }

                return _instance;
            }
        }

        public string this[string name]
        {
            get
            {
                try
                {
                    // For example "Api:Url" reads _secrets["Api"]["Url"]. A missing segment yields
                    // a null token, so the next step or ToString throws and the catch returns an
                    // empty string.
                    var nestedValues = name.Split(':');

                    Newtonsoft.Json.Linq.JToken parent = _secrets[nestedValues[0]];

                    for (int i = 1; i < nestedValues.Length; i++)
                    {
                        parent = parent[nestedValues[i]];
                    }

                    return parent.ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

    }
}
