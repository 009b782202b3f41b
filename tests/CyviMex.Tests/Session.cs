// Test helper: a fresh backend on a free loopback port and a phone started against it.
using Backend;
using Device;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CyviMex.Tests
{
    public sealed class Session : IDisposable
    {
        readonly WebApplication server;
        public readonly Phone Phone;
        public readonly string Url;
        public string Screen;

        public Session(string device = "DEV-0001", double lat = 13.7563, double lng = 100.5018, string open = null, string share = null)
        {
            server = BackendApp.Build("http://127.0.0.1:0");
            Task.Run(() => server.StartAsync()).GetAwaiter().GetResult();
            Url = BackendApp.Address(server);
            Phone = Launch(device, lat, lng, null, open, share);
        }

        /// <summary>A phone signed in with its PIN, then the given commands run.</summary>
        public static Session SignedIn(string device = "DEV-0001", string pin = "123456", params string[] then)
        {
            var s = new Session(device);
            s.Pin(pin);
            s.Run(then);
            return s;
        }

        /// <summary>The backend's data, as the app's writes left it.</summary>
        public Store Store => server.Services.GetRequiredService<Store>();

        public static string NewData() => Path.Combine(Path.GetTempPath(), "cyvimex-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>A real 8x6 PNG of one colour in a temp file, as the gallery would hand it over.</summary>
        public static string Photo(byte r, byte g, byte b)
        {
            string file = NewData() + ".png";
            using var bitmap = new SKBitmap(8, 6);
            bitmap.Erase(new SKColor(r, g, b));
            using var f = File.Create(file);
            bitmap.Encode(f, SKEncodedImageFormat.Png, 100);
            return file;
        }

        /// <summary>Starts the app (again) on a phone with this device id, against this backend (a new data folder unless one is given).</summary>
        public Phone Launch(string device, double lat, double lng, string dataDir = null, string open = null, string share = null)
        {
            var phone = new Phone(new PhoneSettings { BackendUrl = Url, DeviceId = device, Latitude = lat, Longitude = lng, DataDir = dataDir ?? NewData(), Open = open, Share = share });
            Screen = phone.Start();
            return phone;
        }

        public string Run(params string[] commands)
        {
            foreach (var c in commands) Screen = Phone.Run(c);
            return Screen;
        }

        /// <summary>Types a PIN on DeviceLogin's keypad.</summary>
        public string Pin(string pin)
        {
            return Run(pin.Select(d => "tap number" + d).ToArray());
        }

        public void Dispose()
        {
            Task.Run(() => server.StopAsync()).GetAwaiter().GetResult();
        }
    }
}
