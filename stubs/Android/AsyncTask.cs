// Stand-in for Android.OS.AsyncTask: OnPreExecute on the UI thread, RunInBackground on a worker,
// OnPostExecute back on the UI thread; the device's wait covers the work in between.
using System;
using System.Linq;
using System.Threading.Tasks;
using StandIn;

namespace Android.OS
{
    public enum AsyncTaskStatus { Pending, Running, Finished }

    public abstract partial class AsyncTask : Java.Lang.Object
    {
        public AsyncTaskStatus Status { get; protected set; } = AsyncTaskStatus.Pending;
        public bool IsCancelled { get; private set; }
        public bool Cancel(bool mayInterrupt) { IsCancelled = true; return true; }

        /// <summary>Java objects handed in as params (bitmaps, views, values).</summary>
        public AsyncTask Execute(params Java.Lang.Object[] args) { Start(args.Select(a => (object)a).ToArray()); return this; }
        internal abstract void Start(object[] args);
    }

    public abstract partial class AsyncTask<TParams, TProgress, TResult> : AsyncTask
    {
        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(TResult result) { }
        protected virtual void OnProgressUpdate(params TProgress[] values) { }
        protected virtual void OnCancelled() { }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params) { Start(@params.Cast<object>().ToArray()); return this; }

        protected void PublishProgress(params TProgress[] values) { Host.Ui.Post(_ => OnProgressUpdate(values), null); }

        internal override void Start(object[] args)
        {
            TParams[] p = typeof(TParams) == typeof(string) ? args.Select(a => (TParams)(object)(a as string ?? a?.ToString())).ToArray() : args.OfType<TParams>().ToArray();
            Status = AsyncTaskStatus.Running;
            OnPreExecute();
            var ui = Host.Ui;
            ui.OperationStarted();
            Task.Run(() => RunInBackground(p)).ContinueWith(t => ui.Post(_ =>
            {
                try
                {
                    Status = AsyncTaskStatus.Finished;
                    if (t.IsFaulted) throw t.Exception.InnerException;
                    if (IsCancelled) OnCancelled(); else OnPostExecute(t.Result);
                }
                finally
                {
                    ui.OperationCompleted();
                }
            }, null));
        }
    }
}
