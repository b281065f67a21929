using System;
using Norvivex.Creator.Forms;

namespace Norvivex.Creator.Nodes.IO.Ninja
{
    /// <summary>
    /// The form of a digital stream whose channels are shown eight to a page: it keeps the page
    /// shown and the page count from the stream's channel count, and moves between pages with
    /// the page buttons. The form fills the rows of a page in LoadPage.
    /// </summary>
    public abstract class ListenerTalkerStreamForm : AbstractForm
    {
        public const int ChannelsPerPage = 8;

        protected ListenerTalkerStreamForm()
        {
        }

        protected ListenerTalkerStreamForm(AbstractNode ownerNode) : base(ownerNode)
        {
        }

        /// <summary>The page shown, from 1.</summary>
        public int CurrentPage { get; private set; } = 1;

        public int NumPages { get; private set; } = 1;

        public int TotalChannels { get; private set; }

        /// <summary>The channel rows of a page: eight, or fewer when the stream has fewer channels.</summary>
        protected int NumChannels
        {
            get { return TotalChannels > 0 ? Math.Min(ChannelsPerPage, TotalChannels) : ChannelsPerPage; }
        }

        /// <summary>Takes the stream's channel count: recounts the pages, keeps the page in range and shows it.</summary>
        public void TotalChannelsUpdated(int totalChannels)
        {
            TotalChannels = Math.Max(0, totalChannels);
            NumPages = Math.Max(1, (TotalChannels + ChannelsPerPage - 1) / ChannelsPerPage);
            if (CurrentPage > NumPages)
                CurrentPage = NumPages;
            UpdatePageButtons();
            LoadPage();
        }

        protected void pageUpButton_Click(object sender, EventArgs e)
        {
            if (CurrentPage <= 1)
                return;
            CurrentPage--;
            UpdatePageButtons();
            LoadPage();
        }

        protected void pageDownButton_Click(object sender, EventArgs e)
        {
            if (CurrentPage >= NumPages)
                return;
            CurrentPage++;
            UpdatePageButtons();
            LoadPage();
        }

        private void UpdatePageButtons()
        {
            bool paged = NumPages > 1;
            ShowPageUpButton(paged);
            ShowPageDownButton(paged);
            EnablePageUpButton(CurrentPage > 1);
            EnablePageDownButton(CurrentPage < NumPages);
        }

        /// <summary>Shows the channels of CurrentPage.</summary>
        protected abstract void LoadPage();

        protected abstract void EnablePageDownButton(bool enabled);

        protected abstract void EnablePageUpButton(bool enabled);

        protected abstract void ShowPageDownButton(bool show);

        protected abstract void ShowPageUpButton(bool show);
    }
}
