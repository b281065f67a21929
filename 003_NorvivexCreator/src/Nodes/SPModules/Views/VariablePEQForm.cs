/*
 * Drives the band editor for a variable parametric EQ node. It adds and removes bands within 3 to
 * 16, colours the bypass buttons, stores, recalls and deletes snapshots, loads and saves .peq
 * settings files, and draws the combined frequency response. Every edit goes to Node first; the
 * form then rebuilds its buttons and type controls from the new state and redraws. The shared
 * lockedGraphUpdate flag stops the parameterless UpdateGraph from redrawing while many properties
 * change at once. Whoever sets it must clear it and then redraw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using style.net.lib;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
	public sealed partial class VariablePEQForm : MultibandEQForm
	{
		private void buttonAddFilter_Click(object sender, EventArgs e)
		{
			// Because || short-circuits, the parameter-set prompt is only shown when the band
			// count is below the cap of 16.
			if (Node.BandCount >= 16 || !PromptForBandCountChange())
			{
				return;
			}
			panelGroup.VerticalScroll.Value = 0;
			// The node changes first because the button and type-control rebuilds and the redraw
			// all read the new BandCount.
			Node.AddFilter();
			InitFilterButtons();
			InitTypeControls();
			UpdateGraph();
			panelGroup.PerformLayout();
			Invalidate();
			BringQorBWControlsForward();
		}

		private void buttonDeleteFilter_Click(object sender, EventArgs e)
		{
			// At least 3 bands are always kept, and only the highest-numbered band is removed. The
			// user confirms twice only when that band is dirty and the node is also in a parameter
			// set or timer. Cancelling either prompt leaves the node unchanged.
			if (Node.BandCount <= 3 || (Node.BandIsDirty(Node.BandCount) && MessageBox.Show("Band #" + Node.BandCount.ToString() + " is being used - are you sure you want to remove it?", "Confirm deletion", MessageBoxButtons.OKCancel) == DialogResult.Cancel) || !PromptForBandCountChange())
			{
				return;
			}
			// Captures the band count before deletion so the removed band's panel can be found at
			// index oldBandCount - 1.
			int oldBandCount = Node.BandCount;
			Node.DeleteFilter();
			InitFilterButtons();
			InitTypeControls();
			UpdateGraph();
			// In sorted mode the removed band's panel must also leave sortedList, or
			// RefreshPeqGroups would still lay it out.
			if (sorted)
			{
				if (sortedList != null)
				{
					sortedList.Remove(panels[oldBandCount - 1]);
					RefreshPeqGroups();
				}
			}
			BringQorBWControlsForward();
		}

		private bool PromptForBandCountChange()
		{
			// Returns true without asking when the node is in neither a parameter set nor a timer.
			if (IDEForm.Instance.IsNodeInParameterSet(Node) || IDEForm.Instance.IsNodeInTimer(Node))
			{
				DialogResult answer = MessageBox.Show("Adding or deleting a band will remove this block from parameter sets and timers. Would you like to continue?", "Confirm Change", MessageBoxButtons.OKCancel);
				if (answer == DialogResult.Cancel)
				{
					return false;
				}
			}
			return true;
		}

		private void UpdateBypassAllButton(bool value)
		{
			buttonBypassAll.BackColor = value ? bypassActiveColor : Color.Transparent;
			buttonBypassAll.ForeColor = (value ? Color.White : Color.Black);
		}

		private void UpdateBypassButton(Button bypassButton)
		{
			// The button's Tag holds the property name. If no such property exists the button
			// keeps its colours, and the property's value must be a bool.
			CreatorProperty property = Node.GetProperty(bypassButton.Tag as string);
			if (property != null)
			{
				bool bypassed = (bool)property.GetValue();
				bypassButton.BackColor = (bypassed ? bypassActiveColor : Color.Transparent);
				bypassButton.ForeColor = (bypassed ? Color.White : Color.Black);
			}
		}

		private void SnapshotSelectedItemChanged(object sender, EventArgs args)
		{
			string snapshotName = comboBoxSnapshots.SelectedItem as string;
			// SelectedItem is null when the user has typed text instead of picking an entry, so
			// there is nothing to recall.
			if (snapshotName == null)
			{
				return;
			}
			try
			{
				// Recalling sets many properties; the lock stops each one from redrawing. The
				// finally block clears the lock and draws once, even if the recall throws.
				lockedGraphUpdate = true;
				Node.RecallSnapshot(snapshotName);
			}
			finally
			{
				lockedGraphUpdate = false;
				UpdateGraph();
			}
			InitFilterButtons();
			// The recalled values can change band order, so any sorted view is dropped and the
			// buttons are rebuilt first.
			UnsortFilters();
		}

		private void SetGraphLock(bool lockGraph)
		{
			if (lockGraph)
			{
				lockedGraphUpdate = true;
				return;
			}
			// Releasing the lock always redraws once, so changes made while locked are shown.
			lockedGraphUpdate = false;
			UpdateGraph();
		}

		/// <summary>
		/// An empty or already-used name is replaced with "Snapshot N", and N increases until the
		/// name is not in the list. The new entry is then selected.
		/// </summary>
		private void SnapshotStoreClick(object sender, EventArgs args)
		{
			string snapshotName = comboBoxSnapshots.Text;
			comboBoxSnapshots.BeginUpdate();
			if (comboBoxSnapshots.Items.Contains(snapshotName) || snapshotName.Length < 1)
			{
				do
				{
					// The counter is post-incremented and never reset here. For example, with the
					// counter at 1 and "Snapshot 1" taken, this tries "Snapshot 1" and then stores
					// "Snapshot 2", leaving the counter at 3.
					snapshotName = "Snapshot " + _snapshotNameMaxIndexForDefault++;
				}
				while (comboBoxSnapshots.Items.Contains(snapshotName));
			}
			Node.StoreSnapshot(snapshotName);
			comboBoxSnapshots.Items.Add(snapshotName);
			comboBoxSnapshots.SelectedIndex = comboBoxSnapshots.Items.Count - 1;
			comboBoxSnapshots.EndUpdate();
		}

		private void SnapshotDeleteClick(object sender, EventArgs args)
		{
			string snapshotName = comboBoxSnapshots.SelectedItem as string;
			// The "Default Setting" entry can never be deleted.
			if (snapshotName != null && !(snapshotName == "Default Setting"))
			{
				Node.DeleteSnapshot(snapshotName);
				comboBoxSnapshots.BeginUpdate();
				comboBoxSnapshots.Items.Remove(snapshotName);
				comboBoxSnapshots.EndUpdate();
			}
		}

		public void BlankSnapshotName()
		{
			comboBoxSnapshots.Text = string.Empty;
		}

		private void LoadSettingsClick(object sender, EventArgs e)
		{
			panelGroup.VerticalScroll.Value = 0;
			// The lock is set before the dialog opens and is cleared on every exit below: cancel,
			// online band mismatch, and after the load.
			lockedGraphUpdate = true;
			SharedPeqSettings settings = SharedPeqSettings.MakeNewSettings(Node, Node.BandCount);
			// Loaded gains are checked against the plot's Y range, and Q/BW against the range of
			// band 1's up-down control.
			FixupValidateBandGainQ validateFixup = new FixupValidateBandGainQ(dataPlotter.YRangeStart, dataPlotter.YRangeEnd, (double)upDownBand1QW.Minimum, (double)upDownBand1QW.Maximum);
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				RestoreDirectory = true,
				InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
				Filter = "SettingFiles (*.peq)|*.peq"
			};
			if (openFileDialog.ShowDialog(IDEForm.Instance) != DialogResult.OK)
			{
				lockedGraphUpdate = false;
				return;
			}
			string fileName = openFileDialog.FileName;
			int fileBandCount = 0;
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, external entities and DTDs referenced by the file are not
				// fetched while loading.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(fileName);
				// Only Property elements directly under the first child node are scanned. Later
				// matches overwrite fileBandCount, so the last one wins.
				foreach (XmlNode childNode in xmlDocument.FirstChild)
				{
					if (childNode.Name != "Property" || childNode.Attributes == null)
					{
						continue;
					}
					// For example, a property named "type7" yields 7. A suffix that does not parse
					// gives 0, and a missing name attribute throws and lands in the catch below.
					string propertyName = childNode.Attributes["name"].Value;
					if (propertyName.StartsWith("type"))
					{
						int result = 0;
						int.TryParse(propertyName.Replace("type", ""), out result);
						fileBandCount = result;
					}
				}
			}
			catch (Exception)
			{
				// After the message, execution still goes on to the band-count check and the load
				// with the count found so far.
				ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance, "LoadSettingsError", "Load Settings", MessageBoxButtons.OK, MessageBoxIcon.None, true, null, false);
			}
			// Offline, a file with a different band count is passed to the loader as is.
			if (IDEForm.Instance.IsOnline && Node.BandCount != fileBandCount)
			{
				MessageBox.Show("While online, you cannot load PEQ files with a different number of bands than this VPEQ block.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				lockedGraphUpdate = false;
				return;
			}
			// The settings object was built for the node's current band count before the file was
			// read.
			bool loaded = FileSerializableHelper.LoadFromFile(settings, validateFixup, "SettingFiles (*.peq)|*.peq", "LoadSettingsError", "Load Settings", fileName);
			lockedGraphUpdate = false;
			if (loaded)
			{
				UpdateGraph();
				InitFilterButtons();
				UnsortFilters();
			}
		}

		private VariablePEQ MakeCompatibleVpeq()
		{
			// Creates a new node with the same band count as Node.
			return IDEForm.Instance.CreateVariablePEQ(4, Node.BandCount);
		}

		private void SaveSettingsClick(object sender, EventArgs e)
		{
			// The settings are taken from the node at save time; the graph lock plays no part.
			FileSerializableHelper.SaveToFile(Node.MakeSharedPeqSettings(), IDEForm.Instance, "SettingFiles (*.peq)|*.peq", "SaveSettingsError", "Save Settings");
		}

		public void UpdateGraph()
		{
			if (!lockedGraphUpdate)
			{
				// Plots PlotNumber points spaced logarithmically from 20 Hz to 20 kHz.
				double[] freqs = new double[PlotNumber];
				ParametricEQ.GenerateFreqs(20.0, 20000.0, logScale: true, PlotNumber, freqs);
				UpdateGraph(freqs, null, generateDataOnly: false);
			}
		}

		/// <summary>
		/// This overload ignores lockedGraphUpdate. With generateDataOnly true, levels must hold at
		/// least freqs.Length values and the plotter is not touched. Bypassed bands add nothing to
		/// the sum and leave their bandsData entry at default values.
		/// </summary>
		public void UpdateGraph(double[] freqs, double[] levels, bool generateDataOnly)
		{
			int pointCount = freqs.Length;
			double[] levelSum = new double[pointCount];
			double[] pointIndices = new double[pointCount];
			ParametricEQPlotter.ParamEQData[] bandsData;
			for (int i = 0; i < pointCount; i++)
			{
				pointIndices[i] = i;
				levelSum[i] = 0.0;
			}
			bandsData = new ParametricEQPlotter.ParamEQData[Node.BandCount];
			for (int j = 1; j <= Node.BandCount; j++)
			{
				if ((bool)Node["bypass" + j]) continue;
				ParametricEQ.BandType type = (ParametricEQ.BandType)Node["type" + j];
				// Values go through ToString and double.Parse, so any property type whose text
				// parses as a double works here.
				double freq = double.Parse(Node["freq" + j].ToString());
				double qW = double.Parse(Node["QBW" + j].ToString());
				double gain = double.Parse(Node["gain" + j].ToString());
				ParametricEQ.CutType cut = (ParametricEQ.CutType)Node["cut" + j];
				double[] bandResponse = CalculateGraph(type, freq, qW, gain, cut, freqs);
				for (int k = 0; k < pointCount; k++)
				{
					levelSum[k] += bandResponse[k];
				}
				if (!generateDataOnly)
				{
					bandsData[j - 1].freq = freq;
					bandsData[j - 1].gain = gain;
					bandsData[j - 1].bandtype = (int)type;
				}
			}
			if (generateDataOnly)
			{
				for (int l = 0; l < pointCount; l++)
				{
					levels[l] = levelSum[l];
				}
				return;
			}
			// X data are point indices, not frequencies; the plotter maps them to the log
			// frequency grid.
			dataPlotter.XData = pointIndices;
			dataPlotter.YData = levelSum;
			dataPlotter.SetBandsData(bandsData);
			dataPlotter.Refresh();
		}

		private static double[] CalculateGraph(ParametricEQ.BandType bandType, double bandFreq, double bandQ, double bandGain, ParametricEQ.CutType bandCut, double[] freqs)
		{
			int pointCount = freqs.Length;
			double[] response = new double[pointCount];
			double amplitude = 0.0;
			double omega = 0.0;
			double sinOmega = 0.0;
			double cosOmega = 0.0;
			double alpha = 0.0;
			double shelfSlope = 0.0;
			switch (bandType)
			{
				case ParametricEQ.BandType.PEQ:
				case ParametricEQ.BandType.HighShelf:
				case ParametricEQ.BandType.LowShelf:
				case ParametricEQ.BandType.Notch:
				{
					// All coefficients assume a 48 kHz sample rate, and the tangent pre-warps the
					// centre frequency for the bilinear transform.
					double tanCenter = Math.Tan(Math.PI * bandFreq / 48000.0);
					// Derives an effective bandwidth term from Q, so effectiveQ acts as the Q used by
					// the PEQ and Notch formulas.
					double tanLowerEdge = Math.Tan(Math.PI / 2.0 * bandFreq / 48000.0 * (Math.Sqrt(1.0 / bandQ / bandQ + 4.0) - 1.0 / bandQ));
					// The two band edges multiply to tanCenter squared, so they sit geometrically
					// around the centre. For bandQ = 1 the factor under the tangent uses sqrt(5) -
					// 1 ≈ 1.236.
					double tanUpperEdge = tanCenter * tanCenter / tanLowerEdge;
					double effectiveQ = tanCenter / (tanUpperEdge - tanLowerEdge);
					// amplitude is 10^(gain/40); for example 6 dB gives about 1.413, so amplitude
					// squared is the linear gain of about 2.
					amplitude = Math.Pow(10.0, 0.025 * bandGain);
					omega = 2.0 * Math.PI * bandFreq / 48000.0;
					sinOmega = Math.Sin(omega);
					cosOmega = Math.Cos(omega);
					alpha = sinOmega / (2.0 * effectiveQ);
					// The expression simplifies to sqrt(2·amplitude); for amplitude = 2 it gives
					// 2.
					shelfSlope = Math.Sqrt(amplitude * amplitude + 1.0 - (amplitude - 1.0) * (amplitude - 1.0));
					break;
				}
				case ParametricEQ.BandType.LowPass:
				case ParametricEQ.BandType.HighPass:
					// For low and high pass, omega holds the pre-warped tangent rather than an
					// angle; the bilinear coefficients below are built from it.
					omega = Math.Tan(Math.PI * bandFreq / 48000.0);
					break;
			}
			double a0 = 0.0;
			double a1 = 0.0;
			double a2 = 0.0;
			double b0 = 0.0;
			double b1 = 0.0;
			double b2 = 0.0;
			switch (bandType)
			{
				case ParametricEQ.BandType.PEQ:
					// At the centre frequency these coefficients give a magnitude of amplitude
					// squared, i.e. the full bandGain in dB.
					a0 = 1.0 + alpha / amplitude;
					a1 = -2.0 * cosOmega;
					a2 = 1.0 - alpha / amplitude;
					b0 = 1.0 + alpha * amplitude;
					b1 = -2.0 * cosOmega;
					b2 = 1.0 - alpha * amplitude;
					break;
				case ParametricEQ.BandType.HighShelf:
					a0 = amplitude + 1.0 - (amplitude - 1.0) * cosOmega + shelfSlope * sinOmega;
					a1 = 2.0 * (amplitude - 1.0 - (amplitude + 1.0) * cosOmega);
					a2 = amplitude + 1.0 - (amplitude - 1.0) * cosOmega - shelfSlope * sinOmega;
					b0 = amplitude * (amplitude + 1.0 + (amplitude - 1.0) * cosOmega + shelfSlope * sinOmega);
					b1 = -2.0 * amplitude * (amplitude - 1.0 + (amplitude + 1.0) * cosOmega);
					b2 = amplitude * (amplitude + 1.0 + (amplitude - 1.0) * cosOmega - shelfSlope * sinOmega);
					break;
				case ParametricEQ.BandType.LowShelf:
					a0 = amplitude + 1.0 + (amplitude - 1.0) * cosOmega + shelfSlope * sinOmega;
					a1 = -2.0 * (amplitude - 1.0 + (amplitude + 1.0) * cosOmega);
					a2 = amplitude + 1.0 + (amplitude - 1.0) * cosOmega - shelfSlope * sinOmega;
					b0 = amplitude * (amplitude + 1.0 - (amplitude - 1.0) * cosOmega + shelfSlope * sinOmega);
					b1 = 2.0 * amplitude * (amplitude - 1.0 - (amplitude + 1.0) * cosOmega);
					b2 = amplitude * (amplitude + 1.0 - (amplitude - 1.0) * cosOmega - shelfSlope * sinOmega);
					break;
				case ParametricEQ.BandType.Notch:
					a0 = 1.0 + alpha;
					a1 = -2.0 * cosOmega;
					a2 = 1.0 - alpha;
					// The numerator has a zero exactly at the centre frequency, so the response
					// there tends to negative infinity dB.
					b0 = 1.0;
					b1 = -2.0 * cosOmega;
					b2 = 1.0;
					break;
				case ParametricEQ.BandType.LowPass:
					switch (bandCut)
					{
						// The first-order filter uses only two taps, so a2 and b2 stay 0.
						case ParametricEQ.CutType._6dBOct:
							// First-order bilinear low pass: gain 1 at DC and 0 at Nyquist.
							a0 = 1.0 + omega;
							a1 = omega - 1.0;
							b0 = omega;
							b1 = omega;
							break;
						case ParametricEQ.CutType._12dBOct:
							// Second-order Butterworth with the sqrt(2) damping term, so the
							// response is -3 dB at bandFreq.
							a0 = 1.0 + Math.Sqrt(2.0) * omega + omega * omega;
							a1 = 2.0 * omega * omega - 2.0;
							a2 = 1.0 - Math.Sqrt(2.0) * omega + omega * omega;
							b0 = omega * omega;
							b1 = 2.0 * b0;
							b2 = b0;
							break;
					}
					break;
				case ParametricEQ.BandType.HighPass:
					switch (bandCut)
					{
						case ParametricEQ.CutType._6dBOct:
							a0 = 1.0 + omega;
							a1 = omega - 1.0;
							b0 = 1.0;
							b1 = -1.0;
							break;
						case ParametricEQ.CutType._12dBOct:
							a0 = 1.0 + Math.Sqrt(2.0) * omega + omega * omega;
							a1 = 2.0 * omega * omega - 2.0;
							a2 = 1.0 - Math.Sqrt(2.0) * omega + omega * omega;
							b0 = 1.0;
							b1 = -2.0;
							b2 = 1.0;
							break;
					}
					break;
			}
			for (int i = 0; i < pointCount; i++)
			{
				// Each plot frequency is turned into a digital angle at the same 48 kHz rate used
				// for the coefficients.
				double w = 2.0 * Math.PI * freqs[i] / 48000.0;
				double cosW = Math.Cos(w);
				double cos2W = Math.Cos(2.0 * w);
				double sinW = Math.Sin(w);
				double sin2W = Math.Sin(2.0 * w);
				double aReal;
				double aImag;
				double bReal;
				double bImag;
				// First-order cuts drop the z^-2 terms; the second-order formula would also give
				// the same result because a2 and b2 are 0.
				if ((bandType == ParametricEQ.BandType.LowPass && bandCut == ParametricEQ.CutType._6dBOct) || (bandType == ParametricEQ.BandType.HighPass && bandCut == ParametricEQ.CutType._6dBOct))
				{
					aReal = a0 + a1 * cosW;
					aImag = a1 * sinW;
					bReal = b0 + b1 * cosW;
					bImag = b1 * sinW;
				}
				else
				{
					aReal = a0 + a1 * cosW + a2 * cos2W;
					aImag = a1 * sinW + a2 * sin2W;
					bReal = b0 + b1 * cosW + b2 * cos2W;
					bImag = b1 * sinW + b2 * sin2W;
				}
				double aMagnitude = Math.Sqrt(aReal * aReal + aImag * aImag);
				double bMagnitude = Math.Sqrt(bReal * bReal + bImag * bImag);
				// The magnitude ratio of numerator to denominator gives the band's gain in dB at
				// this frequency; the caller sums these values across bands.
				response[i] = 20.0 * Math.Log10(bMagnitude / aMagnitude);
			}
			return response;
		}

		private void OnBandPointChange(int id, ParametricEQPlotter.ParamEQData data)
		{
			// The plotter's id is zero-based while the band properties are numbered from 1.
			Node["freq" + (id + 1)] = data.freq;
			Node["gain" + (id + 1)] = data.gain;
		}
	}
}
