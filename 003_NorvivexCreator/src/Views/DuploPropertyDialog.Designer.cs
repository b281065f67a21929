namespace Norvivex.Creator.Views
{
    using Norvivex.Creator.General;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using Norvivex.Creator.Nodes;
    using Norvivex.Creator.Views;
    using Norvivex.Creator.Properties;
    using Northwoods.Go;

    public partial class DuploPropertyDialog : Form
    {
        #region members

        private Hashtable _bankLabelMap = new Hashtable();
        private ArrayList _selectorLabelControls = new ArrayList();
        private Hashtable _controlsCache = new Hashtable();

        #endregion

        #region constructors

        public DuploPropertyDialog()
        {
            InitializeComponent();

            Icon = Global.GetAppIcon();
            StartPosition = FormStartPosition.CenterScreen;
            KeyDown += new KeyEventHandler(OnKeyDown);
        }

        public DuploPropertyDialog(Duplo ownerDuplo) : this()
        {
            _ownerDuplo = ownerDuplo;

            InitializeGUIComponents(this);
            InitializeBankLabels();
            InitializeSelectorLabels();

            bool enablePropertiesRequiringChangesToProjectAudio = true;

            bool scaleLevelIsInitiallyEnabled = false;
            InitializeScaleLevelEnable(scaleLevelIsInitiallyEnabled);
            InitializeOffAtMinimumVolumeEnable(enablePropertiesRequiringChangesToProjectAudio);
            InitializeScaleLevelVisibility();

            OwnerDuplo.PropertyValueChanged += new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerDuplo.PropertyReadOnlyChanged += new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // unregister event handlers
            OwnerDuplo.PropertyValueChanged -= new CreatorPropertyEventHandler(OnPropertyChanged);
            OwnerDuplo.PropertyReadOnlyChanged -= new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
