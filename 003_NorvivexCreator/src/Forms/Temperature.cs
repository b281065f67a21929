/*
 * Edits an attached TemperatureData object, whose temperature and speed are linked: changing one
 * value writes it to the data object and reads the other back into its box. The unit combo boxes
 * change the data object's unit, then reload that box's range and value. A lock flag makes the
 * value and unit handlers return at once while the form sets control values itself, which stops
 * the handlers from re-entering each other. The radio buttons decide which pair of controls is
 * enabled. AttachTemperature links the form and data object and fills the controls; closing the
 * form resets the main form's temperature menu item and calls FreeForm on the data object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Forms
{
	public class Temperature : AbstractFormUseEscapeKeyHandler
	{
		private System.Windows.Forms.ComboBox m_ComboBoxSpeedType;
		private System.Windows.Forms.ComboBox m_ComboBoxTemperatureType;
		private System.Windows.Forms.NumericUpDown m_NumericSpeed;
		private System.Windows.Forms.NumericUpDown m_NumericTemperature;
		private System.Windows.Forms.RadioButton m_RadioSpeed;
		private System.Windows.Forms.RadioButton m_RadioTemperature;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private AppProject.TemperatureData m_TemperatureData = null;
		/// <summary>
		/// While true, every value and unit handler returns without touching the data object.
		/// </summary>
		private bool m_bLockUpDate = false;

		public Temperature()
		: base(null)
		{
			// Locked so that events raised while the controls are built and initialized do
			// nothing; the handlers also return early while no data is attached.
			LockUpDate();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Initialize();
			Owner = AppMain.GetMainForm();
			TopMost = false;

			UnLockUpDate();

			// LostFocus reuses the value handlers, so the box's current value is sent to the data
			// object again when focus leaves it.
			m_NumericSpeed.LostFocus += new EventHandler(NumericUpDownLostFocus);
			m_NumericTemperature.LostFocus += new EventHandler(NumericUpDownLostFocus);
		}

		private void NumericUpDownLostFocus(object sender, EventArgs args)
		{
			if(sender == m_NumericTemperature)
				OnNumericTemperature_ValueChanged(sender, args);
			else if(sender == m_NumericSpeed)
				OnNumericSpeed_ValueChanged(sender, args);
		}

		public void AttachTemperature(AppProject.TemperatureData Target)
		{
			m_TemperatureData = Target;
			// The data object gets a reference back to this form; FreeForm in OnClosed is the
			// matching call.
			Target.AssignForm(this);
			RefreshFromTemperatureData();
		}


		public void RefreshFromTemperatureData() 
		{
			if(m_TemperatureData == null)
				return;
			LockUpDate();

			m_ComboBoxSpeedType.Text =  m_TemperatureData.GetSpeedTypeSymbolString();
			m_ComboBoxTemperatureType.Text = m_TemperatureData.GetTemperatureTypeSymbolString();

			// Minimum and Maximum come before Value because NumericUpDown throws
			// ArgumentOutOfRangeException when Value is outside the current range.
			m_NumericSpeed.Minimum = (System.Decimal) m_TemperatureData.SpeedMin();
			m_NumericSpeed.Maximum = (System.Decimal) m_TemperatureData.SpeedMax();
			m_NumericSpeed.Value = (System.Decimal) m_TemperatureData.GetSpeed();

			m_NumericTemperature.Minimum = (System.Decimal) m_TemperatureData.Min();
			m_NumericTemperature.Maximum = (System.Decimal) m_TemperatureData.Max();
			m_NumericTemperature.Increment = (System.Decimal) m_TemperatureData.Step();
			m_NumericTemperature.Value = (System.Decimal) m_TemperatureData.GetTemperature();

			UnLockUpDate();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnClosed(EventArgs Event)
		{
			base.OnClosed (Event);

			AppMain.GetMainForm().ChangeMenuItemTemperatureState(false);

			if(m_TemperatureData != null)
				m_TemperatureData.FreeForm();

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ComboBoxSpeedType = new System.Windows.Forms.ComboBox();
			this.m_NumericSpeed = new System.Windows.Forms.NumericUpDown();
			this.m_ComboBoxTemperatureType = new System.Windows.Forms.ComboBox();
			this.m_NumericTemperature = new System.Windows.Forms.NumericUpDown();
			this.m_RadioSpeed = new System.Windows.Forms.RadioButton();
			this.m_RadioTemperature = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.m_NumericSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_NumericTemperature)).BeginInit();
			this.SuspendLayout();
			// 
			// m_ComboBoxSpeedType
			// 
			this.m_ComboBoxSpeedType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ComboBoxSpeedType.Enabled = false;
			this.m_ComboBoxSpeedType.Items.AddRange(new object[] {
																	 "f/s",
																	 "m/s"});
			this.m_ComboBoxSpeedType.Location = new System.Drawing.Point(176, 72);
			this.m_ComboBoxSpeedType.Name = "m_ComboBoxSpeedType";
			this.m_ComboBoxSpeedType.Size = new System.Drawing.Size(62, 20);
			this.m_ComboBoxSpeedType.TabIndex = 13;
			this.m_ComboBoxSpeedType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSpeedType_SelectedIndexChanged);
			// 
			// m_NumericSpeed
			// 
			this.m_NumericSpeed.DecimalPlaces = 3;
			this.m_NumericSpeed.Enabled = false;
			this.m_NumericSpeed.Location = new System.Drawing.Point(104, 72);
			this.m_NumericSpeed.Name = "m_NumericSpeed";
			this.m_NumericSpeed.Size = new System.Drawing.Size(70, 19);
			this.m_NumericSpeed.TabIndex = 12;
			this.m_NumericSpeed.Tag = "";
			this.m_NumericSpeed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericSpeed.ValueChanged += new System.EventHandler(this.OnNumericSpeed_ValueChanged);
			// 
			// m_ComboBoxTemperatureType
			// 
			this.m_ComboBoxTemperatureType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ComboBoxTemperatureType.Items.AddRange(new object[] {
																		   "°F",
																		   "°C"});
			this.m_ComboBoxTemperatureType.Location = new System.Drawing.Point(176, 48);
			this.m_ComboBoxTemperatureType.Name = "m_ComboBoxTemperatureType";
			this.m_ComboBoxTemperatureType.Size = new System.Drawing.Size(62, 20);
			this.m_ComboBoxTemperatureType.TabIndex = 11;
			this.m_ComboBoxTemperatureType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxTemperatureType_SelectedIndexChanged);
			// 
			// m_NumericTemperature
			// 
			this.m_NumericTemperature.DecimalPlaces = 3;
			this.m_NumericTemperature.Location = new System.Drawing.Point(104, 48);
			this.m_NumericTemperature.Name = "m_NumericTemperature";
			this.m_NumericTemperature.Size = new System.Drawing.Size(70, 19);
			this.m_NumericTemperature.TabIndex = 10;
			this.m_NumericTemperature.Tag = "";
			this.m_NumericTemperature.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericTemperature.ValueChanged += new System.EventHandler(this.OnNumericTemperature_ValueChanged);
			// 
			// m_RadioSpeed
			// 
			this.m_RadioSpeed.BackColor = System.Drawing.Color.Transparent;
			this.m_RadioSpeed.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.m_RadioSpeed.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.m_RadioSpeed.Location = new System.Drawing.Point(8, 72);
			this.m_RadioSpeed.Name = "m_RadioSpeed";
			this.m_RadioSpeed.Size = new System.Drawing.Size(92, 18);
			this.m_RadioSpeed.TabIndex = 9;
			this.m_RadioSpeed.Text = "Speed";
			this.m_RadioSpeed.CheckedChanged += new System.EventHandler(this.OnSpeed_CheckedChanged);
			// 
			// m_RadioTemperature
			// 
			this.m_RadioTemperature.BackColor = System.Drawing.Color.Transparent;
			this.m_RadioTemperature.Checked = true;
			this.m_RadioTemperature.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
			this.m_RadioTemperature.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.m_RadioTemperature.Location = new System.Drawing.Point(8, 48);
			this.m_RadioTemperature.Name = "m_RadioTemperature";
			this.m_RadioTemperature.Size = new System.Drawing.Size(92, 17);
			this.m_RadioTemperature.TabIndex = 8;
			this.m_RadioTemperature.TabStop = true;
			this.m_RadioTemperature.Text = "Temperature";
			this.m_RadioTemperature.CheckedChanged += new System.EventHandler(this.OnTemperature_CheckedChanged);
			// 
			// Temperature
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(244, 98);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_ComboBoxSpeedType,
																		  this.m_NumericSpeed,
																		  this.m_ComboBoxTemperatureType,
																		  this.m_NumericTemperature,
																		  this.m_RadioSpeed,
																		  this.m_RadioTemperature});
			this.Name = "Temperature";
			this.Text = "Temperature";
			((System.ComponentModel.ISupportInitialize)(this.m_NumericSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_NumericTemperature)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Lock functions
		private void LockUpDate()
		{
			m_bLockUpDate = true;
		}
		private void UnLockUpDate()
		{
			m_bLockUpDate = false;
		}
		private bool IsLockUpDate()
		{
			return m_bLockUpDate;
		}
		#endregion

		private void OnTemperature_CheckedChanged(object Sender, System.EventArgs Event)
		{
			// Only one radio pair is checked at a time, so only one value box and its unit box are
			// editable; the speed controls start disabled.
			m_NumericTemperature.Enabled = m_RadioTemperature.Checked;
			m_ComboBoxTemperatureType.Enabled = m_RadioTemperature.Checked;
		}

		private void OnSpeed_CheckedChanged(object Sender, System.EventArgs Event)
		{
			m_NumericSpeed.Enabled = m_RadioSpeed.Checked;
			m_ComboBoxSpeedType.Enabled = m_RadioSpeed.Checked;
		}

		private void OnNumericTemperature_ValueChanged(object Sender, System.EventArgs Event)
		{			
			if(m_TemperatureData == null)
				return;
			if(IsLockUpDate())
				return;
			// The new temperature is written first; only the write-back to the speed box is
			// locked, so the speed handler does not send that derived speed back.
			m_TemperatureData.SetTemperature((double)m_NumericTemperature.Value);

			LockUpDate();
			m_NumericSpeed.Value = (System.Decimal) m_TemperatureData.GetSpeed();
			UnLockUpDate();
		}

		private void OnNumericSpeed_ValueChanged(object Sender, System.EventArgs Event)
		{			
			if(m_TemperatureData == null)
				return;
			if(IsLockUpDate())
				return;

			// Mirrors the temperature handler: speed goes in, and the derived temperature is shown
			// under the lock.
			m_TemperatureData.SetSpeed((double)m_NumericSpeed.Value);

			LockUpDate();
			m_NumericTemperature.Value = (System.Decimal) m_TemperatureData.GetTemperature();
			UnLockUpDate();
		}

		private void OnComboBoxTemperatureType_SelectedIndexChanged(object Sender, System.EventArgs Event)
		{			
			if(m_TemperatureData == null)
				return;
			if(IsLockUpDate())
				return;

			// A new unit can change the valid range, so the limits are reset before the converted
			// value is assigned.
			m_TemperatureData.SetTemperatureTypeFromString(m_ComboBoxTemperatureType.Text);

			LockUpDate();

			m_NumericTemperature.Minimum = (System.Decimal) m_TemperatureData.Min();
			m_NumericTemperature.Maximum = (System.Decimal) m_TemperatureData.Max();
			m_NumericTemperature.Value = (System.Decimal) m_TemperatureData.GetTemperature();

			UnLockUpDate();
		}

		private void OnComboBoxSpeedType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(m_TemperatureData == null)
				return;
			if(IsLockUpDate())
				return;
			// The speed unit follows the same path, using the speed limits instead of the
			// temperature limits.
			m_TemperatureData.SetSpeedTypeFromString(m_ComboBoxSpeedType.Text);

			LockUpDate();

			m_NumericSpeed.Minimum = (System.Decimal) m_TemperatureData.SpeedMin();
			m_NumericSpeed.Maximum = (System.Decimal) m_TemperatureData.SpeedMax();
			m_NumericSpeed.Value = (System.Decimal) m_TemperatureData.GetSpeed();

			UnLockUpDate();
		}
	}
}
