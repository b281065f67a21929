using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.IO.Views
{
    public class IOFormCustomTabOrderHandler
    {
        /// <summary>
        /// Returns null when there is no answer; otherwise a visible TabStop control of a sibling
        /// GroupBox.
        /// </summary>
        public virtual Control GetNextControl(Control activeControl, bool moveBackward)
        {
            if (activeControl == null || activeControl.Parent == null)
            {
                return null;
            }

            // Find the parent GroupBox of the active control
            GroupBox parentGroupBox = activeControl.Parent as GroupBox;

            // If it's not a GroupBox, or the GroupBox doesn't have a parent, return null
            if (parentGroupBox == null || parentGroupBox.Parent == null)
            {
                return null;
            }

            // Fetch all visible GroupBoxes on the same parent, ordered by tab index
            List<GroupBox> allGroupBoxes = parentGroupBox.Parent.Controls.OfType<GroupBox>()
                .Where(gb => gb.Visible)
                .OrderBy(gb => gb.TabIndex)
                .ToList();

            bool movedToNextGroup = false;

            // Index of the neighbouring GroupBox in the chosen direction
            int currentControlIndex = allGroupBoxes.IndexOf(parentGroupBox) + (moveBackward ? -1 : 1);

            // With only one visible GroupBox, both directions wrap back to that same group, so
            // focus moves one position within it.
            if (currentControlIndex < 0)
            {
                // We're beyond the first GroupBox
                currentControlIndex = allGroupBoxes.Count - 1; // Go to the last GroupBox
                movedToNextGroup = true;
            }
            else if (currentControlIndex >= allGroupBoxes.Count)
            {
                // We're beyond the last GroupBox
                currentControlIndex = 0; // Go to the first GroupBox
                movedToNextGroup = true;
            }

            // Get all controls in the target GroupBox
            GroupBox targetGroupBox = allGroupBoxes[currentControlIndex];

            // Find the next focusable control
            List<Control> controls = targetGroupBox.Controls.Cast<Control>()
                .Where(c => c.Visible && c.TabStop)
                .OrderBy(c => c.TabIndex)
                .ToList();

            // Positions are counted the same way as in the target list, so that positions match. A
            // control that is hidden or not a tab stop gets -1 here.
            int activeControlIndex = parentGroupBox.Controls.Cast<Control>().Where(c => c.Visible && c.TabStop).OrderBy(c => c.TabIndex).ToList().IndexOf(activeControl);

            // Shift the position by one in the chosen direction only when wrapping around the groups
            if (movedToNextGroup)
            {
                // For example, with three fields per group, Tab from position 1 in the last group
                // goes to position 2 in the first group. From position 2 it becomes 3, which is
                // out of range, so the result is null.
                activeControlIndex += moveBackward ? -1 : 1;
            }

            // Take the control at the same position in the target group, if there is one
            if (activeControlIndex >= 0 && activeControlIndex < controls.Count)
            {
                return controls[activeControlIndex];
            }

            // Reached when the target group has fewer fields, or the shift ran past either end.
            return null;
        }      
    }
}
