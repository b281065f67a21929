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
            RecallParamSet = new RecallCommand();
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
                NotifyPropertyChanged("ParameterSets");
            }
        }

        /// <summary>Recalls the parameter set given as parameter.</summary>
        public ICommand RecallParamSet { get; private set; }

        private class RecallCommand : ICommand
        {
            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                ParameterSet pset = parameter as ParameterSet;
                return pset != null && pset.CanRecall();
            }

            public void Execute(object parameter)
            {
                ParameterSet pset = parameter as ParameterSet;
                if (pset != null && pset.CanRecall())
                    pset.DoRecall();
            }
        }
    }
}
