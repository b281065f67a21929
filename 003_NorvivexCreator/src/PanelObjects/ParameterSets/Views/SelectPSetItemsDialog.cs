using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.PanelObjects.ParameterSets.Views
{
	/// <summary>
	/// A check list of items (channels, properties, parameter sets) from which the user picks
	/// those to take; at most MaxLimit of them, or one when AllowOnlyOneSelection is set.
	/// </summary>
	public class SelectPSetItemsDialog : Form
	{
		private readonly CheckedListBox _list = new CheckedListBox();
		private readonly Button _okButton = new Button();
		private readonly Button _cancelButton = new Button();
		private bool _allowOnlyOneSelection;

		public SelectPSetItemsDialog(string[] items)
			: this(items, null)
		{
		}

		/// <summary>checkedItems: which items start checked (none when null).</summary>
		public SelectPSetItemsDialog(string[] items, bool[] checkedItems)
		{
			MaxLimit = int.MaxValue;
			Text = "Select items";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(320, 330);

			_list.CheckOnClick = true;
			_list.SetBounds(10, 10, 300, 270);
			_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			if (items != null)
			{
				for (int i = 0; i < items.Length; i++)
					_list.Items.Add(items[i] ?? string.Empty, checkedItems != null && i < checkedItems.Length && checkedItems[i]);
			}
			_list.ItemCheck += OnItemCheck;

			_okButton.Text = "OK";
			_okButton.DialogResult = DialogResult.OK;
			_okButton.SetBounds(150, 292, 75, 25);
			_cancelButton.Text = "Cancel";
			_cancelButton.DialogResult = DialogResult.Cancel;
			_cancelButton.SetBounds(235, 292, 75, 25);

			Controls.Add(_list);
			Controls.Add(_okButton);
			Controls.Add(_cancelButton);
			AcceptButton = _okButton;
			CancelButton = _cancelButton;
		}

		/// <summary>The most items that may be checked.</summary>
		public int MaxLimit { get; set; }

		/// <summary>Checking an item unchecks the others.</summary>
		public bool AllowOnlyOneSelection
		{
			get { return _allowOnlyOneSelection; }
			set { _allowOnlyOneSelection = value; }
		}

		private void OnItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.NewValue != CheckState.Checked)
				return;
			if (_allowOnlyOneSelection)
			{
				foreach (int index in _list.CheckedIndices.Cast<int>().ToArray())
				{
					if (index != e.Index)
						_list.SetItemChecked(index, false);
				}
			}
			else if (_list.CheckedIndices.Count >= MaxLimit)
			{
				e.NewValue = CheckState.Unchecked;
			}
		}

		/// <summary>The positions of the checked items, 1-based when oneBased is set.</summary>
		public int[] GetPSetItemsIndexList(bool oneBased)
		{
			List<int> result = new List<int>();
			for (int i = 0; i < _list.Items.Count; i++)
			{
				if (_list.GetItemChecked(i))
					result.Add(oneBased ? i + 1 : i);
			}
			return result.ToArray();
		}
	}
}
