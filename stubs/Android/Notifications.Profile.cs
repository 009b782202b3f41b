// Stand-in for the notification channel settings the push-notification service sets (badge, do
// not disturb): a console phone has neither.
namespace Android.App
{
    public partial class NotificationChannel
    {
        public bool CanShowBadge() { return true; }
        public void SetBypassDnd(bool bypass) { }
    }
}
