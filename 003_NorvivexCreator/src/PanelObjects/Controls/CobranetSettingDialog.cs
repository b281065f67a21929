using System;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.PanelObjects.Controls
{
	/// <summary>
	/// The CobraNet settings of a digital stream: its bundle number and bit depth. OK writes
	/// them to the stream's properties.
	/// </summary>
	public class CobranetSettingDialog : Form
	{
		private readonly DigitalStream _stream;
		private readonly NumericUpDown _bundle = new NumericUpDown();
		private readonly ComboBox _bitDepth = new ComboBox();

		public CobranetSettingDialog(DigitalStream stream)
		{
			_stream = stream;

			Text = "CobraNet Settings: " + stream.LabelString;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(260, 110);

			Label bundleLabel = new Label();
			bundleLabel.Text = "Bundle:";
			bundleLabel.SetBounds(10, 14, 80, 20);
			_bundle.SetBounds(100, 10, 150, 20);
			_bundle.Minimum = 0;
			_bundle.Maximum = 65535;
			CreatorProperty bundleProp = stream.GetProperty(DigitalStream.PROP_BUNDLE);
			if (bundleProp != null)
			{
				if (bundleProp.LimitProperty != null && bundleProp.LimitProperty.Min != null && bundleProp.LimitProperty.Max != null)
				{
					_bundle.Minimum = Convert.ToDecimal(bundleProp.LimitProperty.Min);
					_bundle.Maximum = Convert.ToDecimal(bundleProp.LimitProperty.Max);
				}
				_bundle.Value = Math.Max(_bundle.Minimum, Math.Min(_bundle.Maximum, Convert.ToDecimal(bundleProp.GetValue())));
			}
			else
			{
				_bundle.Enabled = false;
			}

			Label bitDepthLabel = new Label();
			bitDepthLabel.Text = "Bit Depth:";
			bitDepthLabel.SetBounds(10, 44, 80, 20);
			_bitDepth.SetBounds(100, 40, 150, 20);
			_bitDepth.DropDownStyle = ComboBoxStyle.DropDownList;
			CreatorProperty bitDepthProp = stream.GetProperty(DigitalStream.PROP_BIT_DEPTH);
			if (bitDepthProp != null)
			{
				foreach (object value in Enum.GetValues(typeof(DigitalStream.BitDepth)))
					_bitDepth.Items.Add(value);
				_bitDepth.SelectedItem = bitDepthProp.GetValue();
			}
			else
			{
				_bitDepth.Enabled = false;
			}

			Button okButton = new Button();
			okButton.Text = "OK";
			okButton.SetBounds(90, 76, 75, 25);
			okButton.Click += OnOk;
			Button cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.SetBounds(175, 76, 75, 25);

			Controls.Add(bundleLabel);
			Controls.Add(_bundle);
			Controls.Add(bitDepthLabel);
			Controls.Add(_bitDepth);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private void OnOk(object sender, EventArgs e)
		{
			CreatorProperty bundleProp = _stream.GetProperty(DigitalStream.PROP_BUNDLE);
			if (bundleProp != null)
				bundleProp.SetValue(Convert.ChangeType(_bundle.Value, bundleProp.PropertyType));
			CreatorProperty bitDepthProp = _stream.GetProperty(DigitalStream.PROP_BIT_DEPTH);
			if (bitDepthProp != null && _bitDepth.SelectedItem != null)
				bitDepthProp.SetValue(_bitDepth.SelectedItem);
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
