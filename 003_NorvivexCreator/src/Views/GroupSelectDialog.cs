/*
 * Lists a group's remote owners in a checked list box, with every row checked. _members is kept
 * parallel to the list rows by index. While the window is open, the group's add and remove events
 * rebuild the list, and closing the form unsubscribes them. Apply takes the unchecked members out
 * of the group and then rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.Views
{
	/// <summary>
	/// The members of a group (the blocks linked to it), each checked; Apply takes the unchecked
	/// ones out of the group. The list follows the group's links while the window is open.
	/// </summary>
	public class GroupSelectDialog : Form
	{
		private readonly Group _group;
		private readonly CheckedListBox _list = new CheckedListBox();
		/// <summary>
		/// _members[i] is the object shown at list row i. FillList clears and refills both
		/// together, so OnApply can map a row index back to its object.
		/// </summary>
		private readonly List<ICreatorObject> _members = new List<ICreatorObject>();

		public GroupSelectDialog(Group group)
		{
			_group = group;

			Text = "Group " + group.Index + ": " + group.LabelString;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			ClientSize = new Size(300, 320);

			_list.CheckOnClick = true;
			_list.SetBounds(10, 10, 280, 260);
			_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			Button applyButton = new Button();
			applyButton.Text = "Apply";
			applyButton.SetBounds(130, 284, 75, 25);
			applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			applyButton.Click += OnApply;
			Button closeButton = new Button();
			closeButton.Text = "Close";
			closeButton.SetBounds(215, 284, 75, 25);
			closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeButton.Click += delegate { Close(); };

			Controls.Add(_list);
			Controls.Add(applyButton);
			Controls.Add(closeButton);

			// These handlers are removed in OnFormClosed; without that, the group would keep
			// calling into a closed dialog.
			_group.RemotePropertyAdded += OnMembersChanged;
			_group.RemotePropertyRemoved += OnMembersChanged;
			FillList();
		}

		private void FillList()
		{
			_members.Clear();
			_list.Items.Clear();
			foreach (ICreatorObject member in _group.GetRemoteOwners())
			{
				_members.Add(member);
				_list.Items.Add(member.LabelString, true);
			}
		}

		private void OnMembersChanged(object sender, PanelObjects.RemotePropertyEventArgs args)
		{
			// Skips the rebuild if an event arrives after the form has been disposed.
			if (!IsDisposed)
				FillList();
		}

		private void OnApply(object sender, EventArgs e)
		{
			// Unchecked members are gathered into an array before any removal. If a removal raises
			// RemotePropertyRemoved, the handler's FillList clears _members partway through. For
			// example, with A, B and C where B is unchecked, this gives [B].
			ICreatorObject[] removed = _members.Where((m, i) => !_list.GetItemChecked(i)).ToArray();
			foreach (ICreatorObject member in removed)
				_group.RemoveRemoteObject(member);
			// Rebuilds even when no event fired. After the example above, the list shows A and C,
			// both checked again.
			FillList();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_group.RemotePropertyAdded -= OnMembersChanged;
			_group.RemotePropertyRemoved -= OnMembersChanged;
			base.OnFormClosed(e);
		}
	}
}
