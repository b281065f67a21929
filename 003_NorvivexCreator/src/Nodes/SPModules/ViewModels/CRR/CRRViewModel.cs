using Norvivex.Creator.Nodes.Shared;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels.CRR
{
    /// <summary>The view model of a conference room router's control panel.</summary>
    public class CRRViewModel : SpViewModel
    {
        private string matrixTitleString = string.Empty;

        public CRRViewModel(Norvivex.Creator.Nodes.CRR node) : base(node)
        {
        }

        public new Norvivex.Creator.Nodes.CRR Node
        {
            get { return base.Node as Norvivex.Creator.Nodes.CRR; }
        }

        /// <summary>The title of the router's matrix window.</summary>
        public string MatrixTitleString
        {
            get { return matrixTitleString; }
            set
            {
                matrixTitleString = value ?? string.Empty;
                NotifyPropertyChanged("MatrixTitleString");
            }
        }
    }
}
