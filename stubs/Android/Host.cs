// Stand-in for the Android runtime itself: the one UI thread and its message queue, the activity
// stack, the resource tables read from the app's Resource class, and the console the device prints on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace StandIn
{
    /// <summary>The UI thread's queue: posts from any thread run here, in order.</summary>
    public partial class UiContext : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        int operations;
        public DateTime LastActivity = DateTime.UtcNow;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
            {
                queue.Enqueue((d, state));
                Monitor.PulseAll(queue);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Host.UiThread)
            {
                d(state);
                return;
            }
            var done = new ManualResetEventSlim();
            Post(s => { try { d(s); } finally { done.Set(); } }, state);
            done.Wait();
        }

        public override void OperationStarted() { Interlocked.Increment(ref operations); }
        public override void OperationCompleted() { Interlocked.Decrement(ref operations); lock (queue) Monitor.PulseAll(queue); }
        public override SynchronizationContext CreateCopy() { return this; }

        /// <summary>Runs queued work until nothing is queued or pending, or the app waits for the
        /// device's input (a scan, a photo), or the queue has been quiet for quietMs while something
        /// still runs, or maxMs has passed.</summary>
        public void Pump(int maxMs = 15000, int quietMs = 8000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(maxMs);
            DateTime lastWork = DateTime.UtcNow;
            while (DateTime.UtcNow < end)
            {
                (SendOrPostCallback, object) item;
                bool has;
                lock (queue)
                {
                    has = queue.Count > 0;
                    item = has ? queue.Dequeue() : default;
                    if (!has)
                    {
                        if (Volatile.Read(ref operations) <= 0 && Host.PendingTimers == 0) return;
                        if (Host.WaitingForInput || (DateTime.UtcNow - lastWork).TotalMilliseconds > quietMs) return;
                        Monitor.Wait(queue, 20);
                        continue;
                    }
                }
                lastWork = DateTime.UtcNow;
                try
                {
                    item.Item1(item.Item2);
                }
                catch (Exception ex)
                {
                    Host.Print("!! uncaught exception on the UI thread: " + ex.GetType().Name + ": " + ex.Message);
                    Host.Crashes.Add(ex);
                }
            }
        }
    }

    /// <summary>The device's runtime state, shared by every stand-in class.</summary>
    public static partial class Host
    {
        public static UiContext Ui;
        public static Thread UiThread;
        public static Assembly AppAssembly;
        public static Type ResourceType;
        public static string ResDir;
        public static string DataDir;
        public static string DeviceId = "DEV-0001";
        public static string DeviceModel = "Console Phone";
        public static double Latitude = 13.7563, Longitude = 100.5018;
        public static int PendingTimers;
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<string> Output = new List<string>();
        public static readonly List<Exception> Crashes = new List<Exception>();
        public static readonly List<Intent> OutsideIntents = new List<Intent>();
        public static readonly Queue<string> Photos = new Queue<string>();
        public static readonly Queue<string> Scans = new Queue<string>();
        public static Action<string> Echo;
        public static Action PhotoArrived, ScanArrived;


        public static void Print(string line)
        {
            lock (Output) Output.Add(line);
            Echo?.Invoke(line);
        }

        public static Activity Top => Stack.Count > 0 ? Stack[Stack.Count - 1] : null;
        public static bool WaitingForInput => Dialogs.Any(d => d is WaitingDialog);

        /// <summary>Prepares the UI thread: the calling thread becomes it.</summary>
        public static void Init(Assembly app, string resDir, string dataDir)
        {
            AppAssembly = app;
            ResourceType = app.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null);
            ResDir = resDir;
            DataDir = dataDir;
            System.IO.Directory.CreateDirectory(dataDir);
            UiThread = Thread.CurrentThread;
            Ui = new UiContext();
            SynchronizationContext.SetSynchronizationContext(Ui);
            Stack.Clear();
            Dialogs.Clear();
            Output.Clear();
            Crashes.Clear();
            OutsideIntents.Clear();
            Photos.Clear();
            Scans.Clear();
            Services.Clear();
            Receivers.Clear();
            ActionModes.Clear();
            Notifications.Clear();
            Snackbars.Clear();
            PendingTimers = 0;
            Application.Context = new Application();
        }

        public static void RunOnUi(Action a)
        {
            if (Thread.CurrentThread == UiThread) a();
            else Ui.Post(_ => a(), null);
        }

        // Resource tables, by the names of the app's Resource constants.
        static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();

        static Dictionary<int, string> Table(string kind)
        {
            if (!names.TryGetValue(kind, out var t))
            {
                t = new Dictionary<int, string>();
                Type nested = ResourceType?.GetNestedType(kind);
                if (nested != null)
                {
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType == typeof(int)) t[(int)f.GetValue(null)] = f.Name;
                    }
                }
                names[kind] = t;
            }
            return t;
        }

        public static string ResName(string kind, int value)
        {
            return Table(kind).TryGetValue(value, out var n) ? n : null;
        }

        public static int ResValue(string kind, string name)
        {
            foreach (var kv in Table(kind)) if (kv.Value == name) return kv.Key;
            foreach (var kv in Table(kind)) if (string.Equals(kv.Value, name, StringComparison.OrdinalIgnoreCase)) return kv.Key;
            return 0;
        }

        public static string IdName(int id) { return ResName("Id", id); }

        /// <summary>The activity class an intent names, by type or by its [Activity(Name)].</summary>
        public static Type FindActivityType(string name)
        {
            foreach (var t in AppAssembly.GetTypes())
            {
                var a = t.GetCustomAttribute<ActivityAttribute>();
                if (a != null && (a.Name == name || t.FullName == name)) return t;
            }
            return null;
        }
    }
}
