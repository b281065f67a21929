using System.Drawing;

namespace Norvivex.Creator.Nodes.Shared
{
    /// <summary>
    /// Tints a block's title while a state of the block is on (a PSTN pair while PSTN is active
    /// for the selected country) and gives the title its own color back when the state goes off.
    /// </summary>
    public class BackgroundColorChangeManager
    {
        private readonly AbstractNode node;
        private readonly Color activeColor;
        private Color? ownColor;

        public BackgroundColorChangeManager(AbstractNode node, Color activeColor)
        {
            this.node = node;
            this.activeColor = activeColor;
        }

        /// <summary>
        /// On: the title takes the active color (its own color is kept first). Off: the title takes
        /// back its own color. A block that has no title yet is left alone.
        /// </summary>
        public void Toggle(bool active)
        {
            if (node == null || node.Title == null)
            {
                return;
            }

            if (active)
            {
                if (ownColor == null)
                {
                    ownColor = node.Title.BackgroundColor;
                }
                node.SetTitleBackgroundColor(activeColor);
            }
            else if (ownColor != null)
            {
                node.SetTitleBackgroundColor(ownColor.Value);
                ownColor = null;
            }
        }
    }
}
