/*
 * Manages an audio expansion card whose pins are grouped into composite streams: CardStream
 * wrappers around DigitalStream nodes, held in input_streams (LEFT side) and output_streams (RIGHT
 * side). Layout methods stack each side's streams vertically. Dialog-driven methods pick, add,
 * resize or reselect pins, have expansionCardManager build or change the stream, and then adjust
 * the usedInChannels/usedOutChannels counters that capacity checks read. For netlist and XML
 * output, the card keeps per-pin arrays (level, mute, label, polarity, phantom power, gain,
 * subscriptions). These are created with defaults, then overwritten from the live streams, using
 * each composite's 1-based "cardPinN" properties as the array index of its N-th channel.
 * SyncStreamPropertiesWithMaster and SetVariableProperty move values between those arrays and
 * stream properties in the other direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Shared;
using System.Windows.Forms;
using Norvivex.Creator.Views;
using Norvivex.Creator.Graph;
using Northwoods.Go;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Ports;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using static Norvivex.Creator.Nodes.Input;
using CreatorProperty = Norvivex.Creator.Properties.CreatorProperty;
using JsonConvert = Newtonsoft.Json.JsonConvert;

namespace Norvivex.Creator.ExpansionCards
{
    /// <summary>
    /// Card whose channels are exposed as variable-size composite streams rather than one port per
    /// pin; the stream arrays, pin arrays and used-channel counters it works on come from
    /// ExpansionCard.
    /// </summary>
    public class CompositeAudioCard : ExpansionCard
    {
        /// <summary>
        /// Gates the console dump of a freshly built stream in EditCompositeChannels; it is false
        /// here and nothing in this class sets it.
        /// </summary>
        bool turnOnDebugging = false;

        /// <summary>
        /// Both constructors pass their arguments straight to the base and add no state of their
        /// own.
        /// </summary>
        public CompositeAudioCard(NetworkNode.IOCardType cardType, int numInputStreams, int numOutputStreams)
            : base(cardType, numInputStreams, numOutputStreams)
        { }

        public CompositeAudioCard(NetworkNode.IOCardType cardType)
        : base(cardType)
        { }

        /// <summary>
        /// Forwards the hidden-channel transition to every non-null stream, inputs first, then
        /// outputs; a null array on either side is simply skipped.
        /// </summary>
        public void TransitionToHiddenChannels()
        {
            if (input_streams != null)
            {
                foreach (CardStream stream in input_streams)
                {
                    if (stream != null)
                    {
                        stream.TransitionToHiddenChannels();
                    }
                }
            }

            if (output_streams != null)
            {
                foreach (CardStream stream in output_streams)
                {
                    if (stream != null)
                    {
                        stream.TransitionToHiddenChannels();
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the base first, then each stream, nulling every slot and then the arrays
        /// themselves, so later calls on this card see null stream arrays on both sides.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (input_streams != null)
            {
                for (int i = 0; i < input_streams.Length; ++i)
                {
                    if (input_streams[i] != null)
                    {
                        input_streams[i].Dispose();
                        input_streams[i] = null;
                    }
                }
            }
            input_streams = null;

            if (output_streams != null)
            {
                for (int i = 0; i < output_streams.Length; ++i)
                {
                    if (output_streams[i] != null)
                    {
                        output_streams[i].Dispose();
                        output_streams[i] = null;
                    }
                }
            }
            output_streams = null;
        }

        /// <summary>
        /// Decides whether a pin is the first pin of some stream on the given side. Pins are
        /// numbered by walking the streams in array order and summing their StreamCount values, not
        /// by each composite's PinIndex. Example: stream counts 2 and 4 give ranges 0-1 and 2-5;
        /// pinIndex 2 returns true, and pinIndex 3 returns false.
        /// </summary>
        public bool PinIndexIsPrimary(int pinIndex, PortAlign portAlign)
        {
            CardStream[] streams = null;
            int accumulatedPinIndex = 0;
            if (portAlign == PortAlign.LEFT)
            {
                streams = input_streams;
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                streams = output_streams;
            }
            // Any alignment other than LEFT or RIGHT leaves streams null, as does a disposed side,
            // and both report false.
            if (streams == null)
            {
                return false;
            }
            for (int i = 0; i < streams.Length; ++i)
            {
                if (streams[i] != null)
                {
                    // Streams whose composite is not a DigitalStream contribute no pins to the
                    // running count.
                    DigitalStream ds = streams[i].GetCompositeNode() as DigitalStream;
                    if (ds != null)
                    {
                        int streamCount = ds.StreamCount;
                        // The first stream whose range reaches past pinIndex owns that pin; only
                        // its first pin counts as primary, so the method answers without looking
                        // at later streams.
                        if ((accumulatedPinIndex + streamCount) > pinIndex)
                        {
                            if (accumulatedPinIndex == pinIndex)
                            {
                                return true;
                            }
                            return false;
                        }
                        else
                        {
                            accumulatedPinIndex += streamCount;
                        }
                    }
                }
            }
            // Reached when pinIndex lies beyond the sum of all stream counts.
            return false;
        }

        /// <summary>
        /// Finds the card stream wrapping the given node, searching inputs before outputs and
        /// returning the first match; returns null when neither side wraps it.
        /// </summary>
        public CardStream GetStreamThatWrapsNode(IONode stream)
        {
            if (input_streams != null)
            {
                foreach (CardStream cardStream in input_streams)
                {
                    if (cardStream != null && cardStream.WrapsStream(stream))
                    {
                        return cardStream;
                    }
                }
            }

            if (output_streams != null)
            {
                foreach (CardStream cardStream in output_streams)
                {
                    if (cardStream != null && cardStream.WrapsStream(stream))
                    {
                        return cardStream;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Positions each stream's ports from top downward and reports the bottom edge of the last
        /// stream placed. Example: top 100 with streams ending at 140 and 200 places the second
        /// stream at 156, and the reported bottom is 200. Returns true whenever the card has been
        /// populated, even if no stream was placed.
        /// </summary>
        public override bool SetLocation(PortAlign portAlign, int top, int left, out int bottom)
        {
            // A variable card with no streams yet takes no vertical space, and the false return
            // signals that nothing was laid out.
            if (isInitiallyUnpopulatedVariableCard)
            {
                bottom = top;
                return false;
            }

            int thisTop = top;
            bool found = false;
            if (portAlign == PortAlign.LEFT)
            {
                for (int i = 0; i < input_streams.Length; i++)
                {
                    if (input_streams[i] != null)
                    {
                        // A SURROUND card shows only its first input stream, so later input slots
                        // are neither positioned nor counted.
                        if (card_type == NetworkNode.IOCardType.SURROUND && i > 0)
                        {
                            continue;
                        }
                        input_streams[i].Locate(thisTop, left, out bottom);
                        // The 16-unit gap between stacked streams is taken back off the final
                        // bottom below, so the bottom edge is not padded.
                        thisTop = bottom + 16;
                        found = true;
                    }
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                foreach (CardStream stream in output_streams)
                {
                    if (stream != null)
                    {
                        stream.Locate(thisTop, left, out bottom);
                        thisTop = bottom + 16;
                        found = true;
                    }
                }
            }
            // With nothing placed, bottom falls back to the original top, so the card contributes
            // zero height.
            if (found)
            {
                bottom = thisTop - 16;
            }
            else
            {
                bottom = thisTop;
            }
            return true;
        }

        /// <summary>
        /// Uses the same stacking rules as SetLocation but asks each stream for its expected
        /// position. The return value reports whether at least one stream accepted its expected
        /// location, rather than whether any was placed.
        /// </summary>
        public override bool SetExpectedLocation(PortAlign portAlign, int top, int left, out int bottom)
        {
            if (isInitiallyUnpopulatedVariableCard)
            {
                bottom = top;
                return false;
            }

            int thisTop = top;
            bool found = false;
            // found drives the bottom calculation, while foundOne becomes the return value; they
            // differ when streams exist but none report a position.
            bool foundOne = false;
            if (portAlign == PortAlign.LEFT)
            {
                for (int i = 0; i < input_streams.Length; i++)
                {
                    if (input_streams[i] != null)
                    {
                        if (card_type == NetworkNode.IOCardType.SURROUND && i > 0)
                        {
                            continue;
                        }
                        if (input_streams[i].SetExpectedLocation(thisTop, left, out bottom))
                        {
                            foundOne = true;
                        }
                        thisTop = bottom + 16; // spacing needed between wires so that when we move streams they go in different place
                        found = true;
                    }
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                foreach (CardStream stream in output_streams)
                {
                    if (stream != null)
                    {
                        if (stream.SetExpectedLocation(thisTop, left, out bottom))
                        {
                            foundOne = true;
                        }
                        thisTop = bottom + 16; // spacing needed between wires so that when we move streams they go in different place
                        found = true;
                    }
                }
            }
            if (found)
            {
                bottom = thisTop - 16;
            }
            else
            {
                bottom = thisTop;
            }
            return foundOne;
        }

        /// <summary>
        /// Group moves are switched off for this card type: the setter discards its argument, so
        /// SupportsGroupMove keeps answering false.
        /// </summary>
        public override void SetSupportsGroupMove(bool value)
        {
            //do nothing
        }

        public override bool SupportsGroupMove()
        {
            return false;
        }

        /// <summary>
        /// Returns the array position of the given stream by reference comparison, with the loop
        /// bound taken from NumCardStreams for that side.
        /// </summary>
        public int GetStreamIndex(PortAlign portAlign, CardStream stream)
        {
            if (portAlign == PortAlign.LEFT)
            {
                int len = NumCardStreams(PortAlign.LEFT);
                for (int i = 0; i < len; ++i)
                {
                    if (input_streams[i] == stream)
                    {
                        return i;
                    }
                }
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                int len = NumCardStreams(PortAlign.RIGHT);
                for (int i = 0; i < len; ++i)
                {
                    if (output_streams[i] == stream)
                    {
                        return i;
                    }
                }
            }
            // A stream that is not found, or an alignment that is neither LEFT nor RIGHT, yields
            // 0, the same value as the first slot.
            return 0;
        }

        /// <summary>
        /// Shrinks the pin range [first, last] so that it no longer overlaps any existing stream's
        /// pins [PinIndex, PinIndex+StreamCount-1], and returns whether a non-empty range remains.
        /// Streams are checked once in index order; shrinking can only remove overlaps, so earlier
        /// checks stay valid.
        /// </summary>
        private bool PruneSelectionRange(PortAlign portAlign, int first, int last, out int newFirst, out int newLast)
        {
            newFirst = first;
            newLast = last;
            int numStreams = NumCardStreams(portAlign);
            for (int i = 0; i < numStreams; ++i)
            {
                CardStream stream = GetStream(portAlign, i);
                if (stream != null)
                {
                    DigitalStream ds = stream.GetCompositeNode() as DigitalStream;
                    if (ds != null)
                    {
                        int sStart = ds.PinIndex;
                        int sEnd = sStart + ds.StreamCount - 1;
                        // Overlap test for two closed ranges. Example: range 0-9 against stream
                        // pins 8-12 overlaps because 8 <= 9 and 12 >= 0.
                        if (sStart <= newLast && sEnd >= newFirst)
                        {
                            // The stream sits strictly inside the range and would split it in two.
                            // Each side is pruned recursively against all streams, and the larger
                            // remaining piece is kept. Example: range 0-9 with stream 4-5 gives
                            // 0-3 and 6-9, both 4 pins long.
                            if (sEnd < newLast && sStart > newFirst)
                            {
                                // here, there are portions at both the low and high ends; prune one
                                int newLowFirst, newLowLast;
                                int lowCount = 0;
                                if (PruneSelectionRange(portAlign, newFirst, sStart - 1, out newLowFirst, out newLowLast))
                                {
                                    lowCount = newLowLast - newLowFirst + 1;
                                }
                                int newHighFirst, newHighLast;
                                int highCount = 0;
                                if (PruneSelectionRange(portAlign, sEnd + 1, newLast, out newHighFirst, out newHighLast))
                                {
                                    highCount = newHighLast - newHighFirst + 1;
                                }
                                if (lowCount > highCount)
                                {
                                    newFirst = newLowFirst;
                                    newLast = newLowLast;
                                    return true;
                                }
                                else if (highCount >= lowCount && highCount > 0)
                                {
                                    newFirst = newHighFirst;
                                    newLast = newHighLast;
                                    return true;
                                }
                                return false;
                            }
                            else if (sEnd < newLast)
                            {
                                newFirst = sEnd + 1;
                            }
                            else
                            {
                                // The stream covers the high end or the whole range. Example:
                                // stream 8-12 turns 0-9 into 0-7, while stream 0-12 gives last -1
                                // and the final check fails.
                                newLast = sStart - 1;
                            }
                        }
                    }
                }
            }
            return newLast >= newFirst;
        }

        /// <summary>
        /// Lets the user pick free pins for a new composite stream on one side. It lists every pin
        /// in a CompositeChannelEditor, naming and flagging the ones already owned by existing
        /// composites. It then has expansionCardManager build a stream in this card's variable slot
        /// and returns the new composite marked deletable. Returns null if there are no pins, no
        /// free pins, the dialog is cancelled, there is no slot, the selection is empty or the
        /// build fails.
        /// </summary>
        public DigitalStream EditCompositeChannels(PortAlign portAlign)
        {
            CompositeChannelEditor channelEditor = new CompositeChannelEditor();

            NumChannelsAvailable(portAlign);
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            // A side with no pins for this card type has nothing to choose from.
            if (pinCount == 0) return null;
            string sidePortDescriptor = (portAlign == PortAlign.LEFT) ? "Input" : "Output";
            channelEditor.Text = "Select Channels for " + sidePortDescriptor + " Module";
            int numStreams = NumCardStreams(portAlign);
            string[] chanNames = new string[pinCount];
            bool[] usedFlags = new bool[pinCount];
            string baseName = "Ch ";
            // Default pin names depend on the card family. Example: pin 0 on a variable analog or
            // Dante input reads "Input 1", on other cards "Ch 1". AmpLink ADAT output cards use
            // the label the factory gives for the owning DSP instead.
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type) || ExpansionCardFactory.Instance.IsVariableDante(card_type))
            {
                baseName = sidePortDescriptor + " ";
            }
            else if (PortHelper.IsAmplinkADATCardOut(card_type))
            {
                baseName = ExpansionCardFactory.Instance.AmpLinkPortLabel(OwnerDsp);
            }
            for (int i = 0; i < pinCount; ++i)
            {
                chanNames[i] = baseName + (i + 1);
                usedFlags[i] = false;
            }
            int pinIndex;
            // Each composite's channels k = 1..StreamCount carry a "cardPin{k}" property holding
            // the 0-based pin they occupy and a "label{k}" property. These replace the default
            // name and mark the pin as used in the dialog.
            for (int j = 0; j < numStreams; ++j)
            {
                CardStream cardStream = GetStream(portAlign, j);
                if (cardStream != null)
                {
                    DigitalStream composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        pinIndex = composite.PinIndex;
                        int streamCount = composite.StreamCount;
                        for (int k = 1; k <= streamCount; ++k)
                        {
                            Int32 chanIndex;
                            string propertyName = "cardPin" + k;
                            Int32.TryParse(composite.GetProperty(propertyName).GetValue().ToString(), out chanIndex);
                            chanNames[chanIndex] = (string)composite.GetProperty("label" + k).GetValue();
                            usedFlags[chanIndex] = true;
                        }
                    }
                }
            }
            // assumes variable modules have at least on unused channel
            if (!usedFlags.Any(t => t == false))
            {
                Console.WriteLine("In CompositeAudioCard.EditCompositeChannels; No channels available");
                return null;
            }
            channelEditor.SetCapacity(pinCount);
            for (int i = 0; i < pinCount; ++i)
            {
                channelEditor.AddItem(i + 1, chanNames[i], usedFlags[i]);
            }
            if (channelEditor.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            // The slot is looked up only after the user confirms; a negative index means there is
            // no variable slot for this card type, and nothing is built.
            int slotIndex = OwnerDsp.expansionCardManager.GetVariableSlotIndex(card_type);
            if (slotIndex < 0)
            {
                return null;
            } 
            int[] newGroupList = channelEditor.GetSelectionList();
            if (newGroupList.Length == 0)
            {
                Console.WriteLine("In CompositeAudioCard.EditCompositeChannels; No channels selected");
                return null;
            }

            // Project view updates are bypassed while the stream is built and re-enabled right
            // after, so the view does not react to each intermediate change.
            OwnerDsp.SetProjectViewUpdateBypassState(true);

            CardStream stream = OwnerDsp.expansionCardManager.BuildCardStream(slotIndex, newGroupList, portAlign);
            if(turnOnDebugging)
                Console.WriteLine(stream.dump());

            OwnerDsp.SetProjectViewUpdateBypassState(false);

            if (stream == null)
            {
                Console.WriteLine("In CompositeAudioCard.EditCompositeChannels; BuildCardStream returned null");
                return null;
            }
            // StreamCount of the new composite is added to the side's counter, which HasCapacity,
            // NumChannelsAvailable and GetCapacity subtract from the factory pin count.
            DigitalStream newComposite = stream.GetCompositeNode() as DigitalStream;
            // need to update programmatically used channel count since static does not change
            if (portAlign == PortAlign.LEFT)
            {
                usedInChannels += newComposite.StreamCount;
            }
            else
            {
                usedOutChannels += newComposite.StreamCount;
            }
            // The new composite is flagged as deletable before it is handed to the caller.
            newComposite.Deletable = true;
            return newComposite;
        }

        /// <summary>
        /// Interactive form of the channel-count change: askDialog is true, so the 0 passed as the
        /// new count is never used.
        /// </summary>
        public void ChangeChannelCount(PortAlign portAlign, CompositeAudioStream stream)
        {
            ChangeChannelCount(portAlign, stream, 0, true);
        }

        /// <summary>
        /// Resizes an existing composite to a new channel count, taken from a spinner dialog or
        /// from setNewCount when askDialog is false. It grows the stream with free pins or drops
        /// channels, all inside one undo transaction, pushes the new pin set to the composite and
        /// adjusts the side's used counter by the difference. It does nothing when there is no
        /// variable slot, the node is not a DigitalStream, the user cancels or the count is
        /// unchanged.
        /// </summary>
        public void ChangeChannelCount(PortAlign portAlign, CompositeAudioStream stream, int setNewCount, bool askDialog)
        {
            int slotIndex = OwnerDsp.expansionCardManager.GetVariableSlotIndex(card_type);
            if (slotIndex < 0)
            {
                return;
            }
            IONode node = stream.GetCompositeNode();
            DigitalStream chg = node as DigitalStream;
            if (chg == null)
            {
                return;
            }

            // confirm severing routes
            if (node is DanteTx)
            {
                // A Dante transmitter that the route manager reports as having fixed-channel peers
                // needs confirmation, because resizing severs that flow; Cancel leaves everything
                // as it was.
                if (DanteRouteManager.Instance.IsDarTx(node as DanteTx) && DanteRouteManager.Instance.HasFixedChannelPeers(node as DanteTx))
                {
                    string message = "flow to fixed channel peers will be severed if you continue";
                    if (MessageBox.Show(IDEForm.Instance, message, "Flow Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            else
                if (node is DanteRx)
            {
                // A receiver whose peer property holds a value other than the two strings compared
                // below is treated as subscribed, and the user must confirm severing it.
                CreatorProperty peer = node.GetProperty("peerTxNodeID");

                if (peer != null)
                {
                    string value = peer.GetValue().ToString();
                    if (!value.Equals(string.Empty) && !value.Equals("000000"))
                    {
                        string message = "flow will be severed if you continue";
                        if (MessageBox.Show(IDEForm.Instance, message, "Flow Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
            }

            // active available channels as well as already active, available if we use shared pores
            int available = NumChannelsAvailable(portAlign);
            // The selectable maximum is the side's free pins plus the pins this stream already
            // holds. Example: 16 pins, 10 used, a 4-channel stream gives available 6 and range 10,
            // so the spinner runs 1..10 starting at 4.
            int current = chg.StreamCount;
            int range = available + current;

            string cardLabel = OwnerDsp.expansionCardManager.GetVariableCardLabel(card_type);
            string sidePortDescriptor = (portAlign == PortAlign.LEFT) ? "Input" : "Output";
            string channelDialogMessage = "Select Channel Count for " + cardLabel + " " + sidePortDescriptor + " Module";

            int newChannelCount = current;
            
            // A count passed in directly skips the dialog and is not checked against range here.
            if (!askDialog)
            {
                newChannelCount = setNewCount;
            }
            else
            {
                using (VariableCountRequest dialog = new VariableCountRequest())
                {
                    // For the AmpLink label the title drops the word "Output " and the dialog is
                    // made narrower (300 instead of 340).
                    if (cardLabel.Equals("AmpLink"))
                    {
                        channelDialogMessage = channelDialogMessage.Replace("Output ", "");
                        dialog.SetDialogWidth(300);
                    }
                    else
                    {
                        dialog.SetDialogWidth(340);
                    }
                    dialog.Text = channelDialogMessage;
                    dialog.SetLabelLocation(14, 32);
                    dialog.SetSpinnerLocation(135, 28);
                    dialog.SetSpinnerNumeric(1, range, current);
                    dialog.SetMessage("Number of channels");

                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    newChannelCount = dialog.GetCount;
                }
            }

            // An unchanged count exits before any transaction is opened.
            if (newChannelCount == current)
            {
                return;
            }

            // Positive delta adds pins, negative delta removes them. Example: going from 6 to 4
            // channels gives delta -2 and removes 2 channels.
            int delta = newChannelCount - current;
            if (delta > 0)
            {
                // New pins are sought first at or above the stream's highest pin. Example: a
                // stream on pins 4-7 with pins 8 and 9 free grows onto 8 and 9.
                int startSearchIndex = stream.GetHighestPin();
                int[] newChannels = GetNextAvailableChannels(portAlign, delta, startSearchIndex);
                if (newChannels == null)
                {
                    // When too few free pins lie above the stream, the search restarts from pin 0
                    // and takes the lowest free pins instead.
                    newChannels = GetNextAvailableChannels(portAlign, delta);
                }
                if (newChannels == null)
                {
                    return;
                }
                // The lookup returns either exactly delta pins or null, so anything else means the
                // stream cannot grow.
                if (newChannels.Length != delta)
                {
                    return;
                }

                // The undo transaction is opened only when the graph document has an undo manager;
                // the matching FinishTransaction below has the same guard.
                if (chg.View.GraphDoc.UndoManager != null)
                {
                    chg.View.GraphDoc.UndoManager.StartTransaction();
                }

                OwnerDsp.SetProjectViewUpdateBypassState(true);

                OwnerDsp.expansionCardManager.AddChannelsToCardStream(slotIndex, newChannels, portAlign, stream);
                
                OwnerDsp.SetProjectViewUpdateBypassState(false);
            }
            else
            {
                if (chg.View.GraphDoc.UndoManager != null)
                {
                    chg.View.GraphDoc.UndoManager.StartTransaction();
                }

                // removeCount is the positive number of channels to drop; which channels go is
                // decided by RemoveChannelsFromCardStream.
                int removeCount = -delta;

                OwnerDsp.SetProjectViewUpdateBypassState(true);

                OwnerDsp.expansionCardManager.RemoveChannelsFromCardStream(slotIndex, removeCount, portAlign, stream);

                OwnerDsp.SetProjectViewUpdateBypassState(false);
            }

            // The composite is pushed the stream's current pin indices after the change, before
            // the transaction closes, so the push is part of the same undo step.
            List<int> pinIndexes = stream.GetPushPinIndices();
            chg.Push(pinIndexes);
            if (chg.View.GraphDoc.UndoManager != null)
            {
                chg.View.GraphDoc.UndoManager.FinishTransaction("Change Channel Count " + chg.NodeID);
            }

            // need to update programmatically used channel count
            if (portAlign == PortAlign.LEFT)
            {
                // delta is negative when shrinking, so the same addition also releases pins from
                // the side's used count.
                usedInChannels += delta;
            }
            else
            {
                usedOutChannels += delta;
            }

            // Dante streams also appear in the IDE tree view, which is refreshed after their size
            // changes.
            if (chg is DanteRx || chg is DanteTx)
            {
                IDEForm.Instance.RefreshTreeView(true, false);
            }
        }

        /// <summary>
        /// Adds user-chosen pins to an existing composite stream. It uses the same Dante flow
        /// confirmation as ChangeChannelCount and the same pin listing as EditCompositeChannels,
        /// except that AmpLink outputs keep the "Ch " base name. The selection goes to
        /// AddChannelsToCardStream under the view-update bypass, and its length is added to the
        /// side's used counter. Cancel or a missing variable slot leaves everything unchanged.
        /// </summary>
        public void AddCompositeChannels(PortAlign portAlign, CompositeAudioStream stream)
        {
            IONode node = stream.GetCompositeNode();

            // confirm severing routes
            if (node is DanteTx)
            {
                if (DanteRouteManager.Instance.IsDarTx(node as DanteTx) && DanteRouteManager.Instance.HasFixedChannelPeers(node as DanteTx))
                {
                    string message = "flow to fixed channel peers will be severed if you continue";
                    if (MessageBox.Show(IDEForm.Instance, message, "Flow Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            else
                if (node is DanteRx)
            {
                CreatorProperty peer = node.GetProperty("peerTxNodeID");

                if (peer != null)
                {
                    string value = peer.GetValue().ToString();
                    if (!value.Equals(string.Empty) && !value.Equals("000000"))
                    {
                        string message = "flow will be severed if you continue";
                        if (MessageBox.Show(IDEForm.Instance, message, "Flow Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                }
            }

            // The dialog title includes the card label from the card manager, for example "Select
            // Channels for <label> Input Module".
            CompositeChannelEditor channelEditor = new CompositeChannelEditor();

            NumChannelsAvailable(portAlign);
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            if (pinCount == 0) return;
            string sidePortDescriptor = (portAlign == PortAlign.LEFT) ? "Input" : "Output";
            string cardLabel = OwnerDsp.expansionCardManager.GetVariableCardLabel(card_type);
            channelEditor.Text = "Select Channels for " + cardLabel + " " + sidePortDescriptor + " Module";
            // composite ends up holding the last DigitalStream scanned on this side, not
            // necessarily the stream being extended; its owning DSP is used later to clear the
            // undo stack.
            DigitalStream composite = null;
            int numStreams = NumCardStreams(portAlign);
            string[] chanNames = new string[pinCount];
            bool[] usedFlags = new bool[pinCount];
            string baseName = "Ch ";
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type) || ExpansionCardFactory.Instance.IsVariableDante(card_type))
            {
                baseName = sidePortDescriptor + " ";
            }
            for (int i = 0; i < pinCount; ++i)
            {
                chanNames[i] = baseName + (i + 1);
                usedFlags[i] = false;
            }
            for (int j = 0; j < numStreams; ++j)
            {
                CardStream cardStream = GetStream(portAlign, j);
                if (cardStream != null)
                {
                    composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        // get here pin index for base
                        int pinIndex = composite.PinIndex;
                        
                        //     get the stream count
                        int streamCount = composite.StreamCount;
                        //     check that count number of card properties exist
                        for (int k = 1; k <= streamCount; ++k)
                        {
                            string propertyName = "cardPin" + k;
                            // Int16.Parse throws if a cardPin value is not an integer, unlike the
                            // TryParse used in EditCompositeChannels.
                            Int16 chanIndex = Int16.Parse(composite.GetProperty(propertyName).GetValue().ToString());

                            chanNames[chanIndex] = (string)composite.GetProperty("label" + k).GetValue();
                            usedFlags[chanIndex] = true;
                        }
                    }
                }
            }
            channelEditor.SetCapacity(pinCount);
            for (int i = 0; i < pinCount; ++i)
            {
                channelEditor.AddItem(i + 1, chanNames[i], usedFlags[i]);
            }
            if (channelEditor.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int slotIndex = OwnerDsp.expansionCardManager.GetVariableSlotIndex(card_type);
            if (slotIndex < 0)
            {
                return;
            }
            // The selected pins are passed to the card manager as they come from the editor.
            int[] newGroupList = channelEditor.GetSelectionList();

            OwnerDsp.SetProjectViewUpdateBypassState(true);

            OwnerDsp.expansionCardManager.AddChannelsToCardStream(slotIndex, newGroupList, portAlign, stream);

            OwnerDsp.SetProjectViewUpdateBypassState(false);

            // After this change the owning DSP's undo stack is cleared rather than recorded; this
            // is skipped when no composite was found on the side.
            if (composite != null)
            {
                composite.OwnerDSP.ClearUndoStack();
            }
            // The used counter grows by the number of selected pins, matching how
            // EditCompositeChannels counts a new stream.
            if (portAlign == PortAlign.LEFT)
            {
                usedInChannels += newGroupList.Length;
            }
            else
            {
                usedOutChannels += newGroupList.Length;
            }
        }

        /// <summary>
        /// Lets the user move a Dante transmitter's channels to a different set of output pins
        /// without changing how many it has. It returns the chosen pin list, or null if the node is
        /// not a DanteTx, the dialog is cancelled or the selection size differs. The stream itself
        /// is not modified here.
        /// </summary>
        public int[] ReselectCompositeChannels(CompositeAudioStream stream)
        {
            PortAlign portAlign = PortAlign.RIGHT;

            IONode node = stream.GetCompositeNode();

            // Only transmitters can be reselected, and they are always on the output (RIGHT) side.
            if(!(node is DanteTx))
            {
                return null;
            }

            CompositeChannelEditor channelEditor = new CompositeChannelEditor();

            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);

            string cardLabel = OwnerDsp.expansionCardManager.GetVariableCardLabel(card_type);
            string sidePortDescriptor = (portAlign == PortAlign.LEFT) ? "Input" : "Output";

            channelEditor.Text = "Reselect Channels for " + cardLabel + " " + sidePortDescriptor + " Module";

            DigitalStream composite = null;
            int numStreams = NumCardStreams(portAlign);
            string[] chanNames = new string[pinCount];
            bool[] usedFlags = new bool[pinCount];
            string baseName = "Ch ";
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type) || ExpansionCardFactory.Instance.IsVariableDante(card_type))
            {
                baseName = sidePortDescriptor + " ";
            }
            for (int i = 0; i < pinCount; ++i)
            {
                chanNames[i] = baseName + (i + 1);
                usedFlags[i] = false;
            }
            for (int j = 0; j < numStreams; ++j)
            {
                CardStream cardStream = GetStream(portAlign, j);
                if (cardStream != null)
                {
                    composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        // get here pin index for base
                        int pinIndex = composite.PinIndex;

                        //     get the stream count
                        int streamCount = composite.StreamCount;

                        //     check that count number of card properties exist
                        for (int k = 1; k <= streamCount; ++k)
                        {
                            string propertyName = "cardPin" + k;
                            Int16 chanIndex = Int16.Parse(composite.GetProperty(propertyName).GetValue().ToString());

                            chanNames[chanIndex] = (string)composite.GetProperty("label" + k).GetValue();
                            // Pins owned by the node being reselected are shown as free so the
                            // user can keep or release them; pins of every other composite stay
                            // marked as used.
                            usedFlags[chanIndex] = (composite == node) ? false : true;
                        }
                    }
                }
            }

            // set dialog state
            channelEditor.SetCapacity(pinCount);
            // The editor is capped at the node's current channel count, and
            // GetLimitedSelectionList is asked for the same number.
            int originalCount = (node as DigitalStream).StreamCount;
            channelEditor.SetChannelLimit(originalCount);
            for (int i = 0; i < pinCount; ++i)
            {
                channelEditor.AddItem(i + 1, chanNames[i], usedFlags[i]);
            }

            if (channelEditor.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            int[] newGroupList = channelEditor.GetLimitedSelectionList(originalCount);
            if (newGroupList == null)
            {
                return null;
            }
            // A selection shorter than the original count is rejected, so the returned list always
            // has the node's StreamCount entries.
            if (newGroupList.Length != (node as DigitalStream).StreamCount)
            {
                return null;
            }

            return newGroupList;
        }

        /// <summary>
        /// Reports whether a side still has unused pins, by comparing the used counter to the
        /// factory pin count. Example: 8 pins with 8 used gives false.
        /// </summary>
        public override bool HasCapacity(PortAlign portAlign)
        {
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            if (portAlign == PortAlign.LEFT)
            {
                return (usedInChannels < pinCount);
            }
            else
            {
                if (portAlign == PortAlign.RIGHT)
                {
                    return (usedOutChannels < pinCount);
                }
            }
            // Alignments other than LEFT or RIGHT are reported as having capacity.
            return true;
        }

        /// <summary>
        /// Free pins on a side, computed as the factory pin count minus the used counter; 0 for any
        /// other alignment.
        /// </summary>
        protected int NumChannelsAvailable(PortAlign portAlign)
        {
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            if (portAlign == PortAlign.LEFT)
            {
                return (pinCount - usedInChannels);
            }
            else if (portAlign == PortAlign.RIGHT)
            {
                return (pinCount - usedOutChannels);
            }

            return 0;
        }

        /// <summary>
        /// Builds the netlist line for a card that uses variable streams. It refreshes the per-pin
        /// arrays from the live streams, then writes, in order: the labels, "}(slot as 4
        /// digits)=CARDNAME", a "{slot" header with optional counts and properties, one ":{...}"
        /// entry per input and output pin, an optional tail, and a closing ";". Example: slot 3 is
        /// written as "(0003)".
        /// </summary>
        public string SerializeVariableNetList(int slotIndex)
        {
            int numInputStreams = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, card_type);
            int numOutputStreams = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, card_type);

            // The output pin count is adjusted by the owning DSP before the arrays are built, so
            // arrays, labels and per-pin entries all use the adjusted count.
            numOutputStreams = OwnerDsp.AdjustOutputPinCountForNetlist(card_type, numOutputStreams);
            bool hasSubscriptions = false;
            // Arrays are built only when missing and then overwritten from the streams; pins not
            // covered by any stream keep their default or previously loaded values.
            if (numInputStreams > 0)
            {
                hasSubscriptions = ExpansionCardFactory.UsesSubscriptions(card_type);
                if (inputLevelArray == null)
                {
                    InitializeCardInputArrays(numInputStreams, hasSubscriptions);
                }
                if (input_streams != null)
                {
                    OverlayInputArraysWithStreamData();
                }
            }
            string netListValue = "";

            bool includesInCount, includesOutCount;
            ExpansionCardFactory.Instance.IncludesChannelCount(card_type, out includesInCount, out includesOutCount);
            bool expectsLabelsByChannel = ExpansionCardFactory.Instance.ExpectsNetlistLabelsByChannel(card_type);
            int numTailInputStreams = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.LEFT, card_type);
            int numTailOutputStreams = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.RIGHT, card_type);

            if (numOutputStreams > 0)
            {
                if (outputLevelArray == null)
                {
                    InitializeCardOutputArrays(numOutputStreams);
                }
                if (output_streams != null)
                {
                    OverlayOutputArraysWithStreamData();
                }
            }

            netListValue += "{";
            // Per-channel labels are quoted and comma-separated, inputs first, then outputs.
            // Example: 2 inputs and 1 output give "In 1","In 2","Out 1" with one comma between the
            // two groups.
            if (expectsLabelsByChannel)
            {
                // input pin index
                if (numInputStreams > 0)
                {
                    for (int k = 0; k < numInputStreams - 1; ++k)
                    {
                        netListValue = netListValue + '\"' + inputLabelArray[k] + "\",";
                    }
                    netListValue = netListValue + '\"' + inputLabelArray[numInputStreams - 1] + '\"';
                    if (numOutputStreams > 0)
                    {
                        netListValue += ",";
                    }
                }
                if (numOutputStreams > 0)
                {
                    for (int k = 0; k < numOutputStreams - 1; ++k)
                    {
                        netListValue = netListValue + '\"' + outputLabelArray[k] + "\",";
                    }
                    netListValue = netListValue + '\"' + outputLabelArray[numOutputStreams - 1] + '\"';
                }
            }
            else
            {
                // Netlist Serialize
                NetworkNode.InputOutputLabels labels = OwnerDsp.GetSoipSlotLabels(slotIndex);
                // Otherwise the labels come from the owning DSP's slot labels; each is quoted and
                // all are joined with commas, and no labels are written when the DSP returns null.
                if (labels != null)
                {
                    netListValue += string.Join(",", labels.All.Select(x => $"\"{x}\""));
                }
            }

            string cardName = ExpansionCardFactory.SerializeIOCardTypeForModule(card_type);
            // adjust card name
            cardName = OwnerDsp.AdjustCardNameForNetlist(cardName);
            // On DSPs that Utils reports as Redline or Inferno, a DANTE card is written as
            // DANTE_MODULE.
            if (cardName.Equals("DANTE") && Utils.IsRedlineOrInferno(OwnerDsp))
            {
                cardName = "DANTE_MODULE";
            }
            netListValue = netListValue + "}(" + slotIndex.ToString("0000") + ")=" + cardName;
            netListValue += "{" + slotIndex;
            if (includesInCount)
            {
                netListValue += "," + numInputStreams;
            }
            if (includesOutCount)
            {
                netListValue += "," + numOutputStreams;
            }
            // AmpLink types close the header immediately. Other types append the header property
            // string, which carries its own closing brace, as
            // SerializeDummyNetListHeaderProperties shows.
            if (card_type != NetworkNode.IOCardType.AMPLINK_64 
                && !PortHelper.IsAmplinkADATCardOut(card_type)
                )
            {
                string propertyString = SerializeNetListHeaderProperties();
                if (propertyString.Length > 0)
                {
                    netListValue = netListValue + "," + propertyString;
                }
            }
            else
            {
                netListValue += "}";
            }

            // Each input pin is written as ":{level,mute,0}", plus a quoted subscription field on
            // subscription cards. Levels use "0.0", so -6 becomes "-6.0", and mute is written as O
            // when set and F otherwise.
            for (int i= 0; i<numInputStreams; ++i)
            {
                netListValue += ":{";
                netListValue = netListValue + ((double)(inputLevelArray[i])).ToString("0.0") + ",";
                netListValue += inputMuteArray[i] ? "O," : "F,";
                netListValue += "0";
                if (hasSubscriptions)
                {
                    string powerOnSubscription = powerOnSubscriptionArray[i];
                    // An empty power-on subscription is written as "0;". Example: pin 0 with no
                    // subscription adds ,"1;0;" using the 1-based pin number.
                    if (powerOnSubscription.Equals(""))
                    {
                        powerOnSubscription = "0;";
                    }
                    netListValue = netListValue + ",\"" + (i + 1) + ";" + powerOnSubscription + "\"";
                }
                netListValue += "}";
            }
            // Each output pin is written as ":{level,mute,polarity}", with the same O/F flag
            // encoding.
            for (int i = 0; i <numOutputStreams; ++i)
            {
                netListValue += ":{";
                netListValue = netListValue + ((double)(outputLevelArray[i])).ToString("0.0") + ",";
                netListValue += (outputMuteArray[i] ? "O," : "F,");
                netListValue += polarityArray[i] ? "O" : "F";
                netListValue += "}";
            }

            // Per-channel tails add ":{0,0}" for every pin. The default tail uses the factory's
            // default stream counts instead and writes output entries as ":{0,1}".
            if (ExpansionCardFactory.Instance.IncludeCardPropertiesInNetList(card_type))
            {
                if (ExpansionCardFactory.Instance.ExpectsNetlistTailByChannel(card_type))
                {
                    for (int i = 1; i <= numInputStreams; ++i)
                    {
                        netListValue += ":{0,0}";
                    }
                    for (int i = 1; i <= numOutputStreams; ++i)
                    {
                        netListValue += ":{0,0}";
                    }
                }
                else
                {
                    for (int i = 0; i < numTailInputStreams; ++i)
                    {
                        netListValue += ":{0,0}";
                    }
                    for (int i = 0; i < numTailOutputStreams; ++i)
                    {
                        netListValue += ":{0,1}";
                    }
                }
            }
            netListValue = netListValue + ";";
            return netListValue;
        }

        /// <summary>
        /// Header fields written when a variable card has no stream to supply them: an empty name,
        /// a fixed IP field, an empty DNS suffix, an empty device name, a 0 static flag and the LED
        /// flag O. The trailing "}" closes the header. Variable analog and AmpLink ADAT output
        /// cards get an empty string instead.
        /// </summary>
        public string SerializeDummyNetListHeaderProperties()
        {
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type))
            {
                return "";
            }
            else if (PortHelper.IsAmplinkADATCardOut(card_type))
            {
                return "";
            }
            string netListValue = string.Empty;
            netListValue += "\"\",";
            // ip address
            netListValue = netListValue + "192.168.0.100" + ",";
            // ip dns suffix
            netListValue += ",";
            // device name
            netListValue += "\"\",";
            // ip static
            netListValue += "0,";
            // leds
            netListValue += "O}";

            return netListValue;
        }

        /// <summary>
        /// Same arithmetic as NumChannelsAvailable, exposed publicly; this returns 0 for other
        /// alignments, whereas HasCapacity returns true for them.
        /// </summary>
        public int GetCapacity(PortAlign portAlign)
        {
            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            if (portAlign == PortAlign.LEFT)
            {
                return (pinCount - usedInChannels);
            }
            else
            {
                if (portAlign == PortAlign.RIGHT)
                {
                    return (pinCount - usedOutChannels);
                }
            }
            return 0;
        }

        /// <summary>
        /// Proposes a label for a variable Dante stream: the lowest "Dante n" (n from 1 to 100)
        /// that no other stream on the same side ends with. Listener streams are checked against
        /// inputs and talker streams against outputs. Example: existing "Dante 1" and "Dante 3"
        /// give "Dante 2".
        /// </summary>
        public string GetDefaultLabel(DigitalStream block)
        {
            if (!ExpansionCardFactory.Instance.IsVariableDante(card_type))
            {
                // should not get here
                return "Orphan";
            }
            // infer dante unused stream label
            string prefix = "Dante ";
            if (block is ListenerStream)
            {
                // RX
                for (int label_index = 1; label_index <= 100; ++label_index)
                {
                    string probe_name = prefix + label_index;
                    bool match_found = false;
                    // need to search the existing port names
                    foreach (CardStream cs in this.input_streams)
                    {
                        if (cs != null)
                        {
                            IONode card_stream = cs.GetCompositeNode();
                            if (card_stream != null) // defensive purposes
                            {
                                // Matching is by suffix, so a label such as "Rack Dante 2" also
                                // takes number 2, while "Dante 12" does not take number 2.
                                if (card_stream.LabelString.EndsWith(probe_name))
                                {
                                    // check to see that we are not checking self
                                    if (card_stream != block)
                                    {
                                        // The stream being named is skipped, so it can keep the
                                        // number it already has.
                                        match_found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (match_found == false)
                    {
                        return probe_name;
                    }
                }
            }
            else if (block is TalkerStream)
            {
                // The talker branch uses the same search against the output streams.
                for (int label_index = 1; label_index <= 100; ++label_index)
                {
                    string probe_name = prefix + label_index;
                    bool match_found = false;
                    // need to search the existing port names
                    foreach (CardStream cs in this.output_streams)
                    {
                        if (cs != null)
                        {
                            IONode card_stream = cs.GetCompositeNode();
                            if (card_stream != null) // defensive purposes
                            {
                                if (card_stream.LabelString.EndsWith(probe_name))
                                {
                                    {
                                        if (card_stream != block)
                                        {
                                            match_found = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (match_found == false)
                    {
                        return probe_name;
                    }
                }
            }
            // Reached for non-Dante cards, for blocks that are neither listeners nor talkers, or
            // when all 100 numbers are taken.
            return "Orphan";
        }

        /// <summary>
        /// Builds the netlist for variable analog cards as a series of four-pin slot entries. Each
        /// entry is "{4 labels}(000N)=STD4IN{N,4}" or "=OUT{N,4}" followed by four channel entries
        /// and ";". The switch sets how many input, output, filler and extra slots each card type
        /// has. Card types missing from the switch produce an empty string.
        /// </summary>
        public string SerializeAnalogNetList(int slotIndex)
        {
            int numInputStreams = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, card_type);
            int numOutputStreams = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, card_type);

            // Input arrays are created without subscriptions, so the phantom-power and gain arrays
            // read below exist when this method creates them.
            if (numInputStreams > 0)
            {
                bool hasSubscriptions = false;
                if (inputLevelArray == null)
                {
                    InitializeCardInputArrays(numInputStreams, hasSubscriptions);
                }
                if (input_streams != null)
                {
                    OverlayInputArraysWithStreamData();
                }
            }
            if (numOutputStreams > 0)
            {
                if (outputLevelArray == null)
                {
                    InitializeCardOutputArrays(numOutputStreams);
                }
                if (output_streams != null)
                {
                    OverlayOutputArraysWithStreamData();
                }
            }
            string netListValue = "";

            bool includesInCount, includesOutCount;
            ExpansionCardFactory.Instance.IncludesChannelCount(card_type, out includesInCount, out includesOutCount);
            bool expectsLabelsByChannel = ExpansionCardFactory.Instance.ExpectsNetlistLabelsByChannel(card_type);
            int numTailInputStreams = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.LEFT, card_type);
            int numTailOutputStreams = ExpansionCardFactory.Instance.GetDefaultStreamCount(PortAlign.RIGHT, card_type);

            // wanPanelRows sets how many entries are followed by a line break: "\r\n" is added
            // only while slotNum is below it.
            int numInputSlots = 0, numOutputSlots = 0, numExtraInputSlots = 0, numExtraOutputSlots = 0, numFillerSlots = 0, wanPanelRows = 4;

            // Example for ANALOG12_4: slot 1 holds input pins 0-3, slot 2 output pins 0-3, and
            // slots 3 and 4 hold input pins 4-7 and 8-11; with 4 rows, breaks follow slots 1 to 3.
            switch(card_type)
            {
                case NetworkNode.IOCardType.ANALOG12_8:
                    numOutputSlots = 2;
                    numExtraInputSlots = 3;
                    wanPanelRows = 5;
                    break;
                case NetworkNode.IOCardType.ANALOG12_4:
                    numInputSlots = 1;
                    numOutputSlots = 1;
                    numExtraInputSlots = 2;
                    break;
                case NetworkNode.IOCardType.ANALOG16_0:
                    numInputSlots = 4;
                    break;
                case NetworkNode.IOCardType.ANALOG4_12:
                    numInputSlots = 1;
                    numOutputSlots = 3;
                    break;
                case NetworkNode.IOCardType.ANALOG8_8:
                    numInputSlots = 1;
                    numOutputSlots = 1;
                    numExtraInputSlots = 1;
                    numExtraOutputSlots = 1;
                    break;
                // For ANALOG4_4: slot 1 holds output pins 0-3, filler slot 2 is skipped, and slot
                // 3 holds input pins 0-3; with 3 rows, only slot 1 is followed by a line break.
                case NetworkNode.IOCardType.ANALOG4_4:
                    numOutputSlots = 1;
                    numFillerSlots = 1;
                    numExtraInputSlots = 1;
                    wanPanelRows = 3;
                    break;
            }

            // Input Pin Index
            int slotNum = 1;

            // Slot numbers run on across all groups in this order: inputs, outputs, filler, extra
            // inputs, extra outputs.
            for (int i = 0; i < numInputSlots; ++i)
            {                
                int numInputNibbleChannels;
                int inputChannelOffset;
                string netListValueInput = "";
                // Only slot 1 is written without a "SLOT" prefix; for the slot numbers the switch
                // reaches (1 to 5), "(000" + slotNum always gives four digits.
                if (slotNum == 1)
                {
                    netListValueInput += "{";
                }
                else
                {
                    netListValueInput = netListValueInput + "SLOT" + slotNum + "{";
                }
                for (int j = 0; j < 3; j++)
                {
                    netListValueInput = netListValueInput + '\"' + inputLabelArray[(i * 4) + j] + "\",";
                }
                netListValueInput = netListValueInput + '\"' + inputLabelArray[(i * 4) + 3] + "\"}";
                netListValueInput = netListValueInput + "(000" + slotNum + ")=STD4IN{" + slotNum + ",4}";
                inputChannelOffset = i * 4;
                // Each input channel is written as ":{L,gain,level,mute,phantom}", with the gain
                // converted by Input.SerializeRedlineGainTypeToNetListString.
                for (numInputNibbleChannels = 0; numInputNibbleChannels < 4; ++numInputNibbleChannels)
                {
                    netListValueInput += ":{";
                    netListValueInput += "L,";
                    netListValueInput = netListValueInput + Norvivex.Creator.Nodes.Input.SerializeRedlineGainTypeToNetListString(redlineGainTypeArray[inputChannelOffset]) + ",";
                    netListValueInput = netListValueInput + ((double)inputLevelArray[inputChannelOffset]).ToString("0.0") + ",";
                    netListValueInput += (inputMuteArray[inputChannelOffset] ? "O," : "F,");
                    netListValueInput += phantomPwrArray[inputChannelOffset] ? "O" : "F";
                    netListValueInput += "}";
                    ++inputChannelOffset;
                }
                netListValue = netListValue + netListValueInput + ";";
                // The break test uses the slot number before it is incremented.
                if (slotNum < wanPanelRows)
                {
                    netListValue = netListValue + "\r\n";
                }
                slotNum++;
            }
            // Output PinIndex
            for (int i = 0; i < numOutputSlots; ++i)
            {
                // Output slots write ":{level,mute,polarity}" per channel; unlike inputs, there is
                // no gain or phantom field.
                int numOutputNibbleChannels;
                int outputChannelOffset;
                string netListValueOutput = "";
                if (slotNum == 1)
                {
                    netListValueOutput += "{";
                }
                else
                {
                    netListValueOutput = netListValueOutput + "SLOT" + slotNum + "{";
                }
                for (int j = 0; j < 3; j++)
                {
                    netListValueOutput = netListValueOutput + '\"' + outputLabelArray[(i * 4) + j] + "\",";
                }
                netListValueOutput = netListValueOutput + '\"' + outputLabelArray[(i * 4) + 3] + "\"}";
                netListValueOutput = netListValueOutput + "(000" + slotNum + ")=OUT{" + slotNum + ",4}";
                outputChannelOffset = i * 4;
                for (numOutputNibbleChannels = 0; numOutputNibbleChannels < 4; ++numOutputNibbleChannels)
                {
                    netListValueOutput += ":{";
                    netListValueOutput = netListValueOutput + ((double)outputLevelArray[outputChannelOffset]).ToString("0.0") + ",";
                    netListValueOutput += (outputMuteArray[outputChannelOffset] ? "O," : "F,");
                    netListValueOutput += polarityArray[outputChannelOffset] ? "O" : "F";
                    netListValueOutput += "}";
                    ++outputChannelOffset;
                }
                netListValue = netListValue + netListValueOutput + ";";
                if (slotNum < wanPanelRows)
                {
                    netListValue = netListValue + "\r\n";
                }
                slotNum++;
            }
            // SKIP FILLER SLOTS
            slotNum += numFillerSlots;

            // Input PinIndex
            for (int i = 0; i < numExtraInputSlots; ++i)
            {
                int numInputNibbleChannels;
                int inputChannelOffset;
                string netListValueInput = "";
                // Extra input slots continue the input array after the main input slots. Example:
                // ANALOG12_8 has no main input slots, so its three extra slots cover input pins
                // 0-3, 4-7 and 8-11.
                int index = numInputSlots + i;
                if (slotNum == 1)
                {
                    netListValueInput += "{";
                }
                else
                {
                    netListValueInput = netListValueInput + "SLOT" + slotNum + "{";
                }
                for (int j = 0; j < 3; j++)
                {
                    netListValueInput = netListValueInput + '\"' + inputLabelArray[(index * 4) + j] + "\",";
                }
                netListValueInput = netListValueInput + '\"' + inputLabelArray[(index * 4) + 3] + "\"}";
                netListValueInput = netListValueInput + "(000" + slotNum + ")=STD4IN{" + slotNum + ",4}";
                inputChannelOffset = index * 4;
                for (numInputNibbleChannels = 0; numInputNibbleChannels < 4; ++numInputNibbleChannels)
                {
                    netListValueInput += ":{";
                    netListValueInput += "L,";
                    netListValueInput = netListValueInput + Norvivex.Creator.Nodes.Input.SerializeRedlineGainTypeToNetListString(redlineGainTypeArray[inputChannelOffset]) + ",";
                    netListValueInput = netListValueInput + ((double)inputLevelArray[inputChannelOffset]).ToString("0.0") + ",";
                    netListValueInput += (inputMuteArray[inputChannelOffset] ? "O," : "F,");
                    netListValueInput += phantomPwrArray[inputChannelOffset] ? "O" : "F";
                    netListValueInput += "}";
                    ++inputChannelOffset;
                }
                netListValue = netListValue + netListValueInput + ";";
                if (slotNum < wanPanelRows)
                {
                    netListValue = netListValue + "\r\n";
                }
                slotNum++;
            }
            // Output PinIndex
            for (int i = 0; i < numExtraOutputSlots; ++i)
            {
                int numOutputNibbleChannels;
                int outputChannelOffset;
                string netListValueOutput = "";
                // Extra output slots likewise continue after the main output slots; only ANALOG8_8
                // has one, covering output pins 4-7.
                int index = numOutputSlots + i;
                if (slotNum == 1)
                {
                    netListValueOutput += "{";
                }
                else
                {
                    netListValueOutput = netListValueOutput + "SLOT" + slotNum + "{";
                }
                for (int j = 0; j < 3; j++)
                {
                    netListValueOutput = netListValueOutput + '\"' + outputLabelArray[(index * 4) + j] + "\",";
                }
                netListValueOutput = netListValueOutput + '\"' + outputLabelArray[(index * 4) + 3] + "\"}";
                netListValueOutput = netListValueOutput + "(000" + slotNum + ")=OUT{" + slotNum + ",4}";
                outputChannelOffset = index * 4;
                for (numOutputNibbleChannels = 0; numOutputNibbleChannels < 4; ++numOutputNibbleChannels)
                {
                    netListValueOutput += ":{";
                    netListValueOutput = netListValueOutput + ((double)outputLevelArray[outputChannelOffset]).ToString("0.0") + ",";
                    netListValueOutput += (outputMuteArray[outputChannelOffset] ? "O," : "F,");
                    netListValueOutput += polarityArray[outputChannelOffset] ? "O" : "F";
                    netListValueOutput += "}";
                    ++outputChannelOffset;
                }
                netListValue = netListValue + netListValueOutput + ";";
                if (slotNum < wanPanelRows)
                {
                    netListValue = netListValue + "\r\n";
                }
                slotNum++;
            }
            return netListValue;
        }

        /// <summary>
        /// Runs after a project is read. It initializes each stream, then numbers the composite
        /// port labels consecutively across all streams on a side, starting again from zero for
        /// each side. Example: input streams with 2 and 3 channels get offsets 0 and 2. Null slots
        /// are skipped and add nothing to the count.
        /// </summary>
        public void DoPostReadInitialization()
        {
            int portAccumulator = 0;
            int numLeftStreams = NumCardStreams(PortAlign.LEFT);
            int numRightStreams = NumCardStreams(PortAlign.RIGHT);
            for (int i = 0; i < numLeftStreams; ++i)
            {
                CardStream cardStream = input_streams[i];
                if (cardStream != null)
                {
                    cardStream.DoPostReadInitialization();

                    // Input streams relabel their RIGHT-aligned ports and output streams their
                    // LEFT-aligned ones, which is the opposite of the side each stream sits on.
                    cardStream.UpdateCompositePortLabels(PortAlign.RIGHT, portAccumulator);
                    int currentLabelCount = cardStream.GetNumChannels();
                    portAccumulator += currentLabelCount;
                }
            }
            portAccumulator = 0;
            for (int i = 0; i < numRightStreams; ++i)
            {
                CardStream cardStream = output_streams[i];
                if (cardStream != null)
                {
                    cardStream.DoPostReadInitialization();

                    cardStream.UpdateCompositePortLabels(PortAlign.LEFT, portAccumulator);
                    int currentLabelCount = cardStream.GetNumChannels();
                    portAccumulator += currentLabelCount;
                }
            }
        }

        /// <summary>
        /// Takes the header property string from the first input slot if it is filled, else from
        /// the first output slot. Only slot 0 of each side is consulted.
        /// </summary>
        String SerializeNetListHeaderProperties()
        {
            if(input_streams != null && (input_streams.Length != 0))
            {
                if(input_streams[0] != null)
                {
                    return input_streams[0].SerializeNetListHeaderProperties();
                }
            }
            if(output_streams != null && (output_streams.Length != 0))
            {
                if(output_streams[0] != null)
                {
                    return output_streams[0].SerializeNetListHeaderProperties();
                }
            }
            // With no stream to ask, an initially unpopulated variable card falls back to the
            // fixed dummy header; anything else gets an empty string.
            if (IsInitiallyUnpopulatedVariableCard())
            {
                return SerializeDummyNetListHeaderProperties();
            }
            return "";
        }

        /// <summary>
        /// Chooses the netlist format: variable analog cards, then cards the factory says use
        /// variable streams, then the fixed format built below from each stream's own serializers.
        /// </summary>
        public override string SerializeNetList(int slotIndex)
        {
            if (ExpansionCardFactory.Instance.IsVariableAnalog(card_type))
            {
                return SerializeAnalogNetList(slotIndex);
            }
            else if (ExpansionCardFactory.Instance.UsesVariableStreams(card_type, OwnerDsp))
            {
                return SerializeVariableNetList(slotIndex);
            }

            string netListValue = "";
            // A card with no stream slots at all contributes nothing to the netlist.
            if ((input_streams.Length + output_streams.Length) == 0)
            {
                return netListValue;
            }

            bool includesInCount, includesOutCount;
            ExpansionCardFactory.Instance.IncludesChannelCount(card_type, out includesInCount, out includesOutCount);
            int inChannels = 0;
            int outChannels = 0;
            netListValue += "{";
            // SURROUND writes only the first input stream's names, data and receive block,
            // matching the layout, which shows only that stream.
            if (card_type == NetworkNode.IOCardType.SURROUND)
            {
                netListValue = netListValue + input_streams[0].ChannelNames(PortAlign.LEFT);
            }
            else
            {
                for (int i = 0; i < input_streams.Length; ++i)
                {
                    if (i > 0)
                    {
                        netListValue += ",";
                    }
                    netListValue = netListValue + input_streams[i].ChannelNames(PortAlign.LEFT);
                    if (includesInCount)
                    {
                        inChannels += input_streams[i].GetNumChannels();
                    }
                }
            }

            // A single comma separates the input names from the output names when both sides have
            // streams.
            if (input_streams.Length >= 1 && output_streams.Length >= 1)
            {
                netListValue += ",";
            }

            for (int i = 0; i < output_streams.Length; ++i)
            {
                if (i > 0)
                {
                    netListValue += ",";
                }
                netListValue = netListValue + output_streams[i].ChannelNames(PortAlign.RIGHT);
                if (includesOutCount)
                {
                    outChannels += output_streams[i].GetNumChannels();
                }
            }

            string cardName = ExpansionCardFactory.SerializeIOCardTypeForModule(card_type);
            if(cardName.Equals("DANTE") && Utils.IsRedlineOrInferno(OwnerDsp))
            {
                cardName = "DANTE_MODULE";
            }

            netListValue = netListValue + "}(" + slotIndex.ToString("0000") + ")=" + cardName;
            netListValue += "{" + slotIndex;
            if (includesInCount)
            {
                netListValue += "," + inChannels;
            }
            if (includesOutCount)
            {
                netListValue += "," + outChannels;
            }
            // When there is no header property string, SURROUND, PSTN, USB and AmpLink ADAT output
            // cards close the header with "}" here.
            string propertyString = SerializeNetListHeaderProperties();
            if (propertyString.Length > 0)
            {
                netListValue = netListValue + "," + propertyString;
            }
            else if (card_type == NetworkNode.IOCardType.SURROUND)
            {
                netListValue += "}";
            }
            else if (card_type == NetworkNode.IOCardType.PSTN)
            {
                netListValue += "}";
            }
            else if (card_type == NetworkNode.IOCardType.USB)
            {
                netListValue += "}";
            }
            else if (PortHelper.IsAmplinkADATCardOut(card_type))
            {
                netListValue += "}";
            }

            // After the header come all channel data blocks (inputs, then outputs), then the
            // receive blocks for inputs and the transmit blocks for outputs.
            if (card_type == NetworkNode.IOCardType.SURROUND)
            {
                netListValue += input_streams[0].ChannelData(PortAlign.LEFT);
            }
            else
            {
                foreach (CardStream cardStream in input_streams)
                {
                    netListValue += cardStream.ChannelData(PortAlign.LEFT);
                }
            }
            foreach (CardStream cardStream in output_streams)
            {
                netListValue += cardStream.ChannelData(PortAlign.RIGHT);
            }

            if (card_type == NetworkNode.IOCardType.SURROUND)
            {
                netListValue += input_streams[0].SerializeNetListRx();
            }
            else
            {
                foreach (CardStream cardStream in input_streams)
                {
                    netListValue += cardStream.SerializeNetListRx();
                }
            }

            foreach (CardStream cardStream in output_streams)
            {
                netListValue += cardStream.SerializeNetListTx();
            }

            netListValue = netListValue + ";";
            return netListValue;
        }

        /// <summary>
        /// Applies a loaded card property by name; when there is no property collection, or no
        /// property with that name, the value is ignored.
        /// </summary>
        protected override void DeserializeCardProperty(string name, string val)
        {
            if (cardProperties == null)
            {
                return;
            }
            CreatorProperty cardProperty = GetCardProperty(name);
            if (cardProperty == null)
            {
                return;
            }
            cardProperty.SetValue(val);
        }

        /// <summary>
        /// Builds only the array sets for sides that have pins; whether inputs get subscription
        /// arrays or phantom/gain arrays depends on the card type.
        /// </summary>
        public override void InitializeCardArrays(int inPins, int outPins)
        {
            if (inPins > 0)
            {
                bool usesSubscriptions = ExpansionCardFactory.UsesSubscriptions(card_type);
                InitializeCardInputArrays(inPins, usesSubscriptions);
            }
            if (outPins > 0)
            {
                InitializeCardOutputArrays(outPins);
            }
        }

        /// <summary>
        /// Resets the input arrays to their defaults: level 0.0, not muted, and labels "Input 1" to
        /// "Input n".
        /// </summary>
        private void InitializeCardInputArrays(int inPins, bool usesSubscriptions)
        {
            inputLevelArray = new float[inPins];
            inputLabelArray = new string[inPins];
            inputMuteArray = new bool[inPins];
            for (int i = 0; i < inPins; ++i)
            {
                inputLevelArray[i] = 0.0f;
                inputLabelArray[i] = "Input " + (i + 1);
                inputMuteArray[i] = false;
            }
            // Subscription cards get empty subscription strings; all other cards get phantom power
            // off and the _0dB gain type. Only one of these two sets is created per call.
            if (usesSubscriptions)
            {
                subscriptionArray = new string[inPins];
                powerOnSubscriptionArray = new string[inPins];
                for (int i = 0; i < inPins; ++i)
                {
                    subscriptionArray[i] = "";
                    powerOnSubscriptionArray[i] = "";
                }
            }
            else
            {
                phantomPwrArray = new bool[inPins];
                redlineGainTypeArray = new Norvivex.Creator.Nodes.Input.RedlineGainType[inPins];
                for (int i = 0; i < inPins; ++i)
                {
                    phantomPwrArray[i] = false;
                    redlineGainTypeArray[i] = Norvivex.Creator.Nodes.Input.RedlineGainType._0dB;
                }
            }
        }

        /// <summary>
        /// Copies each input stream's channel values into the per-pin arrays. Channel i of a
        /// composite lands at the pin named by its "cardPin{i+1}" property. Example: cardPin1 = 5
        /// and cardPin2 = 6 put channels 0 and 1 at pins 5 and 6. Pins not owned by any stream are
        /// left untouched.
        /// </summary>
        private void OverlayInputArraysWithStreamData()
        {
            if (inputLevelArray == null)
            {
                return;
            }
            bool usesSubscriptions = ExpansionCardFactory.UsesSubscriptions(card_type);
            foreach (CardStream cardStream in input_streams)
            {
                if (cardStream != null)
                {
                    DigitalStream composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        int pinIndex = composite.PinIndex;

                        for (int i = 0; i < cardStream.GetNumHiddenChannels(); ++i)
                        {
                            IONode portChannel = cardStream.GetChannel(i);
                            string propertyName = "cardPin" + (i + 1);
                            // A non-integer cardPin value makes Int16.Parse throw.
                            Int16 chanIndex = Int16.Parse(composite.GetProperty(propertyName).GetValue().ToString());
                            inputLabelArray[chanIndex] = (string)portChannel.GetProperty("label").GetValue();
                            CreatorProperty cardProperty = portChannel.GetProperty("level");
                            if (cardProperty != null)
                            {
                                string levelAsString = cardProperty.GetValue().ToString();
                                // Level is read from the property's string form and parsed as a
                                // double before being stored as a float.
                                double level = Double.Parse(levelAsString);
                                inputLevelArray[chanIndex] = (float)level;
                            }
                            inputMuteArray[chanIndex] = (bool)portChannel.GetProperty("mute").GetValue();
                            // Subscription values live on the composite as "subscription{n}" and
                            // "powerOnSubscription{n}". A pin beyond either array's length only
                            // logs a message, and the value is not stored.
                            if (usesSubscriptions)
                            {
                                if (chanIndex >= subscriptionArray.Length)
                                {
                                    Console.WriteLine("In CompositeAudioCard.overlayInputArraysWithStreamData: subscriptionArray length mismatch");
                                }
                                else
                                {
                                    cardProperty = composite.GetProperty("subscription" + (i + 1));
                                    if (cardProperty != null)
                                    {
                                        subscriptionArray[chanIndex] = (string)cardProperty.GetValue();
                                    }
                                }
                                if (chanIndex >= powerOnSubscriptionArray.Length)
                                {
                                    Console.WriteLine("In CompositeAudioCard.overlayInputArraysWithStreamData: powerOnSubscription Array length mismatch");
                                }
                                else
                                {
                                    cardProperty = composite.GetProperty("powerOnSubscription" + (i + 1));
                                    if (cardProperty != null)
                                    {
                                        powerOnSubscriptionArray[chanIndex] = (string)cardProperty.GetValue();
                                    }
                                }
                            }
                            else
                            {   //Redline
                                // Phantom power and gain come from the channel node itself, and
                                // each is copied only if that property exists.
                                cardProperty = portChannel.GetProperty("phantomPwr");
                                if (null != cardProperty)
                                {
                                    Boolean phantomPwr = (Boolean)cardProperty.GetValue();
                                    phantomPwrArray[chanIndex] = phantomPwr;
                                }

                                cardProperty = portChannel.GetProperty("gain");
                                if (null != cardProperty)
                                {
                                    Input.RedlineGainType redlineGainType = (Input.RedlineGainType)cardProperty.GetValue();
                                    redlineGainTypeArray[chanIndex] = redlineGainType;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies each output stream's channel values (label, level, mute, polarity) into the
        /// per-pin output arrays, using the composite's cardPin properties to find each channel's
        /// pin.
        /// </summary>
        private void OverlayOutputArraysWithStreamData()
        {
            if (outputLevelArray == null)
            {
                return;
            }
            bool isAmpLink = PortHelper.IsAmplinkADATCardOut(card_type);
            foreach (CardStream cardStream in output_streams)
            {
                if (cardStream != null)
                {
                    DigitalStream composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        int pinIndex = composite.PinIndex;
                        if (composite is OutputStream)
                        {
                            pinIndex = 0;   //Redline
                        }

                        for (int i = 0; i < cardStream.GetNumHiddenChannels(); ++i)
                        {
                            IONode portChannel = cardStream.GetChannel(i);
                            int pinPortIndex = portChannel.PinIndex + pinIndex;   //Redline
                            string propertyName = "cardPin" + (i + 1);
                            pinPortIndex = Int16.Parse(composite.GetProperty(propertyName).GetValue().ToString());

                            // AmpLink ADAT output labels get an "AmpLink-" prefix, and a leading
                            // "#" is kept when the composite's own label starts with one. Example:
                            // channel label "3" on composite "#Amp" becomes "#AmpLink-3".
                            if (isAmpLink)
                            {
                                string modifier = composite.LabelString.StartsWith("#") ? "#" : string.Empty;
                                outputLabelArray[pinPortIndex] = modifier + "AmpLink-" + (string)portChannel.GetProperty("label").GetValue();
                            }
                            else
                            {
                                outputLabelArray[pinPortIndex] = (string)portChannel.GetProperty("label").GetValue();
                            }
                            CreatorProperty cardProperty = portChannel.GetProperty("level");
                            if (cardProperty != null)
                            {
                                string levelAsString = cardProperty.GetValue().ToString();
                                double level = Double.Parse(levelAsString);
                                outputLevelArray[pinPortIndex] = (float)level;
                            }
                            outputMuteArray[pinPortIndex] = (bool)portChannel.GetProperty("mute").GetValue();
                            polarityArray[pinPortIndex] = (bool)portChannel.GetProperty("polarity").GetValue();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pin counts as attributes on the element the writer currently has open, then a
        /// Properties element holding each per-pin array in a fixed order. Card properties follow
        /// when the type has them and some stream can supply them. Arrays are created if missing
        /// and refreshed from the streams first, so the saved values match the live streams.
        /// </summary>
        public override void SerializeCardTo(XmlTextWriter writer)
        {
            int inPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, card_type);
            int outPins = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, card_type);

            bool hasCardProperties = ExpansionCardFactory.Instance.HasCardProperties(card_type);
            DigitalStream propertySource = GetAnyIOStream();
            bool hasSubscriptions = ExpansionCardFactory.UsesSubscriptions(card_type);

            writer.WriteAttributeString("inPins", inPins.ToString());
            writer.WriteAttributeString("outPins", outPins.ToString());
            writer.WriteStartElement("Properties");
            //  inputMuteArray
            //  inputLevelArray
            //  outputMuteArray
            //  outputLevelArray
            //  polarityArray
            //  inputLabelArray
            //  outputLabelArray
            //  subscriptionArray - STARNET only
            //  powerOnSubscriptionArray - STARNET only
            List<string> valueArray = new List<string>();
            string netListValue;

            if (inPins > 0)
            {
                if (inputLevelArray == null)
                {
                    InitializeCardInputArrays(inPins, hasSubscriptions);
                }
                if (input_streams != null)
                {
                    OverlayInputArraysWithStreamData();
                }
                // Bools are written with ToString as "True" or "False", which is the form
                // SetVariableProperty compares against when they are read back.
                valueArray.Clear();
                for (int i = 0; i < inPins; ++i)
                {
                    valueArray.Add(inputMuteArray[i].ToString());
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "inputMuteArray", netListValue);
                valueArray.Clear();
                for (int i = 0; i < inPins; ++i)
                {
                    valueArray.Add(inputLevelArray[i].ToString());
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "inputLevelArray", netListValue);
                valueArray.Clear();
                for (int i = 0; i < inPins; ++i)
                {
                    valueArray.Add(inputLabelArray[i]);
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "inputLabelArray", netListValue);

                // Subscription arrays are saved only for subscription card types; phantom power
                // and gain are not saved by this method.
                if (hasSubscriptions)
                {
                    valueArray.Clear();
                    for (int i = 0; i < inPins; ++i)
                    {
                        valueArray.Add(subscriptionArray[i]);
                    }
                    netListValue = SerializeArray(valueArray);
                    SerializeArrayProperty(writer, "subscriptionArray", netListValue);
                    valueArray.Clear();
                    for (int i = 0; i < inPins; ++i)
                    {
                        valueArray.Add(powerOnSubscriptionArray[i]);
                    }
                    netListValue = SerializeArray(valueArray);
                    SerializeArrayProperty(writer, "powerOnSubscriptionArray", netListValue);
                }
            }
            // Outputs are saved in this order: mute, polarity, label, then level.
            if (outPins > 0)
            {
                if (outputLevelArray == null)
                {
                    InitializeCardOutputArrays(outPins);
                }
                if (output_streams != null)
                {
                    OverlayOutputArraysWithStreamData();
                }
                valueArray.Clear();
                for (int i = 0; i < outPins; ++i)
                {
                    valueArray.Add(outputMuteArray[i].ToString());
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "outputMuteArray", netListValue);
                valueArray.Clear();
                for (int i = 0; i < outPins; ++i)
                {
                    valueArray.Add(polarityArray[i].ToString());
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "polarityArray", netListValue);
                valueArray.Clear();
                for (int i = 0; i < outPins; ++i)
                {
                    valueArray.Add(outputLabelArray[i]);
                }
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "outputLabelArray", netListValue);
                valueArray.Clear();
				
				if(outputLevelArray!=null)
				{
					for (int i = 0; i < outPins; ++i)
					{
						valueArray.Add(outputLevelArray[i].ToString());
					}
				}
                netListValue = SerializeArray(valueArray);
                SerializeArrayProperty(writer, "outputLevelArray", netListValue);
            }

            // Card properties are read from whichever stream GetAnyIOStream returns and are
            // skipped when the card has no streams.
            if (hasCardProperties && propertySource!=null)
            {
                SerializeCardPropertiesTo(writer, propertySource);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Stores one loaded property value into the per-pin arrays. Pins at or above the DSP's
        /// digital offset belong to the output side, re-based to start at 0. Example: with an
        /// offset of 32, pinIndex 35 sets output pin 3. Property names not listed are ignored.
        /// </summary>
        public override void SetVariableProperty(int pinIndex, string propertyName, string val)
        {
            int offset = OwnerDsp.DigitalOffset();
            int portPinIndex = pinIndex;
            bool isInput = true;
            if (portPinIndex >= offset)
            {
                portPinIndex = portPinIndex - offset;
                isInput = false;
            }
            // floats
            if (isInput)
            {
                if(propertyName.Equals("level"))
                {
                    inputLevelArray[portPinIndex] = (float)double.Parse(val);
                    return;
                }
                // strings
                else if(propertyName.Equals("label"))
                {
                    inputLabelArray[portPinIndex] = val;
                    return;
                }
                // bools
                else if (propertyName.Equals("mute"))
                {
                    // Only the exact string "True" sets a flag; any other value clears it.
                    inputMuteArray[portPinIndex] = val.Equals("True");
                    return;
                }
                // subscriptions
                else if (propertyName.Equals("subscription"))
                {
                    subscriptionArray[portPinIndex] = val;
                    return;
                }
                else if (propertyName.Equals("powerOnSubscription"))
                {
                    powerOnSubscriptionArray[portPinIndex] = val;
                    return;
                }

            }
            else
            {
                // floats
                if (propertyName.Equals("level"))
                {
                    outputLevelArray[portPinIndex] = (float)double.Parse(val);
                    return;
                }
                // strings
                if (propertyName.Equals("label"))
                {
                    outputLabelArray[portPinIndex] = val;
                    return;
                }
                // bools
                else if (propertyName.Equals("mute"))
                {
                    outputMuteArray[portPinIndex] = val.Equals("True");
                    return;
                }
                // polarity
                else if (propertyName.Equals("polarity"))
                {
                    polarityArray[portPinIndex] = val.Equals("True");
                    return;
                }
            }
        }

        /// <summary>
        /// Same search starting from pin 0.
        /// </summary>
        public int[] GetNextAvailableChannels(PortAlign portAlign, int numChannels)
        {
            return GetNextAvailableChannels(portAlign, numChannels, 0);
        }

        /// <summary>
        /// Returns numChannels free pins in ascending order, taken from startSearchIndex upward, or
        /// null if too few remain before the end. Used pins are collected from every composite's
        /// cardPin properties. Example: 8 pins with 0-3 and 5 used, asking for 2 from 0 returns [4,
        /// 6]. Free pins below startSearchIndex are not considered.
        /// </summary>
        public int[] GetNextAvailableChannels(PortAlign portAlign, int numChannels, int startSearchIndex)
        {
            int[] retValue = new int[numChannels];

            int pinCount = ExpansionCardFactory.Instance.GetPinCount(portAlign, card_type);
            bool[] usedFlags = new bool[pinCount];
            for (int k = 0; k < pinCount; ++k)
            {
                usedFlags[k] = false;
            }

            int numStreams = NumCardStreams(portAlign);
            for (int i = 0; i < numStreams; ++i)
            {
                CardStream cardStream = GetStream(portAlign, i);
                if (cardStream != null)
                {
                    DigitalStream composite = cardStream.GetCompositeNode() as DigitalStream;
                    if (composite != null)
                    {
                        //     get the stream count
                        int streamCount = composite.StreamCount;
                        //     check that count number of card properties exist
                        for (int k = 1; k <= streamCount; ++k)
                        {
                            Int32 chanIndex;
                            string propertyName = "cardPin" + k;
                            // Values that do not parse as integers do not mark any pin as used.
                            if (Int32.TryParse(composite.GetProperty(propertyName).GetValue().ToString(), out chanIndex))
                            {
                                // mark used as true
                                usedFlags[chanIndex] = true;
                            }
                        }
                    }
                }
            }

            // The loop returns as soon as the requested number of pins is collected, so higher
            // free pins are left alone.
            int newIndex = 0;
            for (int i = startSearchIndex; i < pinCount; ++i)
            {
                if (usedFlags[i] == false)
                {
                    retValue[newIndex++] = i;
                    if (newIndex == numChannels)
                        {
                            return retValue;
                        }
                    }
                }
            return null;
        }

        /// <summary>
        /// For DANTE64_64 projects, the stream counts are taken from the array lengths, and both
        /// sides are marked fully used. Afterwards HasCapacity is false and NumChannelsAvailable is
        /// 0 on each side.
        /// </summary>
        public override void DoBackwardCompatibilityForInferno()
        {
            if (card_type == NetworkNode.IOCardType.DANTE64_64)
            {
                num_input_streams = input_streams.Length;
                num_output_streams = output_streams.Length;
                // set used channel count
                usedInChannels = ExpansionCardFactory.Instance.GetPinCount(PortAlign.LEFT, card_type);
                usedOutChannels = ExpansionCardFactory.Instance.GetPinCount(PortAlign.RIGHT, card_type);
            }
        }

        #region backwardscompatibility

        /// <summary>
        /// For variable Dante cards, the stored stream counts are brought in line with the actual
        /// array lengths, with 0 used when an array is missing.
        /// </summary>
        public override void DoBackwardCompatibilityForRedline()
        {
            if (ExpansionCardFactory.Instance.IsVariableDante(card_type))
            {
                if (input_streams == null)
                {
                    num_input_streams = 0;
                }
                else
                {
                    if (num_input_streams != input_streams.Length)
                    {
                        num_input_streams = input_streams.Length;
                    }
                }

                if (output_streams == null)
                {
                    num_output_streams = 0;
                }
                else
                {
                    if (num_output_streams != output_streams.Length)
                    {
                        num_output_streams = output_streams.Length;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies per-pin array values back into a composite's numbered properties for channels
        /// start+1 through the stream's channel count. Each channel's array index comes from its
        /// "cardPin{n}" property, and each generic property name is tried as "&lt;name&gt;{n}".
        /// Example: start 2 on a 4-channel stream updates channels 3 and 4. Properties that do not
        /// exist are skipped.
        /// </summary>
        public override void SyncStreamPropertiesWithMaster(CardStream containerStream, int start, PortAlign portAlign)
        {
            IONode exampleStreamProperty = containerStream.GetCompositeNode();

            DigitalStream digitalStream = exampleStreamProperty as DigitalStream;
            if (digitalStream != null)
            {
                string[] propertyNames = digitalStream.GetGenericPropertyNames();
                int low = start + 1;
                int high = containerStream.GetNumChannels();
                for (int streamCounter = low; streamCounter <= high; ++streamCounter)
                {
                    int arrayIndex = int.Parse(exampleStreamProperty.GetProperty("cardPin" + streamCounter).GetValue().ToString());
                    for (int i = 0; i < propertyNames.Length; ++i)
                    {
                        CreatorProperty property = exampleStreamProperty.GetProperty(propertyNames[i] + streamCounter);
                        if (property != null)
                        {
                            SetToArrayPropertyValue(propertyNames[i], arrayIndex, property, portAlign);
                        }
                    }    
                }
            }
        }

        /// <summary>
        /// Sets the property from the matching array entry. The LEFT side uses input arrays,
        /// including both subscription arrays; any other alignment uses output arrays, including
        /// polarity. Names not listed leave the property unchanged.
        /// </summary>
        void SetToArrayPropertyValue(string propName, int arrayIndex, CreatorProperty property, PortAlign portAlign)
        {
            if(portAlign == PortAlign.LEFT)
            {
                if (propName.Equals("level"))
                {
                    property.SetValue(inputLevelArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("mute"))
                {
                    property.SetValue(inputMuteArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("label"))
                {
                    property.SetValue(inputLabelArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("subscription"))
                {
                    property.SetValue(subscriptionArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("powerOnSubscription"))
                {
                    property.SetValue(powerOnSubscriptionArray[arrayIndex]);
                    return;
                }
            }
            else
            {
                if (propName.Equals("level"))
                {
                    property.SetValue(outputLevelArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("mute"))
                {
                    property.SetValue(outputMuteArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("label"))
                {
                    property.SetValue(outputLabelArray[arrayIndex]);
                    return;
                }
                else if (propName.Equals("polarity"))
                {
                    property.SetValue(polarityArray[arrayIndex]);
                    return;
                }
            }
        }
    } // class CompositeAudioCard
} // namespace Norvivex.Creator.ExpansionCards
