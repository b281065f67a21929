/*
 * Runs the tool-bar Dante domain box: it builds a label and a drop-down-only combo box, wires the
 * box's mouse events to a tooltip, fills the list from the Dante network controller's domain
 * dictionary and reads the chosen name back as text. The box and its tooltip are created together,
 * so the tooltip handlers can rely on the tooltip field once the box exists. Other helpers copy a
 * node's label into its first left and right channel properties, sort out single-channel module
 * variants and warn about duplicate network interfaces. A nested state class pushes ESP data into
 * a DSP node before building a modules resolver.
 */
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using Point = System.Drawing.Point;

namespace Norvivex.Creator.General
{
	public partial class IDEForm : Form
	{
		/// <summary>
		/// Only the property named prefix plus "1" on each side gets the label, which is the first
		/// channel. A side whose property lookup returns null is skipped, so one-sided nodes still
		/// work.
		/// </summary>
		public void SetChannelLabelFromNodeLabel(AbstractNode node)
		{
			string leftPropNamePrefix = node.GetLeftPropNamePrefix();
			string rightPropNamePrefix = node.GetRightPropNamePrefix();
			CreatorProperty leftProperty = node.GetProperty(leftPropNamePrefix + "1");
			CreatorProperty rightProperty = node.GetProperty(rightPropNamePrefix + "1");
			if (leftProperty != null)
			{
				leftProperty.SetValue(node.LabelString);
			}
			if (rightProperty != null)
			{
				rightProperty.SetValue(node.LabelString);
			}
		}

		public bool IsSingleChannelModule(AbstractNode node)
		{
			// Most listed types count as single-channel when TypeNumber is 0. VariablePEQ needs 4,
			// and Input and Output need 2. Gain is judged by InputCount instead: 1 input gives
			// true and 2 give false. Any type not listed gives false.
			return ((node is Delay) && node.TypeNumber == 0) || ((node is AGC) && node.TypeNumber == 0) || ((node is Compressor) && node.TypeNumber == 0) || ((node is Ducker) && node.TypeNumber == 0) || ((node is Gate) && node.TypeNumber == 0) || ((node is PeakRMSLimiter) && node.TypeNumber == 0) || ((node is ArrayEQ) && node.TypeNumber == 0) || ((node is FeedbackSuppression) && node.TypeNumber == 0) || ((node is GraphicEQ) && node.TypeNumber == 0) || ((node is VariablePEQ) && node.TypeNumber == 4) || ((node is ToneCEQ) && node.TypeNumber == 0) || ((node is Gain) && node.InputCount < 2) || ((node is DynamicEQ) && node.TypeNumber == 0) || ((node is SmartBass) && node.TypeNumber == 0) || ((node is SpeakerEQ) && node.TypeNumber == 0) || ((node is LoudspeakerProcessor) && node.TypeNumber == 0) || ((node is Input) && node.TypeNumber == 2) || ((node is Output) && node.TypeNumber == 2) || ((node is VoipRx) && node.TypeNumber == 0) || ((node is VoipTx) && node.TypeNumber == 0) || ((node is PstnRx) && node.TypeNumber == 0) || ((node is PstnTx) && node.TypeNumber == 0);
		}

