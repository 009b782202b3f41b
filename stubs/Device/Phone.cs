// The console "phone": starts the app's [Activity(MainLauncher = true)] activity on the host
// stand-in, takes typed commands and prints the screen. The tests drive the same engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Device
{
    public class PhoneSettings
    {
        public string BackendUrl = Environment.GetEnvironmentVariable("CYVIMEX_BACKEND") ?? "http://127.0.0.1:5080";
        public string DeviceId = Environment.GetEnvironmentVariable("CYVIMEX_DEVICE") ?? "DEV-0001";
        public double Latitude = double.Parse(Environment.GetEnvironmentVariable("CYVIMEX_LAT") ?? "13.7563", CultureInfo.InvariantCulture);
        public double Longitude = double.Parse(Environment.GetEnvironmentVariable("CYVIMEX_LNG") ?? "100.5018", CultureInfo.InvariantCulture);
        public string DataDir = Environment.GetEnvironmentVariable("CYVIMEX_DATA") ?? Path.Combine(Path.GetTempPath(), "cyvimex-device");
        /// <summary>A link the app is opened with (ACTION_VIEW), or text shared to it (ACTION_SEND).</summary>
        public string Open = Environment.GetEnvironmentVariable("CYVIMEX_OPEN");
        public string Share = Environment.GetEnvironmentVariable("CYVIMEX_SHARE");
    }

    public partial class Phone
    {
        readonly PhoneSettings settings;
        static Dictionary<FieldInfo, object> initialGlobals;
        int printed;

        public Phone(PhoneSettings settings) { this.settings = settings; }

        /// <summary>Points the app at the backend and launches its main activity.</summary>
        public string Start()
        {
            Assembly app = typeof(CyviMex.GlobalVariable).Assembly;
            Host.Init(app, Path.Combine(AppContext.BaseDirectory, "Resources"), settings.DataDir);
            Host.DeviceId = settings.DeviceId;
            Host.Latitude = settings.Latitude;
            Host.Longitude = settings.Longitude;
            // The app's personal folder (SpecialFolder.Personal) is HOME/Documents on this host.
            Environment.SetEnvironmentVariable("HOME", settings.DataDir);
            Directory.CreateDirectory(Path.Combine(settings.DataDir, "Documents"));
            // A launch is a fresh app process: the app's globals start from their initial values.
            initialGlobals ??= typeof(CyviMex.GlobalVariable).GetFields(BindingFlags.Static | BindingFlags.Public).ToDictionary(f => f, f => f.GetValue(null));
            foreach (var g in initialGlobals) g.Key.SetValue(null, g.Value);
            PointAt(app, settings.BackendUrl.TrimEnd('/'));
            Type main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var launch = new Android.Content.Intent(Application.Context, main);
            if (settings.Open != null) launch.SetAction(Android.Content.Intent.ActionView).SetData(Android.Net.Uri.Parse(settings.Open));
            if (settings.Share != null) launch.SetAction(Android.Content.Intent.ActionSend).SetType("text/plain").PutExtra(Android.Content.Intent.ExtraText, settings.Share);
            Host.Ui.Post(_ => Host.Start(Application.Context, launch, -1), null);
            Host.Ui.Pump();
            return Screen();
        }

        /// <summary>Every static URL field of the app keeps its path and gets this machine's host.</summary>
        static void PointAt(Assembly app, string backend)
        {
            foreach (var t in app.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType != typeof(string) || f.IsLiteral || f.IsInitOnly) continue;
                    if (f.GetValue(null) is string s && (s.StartsWith("http://") || s.StartsWith("https://")) && Uri.TryCreate(s, UriKind.Absolute, out var u))
                    {
                        f.SetValue(null, backend + u.PathAndQuery);
                    }
                }
            }
        }

        /// <summary>Runs one command, lets the app settle, and returns the screen.</summary>
        public string Run(string line)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return Screen();
            try
            {
                Host.Ui.Post(_ => Execute(w, line.Trim()), null);
                Host.Ui.Pump(w[0] == "wait" ? 30000 : 15000, w[0] == "wait" ? 10000 : 8000);
            }
            catch (Exception ex)
            {
                Host.Print("error: " + ex.Message);
            }
            return Screen();
        }

        string Rest(string line, int words)
        {
            int at = 0;
            for (int i = 0; i < words; i++)
            {
                at = line.IndexOf(' ', at) + 1;
                while (at < line.Length && line[at] == ' ') at++;
            }
            return at <= 0 ? "" : line.Substring(at);
        }
    }
}
