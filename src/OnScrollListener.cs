using System;
using AndroidX.RecyclerView.Widget;

namespace CyviMex
{
    /// <summary>
    /// Raises LoadMoreEvent when a scroll shows the last row; the screens decide whether to load.
    /// </summary>
    public class OnScrollListener : RecyclerView.OnScrollListener
    {
        public event EventHandler LoadMoreEvent;
        private readonly LinearLayoutManager layoutManager;

        public OnScrollListener(LinearLayoutManager layoutManager)
        {
            this.layoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            if (dy != 0 && layoutManager.FindLastVisibleItemPosition() == layoutManager.ItemCount - 1)
            {
                LoadMoreEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
