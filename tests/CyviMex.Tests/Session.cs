// Test helper: a fresh backend on a free loopback port and a phone started against it.
using Backend;
using Device;
using Microsoft.AspNetCore.Builder;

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
            Phone = Launch(device, lat, lng, Path.Combine(Path.GetTempPath(), "cyvimex-test-" + Guid.NewGuid().ToString("N")), open, share);
        }

        /// <summary>Starts the app (again) on a phone with this device id, against this backend.</summary>
        public Phone Launch(string device, double lat, double lng, string dataDir, string open = null, string share = null)
        {
            var phone = new Phone(new PhoneSettings { BackendUrl = Url, DeviceId = device, Latitude = lat, Longitude = lng, DataDir = dataDir, Open = open, Share = share });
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
