/*
 * Holds the list of parameter sets a recall window shows, plus a command that recalls one of them.
 * Setting ParameterSets notifies bound views. The command reads the owner's current list on every
 * call. It turns its parameter into a set, and recalls it only when that set reports CanRecall.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Input;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets;

namespace Norvivex.Creator.Nodes.Logic.ViewModels
{
    /// <summary>
    /// The view model of the parameter set recall window: the project's parameter sets and the
    /// command that recalls one (when the set can be recalled).
    /// </summary>
    public class PsetRecallViewModel : SpViewModel
    {
        private IEnumerable parameterSets;

        public PsetRecallViewModel(PsetRecallNode node) : base(node)
        {
            RecallParamSet = new RecallCommand(this);
        }

        public new PsetRecallNode Node
        {
            get { return base.Node as PsetRecallNode; }
        }

        public IEnumerable ParameterSets
        {
            get { return parameterSets; }
            set
            {
                parameterSets = value;
                // Raised on every assignment, even when the same list is set again, so bound lists
                // refresh.
                NotifyPropertyChanged("ParameterSets");
            }
        }

        /// <summary>Recalls the parameter set given as parameter (the set, or its index as the
        /// window's recall buttons hand it).</summary>
        public ICommand RecallParamSet { get; private set; }

        private class RecallCommand : ICommand
        {
            private readonly PsetRecallViewModel owner;

            public RecallCommand(PsetRecallViewModel owner)
            {
                this.owner = owner;
            }

            private ParameterSet Resolve(object parameter)
            {
                ParameterSet pset = parameter as ParameterSet;
                // A ParameterSet is returned as is. Anything that is not an int, or any call while
                // the list is null, gives null. For example, the string "3" gives null, while the
                // int 3 searches the list.
                if (pset != null || !(parameter is int) || owner.ParameterSets == null)
                    return pset;
                foreach (object item in owner.ParameterSets)
                {
                    ParameterSet candidate = item as ParameterSet;
                    // The first set whose Index equals the int wins. With two sets of Index 3, the
                    // earlier one is recalled.
                    if (candidate != null && candidate.Index == (int)parameter)
                        return candidate;
                }
                return null;
            }

            public event EventHandler CanExecuteChanged
            {
                // The command raises no event of its own. WPF asks CanExecute again whenever
                // CommandManager suggests a requery.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                ParameterSet pset = Resolve(parameter);
                return pset != null && pset.CanRecall();
            }

            public void Execute(object parameter)
            {
                ParameterSet pset = Resolve(parameter);
                // CanRecall is checked again because Execute may be called without a prior
                // CanExecute.
                if (pset != null && pset.CanRecall())
                    pset.DoRecall();
            }
        }
    }
}
