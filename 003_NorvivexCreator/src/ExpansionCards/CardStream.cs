/*
 * Base class for a stream of audio channel nodes that belongs to an expansion card. It holds a
 * port array and a channel array, lays the channel blocks out on a 16-unit grid, and keeps
 * per-channel properties in step across the stream, its channel nodes and a composite control form
 * that is created on first use. Numbered property names such as "mute3" or "out12Level" resolve to
 * a channel index by subtracting portToPinOffset and one, so that offset must be set, through
 * SetPortToPinOffset or SetAnalogPortCorrection, before such names arrive. Channel nodes report
 * changes through handlers that RegisterForMetaChanges attaches; those handlers push values into
 * hidden audio-stream channels and into the matching form controls.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.IO;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static Norvivex.Creator.ExpansionCards.ExpansionCardFactory;

namespace Norvivex.Creator.ExpansionCards
{
	public abstract class CardStream : AbstractNode
	{
		public bool UsesDBu = false;
	
		public const float DBfsToDBuConversion = 24.0f;
		/// <summary>
		/// Vertical grid step: SetNodeLocation logs any top that is not a multiple of it, and
		/// Locate rounds the stream bottom up to it.
		/// </summary>
		public const int GRID_SPACING = 16;
		/// <summary>
		/// Vertical distance between consecutive channel blocks. It is three grid steps, so every
		/// top stays on the grid as long as the first one is.
		/// </summary>
		protected const int ChannelOffset = 48;
	
		/// <summary>
		/// Subtracted from the composite form's start channel and from portToPinOffset.
		/// SetAnalogPortCorrection is the only code that changes it.
		/// </summary>
		private int analogPortCorrection = 0;
		/// <summary>
		/// Set while MetaPropertyValueChanged writes a value into a hidden channel, so the change
		/// that comes back from that write is ignored.
		/// </summary>
		private bool preventReentry = false;
		protected int num_channels;
		protected int num_ports;
		/// <summary>
		/// Turns a channel number in a property name into an array index: index = number -
		/// portToPinOffset - 1. For visible nodes it is also added to PinIndex + 1 when building
		/// form control names.
		/// </summary>
		protected int portToPinOffset = 0;
		/// <summary>
		/// Allocated by SetPort with num_ports slots. Slot 0's node serves as the composite node in
		/// GetCompositeNode.
		/// </summary>
		protected NodePort[] ports;
		/// <summary>
		/// Filled by subclasses. GetCompositeForm, AlignChannelNodesToMaster and
		/// SetAnalogPortCorrection read element 0, so those calls expect a populated array.
		/// </summary>
		protected IONode[] channels;
		public ExpansionCard ownerCard = null;
		protected AbstractForm compositeForm;

		public abstract int GetNumHiddenChannels();
		public abstract void AddChannel(IONode node, int channelIndex);
		public abstract void SetSubscription(int listenerStreamIndex, string subscrVal, bool sendMessage);
		public abstract void SetChannelLabel(int channelIndex, string label, bool sendMessage);
		public abstract bool ChannelGroupMove(IONode excludedNode, int deltaX, int deltaY, out GoDrawing oldOutline);
		
		public string name = "";
		
		/// <summary>
		/// Starts the port count equal to the channel count. A zero count is only written to the
		/// console; construction still goes ahead.
		/// </summary>
		protected CardStream(int numChannels)
		{
			if (numChannels == 0)
				System.Console.WriteLine("In CardStream.Constructor - numChannels = 0!!!!");
			
			num_channels = numChannels;
			num_ports = numChannels;
		}

		protected void RaiseStreamNodeRemoved()
		{
			if (StreamNodeRemoved != null)
				StreamNodeRemoved(this, EventArgs.Empty);
		}

		public event EventHandler StreamNodeRemoved;

		/// <summary>Raised when the stream is disposed; the channel blocks that it carries go with it.</summary>
		public event EventHandler Disposed;
		
		/// <summary>
		/// Unlinks each port from its node and clears its slot before the base dispose runs, then
		/// raises Disposed so handlers see a fully torn-down stream. Each slot is dereferenced, so
		/// every entry is expected to have been set through SetPort.
		/// </summary>
		public override void Dispose()
		{
			if (ports != null)
			{
				for (int i = 0; i < ports.Length; ++i)
				{
					ports[i].IONode = null;
					ports[i] = null;
				}
			
				ports = null;
			}
			
			base.Dispose();
			if (Disposed != null)
				Disposed(this, EventArgs.Empty);
		}
		
		public virtual int GetNumChannels()
		{
			return num_channels;
		}
		
		public virtual void RelocateByDelta(float deltaX, float deltaY)
		{
		}
		
		public virtual void HealCompositeIOBlocks(List<CardStream> streamsInTransition)
		{
		}

		public virtual void TransitionToHiddenChannels()
		{
		}

		/// <summary>
		/// Delegates to the owner card, so SetOwnerCard must have been called first.
		/// </summary>
		public virtual int GetChannelOffset(PortAlign portAlign)
		{
			return ownerCard.GetChannelOffset(portAlign, this);
		}
		
		/// <summary>
		/// Returns the array itself viewed as a list, so callers see live contents. The result is
		/// null before any channels exist.
		/// </summary>
		public System.Collections.Generic.IList<IONode> GetChannels()
		{
			return channels;
		}

		/// <summary>
		/// When the channel array has entries, returns only its non-null visible nodes; if all are
		/// hidden the result is empty and there is no fallback. Only a null or empty array falls
		/// back to the single composite node on port 0, or to an empty array when there is none.
		/// </summary>
		public virtual IONode[] GetIONodes()
		{
			List<IONode> nodes = new List<IONode>();
			
			if (channels != null && channels.Length > 0)
			{
				nodes.AddRange(channels.Where(t => (t != null) && (t.Visible)));
			
				return nodes.ToArray();
			}

			IONode compositeNode = GetCompositeNode();
			
			if (compositeNode != null)
			{
				nodes.Add(compositeNode);
			}
			
			return nodes.ToArray();
		}
		
		/// <summary>
		/// Reads the node attached to port 0. A card-type mismatch with the owner card is only
		/// logged and the node is still returned, which needs ownerCard to be set whenever a node
		/// is found.
		/// </summary>
		public virtual IONode GetCompositeNode()
		{
			IONode compositeNode = null;
			
			if (ports != null)
			{
				if (ports[0] != null)
					compositeNode = ports[0].IONode;
			}
			
			if (compositeNode != null && compositeNode.IoCardType != ownerCard.card_type)
				System.Console.WriteLine("In CardStream.GetCompositeNode - card type mismatch.");
			
			return compositeNode;
		}
		
		/// <summary>
		/// Out-of-range or negative indexes and a missing array all yield null. An in-range slot
		/// can still hold null.
		/// </summary>
		public virtual IONode GetChannel(int channelIndex)
		{
			if (channels == null)
				return null;
			
			if (channels.Length <= channelIndex)
				return null;
			
			if (channelIndex < 0)
				return null;
			
			return channels[channelIndex];
		}
		
		/// <summary>
		/// The result is one-based: a node at array index 2 gives 3. A missing node or a null array
		/// gives -1. Subtract one before passing the result to GetChannel, which is zero-based.
		/// </summary>
		public virtual int GetChannelIndex(IONode node)
		{
			int index = -1;
			
			if (channels == null)
				return index;
			
			for (int i = 0; i < channels.Length; ++i)
			{
				if (channels[i] != node)
					continue;
				
				return i + 1;
			}
			
			return index;
		}

		public virtual void WrapStream(IONode node)
		{
		}

		public virtual bool WrapsStream(IONode node)
		{
			return false;
		}

		public virtual void TransferDanteCardSubscriptions()
		{
		}
		
		public virtual string DisplayDanteCardSubscriptions()
		{
			return string.Empty;
		}

		public virtual void SetBoundingBox(List<GoDrawing> outlines)
		{
		}
		
		public virtual GoDrawing CreateCardGroupOutline()
		{
			return null;
		}
		
		/// <summary>
		/// Indexes outside 0 to num_ports - 1 are ignored without notice. The array is created on
		/// the first valid call.
		/// </summary>
		public virtual void SetPort(NodePort port, int portIndex)
		{
			if (portIndex < 0)
				return;
			
			if (portIndex >= num_ports)
				return;
			
			if (ports == null)
				ports = new NodePort[num_ports];

			ports[portIndex] = port;
		}
		
		/// <summary>
		/// Appends every slot, including any that are still null.
		/// </summary>
		public virtual void GetPorts(List<NodePort> nodePorts)
		{
			if (ports == null)
				return;
			
			nodePorts.AddRange(ports);
		}

		/// <summary>
		/// GetNumPorts, GetLastPort and GetFirstPort all assume SetPort has already allocated the
		/// array.
		/// </summary>
		public virtual int GetNumPorts()
		{
			return ports.Length;
		}
		
		public virtual NodePort GetLastPort()
		{
			return ports[ports.Length - 1];
		}
		
		public virtual NodePort GetFirstPort()
		{
			return ports[0];
		}

		public virtual NodePort GetPort(int portIndex)
		{
			if (ports == null)
				return null;
			
			if (portIndex < 0)
				return null;
			
			if (portIndex >= ports.Length)
				return null;
			
			return ports[portIndex];
		}
		
		public virtual void SetIONodeTitles()
		{
		}
		
		/// <summary>
		/// Stacks the channels downward from top at a 48-unit pitch. Example: top 32 with three
		/// channels places them at 32, 80 and 128. The reported bottom is the last channel's Bottom
		/// rounded up to the grid, so 170 becomes 176. The last channel is read at num_channels -
		/// 1, so the array must hold num_channels entries.
		/// </summary>
		public virtual void Locate(int top, int left, out int bottom)
		{
			if (channels == null)
			{
				bottom = top;
				return;
			}
			
			foreach (IONode node in channels)
			{
				SetNodeLocation(node, left, top);
				
				top += ChannelOffset;
			}
			
			bottom = (int) channels[num_channels - 1].Bottom;
			
			bottom = RoundUpToMultiple(GRID_SPACING, bottom);
		}

		/// <summary>
		/// Same layout as Locate, but it also reports whether any channel's body was somewhere
		/// other than the left and top it is moved to.
		/// </summary>
		public virtual bool SetExpectedLocation(int top, int left, out int bottom)
		{
			// Once one node has differed from its target, the remaining nodes are not compared but
			// are still moved.
			bool locationsChanged = false;
			
			if (channels == null)
			{
				bottom = top;
				return false;
			}
			
			foreach (IONode node in channels)
			{
				if (!locationsChanged)
				{
					locationsChanged = (node.BodyLocation.X != left || (node.BodyLocation.Y != top));
				}
				
				SetNodeLocation(node, left, top);
				
				top += ChannelOffset;
			}
			
			bottom = (int) channels[num_channels - 1].Bottom;
			
			bottom = RoundUpToMultiple(GRID_SPACING, bottom);
			
			return locationsChanged;
		}

		/// <summary>
		/// Keeps channel 0 where it is and stacks the rest below it at the 48-unit pitch. Example:
		/// channel 0 at top 64 puts channel 1 at 112 and channel 2 at 160.
		/// </summary>
		public virtual void AlignChannelNodesToMaster()
		{
			if (channels == null)
				return;
			
			float left = channels[0].Left;
			float top = channels[0].Top + ChannelOffset;
			
			for (int i = 1; i < channels.Length; i++)
			{
				SetNodeLocation(channels[i], left, top);
				
				top += ChannelOffset;
			}
		}

		public virtual int StreamHeight()
		{
			return 0;
		}

		/// <summary>
		/// For each port, wraps that port's node and then recomputes titles. Titles are refreshed
		/// once per port, after each wrap.
		/// </summary>
		public virtual void DoPostReadInitialization()
		{
			if (ports == null)
				return;
			
			foreach (NodePort port in ports)
			{
				WrapStream(port.IONode);
				SetIONodeTitles();
			}
		}

		public virtual void TransferChannelPropertiesToComposite(IONode channel)
		{
		}

		public virtual void UpdateCompositePortLabels(PortAlign portAlign, int startOffset)
		{
		}
		
		public virtual string ChannelNames(PortAlign portAlign)
		{
			return string.Empty;
		}
		public virtual string GetIPAddress()
		{
			return string.Empty;
		}
		public virtual string ChannelData(PortAlign portAlign)
		{
			return string.Empty;
		}

		public virtual string SerializeNetListHeaderProperties()
		{
			return string.Empty;
		}

		public virtual string SerializeNetListRx()
		{
			return string.Empty;
		}

		public virtual string SerializeNetListTx()
		{
			return string.Empty;
		}
		
		public void SetOwnerCard(ExpansionCard card)
		{
			ownerCard = card;
		}

		public virtual void ProcessMeterBundle(float[] data)
		{
		}
		
		protected virtual void OnChannelPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
		}
		
		/// <summary>
		/// "mute3" or "level3" writes the composite's value into channels[2]. Unlike
		/// OnPropertyValueChanged this path does not subtract portToPinOffset. The "mute" test runs
		/// first, and int.Parse throws if the name holds anything besides the keyword and digits.
		/// </summary>
		protected virtual void OnCompositePropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null)
				return;

			string name = args.Property.Name;
			
			if (args.Property.Name.Contains("mute"))
			{
				int channelNo = int.Parse(name.Replace("mute", ""));
				channels[channelNo - 1].GetProperty("mute").SetValue(args.Property.GetValue());
			}
			else if (args.Property.Name.Contains("level"))
			{
				int channelNo = int.Parse(name.Replace("level", ""));
				channels[channelNo - 1].GetProperty("level").SetValue(args.Property.GetValue());
			}
		}

		protected virtual void RegisterForMetaEvents(IONode node)
		{
		}

		public virtual string SerializeNetList(CreatorProperty property,
		                                       object val, IONode hiddenChannel)
		{
			return string.Empty;
		}
		
		/// <summary>
		/// An off-grid top is only logged; the node is still moved there.
		/// </summary>
		protected virtual void SetNodeLocation(IONode node, float left, float top)
		{
			if (!MultipleOf(GRID_SPACING, top))
				ApplicationLog.Debug("In CardStream.SetNodeLocation: " + top + " is not a multiple of " + GRID_SPACING);
			
			node.BodyLocation = new PointF(left, top);
		}
		
		/// <summary>
		/// Integer division truncates, and any remainder bumps the value to the next multiple.
		/// Example with 16: 170 / 16 = 10, 160 differs from 170, so the result is 176; 160 comes
		/// back unchanged.
		/// </summary>
		public static int RoundUpToMultiple(int multiple, int value)
		{
			int roundedValue = value / multiple;
			
			if (roundedValue * multiple != value)
			{
				value = (roundedValue * multiple) + multiple;
			}

			return value;
		}
		
		/// <summary>
		/// Rounds to the nearest multiple, and a tie goes up. Example with 16: 20 gives 16 (4 down
		/// against 12 up); 24 is 8 either way and gives 32.
		/// </summary>
		public static int RoundToMultiple(int multiple, int value)
		{
			int roundedValue = (value / multiple) * multiple;
			
			if (roundedValue == value)
				return value;
				
			int nextUp = roundedValue + multiple;
			
			int diffDown = value - roundedValue;
			int diffUp = nextUp - value;
			
			if (diffDown < diffUp)
				return roundedValue;
			
			return nextUp;
		}

		/// <summary>
		/// Compares the float quotient with its truncated integer: 48 / 16 = 3 is true, 40 / 16 =
		/// 2.5 is false.
		/// </summary>
		public bool MultipleOf(int multiple, float value)
		{
			float f = value / multiple;
			int i = (int)f;
			
			return (f == i);
		}

		/// <summary>
		/// Builds the form only when none exists or the last one was disposed; otherwise it returns
		/// the existing instance. The channel range starts at channels[0].PortIndex + 1 minus
		/// analogPortCorrection. Example: PortIndex 8, correction 0 and 8 channels give channels 9
		/// to 16. A start below 1 is clamped to 1 only for the first card-type check or for
		/// variable analog cards; in other cases it is just logged. The first matching branch
		/// decides the form, and if none matches the result is null.
		/// </summary>
		public virtual AbstractForm GetCompositeForm(IONode node)
		{
			if (compositeForm == null || compositeForm.IsDisposed)
			{
				bool adatCardOutput = PortHelper.IsAmplinkADATCardOut(ownerCard.card_type);
				
				int startChannel = channels[0].PortIndex + 1;
				
				if (analogPortCorrection > 0)
					startChannel -= analogPortCorrection;
				
				if (startChannel < 1)
				{
					if (adatCardOutput)
						startChannel = 1;
					else if (ExpansionCardFactory.Instance.IsVariableAnalog(ownerCard.card_type))
						startChannel = 1;
					else
						ApplicationLog.Debug("In CardStream.GetCompositeForm child nodes PortIndex not set!");
				}
				
				int endChannel = startChannel + channels.Length - 1;

				if (adatCardOutput)
				{
					// For this node type the form always covers channels 1 to 8 of the first
					// channel, whatever startChannel was computed.
					if (node is ESPLinkTx)
					{
						IONode firstChannel = channels[0];
						compositeForm = new ModularOutputForm(this, firstChannel, 1, 8, true);
					}
					else
					{
						compositeForm = new ModularOutputForm(this, node, startChannel, endChannel, true);
					}
				
					compositeForm.Text = "ESPLink Control Panel";
				}
				else if (node is InputStream)
				{
					IONode firstChannel = channels[0];
					compositeForm = new ScrollableInputForm(this, firstChannel, startChannel, endChannel);
					compositeForm.Text = "Analog Control Panel";
				}
				else if (node is OutputStream)
				{
					IONode firstChannel = channels[0];
					compositeForm = new ScrollableOutputForm(this, firstChannel, startChannel, endChannel, false);
					compositeForm.Text = "Analog Control Panel";
				}
				else if (node is Input)
				{
					compositeForm = new ModularInputForm(this, node, startChannel, endChannel);
					compositeForm.Text = "Input Control Panel";
				}
				else if (node is Output)
				{
					compositeForm = new ModularOutputForm(this, node, startChannel, endChannel, false);
					compositeForm.Text = "Output Control Panel";
				}
				
				// The new form is owned by the IDE main form and registered with the card manager
				// of the owning DSP.
				if (compositeForm != null)
				{
					compositeForm.Owner = IDEForm.Instance;
					ownerCard.OwnerDsp.expansionCardManager.RegisterCompositeForm(compositeForm);
				}
			}
			
			return compositeForm;
		}
		
		public virtual bool CompositeFormIsOpen()
		{
			return (compositeForm != null && !compositeForm.IsDisposed);
		}
		
		public virtual void SetCompositeForm(AbstractForm form)
		{
			compositeForm = form;
		}
		
		public virtual AbstractForm GetCompositeForm()
		{
			return compositeForm;
		}

		/// <summary>
		/// Maps a numbered name to the same-named property of one channel. Example: portToPinOffset
		/// 8 makes "mute10" resolve to channels[1], and "out12Level" parses 12 after both "Level"
		/// and "out" are removed. Only the upper bound is checked, and names containing "ESPLink"
		/// always give null.
		/// </summary>
		public override CreatorProperty GetProperty(string propertyName)
		{
			if (propertyName.Contains("ESPLink"))
				return null;
			
			if (channels == null)
				return null;
			
			if (Regex.IsMatch(propertyName, "^mute[0-9]+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("mute", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("mute");
			}

			if (Regex.IsMatch(propertyName, "^phantomPwr[0-9]+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("phantomPwr", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("phantomPwr");
			}

			if (Regex.IsMatch(propertyName, "^gain[0-9]+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("gain", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("gain");
			}

			if (Regex.IsMatch(propertyName, "^type[0-9]+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("type", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("type");
			}

			if (Regex.IsMatch(propertyName, "^level[0-9]+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("level", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("level");
			}

			if (Regex.IsMatch(propertyName, "^out[0-9]Mute+$") ||
			    Regex.IsMatch(propertyName, "^out[0-9][0-9]Mute+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("Mute", "").Replace("out", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("mute");
			}

			if (Regex.IsMatch(propertyName, $"^out[0-9]Polarity+$") ||
			    Regex.IsMatch(propertyName, $"^out[0-9][0-9]Polarity+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("Polarity", "").Replace("out", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("polarity");
			}

			if (Regex.IsMatch(propertyName, "^out[0-9]Level+$") ||
			    Regex.IsMatch(propertyName, "^out[0-9][0-9]Level+$"))
			{
				int channelNo = int.Parse(propertyName.Replace("Level", "").Replace("out", ""));
				
				if ((channelNo - portToPinOffset - 1) >= channels.Length)
					return null;
				
				return channels[channelNo - portToPinOffset - 1].GetProperty("level");
			}

			return null;
		}
		
		/// <summary>
		/// Pushes NewValue into a channel using the same name-to-index mapping as GetProperty, but
		/// with no bounds check, so the number in the name must land on an existing channel. Only
		/// the first matching pattern acts.
		/// </summary>
		protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null)
				return;

			if (args.Property.Name.Contains("ESPLink"))
				return;
			
			if (channels == null)
				return;
			
			if (Regex.IsMatch(args.Property.Name, "^mute[0-9]+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("mute", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("mute").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^phantomPwr[0-9]+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("phantomPwr", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("phantomPwr").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^gain[0-9]+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("gain", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("gain").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^type[0-9]+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("type", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("type").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^level[0-9]+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("level", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("level").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^out[0-9]Mute+$") ||
			         Regex.IsMatch(args.Property.Name, "^out[0-9][0-9]Mute+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("Mute", "").Replace("out", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("mute").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, $"^out[0-9]Polarity+$") ||
			         Regex.IsMatch(args.Property.Name, $"^out[0-9][0-9]Polarity+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("Polarity", "").Replace("out", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("polarity").SetValue(args.NewValue);
			}
			else if (Regex.IsMatch(args.Property.Name, "^out[0-9]Level+$") ||
			         Regex.IsMatch(args.Property.Name, "^out[0-9][0-9]Level+$"))
			{
				int channelNo = int.Parse(args.Property.Name.Replace("Level", "").Replace("out", ""));
				channels[channelNo - portToPinOffset - 1].GetProperty("level").SetValue(args.NewValue);
			}
		}

		/// <summary>
		/// Acts only when the value changes. With channel 0 present it rebuilds the offset from it:
		/// PortIndex 10, PinIndex 0 and correction 2 give 8. Otherwise only the correction is
		/// stored, and the offset is left as it was.
		/// </summary>
		public void SetAnalogPortCorrection(int offset)
		{
			if (analogPortCorrection != offset)
			{
				analogPortCorrection = offset;
				
				if (channels != null && channels[0] != null)
				{
					portToPinOffset = channels[0].PortIndex
					                  - channels[0].PinIndex
					                  - analogPortCorrection;
				}
			}
		}

		/// <summary>
		/// The correction is taken off the given delta, so a delta of 8 with a correction of 2
		/// stores 6.
		/// </summary>
		public virtual void SetPortToPinOffset(int delta)
		{
			portToPinOffset = delta - analogPortCorrection;
		}
		
		public virtual void UnRegisterForMetaChanges()
		{	
		}
		
		/// <summary>
		/// Detaching each handler before attaching it keeps repeated calls from subscribing twice;
		/// removing a handler that is not attached does nothing in C#. Null slots are skipped.
		/// </summary>
		public virtual void RegisterForMetaChanges()
		{
			if (channels == null)
				return;
			
			foreach (IONode node in channels)
			{
				if (node == null)
					continue;
				
				node.PropertyValueChanged -= MetaPropertyValueChanged;
				node.LabelValueChanged -= IOLabelValueChanged;
				
				node.PropertyValueChanged += MetaPropertyValueChanged;
				node.LabelValueChanged += IOLabelValueChanged;
			}
		}
		
		public virtual void UnRegisterNodeForMetaChanges(IONode node)
		{
			node.PropertyValueChanged -= MetaPropertyValueChanged;
			node.LabelValueChanged -= IOLabelValueChanged;
		}
		
		public virtual void RegisterNodeForMetaChanges(IONode node)
		{
			node.PropertyValueChanged -= MetaPropertyValueChanged;
			node.LabelValueChanged -= IOLabelValueChanged;
			
			node.PropertyValueChanged += MetaPropertyValueChanged;
			node.LabelValueChanged += IOLabelValueChanged;
		}
		
		/// <summary>
		/// Runs in two stages. First, for a digital stream that has an audio stream, a name such as
		/// "mute4" copies the value into audio channel 3 (GetChannel is zero-based). Names with one
		/// of the listed markers return early; any other name leaves the text unparsed and only
		/// logs. Second, if a composite form exists, it builds a control name from the sender's
		/// type and pin, refreshes the matching controls and notifies modular forms.
		/// </summary>
		private void MetaPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
		{
			int pinNo = -1;
			
			if (preventReentry)
				return;
			
			if (sender is DigitalStream && (sender as DigitalStream).AudioStream != null)
			{
				string name = args.Property.Name;
				string propertyName = "";
			
				if (args.Property.Name.Contains("mute"))
				{
					name = name.Replace("mute", "");
					propertyName = "mute";
				}
				else if (args.Property.Name.Contains("polarity"))
				{
					name = name.Replace("polarity", "");
					propertyName = "polarity";
				}
				else if (args.Property.Name.Contains("level"))
				{
					name = name.Replace("level", "");
					propertyName = "level";
				}
				else if (args.Property.Name.Contains("subscription"))
				{
					name = name.Replace("subscription", "");
					propertyName = "subscription";
				}
				else
				{
					if (args.Property.Name.Contains("label"))
						return;
					else if (args.Property.Name.Contains("title"))
						return;
					else if (args.Property.Name.Contains("bundle"))
						return;
					else if (args.Property.Name.Contains("nodeID"))
						return;
					else if (args.Property.Name.Contains("powerOnSubscription"))
						return;
					else if (args.Property.Name.Contains("isVariableStream"))
						return;
					else if (args.Property.Name.Contains("cardPin"))
						return;
				}

				IONode node = null;
			
				if (int.TryParse(name, out pinNo))
				{
					node = (sender as DigitalStream).AudioStream.GetChannel(pinNo - 1);
				}
			
				if (node != null)
				{
					CreatorProperty prop = node.GetProperty(propertyName);
				
					if (prop != null && prop.GetValue() != args.NewValue)
					{
						try
						{
							// Raised before SetValue because the hidden channel's change can come
							// back into this handler through its own subscription; finally clears
							// it even if SetValue throws.
							preventReentry = true;
							prop.SetValue(args.NewValue);
						}
						catch (Exception ex)
						{
							ApplicationLog.Error(ex);
						}
						finally
						{
							preventReentry = false;
						}
					}
				}
				else
				{
					ApplicationLog.Debug("No hidden channel");
				}
			}
			
			if (compositeForm == null)
				return;
			
			string formControlName = "";
			
			if (sender is Output)
			{
				// Example: PinIndex 2 with portToPinOffset 8 gives pin 11 and names such as
				// "out11Mute". Hidden nodes keep the raw pin 3.
				pinNo = (sender as IONode).PinIndex + 1;

				if (!(sender as IONode).Visible)
					ApplicationLog.Debug("Do not add portToPinOffset to hidden node: " + (sender as IONode).LabelString);
				else
					pinNo += portToPinOffset;
				
				if (args.Property.DisplayName == "Mute")
				{
					formControlName = "out" + pinNo + "Mute";
				}
				else if (args.Property.DisplayName == "Polarity")
				{
					formControlName = "out" + pinNo + "Polarity";
				}
				else if (args.Property.DisplayName == "Level")
				{
					formControlName = "out" + pinNo + "Level";
				}
			}
			else if (sender is ESPLinkTx)
			{
				// The pin comes straight from the property name here, with no offset applied.
				if (args.Property.Name.Contains("mute"))
				{
					pinNo = int.Parse(args.Property.Name.Replace("mute", ""));
					formControlName = "ESPLinkOut" + pinNo + "Mute";
				}
				else if (args.Property.Name.Contains("polarity"))
				{
					pinNo = int.Parse(args.Property.Name.Replace("polarity", ""));
					formControlName = "ESPLinkOut" + pinNo + "Polarity";
				}
				else if (args.Property.Name.Contains("level"))
				{
					pinNo = int.Parse(args.Property.Name.Replace("level", ""));
					formControlName = "ESPLinkOut" + pinNo + "Level";
				}
			}
			else if (sender is Input)
			{
				pinNo = (sender as IONode).PinIndex + 1;

				if (!(sender as IONode).Visible)
					ApplicationLog.Debug("Do not add portToPinOffset to hidden node: " + (sender as IONode).LabelString);
				else
					pinNo += portToPinOffset;
				
				if (args.Property.DisplayName == "Mute")
				{
					formControlName = "mute" + pinNo;
				}
				else if (args.Property.DisplayName == "Phantom Pwr.")
				{
					formControlName = "phantomPwr" + pinNo;
				}
				else if (args.Property.DisplayName == "Gain")
				{
					formControlName = "gain" + pinNo;
				}
				else if (args.Property.DisplayName == "Type")
				{
					formControlName = "type" + pinNo;
				}
				else if (args.Property.DisplayName == "Input Source")
				{
					formControlName = "inputSource" + pinNo;
				}
				else if (args.Property.DisplayName == "Level")
				{
					formControlName = "level" + pinNo;
				}
			}

			// Display names with no mapped control end the handler here.
			if (formControlName.Length < 1)
				return;
			
			// Searching all children reaches controls nested in containers. Every control that
			// shares the name is updated.
			Control[] ctrls = compositeForm.Controls.Find(formControlName, true);
			
			foreach (Control ctrl in ctrls)
			{
				UpdateCompositeFormControl(ctrl, args.Property);
			}
			
			if (compositeForm is ModularInputForm)
				(compositeForm as ModularInputForm).OnStreamPropertyChanged(formControlName, pinNo,
				                                                            args);
			else if (compositeForm is ModularOutputForm)
				(compositeForm as ModularOutputForm).OnStreamPropertyChanged(formControlName, pinNo,
				                                                             args);
		}
		
		protected virtual void IOLabelValueChanged(object sender, CreatorPropertyEventArgs args)
		{
		}

		/// <summary>
		/// Buttons parse the converted text as a bool (bool.Parse throws on anything but true or
		/// false) and show image 1 for true, 0 for false. Combo boxes select the matching string
		/// item. Text boxes take the text and repaint at once. Other control types are left alone.
		/// </summary>
		private static void UpdateCompositeFormControl(Control control, CreatorProperty property)
		{
			if (control is Button)
			{
				Button b = control as Button;
				bool state = bool.Parse(property.Converter.ConvertToString(property.GetValue()));
				
				b.ImageIndex = state ? 1 : 0;
			}
			else if (control is ComboBox)
			{
				ComboBox comboCtrl = control as ComboBox;
				string state = property.Converter.ConvertToString(property.GetValue());
				
				comboCtrl.SelectedItem = state;
			}
			else if (control is TextBox)
			{
				TextBox textCtrl = control as TextBox;
				string s = property.Converter.ConvertToString(property.GetValue());
				
				textCtrl.Text = s;
				textCtrl.Refresh();
			}
		}
		
		/// <summary>
		/// Only modular input and output forms are told; other form types and closed forms are
		/// skipped.
		/// </summary>
		public virtual void GoOffline()
		{
			if (compositeForm != null && !compositeForm.IsDisposed)
			{
				if (compositeForm is ModularInputForm)
					(compositeForm as ModularInputForm).GoOffline();
				else if (compositeForm is ModularOutputForm)
					(compositeForm as ModularOutputForm).GoOffline();
			}
		}

		/// <summary>
		/// Closes the composite form only when one is open.
		/// </summary>
		public override void CloseAllForms()
		{
			if (CompositeFormIsOpen())
				compositeForm.Close();
		}
		
		public virtual bool AnyCompositeFormsOpen()
		{
			return false;
		}

		public virtual void dumpCompositeFormState()
		{
		}

		/// <summary>
		/// One line for a debug listing: two tabs, the label and node ID in angle brackets, then
		/// the channel count.
		/// </summary>
		public virtual string dump()
		{
			string str = "\t\t";
	
			str += "Stream <" + Label + ":" + NodeID + "> " +
				"Number of Channels = " + num_channels + "\n";
			
			return str;
		}
	}
}
