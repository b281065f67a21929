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
	public EchoCancellation EchoCancellationBlock { get; set; }

	public EchoCancellationRef EchoCancellationRefBlock { get; set; }

	/// <summary>
	/// Splits one meter frame into per-stream level arrays for every installed card, then drives
	/// the AEC meters, GPI/GPO/network lights and the project view LEDs. The offsets into
	/// inputPinInfo carry over from card to card: each card block advances them, so the slot order
	/// of expansionCards decides which bytes every card reads.
	/// </summary>
	public void ProcessInfernoMeterBundle(byte[] inputPinInfo, byte[] outputPinInfo)
	{
		// num is the running read offset for input levels of non-composite cards, num2 the offset
		// of a second input level block and num3 the running offset for output levels. num4 and
		// num5 keep the highest input and output level seen, starting at -80.
		int num = 0;
		int num2 = 188;
		int num3 = 20;
		int num4 = -80;
		int num5 = -80;
		// Shared buffer reused by every non-composite stream in this call; slots 0 to 3 take the
		// first level per channel and slots 4 to 7 the second, so it holds at most four channels
		// of each.
		float[] array = new float[8];
		for (int i = 0; i < expansionCards.Length; i++)
		{
			ExpansionCard obj = expansionCards[i];
			if (obj == null)
			{
				continue;
			}
			// Sets the starting offsets from the card type. Each later card overwrites them, so
			// only the last matching type before a block is read takes effect.
			switch (obj.card_type)
			{
			case NetworkNode.IOCardType.DANTE16_16:
			case NetworkNode.IOCardType.DANTE64_64:
				num = 36;
				num3 = 100;
				break;
			case NetworkNode.IOCardType.USB:
				num = 164;
				num3 = 172;
				break;
			case NetworkNode.IOCardType.PSTN:
				num = 170;
				num3 = 178;
				break;
			case NetworkNode.IOCardType.VOIP:
				num = 168;
				num3 = 176;
				break;
			case NetworkNode.IOCardType.VOIP1Channel:
				num = 168;
				num3 = 176;
				break;
			case NetworkNode.IOCardType.OUT8_ADAT:
			case NetworkNode.IOCardType.OUT4_ADAT:
				num3 = 28;
				break;
			}
			int num9;
			int num7;
			// Slot 0 reads its composite input streams straight at their pin index, plus a second
			// level at num2 + pin index, then moves all offsets past its own block.
			if (i == 0)
			{
				int num6 = obj.NumCardStreams(PortAlign.LEFT);
				for (int j = 0; j < num6; j++)
				{
					CardStream stream = obj.GetStream(PortAlign.LEFT, j);
					if (stream is CompositeAudioStream compositeAudioStream)
					{
						IONode cardStreamInNetworkNode = compositeAudioStream.GetCompositeNode();
						int numChannels = stream.GetNumChannels();
						// First half holds the first level of each channel, second half the level
						// read at num2; for 4 channels that is indices 0-3 and 4-7.
						float[] array2 = new float[numChannels * 2];
						_ = cardStreamInNetworkNode.PinIndex;
						for (int k = 0; k < numChannels; k++)
						{
							int pinIndex = compositeAudioStream.GetPinIndex(k);
							num7 = Utility.ByteToInt(inputPinInfo[pinIndex]);
							int num8 = (num9 = Utility.ByteToInt(inputPinInfo[num2 + pinIndex]));
							array2[k] = num7;
							array2[k + numChannels] = num9;
							// Only the second level of each input channel feeds the peak input LED
							// for slot 0.
							if (num8 > num4)
							{
								num4 = num8;
							}
						}
						stream.ProcessMeterBundle(array2);
					}
				}
				// Skips 12 bytes for slot 0 so the cards after it read past its block; for example
				// num2 goes from 188 to 200.
				num += 12;
				num2 += 12;
				num6 = obj.NumCardStreams(PortAlign.RIGHT);
				for (int l = 0; l < num6; l++)
				{
					CardStream stream2 = obj.GetStream(PortAlign.RIGHT, l);
					if (!(stream2 is CompositeAudioStream compositeAudioStream2))
					{
						continue;
					}
					IONode cardStreamInNetworkNode2 = compositeAudioStream2.GetCompositeNode();
					// A composite output stream without a node is logged and skipped instead of
					// metered.
					if (cardStreamInNetworkNode2 == null)
					{
						Console.WriteLine("In EXM.ProcessInfernoMeterBundle - outStream [" + l + "] is null");
						continue;
					}
					int numChannels2 = stream2.GetNumChannels();
					float[] array3 = new float[numChannels2];
					_ = cardStreamInNetworkNode2.PinIndex;
					for (int m = 0; m < numChannels2; m++)
					{
						int pinIndex2 = compositeAudioStream2.GetPinIndex(m);
						num7 = Utility.ByteToInt(inputPinInfo[num3 + pinIndex2]);
						if (num7 > num5)
						{
							num5 = num7;
						}
						array3[m] = num7;
					}
					stream2.ProcessMeterBundle(array3);
				}
				// Moves the output offset past slot 0's 8 output bytes, so an OUT8_ADAT card that
				// set num3 to 28 reads its outputs from 36.
				num3 += 8;
			}
			else if (obj.card_type == NetworkNode.IOCardType.DANTE64_64 || obj.card_type == NetworkNode.IOCardType.DANTE16_16)
			{
				int num10 = obj.NumCardStreams(PortAlign.LEFT);
				for (int n = 0; n < num10; n++)
				{
					CardStream stream3 = obj.GetStream(PortAlign.LEFT, n);
					if (stream3 is CompositeAudioStream compositeAudioStream3)
					{
						IONode cardStreamInNetworkNode3 = compositeAudioStream3.GetCompositeNode();
						int numChannels3 = stream3.GetNumChannels();
						float[] array4 = new float[numChannels3 * 2];
						_ = cardStreamInNetworkNode3.PinIndex;
						for (int num11 = 0; num11 < numChannels3; num11++)
						{
							int pinIndex3 = compositeAudioStream3.GetPinIndex(num11);
							num7 = Utility.ByteToInt(inputPinInfo[num + pinIndex3]);
							array4[num11] = num7;
							if (num7 > num4)
							{
								num4 = num7;
							}
						}
						stream3.ProcessMeterBundle(array4);
					}
				}
				num10 = obj.NumCardStreams(PortAlign.RIGHT);
				for (int num12 = 0; num12 < num10; num12++)
				{
					CardStream stream4 = obj.GetStream(PortAlign.RIGHT, num12);
					if (!(stream4 is CompositeAudioStream compositeAudioStream4))
					{
						continue;
					}
					IONode cardStreamInNetworkNode4 = compositeAudioStream4.GetCompositeNode();
					int numChannels4 = stream4.GetNumChannels();
					float[] array5 = new float[numChannels4];
					_ = cardStreamInNetworkNode4.PinIndex;
					for (int num13 = 0; num13 < numChannels4; num13++)
					{
						int pinIndex4 = compositeAudioStream4.GetPinIndex(num13);
						num7 = Utility.ByteToInt(inputPinInfo[num3 + pinIndex4]);
						if (num7 > num5)
						{
							num5 = num7;
						}
						array5[num13] = num7;
					}
					stream4.ProcessMeterBundle(array5);
				}
			}
			else if (ExpansionCardFactory.Instance.IsVariableAmpLink(obj.card_type, ownerDSP))
			{
				int num14 = obj.NumCardStreams(PortAlign.RIGHT);
				for (int num15 = 0; num15 < num14; num15++)
				{
					CardStream stream5 = obj.GetStream(PortAlign.RIGHT, num15);
					if (!(stream5 is CompositeAudioStream compositeAudioStream5))
					{
						continue;
					}
					IONode cardStreamInNetworkNode5 = compositeAudioStream5.GetCompositeNode();
					int numChannels5 = stream5.GetNumChannels();
					float[] array6 = new float[numChannels5];
					_ = cardStreamInNetworkNode5.PinIndex;
					for (int num16 = 0; num16 < numChannels5; num16++)
					{
						int pinIndex5 = compositeAudioStream5.GetPinIndex(num16);
						num7 = Utility.ByteToInt(inputPinInfo[num3 + pinIndex5]);
						if (num7 > num5)
						{
							num5 = num7;
						}
						array6[num16] = num7;
					}
					stream5.ProcessMeterBundle(array6);
				}
			}
			else
			{
				int num17 = obj.NumCardStreams(PortAlign.LEFT);
				for (int num18 = 0; num18 < num17; num18++)
				{
					CardStream stream6 = obj.GetStream(PortAlign.LEFT, num18);
					int num19 = stream6.GetNumChannels();
					if (obj.card_type == NetworkNode.IOCardType.USB)
					{
						// USB input streams always read two channels, whatever their own channel
						// count.
						num19 = 2;
					}
					for (int num20 = 0; num20 < num19; num20++)
					{
						num7 = Utility.ByteToInt(inputPinInfo[num++]);
						// Slots 1 to 4 take the peak from the second level; from slot 5 on only
						// the first level is read and used.
						if (i < 5)
						{
							int num21 = (num9 = Utility.ByteToInt(inputPinInfo[num2++]));
							array[num20 + 4] = num21;
							if (num21 > num4)
							{
								num4 = num21;
							}
						}
						else if (num7 > num4)
						{
							num4 = num7;
						}
						array[num20] = num7;
					}
					// The same array goes to every stream; slots that a stream does not fill in
					// this pass keep values from the previous stream.
					stream6.ProcessMeterBundle(array);
				}
				num17 = obj.NumCardStreams(PortAlign.RIGHT);
				for (int num22 = 0; num22 < num17; num22++)
				{
					CardStream stream7 = obj.GetStream(PortAlign.RIGHT, num22);
					int num23 = stream7.GetNumChannels();
					if (obj.card_type == NetworkNode.IOCardType.USB)
					{
						num23 = 2;
						// A USB output with the four-channel option consumes four bytes instead of
						// two; this moves the offset for every card after it.
						if (stream7.GetCompositeNode() is UsbTx usbTx && usbTx.Available4OutChannel)
						{
							num23 = 4;
						}
					}
					for (int num24 = 0; num24 < num23; num24++)
					{
						num7 = Utility.ByteToInt(inputPinInfo[num3++]);
						if (num7 > num5)
						{
							num5 = num7;
						}
						array[num24] = num7;
					}
					stream7.ProcessMeterBundle(array);
				}
			}
		}
		if (EchoCancellationBlock != null)
		{
			ProcessaAecMetering(inputPinInfo);
		}
		// Status bytes sit at fixed offsets 180 to 182, apart from the per-card metering offsets.
		byte gpi_status_byte = inputPinInfo[180];
		byte gpo_status_byte = inputPinInfo[181];
		byte network_status_byte = inputPinInfo[182];
		ProcessGPIByte(gpi_status_byte, 0);
		ProcessGPOByte(gpo_status_byte, 0);
		ProcessNetworkByte(network_status_byte);
		((ESP)ownerDSP).SetProjectViewLEDs(num4, num5);
	}

	/// <summary>
	/// Reads 12 groups of three consecutive bytes starting at 208, so group i uses bytes 208+3i to
	/// 210+3i, ending at 243. A frame too short for a byte yields 0 for it.
	/// </summary>
	private void ProcessaAecMetering(byte[] inputPinInfo)
	{
		double[] array = new double[12];
		double[] array2 = new double[12];
		double[] array3 = new double[12];
		int num = 208;
		double[] array4;
		for (int i = 0; i < 12; i++)
		{
			int num2;
			if (inputPinInfo.Length > num)
			{
				num2 = Utility.ByteToInt(inputPinInfo[num]);
				array[i] = num2;
			}
			else
			{
				array[i] = 0.0;
			}
			num++;
			if (inputPinInfo.Length > num)
			{
				num2 = Utility.ByteToInt(inputPinInfo[num]);
				array2[i] = num2;
			}
			else
			{
				array2[i] = 0.0;
			}
			num++;
			if (inputPinInfo.Length > num)
			{
				num2 = Utility.ByteToInt(inputPinInfo[num]);
				array3[i] = num2;
			}
			else
			{
				array3[i] = 0.0;
			}
			num++;
		}
		// These four bytes at 244 to 247 are read without a length check, so a frame shorter than
		// 248 bytes throws here.
		array4 = new double[4];
		for (int j = 0; j < array4.Length; j++)
		{
			array4[j] = Utility.ByteToInt(inputPinInfo[244 + j]);
		}
		aecStreamManager.ProcessMeterBundle(array, array2, array3, array4);
	}

	public void ProcessMeterBundleIOCard(byte[] PinInfo, int Offset, int numChannels, CardStream stream)
	{
		// Holds at most eight channels; a numChannels above 8 throws. The peak in num2 is worked
		// out but not passed on.
		float[] array = new float[8];
		int num = -80;
		int num2 = -80;
		for (int i = 0; i < numChannels; i++)
		{
			num = Utility.ByteToInt(PinInfo[Offset++]);
			if (num > num2)
			{
				num2 = num;
			}
			array[i] = num;
		}
		stream.ProcessMeterBundle(array);
	}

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

	public Point GetCompositeFormLocation(IONode node)
	{
		CardStream audioStream = node.AudioStream;
		if (audioStream == null)
		{
			return Point.Empty;
		}
		// A stream whose composite form is closed reports Point.Empty, the same as a missing
		// stream or form.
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

	public bool ShowCompositeForm(IONode node)
	{
		CardStream audioStream = node.AudioStream;
		if (audioStream == null)
		{
			return false;
		}
		// Input and output stream nodes always use their own form; only other nodes may open a
		// listener or talker node in place of the form.
		if (node is InputStream || node is OutputStream)
		{
			AbstractForm compositeForm = audioStream.GetCompositeForm(node);
			if (compositeForm == null)
			{
				return false;
			}
			compositeForm.Show();
			// A form restored from its minimized state is expanded before it is brought to the
			// front.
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
		AbstractForm compositeForm2 = audioStream.GetCompositeForm(node);
		if (compositeForm2 == null)
		{
			return false;
		}
		compositeForm2.Show();
		if (compositeForm2.IsMinimum)
		{
			compositeForm2.Maximum();
		}
		compositeForm2.Activate();
		return true;
	}

	/// <summary>
	/// Each registration hooks Closed so the open state is worked out again when the form goes
	/// away.
	/// </summary>
	public void RegisterCompositeForm(AbstractForm compositeForm)
	{
		((Form)compositeForm).Closed += OnCompositeFormClosed;
		AnyCompositeFormsOpen = true;
	}

	public void RegisterCompositeForm(NodeWindow compositeForm)
	{
		compositeForm.Closed += OnCompositeFormClosed;
		AnyCompositeFormsOpen = true;
	}

	private void OnCompositeFormClosed(object sender, EventArgs args)
	{
		SetCompositeFormState();
	}

	/// <summary>
	/// num counts streams per channel card. The stream at the given index within its card is
	/// returned; an index past the last stream gives null.
	/// </summary>
	public CardStream GetCompositeFormStreamFromIndex(PortAlign portAlign, int index)
	{
		int num = -1;
		for (int i = 0; i < expansionCards.Length; i++)
		{
			if (!IsChannelCard(i))
			{
				continue;
			}
			int count = ((ChannelAudioCard)expansionCards[i]).NumCardStreams(portAlign);
			num += count;
			if (index > num - count && index <= num)
			{
				return expansionCards[i].GetStream(portAlign, index - (num - count + 1));
			}
		}
		return null;
	}

	/// <summary>
	/// Gives a one-based channel range: a stream starting at port index 8 with 4 channels yields 9
	/// to 12. A null stream from the lookup throws here.
	/// </summary>
	public void GetCompositeFormIndexRange(PortAlign portAlign, int compositeFormIndex, out int startIndex, out int endIndex)
	{
		CardStream compositeFormStreamFromIndex = GetCompositeFormStreamFromIndex(portAlign, compositeFormIndex);
		int numChannels = compositeFormStreamFromIndex.GetNumChannels();
		startIndex = compositeFormStreamFromIndex.GetChannel(0).PortIndex + 1;
		endIndex = startIndex + numChannels - 1;
	}

	/// <summary>
	/// Moves the form of the stream at oldIndex onto the stream at newIndex. Any form already on
	/// the new stream is disposed first so it does not stay open and unreachable.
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
		CardStream cardStream = (CardStream)compositFormStreams[oldIndex];
		AbstractForm compositeForm = cardStream.GetCompositeForm();
		cardStream.SetCompositeForm(null);
		CardStream cardStream2 = (CardStream)compositFormStreams[newIndex];
		AbstractForm compositeForm2 = cardStream2.GetCompositeForm();
		if (compositeForm2 != null && !compositeForm2.IsDisposed)
		{
			compositeForm2.Dispose();
		}
		cardStream2.SetCompositeForm(compositeForm);
	}

	/// <summary>
	/// Order is slot order, then stream order inside each card; the indices used by the swap, label
	/// and index methods all rely on it.
	/// </summary>
	public ArrayList GetCompositFormStreams(PortAlign portAlign)
	{
		ArrayList arrayList = new ArrayList();
		for (int i = 0; i < expansionCards.Length; i++)
		{
			if (!IsChannelCard(i))
			{
				continue;
			}
			int num = ((ChannelAudioCard)expansionCards[i]).NumCardStreams(portAlign);
			for (int j = 0; j < num; j++)
			{
				arrayList.Add(expansionCards[i].GetStream(portAlign, j));
			}
		}
		return arrayList;
	}

	public List<string> GetCompositeFormLabels(PortAlign portAlign)
	{
		List<string> list = new List<string>();
		ArrayList compositFormStreams = GetCompositFormStreams(portAlign);
		if (portAlign == PortAlign.LEFT)
		{
			foreach (CardStream item in compositFormStreams)
			{
				IONode channel = item.GetChannel(0);
				int numChannels = item.GetNumChannels();
				string item2;
				if (numChannels > 1)
				{
					int num = channel.PortIndex + 1;
					int num2 = num + numChannels - 1;
					item2 = $"In {num}-{num2}";
				}
				else
				{
					// Single-channel streams get a fixed label by card type instead of a channel
					// range.
					item2 = ((item.ownerCard.card_type == NetworkNode.IOCardType.OUT8_ADAT) ? "ESPLink" : "Composite");
				}
				list.Add(item2);
			}
			return list;
		}
		foreach (CardStream item3 in compositFormStreams)
		{
			IONode channel2 = item3.GetChannel(0);
			int numChannels2 = item3.GetNumChannels();
			string item4;
			if (numChannels2 > 1)
			{
				int num3 = channel2.PortIndex + 1;
				int num4 = num3 + numChannels2 - 1;
				item4 = $"Out {num3}-{num4}";
			}
			else
			{
				item4 = ((item3.ownerCard.card_type == NetworkNode.IOCardType.OUT8_ADAT) ? "ESPLink" : "Composite");
			}
			list.Add(item4);
		}
		return list;
	}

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

	public bool AnyCompositeFormsOpen
	{
		get
		{
			return anyCompositeFormsOpen;
		}
		// Only a real change is passed on, so repeated sets do not call ConsiderRateChange again.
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
		// Cards are checked first; the AEC forms count only while the echo cancellation block's
		// own form is alive.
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
		if (expansionCards != null)
		{
			ExpansionCard[] array = expansionCards;
			foreach (ExpansionCard expansionCard in array)
			{
				expansionCard?.GoOffline();
			}
		}
	}

	public void CloseAllForms()
	{
		if (expansionCards != null)
		{
			ExpansionCard[] array = expansionCards;
			foreach (ExpansionCard expansionCard in array)
			{
				expansionCard?.CloseAllForms();
			}
		}
		// Cleared directly because closing forms may not raise Closed on every one.
		AnyCompositeFormsOpen = false;
	}

	public IEnumerable<Form> GetAllForms()
	{
		List<Form> list = new List<Form>();
		if (expansionCards != null)
		{
			ExpansionCard[] array = expansionCards;
			foreach (ExpansionCard expansionCard in array)
			{
				if (expansionCard != null)
				{
					list.AddRange(expansionCard.GetAllForms());
				}
			}
		}
		return list;
	}

	public void ProcessGPIByte(byte gpi_status_byte, int slotIndex)
	{
		if (gpis == null || slotIndex >= gpis.Length || gpis[slotIndex] == null)
		{
			return;
		}
		// Bit i of the status byte, from the lowest bit up, gives control i; with 0b00000101 and 4
		// controls the result is true, false, true, false.
		int controlCount = gpis[slotIndex].GetControlCount();
		bool[] array = new bool[controlCount];
		byte b = 1;
		for (int i = 0; i < controlCount; i++)
		{
			array[i] = (gpi_status_byte & b) != 0;
			b *= 2;
		}
		SetGPIValues(array, slotIndex);
	}

	public void ProcessGPOByte(byte gpo_status_byte, int slotIndex)
	{
		if (gpos == null || slotIndex >= gpos.Length || gpos[slotIndex] == null)
		{
			return;
		}
		int controlCount = gpos[slotIndex].GetControlCount();
		bool[] array = new bool[controlCount];
		byte b = 1;
		for (int i = 0; i < controlCount; i++)
		{
			array[i] = (gpo_status_byte & b) != 0;
			b *= 2;
		}
		SetGPOValues(array, slotIndex);
	}

	public void ProcessNetworkByte(byte network_status_byte)
	{
		if (serialIns == null)
		{
			return;
		}
		// Bits 0 and 1 drive the two network lights; after the loop b is 4, so bit 2 sets the
		// device fault state.
		int num = 2;
		bool[] array = new bool[num];
		byte b = 1;
		for (int i = 0; i < num; i++)
		{
			array[i] = (network_status_byte & b) != 0;
			b *= 2;
		}
		SetNetworkValues(array);
		((ESP)ownerDSP).DeviceFaultState = (network_status_byte & b) != 0;
	}

	public void SetGPIValues(bool[] GpiValues, int slotIndex)
	{
		GPI gPI = gpis[slotIndex];
		if (gPI == null)
		{
			return;
		}
		if (GpiValues.Any((bool t) => t))
		{
			gpis[slotIndex].LevelColor = Color.DodgerBlue;
		}
		else
		{
			gPI.LevelColor = Color.White;
		}
		gPI.SetGpiStates(GpiValues);
		if (gPI.NodeForm != null && !gPI.NodeForm.IsDisposed)
		{
			((GpiForm)gPI.NodeForm).SetActivityValues(GpiValues);
		}
	}

	public void SetGPOValues(bool[] GpoValues, int slotIndex)
	{
		GPO gPO = gpos[slotIndex];
		if (gPO != null)
		{
			if (GpoValues.Any((bool t) => t))
			{
				gPO.LevelColor = Color.DodgerBlue;
			}
			else
			{
				gPO.LevelColor = Color.White;
			}
		}
	}

	public void SetNetworkValues(bool[] NetworkValues)
	{
		// Only the first serial in and out nodes show network state, and both must exist before
		// either light changes.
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

	public bool CreateDanteInsertForEndpoint(DeviceEndpoint node, PortAlign portAlign, int numChannels, string[] portLabels)
	{
		// Without a Dante card the request fails; the message box shows only on ESP devices where
		// IsRedline holds.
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
		// View updates are bypassed only while the stream is built and turned back on before the
		// node is added to the document.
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
		// Capacity shrinks by the new stream's count on the side it was inserted, keeping later
		// channel requests within what is left.
		if (portAlign == PortAlign.LEFT)
		{
			danteCard.ModifyInputCapacity(-digitalStream.StreamCount);
		}
		else
		{
			danteCard.ModifyOutputCapacity(-digitalStream.StreamCount);
		}
		digitalStream.Location = new PointF(200f, 200f);
		digitalStream.Visible = true;
		digitalStream.Deletable = true;
		CreatorProperty property = digitalStream.GetProperty(DigitalStream.PROP_IS_VARIABLE);
		if (property != null)
		{
			property.SetValue(true);
		}
		ownerDSP.CompositeView.Document.Add(digitalStream);
		// An input insert exposes its right ports and an output insert its left ports; the labels
		// go on those ports.
		NodePort[] ports = ((portAlign == PortAlign.LEFT) ? digitalStream.GetRightPorts() : digitalStream.GetLeftPorts());
		for (int i = 0; i < ports.Length; i++)
		{
			if (portLabels.Length > i && ports[i].Label != null)
			{
				ports[i].Label.Text = portLabels[i];
			}
			CreatorProperty property2 = digitalStream.GetProperty("label" + (i + 1));
			if (property2 != null)
			{
				// Unlike the port label above, this reads portLabels[i] without a length check, so
				// fewer labels than ports throws here.
				property2.SetValue(portLabels[i]);
				property2.ReadOnly = true;
			}
		}
		CreatorProperty property3 = digitalStream.GetProperty("endpointNodeID");
		if (property3 != null)
		{
			property3.SetValue(node.NodeID);
		}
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
	/// Replaces the echo cancellation block and adds a new reference block, both hidden. The new
	/// block keeps the old block's place; without one it goes to 350,500.
	/// </summary>
	public void CreateAECExpansionCard(int slotNum)
	{
		NetworkNode.IOCardType iOCardType = (NetworkNode.IOCardType)ownerDSP.GetProperty("slot" + slotNum).GetValue();
		CompositeView compositeView = ownerDSP.CompositeView;
		GraphDoc graphDoc = null;
		if (compositeView != null)
		{
			graphDoc = compositeView.Document as GraphDoc;
		}
		EchoCancellation echoCancellationBlock = EchoCancellationBlock;
		if (graphDoc != null)
		{
			AbstractNode[] nodes = graphDoc.GetNodes(typeof(EchoCancellation));
			for (int i = 0; i < nodes.Length; i++)
			{
				Console.WriteLine("AEC: AEC Doc block [" + (i + 1) + "] persists after remove [" + nodes[i].NodeID + "] ");
			}
		}
		// Cleared before the new block exists so the old one is no longer referenced while the
		// replacement is built.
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
