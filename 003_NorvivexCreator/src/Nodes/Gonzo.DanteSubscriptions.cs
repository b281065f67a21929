using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
	public partial class Gonzo : NetworkNode
	{
		/// <summary>
		/// True only when the digital card property holds the PM Dante module value; other card
		/// types, including no card, give false.
		/// </summary>
		public override bool HasDanteDigitalCard()
		{
			var ct = (DigitalCardType)GetProperty(PROP_DIGITAL_CARD).GetValue();

			return ct == DigitalCardType.PM_Dante_Module;
		}

		/// <summary>
		/// Adds or removes the two bottom network ports to match HasNetworkCard. Location is
		/// captured first and reassigned last, so the node keeps its position across the port
		/// changes and UpdateBottomStatus.
		/// </summary>
		public override void UpdateNetworkPorts()
		{
            PointF location = Location;
			if (HasNetworkCard())
			{
				// With both ports already present, the call returns here, so repeated calls never
				// add duplicates.
				if (BottomPorts.Count == 2)
					return;

				var port1 = new NodePort(PortAlign.BOTTOM, PortKind.DIGITAL_NETWORK)
                {
                    IsValidFrom = true,
                    IsValidTo = true
                };
                var port2 = new NodePort(PortAlign.BOTTOM, PortKind.DIGITAL_NETWORK)
                {
                    IsValidFrom = true,
                    IsValidTo = true
                };

                // Each port is added as a child of the node and also recorded in BottomPorts. The
                // removal branch relies on that list to find them again.
                Add(port1);
				Add(port2);

                BottomPorts.Add(port1);
                BottomPorts.Add(port2);

                // Renumbers the bottom ports starting at 0, in list order.
                NodePort.ReindexPorts(BottomPorts, 0, false);

				// Spreads the ports across the bottom edge at one third and two thirds of the
				// width. For example, Left 0 and Width 90 put them at x 30 and x 60.
				port1.Location = new System.Drawing.PointF(Left + Width * 1/3, Bottom);
				port2.Location = new System.Drawing.PointF(Left + Width * 2/3, Bottom);
			}
			else
			{
				// Every port in BottomPorts is detached from the node before the list is cleared,
				// so none stays drawn.
				foreach (var nodePort in BottomPorts)
					Remove(nodePort);

				BottomPorts.Clear();
			}
			UpdateBottomStatus();
            Location = location;
        }

		/// <summary>
		/// channelIndex is 1-based: channel 1 reads the mute of gonzoOutput[0].
		/// </summary>
		public bool ChannelIsMuted(int channelIndex)
		{
            return (bool)gonzoOutput[channelIndex - 1]["mute"];
		}

		/// <summary>
		/// A missing property counts as no card. Otherwise any non-zero card type value counts as
		/// present, which OnOnlineStateChange uses to lock the digital sensitivity and range
		/// properties.
		/// </summary>
		private bool CardIsPresent()
		{
			var prop = GetProperty(PROP_DIGITAL_CARD);
			if (prop == null) return false;

			return ((int)((DigitalCardType)prop.GetValue())) != 0;
		}

		public override ExpansionCard GetDanteCard()
		{
            if (IsSummitD || IsPowerShareX)
            {
                string danteCardMacAddress = null;
                // PowerShareX nodes look up the card MAC in the PSX network status table. Other
                // nodes take it from DigitalCardInfo.
                if (IsPowerShareX && MacAddress != null)
                {
                    try
                    {
                        // The table is keyed by colon-separated lower-case MAC, so a value such as
                        // "AA-BB-..." becomes "aa:bb:...". The fifth entry of the status array
                        // holds the Dante card MAC.
                        var psxMac = MacAddress.Replace("-", ":").ToLower();
                        if (IDEForm.Instance.PsxNetworkStatuses != null &&
                            IDEForm.Instance.PsxNetworkStatuses.ContainsKey(psxMac))
                        {
                            var info = IDEForm.Instance.PsxNetworkStatuses[psxMac];
                            if (info != null && info.Count() >= 5)
                            {
                                danteCardMacAddress = info[4];
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
					}
                }
                else if (this.DigitalCardInfo != null)
                {
                    danteCardMacAddress = DigitalCardInfo.MacAddress;
                }

                if (!string.IsNullOrWhiteSpace(danteCardMacAddress))
                {
                    // A missing network model is treated as an empty device list, so the search
                    // simply finds nothing.
                    var danteDevices = DanteNetworkController.Instance.Model == null ? null : DanteNetworkController.Instance.Model.GetNetworkDeviceList();
                    if (danteDevices == null)
                    {
                        danteDevices = new List<ExpansionCard>();
                    }

                    // The match is case-insensitive against either of the device's two MAC
                    // addresses. The first match wins.
                    var deviceWithMac = danteDevices.FirstOrDefault(c => c.DanteInfo != null &&
                                                                          (string.Equals(c.DanteInfo.MacAddress, danteCardMacAddress,
                                                                              StringComparison.OrdinalIgnoreCase) ||
                                                                           string.Equals(c.DanteInfo.MacAddress2, danteCardMacAddress,
                                                                              StringComparison.OrdinalIgnoreCase)));
                    if (deviceWithMac != null) return deviceWithMac;
                }
            }

            if (dummyExpansionCard == null && this.HasDanteDigitalCard())
			{
				dummyExpansionCard = ExpansionCardFactory.Instance.CreateExpansionCard(NetworkNode.IOCardType.DANTE8_0, false);
				dummyExpansionCard.OwnerDsp = this;
				// The card gets a single composite stream at left slot 0, which wraps a Dante
				// digital stream with default pins.
				var compositeStream = new CompositeAudioStream(1);
				compositeStream.ownerCard = dummyExpansionCard;
				compositeStream.OwnerDSP = this;
				dummyExpansionCard.AddStream(Shared.PortAlign.LEFT,compositeStream, 0);
				var ds = ExpansionCardFactory.Instance.CreateNode(PortAlign.LEFT, NetworkNode.IOCardType.DANTE8_0, this) as DigitalStream;
				ds.SetDefaultCardPins();
				compositeStream.WrapStream(ds);

				int nChannels = NumChannels;
                // Input channels are attached only when gonzoInput holds at least NumChannels
                // entries. Otherwise the stream keeps no channels.
                if (gonzoInput != null && gonzoInput.Length >= nChannels)
                {
                    for (int ch = 0; ch < nChannels; ++ch)
                    {
                        compositeStream.AddChannel(gonzoInput[ch], ch);
                    }
                }
                compositeStream ?.PopulatePinIndices(false);
			}

			return dummyExpansionCard;
		}

		/// <summary>
		/// A subscription counts when its property value is neither blank nor "0;". "0;" is the
		/// value PatchDanteMetaPropertiesOnFileOpen writes for an unset subscription.
		/// </summary>
		public override bool HasDanteSubscriptions()
		{
			return Properties.Where(x => x.Name.StartsWith(ListenerStream.PROP_SUBSCRIPTION))
                .Any(x => !string.IsNullOrWhiteSpace(x.GetValueString()) && "0;" != x.GetValueString());
		}

		/// <summary>
		/// Converts the 0-based array index to the 1-based transmit index, so index 0 becomes 1.
		/// </summary>
		protected override int GetDanteTransmitIndex(int arrayIndex)
		{
			return arrayIndex + 1;
		}

		/// <summary>
		/// isReady is always reported as true. The result is true only when every card subscription
		/// matches its property. TestSubscriptionsSetUp also clears awaitingSubscriptionsSetUp as a
		/// side effect.
		/// </summary>
		public override bool CompareDanteSubsEsps(out bool isReady)
		{
            isReady = true;
            return SubscriptionSetUpResult.OK == TestSubscriptionsSetUp();
        }

        /// <summary>
        /// Copies the live card's subscription names into the node's numbered subscription
        /// properties, replacing '@' with ';' to give the property form.
        /// </summary>
        protected override void DoSubscribeNodeToNode(DanteNetworkManager manager)
		{
			DanteDevice info;
			if(!TryGetDanteCard(out info))
			{
				return;
			}

			var subs = info.SubscriptionName;
			// Only the first min(subscription count, NumChannels) entries are copied. For example,
			// 8 names on a 4-channel node fill properties 1 to 4.
			for (int i = 0; i < Math.Min(subs.Length, NumChannels); i++)
			{
                SetPropertyValue($"{ListenerStream.PROP_SUBSCRIPTION}{i + 1}", subs[i].Replace('@', ';'));
			}
		}

		/// <summary>
		/// Compares each card subscription with the node property of the same 1-based number. It
		/// returns QueryUser at the first difference and OK when they all agree or no card is
		/// found.
		/// </summary>
		public override SubscriptionSetUpResult TestSubscriptionsSetUp()
		{
			try
			{
				DanteDevice card;
				if (!TryGetDanteCard(out card))
				{
					return SubscriptionSetUpResult.OK;
				}

				var subs = card.SubscriptionName;
				for (var i = 0; i < Math.Min(subs.Length, NumChannels); i++)
				{
					var power = DanteSubscriptionData.Parse(subs[i]);
					var prop = GetProperty($"{ListenerStream.PROP_SUBSCRIPTION}{i + 1}");
					var gonzo = prop == null ? null : DanteSubscriptionData.ParseFromProperty(prop.Value.ToString());
					// A channel where both sides parse to null is skipped. When only one side is
					// null it counts as a mismatch.
					if (power != null || gonzo != null)
					{
						if (power == null || gonzo == null || !power.Equals(gonzo))
						{
							return SubscriptionSetUpResult.QueryUser;
						}
					}
				}
				return SubscriptionSetUpResult.OK;
			}
			finally
			{
				// Runs on every exit path, including exceptions, so StreamSubscriptionUpdated
				// resumes storing updates after any check.
				awaitingSubscriptionsSetUp = false;
			}
		}


		/// <summary>
		/// listenerStreamIndex is 1-based and is appended to the subscription property name.
		/// Updates arriving while a subscription check is pending are dropped.
		/// </summary>
		public override void StreamSubscriptionUpdated(int listenerStreamIndex, string subscrVal, bool sendMessage)
		{
			if (awaitingSubscriptionsSetUp)
			{
				return;
			}

			var gonzoSubscrProp = GetProperty($"{ListenerStream.PROP_SUBSCRIPTION}{listenerStreamIndex}");
			if (gonzoSubscrProp == null)
			{
				ApplicationLog.Debug("In Gonzo.SubscriptionUpdated() index: " + listenerStreamIndex +
				                     " is out of expected range");
				return;
			}

			// Stores the raw value without the '@' to ';' conversion done in
			// DoSubscribeNodeToNode.
			gonzoSubscrProp.SetValue(subscrVal);
		}

		/// <summary>
		/// The body is empty, so calls through the base type have no effect on this node.
		/// </summary>
		public override void UpdateUsedDanteChannels()
		{

		}

		/// <summary>
		/// Applies only when CompareVersionTo reports below 4.4006 and above 3.0000, and only to
		/// type numbers 1 and 3. Each input's power-on subscription is copied into node-level
		/// properties.
		/// </summary>
		public void PatchDanteMetaPropertiesOnFileOpen()
		{
			if (IDEForm.Instance.CompareVersionTo(4.4006) < 0 && IDEForm.Instance.CompareVersionTo(3.0000) > 0)
			{
				if (((TypeNumber == 1) || (TypeNumber == 3)))
				{
					int numInputs = gonzoInput.Length;
					for (int inputIndex = 0; inputIndex < numInputs; ++inputIndex)
					{
						Input input = gonzoInput[inputIndex];
						if (input != null)
						{
							CreatorProperty powerOnSubscription = input.GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION);
							string powerOnSubscriptionString = (string)powerOnSubscription.GetValue();
							// A value without ';' is replaced by "0;" on the input too, so the
							// input and the copies below agree.
							if (powerOnSubscriptionString.Contains(";") == false)
							{
								powerOnSubscriptionString = "0;";
								powerOnSubscription.SetValue(powerOnSubscriptionString);
							}

							// Each input feeds two numbered slots, index+1 and index+5. For
							// example, input 0 writes slots 1 and 5, in both the power-on and the
							// live subscription properties.
							GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION + (inputIndex + 1)).SetValue(powerOnSubscriptionString);
							GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION + (inputIndex + 5)).SetValue(powerOnSubscriptionString);
							GetProperty(ListenerStream.PROP_SUBSCRIPTION + (inputIndex + 1)).SetValue(powerOnSubscriptionString);
							GetProperty(ListenerStream.PROP_SUBSCRIPTION + (inputIndex + 5)).SetValue(powerOnSubscriptionString);
						}
					}
				}
			}
		}
		/// <summary>
		/// Does nothing when disconnected. Otherwise it sends LabelString as the device name and
		/// throws when a required response is missing or reports an error.
		/// </summary>
		public override void SendDeviceName()
		{
			if (!IsConnected)
				return;

			var source = new Address(TargetType.CREATOR, 0);
			var dest = new Address(GetMyTargetType(), HardwareID);
			var command = Command.SendDeviceNameReq;
			command.Parameters = LabelString;
			var request = new ActionMessage(source, dest, command);
			var response = Communicator.SendMessage(request);
			if (request.Command.NeedsResponse)
			{
				if (response == null)
					throw new Exception();
				if (response.Command.IsError)
					throw new Exception(response.Command.ErrorMessage);
			}
		}

		/// <summary>
		/// Returns an empty string when disconnected or not networked. Otherwise it returns the
		/// parameter string of the device's response.
		/// </summary>
		public override String ReceiveIPAddressTable()
		{
			if (!IsConnected)
				return "";

			if (!IsNetworked)
				return string.Empty;

			var source = new Address(TargetType.CREATOR, 0);
			var dest = new Address(GetMyTargetType(), HardwareID);
			var command = Command.IPTableReceiveReq;
			var request = new ActionMessage(source, dest, command);
			var response = Communicator.SendMessage(request);
			if (request.Command.NeedsResponse)
			{
				if (response == null)
					throw new Exception();
				if (response.Command.IsError)
					throw new Exception(response.Command.ErrorMessage);
			}
			return response.Command.Parameters;
		}

		/// <summary>
		/// Works like ReceiveIPAddressTable but asks for the device's Dante subscriptions. The
		/// reply can be passed to SetDantePowerOnSubscriptions.
		/// </summary>
		public override String ReceivePMDanteSubscriptions()
		{
			if (!IsConnected)
				return "";

			if (!IsNetworked)
				return string.Empty;

			var source = new Address(TargetType.CREATOR, 0);
			var dest = new Address(GetMyTargetType(), HardwareID);
			var command = Command.DanteSubscriptionReceiveReq;
			var request = new ActionMessage(source, dest, command);
			var response = Communicator.SendMessage(request);
			if (request.Command.NeedsResponse)
			{
				if (response == null)
					throw new Exception();
				if (response.Command.IsError)
					throw new Exception(response.Command.ErrorMessage);
			}
			return response.Command.Parameters;
		}

		/// <summary>
		/// Expects one line per input, separated by '\n', and returns without changes when there
		/// are fewer lines than inputs. Line n is used for input n.
		/// </summary>
		public void SetDantePowerOnSubscriptions(string danteSubs)
		{
			string[] danteSubsArray = danteSubs.Split('\n');
			if (danteSubsArray.Length < gonzoInput.Length)
				return;
			String endSpaceString = "};\r";
			for (int inputIndex = 0; inputIndex < gonzoInput.Length; ++inputIndex)
			{
				Input input = gonzoInput[inputIndex];
				if (input != null)
				{
					int inputID = inputIndex + 1;
					// The "{id;" prefix and the "};\r" suffix are stripped. For input 0, the line
					// "{1;A;B};\r" becomes "A;B".
					String subsString = danteSubsArray[inputIndex];
					//remove device id and } 
					String frontString = "{" + inputID + ";";
					subsString = subsString.Replace(frontString, "");
					subsString = subsString.Replace(endSpaceString, "");
					// Only results that still contain ';' are applied, to the input and to the
					// matching power-on property. Other lines leave both unchanged.
					if (subsString.Contains(';'))
					{
						input.SetDanteSubscription(subsString);
						var powerOnSubscription = GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION +
															  (inputIndex + 1)) ;
						if (powerOnSubscription != null)
							powerOnSubscription.SetValue(subsString);
					}
				}
			}
		}

		/// <summary>
		/// Each input transfers its subscriptions first. Then, for type numbers 1 to 3, live
		/// subscriptions 1 to 8 are copied to the power-on properties. Last, each left stream of
		/// the Dante card is processed.
		/// </summary>
		public override void TransferDanteCardSubscriptions()
		{
			for (int inputIndex = 0; inputIndex < gonzoInput.Length; ++inputIndex)
			{
				Input input = gonzoInput[inputIndex];
				if (input != null)
				{
					input.TransferDanteSubscriptions();
				}
			}
			if ((TypeNumber == 1) || (TypeNumber == 2) || (TypeNumber == 3))
			{
				for (int i = 1; i <= 8; ++i)
				{
					var prop = GetProperty(ListenerStream.PROP_SUBSCRIPTION + i);
                    GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION + i).SetValue(prop.GetValue());
				}
			}
			var ec = GetDanteCard();
			var card = ec as CompositeAudioCard;
			// Without a CompositeAudioCard the method returns here, before the property grid is
			// refreshed.
			if (card == null) return;
			for (int streamIndex = 0; streamIndex < card.NumCardStreams(PortAlign.LEFT); ++streamIndex)
			{
				var cardStream = card.GetStream(PortAlign.LEFT, streamIndex);
				if (cardStream != null)
				{
					cardStream.TransferDanteCardSubscriptions();
				}
			}
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
		}

		/// <summary>
		/// Builds a fixed-width text table of power-on and live subscriptions, with each column
		/// padded to 30 characters, and shows it in a debug window.
		/// </summary>
		public override void DisplayDanteCardSubscriptions()
		{

			string powerOnSubs = "Power-On";
			string liveSubs = "Live Subscription";
			string lineBreak = "\r\n";
			string title = "  Inputs";

			title = IDEForm.Instance.rightPadString(title, 30);
			powerOnSubs = "\t" + IDEForm.Instance.rightPadString(powerOnSubs, 30);
			liveSubs = "\t" + IDEForm.Instance.rightPadString(liveSubs, 30) +  lineBreak;



			var debugForm = new DebugWindow();
			debugForm.Text = debugForm.Text + " [\"Dante Subscriptions\"]";
			debugForm.DebugString = "";
			debugForm.DebugString = debugForm.DebugString + (LabelString + "\t" + TitleString + lineBreak);
			debugForm.DebugString = debugForm.DebugString + (lineBreak + title + powerOnSubs + liveSubs);
			var numGonzoChannels = gonzoInput.Length;
			for (int inputIndex = 0; inputIndex < numGonzoChannels; ++inputIndex)
			{
				Input input = gonzoInput[inputIndex];
				if (input != null)
				{
					// Per-input rows read the input's own properties. The "PM 4 Meta" section
					// below reads the node's numbered slots 1 to 8.
					var subscriptionString = input.GetProperty(ListenerStream.PROP_SUBSCRIPTION).GetValueString();
					var powerOnString = input.GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION).GetValueString();

					subscriptionString = IDEForm.Instance.rightPadString(subscriptionString, 30);
					powerOnString = IDEForm.Instance.rightPadString(powerOnString, 30);

					title = "    " + input.LabelString;
					title = IDEForm.Instance.rightPadString(title, 30);

					debugForm.DebugString = debugForm.DebugString + (title + powerOnString + subscriptionString + lineBreak);
				}
			}

			// The meta section appears only for type numbers 1 and 3, matching the nodes patched
			// in PatchDanteMetaPropertiesOnFileOpen.
			if (((TypeNumber == 1) || (TypeNumber == 3)))
			{
				title = "  PM 4 Meta";
				title = IDEForm.Instance.rightPadString(title, 30);
				debugForm.DebugString = debugForm.DebugString + (lineBreak + title + powerOnSubs + liveSubs);
				for (int metaIndex = 1; metaIndex <= 8; ++metaIndex)
				{
					var subscriptionString = GetProperty(ListenerStream.PROP_SUBSCRIPTION + metaIndex).GetValueString();
					var powerOnString = GetProperty(ListenerStream.PROP_POWER_ON_SUBSCRIPTION + metaIndex).GetValueString();

					subscriptionString = IDEForm.Instance.rightPadString(subscriptionString, 30);
					powerOnString = IDEForm.Instance.rightPadString(powerOnString, 30);

					title = "    Channel " + metaIndex;
					title = IDEForm.Instance.rightPadString(title, 30);

					debugForm.DebugString = debugForm.DebugString + (title + powerOnString + subscriptionString + lineBreak);
				}
			}

			// The window is shown on every path, whether or not a Dante card or CompositeAudioCard
			// is found.
			ExpansionCard ec = GetDanteCard(); 
			if (ec == null)
			{
				debugForm.Show();
				return;
			}
			var card = ec as CompositeAudioCard;
			if (card == null)
			{
				debugForm.Show();
				return;
			}

			debugForm.Show();
		}

		/// <summary>
		/// Logs one tab-separated row per 1-based channel: the device mute, the mute backup, then
		/// the mute of gonzoOutput[i-1], followed by the mute-all state.
		/// </summary>
		public void dumpMuteStates()
		{
			ApplicationLog.Debug("channel\tdevice mute\tdevice BU\tblock mute");
			for (int i = 1; i <= NumChannels; i++)
			{
				var m = (bool)GetProperty("out" + i + "Mute").GetValue();
				var tb = (bool)GetProperty("out" + i + "muteBackup").GetValue();
				var gm = (bool)gonzoOutput[i - 1].GetProperty("mute").GetValue();
				ApplicationLog.Debug("[" + i + "]\t" + m + "\t" + tb + "\t" + gm);
			}
			var ma = (bool)GetProperty(PROP_OUTPUT_MUTE_ALL).GetValue();
			ApplicationLog.Debug("Mute All\t" + ma);
		}

		/// <summary>
		/// Closes each form the node may own. Only the alarm log form is also disposed.
		/// AnyCompositeFormsOpen is then cleared.
		/// </summary>
		public override void CloseAllForms()
		{
			base.CloseAllForms();
			if (NodeForm != null) NodeForm.Close();
			if (_systemStatusForm != null) _systemStatusForm.Close();
			if (_inputCompositeForm != null) _inputCompositeForm.Close();
			if (_outputCompositeForm != null) _outputCompositeForm.Close();
			if (_alarmLogForm != null)
			{
				_alarmLogForm.Close();
				_alarmLogForm.Dispose();
			}
			AnyCompositeFormsOpen = false;
		}

		/// <summary>
		/// Starts from the base class lists and appends this node's non-null forms. WPF windows
		/// come only from the base class.
		/// </summary>
		public override void GetAllForms(out List<Form> winForms, out List<NodeWindow> wpfForms)
		{
			var wf = new List<Form>();
			var wp = new List<NodeWindow>();
			base.GetAllForms(out wf, out wp);

			if (NodeForm != null)
				wf.Add(NodeForm);

			if (_systemStatusForm != null)
				wf.Add(_systemStatusForm);

			if (_inputCompositeForm != null)
				wf.Add(_inputCompositeForm);

			if (_outputCompositeForm != null)
				wf.Add(_outputCompositeForm);

			if (_alarmLogForm != null)
				wf.Add(_alarmLogForm);

			winForms = wf;
			wpfForms = wp;
		}

		/// <summary>
		/// In monitor mode a double click only opens the node. Otherwise, when online and connected
		/// with standby intended, the user can confirm leaving standby; either way the view then
		/// switches to the composite view.
		/// </summary>
		public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
		{
            bool handled = base.OnDoubleClick(evt, view);
            if (IDEForm.Instance.IsMonitorMode)
            {
                Open();

                return handled;

            }

            if (IDEForm.Instance.IsOnline)
			{
				if (IsConnected)
				{
					if (StandbyIntended)
					{
						DialogResult dialogResult = MessageBox.Show(
							"Exit Standby?",
							"Exit Standby Dialog",
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1);
						if (dialogResult == DialogResult.OK)
						{
							StandbyIntended = false;
						}
					}
				}
			}
			IDEForm.Instance.ChangeCurrentView(CompositeView);
            return handled;
        }

		public bool LoadDefaultConfig
		{
			get { return this._loadDefaultConfig; }
			set { this._loadDefaultConfig = value; }
		}

		/// <summary>
		/// Going online makes the configuration properties read-only; going offline makes them
		/// editable again. Open forms are switched to the matching mode, and the property grid is
		/// refreshed at the end.
		/// </summary>
		public override void OnOnlineStateChange(bool online)
		{
			base.OnOnlineStateChange(online);
			ForceCloseFaultOutputForm();
			ForceCloseAutoStandbyForm();
			UpdateBottomStatus();
			UpdateTitleColor();
			if (!online)
			{
				UpdateRectangleColor(false);
			}
			CreatorProperty p = null;

			p = GetProperty(PROP_ALARMS_ENABLED);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(NetworkNode.PROP_NETWORK_TYPE);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_PANEL_BRIGHTNESS);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_USE_POWER_ON_STATE);
			if (p != null) p.ReadOnly = online;

			// Alarm mask properties 3 to 8 are covered here.
			for (var i = 3; i < 9; ++i)
			{
				p = GetProperty(PROP_ALARM_MASK + i);
				if (p != null) p.ReadOnly = online;
			}

			p = GetProperty(Gonzo.PROP_AUTO_STANDBY_ENABLED);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(Gonzo.PROP_AUTO_STANDBY_DEBOUNCE);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(Gonzo.PROP_AUTO_STANDBY_THRESHOLD);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(Gonzo.PROP_AUTO_STANDBY_TIMEOUT);
			if (p != null) p.ReadOnly = online;

			for (int i = 1; i <= NumChannels; i++)
			{
				p = GetProperty(PROP_AUTO_STANDBY_MASK + i);
				if (p != null) p.ReadOnly = online;
				if (Supports2Ohm)
				{
					p = GetProperty(PROP_LOZ_SPEAKER_MODE + i);
					if (p != null) p.ReadOnly = online;
				}
			}

			p = GetProperty(PROP_DIGITAL_CARD);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_DIGITAL_SENSITIVITY);
			// Digital sensitivity, and digital range on 4-channel nodes, also stay read-only
			// offline when no card is present.
			if (p != null) p.ReadOnly = online || !CardIsPresent();

			if (NumChannels == 4)
			{
				p = GetProperty(PROP_DIGITAL_RANGE);
				if (p != null) p.ReadOnly = online || !CardIsPresent();
			}

			p = GetProperty(PROP_GLOBAL_OUT);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_OUTPUT1_CONFIG);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_OUTPUT2_CONFIG);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_OUTPUT3_CONFIG);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_OUTPUT4_CONFIG);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_MUTE_POLARITY);
			if (p != null) p.ReadOnly = online;

			p = GetProperty(PROP_ANALOG_SENSITIVITY);
			if (p != null) p.ReadOnly = online;

            if (IsPowerShareX)
            {
                p = GetProperty(PROP_SERIAL_PORT_NUMBER);
                if (p != null) p.ReadOnly = online;
            }

	        var totalOutSlots = IO_SLOT_COUNT;
	        // Output config properties are visited in steps of 1 on PowerShareX and 2 otherwise.
	        // With a step of 2, slots 0, 2, 4 and so on map to properties 1, 3, 5.
	        var numOutThroughPorts = IsPowerShareX ? 1 : 2;
	        var usbModeOn = InUsbMode;

            if (online)
            {
                for (int i = 0; i < totalOutSlots; i = i + numOutThroughPorts)
                {
                    var cardTypePropName = PROP_OUTPUT_CONFIG + (i + 1);
                    p = GetProperty(cardTypePropName);
                    if (p != null) p.ReadOnly = true;
                }

                if (NodeForm != null && !NodeForm.IsDisposed)
                {
                    if (NodeForm is GonzoForm)
                    {
                        (NodeForm as GonzoForm).GoOnline();
                    }
                    else if (NodeForm is GonzoShortForm)
                    {
                        (NodeForm as GonzoShortForm).GoOnline();
                    }
                }

				if (AlarmLogForm != null && !AlarmLogForm.IsDisposed)
				{
					AlarmLogForm.GoOnline();
				}

                if (_outputCompositeForm != null && !_outputCompositeForm.IsDisposed)
                {
                    _outputCompositeForm.GoOnline();
                }

                if (IsConnected)
                {
					ShowSystemStatusForm();
                }
            }
            else
            {
				// Going offline disposes the status form, clears alarms, the backup strategy and
				// faults, and forces the standby state and intent properties to false.
				if (_systemStatusForm != null)
				{
					_systemStatusForm.Dispose();
				}
				
				ClearAlarms(false, false);
                ResetBackupStrategyPriorityTypes();
                clearFaultArray();
                for (int i = 0; i < totalOutSlots; i = i + numOutThroughPorts)
                {
                    // Offline, an output config property is unlocked only when the output exists
                    // and is not marked Dependent. Dependent outputs keep their previous state.
                    var enableState = gonzoOutput != null && gonzoOutput.Length > i && !gonzoOutput[i].Dependent;
                    var cardTypePropName = PROP_OUTPUT_CONFIG + (i + 1);
                    p = GetProperty(cardTypePropName);
                    if (p != null)
                    {
                        if (enableState)
                        {
                            p.ReadOnly = false;
                        }
                    }
                }

                p = GetProperty(PROP_STANDBY_STATE);
                if (p != null) p.SetValue(false);

                p = GetProperty(PROP_STANDBY_INTENT);
                if (p != null) p.SetValue(false);

                if (NodeForm != null && !NodeForm.IsDisposed)
                {
                    if (NodeForm is GonzoForm)
                    {
                        (NodeForm as GonzoForm).GoOffline();
                    }
                    else if (NodeForm is GonzoShortForm)
                    {
                        (NodeForm as GonzoShortForm).GoOffline();
                    }
                }

				if (AlarmLogForm != null && !AlarmLogForm.IsDisposed )
				{
					AlarmLogForm.GoOffline();
				}

                if (_outputCompositeForm != null && !_outputCompositeForm.IsDisposed)
                {
                    _outputCompositeForm.GoOffline();
                }
            }

            if (_inputCompositeForm != null && !_inputCompositeForm.IsDisposed)
			{
				((GonzoInputForm)_inputCompositeForm).GoOffline();
			}
			
			if (_loadMonitorForm != null && !_loadMonitorForm.IsDisposed)
			{
				_loadMonitorForm.OnOnlineStateChanged(online);
			}
			IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
		}

		public bool UseMiniFormMode { get; set; }

		/// <summary>
		/// Setting the location also moves an open, undisposed short form to the same point.
		/// </summary>
		public Point MiniFormLocation
		{
			get { return miniFormLocation; }
			set
			{
				miniFormLocation = value;

				var form = NodeForm as GonzoShortForm;

				if (form != null && !form.IsDisposed)
				{
					form.Location = new Point(miniFormLocation.X, miniFormLocation.Y);
				}
			}
		}

		/// <summary>
		/// Mini form mode creates a short form at MiniFormLocation and sets AnyCompositeFormsOpen.
		/// Otherwise it creates the full form, with a limited UI for SummitD and PowerShareX nodes.
		/// </summary>
		protected override AbstractForm CreateNodeForm()
		{
			if (UseMiniFormMode)
			{
				var form = new GonzoShortForm(this);

				InitializeNonTaggedFields(form);
				form.Left = MiniFormLocation.X;
				form.Top = MiniFormLocation.Y;
				AnyCompositeFormsOpen = true;
				
				return form;
			}

			var nodeForm = new GonzoForm(this);

			if (IsSummitD)
				nodeForm.SetLimitedUI();

            if (IsPowerShareX)
                nodeForm.SetLimitedUI();


            InitializeNonTaggedFields(nodeForm);

            return nodeForm;

		}
	}
}
