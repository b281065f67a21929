/*
 * Loads a beam configuration from an XML file path or an in-memory string and applies it to this
 * node's active configuration. Each setting is also sent to the device as it is read.
 * ReadBeamConfigurationXmlFile loads the document, finds the MSA12X/Arrays element and starts a
 * BackgroundWorker with it. On the worker thread, ParseXmlNode walks the tree and passes each
 * Property element to a parser chosen by its enclosing section; progress, cancellation and the
 * final message flow back through shared fields and the worker's events. The node's Paint override
 * draws the status indicators, the array name and the active preset line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Xml;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Views;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
	public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
	{
		#region UI Support
		/// <summary>
		/// Raised from ReadBmwConfiguration_ProgressChanged with the worker's percentage, after the
		/// progress window (if any) has been updated.
		/// </summary>
		public event ProgressChangedEventHandler ReadBeamConfigurationProgress; 
		/// <summary>
		/// Raised when a read ends: after the worker completes, when neither a file name nor a file
		/// image is given, or when loading throws.
		/// </summary>
		public event EventHandler ReadBeamConfigurationFinished;
		#endregion


		#region Read Configuration From File
		/// <summary>
		/// Applies one Beam property to the active configuration, selected by its name attribute.
		/// For most settings it also sends the value to the device at once. currentParserBeam is
		/// set by the Index property and chooses which beam the later properties target: 1 means
		/// beam 1, and any other value, including the -1 the caller starts with, writes the beam 2
		/// fields. Properties lacking name or value, and values that fail to parse, are skipped
		/// without error.
		/// </summary>
		private void ParseBeamProperty(XmlNode propNode, ref int currentParserBeam)
        {
			int itmp = 0;
			double dtmp = 0;
			bool btmp = false;
			int deviceIndex;
            XmlAttribute nameAttr = propNode.Attributes["name"];
			XmlAttribute valueAttr = propNode.Attributes["value"];
			XmlAttribute unitsAttr = propNode.Attributes["units"];
			XmlAttribute driverAttr = propNode.Attributes["driver"];

			if (nameAttr == null || valueAttr == null)
				return;

			// Unrecognised property names fall through the switch and change nothing.
			switch (nameAttr.Value)
			{
				case "Index":
					// The file's Index is zero-based: Index 0 selects beam 1, and Index 1 selects
					// beam 2 and raises BeamCount to 2.
					if (Int32.TryParse(valueAttr.Value, out itmp))
					{
						currentParserBeam = itmp + 1;
						ActiveConfiguration.BeamCount = currentParserBeam;
						ActiveConfiguration.SendBeam2MuteActive();
					}
					break;

				case "Algorithm":
					string algorithm = valueAttr.Value;

					// The three recognised algorithm names are swapped for their counterparts; any
					// other string is stored unchanged.
					switch (algorithm)
					{
						case SymmetricGainDelay:
							algorithm = BasicSteerSpread;
							break;
						case AsymmetricDelay:
							algorithm = FlatFloorOptimized;
							break;
						case AsymmetricSpiral:
							algorithm = RakedFloorOptimized;
							break;
						default:
							break;
							
					}					

					if (currentParserBeam == 1)
						ActiveConfiguration.Beam1Algorithm = algorithm;
					else
						ActiveConfiguration.Beam2Algorithm = algorithm;
					break;

				case "SteerAngle":
					if (currentParserBeam == 1)
						ActiveConfiguration.Beam1SteerAngle = GetDoubleValue(valueAttr.Value);
					else
						ActiveConfiguration.Beam2SteerAngle = GetDoubleValue(valueAttr.Value);
					break;

				case "SpreadAngle":
					if (currentParserBeam == 1)
						ActiveConfiguration.Beam1SpreadAngle = GetDoubleValue(valueAttr.Value);
					else
						ActiveConfiguration.Beam2SpreadAngle = GetDoubleValue(valueAttr.Value);
					break;

				case "GainShade":
					// Only "On", in any letter case, enables gain shading; every other value
					// disables it.
					if (currentParserBeam == 1)
						ActiveConfiguration.Beam1GainShade = valueAttr.Value.Equals("On", StringComparison.InvariantCultureIgnoreCase);
					else
						ActiveConfiguration.Beam2GainShade = valueAttr.Value.Equals("On", StringComparison.InvariantCultureIgnoreCase);
					break;

				case "DistanceTop":
					if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
					{
						if (currentParserBeam == 1)
							ActiveConfiguration.Beam1TopThrowDistance = dtmp;
						else
							ActiveConfiguration.Beam2TopThrowDistance = dtmp;
					}
					break;

				case "AngleTop":
					if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
					{
						if (currentParserBeam == 1)
							ActiveConfiguration.Beam1TopThrowPitch = dtmp;
						else
							ActiveConfiguration.Beam2TopThrowPitch = dtmp;
					}
					break;

				case "DistanceBottom":
					if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
					{
						if (currentParserBeam == 1)
							ActiveConfiguration.Beam1BottomThrowDistance = dtmp;
						else
							ActiveConfiguration.Beam2BottomThrowDistance = dtmp;
					}
					break;

				case "AngleBottom":
					if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
					{
						if (currentParserBeam == 1)			
							ActiveConfiguration.Beam1BottomThrowPitch = dtmp;
						else
							ActiveConfiguration.Beam2BottomThrowPitch = dtmp;
					}
					break;

				case "BeamGain":
					// The beam gain is read only when the units are exactly "dB". It is passed
					// through HalfStepRound before being stored and sent for its beam.
					if(unitsAttr != null && unitsAttr.Value == "dB")
					{
						if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
						{
							float gain = ((float)HalfStepRound(dtmp));
							if (currentParserBeam == 1)
							{
								ActiveConfiguration.Beam1MainGain = gain;
								ActiveConfiguration.SendMainGainValues(1);
							}
							else
							{
								ActiveConfiguration.Beam2MainGain = gain;
								ActiveConfiguration.SendMainGainValues(2);
							}
						}
					}
					break;

				case "BeamDelay":
					// Only values in "usec" units are accepted; the delay is stored as
					// microseconds before being sent for the beam.
					if (unitsAttr != null && unitsAttr.Value == "usec")
					{
						if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
						{
							GetSampleCount(dtmp, false);
							if (currentParserBeam == 1)
							{
								ActiveConfiguration.Beam1MainDelayMicroseconds = (float)dtmp;
								ActiveConfiguration.SendMainDelayValues(1);
							}
							else
							{
								ActiveConfiguration.Beam2MainDelayMicroseconds = (float)dtmp;
								ActiveConfiguration.SendMainDelayValues(2);
							}
						}
					}
					break;

				case "ArrayEQFrequency":						
					if (unitsAttr != null && unitsAttr.Value == "Hz")
					{
						if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
						{
							// Rounded to a whole hertz, for example 1234.6 becomes 1235.
							itmp = (int)Math.Round(dtmp, 0);
							if (currentParserBeam == 1)
							{
								ActiveConfiguration.Beam1ArrayEqFrequency = itmp;
								// Each value is sent to the device before the matching Default
								// field is set. Setting a frequency also clears bypass for that
								// beam, so reading an EQ frequency re-enables the EQ unless a
								// later ArrayEQBypass property turns it off again.
								ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.frequency);
								ActiveConfiguration.DefaultBeam1ArrayEqFrequency = itmp;
								ActiveConfiguration.Beam1ArrayEqBypass = false;
								ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.bypass);
								ActiveConfiguration.DefaultBeam1ArrayEqBypass = false;
								if (vm != null)
								{
									vm.NotifyPropertyChanged("ArrayEqFrequencyBeam1");
									vm.NotifyPropertyChanged("ArrayEqBypassBeam1");
								}
							}
							else
							{
								ActiveConfiguration.Beam2ArrayEqFrequency = itmp;
								ActiveConfiguration.SendIndividualArrayEqValue(2, ArrayEqK.frequency);
								ActiveConfiguration.DefaultBeam2ArrayEqFrequency = itmp;
								ActiveConfiguration.Beam2ArrayEqBypass = false;
								ActiveConfiguration.SendIndividualArrayEqValue(2, ArrayEqK.bypass);
								ActiveConfiguration.DefaultBeam2ArrayEqBypass = false;
								if (vm != null)
								{
									vm.NotifyPropertyChanged("ArrayEqFrequencyBeam2");
									vm.NotifyPropertyChanged("ArrayEqBypassBeam2");
								}
							}
						}						
					}
					break;

				case "ArrayEQTilt":
					if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
					{
						// The tilt is stored as the EQ Q value, rounded to one decimal (2.34
						// becomes 2.3), with no units check.
						float tilt = (float)Math.Round(dtmp, 1);
						if (currentParserBeam == 1)
						{
							ActiveConfiguration.Beam1ArrayEqQ = tilt;
							ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.Q);
							ActiveConfiguration.DefaultBeam1ArrayEqQ = tilt;
							if (vm != null)
								vm.NotifyPropertyChanged("ArrayEqQBeam1");
						}
						else
						{
							ActiveConfiguration.Beam2ArrayEqQ = tilt;
							ActiveConfiguration.SendIndividualArrayEqValue(2, ArrayEqK.Q);
							ActiveConfiguration.DefaultBeam2ArrayEqQ = tilt;
							if (vm != null)
								vm.NotifyPropertyChanged("ArrayEqQBeam2");
						}
					}
					break;

				case "ArrayEQGain":
					if (unitsAttr != null && unitsAttr.Value == "dB")
					{
						if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
						{
							// The sign is inverted and the value rounded to one decimal, so a file
							// value of 4.56 dB is stored as -4.6.
							float gain = -(float)Math.Round(dtmp, 1);
							if (currentParserBeam == 1)
							{
								ActiveConfiguration.Beam1ArrayEqGain = gain;
								ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.gain);
								ActiveConfiguration.DefaultBeam1ArrayEqGain = gain;
								if (vm != null)
									vm.NotifyPropertyChanged("ArrayEqGainBeam1");
							}
							else
							{
								ActiveConfiguration.Beam2ArrayEqGain = gain;
								ActiveConfiguration.SendIndividualArrayEqValue(2, ArrayEqK.gain);
								ActiveConfiguration.DefaultBeam2ArrayEqGain = gain;
								if (vm != null)
									vm.NotifyPropertyChanged("ArrayEqGainBeam2");
							}
						}
					}
					break;

				case "ArrayEQBypass":
					// Any value other than "true" (compared ordinally, ignoring case) turns bypass
					// off.
					btmp = valueAttr.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
					if (currentParserBeam == 1)
					{
						ActiveConfiguration.Beam1ArrayEqBypass = btmp;
						ActiveConfiguration.SendIndividualArrayEqValue(1, ArrayEqK.bypass);
						ActiveConfiguration.DefaultBeam1ArrayEqBypass = btmp;
						if (vm != null)
							vm.NotifyPropertyChanged("ArrayEqBypassBeam1");
					}
					else
					{
						ActiveConfiguration.Beam2ArrayEqBypass = btmp;
						ActiveConfiguration.SendIndividualArrayEqValue(2, ArrayEqK.bypass);
						ActiveConfiguration.DefaultBeam2ArrayEqBypass = btmp;
						if (vm != null)
							vm.NotifyPropertyChanged("ArrayEqBypassBeam2");
					}
					break;

				case "Delay":
					// A per-channel delay needs "usec" units and a numeric driver attribute; it is
					// converted to steps by GetSampleCount before being stored and sent.
					if(unitsAttr != null && unitsAttr.Value == "usec" && driverAttr != null)
					{
						if(Int32.TryParse(driverAttr.Value, out deviceIndex))
						{
							if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
							{
								deviceIndex++; // beam configuration file uses zero-indexed channel designations
								deviceIndex = AdjustChannelForInverse(deviceIndex, true);
								float sampleCount = (float)GetSampleCount(dtmp, true);

								ActiveConfiguration.SetChannelDelay(currentParserBeam, deviceIndex, sampleCount);
								Send_SetChannelDelay(currentParserBeam, deviceIndex, sampleCount);
								debugWriteLine(String.Format("Beam {0} channel delay {1} = {2} (steps) : {3} (us)",
																	currentParserBeam, deviceIndex, sampleCount, dtmp),
								 					DebugMessageType.Nonmessage);
							}
						}
					}
					break;

				case "Gain":
					// Any units value is accepted; only "dB" triggers conversion, and any other
					// unit is taken as a linear gain already.
					if (unitsAttr != null && driverAttr != null)
					{
						if (Int32.TryParse(driverAttr.Value, out deviceIndex))
						{
							if (Double.TryParse(valueAttr.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dtmp))
							{
								deviceIndex++; // beam configuration file uses zero-indexed channel designations
								deviceIndex = AdjustChannelForInverse(deviceIndex, true);
								double linearGain = dtmp;
								if (unitsAttr.Value == "dB")
								{
									// Converts decibels to a linear amplitude factor: -6 dB gives
									// 10^(-0.3), about 0.501, and 0 dB gives 1.0.
									linearGain = Math.Pow(10, dtmp / 20.0);
								}
								// Rounded to three decimals before it is stored in the
								// configuration and sent for the channel.
								float gain = (float)Math.Round(linearGain, 3);

								ActiveConfiguration.SetChannelGain(currentParserBeam, deviceIndex, gain);
								Send_SetChannelGain(currentParserBeam, deviceIndex, gain);
								debugWriteLine(String.Format("Beam {0} channel gain {1} = {2} (linear) : {3} (dB)",
																	currentParserBeam, deviceIndex, gain, dtmp),
												DebugMessageType.Nonmessage);
							}
						}
					}
					break;
			}
        }		

		/// <summary>
		/// Only the Description property is used; it becomes the active configuration's name.
		/// </summary>
		private void ParsePresetProperty(XmlNode propNode)
        {
			XmlAttribute nameAttr = propNode.Attributes["name"];
			XmlAttribute valueAttr = propNode.Attributes["value"];

			if (nameAttr != null && valueAttr != null)
			{
				if (nameAttr.Value == "Description")
				{
					ActiveConfiguration.Name = valueAttr.Value;
				}
			}
		}

		/// <summary>
		/// Handles Design properties and returns an error message, or an empty string when none. A
		/// non-empty result makes ParseXmlNode stop the walk.
		/// </summary>
		private string ParseDesignProperty(XmlNode propNode)
        {
			int itmp;
			string message = "";
			if (propNode.Name == "Property")
			{
				XmlAttribute nameAttr = propNode.Attributes["name"];
				XmlAttribute valueAttr = propNode.Attributes["value"];
				if (nameAttr != null && valueAttr != null)
				{
					switch (nameAttr.Value)
					{
						case "Comments":
							// The comment text is reduced to printable ASCII and cut to 50
							// characters before being stored.
							this.ActiveConfiguration.Comments = ConvertToAscii(valueAttr.Value, 50);
							if (vm != null)
								vm.NotifyPropertyChanged("Comments");
							break;

						case "ModuleCount":
							if (Int32.TryParse(valueAttr.Value, out itmp))
							{
								// A node whose ModuleCount is still 0 adopts the file's count. A
								// different non-zero count produces the mismatch message and
								// leaves the configuration's count unchanged. An equal count is
								// simply copied into the configuration.
								if(ModuleCount == 0)
								{
									ModuleCount = itmp;
									ActiveConfiguration.ModuleCount = itmp;
								}
								else if (ModuleCount != itmp)
								{
									message = string.Format(ModuleMismatchString, itmp, ModuleCount);
								}
								else
								{
									ActiveConfiguration.ModuleCount = itmp;
								}
							}
							break;
					}
					
				}
			}
			return message;   // return any error message
		}

		/// <summary>
		/// Any property whose name starts with "Pitch" sets ArrayPitch to the raw value string, so
		/// the last such property read is the one kept.
		/// </summary>
		private void ParsePhysicalProperty(XmlNode propNode)
		{
			XmlAttribute nameAttr = propNode.Attributes["name"];
			XmlAttribute valueAttr = propNode.Attributes["value"];

			if (nameAttr != null && valueAttr != null)
			{
				if (nameAttr.Value.StartsWith("Pitch"))
				{
					ActiveConfiguration.ArrayPitch = valueAttr.Value;
				}
			}
		}

		/// <summary>
		/// Replaces every character above 127 or any control character with '_' and keeps at most
		/// maxLen characters. For example, "Café\tA" becomes "Caf__A". The builder always has
		/// text.Length characters, so the Substring bounds stay in range, and empty text gives an
		/// empty string.
		/// </summary>
		private string ConvertToAscii(string text, int maxLen)
		{

			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				sb.Append((c <= 127 && !char.IsControl(c)) ? c : '_');
			}
			return sb.ToString().Substring(0, Math.Min(text.Length, maxLen));
		}

		/// <summary>
		/// Walks the XML tree depth-first without recursion and returns true only if the whole tree
		/// was visited. nodeStack holds the ancestors of the current node, and nodeIndexStack
		/// holds, for each of them, the index of the next child to visit. An element name sets a
		/// section flag when it is entered and clears it when it is left, and each Property is sent
		/// to the parser for the active section. The walk stops early on cancellation or when a
		/// Design property returns an error message. Every pass sleeps 10 ms, so each node visited
		/// costs at least that long.
		/// </summary>
		private bool ParseXmlNode(System.Xml.XmlNode node, out string errorMessage)
		{
			Stack<XmlNode> nodeStack = new Stack<XmlNode>();
			Stack<int> nodeIndexStack = new Stack<int>();
			int index = 0;
			bool doneParsing = false;
			bool parsingDevice = false;
			bool parsingInterface = false;
			bool parsingDesign = false;
			bool parsingPreset = false;
			bool parsingBeam = false;
			bool parsingPhysical = false;
			int currentParserBeam = -1;
			bool cancelRead = false;
			// Each finished Beam section adds this many percent to the reported progress.
			int deviceCount = 30;
			int progressPercent = 0;
			errorMessage = "";

			// The device stays muted for the whole walk, and MasterMuteOff runs after the loop
			// however it ended.
			MasterMuteOn(false);
			while (!doneParsing && !cancelRead && errorMessage.Length == 0)
			{
				// Index 0 means the node has just been entered and none of its children has been
				// visited yet. That is the only time its name is examined, so each element is
				// handled once.
				if (index == 0)
				{
					switch (node.Name)
					{
						case "Property":
							// The checks run in a fixed order, so if several section flags are set
							// at once, a Beam section takes precedence over Preset, Design and
							// Physical.
							if (parsingBeam)
								ParseBeamProperty(node, ref currentParserBeam);
							else if (parsingPreset)
								ParsePresetProperty(node);
							else if (parsingDesign)
								errorMessage = ParseDesignProperty(node);
							else if (parsingPhysical)
								ParsePhysicalProperty(node);
							else if (parsingDevice || parsingInterface)
							{
								// ignored, for now
							}
							break;

						case "Device":
							parsingDevice = true;
							break;

						case "Design":
							parsingDesign = true;
							break;

						case "Preset":
							parsingPreset = true;
							break;

						case "Beam":
							parsingBeam = true;
							break;

						case "Physical":
							parsingPhysical = true;
							break;
							
						case "Interface":
							parsingInterface = true;
							break;
							
						default:
							break;
					}
				}

				// Climbs out of every node whose children are all visited. The flag for the
				// element being left is cleared before its parent is popped, and the loop can rise
				// several levels in one pass. An empty stack means the root is finished.
				while (index >= (node.ChildNodes.Count) && !doneParsing && errorMessage.Length == 0)
				{
					if (nodeStack.Count == 0)
					{
						doneParsing = true;
						Console.WriteLine("Finished xml parse");
					}
					else
					{
						if (node.Name == "Beam")
						{
							// Leaving a Beam resets the target beam to -1, so a later Beam must
							// supply its own Index before its settings reach beam 1.
							currentParserBeam = -1;
							parsingBeam = false;
							if (readBmwConfigurationXmlWorker != null)
							{
								progressPercent += deviceCount;
								readBmwConfigurationXmlWorker.ReportProgress(progressPercent);

								// This is just to allow UI time to update the progress
								System.Threading.Thread.Sleep(AudioLevelTimerIntervalNormal);
							}
						}
						else if (node.Name == "Preset")
							parsingPreset = false;
						else if (node.Name == "Design")
						{
							parsingDesign = false;
							if (readBmwConfigurationXmlWorker != null)
							{
								readBmwConfigurationXmlWorker.ReportProgress(95);	// 30*3 + 5;

								// This is just to allow UI time to update the progress
								System.Threading.Thread.Sleep(AudioLevelTimerIntervalNormal);
							}
						}
						else if (node.Name == "Device")
							parsingDevice = false;
						else if (node.Name == "Interface")
							parsingInterface = false;
						else if (node.Name == "Physical")
							parsingPhysical = false;

						node = nodeStack.Pop();
						index = nodeIndexStack.Pop();
					}
				}

				// Descends into the next child. The parent is pushed with index+1, so when the
				// walk returns to the parent it resumes at that child's next sibling.
				if (!doneParsing && index<node.ChildNodes.Count && errorMessage.Length == 0)
				{
					nodeStack.Push(node);
					node = node.ChildNodes[index];
					nodeIndexStack.Push(index=index + 1);
					index = 0;
				}

				if (readBmwConfigurationXmlWorker != null && readBmwConfigurationXmlWorker.CancellationPending)
					cancelRead = true;

				Thread.Sleep(10);
			}
			MasterMuteOff();
			// The preset number is reset to 0 however the walk ended, so Paint shows the
			// configuration as not stored.
			ActivePreset = 0;
			if(doneParsing && !cancelRead && errorMessage.Length == 0)
			{
				this.ActiveConfiguration.Conflict = BmwConfiguration.PresetConflict.NoConflict;
			}
			return doneParsing;
		}


		/// <summary>
		/// Copies the current culture but takes its number and date formats from en-US, so that
		/// number formatting on this thread follows en-US conventions whatever the machine's
		/// settings.
		/// </summary>
		public static void SetupThreadCulture()
		{
			CultureInfo ci = new CultureInfo("en-US", false);

			// have to set both the current culture and current UI culture
			CultureInfo ciclone = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
			ciclone.NumberFormat = ci.NumberFormat;
			ciclone.DateTimeFormat = ci.DateTimeFormat;
			Thread.CurrentThread.CurrentCulture = ciclone;
		}

		/// <summary>
		/// Runs on the worker thread. The worker is stored in a field so that ParseXmlNode can
		/// report progress and poll for cancellation. The parse result becomes e.Result, and any
		/// termination message is left in a field for ReadBmwConfiguration_RunWorkerCompleted to
		/// show.
		/// </summary>
		private void ReadBmwConfiguration_DoWork(object sender, DoWorkEventArgs e)
		{
			SetupThreadCulture();
			this.readBmwConfigurationXmlWorker = sender as BackgroundWorker;
			System.Xml.XmlNode xmlNode = (System.Xml.XmlNode)e.Argument;
			e.Result = this.ParseXmlNode(xmlNode, out readBmwConfigurationTerminationMessage);

			if (this.readBmwConfigurationXmlWorker.CancellationPending)
			{
				// Setting Cancel makes the completion handler see Cancelled; its Cancelled branch
				// is checked first because reading Result from a cancelled run throws.
				e.Cancel = true;
				return;
			}

		}

		private void ReadBmwConfiguration_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// CanClose is set before DoClose because the window was created with closing disabled
			// while the read is in progress.
			if(this.readBmwConfigurationprogressWindow != null)
			{
				readBmwConfigurationprogressWindow.CanClose = true;
				readBmwConfigurationprogressWindow.DoClose();
				readBmwConfigurationprogressWindow = null;
				IDEForm.Instance.Activate();
			}

			if (e.Cancelled)
			{
				string message = "Beam configuration file read canceled";
				this.debugWriteLine(message, DebugMessageType.Nonmessage);
			}
			else if (e.Error != null)
			{
				string message = string.Format("Beam configuration file read error occurred: {0}", e.Error.Message);
				this.debugWriteLine(message, DebugMessageType.Nonmessage);
			}
			else
			{
				// Result holds the bool returned by ParseXmlNode, which is false when the walk
				// stopped on an error message.
				string message = string.Format("Beam configuration file read {0}.", (bool)e.Result ? "successful" : "failed");
				this.debugWriteLine(message, DebugMessageType.Nonmessage);
				
				// A non-empty termination message, such as a module count mismatch, is shown to
				// the user in addition to the log line.
				if(readBmwConfigurationTerminationMessage != null && readBmwConfigurationTerminationMessage.Length > 0)
				{
					System.Windows.Forms.MessageBox.Show(readBmwConfigurationTerminationMessage, "Beam Configuration Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			if (ReadBeamConfigurationFinished != null)
				ReadBeamConfigurationFinished(this, new EventArgs());
		}

		private void ReadBmwConfiguration_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if(readBmwConfigurationprogressWindow != null)
			{
				readBmwConfigurationprogressWindow.SetValue(e.ProgressPercentage);
			}

			if (ReadBeamConfigurationProgress != null)
				ReadBeamConfigurationProgress(this, e);
		}


		/// <summary>
		/// Loads the document from fileName if given, otherwise from fileImage. The actual parse
		/// runs asynchronously, so a true return means only that the document loaded without an
		/// exception. If the MSA12X root or its Arrays child is missing, the method still returns
		/// true but starts no worker. XmlResolver is set to null so the load does not fetch
		/// external resources.
		/// </summary>
		public bool ReadBeamConfigurationXmlFile(string fileName, string fileImage)
		{
			bool parseComplete = false;

			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			try
			{
				if (!String.IsNullOrEmpty(fileName))
					document.Load(fileName);
				else if (!String.IsNullOrEmpty(fileImage))
				{
					StringReader stringReader = new StringReader(fileImage);
					document.Load(stringReader);
				}
				else
				{
					if (ReadBeamConfigurationFinished != null)
						ReadBeamConfigurationFinished(this, new EventArgs());
					return false;
				}

				System.Xml.XmlNode msa12xNode = document["MSA12X"];
				if (msa12xNode != null)
				{
					System.Xml.XmlNode arraysNode = msa12xNode["Arrays"];
					if (arraysNode != null)
					{
						readBmwConfigurationXmlWorker = new System.ComponentModel.BackgroundWorker();
						readBmwConfigurationXmlWorker.DoWork += new DoWorkEventHandler(ReadBmwConfiguration_DoWork);
						readBmwConfigurationXmlWorker.WorkerReportsProgress = true;
						readBmwConfigurationXmlWorker.ProgressChanged += new ProgressChangedEventHandler(ReadBmwConfiguration_ProgressChanged);
						readBmwConfigurationXmlWorker.WorkerSupportsCancellation = true;
						readBmwConfigurationXmlWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ReadBmwConfiguration_RunWorkerCompleted);

						// The progress window is shown only for reads from a named file; reads
						// from a string image run without it.
						if (!String.IsNullOrEmpty(fileName))
						{
							String title = "Reading Beam Configuration file " + Path.GetFileName(fileName);
							readBmwConfigurationprogressWindow = new ProgressBarWindow();
							readBmwConfigurationprogressWindow.CanClose = false;
							readBmwConfigurationprogressWindow.SetTitle(title);
							readBmwConfigurationprogressWindow.SetWidth(500);
							readBmwConfigurationprogressWindow.ShowDialog(IDEForm.Instance, true);
						}
						// Only the Arrays element is handed to the worker, so the walk starts
						// there and ignores the rest of the document.
						readBmwConfigurationXmlWorker.RunWorkerAsync(arraysNode);
					}
				}

				parseComplete = true;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Exception caught while loading beam config xml file:\n" + ex.ToString());

				if (ReadBeamConfigurationFinished != null)
					ReadBeamConfigurationFinished(this, new EventArgs());
			}
			return parseComplete;
		}

		/// <summary>
		/// Reads the module count and array name from the first Array's Design properties without
		/// touching any node state. It succeeds only when both properties are present. A
		/// non-numeric count or a missing value attribute throws; the exception is caught and false
		/// is returned. In that case moduleCount may already be set while arrayName stays empty.
		/// </summary>
		public static bool GetModuleCountAndArrayNameFromBeamXml(string xmlString, out int moduleCount, out string arrayName)
		{
			bool success = false;
			moduleCount = 0;
			arrayName = "";

			try
			{
				if (!String.IsNullOrEmpty(xmlString))
				{
					StringReader stringReader = new StringReader(xmlString);
					XmlDocument document = new XmlDocument();
					document.XmlResolver = null;
					document.Load(stringReader);

					System.Xml.XmlNode moduleCountNode = document.SelectSingleNode("MSA12X/Arrays/Array/Design/Properties/Property[@name='ModuleCount']");
					if (moduleCountNode != null)
					{
						moduleCount = int.Parse(moduleCountNode.Attributes["value"].Value);

						System.Xml.XmlNode arrayNameNode = document.SelectSingleNode("MSA12X/Arrays/Array/Design/Properties/Property[@name='Name']");
						if (arrayNameNode != null)
						{
							arrayName = arrayNameNode.Attributes["value"].Value;
							success = true;
						}
					}
				}
			}
			catch { }

			return success;
		}

		/// <summary>
		/// Sends the stored channel delays for beams 1 and 2, and then the channel gains for both
		/// beams.
		/// </summary>
		public void SendBeamConfiguration()
		{
			ActiveConfiguration.SendChannelDelayValues(1);
			ActiveConfiguration.SendChannelDelayValues(2);
			ActiveConfiguration.SendChannelGainValues(1);
			ActiveConfiguration.SendChannelGainValues(2);
			
		}
		#endregion

		/// <summary>
		/// Public entry point for other classes to request that the node's views be repainted.
		/// </summary>
		public void RequireInvalidateViews()
		{
			this.InvalidateViews();
		}

		/// <summary>
		/// Draws five status lights in a column starting 52 units below the body top and spaced 20
		/// apart. Each light is a white 7x7 ring with a 5x5 ring inside it, inset by 1 unit and
		/// drawn in the status colour. Its label sits 44 units from the left edge, raised by 5 so
		/// the text lines up with the light.
		/// </summary>
		public override void Paint(System.Drawing.Graphics g, GoView view)
		{
			base.Paint(g, view);

			Pen pen = new System.Drawing.Pen(System.Drawing.Color.White, 8.0f);
			SizeF indicatorSize = new SizeF(7.0F, 7.0F);
			float left = this.Body.Left;
			float top = this.Body.Top + 52.0F;
			
			float leftInd = left + 24;
			float vertInc = 20;
			System.Drawing.PointF ll = new PointF(leftInd, top);
			System.Drawing.PointF cl = new PointF(leftInd, top + vertInc);
			System.Drawing.PointF ql = new PointF(leftInd, top + 2 * vertInc);
			System.Drawing.PointF sl = new PointF(leftInd, top + 3 * vertInc);
			System.Drawing.PointF stby = new PointF(leftInd, top + 4 * vertInc);
			g.DrawEllipse(pen, new RectangleF(ll, indicatorSize));
			g.DrawEllipse(pen, new RectangleF(cl, indicatorSize));
			g.DrawEllipse(pen, new RectangleF(ql, indicatorSize));
			g.DrawEllipse(pen, new RectangleF(sl, indicatorSize));
			g.DrawEllipse(pen, new RectangleF(stby, indicatorSize));

			indicatorSize = new SizeF(indicatorSize.Width - 2, indicatorSize.Height - 2);
			pen = new System.Drawing.Pen(HealthColor, 6.0f);
			ll = new PointF(ll.X + 1, ll.Y + 1);
			g.DrawEllipse(pen, new RectangleF(ll, indicatorSize));
			pen = new System.Drawing.Pen(ClipColor, 6.0f);
			cl = new PointF(cl.X + 1, cl.Y + 1);
			g.DrawEllipse(pen, new RectangleF(cl, indicatorSize));
			pen = new System.Drawing.Pen(LimitColor, 6.0f);
			ql = new PointF(ql.X + 1, ql.Y + 1);
			g.DrawEllipse(pen, new RectangleF(ql, indicatorSize));
			pen = new System.Drawing.Pen(SignalColor, 6.0f);
			sl = new PointF(sl.X + 1, sl.Y + 1);
			g.DrawEllipse(pen, new RectangleF(sl, indicatorSize));
			pen = new System.Drawing.Pen(StandbyColor, 6.0f);
			stby = new PointF(stby.X + 1, stby.Y + 1);
			g.DrawEllipse(pen, new RectangleF(stby, indicatorSize));

			System.Drawing.Font smfont = new System.Drawing.Font("Ariel", 10);
			System.Drawing.Brush bbrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			ll = new PointF(left + 44, ll.Y - 5);
			g.DrawString("Health", smfont, bbrush, ll);
			cl = new PointF(left + 44, cl.Y - 5);
			g.DrawString("Clip", smfont, bbrush, cl);
			ql = new PointF(left + 44, ql.Y - 5);
			g.DrawString("Limit", smfont, bbrush, ql);
			sl = new PointF(left + 44, sl.Y - 5);
			g.DrawString("Signal", smfont, bbrush, sl);
			stby = new PointF(left + 44, stby.Y - 5);
			g.DrawString("Standby", smfont, bbrush, stby);

			// The array name rectangle begins 12 units below the Standby label. The name is
			// centred on one line and cut with an ellipsis if it is too wide.
			top = stby.Y + 32 - 20;
			leftInd = left + 5;
			RectangleF r = new RectangleF(leftInd, top, this.Body.Width - 10, this.Body.Height - 32);
			StringFormat fmt = new StringFormat();
			fmt.Alignment = StringAlignment.Center;
			fmt.LineAlignment = StringAlignment.Near;
			fmt.FormatFlags = StringFormatFlags.NoWrap;
			fmt.Trimming = StringTrimming.EllipsisCharacter;
			g.DrawString(this.ArrayName, smfont, bbrush, r, fmt);

			// The preset line reads "number: name" only when a preset is active and it has a name.
			// For example, preset 3 with an empty name shows "3: (Not stored)", and preset 0 shows
			// "*: (Not stored)".
			string presetNumberString = (ActivePreset > 0) ? ActivePreset.ToString() : "*";
			string presetNameString = ActiveConfiguration.Name;
			string presetNameToShow = (!String.IsNullOrEmpty(presetNameString) && ActivePreset > 0) ? presetNameString : "(Not stored)";
			string presetText = presetNumberString + ": " + presetNameToShow;
			r.Offset(0, 20);
			g.DrawString(presetText, smfont, bbrush, r, fmt);
		}
	}
}
