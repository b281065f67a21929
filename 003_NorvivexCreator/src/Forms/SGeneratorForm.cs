/*
 * Links a signal-generator node to a small panel holding a gain slider and text box, a mute button
 * and one type-specific control: a frequency box for sine, a speed list for sweep or a noise list
 * for noise. The constructor builds the controls, runs InitializeGUIComponents (its per-control
 * override is below), hides the controls that do not fit the node's TypeNumber and then sets the
 * frequency step. For sweep nodes the mute button is kept out of the base binding and becomes a
 * Start/Stop toggle. Its look follows the mute property, both when clicked and when the property
 * changes. All other controls and properties go to the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

//=============================================================================
namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Summary description for SGeneratorForm.
	/// </summary>
	public partial class SGeneratorForm : AbstractForm
	{
        //---------------------------------------------------------------------
        #region Constructors

		public SGeneratorForm( Norvivex.Creator.Nodes.SGenerator ownerNode ) 
            : base( ownerNode )
		{
			InitializeComponent();
			InitializeGUIComponents();
            // This must come after InitializeComponent because the designer places upDownFreq,
            // comboBoxSpeedType and comboBoxNoiseType at the same point (12, 246), so hiding two
            // of them leaves one visible in that spot.
            this.InitTypeControls();

            // Sets the step for the value the box holds now; for example, the designer's 1000
            // gives an increment of 20.
            this.UpdateFreqStep(this.upDownFreq);
		}

        private void InitTypeControls()
        {
            // A TypeNumber outside these three cases hides nothing, so all three overlapping
            // controls stay visible.
            switch (this.Node.TypeNumber)
            {
                case SGenerator.TYPE.SINE:
                    this.comboBoxSpeedType.Visible = false;
                    this.comboBoxNoiseType.Visible = false;
                    break;
                case SGenerator.TYPE.SWEEP:
                    this.upDownFreq.Visible = false;
                    this.labelFreq.Visible = false;
                    this.comboBoxNoiseType.Visible = false;
                    break;
                case SGenerator.TYPE.NOISE:
                    this.upDownFreq.Visible = false;
                    this.labelFreq.Visible = false;
                    this.comboBoxSpeedType.Visible = false;
                    break;
            }
            
        }

		#endregion

        //---------------------------------------------------------------------
        #region InitializeGUIComponents

        protected override void InitializeGUIComponents(Control control)
        {
            // For sweep nodes the mute button acts as a start/stop toggle instead of going through
            // the base binding.
            if (this.Node.TypeNumber == SGenerator.TYPE.SWEEP && control == this.buttonMute)
            {
                // The background image is disposed and removed so that the BackColor and text set
                // by ChangeSweepStartStopControl show on the flat button.
                if (this.buttonMute.BackgroundImage != null)
                {
                    this.buttonMute.BackgroundImage.Dispose();
                    this.buttonMute.BackgroundImage = null;
                }

                // Removing the handler before adding it keeps exactly one handler even if this
                // method runs again for the same button.
                this.buttonMute.Click -= new EventHandler(this.OnControlValueChanged);
                this.buttonMute.Click += new EventHandler(this.OnControlValueChanged);

                CreatorProperty prop = this.Node.GetProperty(SGenerator.PROP_MUTE);
                // The mute property must hold a bool; otherwise this cast throws.
                bool isMute = (bool)prop.GetValue();

                this.ChangeSweepStartStopControl(isMute);
            }
            else
                base.InitializeGUIComponents(control);
        }

		#endregion

        //---------------------------------------------------------------------
        #region OnPropertyChanged/OnControlValueChanged

        protected override void OnPropertyChanged( object sender, CreatorPropertyEventArgs args )
		{
            if (args == null || args.OwnerObject == null)
                return;
                
            // Events raised for other nodes, or events without a property, are ignored, so only
            // this form's own node updates it.
            if (args.OwnerObject != this.OwnerNode || args.Property == null)
                return;

            // Mute changes on sweep nodes update the start/stop button; all other properties go to
            // the base form.
            if (this.Node.TypeNumber == SGenerator.TYPE.SWEEP && args.Property.Name == SGenerator.PROP_MUTE)
            {
                bool isMute = (bool)args.Property.GetValue();
                this.ChangeSweepStartStopControl(isMute);
            }
            else
                base.OnPropertyChanged(sender, args);
		}

        /// <summary>
        /// OnControlValueChanged виртуальный метод обработки сообщений о изменении управляемых контролов
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            // The button caption holds the current state. "Start" gives true, which turns the
            // caption into "Stop" and writes true to the mute property. "Stop" gives false and the
            // reverse.
            if (this.Node.TypeNumber == SGenerator.TYPE.SWEEP && this.Node.TypeNumber == SGenerator.TYPE.SWEEP && sender == this.buttonMute)
            {
                // Start/Stop
                CreatorProperty prop = this.Node.GetProperty(SGenerator.PROP_MUTE);
                bool val = (this.buttonMute.Text == "Start");
                this.ChangeSweepStartStopControl(val);
                prop.SetValue(val);
            }
            else
                base.OnControlValueChanged(sender, args);

            // This runs after the base handler so the step follows the newly chosen frequency; for
            // example, going from 990 to 1000 raises the step from 10 to 20.
            if (this.upDownFreq == sender)
            {
                this.UpdateFreqStep(this.upDownFreq);
            }
        }

		#endregion

        //---------------------------------------------------------------------
        #region Other

        private void UpdateFreqStep(NumericUpDown upDown)
        {
            if (upDown == null)
                return;

            double val = double.Parse(upDown.Value.ToString());

            // Each band includes its lower bound and excludes its upper bound, except that 20000
            // is included. A value above 20000 matches no band and keeps the previous Increment.
            // The box's 20 to 20000 range keeps values inside the bands.
            if (val < 100.0)
            {
                upDown.Increment = 1;
                return;
            }
            if (val < 200.0 && val >= 100.0)
            {
                upDown.Increment = 2;
                return;
            }
            else if (val < 500.0 && val >= 200.0)
            {
                upDown.Increment = 5;
                return;
            }
            else if (val < 1000.0 && val >= 500.0)
            {
                upDown.Increment = 10;
                return;
            }
            else if (val < 2000.0 && val >= 1000.0)
            {
                upDown.Increment = 20;
                return;
            }
            else if (val < 5000.0 && val >= 2000.0)
            {
                upDown.Increment = 50;
                return;
            }
            else if (val < 10000.0 && val >= 5000.0)
            {
                upDown.Increment = 100;
                return;
            }
            else if (val <= 20000.0 && val >= 10000.0)
            {
                upDown.Increment = 200;
                return;
            }
        }

        /// <summary>
        /// true shows a grey "Stop" button and false a red "Start" button. OnControlValueChanged
        /// reads this caption back to decide the next state.
        /// </summary>
        private void ChangeSweepStartStopControl(bool start)
        {
            if (start)
            {// нажата клавиша Start
                this.buttonMute.ForeColor = Color.Black;
                this.buttonMute.BackColor = Color.DarkGray;
                this.buttonMute.Text = "Stop";
            }
            else
            {// нажата клавиша Stop
                this.buttonMute.ForeColor = Color.White;
                this.buttonMute.BackColor = Color.Firebrick;
                this.buttonMute.Text = "Start";
            }
        }

        /// <summary>
        /// Node свойство для получения типизированной ноды, скрывающее ее приведение от OwnerNode.
        /// </summary>
        public SGenerator Node
        {
            // Returns null when OwnerNode is not an SGenerator, and the TypeNumber checks above
            // would then throw a NullReferenceException.
            get { return this.OwnerNode as SGenerator; }
        }
        #endregion
        //---------------------------------------------------------------------
    }
}
