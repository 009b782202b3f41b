using System;
using AndroidX.RecyclerView.Widget;

namespace CyviMex
{
    /// <summary>
    /// Raises LoadMoreEvent when the PIM list scrolls down; the handler decides whether the end of
    /// the list was reached.
    /// </summary>
    public class OnScrollListenerPIM : RecyclerView.OnScrollListener
    {
        public event EventHandler LoadMoreEvent;

        public OnScrollListenerPIM(LinearLayoutManager layoutManager)
        {
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            if (dy > 0)
            {
                LoadMoreEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
