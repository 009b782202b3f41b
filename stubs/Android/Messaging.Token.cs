// Stand-in for Firebase instance-id token refresh: the device's "token VALUE" gives the device a
// new push token and tells the app's instance-id services, as Firebase does when it renews one.
using System;
using System.Linq;

namespace StandIn
{
    public static partial class Host
    {
        public static string FcmToken;

        public static void RefreshToken(string token)
        {
            FcmToken = token;
            foreach (var t in AppAssembly.GetTypes().Where(t => typeof(Firebase.Iid.FirebaseInstanceIdService).IsAssignableFrom(t)))
            {
                var s = (Firebase.Iid.FirebaseInstanceIdService)Activator.CreateInstance(t);
                s.OnCreate();
                s.OnTokenRefresh();
            }
        }
    }
}
