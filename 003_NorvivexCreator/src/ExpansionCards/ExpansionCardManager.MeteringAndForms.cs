/*
 * Turns the device's metering byte buffer into per-stream level arrays for each expansion card,
 * tracks the highest input and output level for the project-view LEDs, and decodes the
 * echo-cancellation, GPI, GPO and network status bytes from fixed positions in the same buffer. It
 * also locates, shows, swaps, labels and closes the composite forms of the card streams. It tracks
 * whether any of those forms are open and tells ownerDSP each time that flag flips. Finally, it
 * builds a Dante insert stream for a device endpoint and creates the hidden echo-cancellation
 * blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.GPIO.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Northwoods.Go;
using ApplicationLog = DalneDex.Logging.ApplicationLog;
using Console = System.Console;
using Point = System.Drawing.Point;

namespace Norvivex.Creator.ExpansionCards;

public partial class ExpansionCardManager
{
	/// <summary>
	/// ProcessInfernoMeterBundle and SetCompositeFormState check this for null, and
	/// CreateAECExpansionCard replaces it.
	/// </summary>
	public EchoCancellation EchoCancellationBlock { get; set; }

	/// <summary>
	/// Created together with EchoCancellationBlock in CreateAECExpansionCard, placed at 550,500 and
	/// hidden.
	/// </summary>
	public EchoCancellationRef EchoCancellationRefBlock { get; set; }

	/// <summary>
	/// Walks expansionCards in slot order and picks byte offsets by card type and slot. It reads
	/// each channel's level through Utility.ByteToInt and hands the level arrays to each stream's
	/// ProcessMeterBundle. Output levels are also read from inputPinInfo, at outOffset. After the
	/// cards it decodes the status bytes and passes the two peaks to SetProjectViewLEDs.
	/// </summary>
	public void ProcessInfernoMeterBundle(byte[] inputPinInfo, byte[] outputPinInfo)
	{
		// inOffset is the running read offset for input levels of non-composite cards,
		// secondInOffset the offset of a second input level block and outOffset the running offset
		// for output levels. peakIn and peakOut keep the highest input and output level seen,
		// starting at -80.
		int inOffset = 0;
		int secondInOffset = 188;
		int outOffset = 20;
		int peakIn = -80;
		int peakOut = -80;
		// One eight-entry array is reused for every stream of the plain (non-composite) cards
		// instead of a new array per stream.
		float[] sharedLevels = new float[8];
		for (int i = 0; i < expansionCards.Length; i++)
		{
			ExpansionCard card = expansionCards[i];
			if (card == null)
			{
				continue;
			}
			// The offsets persist across loop iterations, so a card type with no case here
			// continues from where the previous card left them. For example, after slot 0 moves
			// inOffset from 0 to 12, a plain card in slot 1 reads its first input at byte 12.
			switch (card.card_type)
			{
			case NetworkNode.IOCardType.DANTE16_16:
			case NetworkNode.IOCardType.DANTE64_64:
				// Dante cards read inputs at 36 + pin index and outputs at 100 + pin index,
				// whatever slot they sit in.
				inOffset = 36;
				outOffset = 100;
				break;
			case NetworkNode.IOCardType.USB:
				inOffset = 164;
				outOffset = 172;
				break;
			case NetworkNode.IOCardType.PSTN:
				inOffset = 170;
				outOffset = 178;
				break;
			case NetworkNode.IOCardType.VOIP:
				inOffset = 168;
				outOffset = 176;
				break;
			case NetworkNode.IOCardType.VOIP1Channel:
				inOffset = 168;
				outOffset = 176;
				break;
			// ADAT output cards move only the output offset; inOffset keeps its running value.
			case NetworkNode.IOCardType.OUT8_ADAT:
			case NetworkNode.IOCardType.OUT4_ADAT:
				outOffset = 28;
				break;
			}
			int secondLevel;
			int level;
			// Slot 0 reads its composite input streams straight at their pin index, plus a second
			// level at secondInOffset + pin index, then moves all offsets past its own block.
			if (i == 0)
			{
				int streamCount = card.NumCardStreams(PortAlign.LEFT);
				for (int j = 0; j < streamCount; j++)
				{
					CardStream stream = card.GetStream(PortAlign.LEFT, j);
					if (stream is CompositeAudioStream compositeAudioStream)
					{
						IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
						int numChannels = stream.GetNumChannels();
						// First half holds the first level of each channel, second half the level
						// read at secondInOffset; for 4 channels that is indices 0-3 and 4-7.
						float[] levels = new float[numChannels * 2];
						_ = cardStreamInNetworkNode.PinIndex;
						for (int k = 0; k < numChannels; k++)
						{
							int pinIndex = compositeAudioStream.GetPinIndex(k);
							// The first level has no base offset. The peak uses only the second
							// level; for example, pin index 3 reads bytes 3 and 191 and compares
							// byte 191 against peakIn.
							level = Utility.ByteToInt(inputPinInfo[pinIndex]);
							secondLevel = Utility.ByteToInt(inputPinInfo[secondInOffset + pinIndex]);
							levels[k] = level;
							levels[k + numChannels] = secondLevel;
							if (secondLevel > peakIn)
							{
								peakIn = secondLevel;
							}
						}
						stream.ProcessMeterBundle(levels);
					}
				}
				// Skips 12 bytes for slot 0 so the cards after it read past its block; for example
				// secondInOffset goes from 188 to 200.
				inOffset += 12;
				secondInOffset += 12;
				// Outputs are read at outOffset + pin index, with outOffset as the switch set it,
				// or 20 when slot 0's type has no case.
				streamCount = card.NumCardStreams(PortAlign.RIGHT);
				for (int l = 0; l < streamCount; l++)
				{
					CardStream stream = card.GetStream(PortAlign.RIGHT, l);
					if (!(stream is CompositeAudioStream compositeAudioStream))
					{
						continue;
					}
					IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
					// A missing composite node on the output side is logged and skipped, so the
					// remaining output streams are still metered.
					if (cardStreamInNetworkNode == null)
					{
						Console.WriteLine("In EXM.ProcessInfernoMeterBundle - outStream [" + l + "] is null");
						continue;
					}
					int numChannels = stream.GetNumChannels();
					float[] levels = new float[numChannels];
					_ = cardStreamInNetworkNode.PinIndex;
					for (int m = 0; m < numChannels; m++)
					{
						int pinIndex = compositeAudioStream.GetPinIndex(m);
						level = Utility.ByteToInt(inputPinInfo[outOffset + pinIndex]);
						if (level > peakOut)
						{
							peakOut = level;
						}
						levels[m] = level;
					}
					stream.ProcessMeterBundle(levels);
				}
				// Moves the output offset past slot 0's 8 output bytes, so an OUT8_ADAT card that
				// set outOffset to 28 reads its outputs from 36.
				outOffset += 8;
			}
			else if (card.card_type == NetworkNode.IOCardType.DANTE64_64 || card.card_type == NetworkNode.IOCardType.DANTE16_16)
			{
				// Inputs are read at inOffset + pin index, 36 + pin index for Dante. Only the
				// first half of the doubled array is filled, so the second half stays 0. Offsets
				// are not advanced, so a second Dante card reads the same region.
				int streamCount = card.NumCardStreams(PortAlign.LEFT);
				for (int n = 0; n < streamCount; n++)
				{
					CardStream stream = card.GetStream(PortAlign.LEFT, n);
					if (stream is CompositeAudioStream compositeAudioStream)
					{
						IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
						int numChannels = stream.GetNumChannels();
						float[] levels = new float[numChannels * 2];
						_ = cardStreamInNetworkNode.PinIndex;
						for (int channel = 0; channel < numChannels; channel++)
						{
							int pinIndex = compositeAudioStream.GetPinIndex(channel);
							level = Utility.ByteToInt(inputPinInfo[inOffset + pinIndex]);
							levels[channel] = level;
							if (level > peakIn)
							{
								peakIn = level;
							}
						}
						stream.ProcessMeterBundle(levels);
					}
				}
				streamCount = card.NumCardStreams(PortAlign.RIGHT);
				for (int streamIndex = 0; streamIndex < streamCount; streamIndex++)
				{
					CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
					if (!(stream is CompositeAudioStream compositeAudioStream))
					{
						continue;
					}
					IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
					int numChannels = stream.GetNumChannels();
					float[] levels = new float[numChannels];
					_ = cardStreamInNetworkNode.PinIndex;
					for (int channel = 0; channel < numChannels; channel++)
					{
						int pinIndex = compositeAudioStream.GetPinIndex(channel);
						level = Utility.ByteToInt(inputPinInfo[outOffset + pinIndex]);
						if (level > peakOut)
						{
							peakOut = level;
						}
						levels[channel] = level;
					}
					stream.ProcessMeterBundle(levels);
				}
			}
			else if (ExpansionCardFactory.Instance.IsVariableAmpLink(card.card_type, ownerDSP))
			{
				// Only output-side streams are metered for this card kind, at outOffset + pin
				// index; its input streams get no levels here.
				int streamCount = card.NumCardStreams(PortAlign.RIGHT);
				for (int streamIndex = 0; streamIndex < streamCount; streamIndex++)
				{
					CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
					if (!(stream is CompositeAudioStream compositeAudioStream))
					{
						continue;
					}
					IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
					int numChannels = stream.GetNumChannels();
					float[] levels = new float[numChannels];
					_ = cardStreamInNetworkNode.PinIndex;
					for (int channel = 0; channel < numChannels; channel++)
					{
						int pinIndex = compositeAudioStream.GetPinIndex(channel);
						level = Utility.ByteToInt(inputPinInfo[outOffset + pinIndex]);
						if (level > peakOut)
						{
							peakOut = level;
						}
						levels[channel] = level;
					}
					stream.ProcessMeterBundle(levels);
				}
			}
			else
			{
				// Plain cards read consecutive bytes, advancing inOffset and outOffset once per
				// channel so the next plain card continues right after them. USB inputs are always
				// read as 2 channels.
				int streamCount = card.NumCardStreams(PortAlign.LEFT);
				for (int streamIndex = 0; streamIndex < streamCount; streamIndex++)
				{
					CardStream stream = card.GetStream(PortAlign.LEFT, streamIndex);
					int channelCount = stream.GetNumChannels();
					if (card.card_type == NetworkNode.IOCardType.USB)
					{
						channelCount = 2;
					}
					for (int channel = 0; channel < channelCount; channel++)
					{
						level = Utility.ByteToInt(inputPinInfo[inOffset++]);
						// Slots 1 to 4 also read a second level from the running secondInOffset,
						// store it at channel + 4 and take the peak from it. Slots 5 and up take
						// the peak from the first level. With slot 0 present, slot 1 channel 0
						// reads bytes 12 and 200.
						if (i < 5)
						{
							secondLevel = Utility.ByteToInt(inputPinInfo[secondInOffset++]);
							sharedLevels[channel + 4] = secondLevel;
							if (secondLevel > peakIn)
							{
								peakIn = secondLevel;
							}
						}
						else if (level > peakIn)
						{
							peakIn = level;
						}
						sharedLevels[channel] = level;
					}
					stream.ProcessMeterBundle(sharedLevels);
				}
				streamCount = card.NumCardStreams(PortAlign.RIGHT);
				for (int streamIndex = 0; streamIndex < streamCount; streamIndex++)
				{
					CardStream stream = card.GetStream(PortAlign.RIGHT, streamIndex);
					int channelCount = stream.GetNumChannels();
					// USB outputs are 2 channels, or 4 when the composite node is a UsbTx with
					// Available4OutChannel set.
					if (card.card_type == NetworkNode.IOCardType.USB)
					{
						channelCount = 2;
						if (stream.GetCompositeNode() is UsbTx usbTx && usbTx.Available4OutChannel)
						{
							channelCount = 4;
						}
					}
					for (int channel = 0; channel < channelCount; channel++)
					{
						level = Utility.ByteToInt(inputPinInfo[outOffset++]);
						if (level > peakOut)
						{
							peakOut = level;
						}
						sharedLevels[channel] = level;
					}
					stream.ProcessMeterBundle(sharedLevels);
				}
			}
		}
		// AEC metering runs only after CreateAECExpansionCard has made the block.
		if (EchoCancellationBlock != null)
		{
			ProcessAecMetering(inputPinInfo);
		}
		// The status bytes sit at fixed positions 180, 181 and 182. GPI and GPO are decoded for
		// slot 0 only.
		byte gpi_status_byte = inputPinInfo[180];
		byte gpo_status_byte = inputPinInfo[181];
		byte network_status_byte = inputPinInfo[182];
		ProcessGPIByte(gpi_status_byte, 0);
		ProcessGPOByte(gpo_status_byte, 0);
		ProcessNetworkByte(network_status_byte);
		((ESP)ownerDSP).SetProjectViewLEDs(peakIn, peakOut);
	}

	/// <summary>
	/// Reads 12 triples of erl, erle and input level starting at byte 208, covering bytes 208 to
	/// 243; the last triple (i = 11) reads 241, 242 and 243. A byte past the buffer end gives 0.
	/// The four reference levels at 244 to 247 are read without that length check, so a buffer
	/// shorter than 248 bytes throws there.
	/// </summary>
	private void ProcessAecMetering(byte[] inputPinInfo)
	{
		double[] erlValues = new double[12];
		double[] erleValues = new double[12];
		double[] inputValues = new double[12];
		int offset = 208;
		double[] refValues;
		for (int i = 0; i < 12; i++)
		{
			int level;
			if (inputPinInfo.Length > offset)
			{
				level = Utility.ByteToInt(inputPinInfo[offset]);
				erlValues[i] = level;
			}
			else
			{
				erlValues[i] = 0.0;
			}
			offset++;
			if (inputPinInfo.Length > offset)
			{
				level = Utility.ByteToInt(inputPinInfo[offset]);
				erleValues[i] = level;
			}
			else
			{
				erleValues[i] = 0.0;
			}
			offset++;
			if (inputPinInfo.Length > offset)
			{
				level = Utility.ByteToInt(inputPinInfo[offset]);
				inputValues[i] = level;
			}
			else
			{
				inputValues[i] = 0.0;
			}
			offset++;
		}
		refValues = new double[4];
		for (int j = 0; j < refValues.Length; j++)
		{
			refValues[j] = Utility.ByteToInt(inputPinInfo[244 + j]);
		}
		aecStreamManager.ProcessMeterBundle(erlValues, erleValues, inputValues, refValues);
	}

	/// <summary>
	/// Reads numChannels consecutive bytes starting at Offset. Offset is a by-value parameter, so
	/// the caller's offset is not advanced. Entries past numChannels stay 0.
	/// </summary>
	public void ProcessMeterBundleIOCard(byte[] PinInfo, int Offset, int numChannels, CardStream stream)
	{
		// Holds at most eight channels; a numChannels above 8 throws. The peak is worked
		// out but not passed on.
		float[] levels = new float[8];
		int level = -80;
		int peak = -80;
		for (int i = 0; i < numChannels; i++)
		{
			level = Utility.ByteToInt(PinInfo[Offset++]);
			if (level > peak)
			{
				peak = level;
			}
			levels[i] = level;
		}
		stream.ProcessMeterBundle(levels);
	}

	/// <summary>
	/// Returns true only when the node has a stream with a composite form to move. Unlike
	/// GetCompositeFormLocation, it does not check whether the form is open.
	/// </summary>
	public bool SetCompositeFormLocation(IONode node, int x, int y)
	{
		CardStream audioStream = node.AudioStream;
		if (audioStream == null)
		{
			return false;
		}
		Form compositeForm = audioStream.GetCompositeForm();
		if (compositeForm != null)
		{
			compositeForm.Location = new Point(x, y);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Point.Empty stands for every "no location" case: no stream, a closed form or a null form. It
	/// can't be told apart from a form really at 0,0.
	/// </summary>
	public Point GetCompositeFormLocation(IONode node)
	{
		CardStream audioStream = node.AudioStream;
		if (audioStream == null)
		{
			return Point.Empty;
		}
		if (!audioStream.CompositeFormIsOpen())
		{
			return Point.Empty;
		}
		Form compositeForm = audioStream.GetCompositeForm();
		if (compositeForm == null)
		{
			return Point.Empty;
		}
		return new Point(compositeForm.Location.X, compositeForm.Location.Y);
	}

	/// <summary>
	/// InputStream and OutputStream nodes use the form built for that node. A composite node that
	/// is a ListenerStream or TalkerStream, and not an ESPLinkTx, opens itself. Every other node
	/// falls through to the stream's form. A minimized form is restored before Activate so it comes
	/// to the front.
	/// </summary>
	public bool ShowCompositeForm(IONode node)
	{
		CardStream audioStream = node.AudioStream;
		if (audioStream == null)
		{
			return false;
		}
		if (node is InputStream || node is OutputStream)
		{
			AbstractForm compositeForm = audioStream.GetCompositeForm(node);
			if (compositeForm == null)
			{
				return false;
			}
			compositeForm.Show();
			if (compositeForm.IsMinimum)
			{
				compositeForm.Maximum();
			}
			compositeForm.Activate();
			return true;
		}
		IONode cardStreamInNetworkNode = audioStream.GetCompositeNode();
		if (cardStreamInNetworkNode != null && !(cardStreamInNetworkNode is ESPLinkTx))
		{
			if (cardStreamInNetworkNode is ListenerStream or TalkerStream)
			{
				cardStreamInNetworkNode.Open();
				return true;
			}
		}
		AbstractForm streamForm = audioStream.GetCompositeForm(node);
		if (streamForm == null)
		{
			return false;
		}
		streamForm.Show();
		if (streamForm.IsMinimum)
		{
			streamForm.Maximum();
		}
		streamForm.Activate();
		return true;
	}

	/// <summary>
	/// Subscribes to Closed so that closing the form recomputes the open state. Registering the
	/// same form twice adds the handler twice.
	/// </summary>
	public void RegisterCompositeForm(AbstractForm compositeForm)
	{
		compositeForm.Closed += OnCompositeFormClosed;
		AnyCompositeFormsOpen = true;
	}

	/// <summary>
	/// Same as the AbstractForm overload, for NodeWindow forms.
	/// </summary>
	public void RegisterCompositeForm(NodeWindow compositeForm)
	{
		compositeForm.Closed += OnCompositeFormClosed;
		AnyCompositeFormsOpen = true;
	}

	/// <summary>
	/// Recomputes from every card and the AEC block rather than just clearing the flag, because
	/// other forms may still be open.
	/// </summary>
	private void OnCompositeFormClosed(object sender, EventArgs args)
	{
		SetCompositeFormState();
	}

	/// <summary>
	/// lastIndex is the index of the last stream counted so far, over the channel cards. The stream
	/// at the given index within its card is returned; an index past the last stream gives null.
	/// </summary>
	public CardStream GetCompositeFormStreamFromIndex(PortAlign portAlign, int index)
	{
		int lastIndex = -1;
		for (int i = 0; i < expansionCards.Length; i++)
		{
			if (!IsChannelCard(i))
			{
				continue;
			}
			int count = ((ChannelAudioCard)expansionCards[i]).NumCardStreams(portAlign);
			lastIndex += count;
			// With two channel cards holding 2 and 3 streams, the first covers indices 0 to 1
			// (lastIndex 1) and the second 2 to 4 (lastIndex 4). Index 3 then gives GetStream(3 -
			// 2), the second card's stream 1.
			if (index > lastIndex - count && index <= lastIndex)
			{
				return expansionCards[i].GetStream(portAlign, index - (lastIndex - count + 1));
			}
		}
		return null;
	}

	/// <summary>
	/// Gives 1-based port numbers. A first channel with PortIndex 8 and 4 channels yields 9 to 12.
	/// An index with no stream makes the lookup return null and the next line throw.
	/// </summary>
	public void GetCompositeFormIndexRange(PortAlign portAlign, int compositeFormIndex, out int startIndex, out int endIndex)
	{
		CardStream compositeFormStreamFromIndex = GetCompositeFormStreamFromIndex(portAlign, compositeFormIndex);
		int numChannels = compositeFormStreamFromIndex.GetNumChannels();
		startIndex = compositeFormStreamFromIndex.GetChannel(0).PortIndex + 1;
		endIndex = startIndex + numChannels - 1;
	}

	/// <summary>
	/// Moves the composite form from the stream at oldIndex to the stream at newIndex, disposing
	/// any form the target held, and leaves the old stream without a form. Both indices follow
	/// GetCompositFormStreams order. When both indices are equal the form is taken off and put back
	/// without being disposed.
	/// </summary>
	public void SwapCompositeForms(int oldIndex, int newIndex, PortAlign portAlign)
	{
		if (portAlign == PortAlign.LEFT)
		{
			ApplicationLog.Debug($"Input Form Swap: Old ({oldIndex}), new: ({newIndex})");
		}
		else
		{
			ApplicationLog.Debug($"Output Form Swap: Old ({oldIndex}), new: ({newIndex})");
		}
		ArrayList compositFormStreams = GetCompositFormStreams(portAlign);
		CardStream oldStream = (CardStream)compositFormStreams[oldIndex];
		AbstractForm movedForm = oldStream.GetCompositeForm();
		oldStream.SetCompositeForm(null);
		CardStream newStream = (CardStream)compositFormStreams[newIndex];
		AbstractForm replacedForm = newStream.GetCompositeForm();
		if (replacedForm != null && !replacedForm.IsDisposed)
		{
			replacedForm.Dispose();
		}
		newStream.SetCompositeForm(movedForm);
	}

	/// <summary>
	/// Lists streams in slot order, then stream order within a card. This is the same order
	/// GetCompositeFormStreamFromIndex counts in, so indices agree between the two.
	/// </summary>
	public ArrayList GetCompositFormStreams(PortAlign portAlign)
	{
		ArrayList streams = new ArrayList();
		for (int i = 0; i < expansionCards.Length; i++)
		{
			if (!IsChannelCard(i))
			{
				continue;
			}
			int streamCount = ((ChannelAudioCard)expansionCards[i]).NumCardStreams(portAlign);
			for (int j = 0; j < streamCount; j++)
			{
				streams.Add(expansionCards[i].GetStream(portAlign, j));
			}
		}
		return streams;
	}

	/// <summary>
	/// Multi-channel streams are labelled by their 1-based port range, such as "In 9-12" or "Out
	/// 9-12". A single-channel stream is labelled "ESPLink" when its card is OUT8_ADAT, otherwise
	/// "Composite".
	/// </summary>
	public List<string> GetCompositeFormLabels(PortAlign portAlign)
	{
		List<string> list = new List<string>();
		ArrayList compositFormStreams = GetCompositFormStreams(portAlign);
		if (portAlign == PortAlign.LEFT)
		{
			foreach (CardStream stream in compositFormStreams)
			{
				IONode channel = stream.GetChannel(0);
				int numChannels = stream.GetNumChannels();
				string label;
				if (numChannels > 1)
				{
					int firstPort = channel.PortIndex + 1;
					int lastPort = firstPort + numChannels - 1;
					label = $"In {firstPort}-{lastPort}";
				}
				else
				{
					label = ((stream.ownerCard.card_type == NetworkNode.IOCardType.OUT8_ADAT) ? "ESPLink" : "Composite");
				}
				list.Add(label);
			}
			return list;
		}
		foreach (CardStream stream in compositFormStreams)
		{
			IONode channel = stream.GetChannel(0);
			int numChannels = stream.GetNumChannels();
			string label;
			if (numChannels > 1)
			{
				int firstPort = channel.PortIndex + 1;
				int lastPort = firstPort + numChannels - 1;
				label = $"Out {firstPort}-{lastPort}";
			}
			else
			{
				label = ((stream.ownerCard.card_type == NetworkNode.IOCardType.OUT8_ADAT) ? "ESPLink" : "Composite");
			}
			list.Add(label);
		}
		return list;
	}

	/// <summary>
	/// Matches by reference and returns -1 when the stream is not among the channel cards' streams
	/// on that side.
	/// </summary>
	public int GetCompositeFormIndexFromStream(CardStream stream, PortAlign portAlign)
	{
		ArrayList compositFormStreams = GetCompositFormStreams(portAlign);
		for (int i = 0; i < compositFormStreams.Count; i++)
		{
			if (compositFormStreams[i] == stream)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The setter acts only on a real change, so ConsiderRateChange is called once per transition,
	/// not on every assignment.
	/// </summary>
	public bool AnyCompositeFormsOpen
	{
		get
		{
			return anyCompositeFormsOpen;
		}
		set
		{
			if (anyCompositeFormsOpen != value)
			{
				anyCompositeFormsOpen = value;
				ownerDSP.ConsiderRateChange(anyCompositeFormsOpen);
			}
		}
	}

	public void SetCompositeFormState()
	{
		// Null slots are skipped. Any card with an open form is enough. Otherwise the AEC block
		// counts only if its node form exists, is not disposed and aecStreamManager reports open
		// forms.
		if (expansionCards != null && expansionCards.Where((ExpansionCard card) => card != null).Any((ExpansionCard card) => card.AnyCompositeFormsOpen()))
		{
			AnyCompositeFormsOpen = true;
		}
		else if (EchoCancellationBlock != null && EchoCancellationBlock.NodeForm != null && !EchoCancellationBlock.NodeForm.IsDisposed && aecStreamManager != null && aecStreamManager.AnyFormsOpen())
		{
			AnyCompositeFormsOpen = true;
		}
		else
		{
			AnyCompositeFormsOpen = false;
		}
	}

	public void GoOffline()
	{
		// Null slots are skipped.
		if (expansionCards != null)
		{
			foreach (ExpansionCard expansionCard in expansionCards)
			{
				expansionCard?.GoOffline();
			}
		}
	}

	public void CloseAllForms()
	{
		if (expansionCards != null)
		{
			foreach (ExpansionCard expansionCard in expansionCards)
			{
				expansionCard?.CloseAllForms();
			}
		}
		// Cleared directly rather than recomputed, so this also drops the flag set by AEC forms.
		AnyCompositeFormsOpen = false;
	}

	public IEnumerable<Form> GetAllForms()
	{
		// Returns a new list, so callers can close forms while iterating it.
		List<Form> list = new List<Form>();
		if (expansionCards != null)
		{
			foreach (ExpansionCard expansionCard in expansionCards)
			{
				if (expansionCard != null)
				{
					list.AddRange(expansionCard.GetAllForms());
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Maps bit i of the byte to control i, lowest bit first. For example, 0x05 with 4 controls
	/// gives true, false, true, false. The byte mask wraps to 0 after bit 7, so controls past the
	/// eighth always read false. Missing or out-of-range slots are ignored.
	/// </summary>
	public void ProcessGPIByte(byte gpi_status_byte, int slotIndex)
	{
		if (gpis == null || slotIndex >= gpis.Length || gpis[slotIndex] == null)
		{
			return;
		}
		int controlCount = gpis[slotIndex].GetControlCount();
		bool[] gpiValues = new bool[controlCount];
		byte mask = 1;
		for (int i = 0; i < controlCount; i++)
		{
			gpiValues[i] = (gpi_status_byte & mask) != 0;
			mask *= 2;
		}
		SetGPIValues(gpiValues, slotIndex);
	}

	public void ProcessGPOByte(byte gpo_status_byte, int slotIndex)
	{
		if (gpos == null || slotIndex >= gpos.Length || gpos[slotIndex] == null)
		{
			return;
		}
		int controlCount = gpos[slotIndex].GetControlCount();
		bool[] gpoValues = new bool[controlCount];
		byte mask = 1;
		for (int i = 0; i < controlCount; i++)
		{
			gpoValues[i] = (gpo_status_byte & mask) != 0;
			mask *= 2;
		}
		SetGPOValues(gpoValues, slotIndex);
	}

	public void ProcessNetworkByte(byte network_status_byte)
	{
		// With no serial inputs nothing is updated, including the device fault state.
		if (serialIns == null)
		{
			return;
		}
		// Bits 0 and 1 drive the two network lights; after the loop mask is 4, so bit 2 sets the
		// device fault state.
		int lightCount = 2;
		bool[] networkValues = new bool[lightCount];
		byte mask = 1;
		for (int i = 0; i < lightCount; i++)
		{
			networkValues[i] = (network_status_byte & mask) != 0;
			mask *= 2;
		}
		SetNetworkValues(networkValues);
		((ESP)ownerDSP).DeviceFaultState = (network_status_byte & mask) != 0;
	}

	/// <summary>
	/// Colours the GPI blue when any input is active and white otherwise, stores the states and
	/// mirrors them into its form if that is open. Unlike ProcessGPIByte, this does no bounds check
	/// on slotIndex.
	/// </summary>
	public void SetGPIValues(bool[] GpiValues, int slotIndex)
	{
		GPI gpi = gpis[slotIndex];
		if (gpi == null)
		{
			return;
		}
		if (GpiValues.Any((bool t) => t))
		{
			gpis[slotIndex].LevelColor = Color.DodgerBlue;
		}
		else
		{
			gpi.LevelColor = Color.White;
		}
		gpi.SetGpiStates(GpiValues);
		if (gpi.NodeForm != null && !gpi.NodeForm.IsDisposed)
		{
			((GpiForm)gpi.NodeForm).SetActivityValues(GpiValues);
		}
	}

	/// <summary>
	/// Only the colour changes for GPOs; no state or form is updated.
	/// </summary>
	public void SetGPOValues(bool[] GpoValues, int slotIndex)
	{
		GPO gpo = gpos[slotIndex];
		if (gpo != null)
		{
			if (GpoValues.Any((bool t) => t))
			{
				gpo.LevelColor = Color.DodgerBlue;
			}
			else
			{
				gpo.LevelColor = Color.White;
			}
		}
	}

	/// <summary>
	/// Uses the first Serialin and first Serialout. Colours change only when both exist: value 0
	/// drives the input light and value 1 the output light.
	/// </summary>
	public void SetNetworkValues(bool[] NetworkValues)
	{
		Serialin serialin = ((serialIns.Length != 0) ? serialIns[0] : null);
		if (serialin == null)
		{
			return;
		}
		Serialout serialout = ((serialOuts.Length != 0) ? serialOuts[0] : null);
		if (serialout != null)
		{
			serialin.LevelColor = (NetworkValues[0] ? Color.DodgerBlue : Color.White);
			serialout.LevelColor = (NetworkValues[1] ? Color.DodgerBlue : Color.White);
		}
	}

	/// <summary>
	/// Puts a variable Dante stream into the composite view for an endpoint and links the two both
	/// ways. It returns false when there is no Dante card, when the card has too few free channels
	/// on that side, or when the built stream has no composite node. The missing-card message is
	/// shown only on a Redline ESP.
	/// </summary>
	public bool CreateDanteInsertForEndpoint(DeviceEndpoint node, PortAlign portAlign, int numChannels, string[] portLabels)
	{
		CompositeAudioCard danteCard = (CompositeAudioCard)(object)GetDanteCard();
		if (danteCard == null)
		{
			if (ownerDSP is ESP && ((ESP)ownerDSP).IsRedline())
			{
				MessageBox.Show("Add a Dante card before making this request", "No Dante Card", MessageBoxButtons.OK);
			}
			return false;
		}
		int danteSlotIndex = GetDanteSlotIndex();
		int[] nextAvailableChannels = danteCard.GetNextAvailableChannels(portAlign, numChannels);
		if (nextAvailableChannels == null)
		{
			MessageBox.Show("There are not enough remaining Dante Channels to support this request", "Insufficient Capacity", MessageBoxButtons.OK);
			return false;
		}
		// Project-view updates are bypassed only while the stream is built and turned back on
		// right after.
		ownerDSP.SetProjectViewUpdateBypassState(true);
		CardStream cardStream = BuildCardStream(danteSlotIndex, nextAvailableChannels, portAlign);
		Console.WriteLine(cardStream.dump());
		ownerDSP.SetProjectViewUpdateBypassState(false);
		DigitalStream digitalStream = (DigitalStream)(object)cardStream.GetCompositeNode();
		if (digitalStream == null)
		{
			return false;
		}
		digitalStream.LabelString = node.LabelString ?? "";
		if (portAlign == PortAlign.LEFT)
		{
			// The card's remaining input or output capacity drops by the new stream's StreamCount.
			danteCard.ModifyInputCapacity(-digitalStream.StreamCount);
		}
		else
		{
			danteCard.ModifyOutputCapacity(-digitalStream.StreamCount);
		}
		digitalStream.Location = new PointF(200f, 200f);
		digitalStream.Visible = true;
		digitalStream.Deletable = true;
		CreatorProperty isVariableProperty = digitalStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
		if (isVariableProperty != null)
		{
			isVariableProperty.SetValue(true);
		}
		ownerDSP.CompositeView.Document.Add(digitalStream);
		// An input (LEFT) insert labels its right-side ports and an output insert its left-side
		// ports. Each label is also written to the read-only "labelN" property, numbered from 1.
		NodePort[] ports = ((portAlign == PortAlign.LEFT) ? digitalStream.GetRightPorts() : digitalStream.GetLeftPorts());
		for (int i = 0; i < ports.Length; i++)
		{
			if (portLabels.Length > i && ports[i].Label != null)
			{
				ports[i].Label.Text = portLabels[i];
			}
			CreatorProperty labelProperty = digitalStream.GetProperty("label" + (i + 1));
			if (labelProperty != null)
			{
				labelProperty.SetValue(portLabels[i]);
				labelProperty.ReadOnly = true;
			}
		}
		CreatorProperty endpointProperty = digitalStream.GetProperty("endpointNodeID");
		if (endpointProperty != null)
		{
			endpointProperty.SetValue(node.NodeID);
		}
		// The endpoint keeps the stream as its receive or transmit insert according to the side,
		// and the stream points back through ParentEndpoint before its ports are initialized.
		if (portAlign == PortAlign.LEFT)
		{
			node.ImbeddedDanteRx = digitalStream;
		}
		else if (portAlign == PortAlign.RIGHT)
		{
			node.ImbeddedDanteTx = digitalStream;
		}
		digitalStream.ParentEndpoint = node;
		digitalStream.InitializePorts();
		return true;
	}

	/// <summary>
	/// Replaces the echo-cancellation pair. The new main block takes the old block's location, or
	/// 350,500 when there was none, and the reference block goes to 550,500. Both are built from
	/// node info for their type name with design index 0. They are added to the composite document
	/// only if one exists, and both end up hidden.
	/// </summary>
	public void CreateAECExpansionCard(int slotNum)
	{
		NetworkNode.IOCardType cardType = (NetworkNode.IOCardType)ownerDSP.GetProperty("slot" + slotNum).GetValue();
		CompositeView compositeView = ownerDSP.CompositeView;
		GraphDoc graphDoc = null;
		if (compositeView != null)
		{
			graphDoc = compositeView.Document as GraphDoc;
		}
		EchoCancellation echoCancellationBlock = EchoCancellationBlock;
		if (graphDoc != null)
		{
			// Lists any EchoCancellation nodes still in the document before the new one is added.
			AbstractNode[] nodes = graphDoc.GetNodes(typeof(EchoCancellation));
			for (int i = 0; i < nodes.Length; i++)
			{
				Console.WriteLine("AEC: AEC Doc block [" + (i + 1) + "] persists after remove [" + nodes[i].NodeID + "] ");
			}
		}
		EchoCancellationBlock = null;
		int designIndex = 0;
		string type = "Norvivex.Creator.Nodes.EchoCancellation";
		Point point = new Point(350, 500);
		if (echoCancellationBlock != null)
		{
			point = new Point((int)echoCancellationBlock.Location.X, (int)echoCancellationBlock.Location.Y);
			Console.WriteLine("AEC: Using old block location: X = " + (int)echoCancellationBlock.Location.X + "; Y = " + (int)echoCancellationBlock.Location.Y);
		}
		NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(type, designIndex);
		EchoCancellationBlock = (EchoCancellation)(object)AbstractNode.CreateInstance(nodeInfo, ownerDSP);
		EchoCancellationBlock.OwnerDSP = ownerDSP;
		EchoCancellationBlock.Location = point;
		type = "Norvivex.Creator.Nodes.EchoCancellationRef";
		point = new Point(550, 500);
		nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(type, designIndex);
		EchoCancellationRefBlock = (EchoCancellationRef)(object)AbstractNode.CreateInstance(nodeInfo, ownerDSP);
		EchoCancellationRefBlock.OwnerDSP = ownerDSP;
		EchoCancellationRefBlock.Location = point;
		Console.WriteLine("AEC: Create new block. Set owner, location.");
		if (graphDoc != null)
		{
			graphDoc.Add(EchoCancellationBlock);
			graphDoc.Add(EchoCancellationRefBlock);
			Console.WriteLine("AEC: Add block [" + EchoCancellationBlock.NodeID + "] to CompositeView");
		}
		else
		{
			Console.WriteLine("AEC: On Document.Add, no CompositeView yet, cannot add to Document");
		}
		Console.WriteLine("AEC: Link to Expansion Card Manager");
		EchoCancellationBlock.Visible = false;
		EchoCancellationRefBlock.Visible = false;
	}
}
