/*
 * Groups the three Buttons for one input under Mode, TESTA and TESTB, and the owner sets each of
 * them after construction.
 */
using System.Windows.Forms;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Holds the GPI Input controls for user assigned values
    /// </summary>
    internal class InputControls
    {
        private Button _mode;
        private Button _testA;
        private Button _testB;

        /// <summary>
        /// Leaves all three buttons null, so GPIControls lookups cannot match them until they are
        /// set.
        /// </summary>
        public InputControls()
        {
        }

        public Button Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        public Button TESTA
        {
            get { return _testA; }
            set { _testA = value; }
        }

        public Button TESTB
        {
            get { return _testB; }
            set { _testB = value; }
        }
    }
}
