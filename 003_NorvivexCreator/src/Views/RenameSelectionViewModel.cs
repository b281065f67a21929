/*
 * Prepares a batch rename of the renameable nodes in the current view's selection and previews the
 * result before applying it. The constructor captures the nodes in Z order together with their
 * current labels. Each change to the new label, start number or order rebuilds the preview through
 * UpdateSelectList, which chooses either wildcard numbering or the same-name rule. ConfirmEntry
 * asks for confirmation in the risky cases, writes the previewed names back to the nodes by index,
 * and raises DoClose so the hosting window can close.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.General.Commands;
using Norvivex.Creator.General.ViewModels;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Views
{
    public class RenameSelectionViewModel : BaseViewModel
    {
        private string newLabel;
        private int startNumber;
        private bool reverseOrder;
        private string numSelectedText;
        private ObservableCollection<string> selectList;
        private ObservableCollection<string> nameList;
        /// <summary>
        /// Kept in step with nameList: both are filled in the same loop, so index i refers to the
        /// same node in each.
        /// </summary>
        private readonly List<AbstractNode> nodeList;

        public event EventHandler DoClose;

        public string NewLabel
        {
            get { return newLabel; }

            set
            {
                if (newLabel != value)
                {
                    newLabel = value;
                    NotifyPropertyChanged("NewLabel");
                    UpdateSelectList();
                }
            }
        }

        public int StartNumber
        {
            get { return startNumber; }

            set
            {
                if (startNumber != value)
                {
                    startNumber = value;
                    NotifyPropertyChanged("StartNumber");
                    UpdateSelectList();
                }
            }
        }

        public bool ReverseOrder
        {
            get { return reverseOrder; }

            set
            {
                if (reverseOrder != value)
                {
                    reverseOrder = value;
                    NotifyPropertyChanged("ReverseOrder");
                    UpdateSelectList();
                }
            }
        }

        public string NumSelectedText
        {
            get { return numSelectedText; }

            private set
            {
                if (numSelectedText != value)
                {
                    numSelectedText = value;
                    NotifyPropertyChanged("NumSelectedText");
                }
            }
        }

        public ObservableCollection<string> SelectList
        {
            get { return selectList; }

            private set
            {
                if (selectList != value)
                {
                    selectList = value;
                    NotifyPropertyChanged("SelectList");
                }
            }
        }

        public ObservableCollection<string> NameList
        {
            get { return nameList; }
            set
            {
                if (nameList != value)
                {
                    nameList = value;
                    NotifyPropertyChanged("NameList");
                }
            }
        }

        public DelegateCommand IncrementCommand { get; set; }
        public DelegateCommand DecrementCommand { get; set; }
        public DelegateCommand ConfirmCommand { get; set; }

        public RenameSelectionViewModel()
        {
            newLabel = "";
            startNumber = 1;
            reverseOrder = false;
            nameList = new ObservableCollection<string>();

            nodeList = new List<AbstractNode>();

            IncrementCommand = new DelegateCommand(IncrementNumber);
            // The decrement command is enabled only while StartNumber is above zero, so it cannot
            // take the number below zero.
            DecrementCommand = new DelegateCommand(DecrementNumber, () => StartNumber > 0);
            ConfirmCommand = new DelegateCommand(ConfirmEntry);

            // Only AbstractNode items that allow renaming are taken. Sorting them by ZIndex fixes
            // the numbering order.
            foreach (AbstractNode obj in IDEForm.Instance.CurrentView.Selection.Where(item => item is AbstractNode)
                    .OrderBy(node => ((AbstractNode)node).ZIndex))
            {
                if (obj.CanRename())
                {
                    nameList.Add(obj.LabelString);
                    nodeList.Add(obj);
                }
            }

            // Set through the field, so no change notification is raised.
            numSelectedText = string.Format("{0} objects will be renamed", nodeList.Count);

            UpdateSelectList();
        }

        /// <summary>
        /// Without a wildcard every item gets the same name, so items that need a unique name show
        /// an error marker in the preview instead, unless the name is empty and clears the label.
        /// </summary>
        private string UpdateSelectListItemDupeCheck(int i)
        {
            return nodeList[i].RequiresUniqueName && newLabel != "" ? "* ERROR *" : newLabel;
        }

        private string UpdateSelectListItemWildcard(int i)
        {
            // Every '*' in the label is replaced by the same number: the start number plus the
            // index, or plus the index counted from the end when reversed. With "Pump*", start 1
            // and three nodes, the items read Pump1, Pump2, Pump3, or Pump3, Pump2, Pump1 in
            // reverse.
            return Regex.Replace(newLabel, @"\*", (startNumber + (reverseOrder ? nodeList.Count - (i + 1) : i)).ToString());
        }

        private Func<int, string> PickUpdateMethod()
        {
            // Any '*' in the new label selects numbering; otherwise every item gets the same text.
            return (newLabel.Contains("*")) ? UpdateSelectListItemWildcard : UpdateSelectListItemDupeCheck;
        }

        private void UpdateSelectList()
        {
            // On the first call selectList is filled with the labels as they were. Later calls
            // leave it untouched and only overwrite the preview names in nameList.
            if (selectList == null)
            {
                selectList = new ObservableCollection<string>();
                foreach (AbstractNode node in nodeList)
                {
                    selectList.Add(node.LabelString);
                }
            }
            Func<int, string> updateMethod = PickUpdateMethod();
            for (int i = 0; i < selectList.Count; i++)
            {
                nameList[i] = updateMethod(i);
            }
        }

        private void IncrementNumber()
        {
            ++StartNumber;
        }

        private void DecrementNumber()
        {
            --StartNumber;
        }

        private void ConfirmEntry()
        {
            // None means no question was needed because the label contains a wildcard, so the
            // rename goes ahead without a prompt.
            var msgResult = DialogResult.None;
            if (newLabel == "")
            {
                msgResult = MessageBox.Show("No new name entered.  This will remove the name from all selected items.  Would you like to continue?", "Confirm Rename", MessageBoxButtons.YesNo);
            }
            else if (!newLabel.Contains('*'))
            {
                // If any item needs a unique name, the rename is refused outright: the result is
                // forced to No and the affected labels are listed.
                if (nodeList.Any(x => x.RequiresUniqueName))
                {
                    msgResult = DialogResult.No;
                    MessageBox.Show(
                        $"These items require unique names:{Environment.NewLine}{Environment.NewLine}" +
                        $"{string.Join(Environment.NewLine, nodeList.Where(x => x.RequiresUniqueName).Select(y => y.LabelString))}{Environment.NewLine}{Environment.NewLine}" +
                        "Revise your selection and try again.");
                }
                else
                {
                    msgResult = MessageBox.Show("No wildcard character (*) found in new name.  This will cause all selected items to have an identical name.  Would you like to continue?", "Confirm Rename", MessageBoxButtons.YesNo);
                }
            }
            if (msgResult == DialogResult.None || msgResult == DialogResult.Yes)
            {
                // Applies the previewed names by index; an empty label clears every selected name.
                for (int i = 0; i < nodeList.Count; ++i)
                {
                    nodeList[i].LabelString = nameList[i];
                }
                // Raising DoClose lets the hosting window close itself.
                OnDoClose();
            }
        }

        private void OnDoClose()
        {
            DoClose?.Invoke(this, EventArgs.Empty);
        }
    }
}
