using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace CyviMex.Helpers
{
    /// <summary>
    /// Item clicks for a RecyclerView: each row that is attached gets a click handler reporting the
    /// row's adapter position.
    /// </summary>
    public static class RecyclerViewExtensions
    {
        public static void SetItemClickListener(this RecyclerView recyclerView, Action<RecyclerView, int, View> action)
        {
            recyclerView.AddOnChildAttachStateChangeListener(new AttachStateChangeListener(recyclerView, action));
        }

        class AttachStateChangeListener : Java.Lang.Object, RecyclerView.IOnChildAttachStateChangeListener
        {
            readonly RecyclerView recyclerView;
            readonly Action<RecyclerView, int, View> action;

            public AttachStateChangeListener(RecyclerView recyclerView, Action<RecyclerView, int, View> action)
            {
                this.recyclerView = recyclerView;
                this.action = action;
            }

            public void OnChildViewAttachedToWindow(View view)
            {
                view.Click += OnClick;
            }

            public void OnChildViewDetachedFromWindow(View view)
            {
                view.Click -= OnClick;
            }

            void OnClick(object sender, EventArgs e)
            {
                View view = (View)sender;
                action(recyclerView, recyclerView.GetChildAdapterPosition(view), view);
            }
        }
    }
}
