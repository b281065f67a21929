/*
 * Lets a user edit a fader's Max, Min and Step values, each as a text box paired with a small
 * spinner, and keeps the three consistent on a 0.5 grid. Every edit path (typing then leaving the
 * box or pressing Enter, or clicking a spinner) goes through the MAX, MIN or STEP setter. That
 * setter rounds and clamps the value, writes it to the spinner and calls RecalculationMinStep.
 * RecalculationMinStep snaps Min so that Max minus Min is a whole number of steps, rewrites the
 * text boxes and resets the spinners' ranges. The Duplo subclass loads these values for one bank
 * and control from a Duplo node and writes them back when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using Northwoods.Go;

namespace Norvivex.Creator.View
{
    /// <summary>
    /// The spinners hold the actual values and the text boxes are the editable view of them. The
    /// properties read the spinners, and the boxes' text is rewritten mainly by
    /// RecalculationMinStep.
    /// </summary>
    public class VolumePropertyControl : System.Windows.Forms.Form
	{
        protected System.Windows.Forms.TextBox textBoxStep;
        protected System.Windows.Forms.TextBox textBoxMax;
        protected System.Windows.Forms.TextBox textBoxMin;
        protected System.Windows.Forms.NumericUpDown numericUpDownStep;
        protected System.Windows.Forms.NumericUpDown numericUpDownMin;
        protected System.Windows.Forms.NumericUpDown numericUpDownMax;
        protected System.Windows.Forms.Label labelMax;
        protected System.Windows.Forms.Label labelMin;
        protected System.Windows.Forms.Label labelStep;

        // Max is 12.0 ~ -59.5
        private double MAX_MAXIMUM = 12;
        private double MAX_MINIMUM = -59.5;
        /// <summary>
        /// Each increment is the grid that the matching setter rounds to through RoundValue. These
        /// ranges clamp only inside the setters; the spinners carry their own Minimum and Maximum,
        /// which RecalculationMinStep keeps moving.
        /// </summary>
        private double MAX_INCREMENT = 0.5;

        // Min is 11.5 ~ -60.0
        private double MIN_MAXIMUM = 11.5;
        private double MIN_MINIMUM = -60;
        private double MIN_INCREMENT = 0.5;

        // Step is 72.0 ~ 0.5
        private double STEP_MAXIMUM = 72;
        private double STEP_MINIMUM = 0.5;
        private double STEP_INCREMENT = 0.5;

		
        private Norvivex.Creator.General.ManagedObject ownerObject = null;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Designer setup only. The value handlers are attached in the public constructor after
        /// this runs, so the designer's initial Value assignments do not reach the setters.
        /// </summary>
        private VolumePropertyControl() 
		{
			InitializeComponent();

            this.Load += new EventHandler(FormLoad);
            this.Closing += new CancelEventHandler(FormClosing);


            // KeyPreview lets the form see Escape even while a text box has focus.
            KeyPreview = true;
            KeyUp += new KeyEventHandler(On_KeyUp);
		}

        /// <summary>
        /// Escape closes the form, which in the Duplo subclass also writes the values back through
        /// its Closed handler.
        /// </summary>
        private void On_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Each box commits on Leave or on Enter (through textBox_KeyUp), and each spinner routes
        /// its changes back through the matching property setter.
        /// </summary>
        public VolumePropertyControl(ManagedObject ownerObject) : this()
		{
            this.ownerObject = ownerObject;

            textBoxStep.Leave += new EventHandler(textBoxStep_Leave);
            textBoxStep.KeyUp += new KeyEventHandler(textBox_KeyUp);
            textBoxStep.Enter += new EventHandler(textBox_Enter);

            textBoxMax.Leave += new EventHandler(textBoxMax_Leave);
            textBoxMax.KeyUp += new KeyEventHandler(textBox_KeyUp);
            textBoxMax.Enter += new EventHandler(textBox_Enter);

            textBoxMin.Leave += new EventHandler(textBoxMin_Leave);
            textBoxMin.KeyUp += new KeyEventHandler(textBox_KeyUp);
            textBoxMin.Enter += new EventHandler(textBox_Enter);

            numericUpDownStep.ValueChanged += new EventHandler(numericUpDownStep_ValueChanged);
            numericUpDownMin.ValueChanged += new EventHandler(numericUpDownMin_ValueChanged);
            numericUpDownMax.ValueChanged += new EventHandler(numericUpDownMax_ValueChanged);

		}

        protected override void Dispose(bool disposing) 
		{
            if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

        private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VolumePropertyControl));
            this.textBoxStep = new System.Windows.Forms.TextBox();
            this.textBoxMax = new System.Windows.Forms.TextBox();
            this.textBoxMin = new System.Windows.Forms.TextBox();
            this.numericUpDownStep = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMin = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownMax = new System.Windows.Forms.NumericUpDown();
            this.labelMax = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.labelStep = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxStep
            // 
            this.textBoxStep.Location = new System.Drawing.Point(87, 76);
            this.textBoxStep.Name = "textBoxStep";
            this.textBoxStep.Size = new System.Drawing.Size(43, 20);
            this.textBoxStep.TabIndex = 3;
            this.textBoxStep.Tag = "";
            this.textBoxStep.Text = "0.5";
            // 
            // textBoxMax
            // 
            this.textBoxMax.Location = new System.Drawing.Point(87, 24);
            this.textBoxMax.Name = "textBoxMax";
            this.textBoxMax.Size = new System.Drawing.Size(43, 20);
            this.textBoxMax.TabIndex = 1;
            this.textBoxMax.Tag = "";
            this.textBoxMax.Text = "12.0";
            // 
            // textBoxMin
            // 
            this.textBoxMin.Location = new System.Drawing.Point(87, 50);
            this.textBoxMin.Name = "textBoxMin";
            this.textBoxMin.Size = new System.Drawing.Size(43, 20);
            this.textBoxMin.TabIndex = 2;
            this.textBoxMin.Tag = "";
            this.textBoxMin.Text = "60.5";
            // 
            // numericUpDownStep
            // 
            this.numericUpDownStep.DecimalPlaces = 1;
            this.numericUpDownStep.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownStep.Location = new System.Drawing.Point(127, 76);
            this.numericUpDownStep.Maximum = new decimal(new int[] {
            725,
            0,
            0,
            65536});
            this.numericUpDownStep.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownStep.Name = "numericUpDownStep";
            this.numericUpDownStep.Size = new System.Drawing.Size(18, 20);
            this.numericUpDownStep.TabIndex = 19;
            this.numericUpDownStep.TabStop = false;
            this.numericUpDownStep.Tag = "";
            this.numericUpDownStep.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // numericUpDownMin
            // 
            this.numericUpDownMin.DecimalPlaces = 1;
            this.numericUpDownMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownMin.Location = new System.Drawing.Point(127, 50);
            this.numericUpDownMin.Maximum = new decimal(new int[] {
            115,
            0,
            0,
            65536});
            this.numericUpDownMin.Minimum = new decimal(new int[] {
            605,
            0,
            0,
            -2147418112});
            this.numericUpDownMin.Name = "numericUpDownMin";
            this.numericUpDownMin.Size = new System.Drawing.Size(18, 20);
            this.numericUpDownMin.TabIndex = 18;
            this.numericUpDownMin.TabStop = false;
            this.numericUpDownMin.Tag = "";
            this.numericUpDownMin.Value = new decimal(new int[] {
            60,
            0,
            0,
            -2147483648});
            // 
            // numericUpDownMax
            // 
            this.numericUpDownMax.DecimalPlaces = 1;
            this.numericUpDownMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownMax.Location = new System.Drawing.Point(127, 24);
            this.numericUpDownMax.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericUpDownMax.Minimum = new decimal(new int[] {
            600,
            0,
            0,
            -2147418112});
            this.numericUpDownMax.Name = "numericUpDownMax";
            this.numericUpDownMax.Size = new System.Drawing.Size(18, 20);
            this.numericUpDownMax.TabIndex = 17;
            this.numericUpDownMax.TabStop = false;
            this.numericUpDownMax.Tag = "";
            this.numericUpDownMax.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // labelMax
            // 
            this.labelMax.Location = new System.Drawing.Point(39, 24);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(40, 20);
            this.labelMax.TabIndex = 20;
            this.labelMax.Tag = "";
            this.labelMax.Text = "Max";
            this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelMin
            // 
            this.labelMin.Location = new System.Drawing.Point(39, 50);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(40, 20);
            this.labelMin.TabIndex = 21;
            this.labelMin.Tag = "";
            this.labelMin.Text = "Min";
            this.labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelStep
            // 
            this.labelStep.Location = new System.Drawing.Point(39, 76);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(40, 20);
            this.labelStep.TabIndex = 22;
            this.labelStep.Tag = "";
            this.labelStep.Text = "Step";
            this.labelStep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // VolumePropertyControl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(184, 119);
            this.Controls.Add(this.textBoxStep);
            this.Controls.Add(this.textBoxMax);
            this.Controls.Add(this.textBoxMin);
            this.Controls.Add(this.labelStep);
            this.Controls.Add(this.labelMin);
            this.Controls.Add(this.labelMax);
            this.Controls.Add(this.numericUpDownStep);
            this.Controls.Add(this.numericUpDownMin);
            this.Controls.Add(this.numericUpDownMax);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VolumePropertyControl";
            this.Text = "VolumePropertyControl";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        public virtual double MAX
        {
            get
            {
                return (double)numericUpDownMax.Value;
            }
            set
            {
                // Example: 3.8 rounds to 4.0, and 20 clamps to 12. The result is pushed to the
                // spinner only when it differs, because setting Value raises
                // numericUpDownMax_ValueChanged, which calls this setter again while the text
                // still shows the old value.
                double dRoundedValue = RoundValue( value, MAX_INCREMENT);
                
                if ( dRoundedValue > MAX_MAXIMUM)
                {
                    dRoundedValue = MAX_MAXIMUM;
                }
                else if ( dRoundedValue < MAX_MINIMUM)
                {
                    dRoundedValue = MAX_MINIMUM;
                }

                if ( dRoundedValue != (double)numericUpDownMax.Value)
                {
                    try
                    {
                        // NumericUpDown throws when a value lies outside its current
                        // Minimum/Maximum. RecalculationMinStep sets numericUpDownMax.Minimum to
                        // Step − 60, so with Step 2.0 a Max of −59.5 lands in this catch and the
                        // spinner keeps its previous value.
                        numericUpDownMax.Value = (decimal)dRoundedValue;
                    }
                    catch(Exception)
                    {
                    }
                }

                
                // Keeps Min below Max. For example, lowering Max to −10.0 while Min is −10.0 and
                // Step is 0.5 moves Min to −10.5 before the realignment.
                if ( dRoundedValue <= MIN)
                {
                    MIN = MIN - STEP;
                } 

                RecalculationMinStep();
            }
        }

        public virtual double STEP
        {
            get
            {
                return (double)numericUpDownStep.Value;
            }
            set
            {
                // Rounded to 0.5 and held between 0.5 and 72. Below the floor, the spinner's own
                // Minimum is used instead, and InitContorolValuesEx in the subclass can lower that
                // Minimum to fit a stored value.
                double dRoundedValue = RoundValue( value, STEP_INCREMENT);
                
                if ( dRoundedValue > STEP_MAXIMUM)
                {
                    dRoundedValue = STEP_MAXIMUM;
                }
                else if ( dRoundedValue < STEP_MINIMUM)
                {
                    dRoundedValue = (double)numericUpDownStep.Minimum;
                }

                if ( (decimal)dRoundedValue != numericUpDownStep.Value)
                {
                    try
                    {
                        numericUpDownStep.Value = (decimal)dRoundedValue;
                    }
                    catch(Exception)
                    {
                    }
                }

                // A new Step changes the grid, so Min is realigned and Min's spinner increment
                // follows it.
                RecalculationMinStep();
            }
        }

        public virtual double MIN
        {
            get
            {
                return (double)numericUpDownMin.Value;
            }
            set
            {
                // A Min above Max becomes Max − Step. The −60 floor applies only while Max is
                // above −59.5, and the spinner's current Minimum is the final floor.
                double dRoundedValue = RoundValue( value, MIN_INCREMENT);
                
                if ( dRoundedValue > MAX )
                {
                    dRoundedValue = MAX - STEP;
                }
                else if ( MAX > MAX_MINIMUM && dRoundedValue < MIN_MINIMUM )
                {
                    dRoundedValue = MIN_MINIMUM;
                }
                
                if (dRoundedValue < (double)numericUpDownMin.Minimum)
                {
                    dRoundedValue = (double)numericUpDownMin.Minimum;
                }

                // Comparing against the spinner as a decimal means an unchanged value raises no
                // ValueChanged event and so no re-entry.
                if ( (decimal)dRoundedValue != numericUpDownMin.Value)
                {
                    try
                    {
                        numericUpDownMin.Value = (decimal)dRoundedValue;
                    }
                    catch(Exception)
                    {
                    }
                }

                RecalculationMinStep();
                
            }
        }

        /// <summary>
        /// These read-only properties expose the spinners' live bounds and increments, which
        /// RecalculationMinStep keeps changing, rather than the fixed constants above.
        /// </summary>
        public virtual double MaxMaximum
		{
            get
            {
                return (double)numericUpDownMax.Maximum;
            }
		}
        public virtual double MinMaximum
		{
            get
            {
                return (double)numericUpDownMin.Maximum;
            }
		}
        public virtual double StepMaximum
		{
            get
            {
                return (double)numericUpDownStep.Maximum;
            }
		}
        public virtual double MaxMinimum
		{
            get
            {
                return (double)numericUpDownMax.Minimum;
            }
		}
        public virtual double MinMinimum
        {
            get
            {
                return (double)numericUpDownMin.Minimum;
            }
        }
        public virtual double StepMinimum
        {
            get
            {
                return (double)numericUpDownStep.Minimum;
            }
        }
        public virtual double MaxIncrement
        {
            get
            {
                return (double)numericUpDownMax.Increment;
            }
        }
        public virtual double MinIncrement
        {
            get
            {
                return (double)numericUpDownMin.Increment;
            }
        }
        public virtual double StepIncrement
        {
            get
            {
                return (double)numericUpDownStep.Increment;
            }
        }

        /// <summary>
        /// Works in tenths as integers so the modulo is exact. Example: Max 12.0, Min −11.0 and
        /// Step 3.0 become 120, −110 and 30. The span of 230 leaves a gap of 20, which is not under
        /// half a step, and −110 − 10 stays above −600, so Min moves down to −12.0. With Min −10.0
        /// the gap is 10, under 15, so Min moves up to −9.0.
        /// </summary>
        private void RecalculationMinStep()
        {
            double dMax = this.MAX;
            double dMin = this.MIN;
            double dStep = this.STEP;

            int nMax = (int)(dMax*10);
            int nMin = (int)(dMin*10);
            int nStep = (int)(dStep*10);

            int nEditedMax = nMax;
            int nEditedMin = nMin;
            int nEditedStep = nStep;
            
            int nTempMaxMin = nMax - nMin;
            int nGap = nTempMaxMin % nStep;

            if ( nGap != 0)
            {
                // Moving Min up by the gap, or down by the rest of a step, both leave Max − Min a
                // whole number of steps. Down is chosen for the larger gap unless it would pass
                // MIN_MINIMUM.
                if ( nGap < nStep * 0.5
                     || nMin - (nStep - nGap) < MIN_MINIMUM * 10 )
                {
                    nEditedMin = nMin + nGap;
                }
                else
                {
                    nEditedMin = nMin - (nStep -  nGap);
                }
            }

            double dGoodMax = nEditedMax*0.1;
            double dGoodMin = nEditedMin*0.1;
            double dGoodStep = nEditedStep*0.1;

            // dTemp counts the steps from Max down to Min, and nMinSteps counts the whole steps
            // from Min down to MIN_MINIMUM. So Max − Step × dTemp is the lowest grid point not
            // below −60. Example: Max 12, Min −2 and Step 7 give 2 + 8 = 10 steps and a Min
            // spinner floor of −58.
            double dTemp = (dGoodMax - dGoodMin) / dGoodStep;
            int nMinSteps = (int)((dGoodMin - MIN_MINIMUM) / dGoodStep);

            dTemp = dTemp + nMinSteps;


            // The text boxes are rewritten before the spinner values below. The ValueChanged
            // handlers return when the spinner matches the text, so this order ends the re-entry.
            string strMax = string.Format("{0:F1}", dGoodMax);
            if ( textBoxMax.Text != strMax)
            {
                textBoxMax.Text = strMax;
            }

            string strMin = null;
            // A Min below MIN_MINIMUM is shown as −∞. numericUpDownMin_ValueChanged and
            // textBoxMin_Leave handle that text separately instead of parsing it.
            if ( dGoodMin < MIN_MINIMUM )
            {
                strMin = "-∞";
            }
            else
            {
                strMin = string.Format("{0:F1}", dGoodMin);
            }
            if ( textBoxMin.Text != strMin)
            {
                textBoxMin.Text = strMin;
            }

            string strStep = string.Format("{0:F1}", dGoodStep);
            
            if ( textBoxStep.Text != strStep)
            {
                textBoxStep.Text = strStep;
            }
            
            // Min's spinner moves in whole Steps, from the grid floor up to one step below Max.
            numericUpDownMin.Maximum = (decimal)(dGoodMax - dGoodStep);
            numericUpDownMin.Minimum = (decimal)(dGoodMax - (dGoodStep * dTemp));
            numericUpDownMin.Increment = (decimal)dGoodStep;
            numericUpDownMin.Value = (decimal)dGoodMin;

            // Step can grow at most to the current span. Max's floor becomes Step − 60, so Max
            // stays at least one step above −60.
            numericUpDownStep.Maximum = (decimal)(dGoodMax - dGoodMin);
            numericUpDownMax.Minimum = numericUpDownStep.Value + (decimal)(MAX_MINIMUM  - 0.5 );
        }

        /// <summary>
        /// Truncates val to tenths, then rounds to a multiple of round, with a remainder of exactly
        /// half going down. With round 0.5, 1.8 gives 2.0 and 1.7 gives 1.5. For negatives, C#'s %
        /// yields a negative remainder, so −1.8 and −1.6 both give −1.5. round must be at least
        /// 0.1; otherwise nCompare is zero and % throws DivideByZeroException.
        /// </summary>
        public virtual double RoundValue( double val, double round)
        {
            int nValue = (int)(val*10);
            int nCompare = (int)(round*10);
            int nMod = nValue % nCompare;

            if ( nMod > nCompare / 2)
            {
                nValue += (nCompare - nMod);
            }
            else
            {
                nValue -= nMod;
            }

            return nValue * 0.1;
        }


        #region Register Event 
        /// <summary>
        /// Returns when the spinner already matches the text box, which is the state
        /// RecalculationMinStep leaves. So a spinner change reaches the MAX setter only while the
        /// text still shows an older value.
        /// </summary>
        protected virtual void numericUpDownMax_ValueChanged(object sender, EventArgs e)
        {
            if ( MAX == double.Parse(textBoxMax.Text) )
            {
                return;
            }

            MAX = (double)numericUpDownMax.Value; 
        }

        protected virtual void numericUpDownMin_ValueChanged(object sender, EventArgs e)
        {
            // The −∞ text is checked first, so double.Parse is reached only for numeric text. A
            // spinner value below −60 that is already shown as −∞ counts as in sync.
            if ( textBoxMin.Text == "-∞" && (double)numericUpDownMin.Value < MIN_MINIMUM)
            {
                return;
            }

            if ( textBoxMin.Text != "-∞" && MIN == double.Parse(textBoxMin.Text))
            {
                return;
            }
            MIN = (double)numericUpDownMin.Value; 
        }

        protected virtual void numericUpDownStep_ValueChanged(object sender, EventArgs e)
        {
            if ( STEP == double.Parse(textBoxStep.Text) )
            {
                return;
            }
            STEP = (double)numericUpDownStep.Value; 
		}
		#endregion
		
        #region Register Event 
        /// <summary>
        /// If parsing or the setter throws, the box is refilled from the spinner with one decimal
        /// place, so unparsable text is replaced once focus leaves.
        /// </summary>
        private void textBoxMax_Leave(object sender, EventArgs e)
        {
            try
            {
                double dMax = double.Parse(textBoxMax.Text);
                MAX = dMax;
            }
            catch(Exception excp)
            {
                this.textBoxMax.Text = this.numericUpDownMax.Value.ToString("0.0");
            }
        }

        /// <summary>
        /// −∞ maps to the spinner's current floor, and typed values below that floor are raised to
        /// it before MIN applies its own rules.
        /// </summary>
        private void textBoxMin_Leave(object sender, EventArgs e)
        {
            try
            {
                double dMin;
                if ( textBoxMin.Text == "-∞")
                {
                    dMin = (double)numericUpDownMin.Minimum;
                }
                else
                {
                    dMin = double.Parse(textBoxMin.Text);
                    if ( dMin < (double)numericUpDownMin.Minimum)
                    {
                        dMin = (double)numericUpDownMin.Minimum;
                    }
                }
                
                MIN = dMin;
            }
            catch(Exception excp)
            {
                this.textBoxMin.Text = numericUpDownMin.Value.ToString("0.0");
            }
        }

        private void textBoxStep_Leave(object sender, EventArgs e)
        {
            try
            {
                double dStep = double.Parse(textBoxStep.Text);
                STEP = dStep;
            }
            catch(Exception excp)
            {
                this.textBoxStep.Text = numericUpDownStep.Value.ToString("0.0");
            }
        }

        private void textBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (sender is System.Windows.Forms.TextBox)
            {
                // The typed text is committed through the box's own Leave handler. The text is
                // then selected for the next entry.
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Enter )
                {
                    if (sender == textBoxMax)
                    {
                        textBoxMax_Leave(sender, EventArgs.Empty);
                    }
                    else if (sender == textBoxMin)
                    {
                        textBoxMin_Leave(sender, EventArgs.Empty);
                    }
                    else if (sender == textBoxStep)
                    {
                        textBoxStep_Leave(sender, EventArgs.Empty);
                    }
                    this.labelMax.Focus();
                    ((TextBox)sender).Focus();
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts with Max focused and each box's text selected, so typing replaces the text.
        /// </summary>
        private void FormLoad(object sender, EventArgs args)
        {
            textBoxMax.Focus();
            textBoxMax.SelectAll();
            textBoxMin.SelectAll();
            textBoxStep.SelectAll();
        }

        private void FormClosing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            labelMax.Focus();
        }

        #endregion
    }

    /// <summary>
    /// Binds the dialog to one bank and control of a Duplo node. The control name's position in
    /// Duplo.PROP_CONTROL_NAMES selects the matching entries of PROP_FADER_MAX_NAMES,
    /// PROP_FADER_MIN_NAMES and PROP_FADER_STEP_NAMES, which are used to read and write the values.
    /// </summary>
    public class DuploVolumePropertyControl : VolumePropertyControl
    {
        private Norvivex.Creator.Nodes.Duplo duplo;
        private string bankName;
        private string controlPropName;
        
        private int controlIndex;

        private System.ComponentModel.IContainer components = null;

        public DuploVolumePropertyControl(Duplo duplo, string bankName, string controlPropName) : base(duplo)
        {
            InitializeComponent();
            
            this.duplo = duplo;
            this.bankName = bankName;
            this.controlPropName = controlPropName;
            // IndexOf gives −1 for an unknown name. The lookups in InitContorolValues then throw,
            // and it falls back to 12, −60 and 0.5.
            this.controlIndex = Duplo.PROP_CONTROL_NAMES.IndexOf(this.controlPropName);

            InitContorolValues();

            // Uses Closed, so ApplyValues runs however the form is closed, Escape included.
            this.Closed += new EventHandler(DuploVolumePropertyControl_Closed);
        }

        public DuploVolumePropertyControl(Duplo duplo) : base(duplo)
        {
            InitializeComponent();
            
            this.duplo = duplo;
            this.bankName = "Bank 1";
            this.controlPropName = "Control 1";
            this.controlIndex = Duplo.PROP_CONTROL_NAMES.IndexOf(this.controlPropName);

            InitContorolValues();

            this.Closed += new EventHandler(DuploVolumePropertyControl_Closed);
        }

        /// <summary>
        /// Retargets an existing dialog. Unlike the constructors, it widens the spinner ranges to
        /// fit the stored values instead of falling back to defaults.
        /// </summary>
        public void InitializeTargetBankAndProperty(string strBankName, string strControlPropertyName)
        {
            this.bankName = strBankName;
            this.controlPropName = strControlPropertyName;
            this.controlIndex = Duplo.PROP_CONTROL_NAMES.IndexOf(strControlPropertyName);

            InitContorolValuesEx();
        }

        /// <summary>
        /// Each value is read in its own try, so a failed lookup leaves only that spinner unchanged
        /// and the others still load. Bounds are widened before Value is set, because setting Value
        /// outside Minimum/Maximum throws.
        /// </summary>
        private void InitContorolValuesEx()
        {
            try
            {
                decimal decimalValue = (decimal)(double)duplo.GetFaderMaxValue( bankName, (string)Duplo.PROP_FADER_MAX_NAMES[controlIndex]);
                if ( decimalValue < numericUpDownMax.Minimum)
                {
                    numericUpDownMax.Minimum = decimalValue;
                }
                if ( decimalValue > numericUpDownMax.Maximum)
                {
                    numericUpDownMax.Maximum = decimalValue;
                }
                numericUpDownMax.Value = decimalValue;
            }
            catch(Exception excp)
            {
            }
            
            try
            {
                decimal decimalValue = (decimal)(double)duplo.GetFaderMinValue( bankName, (string)Duplo.PROP_FADER_MIN_NAMES[controlIndex]);
                // A stored Min below −60 is raised to −60 before the range check.
                if ( decimalValue < new decimal(-60))
                {
                    decimalValue = new decimal(-60);
                }

                if ( decimalValue < numericUpDownMin.Minimum)
                {
                    numericUpDownMin.Minimum = decimalValue;
                }
                if ( decimalValue > numericUpDownMin.Maximum)
                {
                    numericUpDownMin.Maximum = decimalValue;
                }

                numericUpDownMin.Value = decimalValue;
            }
            catch(Exception excp)
            {
            }
            
            try
            {
                decimal decimalValue = (decimal)(double)duplo.GetFaderStepValue( bankName, (string)Duplo.PROP_FADER_STEP_NAMES[controlIndex]);
                if ( decimalValue < numericUpDownStep.Minimum)
                {
                    numericUpDownStep.Minimum = decimalValue;
                }
                if ( decimalValue > numericUpDownStep.Maximum)
                {
                    numericUpDownStep.Maximum = decimalValue;
                }
                numericUpDownStep.Value = decimalValue;
            }
            catch(Exception excp)
            {
            }

            // The text is rewritten from the spinners because the setters reached through
            // ValueChanged may have rounded, clamped or realigned the values.
            textBoxMax.Text = string.Format("{0:F1}", (double)numericUpDownMax.Value);
            textBoxMin.Text = string.Format("{0:F1}", (double)numericUpDownMin.Value);
            textBoxStep.Text = string.Format("{0:F1}", (double)numericUpDownStep.Value);

        }
        /// <summary>
        /// Each SetControlValue_ method applies its value through the matching property, so it is
        /// rounded, clamped and realigned like typed input, and then writes the accepted value to
        /// the spinner again.
        /// </summary>
        public void SetControlValue_Min(decimal decimalValue)
        {
            this.MIN = (double)decimalValue;
            this.numericUpDownMin.Value = (decimal)this.MIN;
        }
        public void SetControlValue_Max(decimal decimalValue)
        {
            this.MAX = (double)decimalValue;
            this.numericUpDownMax.Value = (decimal)this.MAX;
        }
        public void SetControlValue_Step(decimal decimalValue)
        {
            this.STEP = (double)decimalValue ;
            this.numericUpDownStep.Value = (decimal)this.STEP;
        }

        /// <summary>
        /// Copies the range, increment and value from the spinner named "Min", "Max" or "Step". Any
        /// other name leaves the target untouched. Value is assigned last so that it falls inside
        /// the copied range.
        /// </summary>
        public void CopyNumericData(ref NumericUpDown TargetNumeric, string strType)
        {
            NumericUpDown SourceNumeric = null;
            switch(strType)
            {
                case "Min":
                    SourceNumeric = numericUpDownMin;
                    break;
                case "Max":
                    SourceNumeric = numericUpDownMax;
                    break;
                case "Step":
                    SourceNumeric = numericUpDownStep;
                    break;
            }
             
            if (SourceNumeric != null)
            {
                TargetNumeric.Maximum = SourceNumeric.Maximum;
                TargetNumeric.Minimum = SourceNumeric.Minimum;
                TargetNumeric.Increment = SourceNumeric.Increment;
                TargetNumeric.Value = SourceNumeric.Value;

            }
        }

        /// <summary>
        /// The base constructor has already attached the ValueChanged handlers, so each assignment
        /// here runs through the property setters and RecalculationMinStep. Any exception,
        /// including a stored value outside a spinner's range, resets all three values to 12, −60
        /// and 0.5.
        /// </summary>
        private void InitContorolValues()
        {
            try
            {
                numericUpDownMax.Value = (decimal)(double)duplo.GetFaderMaxValue( bankName, (string)Duplo.PROP_FADER_MAX_NAMES[controlIndex]);
                numericUpDownMin.Value = (decimal)(double)duplo.GetFaderMinValue( bankName, (string)Duplo.PROP_FADER_MIN_NAMES[controlIndex]);
                numericUpDownStep.Value = (decimal)(double)duplo.GetFaderStepValue( bankName, (string)Duplo.PROP_FADER_STEP_NAMES[controlIndex]);
            }
            catch(Exception excp)
            {
                numericUpDownMax.Value = new decimal(12);
                numericUpDownMin.Value = new decimal(-60);
                numericUpDownStep.Value = new decimal(0.5);
            }

            textBoxMax.Text = string.Format("{0:F1}", (double)numericUpDownMax.Value);
            textBoxMin.Text = string.Format("{0:F1}", (double)numericUpDownMin.Value);
            textBoxStep.Text = string.Format("{0:F1}", (double)numericUpDownStep.Value);
        }


        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() 
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DuploVolumePropertyControl));
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).BeginInit();

            SuspendLayout();

            this.textBoxStep.Location = new System.Drawing.Point( 87, 76);
            this.textBoxStep.Name = "textBoxStep";

            this.textBoxMax.Location = new System.Drawing.Point( 87, 24);
            this.textBoxMax.Name = "textBoxMax";

            this.textBoxMin.Location = new System.Drawing.Point( 87, 50);
            this.textBoxMin.Name = "textBoxMin";

            this.numericUpDownStep.Location = new System.Drawing.Point( 127, 76);
            this.numericUpDownStep.Name = "numericUpDownStep";
            
            this.numericUpDownMin.Location = new System.Drawing.Point( 127, 50);
            this.numericUpDownMin.Name = "numericUpDownMin";

            this.numericUpDownMax.Location = new System.Drawing.Point( 127, 24);
            this.numericUpDownMax.Name = "numericUpDownMax";

            this.labelMax.Location = new System.Drawing.Point( 39, 24);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size( 40, 20);
        
            this.labelMin.Location = new System.Drawing.Point( 39, 50);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size( 40, 20);
            
            this.labelStep.Location = new System.Drawing.Point( 39, 76);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size( 40, 20);

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(184, 119);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DuploVolumePropertyControl";

            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMax)).EndInit();

            ResumeLayout(false);
        }
        #endregion

        #region Register Event 

        private void DuploVolumePropertyControl_Closed(object sender, EventArgs e)
        {
            ApplyValues();
        }
        /// <summary>
        /// Writes the current spinner-backed values into the Duplo indexer, under the bank name and
        /// the control's Max, Min and Step property names.
        /// </summary>
        public void ApplyValues()
        {
            this.duplo[bankName, (string)Duplo.PROP_FADER_MAX_NAMES[controlIndex]] = this.MAX; 
            this.duplo[bankName, (string)Duplo.PROP_FADER_MIN_NAMES[controlIndex]] = this.MIN; 
            this.duplo[bankName, (string)Duplo.PROP_FADER_STEP_NAMES[controlIndex]] = this.STEP; 
        }
        #endregion
    }
}
