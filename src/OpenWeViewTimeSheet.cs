/*
 * Stores the Context given at construction but overrides nothing, so WebViewClient's default
 * behaviour applies.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;

namespace CyviMex
{
    public class OpenWeViewTimeSheet : WebViewClient
    {
        Context context;
        public OpenWeViewTimeSheet(Context context)
        {
            this.context = context;
        }
    }
}
