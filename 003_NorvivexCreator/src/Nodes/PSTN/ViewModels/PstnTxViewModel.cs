using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using System;

namespace Norvivex.Creator.Nodes.PSTN.ViewModels
{
    public class PstnTxViewModel : SpViewModel
    {
        /// <summary>
        /// Any PSTNActiveChanged event refreshes EditEnabled. The event arguments are not read.
        /// </summary>
        private void OnPropertyChanged(object sender, EventArgs args)
        {
            NotifyPropertyChanged("EditEnabled");
        }

        /// <summary>
        /// Follows the node's PSTNActive.
        /// </summary>
        public bool EditEnabled
        {
            get { return MyNode.PSTNActive; }
        }

        private PstnTx MyNode
        {
            get { return Node as PstnTx; }
        }

        #region Designer Workspace Metering
        /// <summary>
        /// Meter ViewModel property to reference MyNode.
        /// The PdProcessor values are not cross-thread safe, so *ONLY* use this property for taking snapshots of levels; do not save!
        /// </summary>
        public double[] MeterLevel
        {
            get { return MyNode.MeterLevel; }
        }
        #endregion

        public PstnTxViewModel(PstnTx node)
            : base(node)
        {

            // Subscribes on the constructor argument. EditEnabled later reads the same node
            // through Node as PstnTx.
            node.PSTNActiveChanged += OnPropertyChanged;
        }
    }
}