		public void NotifyDuplicateNetworkInterfaces()
		{
			string projectNicName;
			string projectNicAddress;
			string projectSubnetMask;
			Scanner.Instance.GetProjectNicInfo(out projectNicName, out projectNicAddress, out projectSubnetMask);
			// Duplicate interfaces are checked only when no NIC is chosen, meaning the
			// NIC name is empty or "Automatic Selection".
			if (!projectNicName.Equals(string.Empty) && !projectNicName.Equals("Automatic Selection"))
			{
				// A NIC name was chosen explicitly, so duplicate interfaces don't matter and no
				// warning is shown.
				return;
			}
			if (Scanner.Instance.HasDuplicateNic())
			{
				// DefaultDesktopOnly shows the message on the default desktop rather than as a
				// child of this form.
				MessageBox.Show("Multiple network interfaces found matching the \nproject address range.\n\nPlease select the correct network interface from \nSystem > Hardware Manager.", "Multiple Interfaces Detected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private Label CreateDanteDomainSelectionLabel()
		{
			return new Label
			{
				Text = "Dante Domain"
			};
		}

		private IDE.WinControls.TextComboBox CreateDanteDomainSelectionBox()
		{
			IDE.WinControls.TextComboBox textComboBox = new IDE.WinControls.TextComboBox(forDomain: true);
			textComboBox.MouseEnter += this.OnDisplayDanteDomainTooltipMouseEnter;
			textComboBox.MouseLeave += this.OnDisplayDanteDomainTooltipMouseLeave;
			textComboBox.SelectedIndexChanged += this.OnDdmComboSelectedIndexChanged;
			// DropDownList stops free typing, so the text can only be one of the listed domains.
			textComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// The mouse handlers use this field, so a new tooltip is made each time a box is
			// built.
			this.DomainSelectionToolTip = new ToolTip();
			this.DomainSelectionToolTip.UseFading = true;
			return textComboBox;
		}

		/// <summary>
		/// The tool bar's domain list shows the domain manager's domains that the Dante controller
		/// holds (the monitor mode's tool bar has no such box).
		/// </summary>
		public void UpdateDanteDomainSelectionList()
		{
			// The box can be null, as on the monitor mode's tool bar, and the update is then
			// skipped.
			if (this.ComboBoxDanteDomainSelectionList == null)
			{
				return;
			}
			// Clearing first keeps repeated updates from adding the same domains twice.
			this.ComboBoxDanteDomainSelectionList.Items.Clear();
			foreach (SingleDomainInfo domain in DanteNetworkController.Instance.DanteDomainSelectionDic.Values)
			{
				// The items are the domain objects themselves. By default the combo box shows each
				// item's ToString text.
				this.ComboBoxDanteDomainSelectionList.Items.Add(domain);
			}
		}

		public void ChangeVisibilityDanteDomainSelectionList(bool isVisible)
		{
			// The label and the box are toggled together so they never show apart.
			IDEForm.Instance.ChangeCommandVisibleState(IDEForm.CommandType.DANTE_DOMAIN_SELECTION_LABEL, isVisible);
			IDEForm.Instance.ChangeCommandVisibleState(IDEForm.CommandType.DANTE_DOMAIN_SELECTION_BOX, isVisible);
		}

		private void OnDisplayDanteDomainTooltipMouseEnter(object sender, EventArgs args)
		{
			// Hiding first restarts the tooltip when the mouse re-enters before the last one has
			// timed out.
			this.DomainSelectionToolTip.Hide(this);
			// The tip sits 50 pixels right of and 80 pixels below the box's location, in form
			// coordinates, and lasts 3500 ms.
			Point location = new Point(this.ComboBoxDanteDomainSelectionList.Location.X + 50, this.ComboBoxDanteDomainSelectionList.Location.Y + 80);
			this.DomainSelectionToolTip.Show("Dante Domain selection list", this, location, 3500);
		}

		private void OnDisplayDanteDomainTooltipMouseLeave(object sender, EventArgs args)
		{
			this.DomainSelectionToolTip.Hide(this);
		}

		private void OnDdmComboSelectedIndexChanged(object sender, EventArgs args)
		{
			SingleDomainInfo singleDomainInfo = this.ComboBoxDanteDomainSelectionList.SelectedItem as SingleDomainInfo;
		}

		public string GetCurrentDanteDomainName()
		{
			string text = this.ComboBoxDanteDomainSelectionList.Text;
			// The brackets are stripped only when the text holds both of them, and then the first
			// letter is lower-cased. For example, "<Default>" becomes "Default" and then
			// "default". Plain names come back unchanged.
			if (text.Contains("<") && text.Contains(">"))
			{
				text = text.Replace("<", string.Empty);
				text = text.Replace(">", string.Empty);
				text = text.Substring(0, 1).ToLower() + text.Substring(1);
			}
			return text;
		}

		private static IDEForm instance = null;

		private static readonly Color DefaultAudioWireColor = Color.Black;

		private static readonly Color DefaultNetworkWireColor = Color.Green;

		private static readonly Color DefaultLogicWireColor = Color.Blue;

		private static Process _csrProc = null;

		public static List<Type> SignalProcessingLogicTypes = new List<Type>
		{
			typeof(Gain),
			typeof(AMM),
			typeof(AMMGated),
			typeof(SSelector),
			typeof(Ducker),
			typeof(AGC),
			typeof(Gate),
			typeof(Compressor),
			typeof(Meter),
			typeof(VoipRx),
			typeof(PstnRx),
			typeof(CRR),
			typeof(UsbTx)
		};

		/// <summary>
		/// Working files for project convert and download are placed in the user's temporary
		/// folder.
		/// </summary>
		private static readonly string DSP_PROJECT_FILE_CONVERT = Path.GetTempPath() + "\\$LegoConvert$.xml";

		private static readonly string DSP_PROJECT_FILE_XML = Path.GetTempPath() + "\\$LegoDownLoadXML$.xml";

		public static string DSP_EQPRESET_FILE_XML = Application.StartupPath + "\\Speakers.xml";

		private static readonly string DSP_PROJECT_FILE_CAB_FILENAME = "\\$LegoDownLoadXML$.cab";

		private static readonly string DSP_PROJECT_FILE_CAB = Path.GetTempPath() + DSP_PROJECT_FILE_CAB_FILENAME;

		private static readonly string DSP_PROJECT_FILE_CAB_FOR_PWD = Path.GetTempPath() + "\\$LegoCheck$.cab";

		public static CultureInfo AppCultureInfo = CultureInfo.CurrentCulture;

		public class LabelPropagationInfo
		{
			public bool PropagationEnable { get; set; }

			public IDEForm.CommandType Direction { get; set; }
		}

		/// <summary>
		/// Holds the ESP data gathered for one DSP node until InitializeResolver applies it to that
		/// node.
		/// </summary>
		private class ESPNetworkSyncFromState
		{
			protected DSPOutputConfigInfo DspOutputConfigInfo { get; private set; }

			protected ESPModulesInfo EspModulesInfo { get; private set; }

			protected Gonzo Gonzo
			{
				get
				{
					return this.Dsp as Gonzo;
				}
			}

			protected ESPMiscInfo MiscInfo { get; private set; }

			public NetworkNode Dsp { get; private set; }

			public ESPNetworkSyncFromState(NetworkNode dsp, ESPModulesInfo espModulesInfo, ESPMiscInfo miscInfo, DSPOutputConfigInfo dspOutputConfigInfo)
			{
				this.Dsp = dsp;
				this.DspOutputConfigInfo = dspOutputConfigInfo;
				this.EspModulesInfo = espModulesInfo;
				this.MiscInfo = miscInfo;
			}

			public ESPModulesInfoResolver InitializeResolver()
			{
				// Gonzo is the same Dsp node cast, and it is null for every other node kind.
				Gonzo gonzo = this.Gonzo;
				if (gonzo != null)
				{
					// A Gonzo node takes both the misc info and the output config. Redline and
					// Inferno nodes take only the misc info, and other nodes take neither.
					gonzo.SetESPMiscInfo(this.MiscInfo);
					gonzo.SetDSPOutputConfigInfo(this.DspOutputConfigInfo);
				}
				else if (this.Dsp.IsRedline() || this.Dsp.IsInferno())
				{
					this.Dsp.SetESPMiscInfo(this.MiscInfo);
				}
				// The resolver is built last, after the node already holds the applied info.
				return new ESPModulesInfoResolver(this.Dsp, this.EspModulesInfo);
			}
		}
	}
}
