/*
 * A ViewPager whose swipe paging can be switched off with setPagingEnabled. When it is off, move
 * events are swallowed so the pager never drags to another page, while other touch events still
 * reach the base ViewPager.
 */
using System;
using Android.Content;
using Android.Util;
using AndroidX.Core.View;
using AndroidX.ViewPager.Widget;
using Android.Views;

namespace CyviMex.SyncWidget
{
    public class SwipeViewPager : ViewPager
    {
        /// <summary>
        /// Read on every touch event, so a change applies from the next event without recreating
        /// the view.
        /// </summary>
        bool enabled;

        /// <summary>
        /// Both constructors set paging on, so swiping starts on.
        /// </summary>
        public SwipeViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.Initialize();
        }

        public SwipeViewPager(Context context)
            : base(context)
        {
            this.Initialize();
        }

        void Initialize()
        {
            this.enabled = true;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {

            if (this.enabled)
            {
                return base.OnInterceptTouchEvent(ev);
            }

            switch (MotionEventCompat.GetActionMasked(ev))
            {

                // Returning false for moves leaves drag gestures to the child views.
                case (int)MotionEventActions.Move:

                    return false;

                default:

                    // When the base would intercept, the event still goes to the base touch
                    // handler, but returning false lets it continue to the child view.
                    if (base.OnInterceptTouchEvent(ev))
                    {
                        base.OnTouchEvent(ev);
                    }

                    return false;

            }
        }



        public override Boolean OnTouchEvent(MotionEvent e)
        {

            if (this.enabled)
            {
                return base.OnTouchEvent(e);
            }

            switch (MotionEventCompat.GetActionMasked(e))
            {

                case (int)MotionEventActions.Move:

                    return false;

                default:

                    // Events other than moves go to the base ViewPager and return its result.
                    if (base.OnTouchEvent(e))
                    {
                        return true;
                    }

                    return false;
            }
        }

        public void setPagingEnabled(Boolean enabled)
        {
            this.enabled = enabled;
        }
    }
}
