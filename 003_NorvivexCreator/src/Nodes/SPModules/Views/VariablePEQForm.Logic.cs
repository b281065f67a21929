using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Controls;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
	// The form's band rows: one panel per band (1 to 16) inside panelGroup, shown for the bands
	// the block has, in band order or, after Sort, in order of frequency.
	public sealed partial class VariablePEQForm
	{
		/// <summary>Points of the response graph (the same count the plotter is given).</summary>
		private const int PlotNumber = 339;

		/// <summary>Height of a band row, as the designer lays the rows out.</summary>
		private const int RowHeight = 24;

		private const int MinBandCount = 3;
		private const int MaxBandCount = 16;

		/// <summary>Next N of a default "Snapshot N" name; read from the node when a form opens.</summary>
		private static int _snapshotNameMaxIndexForDefault;

		private readonly Color bypassActiveColor = Color.Red;

		/// <summary>While true the graph is not redrawn (many properties are being set).</summary>
		private bool lockedGraphUpdate;

		/// <summary>The band rows, band 1 first.</summary>
		private Panel[] panels;

		/// <summary>Whether the rows are shown in order of frequency, and that order.</summary>
		private bool sorted;
		private ArrayList sortedList;

		public VariablePEQForm(VariablePEQ node)
			: base(node)
		{
			InitializeComponent();
			panels = new Panel[]
			{
				panelGroupBand1, panelGroupBand2, panelGroupBand3, panelGroupBand4,
				panelGroupBand5, panelGroupBand6, panelGroupBand7, panelGroupBand8,
				panelGroupBand9, panelGroupBand10, panelGroupBand11, panelGroupBand12,
				panelGroupBand13, panelGroupBand14, panelGroupBand15, panelGroupBand16
			};
			dataPlotter.PlotNumber = PlotNumber;

			InitializeGUIComponents();
			InitializeGainMinMaxes(GetEditControls<NumericUpDown>(panelGroup.Controls));
			InitFilterButtons();
			InitTypeControls();
			BringQorBWControlsForward();

			dataPlotter.BandPointChange += new style.net.lib.ParametricEQPlotter.BandPointChangeEventHandler(OnBandPointChange);
			buttonSort.Click += new EventHandler(SortClick);

			comboBoxSnapshots.DropDownStyle = ComboBoxStyle.DropDown;
			comboBoxSnapshots.Items.AddRange(Node.GetSnapshotNames());
			comboBoxSnapshots.SelectedIndexChanged += new EventHandler(SnapshotSelectedItemChanged);
			buttonStore.Click += new EventHandler(SnapshotStoreClick);
			buttonDelete.Click += new EventHandler(SnapshotDeleteClick);
			buttonLoad.Click += new EventHandler(LoadSettingsClick);
			buttonSave.Click += new EventHandler(SaveSettingsClick);

			UpdateGraph();
			_snapshotNameMaxIndexForDefault = Node.GetSnapshotNextIndex();

			if (IDEForm.Instance.IsDebugMode)
			{
				DumpGraphData.Visible = true;
				DumpGraphData.Size = new Size(120, 22);
			}
		}

		/// <summary>
		/// Shows the rows of the block's bands and hides the others; a band can be added or removed
		/// only offline and within 3 to 16 bands. The bypass buttons show their state.
		/// </summary>
		public void InitFilterButtons()
		{
			int bandCount = Node.BandCount;
			for (int i = 0; i < panels.Length; i++)
			{
				panels[i].Visible = i < bandCount;
			}
			bool online = IDEForm.Instance.IsOnline;
			buttonAddFilter.Enabled = !online && bandCount < MaxBandCount;
			buttonDeleteFilter.Enabled = !online && bandCount > MinBandCount;

			foreach (Button bypassButton in GetEditControls<Button>(panelGroup.Controls))
			{
				UpdateBypassButton(bypassButton);
			}
			UpdateBypassAllButton((bool)Node[VariablePEQ.PROP_BYPASS_ALL]);
			RefreshPeqGroups();
		}

		/// <summary>
		/// Each band's fields follow the state that the band's type gives its properties: a field
		/// is shown when its property is, and editable when its property is not read-only.
		/// </summary>
		private void InitTypeControls()
		{
			foreach (Control control in GetEditControls<Control>(panelGroup.Controls))
			{
				string propName = control.Tag as string;
				if (string.IsNullOrEmpty(propName) || control is Button)
				{
					continue;
				}
				CreatorProperty property = Node.GetProperty(propName);
				if (property == null)
				{
					continue;
				}
				control.Visible = property.IsBrowsable;
				control.Enabled = !property.IsReadOnly;
			}
		}

		/// <summary>The Q or the bandwidth fields lie on top, as the block's QBW switch says.</summary>
		private void BringQorBWControlsForward()
		{
			bool showBW = (bool)Node[VariablePEQ.PROP_QBW];
			labelQBW.Text = showBW ? "BW" : "Q";
			string prefix = showBW ? VariablePEQ.PROP_BW : VariablePEQ.PROP_QBW;
			foreach (NumericUpDown upDown in GetEditControls<NumericUpDown>(panelGroup.Controls))
			{
				string tag = upDown.Tag as string;
				if (tag == null || !tag.StartsWith(prefix))
				{
					continue;
				}
				int band;
				if (int.TryParse(tag.Substring(prefix.Length), out band))
				{
					upDown.BringToFront();
				}
			}
		}

		/// <summary>The rows go back to band order.</summary>
		private void UnsortFilters()
		{
			sorted = false;
			sortedList = null;
			RefreshPeqGroups();
		}

		/// <summary>
		/// Lays the shown rows out from the top of the group, in frequency order while sorted,
		/// else in band order; each row's number is its place.
		/// </summary>
		private void RefreshPeqGroups()
		{
			int bandCount = Node.BandCount;
			ArrayList order;
			if (sorted && sortedList != null)
			{
				order = sortedList;
			}
			else
			{
				order = new ArrayList();
				for (int i = 0; i < bandCount && i < panels.Length; i++)
				{
					order.Add(panels[i]);
				}
			}
			panelGroup.SuspendLayout();
			int top = panelGroup.AutoScrollPosition.Y;
			for (int i = 0; i < order.Count; i++)
			{
				Panel panel = (Panel)order[i];
				panel.Location = new Point(0, top + i * RowHeight);
				Label label = PanelSorter.FindLabelControl(new ArrayList(panel.Controls).ToArray(typeof(Control)) as Control[]) as Label;
				if (label != null)
				{
					label.Text = (i + 1).ToString();
				}
			}
			panelGroup.ResumeLayout();
		}

		/// <summary>Shows the block's bands in order of frequency.</summary>
		private void SortClick(object sender, EventArgs args)
		{
			int bandCount = Node.BandCount;
			sortedList = new ArrayList();
			for (int i = 0; i < bandCount && i < panels.Length; i++)
			{
				sortedList.Add(panels[i]);
			}
			sortedList.Sort(PanelSorter.Freq);
			sorted = true;
			RefreshPeqGroups();
		}

		protected override void OnControlValueChanged(object sender, EventArgs args)
		{
			// The Q/BW switch rewrites every band; the graph is drawn once afterwards.
			Control control = sender as Control;
			bool changeQBWMode = control != null && VariablePEQ.PROP_QBW.Equals(control.Tag as string);
			if (changeQBWMode)
			{
				SetGraphLock(true);
			}
			base.OnControlValueChanged(sender, args);
			if (changeQBWMode)
			{
				SetGraphLock(false);
			}
		}

		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyChanged(sender, args);
			if (args == null || args.Property == null || !Equals(args.OwnerObject, OwnerNode))
			{
				return;
			}
			string name = args.Property.Name;
			if (name == VariablePEQ.PROP_QBW)
			{
				BringQorBWControlsForward();
			}
			else if (name == VariablePEQ.PROP_BYPASS_ALL)
			{
				UpdateBypassAllButton((bool)args.Property.GetValue());
			}
			else if (name.StartsWith(VariablePEQ.PROP_BYPASS))
			{
				Button bypassButton = FindControl(name) as Button;
				if (bypassButton != null)
				{
					UpdateBypassButton(bypassButton);
				}
			}
			UpdateGraph();
		}

		/// <summary>Writes the response the form calculates (500 points, 20 Hz to 20 kHz) to the debug file.</summary>
		private void DumpGraphData_Click(object sender, EventArgs e)
		{
			double[] levels;
			double[] freqs;
			ParametricEQ.GetCalculatedData(out levels, out freqs);
			UpdateGraph(freqs, levels, generateDataOnly: true);
			ParametricEQ.DumpCalculatedData(levels, freqs);
		}
	}
}
