// Stand-in for Firebase instance-id token refresh: the device's "token VALUE" gives the device a
// new push token (kept in its data folder) and tells the app's instance-id services, as Firebase
// does when it renews one.
using System;
using System.IO;
using System.Linq;

namespace StandIn
{
    public static partial class Host
    {
        static string TokenFile => Path.Combine(DataDir, "fcm_token");

        public static string FcmToken => File.Exists(TokenFile) ? File.ReadAllText(TokenFile) : null;

        public static void RefreshToken(string token)
        {
            File.WriteAllText(TokenFile, token);
            foreach (var t in AppAssembly.GetTypes().Where(t => typeof(Firebase.Iid.FirebaseInstanceIdService).IsAssignableFrom(t)))
            {
                var s = (Firebase.Iid.FirebaseInstanceIdService)Activator.CreateInstance(t);
                s.OnCreate();
                s.OnTokenRefresh();
            }
        }
    }
}
