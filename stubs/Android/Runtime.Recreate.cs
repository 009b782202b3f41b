// Stand-in for Activity.recreate(): after the current message the activity is torn down (its
// dialogs and action modes go with it) and a new instance of it is created with the same intent.
using System;
using Android.App;

namespace StandIn
{
    public static partial class Host
    {
        public static void Recreate(Activity a)
        {
            Ui.Post(_ =>
            {
                int at = Stack.IndexOf(a);
                if (at < 0) return;
                Dialogs.RemoveAll(d => d.Context == a);
                ActionModes.RemoveAll(m => m.Owner == a);
                if (a.State == 3) a.OnPause();
                if (a.State >= 2) a.OnStop();
                a.State = 5;
                a.IsDestroyed = true;
                a.OnDestroy();
                var fresh = (Activity)Activator.CreateInstance(a.GetType());
                fresh.Intent = a.Intent;
                fresh.Caller = a.Caller;
                fresh.RequestCode = a.RequestCode;
                fresh.ResultFragment = a.ResultFragment;
                Stack[at] = fresh;
                fresh.State = 1;
                fresh.OnCreate(null);
                if (fresh.IsFinishing) return;
                fresh.OnPostCreate(null);
                fresh.State = 2;
                fresh.OnStart();
                BuildOptionsMenu(fresh);
                if (Top != fresh) { fresh.OnStop(); fresh.State = 4; return; }
                fresh.State = 3;
                fresh.OnResume();
            }, null);
        }
    }
}
