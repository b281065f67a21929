/*
 * Binds one expansion-card audio stream node (the wrapped stream) to an array of hidden
 * per-channel IONode objects and keeps the two in step. Numbered properties on the stream, such as
 * level3 or mute3, are mirrored onto the unnumbered properties of the matching channel and back.
 * The handlers registered by RegisterForMetaEvents and RegisterForMetaChanges do this mirroring,
 * and preventReentry stops a mirrored write from echoing back. The pinIndices table, rebuilt from
 * the cardPin1..N properties, maps channel positions to pins for property names, form control
 * names and netlist entries. Reorder permutes channels, cardPin values and optionally graph links;
 * the class also lays out nodes, builds the control form, routes meter data and serializes netlist
 * fragments.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Norvivex.Creator.ExpansionCards {
    /// <summary>
    /// Works on state held by CardStream (channels, ports, num_channels, num_ports, compositeForm,
    /// ownerCard, portToPinOffset), which it reads and replaces freely. The fields below add the
    /// wrapped node, the pin table, the reorder history and the reentry flag.
    /// </summary>
    public class CompositeAudioStream : CardStream {
        /// <summary>
        /// Position i holds the pin read from the composite node's cardPin(i+1) property; null
        /// until PopulatePinIndices succeeds. When set, it replaces offset arithmetic in
        /// GetProperty and name building in MetaPropertyValueChanged; e.g. with {4,7,9}, display
        /// number 8 (pin 7) maps to channel position 1.
        /// </summary>
        private int[] pinIndices;
        /// <summary>
        /// True only while MetaPropertyValueChanged writes a mirrored value onto a hidden channel,
        /// so the change event that write raises returns at once instead of being mirrored again;
        /// it is reset in a finally block even if SetValue throws.
        /// </summary>
        private bool preventReentry;
        /// <summary>
        /// The node set by WrapStream; it can differ from the port-0 node that GetCompositeNode
        /// returns. Null until a node is wrapped and again after RemoveVariableNode, and many
        /// members return early on null.
        /// </summary>
        private IONode stream;
        /// <summary>
        /// Reorder arrays in the order PushReorder received them; PopReorder and Redo replay
        /// entries without removing any.
        /// </summary>
        private List<int[]> reorderStack = new List<int[]>();
        /// <summary>
        /// Index of the latest pushed or replayed entry, with -1 meaning none. Push moves it
        /// forward by one, Pop reads at it and then decrements, and Redo increments and then reads.
        /// </summary>
        private int stackCounter = -1;

        /// <summary>
        /// numChannels goes to the base as the fallback count that GetNumChannels reports while no
        /// DigitalStream or Surround is wrapped.
        /// </summary>
        public CompositeAudioStream(int numChannels) : base(numChannels) { }

        /// <summary>
        /// Releases the form first, then drops each hidden channel. Channels are removed from the
        /// owner DSP only when a stream is wrapped; otherwise just their references are cleared
        /// before the base cleanup runs.
        /// </summary>
        public override void Dispose() {
            if (compositeForm != null) {
                compositeForm.Dispose();
                compositeForm = null;
            }

            if (channels != null) {
                for (int i = 0; i < channels.Length; i++) {
                    if (channels[i] != null) {
                        if (stream != null) {
                            ownerCard.OwnerDsp.Remove(channels[i]);
                        }
                        channels[i] = null;
                    }
                }
                channels = null;
            }
            base.Dispose();
        }

        public override int GetNumChannels() {
            // stream will usually be null until the node is
            // reconstituted from file.
            if (stream != null) {
                // A wrapped DigitalStream or Surround reports its live count, so a count loaded
                // from file wins over the constructor value.
                if (stream is DigitalStream digitalStream) {
                    return digitalStream.StreamCount;
                } else if (stream is Surround surroundStream) {
                    return surroundStream.ChannelCount();
                }
            }
            // Any other wrapped type, or no stream at all, falls back to the count stored at
            // construction or by AugmentChannels and RemoveChannels.
            return num_channels;
        }

        /// <summary>
        /// Counts array slots, null slots included, and gives 0 before any channel has been added.
        /// </summary>
        public override int GetNumHiddenChannels() {
            if (channels == null) {
                return 0;
            }

            return channels.Length;
        }

        /// <summary>
        /// Grows the channel array by count, copying existing entries in place and leaving the new
        /// tail slots null for AddChannel to fill. Pin indices are reread so that pinIndices gets
        /// the new length. For example, 8 channels plus 4 gives 12; if cardPin9..12 are absent on
        /// the composite node, those slots hold 0.
        /// </summary>
        public void AugmentChannels(int count) {
            // channels must already exist; with a null array this line throws.
            int origLen = channels.Length;
            int newLen = origLen + count;
            IONode[] tmp = new IONode[newLen];
            for (int i = 0; i < origLen; i++) {
                tmp[i] = channels[i];
            }
            channels = tmp;
            num_channels = newLen;

            PopulatePinIndices();
        }

        /// <summary>
        /// Extends the port array from oldCount to newCount and creates each new port on the chosen
        /// side of the stream's owner node, binding it to the stream. Only an InputStream or
        /// OutputStream that is also a DigitalStream gets this. Alignments other than LEFT and
        /// RIGHT return with nothing changed.
        /// </summary>
        public void AugmentPorts(int oldCount, int newCount, PortAlign portAlign) {
            // This path only exists for certain ESPLink nodes
            if (!(stream is DigitalStream dStream)) {
                return;
            }

            if (!(stream is InputStream) && !(stream is OutputStream)) {
                return;
            }

            PortInfo PI;
            if (portAlign == PortAlign.LEFT) {
                PI = stream.OwnerDSP.NodeInfo.LeftPortInfo;
            } else if (portAlign == PortAlign.RIGHT) {
                PI = stream.OwnerDSP.NodeInfo.RightPortInfo;
            } else {
                return;
            }

            NodePort[] tempPorts = new NodePort[newCount];
            for (int i = 0; i < oldCount; i++) {
                tempPorts[i] = ports[i];
            }
            // num_ports is raised before SetPort runs, because SetPort rejects any index at or
            // beyond num_ports.
            ports = tempPorts;
            num_ports = newCount;

            for (int i = oldCount; i < newCount; i++) {
                NodePort port = stream.OwnerDSP.CreatePort(PI, -1);
                // The card-type test follows port creation; on a mismatch the loop stops and the
                // slots from this index up to newCount stay null.
                if (dStream.IoCardType != ownerCard.card_type) {
                    System.Console.WriteLine("In CompositeAudioStream.AugmentPorts: card type mismatch in port " + port.Index);
                    return;
                }
                // Binding the port to the stream before SetPort lets SetPort's own card-type test
                // check the stream.
                port.IONode = dStream;
                int pIndex = i;
                SetPort(port, pIndex);
            }
        }

        //////////////////////////////////////////////////////////////
        // P U S H / P O P    S T A C K    O P S
        //////////////////////////////////////////////////////////////
        public void PushReorder(int[] reorderArray) {
            // Records the permutation without applying it and moves stackCounter forward by one;
            // the caller applies the permutation separately through Reorder.
            System.Console.WriteLine("Push Reorder");
            reorderStack.Add(reorderArray);
            stackCounter++;
        }

        /// <summary>
        /// Replays the entry at the advanced counter without rewiring links. For example, with two
        /// entries and stackCounter 0, Redo sets the counter to 1 and replays the second array.
        /// When no entry exists there, the counter keeps its new value and nothing is applied.
        /// </summary>
        public void Redo() {
            System.Console.WriteLine("Redo Reorder");
            stackCounter++;
            if (reorderStack.Count <= stackCounter) {
                return;
            }
            int[] reorderedIndices = reorderStack[stackCounter];
            bool doRewiring = false;
            Reorder(reorderedIndices, doRewiring);
        }

        /// <summary>
        /// Replays the array at stackCounter and then decrements the counter, without rewiring
        /// links. Pop and Redo apply the same stored arrays, so the resulting order depends on what
        /// that permutation does to the current order. Nothing happens when the stack is empty or
        /// the counter is below 0.
        /// </summary>
        public void PopReorder() {
            System.Console.WriteLine("Pop Reorder");
            if (reorderStack.Count <= 0 || stackCounter < 0) {
                return;
            }
            int[] reorderedIndices = reorderStack[stackCounter--];
            bool doRewiring = false;
            Reorder(reorderedIndices, doRewiring);
        }

        /// <summary>
        /// Applies a permutation in which reorderedIndices[i] names the old position that moves to
        /// position i. The steps run in a fixed order: close the form, stop mirroring, permute
        /// cardPin values, permute channels, optionally relink, rebuild pinIndices, copy channel
        /// properties to the stream, restore mirroring, reopen the form. The stream must be a
        /// DigitalStream carrying numeric cardPin1..N, or the cast or parse throws.
        /// </summary>
        public void Reorder(int[] reorderedIndices, bool doRewiring) {
            DigitalStream dStream = (DigitalStream)ActualCompositeNode();
            ExpansionCardManager ecm = dStream.OwnerDSP.expansionCardManager;

            // A non-empty location is taken to mean the form is open. It is remembered so the form
            // can reopen in the same place at the end.
            Point loc = ecm.GetCompositeFormLocation(dStream);
            if (loc != Point.Empty) {
                CloseForm();
            }

            // Mirroring is switched off first, so the cardPin and property writes below do not run
            // MetaPropertyValueChanged against a half-permuted channel array.
            UnRegisterForMetaChanges();
            UnRegisterNodeForMetaChanges(dStream);

            int numChannels = reorderedIndices.Length;

            // Example: reorderedIndices {2,0,1} with cardPin1..3 holding 10, 11, 12 collects 12,
            // 10, 11, which the next loop writes back to cardPin1..3.
            int[] cardPinValues = new int[numChannels];
            string propertyRoot = "cardPin";
            for (int i = 0; i < numChannels; i++) {
                int propNumber = reorderedIndices[i] + 1;
                cardPinValues[i] = int.Parse(dStream.GetProperty(propertyRoot + propNumber).GetValue().ToString());
            }

            // All values are read before any is written, because writing in place would overwrite
            // pins that have not been read yet.
            int j = 0;
            int k = 1;
            while (j < numChannels) {
                dStream.GetProperty(propertyRoot + k).SetValue(cardPinValues[j]);
                j++;
                k++;
            }

            // The names are captured before channels move; the copy loop below appends position
            // numbers to them.
            string[] propertyNames = dStream.GetGenericPropertyNames();

            // Channels are permuted exactly like the cardPins, so each channel keeps its pin; with
            // {2,0,1}, the old third channel becomes the first.
            ReorderChannels(reorderedIndices);

            if (doRewiring) {
                HealWiring(reorderedIndices);
            }

            // Rebuilt after both permutations so that pinIndices reflects the new cardPin order.
            PopulatePinIndices();

            // Only moved positions are copied. Each generic property of the channel now at
            // position n is written to the stream's property name+n when both exist. With {2,0,1},
            // all three positions are copied; with {0,2,1}, the first position is skipped.
            int i2 = 0;
            int propNumber2 = 1;
            while (i2 < numChannels) {
                if (reorderedIndices[i2] != i2) {
                    int channelIndex = i2;
                    IONode channel = GetChannel(channelIndex);
                    foreach (string propertyName in propertyNames) {
                        string propName2 = propertyName + propNumber2;
                        CreatorProperty pCardProp = dStream.GetProperty(propName2);
                        if (pCardProp != null) {
                            CreatorProperty p2CardProp = channel.GetProperty(propertyName);
                            if (p2CardProp != null) {
                                pCardProp.SetValue(p2CardProp.GetValue());
                            }
                        }
                    }
                }
                i2++;
                propNumber2++;
            }

            // Handlers come back only after every write, so they do not react to intermediate
            // values.
            RegisterForMetaChanges();
            RegisterNodeForMetaChanges(dStream);

            // If the composite form was open, re-open it.
            if (loc != Point.Empty) {
                dStream.Open();
                // The saved location is reapplied after Open so the reopened form appears where
                // the closed one was.
                ecm.SetCompositeFormLocation(dStream, loc.X, loc.Y);
            }
        }

        /// <summary>
        /// Permutes only the channel array, with new[i] = old[reorderArray[i]]. It does nothing
        /// unless a DigitalStream is wrapped and the array length equals its StreamCount, and every
        /// entry must be a valid channel index.
        /// </summary>
        public void ReorderChannels(int[] reorderArray) {
            if (!(stream is DigitalStream dStream)) {
                return;
            }

            int numChannels = dStream.StreamCount;
            if (reorderArray.Length != numChannels) {
                return;
            }

            IONode[] tempChans = new IONode[numChannels];
            for (int i = 0; i < numChannels; i++) {
                tempChans[i] = channels[reorderArray[i]];
            }
            channels = tempChans;
        }

        /// <summary>
        /// Moves graph links to follow channels after a permutation. For each moved position with a
        /// linked port, every link is removed and its replacement recorded: the external end stays,
        /// and the stream end moves to the position where the old channel now sits. Links are
        /// recreated only after all removals, so a new link is not removed again when a later
        /// position is processed.
        /// </summary>
        private void HealWiring(int[] reorderArray) {
            DigitalStream dStream = (DigitalStream)GetCompositeNode();
            if (dStream == null) {
                return;
            }

            int numStreams = dStream.StreamCount;
            if (numStreams <= 0) {
                return;
            }
            if (reorderArray.Length != numStreams) {
                return;
            }

            NodePort[] leftPorts = dStream.GetLeftPorts();
            NodePort[] rightPorts = dStream.GetRightPorts();

            // The lists hold link endpoints paired by index: inputPorts collects the from end and
            // outputPorts the to end, which is the order CreateLink receives them in below.
            List<NodePort> outputPorts = new List<NodePort>();
            List<NodePort> inputPorts = new List<NodePort>();

            // kill all links between this ESP Link node and those dante transmitters
            int numLeft = 0;
            if (leftPorts != null) {
                numLeft = leftPorts.Length;
            }
            if (numLeft > 0) {
                for (int index = 0; index < numStreams; index++) {
                    // leftPorts must hold at least numStreams entries, because the index runs up
                    // to StreamCount.
                    if (reorderArray[index] != index && leftPorts != null && leftPorts[index].Linked) {
                        GoPortLinkEnumerator enumerator = leftPorts[index].Links;
                        foreach (GraphLink link in enumerator) {
                            NodePort port = (NodePort)link.FromPort;
                            // GetIndexOfValue finds where the old position now sits. With {2,0,1},
                            // a link into left port 0 is recreated on left port 1, because
                            // reorderArray[1] is 0.
                            NodePort inPort = dStream.GetLeftPort(GetIndexOfValue(index, reorderArray));

                            RemoveLink(link, dStream.OwnerDSP.CompositeView);

                            outputPorts.Add(inPort);
                            inputPorts.Add(port);
                        }
                    }
                }
            }

            int numRight = 0;
            if (rightPorts != null) {
                numRight = rightPorts.Length;
            }
            if (numRight > 0) {
                // kill all links between this ESP Link node and those dante transmitters
                for (int index = 0; index < numStreams; index++) {
                    if (reorderArray[index] != index && rightPorts != null && rightPorts[index].Linked) {
                        GoPortLinkEnumerator enumerator = rightPorts[index].Links;
                        foreach (GraphLink link in enumerator) {
                            NodePort port = (NodePort)link.ToPort;
                            // On right ports the stream is the from end, so the same lookup moves
                            // the link's source. With {2,0,1}, a link leaving right port 2 is
                            // recreated from right port 0.
                            NodePort outPort = dStream.GetRightPort(GetIndexOfValue(index, reorderArray));

                            RemoveLink(link, dStream.OwnerDSP.CompositeView);

                            outputPorts.Add(port);
                            inputPorts.Add(outPort);
                        }
                    }
                }
            }

            // Every removal adds one entry to each list, so the counts match. The length check
            // only protects the index-by-index pairing below.
            NodePort[] inPorts = new NodePort[inputPorts.Count];
            NodePort[] outPorts = new NodePort[outputPorts.Count];
            int k = 0;
            foreach (NodePort port in outputPorts) {
                outPorts[k++] = port;
            }
            k = 0;
            foreach (NodePort port in inputPorts) {
                inPorts[k++] = port;
            }

            if (inPorts.Length != outPorts.Length) {
                return;
            }
            
            // Replacements go to the links layer through AddLink, while RemoveLink cleared the old
            // links from both the document and the layer.
            for (int i = 0; i < outPorts.Length; i++) {
                AddLink(CreateLink(inPorts[i], outPorts[i]), dStream.OwnerDSP.CompositeView);
            }
        }

        /// <summary>
        /// Inverse lookup in a permutation: returns the first position holding val, or -1 when val
        /// is absent. Example: val 0 in {2,0,1} gives 1.
        /// </summary>
        private static int GetIndexOfValue(int val, int[] reorderArray) {
            for (int i = 0; i < reorderArray.Length; i++) {
                if (reorderArray[i] == val) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Writes every link on the composite node's ports to the console with 1-based port numbers
        /// on both ends; it changes nothing.
        /// </summary>
        public void DumpLinks() {
            DigitalStream dStream = (DigitalStream)GetCompositeNode();
            if (dStream == null) {
                return;
            }

            int numStreams = dStream.StreamCount;
            if (numStreams <= 0) {
                return;
            }

            System.Console.WriteLine("DumpLinks for " + dStream.LabelString + "[" + numStreams + "]");

            NodePort[] leftPorts = dStream.GetLeftPorts();
            NodePort[] rightPorts = dStream.GetRightPorts();

            int numLeft = 0;
            if (leftPorts != null) {
                numLeft = leftPorts.Length;
            }
            if (numLeft > 0) {
                for (int index = 0; index < numStreams; index++) {
                    if (leftPorts != null && leftPorts[index].Linked) {
                        GoPortLinkEnumerator enumerator = leftPorts[index].Links;
                        foreach (GraphLink link in enumerator) {
                            System.Console.WriteLine("InPort[" + (index + 1) + "]:  from " + link.FromAbstractNode.LabelString + " port <" + (link.FromNodePort.Index + 1) + ">");
                        }
                    }
                }
            }

            if (rightPorts != null && rightPorts.Length > 0) {
                for (int index = 0; index < numStreams; index++) {
                    if (rightPorts[index].Linked) {
                        GoPortLinkEnumerator enumerator = rightPorts[index].Links;
                        foreach (GraphLink link in enumerator) {
                            System.Console.WriteLine("OutPort[" + (index + 1) + "]:  to " + link.ToAbstractNode.LabelString + " port <" + (link.ToNodePort.Index + 1) + ">");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the link from the graph document and again from its links layer.
        /// </summary>
        private static void RemoveLink(GraphLink link, CompositeView nodeView) {
            nodeView.GraphDoc.Remove(link);
            nodeView.GraphDoc.LinksLayer.Remove(link);
        }

        private static void AddLink(GraphLink link, CompositeView nodeView) {
            nodeView.GraphDoc.LinksLayer.Add(link);
        }

        /// <summary>
        /// Builds a link that has not been added anywhere yet, drawn as a rounded line with
        /// jump-overs and orthogonal routing off; the caller adds it with AddLink.
        /// </summary>
        private static GraphLink CreateLink(NodePort fromPort, NodePort toPort) {
            return new GraphLink() {
                FromPort = fromPort,
                ToPort = toPort,
                Style = GoStrokeStyle.RoundedLineWithJumpOvers,
                Orthogonal = false
            };
        }

        /// <summary>
        /// Drops numToRemove channels from the end while keeping at least one. With 8 channels,
        /// removing 3 leaves 5, while removing 8 is ignored because 8 is less than 9. Removed nodes
        /// are only dereferenced, not taken out of the DSP, and pinIndices is rebuilt for the
        /// shorter length.
        /// </summary>
        public void RemoveChannels(int numToRemove) {
            if (channels == null || channels.Length < (numToRemove + 1)) {
                return;
            }
            int newSize = channels.Length - numToRemove;

            IONode[] tmp = new IONode[newSize];
            for (int i = 0; i < newSize; i++) {
                tmp[i] = channels[i];
            }
            channels = tmp;
            num_channels = newSize;

            PopulatePinIndices();
        }

        /// <summary>
        /// Stores a hidden channel at channelIndex. The array is created on first use, sized by the
        /// wrapped DigitalStream's StreamCount. If no array exists and no DigitalStream is wrapped,
        /// the node is not stored but is still bound to this stream and registered for events.
        /// </summary>
        public override void AddChannel(IONode node, int channelIndex) {
            if (channels == null) {
                if (stream is DigitalStream) {
                    channels = new IONode[(stream as DigitalStream).StreamCount];
                }
            }

            if (channels != null) {
                channels[channelIndex] = node;
            }
            node.AudioStream = this;
            // Connects the channel's property events to the sync handler chosen by its node type.
            RegisterForMetaEvents(node);
        }

        /// <summary>
        /// Pulls per-channel state from the source node's numbered properties (level3, mute3 and so
        /// on) onto each hidden channel's unnumbered properties, writing only values that differ.
        /// Channels whose nodeIDn property is missing on the source are skipped entirely.
        /// </summary>
        public override void HealCompositeIOBlocks(List<CardStream> streamsInTransition)  {
            if (channels == null) {
                return;
            }
            if (stream == null) {
                return;
            }

            IONode source;
            // For AmpLink the wrapped node is the source; every other type reads from the node
            // bound to port 0, which must exist.
            if (stream is AmpLink) {
                source = stream;
            } else {
                source = ports[0].IONode;
            }
            source.AudioStream = this;

            for (int i = 0; i < channels.Length; i++) {
                string propName = "nodeID" + (i + 1);
                CreatorProperty prop = source.GetProperty(propName);
                if (prop != null) {
                    string propVal = prop.GetValueString();
                    // A nodeIDn equal to "000000" skips the copy. When that happens on the first
                    // channel, this stream is added to the caller's streamsInTransition list, at
                    // most once.
                    if (!propVal.Equals("000000")) {
                        channels[i].NodeID = propVal;

                        int displayIndex = i + 1;
                        propName = "level";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        CreatorProperty prop2 = channels[i].GetProperty("level");
                        if (prop != null && prop2 != null) {
                            // The casts require level to be stored as double, mute, phantomPwr and
                            // polarity as bool, gain as RedlineGainType, and the rest as string;
                            // any other stored type throws InvalidCastException.
                            double val1 = (double) prop.GetValue();
                            double val2 = (double) prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }
                        propName = "mute";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("mute");
                        if (prop != null && prop2 != null) {
                            bool val1 = (bool)prop.GetValue();
                            bool val2 = (bool)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }
                        
                        propName = "phantomPwr";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("phantomPwr");
                        if (prop != null && prop2 != null) {
                            bool val1 = (bool)prop.GetValue();
                            bool val2 = (bool)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }

                        propName = "gain";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("gain");
                        if (prop != null && prop2 != null) {
                            Input.RedlineGainType val1 = (Input.RedlineGainType)prop.GetValue();
                            Input.RedlineGainType val2 = (Input.RedlineGainType)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }

                        propName = "polarity";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("polarity");
                        if (prop != null && prop2 != null) {
                            bool val1 = (bool)prop.GetValue();
                            bool val2 = (bool)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }

                        propName = "subscription";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("subscription");
                        if (prop != null && prop2 != null) {
                            string val1 = (string)prop.GetValue();
                            string val2 = (string)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }

                        propName = "powerOnSubscription";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("powerOnSubscription");
                        if (prop != null && prop2 != null) {
                            string val1 = (string)prop.GetValue();
                            string val2 = (string)prop2.GetValue();
                            if (val1 != val2) {
                                prop2.SetValue(val1);
                            }
                        }

                        propName = "label";
                        propName = propName + displayIndex;
                        prop = source.GetProperty(propName);
                        prop2 = channels[i].GetProperty("label");
                        if (prop != null && prop2 != null) {
                            string val1 = (string)prop.GetValue();
                            string val2 = (string)prop2.GetValue();
                            // A label is copied only when it is non-empty, so an empty source
                            // label never blanks an existing channel label.
                            if (val1 != val2 && val1.Length > 0) {
                                prop2.SetValue(val1);
                            }
                        }
                    } else {
                        if (i == 0) {
                            if (!streamsInTransition.Contains(this)) {
                                streamsInTransition.Add(this);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each hidden channel a fresh node ID and seeds it from the source's numbered level,
        /// mute, phantomPwr, gain and polarity. The source is always found through the ports, never
        /// taken from the stream directly.
        /// </summary>
        public override void TransitionToHiddenChannels()  {
            if (channels == null) {
                return;
            }
            if (stream == null) {
                return;
            }

            // ports must be non-null here. When port 0 has no node, the first port with one
            // becomes the source and is also assigned to every empty port, so later port-0 lookups
            // find it.
            IONode source = ports[0].IONode;
            if (source == null) {
                foreach (NodePort port in ports) {
                    if (port.IONode != null) {
                        source = port.IONode;
                        break;
                    }
                }

                if (source != null) {
                    foreach (NodePort port in ports) {
                        if (port.IONode == null) {
                            port.IONode = source;
                        }
                    }
                }
            }

            if (source == null) {
                System.Console.WriteLine("In CompositeAudioStream.TransitionToHiddenChannels, all port nodes are null!!");
                return;
            }

            for (int i = 0; i < channels.Length; i++) {
                int displayIndex = i + 1;

                string propName;
                CreatorProperty prop;
                CreatorProperty prop2;

                propName = "nodeID" + (i + 1);
                prop = source.GetProperty(propName);
                if (prop == null) {
                    Console.WriteLine("WARNING: in TransitionToHiddenChannels; missing property: " + propName);
                } else {
                    // The ID comes from IDEForm and is formatted as six zero-padded digits, e.g.
                    // 42 becomes "000042". The same string goes to the source's nodeIDn and the
                    // channel's NodeID, so the two match.
                    ushort newId = IDEForm.Instance.GetUsableNodeID();
                    string idString = newId.ToString("000000");
                    prop.SetValue(idString);
                    channels[i].NodeID = idString;
                }

                // Only these five properties are seeded; subscriptions and labels keep their
                // current values.
                propName = "level";
                propName = propName + displayIndex;
                prop = source.GetProperty(propName);
                prop2 = channels[i].GetProperty("level");
                if (prop != null && prop2 != null) {
                    double val1 = (double)prop.GetValue();
                    double val2 = (double)prop2.GetValue();
                    if (val1 != val2) {
                        prop2.SetValue(val1);
                    }
                }
                propName = "mute";
                propName = propName + displayIndex;
                prop = source.GetProperty(propName);
                prop2 = channels[i].GetProperty("mute");
                if (prop != null && prop2 != null) {
                    bool val1 = (bool)prop.GetValue();
                    bool val2 = (bool)prop2.GetValue();
                    if (val1 != val2) {
                        prop2.SetValue(val1);
                    }
                }
                
                propName = "phantomPwr";
                propName = propName + displayIndex;
                prop = source.GetProperty(propName);
                prop2 = channels[i].GetProperty("phantomPwr");
                if (prop != null && prop2 != null) {
                    bool val1 = (bool)prop.GetValue();
                    bool val2 = (bool)prop2.GetValue();
                    if (val1 != val2) {
                        prop2.SetValue(val1);
                    }
                }

                propName = "gain";
                propName = propName + displayIndex;
                prop = source.GetProperty(propName);
                prop2 = channels[i].GetProperty("gain");
                if (prop != null && prop2 != null) {
                    Input.RedlineGainType val1 = (Input.RedlineGainType)prop.GetValue();
                    Input.RedlineGainType val2 = (Input.RedlineGainType)prop2.GetValue();
                    if (val1 != val2) {
                        prop2.SetValue(val1);
                    }
                }

                propName = "polarity";
                propName = propName + displayIndex;
                prop = source.GetProperty(propName);
                prop2 = channels[i].GetProperty("polarity");
                if (prop != null && prop2 != null) {
                    bool val1 = (bool)prop.GetValue();
                    bool val2 = (bool)prop2.GetValue();
                    if (val1 != val2) {
                        prop2.SetValue(val1);
                    }
                }
            }
        }

        /// <summary>
        /// Logs each channel's nodeID, level, mute and polarity from the port-0 node and from the
        /// stream side by side; it changes nothing. The stream's value is read whenever the port
        /// node has the property.
        /// </summary>
        public void DumpPortNodeAndCardNode() {
            if (channels == null) {
                return;
            }
            if (stream == null) {
                return;
            }

            IONode portNode = ports[0].IONode;
            IONode cardNode = stream;
            for (int i = 0; i < channels.Length; i++) {
                int displayIndex = i + 1;

                string propName;
                propName = "nodeID" + (i + 1);
                string sPort = "";
                string sCard = "";
                CreatorProperty prop = portNode.GetProperty(propName);
                if (prop != null) {
                    sPort = prop.GetValueString();
                }
                prop = cardNode.GetProperty(propName);
                if (prop != null) {
                    sCard = prop.GetValueString();
                }
                ApplicationLog.Debug("channel [" + displayIndex + "]:  port: [" + sPort + "]; card: [ " + sCard + "]");

                propName = "level";
                propName = propName + displayIndex;
                prop = portNode.GetProperty(propName);
                if (prop != null) {
                    double val1 = (double)prop.GetValue();
                    prop = cardNode.GetProperty(propName);
                    double val2 = (double)prop.GetValue();
                    ApplicationLog.Debug(propName + ":  port: " + val1 + "; card: " + val2);
                }
                propName = "mute";
                propName = propName + displayIndex;
                prop = portNode.GetProperty(propName);
                if (prop != null) {
                    bool val1 = (bool)prop.GetValue();
                    prop = cardNode.GetProperty(propName);
                    bool val2 = (bool)prop.GetValue();
                    ApplicationLog.Debug(propName + ":  port: " + val1 + "; card: " + val2);
                }

                propName = "polarity";
                propName = propName + displayIndex;
                prop = portNode.GetProperty(propName);
                if (prop != null) {
                    bool val1 = (bool)prop.GetValue();
                    prop = cardNode.GetProperty(propName);
                    bool val2 = (bool)prop.GetValue();
                    ApplicationLog.Debug(propName + ":  port: " + val1 + "; card: " + val2);
                }
            }
        }

        /// <summary>
        /// Delegates to the owner card, passing this stream so the card can compute the offset for
        /// the given side.
        /// </summary>
        public override int GetChannelOffset(PortAlign portAlign) {
            return ownerCard.GetChannelOffset(portAlign, this);
        }

        /// <summary>
        /// Returns all hidden channels when the first one is visible. Otherwise it returns a
        /// single-element array with the composite node, or an empty array when there is none.
        /// channels[0] must be non-null whenever the array is non-empty.
        /// </summary>
        public override IONode[] GetIONodes() {
            List<IONode> ret = new List<IONode>();

            // composite stream case                    
            if (channels != null && channels.Length > 0 && channels[0].Visible == true) {
                ret.AddRange(channels);
                return ret.ToArray();
            } else {
                IONode composite = GetCompositeNode();
                if (composite != null) {
                    ret.Add(composite);
                }
                return ret.ToArray();
            }
        }

        /// <summary>
        /// Returns the wrapped node directly, unlike GetCompositeNode, which may prefer the port-0
        /// node.
        /// </summary>
        public IONode ActualCompositeNode() {
            return stream;
        }

        /// <summary>
        /// Normally returns the node on port 0, which may be null. It returns the wrapped stream
        /// instead in three cases: the port node's card type differs from the owner card's; the
        /// card type carries IsDanteAttribute; or the card satisfies IsAmplinkADATCardOut with a
        /// variable DigitalStream and port 0 is empty or holds a node with another NodeID.
        /// </summary>
        public override IONode GetCompositeNode() {
            IONode ret = null;
            if (ports != null) {
                if (ports[0] != null) {
                    ret = ports[0].IONode;
                }
            }

            if ((ret != null) && (ret.IoCardType != ownerCard.card_type)) {
                System.Console.WriteLine("In CompositeAudioStream.GetCompositeNode - card type mismatch.");
                return ActualCompositeNode();
            }

            if (ownerCard == null) {
                return ret;
            }

            if (PortHelper.IsAmplinkADATCardOut(ownerCard.card_type)) {
                IONode streamNode = ActualCompositeNode();
                if ((streamNode is DigitalStream tempStream)) {
                    if (tempStream.IsVariable()) {
                        /**
                         * For the variable streams the first port may not be assigned,
                         * so return the stream node itself when the port node does not match it.
                        */
                        if (ret == null || !ret.NodeID.Equals(streamNode.NodeID)) {
                            return streamNode;
                        }
                    }
                }
            } else if (EnumHelper.HasAttr<IsDanteAttribute>(ownerCard.card_type)) {
                // This use case sees a return of a Dante input/output node specifically
                return ActualCompositeNode();
            }

            return ret;
        }

        /// <summary>
        /// Zero-based lookup that returns null for a missing array or an out-of-range index instead
        /// of throwing.
        /// </summary>
        public override IONode GetChannel(int channelIndex) {
            if (channels == null) {
                return null;
            }
            if (channels.Length <= channelIndex) {
                return null;
            }
            if (channelIndex < 0) {
                return null;
            }
            return channels[channelIndex];
        }

        /// <summary>
        /// Returns the 1-based position found by reference, or -1 when the node is absent. Callers
        /// append it to property names, so the second channel maps to mute2.
        /// </summary>
        public override int GetChannelIndex(IONode node) {
            int offset = -1;

            // composite stream case
            if (channels == null) {
                return offset;
            }

            for (int i = 0; i < channels.Length; i++) {
                if (channels[i] == node) {
                    return (i + 1);
                }
            }
            return offset;
        }

        /// <summary>
        /// Makes node the wrapped stream. If another node was already wrapped, meta-change
        /// registration moves from it to the new node; on the first wrap that registration is left
        /// to RegisterForMetaChanges. Label-change and removal handlers are attached to the new
        /// node.
        /// </summary>
        public override void WrapStream(IONode node) {
            if (node == null) {
                return;
            }
            if (stream != null) {
                UnRegisterNodeForMetaChanges(stream);
                RegisterNodeForMetaChanges(node);
            }
            node.AudioStream = this;
            node.LabelValueChanged += OnStreamLabelChanged;
            node.NodeRemoved += OnStreamDestroyed;
            stream = node;
        }

        /**
         * Called when the wrapped stream node is removed.
         * @param sender
         * @param args
         */
        private void OnStreamDestroyed(object sender, GraphDocEventArgs args) {
            RaiseStreamNodeRemoved();
        }

        public override bool WrapsStream(IONode node) {
            return stream == node;
        }

        /// <summary>
        /// Writes subscrVal to the stream's PROP_SUBSCRIPTION property numbered by
        /// listenerStreamIndex, skips an unchanged value, then refreshes the property grid for the
        /// stream. A missing property is logged as out of range. The stream must be wrapped, since
        /// it is read first.
        /// </summary>
        public override void SetSubscription(int listenerStreamIndex, string subscrVal, bool sendMessage) {
            CreatorProperty pSubs = stream.GetProperty(ListenerStream.PROP_SUBSCRIPTION + listenerStreamIndex);
            if (pSubs == null) {
                ApplicationLog.Debug("In CardStream.SetSubscription() index: " + listenerStreamIndex + " is out of expected range");
                return;
            } else {
                // The cast requires the current value to be a string.
                if (((string)pSubs.GetValue()).Equals(subscrVal)) {
                    return;
                }

                pSubs.SetValue(subscrVal, false, false, false, true);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(stream);
            }
        }

        /// <summary>
        /// Sets a channel label, either on the stream's numbered channel-label property or, when
        /// the owner DSP is a Gonzo, on the matching gonzoInput entry. The value "N/A" is never
        /// written.
        /// </summary>
        public override void SetChannelLabel(int channelIndex, string label, bool sendMessage) {
            if (label.Equals("N/A")) {
                return;
            }

            CreatorProperty pLabel;

            Gonzo gonzo = OwnerDSP as Gonzo;
            if (gonzo != null) {
                if (gonzo.gonzoInput == null) {
                    return;
                } else {
                    /**
                     * a gonzo node has one of two combinations of channels on its input side:
                     * 4 analog, 4 talker, OR 8 talker.  Only channels 1 thru 8 are considered.
                     */
                    if ((channelIndex > 0) && (channelIndex <= 8)) {
                        // For four-channel device types, the label is also stored on the Gonzo
                        // node. When DigitalRange is Upper, the index shifts down by 4 to address
                        // gonzoInput: label 6 reaches gonzoInput[1], while labels 1 to 4 fall to 0
                        // or below and return.
                        if(Gonzo.IsFourChannelDeviceType(gonzo.DeviceType)) {
                            string propName = DigitalStream.PROP_CHANNEL_LABEL + channelIndex;
                            CreatorProperty talkerNameProp = gonzo.GetProperty(propName);
                            if ((talkerNameProp != null) && (!((string)talkerNameProp.GetValue()).Equals(label))) {
                                talkerNameProp.SetValue(label, false, false, false, true);
                            }

                            // here is our drop-digital-channels code:
                            if (gonzo.DigitalRange == Gonzo.DigitalRangeType.Upper) {
                                channelIndex -= 4;
                            } // else leave channelIndex alone
                        }

                        // The index is still 1-based here, hence the -1 below; a null input entry
                        // returns without any change.
                        if ((channelIndex > 0) && (gonzo.gonzoInput.Length >= channelIndex)) {
                            Input input = gonzo.gonzoInput[channelIndex - 1];
                            if (input == null) {
                                return;
                            }

                            pLabel = input.GetProperty(DigitalStream.PROP_CHANNEL_LABEL);
                        } else {
                            return;
                        }
                    } else {
                        return;
                    }
                }
            } else {
                pLabel = stream.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + channelIndex);
            }

            if (pLabel == null) {
                ApplicationLog.Debug("In CardStream.SetChannelLabel() index: " + channelIndex + " is out of expected range");
                return;
            } else {
                // An unchanged label returns before SetValue, so the grid is not refreshed.
                if (((string)pLabel.GetValue()).Equals(label)) {
                    return;
                }
                pLabel.SetValue(label, false, false, false, true);
                IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();
            }
        }

        public override void TransferDanteCardSubscriptions() {
            // Only a DanteRx stream has subscriptions to transfer; other types do nothing.
            if (stream is DanteRx refNode) {
                refNode.TransferDanteSubscriptions();
            }
        }

        public override string DisplayDanteCardSubscriptions() {
            // Other stream types yield an empty string.
            if (stream is DanteRx refNode) {
                return refNode.DisplayDanteSubscriptions();
            }
            return String.Empty;
        }

        //////////////////////////////////////////////////////////////
        //  L O C A T E     A N D     O U T L I N E     O P S
        //////////////////////////////////////////////////////////////

        public override void RelocateByDelta(float deltaX, float deltaY) {
            // Moves channel 0 by the delta and restacks the others 48 units apart directly below
            // it, discarding their earlier positions. For example, channel 0 at (100,200) with
            // delta (10,5) ends at (110,205), channel 1 at (110,253) and channel 2 at (110,301).
            // An ESP owner is flagged alreadyOnTheMove first. channels must be non-empty.
            if (ownerCard == null) {
                return;
            }

            if (ownerCard.OwnerDsp == null) {
                return;
            }

            if (ownerCard.OwnerDsp is ESP espNode) {
                espNode.alreadyOnTheMove = true;
            }

            channels[0].Left = channels[0].Left + deltaX;
            channels[0].Top = channels[0].Top + deltaY;

            float left = channels[0].Left;
            float top = channels[0].Top + 48f;
            for (int i = 1; i < channels.Length; i++) {
                SetNodeLocation(channels[i], left, top);
                top = top + 48f;
            }
        }

        /// <summary>
        /// No group outline is drawn for this stream type; callers get null.
        /// </summary>
        public override GoDrawing CreateCardGroupOutline() {
            return null;
        }

        /// <summary>
        /// Stores the port at an index from 0 to num_ports-1, allocating the array at num_ports
        /// entries on first use. A port whose node has a different card type from the owner card is
        /// rejected with a console line. A port with no node is accepted.
        /// </summary>
        public override void SetPort(NodePort port, int portIndex) {
            if (portIndex < 0) {
                return;
            }
            if (portIndex >= num_ports) {
                return;
            }

            if (ports == null) {
                ports = new NodePort[num_ports];
            }
            if (port.IONode != null) {
                if (port.IONode.IoCardType != ownerCard.card_type) {
                    System.Console.WriteLine("In CompositeAudioStream.SetPort: card type mismatch in port " + portIndex);
                    return;
                }
            }

            ports[portIndex] = port;
        }

        public override void GetPorts(List<NodePort> nodePorts) {
            if (ports == null) {
                return;
            }

            nodePorts.AddRange(ports);
        }

        public override int GetNumPorts() {
            if (ports != null) {
                return ports.Length;
            }

            return 0;
        }

        /// <summary>
        /// Both accessors require a non-null, non-empty port array.
        /// </summary>
        public override NodePort GetLastPort() {
            return ports[ports.Length - 1];
        }

        public override NodePort GetFirstPort() {
            return ports[0];
        }

        /// <summary>
        /// Bounds-checked against the actual array length rather than num_ports.
        /// </summary>
        public override NodePort GetPort(int portIndex) {
            if (ports == null) {
                return null;
            }

            if (portIndex < 0) {
                return null;
            }
            if (portIndex >= ports.Length) {
                return null;
            }

            return ports[portIndex];
        }

        /// <summary>
        /// Group moves are not handled for this stream type: oldOutline is null and false is
        /// returned.
        /// </summary>
        public override bool ChannelGroupMove(IONode excludedNode, int deltaX, int deltaY, out GoDrawing oldOutline) {
            oldOutline = null;
            return false;
        }

        /// <summary>
        /// Titles the wrapped node by its type. On a legacy ESP, the title gets a 1-based slot
        /// suffix, e.g. a Surround with SlotIndex 0 becomes "Surround  [S1]". Otherwise an
        /// ESPLinkTx is titled by whether its ESP owner reports IsInferno. Stream types not listed
        /// keep their title.
        /// </summary>
        public override void SetIONodeTitles() {
            if (stream == null) {
                return;
            }

            ESP espNode = stream.OwnerDSP as ESP;
            if (Utils.IsLegacyEsp(espNode)) {
                // All nodes need [Sn] appended to their titles
                string slotInfo = "  [S" + (stream.SlotIndex + 1) + "]";

                if (stream is DanteRx) {
                    stream.TitleString = "Dante In" + slotInfo;
                    return;
                } else if (stream is DanteTx) {
                    stream.TitleString = "Dante Out" + slotInfo;
                    return;
                } else if (stream is CobranetRx) {
                    stream.TitleString = "CNet In" + slotInfo;
                    return;
                } else if (stream is CobranetTx) {
                    stream.TitleString = "CNet Out" + slotInfo;
                    return;
                } else if (stream is ESPLinkTx) {
                    stream.TitleString = "ESPLink" + slotInfo;
                    return;
                } else if (stream is Surround) {
                    stream.TitleString = "Surround" + slotInfo;
                    return;
                }
            } else {
                if (stream is DanteRx) {
                    stream.TitleString = "Dante In";
                    return;
                } else if (stream is DanteTx) {
                    stream.TitleString = "Dante Out";
                    return;
                } else if (stream is CobranetRx) {
                    stream.TitleString = "CobraNet In";
                    return;
                } else if (stream is CobranetTx) {
                    stream.TitleString = "CobraNet Out";
                    return;
                } else if (stream is ESPLinkTx) {
                    stream.TitleString = espNode.IsInferno() ? "AmpLink" : "ESPLink";
                    return;
                } else if (stream is Surround) {
                    stream.TitleString = "Surround";
                    return;
                }
            }
        }

        /// <summary>
        /// Places the stream at left and top, or, when no stream is wrapped, stacks the channels
        /// every 48 units from top. bottom returns the lower edge passed through RoundUpToMultiple
        /// with 16; with neither stream nor channels, bottom equals top. The channel branch reads
        /// the last channel at num_channels - 1, which must match the array length.
        /// </summary>
        public override void Locate(int top, int left, out int bottom) {
            if (stream != null) {
                SetNodeLocation(stream, left, top);
                bottom = top + (int) stream.Height;
                bottom = RoundUpToMultiple(16, bottom);
            } else if (channels != null) {
                foreach (IONode node in channels) {
                    SetNodeLocation(node, left, top);
                    top += 48;
                }
                bottom = (int) channels[num_channels - 1].Bottom;
                bottom = RoundUpToMultiple(16, bottom);
            } else {
                bottom = top;
            }
        }

        public override bool SetExpectedLocation(int top, int left, out int bottom) {
            bool hasChanged = false;

            if (stream != null) {
                // The body is compared before SetNodeLocation moves it, so this reports whether
                // the node was elsewhere.
                hasChanged = stream.BodyLocation.X != left || stream.BodyLocation.Y != top;
                SetNodeLocation(stream, left, top);
                bottom = top + (int) stream.Height;
                bottom = RoundUpToMultiple(16, bottom);
                return hasChanged;
            } else if (channels != null) {
                foreach (IONode node in channels) {
                    if (!hasChanged && (node.BodyLocation.X != left || node.BodyLocation.Y != top)) {
                        hasChanged = true;
                    }
                    SetNodeLocation(node, left, top);

                    top += 48;
                }
                bottom = (int) channels[num_channels - 1].Bottom;
                bottom = RoundUpToMultiple(16, bottom);
            } else {
                bottom = top;
            }
            return hasChanged;
        }

        /// <summary>
        /// Puts the stream node at channel 0's top-left corner. Nothing happens when channels or
        /// channel 0 is null or no stream is wrapped.
        /// </summary>
        public override void AlignChannelNodesToMaster() {
            if (channels == null) {
                return;
            }

            if (stream != null && channels[0] != null) {
                SetNodeLocation(stream, channels[0].Left, channels[0].Top);
            }
        }

        /// <summary>
        /// The stream's height passed through RoundUpToMultiple with 16, or 0 when no stream is
        /// wrapped.
        /// </summary>
        public override int StreamHeight() {
            if (stream == null) {
                return 0;
            }

            int height = (int) stream.Height;
            height = RoundUpToMultiple(16, height);
            return height;
        }

        /// <summary>
        /// Finishes setup after loading. Two variable cases bind port 0 to the wrapped stream, add
        /// the stream to the composite view's document if it is absent, and stop without wrapping
        /// or pin setup. Otherwise each port's node is wrapped in turn, so the last port with a
        /// node becomes the stream, and titles are set after each wrap.
        /// </summary>
        public override void DoPostReadInitialization() {
            if (ports == null) {
                System.Console.WriteLine("In CompositeAudioStream.DoPostReadInitialization, ports are null");
                return;
            }

            if (PortHelper.IsAmplinkADATCardOut(ownerCard.card_type)) {
                if (stream is ESPLinkTx && (stream as ESPLinkTx).IsVariable()) {
                    NodePort port = ports[0];
                    if (port.IONode != stream) {
                        port.IONode = stream;
                    }

                    // The document check keeps the stream from being added twice when
                    // initialization runs again.
                    if (!ownerCard.OwnerDsp.CompositeView.Document.Contains(stream)) {
                        ownerCard.OwnerDsp.CompositeView.Document.Add(stream);
                    }

                    return;
                }
            }
            // The DANTE16_16 and DANTE32_32 card types get the same treatment for any variable
            // DigitalStream.
            if (ownerCard.card_type == NetworkNode.IOCardType.DANTE16_16 || ownerCard.card_type == NetworkNode.IOCardType.DANTE32_32) {
                if (stream is DigitalStream ds && ds.IsVariable()) {
                    NodePort port = ports[0];
                    if (port.IONode != stream) {
                        port.IONode = stream;
                    }

                    if (!ownerCard.OwnerDsp.CompositeView.Document.Contains(stream)) {
                        ownerCard.OwnerDsp.CompositeView.Document.Add(stream);
                    }
                    return;
                }
            }

            for (int i = 0; i < ports.Length; i++) {
                NodePort port = ports[i];
                if (port.IONode != null) {
                    // A card-type mismatch on any port stops the rest of initialization, pin setup
                    // included; ports earlier in the loop stay wrapped.
                    if (port.IONode.IoCardType != ownerCard.card_type) {
                        System.Console.WriteLine("In CompositeAudioStream.DoPostReadInitialization: node card type mismatch in port " + port.Index);
                        return;
                    }
                    WrapStream(port.IONode);
                    SetIONodeTitles();
                }
            }

            // An ESPLinkTx reaching this point is not variable, and pinIndices stays unset for it.
            // GetProperty then falls back to the stream's own numbered properties or to offset
            // arithmetic.
            if (stream is ESPLinkTx) {
                System.Console.WriteLine("Can only get here if not variable AmpLink, so don't call PopulatePinIndices");
                return;
            }
            PopulatePinIndices();
        }

        /// <summary>
        /// Pushes an Output channel's mute, polarity and level to the stream's properties numbered
        /// PinIndex + 1; e.g. PinIndex 3 writes mute4. Other channel types are ignored.
        /// </summary>
        public override void TransferChannelPropertiesToComposite(IONode channel) {
            int displayIndex = channel.PinIndex + 1;

            IONode source = stream;
            if (source == null) {
                return;
            }

            if (channel is Output) {
                string propName = "mute";
                string fullPropName = propName + displayIndex;
                CreatorProperty channelProp = channel.GetProperty(propName);
                CreatorProperty sourceProp = source.GetProperty(fullPropName);
                if (channelProp != null && sourceProp != null) {
                    sourceProp.SetValue(channelProp.GetValue());
                }

                propName = "polarity";
                fullPropName = propName + displayIndex;
                channelProp = channel.GetProperty(propName);
                sourceProp = source.GetProperty(fullPropName);
                if (channelProp != null && sourceProp != null) {
                    sourceProp.SetValue(channelProp.GetValue());
                }

                propName = "level";
                fullPropName = propName + displayIndex;
                channelProp = channel.GetProperty(propName);
                sourceProp = source.GetProperty(fullPropName);
                if (channelProp != null && sourceProp != null) {
                    sourceProp.SetValue(channelProp.GetValue());
                }
            }
        }

        /// <summary>
        /// Writes each port label on one side of the stream from its channel-label property,
        /// trimmed to the port width limit, with a trailing space on right ports and a leading
        /// space on left ports. An empty or missing label becomes " Ch n " with n = i + 1 +
        /// startOffset; e.g. the third port with offset 8 reads " Ch 11 ". Ports without a Label
        /// object are logged and skipped.
        /// </summary>
        public override void UpdateCompositePortLabels(PortAlign portAlign, int startOffset) {
            if (stream == null) {
                return;
            }

            if (stream.IoCardType == NetworkNode.IOCardType.SURROUND) {
                // there is no title to set.  Image only
                return;
            }

            NodePort[] thePorts = portAlign == PortAlign.LEFT ? stream.GetLeftPorts() : stream.GetRightPorts();
            if (thePorts == null) {
                return;
            }

            for (int i = 0; i < thePorts.Length; i++) {
                if (thePorts[i] != null) {
                    if (thePorts[i].Label == null) {
                        ApplicationLog.Debug("WARNING::: In SetExpansionCard - TalkerStream port [" + (i + 1) + "] has no Label object");
                        continue;
                    } else {
                        CreatorProperty nameProp = stream.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + (i + 1));
                        if (nameProp != null) {
                            string txt = (string) nameProp.GetValue();
                            if (txt.Length > 0) {
                                txt = TrimLabel(txt, DigitalStream.LABEL_MAX_WIDTH_PIXELS_PORT);
                                if (portAlign == PortAlign.RIGHT) {
                                    thePorts[i].Label.Text = txt + " ";
                                } else {
                                    thePorts[i].Label.Text = " " + txt;
                                }
                            } else {
                                thePorts[i].Label.Text = " Ch " + (i + 1 + startOffset) + " ";
                            }
                        } else {
                            thePorts[i].Label.Text = " Ch " + (i + 1 + startOffset) + " ";
                        }
                    }
                }
            }
        }

        //////////////////////////////////////////////////////////////
        // S E R I A L I Z E    A S S I S T
        //////////////////////////////////////////////////////////////

        public override string ChannelNames(PortAlign portAlign) {
            /**
             * For ESPLink nodes the node name is prefixed to each channel name, as in
             * ESPLink1-Ch1
             * instead of
             * 1-Ch1
             */
            if (stream is ESPLinkTx node) {
                // Example: an ESPLinkTx labelled Link1 with two streams, the first labelled Vox
                // and the second blank, yields "Link1-Vox","Link1-Ch 2". Any other stream yields
                // only its own quoted label, and portAlign is not used.
                string list = "";
                int count = node.StreamCount;
                string nodeName = node.LabelString;
                for (int i = 1; i <= count; i++) {
                    string channelName = node.GetProperty(DigitalStream.PROP_CHANNEL_LABEL + i).GetValue().ToString();
                    if (channelName.Length == 0) {
                        channelName = "Ch " + i;
                    }
                    list = list + "\"" + nodeName + "-" + channelName + "\"";
                    if (i < count) {
                        list += ",";
                    }
                }
                return list;
            }
            return "\"" + stream.LabelString + "\"";
        }

        /// <summary>
        /// Only a DigitalStream supplies an address; other types give an empty string.
        /// </summary>
        public override string GetIPAddress() {
            if (stream is DigitalStream dStream) {
                return dStream.GetIPAddress();
            }
            return string.Empty;
        }

        /**
         * The format of the return value is one of the following:
         * ":{key:value;key:value}"
        */
        public override string ChannelData(PortAlign portAlign) {
            // The stream must be wrapped, as its properties are serialized directly.
            string ret = stream.SerializeNetList(stream.Properties);

            // Normalizes the result to start with ":{" and end with "}". "a:1" becomes "{a:1",
            // then "{a:1}", then ":{a:1}"; "{a:1}" only gains the colon; ":{a:1}" is unchanged; an
            // empty string stays empty.
            if (ret.Length > 0) {
                if (!ret.StartsWith("{") && !ret.StartsWith(":")) {
                    ret = "{" + ret;
                }
                if (!ret.EndsWith("}")) {
                    ret = ret + "}";
                }
                if (ret.StartsWith("{")) {
                    ret = ":" + ret;
                }
            }

            return ret;
        }

        public override string SerializeNetListHeaderProperties() {
            // Each of these three returns an empty string unless the stream is the type that
            // serializes that section: DigitalStream for the header, ListenerStream for receive,
            // TalkerStream for transmit.
            if (stream is DigitalStream dStream) {
                return dStream.SerializeNetListHeaderProperties(dStream.Properties);
            }
            return "";
        }

        public override string SerializeNetListRx() {
            if (stream is ListenerStream listener) {
                return listener.SerializeNetListRx(listener.Properties);
            }
            return "";
        }

        public override string SerializeNetListTx() {
            if (stream is TalkerStream talker) {
                return talker.SerializeNetListTx(talker.Properties);
            }
            return "";
        }

        /// <summary>
        /// Turns one meter value per channel into an LED color on the stream node, then passes the
        /// levels to the stream and to the open form. The local count shadows the channels field,
        /// and data must hold at least that many entries.
        /// </summary>
        public override void ProcessMeterBundle(float[] data) {
            int channels = GetNumChannels();
            for (int i = 0; i < channels; i++) {
                // first determine the appropriate value of color
                // 0 = off; 1 = green; 2 = yellow; 3 = red
                int colorVal = 0;
                // Thresholds: above -2 is red, above -20 yellow, -59 or above green, and anything
                // lower stays white. For example, exactly -2 is yellow, -59 is green and -59.5 is
                // white.
                if (data[i] > -2f) {
                    colorVal = 3;
                } else if (data[i] > -20f) {
                    colorVal = 2;
                } else if (data[i] >= -59f) {
                    colorVal = 1;
                }

                Color color = Color.White;
                if (colorVal == 1) {
                    color = Utility.BlockLedGreen;
                } else if (colorVal == 2) {
                    color = Utility.BlockLedYellow;
                } else if (colorVal == 3) {
                    color = Utility.BlockLedRed;
                }

                // A stream that is none of these three types gets no LED colors.
                if (stream is ListenerStream listenerStream) {
                    listenerStream.SetLevelIndicatorColor(i, color);
                    continue;
                } else if (stream is TalkerStream talkerStream) {
                    talkerStream.SetLevelIndicatorColor(i, color);
                    continue;
                } else if (stream is Surround surroundStream) {
                    surroundStream.SetInputLevelColor(i, color);
                    continue;
                }
            }

            if (stream != null) {
                // dataCopy refers to the same array as data, so the +24 shift applied when usesDbu
                // is set also reaches the form update below and the caller's array; e.g. -30
                // becomes -6.
                float[] dataCopy = data;
                if (stream.usesDbu) {
                    for (int i = 0; i < dataCopy.Length; i++) {
                        dataCopy[i] += +24;
                    }
                }
                stream.SetMeterLevels(dataCopy);
            }

            // Only the four known form types receive the levels; any other form type is logged.
            if (compositeForm != null && !compositeForm.IsDisposed) {
                if (compositeForm is ModularInputForm) {
                    (compositeForm as ModularInputForm).UpdateLevelValues(data);
                    return;
                } else if (compositeForm is ModularOutputForm) {
                    (compositeForm as ModularOutputForm).UpdateLevelValues(data);
                    return;
                } else if (compositeForm is ScrollableInputForm) {
                    (compositeForm as ScrollableInputForm).UpdateLevelValues(data);
                    return;
                } else if (compositeForm is ScrollableOutputForm) {
                    (compositeForm as ScrollableOutputForm).UpdateLevelValues(data);
                    return;
                } else {
                    System.Console.WriteLine("In CompositeAudioStream.ProcessMeterBundle: form type is not handled");
                }
            }
        }

        /**
         * This function is registered to 'CreatorPropertyEventHandler', which is called when the form
         * input controls spin or get clicked, or are deemed to do so from a change in channel content due to a plug-in.
         * The pins are used to identify the channel
         */
        protected override void OnChannelPropertyChanged(object sender, CreatorPropertyEventArgs args) {
            if (args == null) {
                return;
            }
            if (args.Property == null) {
                return;
            }

            if (sender is NodeProperty typeProp) {
                IONode channel = typeProp.OwnerNode as IONode;
                // The 1-based channel position names the stream property; e.g. a mute change on
                // the third channel sets mute3. Nodes not in this stream give -1 and are ignored.
                int channelIndex = GetChannelIndex(channel);
                if (channelIndex <= 0) {
                    return;
                }

                DigitalStream cardStream = stream as DigitalStream;
                if (cardStream == null) {
                    return;
                }
                if (args.Property.Name == "mute") {
                    cardStream.GetProperty("mute" + channelIndex).SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                    return;
                } else if (args.Property.Name == "level") {
                    cardStream.GetProperty("level" + channelIndex).SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                    return;
                } else if (args.Property.Name == "polarity") {
                    cardStream.GetProperty("polarity" + channelIndex).SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                    return;
                } else if (args.Property.Name == "gain") {
                    // Gain is looked up first as a per-channel property and then as a single
                    // shared gain property on the stream.
                    CreatorProperty cardProp;
                    if (cardStream.TryGetProperty("gain" + channelIndex, out cardProp)) {
                        cardProp.SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                        return;
                    } else if (cardStream.TryGetProperty("gain", out cardProp)) {
                        cardProp.SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                        return;
                    }
                } else if (args.Property.Name == "phantomPwr") {
                    cardStream.GetProperty("phantomPwr" + channelIndex).SetValue(args.Property.GetValue(), args.SendParameter, true, true, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Works in the opposite direction to OnChannelPropertyChanged: a numbered stream property
        /// change is written to the matching channel's unnumbered property. The number is what
        /// remains after the keyword is removed, so level3 updates channels[2]. Keywords are tested
        /// in the order mute, level, gain, phantomPwr, and names containing none of them are
        /// ignored.
        /// </summary>
        protected override void OnCompositePropertyChanged(object sender, CreatorPropertyEventArgs args) {
            if (args == null) {
                return;
            }

            if (args.Property == null) {
                return;
            }

            string pName = args.Property.Name;
            if (args.Property.Name.Contains("mute")) {
                int channelNumber = int.Parse(pName.Replace("mute", ""));
                channels[channelNumber - 1].GetProperty("mute").SetValue(args.Property.GetValue());
                return;
            } else if (args.Property.Name.Contains("level")) {
                int channelNumber = int.Parse(pName.Replace("level", ""));
                channels[channelNumber - 1].GetProperty("level").SetValue(args.Property.GetValue());
                return;
            } else if (args.Property.Name.Contains("gain")) {
                int channelNumber = int.Parse(pName.Replace("gain", ""));
                channels[channelNumber - 1].GetProperty("gain").SetValue(args.Property.GetValue());
                return;
            } else if (args.Property.Name.Contains("phantomPwr")) {
                int channelNumber = int.Parse(pName.Replace("phantomPwr", ""));
                channels[channelNumber - 1].GetProperty("phantomPwr").SetValue(args.Property.GetValue());
                return;
            }
        }

        /// <summary>
        /// Subscribes by node type. A ListenerStream or TalkerStream routes mute1..N and level1..N
        /// to OnCompositePropertyChanged. An Input channel routes mute, level, phantomPwr and gain,
        /// and an Output channel mute, level and polarity, to OnChannelPropertyChanged. Properties
        /// a node lacks are skipped.
        /// </summary>
        protected override void RegisterForMetaEvents(IONode node) {
            CreatorProperty metaProp;
            if (node is ListenerStream) {
                for (int i = 1; i <= (node as DigitalStream).StreamCount; i++) {
                    metaProp = node.GetProperty("mute" + i);
                    if (metaProp != null) {
                        metaProp.ValueChanged += OnCompositePropertyChanged;
                    }
                    metaProp = node.GetProperty("level" + i);
                    if (metaProp != null) {
                        metaProp.ValueChanged += OnCompositePropertyChanged;
                    }
                }
                return;
            }

            if (node is TalkerStream) {
                for (int i = 1; i <= (node as DigitalStream).StreamCount; i++) {
                    metaProp = node.GetProperty("mute" + i);
                    if (metaProp != null) {
                        metaProp.ValueChanged += OnCompositePropertyChanged;
                    }
                    metaProp = node.GetProperty("level" + i);
                    if (metaProp != null) {
                        metaProp.ValueChanged += OnCompositePropertyChanged;
                    }
                }
                return;
            }

            if (node is Input) {
                metaProp = node.GetProperty("mute");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                metaProp = node.GetProperty("level");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                metaProp = node.GetProperty("phantomPwr");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                metaProp = node.GetProperty("gain");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                return;
            } else if (node is Output) {
                metaProp = node.GetProperty("mute");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                metaProp = node.GetProperty("level");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
                metaProp = node.GetProperty("polarity");
                if (metaProp != null) {
                    metaProp.ValueChanged += OnChannelPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Serializes a channel property through the stream's numbered counterpart. The number is
        /// PinIndex + 1, or for variable streams the position of that pin in pinIndices plus 1;
        /// with {4,7,9}, a channel at pin 7 maps to level2. Returns an empty string when there is
        /// no property or no stream.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val, IONode hiddenChannel) {
            if (property == null || stream == null) {
                return "";
            }

            int channelIndex = hiddenChannel.PinIndex;
            if (IsVariable()) {
                channelIndex = GetStreamChannelIndexFromPinIndex(hiddenChannel.PinIndex);
            }

            CreatorProperty streamProp = stream.GetProperty(property.Name + (channelIndex + 1));
            return stream.SerializeNetList(streamProp, val);
        }

        /// <summary>
        /// InputStream and OutputStream are always variable. Otherwise the factory decides from the
        /// card type and the stream's owner DSP, and a missing owner DSP or card means not
        /// variable.
        /// </summary>
        private bool IsVariable() {
            if (stream == null) {
                return false;
            }
            if (stream is InputStream || stream is OutputStream) {
                return true;
            }
            if (stream.OwnerDSP == null) {
                return false;
            }
            if (ownerCard == null) {
                return false;
            }
            if (ExpansionCardFactory.Instance.UsesVariableStreams(ownerCard.card_type, stream.OwnerDSP)) {
                return true;
            }
            return false;
        }

        protected override void SetNodeLocation(IONode node, float left, float top) {
            node.BodyLocation = new PointF(left, top);
        }

        /// <summary>
        /// Turns a 1-based display number into a channel position by finding pin display - 1 in
        /// pinIndices. With {4,7,9}, display 8 gives 1, display 5 gives 0, and display 6 gives -1.
        /// </summary>
        private int ArrayIndexFromDisplayIndex(int displayIndex) {
            if (pinIndices != null) {
                int pinIndex = displayIndex - 1;
                for (int i = 0; i < pinIndices.Length; i++) {
                    if (pinIndices[i] == pinIndex) {
                        return i;
                    }
                }
                return -1;
            }
            return -1;
        }

        /**
         * From the pin index of an IO Node, get the index in the ESPLinkTx, TalkerStream, ListenerStream,
         * etc., of that node.  The introduction of non-contiguous ESPLink nodes complicates this.
        */
        public int GetStreamChannelIndexFromPinIndex(int pinIndex) {
            // Same search on a 0-based pin: with {4,7,9}, pin 9 gives 2, while an absent pin or a
            // null table gives -1.
            int index = -1;
            if (pinIndices != null) {
                for (int i = 0; i < pinIndices.Length; i++) {
                    if (pinIndices[i] == pinIndex) {
                        return i;
                    }
                }
            } else {
                System.Console.WriteLine("\n!!!!!!!!!!!\n" +
                    "In CompositeAudioStream.GetStreamChannelIndexFromPinIndex - " +
                    "pinIndices == null!!!");
            }
            return index;
        }

        /**
         * This function takes a channelIndex with a range of 0 -> [numChannels - 1]
         * and returns the pinIndex property from that channel.  The pinIndex is used
         * as an index into the HighwayCell array.
        */
        public int GetPinIndex(int channelIndex) {
            // Example: with {4,7,9}, channel 1 gives pin 7. A null table or an out-of-range index
            // gives -1 and a console line.
            if (pinIndices == null) {
                System.Console.WriteLine("CompositeAudioStream: GetPinIndex - Index [" + channelIndex + "] out of range");
                return -1;
            }
            if (pinIndices.Length <= channelIndex) {
                System.Console.WriteLine("CompositeAudioStream: GetPinIndex - Index [" + channelIndex + "] out of range");
                return -1;
            }
            if (channelIndex < 0) {
                System.Console.WriteLine("CompositeAudioStream: GetPinIndex - Index [" + channelIndex + "] out of range");
                return -1;
            }

            return pinIndices[channelIndex];
        }

        /// <summary>
        /// Rebuilds pinIndices with one entry per channel from cardPin1..N on the node
        /// GetCompositeNode returns, which may be the port-0 node rather than the wrapped stream.
        /// Missing properties leave 0 in their slot and are reported only when assertExists is
        /// true. Without a composite node or channels, the old table is kept.
        /// </summary>
        public void PopulatePinIndices(bool assertExists = false) {
            IONode composite = GetCompositeNode();
            if (composite == null) {
                System.Console.WriteLine("In CompositeAudioStream.populatePinIndices - no composite node.");
                return;
            }

            if (channels == null) {
                System.Console.WriteLine("In CompositeAudioStream.populatePinIndices - no channels yet in " + composite.LabelString);
                return;
            }

            bool missing = false;
            pinIndices = new int[channels.Length];
            for (int i = 0; i < channels.Length; i++) {
                if (composite.TryGetProperty("cardPin" + (i + 1), out CreatorProperty prop)) {
                    // The value is parsed as a short from its string form, so a non-numeric or
                    // out-of-range value throws.
                    pinIndices[i] = short.Parse(prop.GetValue().ToString());
                } else {
                    missing = true;
                }
            }

            if (assertExists && missing) {
                System.Console.WriteLine(string.Format("one or more cardPin properties not set on {0} object", GetType().Name));
            }
        }

        /// <summary>
        /// Builds the table on demand and returns a copy, so changes to the list do not reach
        /// pinIndices; returns null when the table cannot be built.
        /// </summary>
        public List<int> GetPushPinIndices() {
            if (pinIndices == null) {
                PopulatePinIndices();
            }

            if (pinIndices == null) {
                return null;
            }
            return pinIndices.ToList();
        }

        /// <summary>
        /// Appending 0 keeps Max from failing on an empty table: {} gives 0 and {4,7,9} gives 9,
        /// and the result is never below 0. The table must exist.
        /// </summary>
        public int GetHighestPin() {
            return pinIndices.Concat(new int[] { 0 }).Max();
        }

        /// <summary>
        /// Disposes the form and clears the reference, so the next GetCompositeForm call builds a
        /// fresh one.
        /// </summary>
        public void CloseForm() {
            if (compositeForm != null) {
                compositeForm.Dispose();
                compositeForm = null;
            }
        }

        /// <summary>
        /// Tears down the variable node in order: every port is unbound, each hidden channel is
        /// removed from the owner DSP, the form is disposed, and the stream is removed and cleared.
        /// ports, ownerCard and its DSP must be present.
        /// </summary>
        public void RemoveVariableNode() {
            foreach (NodePort port in ports) {
                if (port != null) {
                    port.IONode = null;
                }
            }
            if (channels != null) {
                for (int i = 0; i < channels.Length; i++) {
                    if (channels[i] != null) {
                        ownerCard.OwnerDsp.Remove(channels[i]);
                        channels[i] = null;
                    }
                }
                channels = null;
            }
            if (compositeForm != null) {
                compositeForm.Dispose();
                compositeForm = null;
            }
            ownerCard.OwnerDsp.Remove(stream);
            stream = null;
        }

        /// <summary>
        /// Returns the open form or builds a new one for the channel range. The first display
        /// number is channel 0's PortIndex + 1, so PortIndex 8 with 8 channels covers 9 to 16. When
        /// that number is below 1, dBu cards start at 1, variable analog cards use PinIndex + 1,
        /// and other cards keep the value and log.
        /// </summary>
        public override AbstractForm GetCompositeForm(IONode node) {
            bool usesDbu = PortHelper.IsAmplinkADATCardOut(ownerCard.card_type);

            if (compositeForm == null || compositeForm.IsDisposed) {
                int displayIndex = channels[0].PortIndex + 1;
                if (displayIndex < 1) {
                    if (usesDbu) {
                        displayIndex = 1;
                    } else if (ExpansionCardFactory.Instance.IsVariableAnalog(ownerCard.card_type)) {
                        displayIndex = channels[0].PinIndex + 1;
                    } else {
                        ApplicationLog.Debug("In CardStream.GetCompositeForm child nodes PortIndex not set!");
                    }
                }
                int last = displayIndex + channels.Length - 1;

                // Cards satisfying IsAmplinkADATCardOut get output forms that allow dBu, and a
                // non-variable ESPLinkTx always gets the fixed range 1 to 8. The title assigned
                // after this branch applies to all of them, replacing the one set for the variable
                // case.
                if (usesDbu) {
                    bool allowDbu = true;
                    if (node is ESPLinkTx) {
                        IONode n = channels[0];
                        if ((node as ESPLinkTx).IsVariable()) {
                            compositeForm = new ScrollableOutputForm(this, n, displayIndex, last, allowDbu);
                            compositeForm.Text = "AmpLink Control Panel";
                        } else {
                            compositeForm = new ModularOutputForm(this, n, 1, 8, allowDbu);
                        }
                    } else {
                        compositeForm = new ModularOutputForm(this, node, displayIndex, last, allowDbu);
                    }
                    compositeForm.Text = "ESPLink Control Panel";
                } else if (ExpansionCardFactory.Instance.IsVariableAnalog(ownerCard.card_type)) {
                    if (node is InputStream) {
                        IONode n = channels[0];
                        compositeForm = new ScrollableInputForm(this, n, displayIndex, last);
                        compositeForm.Text = "Input Control Panel";
                    } else {
                        bool allowDbu = false;
                        IONode n = channels[0];
                        compositeForm = new ScrollableOutputForm(this, n, displayIndex, last, allowDbu);
                        compositeForm.Text = "Output Control Panel";
                    }
                } else if (node is Input) {
                    compositeForm = new ModularInputForm(this, node, displayIndex, last);
                    compositeForm.Text = "Input Control Panel";
                } else if (node is Output) {
                    bool allowDbu = false;
                    compositeForm = new ModularOutputForm(this, node, displayIndex, last, allowDbu);
                    compositeForm.Text = "Output Control Panel";
                }

                // A node matching no branch leaves compositeForm null, and nothing is registered.
                // A built form is owned by the main IDE window and registered with the card
                // manager, which Reorder later asks for the form's location.
                if (compositeForm != null) {
                    compositeForm.Owner = IDEForm.Instance;
                    ownerCard.OwnerDsp.expansionCardManager.RegisterCompositeForm(compositeForm);
                }
            }
            return compositeForm;
        }

        public override bool CompositeFormIsOpen() {
            return compositeForm != null && !compositeForm.IsDisposed;
        }

        /// <summary>
        /// Replaces the cached form without disposing the previous one.
        /// </summary>
        public override void SetCompositeForm(AbstractForm form) {
            compositeForm = form;
        }

        public override AbstractForm GetCompositeForm() {
            return compositeForm;
        }

        /// <summary>
        /// Maps a stream-level property name to the hidden channel property that holds it. mute,
        /// phantomPwr, gain, type or level followed by a number, and
        /// out&lt;n&gt;Mute/Polarity/Level, resolve to a channel's unnumbered property. ESPLinkOut
        /// names resolve only when an ESPLinkTx is wrapped. Unmatched names give null.
        /// </summary>
        public override CreatorProperty GetProperty(string propertyName) {
            bool isAmpLink = propertyName.Contains("ESPLink");

            // AmpLink specific: return null if AmpLink prefix with non-Analog channels
            if (isAmpLink && !(stream is ESPLinkTx)) {
                return null;
            }

            // if not AmpLink, return Recirc format property
            if (!isAmpLink) {
                if (channels == null) {
                    return null;
                }

                // setup a scratch variable
                int offsetToUse = portToPinOffset;
                // The number is normally shifted by portToPinOffset, but for an InputStream or
                // OutputStream by channel 0's PinIndex; with offset 8, mute10 addresses
                // channels[1]. When pinIndices exists it replaces this arithmetic: with {4,7,9},
                // mute8 addresses channels[1].
                if (stream is InputStream || stream is OutputStream) {
                    offsetToUse = channels[0].PinIndex;
                }

                if (Regex.IsMatch(propertyName, @"^mute[0-9]+$")) {
                    // in this case, the propertyName parameter is of the form mute<displayIndex>
                    int displayID = int.Parse(propertyName.Replace("mute", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("mute");
                } else if (Regex.IsMatch(propertyName, @"^phantomPwr[0-9]+$")) {
                    // in this case, the propertyName parameter is of the form phantomPwr<displayIndex>
                    int displayID = int.Parse(propertyName.Replace("phantomPwr", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("phantomPwr");
                } else if (Regex.IsMatch(propertyName, @"^gain[0-9]+$")) {
                    // in this case, the propertyName parameter is of the form gain<displayIndex>
                    int displayID = int.Parse(propertyName.Replace("gain", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("gain");
                } else if (Regex.IsMatch(propertyName, @"^type[0-9]+$")) {
                    // this is an analog in legacy redline
                    // in this case, the propertyName parameter is of the form type<displayIndex>
                    int displayID = int.Parse(propertyName.Replace("type", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("type");
                } else if (Regex.IsMatch(propertyName, @"^level[0-9]+$")) {
                    // in this case, the propertyName parameter is of the form level<displayIndex>
                    int displayID = int.Parse(propertyName.Replace("level", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("level");
                } else if (Regex.IsMatch(propertyName, @"^out[0-9]Mute+$") || Regex.IsMatch(propertyName, @"^out[0-9][0-9]Mute+$")) {
                    // in this case the portName is of the form out2Mute
                    // replacing "Mute" with "" and then "out" with "" gets the port Index
                    // the return type is "mute" instead of "out2Mute"
                    int displayID = int.Parse(propertyName.Replace("Mute", "").Replace("out", ""));
                    // The out forms accept one or two digits, and the number is what remains after
                    // both words are stripped; e.g. out12Mute gives 12.
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("mute");
                } else if (Regex.IsMatch(propertyName, @"^out[0-9]Polarity+$") || Regex.IsMatch(propertyName, @"^out[0-9][0-9]Polarity+$")) {
                    // in this case the portName is of the form out2Polarity
                    // replacing "Polarity" with "" and then "out" with "" gets the port Index
                    // the return type is "polarity" instead of "out2Polarity"
                    int displayID = int.Parse(propertyName.Replace("Polarity", "").Replace("out", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("polarity");
                } else if (Regex.IsMatch(propertyName, @"^out[0-9]Level+$") || Regex.IsMatch(propertyName, @"^out[0-9][0-9]Level+$")) {
                    // in this case the portName is of the form out2Level
                    // replacing "Level" with "" and then "out" with "" gets the port Index
                    // the return type is "level" instead of "out2Level"
                    int displayID = int.Parse(propertyName.Replace("Level", "").Replace("out", ""));
                    int index = displayID - offsetToUse - 1;
                    if (pinIndices != null) {
                        index = ArrayIndexFromDisplayIndex(displayID);
                    }
                    if (index < 0 || index >= channels.Length) {
                        return null;
                    }
                    return channels[index].GetProperty("level");
                }
            } else {
                if (Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9]Mute+$") || Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9][0-9]Mute+$")) {
                    // in this case the portName is of the form ESPLinkOut2Mute
                    // replacing "Mute" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "mute<displayIndex>" instead of "ESPLinkOut2Mute"
                    int displayID = int.Parse(propertyName.Replace("Mute", "").Replace("ESPLinkOut", ""));
                    // ESPLinkOut names prefer the channel found through pinIndices and fall back
                    // to the stream's own numbered property; e.g. ESPLinkOut3Mute reads mute3 from
                    // the stream when no table or channel matches.
                    if (pinIndices != null) {
                        int index = ArrayIndexFromDisplayIndex(displayID);
                        if (index >= 0 && index < channels.Length) {
                            return channels[index].GetProperty("mute");
                        }
                    }
                    return stream.GetProperty("mute" + displayID);
                } else if (Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9]Polarity+$") || Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9][0-9]Polarity+$")) {
                    // in this case the portName is of the form ESPLinkOut2Polarity
                    // replacing "Polarity" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "polarity<displayIndex>" instead of "ESPLinkOut2Polarity"
                    int displayID = int.Parse(propertyName.Replace("Polarity", "").Replace("ESPLinkOut", ""));
                    if (pinIndices != null) {
                        int index = ArrayIndexFromDisplayIndex(displayID);
                        if (index >= 0 && index < channels.Length) {
                            return channels[index].GetProperty("polarity");
                        }
                    }
                    return stream.GetProperty("polarity" + displayID);
                } else if (Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9]Level+$") || Regex.IsMatch(propertyName, @"^ESPLinkOut[0-9][0-9]Level+$")) {
                    // in this case the portName is of the form ESPLinkOut2Level
                    // replacing "Level" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "level<displayIndex>" instead of "ESPLinkOut2Level"
                    int displayID = int.Parse(propertyName.Replace("Level", "").Replace("ESPLinkOut", ""));
                    if (pinIndices != null) {
                        int index = ArrayIndexFromDisplayIndex(displayID);
                        if (index >= 0 && index < channels.Length) {
                            return channels[index].GetProperty("level");
                        }
                    }
                    return stream.GetProperty("level" + displayID);
                }
            }

            return null;
        }

        /// <summary>
        /// Write counterpart of GetProperty: the new value is pushed to the channel or stream
        /// property the name resolves to.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
            if (args == null || args.Property == null) {
                return;
            }
            bool isAmpLink = args.Property.Name.Contains("ESPLink");

            // AmpLink specific: ignore AmpLink prefix with non-Analog channels
            if (isAmpLink && !(stream is ESPLinkTx)) {
                return;
            }

            // if not AmpLink, set Recirc format property
            if (!isAmpLink) {
                if (channels == null) {
                    return;
                }
                // Unlike GetProperty, the position here is always displayID - portToPinOffset - 1,
                // and pinIndices is not consulted; with offset 0, level3 writes to channels[2].
                if (Regex.IsMatch(args.Property.Name, @"^mute[0-9]+$")) {
                    // in this case, the portName parameter is of the form mute<displayIndex>
                    int displayID = int.Parse(args.Property.Name.Replace("mute", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("mute").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^phantomPwr[0-9]+$")) {
                    // in this case, the portName parameter is of the form phantomPwr<displayIndex>
                    int displayID = int.Parse(args.Property.Name.Replace("phantomPwr", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("phantomPwr").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^gain[0-9]+$")) {
                    // in this case, the portName parameter is of the form gain<displayIndex>
                    int displayID = int.Parse(args.Property.Name.Replace("gain", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("gain").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^type[0-9]+$")) {
                    // this is an analog in legacy redline
                    // in this case, the propertyName parameter is of the form type<displayIndex>
                    int displayID = int.Parse(args.Property.Name.Replace("type", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("type").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^level[0-9]+$")) {
                    // in this case, the portName parameter is of the form level<displayIndex>
                    int displayID = int.Parse(args.Property.Name.Replace("level", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("level").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^out[0-9]Mute+$") || Regex.IsMatch(args.Property.Name, @"^out[0-9][0-9]Mute+$")) {
                    // in this case the portName is of the form out2Mute
                    // replacing "Mute" with "" and then "out" with "" gets the port Index
                    // the return type is "mute" instead of "out2Mute"
                    int displayID = int.Parse(args.Property.Name.Replace("Mute", "").Replace("out", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("mute").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^out[0-9]Polarity+$") || Regex.IsMatch(args.Property.Name, @"^out[0-9][0-9]Polarity+$")) {
                    // in this case the portName is of the form out2Polarity
                    // replacing "Polarity" with "" and then "out" with "" gets the port Index
                    // the return type is "polarity" instead of "out2Polarity"
                    int displayID = int.Parse(args.Property.Name.Replace("Polarity", "").Replace("out", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("polarity").SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^out[0-9]Level+$") || Regex.IsMatch(args.Property.Name, @"^out[0-9][0-9]Level+$")) {
                    // in this case the portName is of the form out2Level
                    // replacing "Level" with "" and then "out" with "" gets the port Index
                    // the return type is "level" instead of "out2Level"
                    int displayID = int.Parse(args.Property.Name.Replace("Level", "").Replace("out", ""));
                    // displayIndex - 1 == channelIndex
                    channels[displayID - portToPinOffset - 1].GetProperty("level").SetValue(args.NewValue);

                    return;
                }
            } else {
                // ESPLinkOut names write to the stream's own numbered property, never to a
                // channel.
                if (Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9]Mute+$") || Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9][0-9]Mute+$")) {
                    // in this case the portName is of the form ESPLinkOut2Mute
                    // replacing "Mute" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "mute<displayIndex>" instead of "ESPLinkOut2Mute"
                    int displayID = int.Parse(args.Property.Name.Replace("Mute", "").Replace("ESPLinkOut", ""));
                    stream.GetProperty("mute" + displayID).SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9]Polarity+$") || Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9][0-9]Polarity+$")) {
                    // in this case the portName is of the form ESPLinkOut2Polarity
                    // replacing "Polarity" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "polarity<displayIndex>" instead of "ESPLinkOut2Polarity"
                    int displayID = int.Parse(args.Property.Name.Replace("Polarity", "").Replace("ESPLinkOut", ""));
                    stream.GetProperty("polarity" + displayID).SetValue(args.NewValue);

                    return;
                } else if (Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9]Level+$") || Regex.IsMatch(args.Property.Name, @"^ESPLinkOut[0-9][0-9]Level+$")) {
                    // in this case the portName is of the form ESPLinkOut2Level
                    // replacing "Level" with "" and then "ESPLinkOut" with "" gets the port Index
                    // the return type is "level<displayIndex>" instead of "ESPLinkOut2Level"
                    int displayID = int.Parse(args.Property.Name.Replace("Level", "").Replace("ESPLinkOut", ""));
                    stream.GetProperty("level" + displayID).SetValue(args.NewValue);
                    return;
                }
            }
        }

        /// <summary>
        /// The stored offset shifts display numbers in GetProperty, OnPropertyValueChanged,
        /// MetaPropertyValueChanged and IOLabelValueChanged.
        /// </summary>
        public override void SetPortToPinOffset(int delta) {
            portToPinOffset = delta;
        }

        /// <summary>
        /// Detaches the mirroring handlers from every channel and from the stream; the stream only
        /// ever carries the property handler.
        /// </summary>
        public override void UnRegisterForMetaChanges() {
            if (channels != null) {
                foreach (IONode node in channels) {
                    if (node != null) {
                        node.PropertyValueChanged -= MetaPropertyValueChanged;
                        node.LabelValueChanged -= IOLabelValueChanged;
                    }
                }
            }
            if (stream != null) {
                stream.PropertyValueChanged -= MetaPropertyValueChanged;
            }
        }


        public override void RegisterForMetaChanges() {
            if (channels != null) {
                foreach (IONode node in channels) {
                    if (node != null) {
                        // -= because it might already be registered; we need to remove that or we will call the handler twice.
                        node.PropertyValueChanged -= MetaPropertyValueChanged;
                        node.LabelValueChanged -= IOLabelValueChanged;

                        node.PropertyValueChanged += MetaPropertyValueChanged;
                        node.LabelValueChanged += IOLabelValueChanged;
                    }
                }
            }

            // The stream gets only the property handler; its label changes are handled by
            // OnStreamLabelChanged, attached in WrapStream.
            if (stream != null) {
                stream.PropertyValueChanged -= MetaPropertyValueChanged;
                stream.PropertyValueChanged += MetaPropertyValueChanged;
            }
        }

        /// <summary>
        /// Single-node versions, used when one node changes registration, such as the stream during
        /// Reorder or WrapStream.
        /// </summary>
        public override void UnRegisterNodeForMetaChanges(IONode node) {
            node.PropertyValueChanged -= MetaPropertyValueChanged;
            node.LabelValueChanged -= IOLabelValueChanged;
        }

        public override void RegisterNodeForMetaChanges(IONode node) {
            node.PropertyValueChanged -= MetaPropertyValueChanged;
            node.LabelValueChanged -= IOLabelValueChanged;
            node.PropertyValueChanged += MetaPropertyValueChanged;
            node.LabelValueChanged += IOLabelValueChanged;
        }

        /// <summary>
        /// Central handler for property changes on channels and the stream. A change on a
        /// DigitalStream that belongs to a card stream is first mirrored onto the matching hidden
        /// channel. Then, if a form is open, a control name is built from the sender type and the
        /// form is updated.
        /// </summary>
        private void MetaPropertyValueChanged(object sender, CreatorPropertyEventArgs args) {
            int pinIndex = -1;

            if (preventReentry == true) {
                return;
            }

            string uiItemName = "";
            IONode offConformIONode = null;

            // When a property changes on the stream node, the matching property on the hidden channel node
            // is updated too.
            DigitalStream dStream = sender as DigitalStream;
            if (dStream != null && dStream.AudioStream != null) {
                string newName = args.Property.Name;
                string pName = "";

                // The keyword is stripped and the rest parsed as a 1-based channel number; e.g.
                // level3 addresses channel 2 of the sender's AudioStream. Keywords are matched as
                // substrings in the order listed, so the first match wins.
                if (args.Property.Name.Contains("mute")) {
                    newName = newName.Replace("mute", "");
                    pName = "mute";
                } else if (args.Property.Name.Contains("polarity")) {
                    newName = newName.Replace("polarity", "");
                    pName = "polarity";
                } else if (args.Property.Name.Contains("level")) {
                    newName = newName.Replace("level", "");
                    pName = "level";
                } else if (args.Property.Name.Contains("phantomPwr")) {
                    newName = newName.Replace("phantomPwr", "");
                    pName = "phantomPwr";
                } else if (args.Property.Name.Contains("gain")) {
                    newName = newName.Replace("gain", "");
                    pName = "gain";
                } else if (args.Property.Name.Contains("subscription")) {
                    newName = newName.Replace("subscription", "");
                    pName = "subscription";
                } else {
                    // The listed metadata names are not mirrored. A cardPin change instead updates
                    // the PinIndex of the channel it numbers; e.g. cardPin2 set to 7 gives channel
                    // 1 pin 7. NewValue must be a boxed short, because the cast unboxes it.
                    if (args.Property.Name.Contains("label")) {
                        return;
                    } else if (args.Property.Name.Contains("title")) {
                        return;
                    } else if (args.Property.Name.Contains("bundle")) {
                        return;
                    } else if (args.Property.Name.Contains("nodeID")) {
                        return;
                    } else if (args.Property.Name.Contains("powerOnSubscription")) {
                        return;
                    } else if (args.Property.Name.Contains("isVariableStream")) {
                        return;
                    } else if (args.Property.Name.Contains("cardPin")) {
                        newName = newName.Replace("cardPin", "");
                        if (int.TryParse(newName, out pinIndex)) {
                            UpdatePinIndexForChannel(pinIndex - 1, (short) args.NewValue);
                        }
                        return;
                    } else if (args.Property.Name.Contains("peerTxNodeID")) {
                        return;
                    }
                }

                if (int.TryParse(newName, out pinIndex)) {
                    // The lookup goes through the sender's own AudioStream, which need not be this
                    // instance.
                    offConformIONode = dStream.AudioStream.GetChannel(pinIndex - 1);

                    if (offConformIONode != null) {
                        CreatorProperty mProp = offConformIONode.GetProperty(pName);
                        if (mProp != null && mProp.GetValue() != args.NewValue) {
                            // preventReentry is held across SetValue, so the channel's change
                            // event, which comes back into this handler, returns immediately.
                            // Failures are logged rather than propagated.
                            try {
                                preventReentry = true;
                                mProp.SetValue(args.NewValue);
                            } catch (Exception ex) {
                                ApplicationLog.Error(ex);
                            } finally {
                                preventReentry = false;
                            }
                        }

                        // This name is also what the form is searched for later, unless a
                        // sender-specific branch below replaces it.
                        if (sender is InputStream || sender is OutputStream) {
                            uiItemName = pName + (offConformIONode.PinIndex + 1);
                        } else if (pinIndices != null) {
                            // Example: with pinIndices {4,7,9}, a channel at pin 7 gives position
                            // 1, so a mute change names the control mute2.
                            int index = GetStreamChannelIndexFromPinIndex(offConformIONode.PinIndex);
                            uiItemName = pName + (index + 1);
                        }

                        if (uiItemName != string.Empty) {
                            System.Console.WriteLine("In CompositeAudioStream.Meta - Widget name: " + uiItemName);
                        }
                    } else {
                        ApplicationLog.Debug("No hidden channel");
                    }
                }
            }

            // Without a form, only the mirroring above takes place.
            if (compositeForm == null) {
                return;
            }

            // InputStream and OutputStream senders use the channel's 1-based pin directly. For an
            // OutputStream, the control name out<pin>Mute, Polarity or Level is chosen from the
            // property's display name.
            if (sender is InputStream) {
                if (offConformIONode != null) {
                    // add one because the pinIndex is zero-based, but the form ports are 1-based
                    pinIndex = offConformIONode.PinIndex + 1;
                }
            } else if (sender is OutputStream) {
                if (offConformIONode != null) {
                    // add one because the pinIndex is zero-based, but the form ports are 1-based
                    pinIndex = offConformIONode.PinIndex + 1;
                }

                if (args.Property.DisplayName.Contains("Mute")) {
                    uiItemName = "out" + pinIndex + "Mute";
                } else if (args.Property.DisplayName.Contains("Polarity")) {
                    uiItemName = "out" + pinIndex + "Polarity";
                } else if (args.Property.DisplayName.Contains("Level")) {
                    uiItemName = "out" + pinIndex + "Level";
                }
            } else if (sender is Output) {
                // A visible channel's pin is shifted by portToPinOffset to match the form's
                // numbering, and a hidden one is not; e.g. PinIndex 2, visible, with offset 8
                // gives out11Level for a Level change.
                pinIndex = ((IONode) sender).PinIndex + 1;
                if (((IONode) sender).Visible) {
                    pinIndex += portToPinOffset;
                }

                if (args.Property.DisplayName == "Mute") {
                    uiItemName = "out" + pinIndex + "Mute";
                } else if (args.Property.DisplayName == "Polarity") {
                    uiItemName = "out" + pinIndex + "Polarity";
                } else if (args.Property.DisplayName == "Level") {
                    uiItemName = "out" + pinIndex + "Level";
                }
            } else if (sender is ESPLinkTx) {
                // ESPLinkTx numbers are translated to pins through pinIndices: mute2 with {4,7,9}
                // becomes pin 8 and the control ESPLinkOut8Mute.
                if (args.Property.Name.Contains("mute")) {
                    // in this case, the propertyName parameter is of the form mute<displayIndex>
                    pinIndex = int.Parse(args.Property.Name.Replace("mute", ""));
                    if (pinIndices != null) {
                        pinIndex = pinIndices[pinIndex - 1] + 1;
                    }
                    uiItemName = "ESPLinkOut" + pinIndex + "Mute";
                } else if (args.Property.Name.Contains("polarity")) {
                    // in this case, the propertyName parameter is of the form polarity<displayIndex>
                    pinIndex = int.Parse(args.Property.Name.Replace("polarity", ""));
                    if (pinIndices != null) {
                        pinIndex = pinIndices[pinIndex - 1] + 1;
                    }
                    uiItemName = "ESPLinkOut" + pinIndex + "Polarity";
                } else if (args.Property.Name.Contains("level")) {
                    // in this case, the portName parameter is of the form level<displayIndex>
                    pinIndex = int.Parse(args.Property.Name.Replace("level", ""));
                    if (pinIndices != null) {
                        pinIndex = pinIndices[pinIndex - 1] + 1;
                    }
                    uiItemName = "ESPLinkOut" + pinIndex + "Level";
                }
            } else if (sender is Input) {
                // Input channels name their controls after the property's display name; e.g.
                // Phantom Pwr. becomes phantomPwr followed by the pin.
                pinIndex = ((IONode) sender).PinIndex + 1;
                if (((IONode) sender).Visible) {
                    pinIndex += portToPinOffset;
                }

                if (args.Property.DisplayName == "Mute") {
                    uiItemName = "mute" + pinIndex;
                } else if (args.Property.DisplayName == "Phantom Pwr.") {
                    uiItemName = "phantomPwr" + pinIndex;
                } else if (args.Property.DisplayName == "Gain") {
                    uiItemName = "gain" + pinIndex;
                } else if (args.Property.DisplayName == "Type") {
                    uiItemName = "type" + pinIndex;
                } else if (args.Property.DisplayName == "Input Source") {
                    uiItemName = "inputSource" + pinIndex;
                } else if (args.Property.DisplayName == "Level") {
                    uiItemName = "level" + pinIndex;
                }
            }

            if (uiItemName.Length < 1) {
                return;
            }

            // Controls are searched recursively through the form, so nested panels are covered.
            // Each match is updated from the property's current value before the form-specific
            // handler runs.
            Control[] controls = compositeForm.Controls.Find(uiItemName, true);
            foreach (Control ctrl in controls) {
                UpdateCompositeFormControl(ctrl, args.Property);
            }

            if (compositeForm is ModularInputForm) {
                (compositeForm as ModularInputForm).OnStreamPropertyChanged(uiItemName, pinIndex, args);
                return;
            } else if (compositeForm is ModularOutputForm) {
                (compositeForm as ModularOutputForm).OnStreamPropertyChanged(uiItemName, pinIndex, args);
                return;
            } else if (compositeForm is ScrollableInputForm) {
                (compositeForm as ScrollableInputForm).OnStreamPropertyChanged(uiItemName, pinIndex, args);
                return;
            } else if (compositeForm is ScrollableOutputForm) {
                (compositeForm as ScrollableOutputForm).OnStreamPropertyChanged(uiItemName, pinIndex, args);
                return;
            } else {
                System.Console.WriteLine("In CompositeAudioStream.MetaPropertyChanged: form type is not handled");
                return;
            }
        }

        /// <summary>
        /// channelNumber is a 0-based channel position, and out-of-range positions are ignored
        /// because GetChannel returns null.
        /// </summary>
        private void UpdatePinIndexForChannel(int channelNumber, short pin) {
            IONode hiddenChannel = GetChannel(channelNumber);
            if (hiddenChannel != null) {
                hiddenChannel.PinIndex = pin;
            }
        }

        /// <summary>
        /// Shows a changed channel label in the open form's group box for that channel. The box
        /// number is PinIndex + 1, shifted by portToPinOffset except for an ESPLinkTx where
        /// Utils.IsRedlineOrInferno holds, and for InputStream or OutputStream streams; e.g.
        /// PinIndex 2 with offset 8 gives groupBox11. Senders other than Input and Output start
        /// from 0 before the shift.
        /// </summary>
        protected override void IOLabelValueChanged(object sender, CreatorPropertyEventArgs args) {
            if (compositeForm != null) {
                string newLabel = args.Property.GetValue().ToString();
                int displayIndex = 0;
                if (sender is Input o) {
                    displayIndex = o.PinIndex + 1;
                } else if (sender is Output output) {
                    displayIndex = output.PinIndex + 1;
                }

                bool isRecirc = Utils.IsRedlineOrInferno(ownerCard.OwnerDsp);
                bool isAmpLink = stream is ESPLinkTx;
                bool skipOffsetNormalization = isRecirc && isAmpLink;
                if (stream is InputStream || stream is OutputStream) {
                    skipOffsetNormalization = true;
                }

                if (!skipOffsetNormalization) {
                    displayIndex += portToPinOffset;
                }

                string name = "groupBox" + displayIndex; // name on the form.
                Control[] controls = compositeForm.Controls.Find(name, true);

                // The label is trimmed to the box width less 14 pixels in the box's font.
                int SCROLL_WIDTH = 14;
                foreach (Control ctrl in controls) {
                    ctrl.Text = IDEForm.Instance.TrimLabelToPixels(newLabel, ctrl.Width - SCROLL_WIDTH, ctrl.Font);
                }
            }
        }

        /**
         * Renames the channel titles that start with the old stream label.
        */
        private void OnStreamLabelChanged(object sender, CreatorPropertyEventArgs args) {
            string oldLabel = args.OldValue.ToString();
            string newLabel = args.NewValue.ToString();

            for (int i = 0; i < channels.Length; i++) {
                if (channels[i] != null) {
                    string labelString = channels[i].TitleString;
                    if (labelString.StartsWith(oldLabel)) {
                        // Every occurrence of the old label is removed before the new one is
                        // prefixed; e.g. with old label Rack A and new label Rack B, the title
                        // Rack A 3 becomes Rack B 3.
                        string newTitle = newLabel + labelString.Replace(oldLabel, "");
                        channels[i].TitleString = newTitle;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes one form control from a property through its converter. A Button shows image 1
        /// for true and 0 for false, a ComboBox selects the matching text, and a TextBox takes the
        /// text and repaints. Other control types are left alone, and for buttons the converted
        /// text must parse as a bool.
        /// </summary>
        private static void UpdateCompositeFormControl(Control control, CreatorProperty property) {
            if (control is Button) {
                Button btn = control as Button;
                bool val = bool.Parse(property.Converter.ConvertToString(property.GetValue()));
                btn.ImageIndex = val ? 1 : 0;
            } else if (control is ComboBox) {
                ComboBox cBox = control as ComboBox;
                string val = property.Converter.ConvertToString(property.GetValue());
                cBox.SelectedItem = val;
            } else if (control is TextBox) {
                TextBox tb = control as TextBox;
                string val = property.Converter.ConvertToString(property.GetValue());
                tb.Text = val;
                tb.Refresh();
            }
        }

        /// <summary>
        /// Tells whichever of the four form types is open to go offline, then clears the stream's
        /// meter levels.
        /// </summary>
        public override void GoOffline() {
            if (compositeForm != null && !compositeForm.IsDisposed) {
                if (compositeForm is ModularInputForm) {
                    (compositeForm as ModularInputForm).GoOffline();
                } else if (compositeForm is ModularOutputForm) {
                    (compositeForm as ModularOutputForm).GoOffline();
                } else if (compositeForm is ScrollableInputForm) {
                    (compositeForm as ScrollableInputForm).GoOffline();
                } else if (compositeForm is ScrollableOutputForm) {
                    (compositeForm as ScrollableOutputForm).GoOffline();
                } else {
                    System.Console.WriteLine("In CompositeAudioStream.GoOffline: form type is not handled");
                }
            }

            if (stream != null) {
                stream.ResetMeterLevels();
            }
        }

        /// <summary>
        /// Always false, whatever form this stream holds.
        /// </summary>
        public override bool AnyCompositeFormsOpen() {
            return false;
        }

        /// <summary>
        /// Does nothing for this stream type.
        /// </summary>
        public override void dumpCompositeFormState() {
        }
    }
}
