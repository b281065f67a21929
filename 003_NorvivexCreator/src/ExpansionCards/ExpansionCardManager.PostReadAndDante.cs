/*
 * Handles the steps a device's expansion cards need after a project is read. It also adds Dante
 * flows to the Dante card, serializes the per-slot net list and looks up CobraNet cards and their
 * IP addresses. DoPostReadInitialization first lets each card and the AEC and audio-route managers
 * initialise. It then runs the device-specific conversions, which move the nodes of legacy analog
 * slot cards into the onboard analog input and output cards, rewire their links through
 * GetBCIAnalogWires and put the positions of later slot cards back. All methods share the
 * expansionCards array, slotCount and ownerDSP. The Dante window handlers share the drs,
 * oldWindow, drsWindowLoaded and delta fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Media;
using Serilog;

using Northwoods.Go;

using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Net.Define;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes.Shared;
using DeviceTypes = Norvivex.Creator.Net.Define.DeviceTypes;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
        /// <summary>
        /// Converts a project saved with analog cards in the first slots to the onboard analog
        /// layout. It reads the old slot nodes, collects and removes their links, reassigns the
        /// slots, copies per-node properties onto the multi-channel onboard cards and recreates the
        /// links against the new ports. Through the out arrays it returns the locations of the
        /// nodes on the cards after the analog slots, taken before any change, so callers can
        /// restore them after their own card conversions.
        /// </summary>
        private void DoBackwardCompatibilityForVariableAnalog(out PointF[] inputLocationArray, out PointF[] outputLocationArray)
        {
            ESP dspBlock = ownerDSP as ESP;
            DeviceTypes deviceType = dspBlock.DeviceType;

            // Four device types reserve five leading slots for analog cards and all others reserve
            // four. Every loop and Take below uses this count as the boundary between analog slots
            // and later cards.
            int analogSlotsCount = 4;
            if (deviceType == DeviceTypes.INF128 || DeviceTypes.IN440C == deviceType || DeviceTypes.IN12AE == deviceType || DeviceTypes.IN1280 == deviceType)
            {
                analogSlotsCount = 5;
            }

            List<PointF> inputLocations = new List<PointF>();
            List<PointF> outputLocations = new List<PointF>();

            // The locations are captured in slot order and then node order. Callers assign them
            // back in the same order, so that order must not change.
            for (int i = analogSlotsCount; i < expansionCards.Length; i++)
            {
                if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    IONode[] inputNodes = expansionCards[i].GetInputNodes();
                    inputLocations.AddRange(inputNodes.Select(t => t.Location));
                    IONode[] outputNodes = expansionCards[i].GetOutputNodes();
                    outputLocations.AddRange(outputNodes.Select(t => t.Location));
                }
            }

            inputLocationArray = inputLocations.ToArray();
            outputLocationArray = outputLocations.ToArray();


            Norvivex.Creator.Nodes.NetworkNode.IOCardType analogCardType;
            // A device type with no entry in DeviceTypeAnalogInputs gets UNUSED in slot 1 below.
            if (!DeviceTypeAnalogInputs.TryGetValue(dspBlock.DeviceType, out analogCardType))
            {
                analogCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType.UNUSED;
            }

            // In 8x2/out 8x2 is now onboard and not a card slot, so we must move cards to the lefthand side
            var filteredExpansionCards = expansionCards.Take(analogSlotsCount).Where(x => x != null && x.card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD);
            // The query above is deferred, so each ToArray runs it again. Both run before the slot
            // writes below, so both node lists describe the cards as they were read.
            var inputExpansionNodes = filteredExpansionCards.SelectMany(x => x.GetInputNodes()).ToArray();
            foreach (IONode n in inputExpansionNodes)
            {
                System.Console.WriteLine(n.Dump());
            }
            var outputExpansionNodes = filteredExpansionCards.SelectMany(x => x.GetOutputNodes()).ToArray();
            foreach (IONode n in outputExpansionNodes)
            {
                System.Console.WriteLine(n.Dump());
            }

            // This detaches every link on the old analog nodes. It returns two parallel lists
            // whose entries are either a NodePort to keep or an int of the form card*4 + pin,
            // resolved further down against the new cards.
            GetBCIAnalogWires(inputExpansionNodes, outputExpansionNodes, out ArrayList linksToAddTo, out ArrayList linksToAddFrom);

            if (DeviceTypes.IN440C != deviceType) // IN440 is an exception because the 2 IO cards moved to slot 1 and 2
            {
                // Slots 2 through analogSlotsCount are emptied and slot 1 gets the device's analog
                // card type. IN440C keeps its slots, as its inline comment explains.
                for (int i = 2; i <= analogSlotsCount; i++)
                {
                    dspBlock["slot" + i] = Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD;
                }
                dspBlock["slot" + 1] = analogCardType;
            }

            // The new onboard cards are indexed so that each one takes over a group of four old
            // nodes. New card i replaces old nodes i*4 to i*4+3.
            IONode[] inputCards = GetAnalogInputCard(deviceType).GetInputNodes();
            IONode[] outputCards = GetAnalogOutputCard(deviceType).GetOutputNodes();
            string containerNodeDump = string.Empty;
            for (int i = 0; i < inputCards.Length; i++)
            {
                InputStream inputCard = inputCards[i] as InputStream;
                if (inputCard != null)
                {
                    containerNodeDump = inputCard.Dump();
                    System.Console.WriteLine(containerNodeDump);
                    // The new card takes the position of the first old node in its group of four.
                    // inputExpansionNodes must therefore hold at least i*4 + StreamCount entries.
                    inputCards[i].Location = inputExpansionNodes[i * 4].Location;
                    var propertyNames = inputCard.GetGenericPropertyNames();

                    foreach (string name in propertyNames)
                    {
                        for (int c = 0; c < inputCard.StreamCount; c++)
                        {
                            // Old per-node property "X" maps to channel property "X" + (c + 1) on
                            // the card. For example, card i = 1 and channel c = 2 read old node 6
                            // and write "X3". A name missing on either side is only logged.
                            int sourceNodeIndex = (i * 4) + c;
                            int chanNum = c + 1;
                            var sourceCreatorProperty = inputCard.GetProperty(name + chanNum);
                            var nodeCreatorProperty = inputExpansionNodes[sourceNodeIndex].GetProperty(name);
                            if (sourceCreatorProperty != null && nodeCreatorProperty != null)
                            {
                                sourceCreatorProperty.SetValue(nodeCreatorProperty.GetValue());
                            }
                            else
                            {
                                System.Console.WriteLine(name + " not transferred");
                            }
                        }
                    }

                    containerNodeDump = inputCard.Dump();
                }
                // For an entry that is not an InputStream, this prints the previous card's dump
                // again, or an empty line for the first entry.
                System.Console.WriteLine(containerNodeDump);
            }

            for (int i = 0; i < outputCards.Length; i++)
            {
                OutputStream outputCard = (outputCards[i] as OutputStream);
                if (outputCard != null)
                {
                    // Outputs use the same group-of-four mapping as inputs. Output card i takes
                    // old output node i*4's position and its channel properties.
                    outputCards[i].Location = outputExpansionNodes[i * 4].Location;
                    var propertyNames = outputCard.GetGenericPropertyNames();

                    foreach (string name in propertyNames)
                    {
                        for (int c = 0; c < outputCard.StreamCount; c++)
                        {
                            int sourceNodeIndex = (i * 4) + c;
                            int chanNum = c + 1;
                            var sourceCreatorProperty = outputCard.GetProperty(name + chanNum);
                            var nodeCreatorProperty = outputExpansionNodes[sourceNodeIndex].GetProperty(name);
                            if (sourceCreatorProperty != null && nodeCreatorProperty != null)
                            {
                                sourceCreatorProperty.SetValue(nodeCreatorProperty.GetValue());
                            }
                            else
                            {
                                System.Console.WriteLine(name + " not transferred");
                            }
                        }
                    }
                }
            }

            var view = ownerDSP.CompositeView;
            var fromPortArray = new NodePort[linksToAddFrom.Count];
            var toPortArray = new NodePort[linksToAddTo.Count];
            int j = 0;
            // Int targets are decoded as n = t / 4 and pin = t mod 4. For example, t = 6 gives
            // outputCards[1] left port 2. NodePort entries pass through unchanged.
            foreach (var o in linksToAddTo)
            {
                if (o is NodePort)
                {
                    toPortArray[j] = (o as NodePort);
                }
                else if (o is int)
                {
                    int t = (int)o;
                    int n = t / 4;
                    int pin = t - (n * 4);
                    toPortArray[j] = outputCards[n].GetLeftPort(pin);
                }

                j++;
            }

            j = 0;
            // Int sources are the old input node indexes stored by GetBCIAnalogWires. For example,
            // source 5 resolves to inputCards[1] right port 1.
            foreach (var o in linksToAddFrom)
            {
                if (o is NodePort)
                {
                    fromPortArray[j] = (o as NodePort);
                }
                else if (o is int)
                {
                    int t = (int)o;
                    int n = t / 4;
                    int pin = t - (n * 4);
                    fromPortArray[j] = inputCards[n].GetRightPort(pin);
                }

                j++;
            }

            // Entries pair up by position. Links are recreated only when both arrays have the same
            // length. Otherwise none is added and the links removed earlier stay removed.
            if (fromPortArray.Length == toPortArray.Length)
            {
                for (int i = 0; i < fromPortArray.Length; i++)
                {
                    GraphLink pw = CreateLink(fromPortArray[i], toPortArray[i]);
                    view.GraphDoc.LinksLayer.Add(pw);
                }
            }
        }

        /// <summary>
        /// Applies the variable-analog conversion on an INF128. It then lets the cards in slots 6
        /// and 8 convert themselves and afterwards puts every node from slot 5 onward back at the
        /// location captured before those conversions. Slots 6 and 8 must hold cards, because they
        /// are called without a null check.
        /// </summary>
        private void DoBackwardCompatibilityForInferno()
        {
            PointF[] inputs = null;
            PointF[] outputs = null;
            DoBackwardCompatibilityForVariableAnalog(out inputs, out outputs);

            expansionCards[6].DoBackwardCompatibilityForInferno();
            expansionCards[8].DoBackwardCompatibilityForInferno();

            int iMarker = 0;
            int oMarker = 0;
            // Slot 5 matches the five analog slots counted for INF128. Each node gets the next
            // captured location, which assumes the card conversions keep the same cards and node
            // counts in the same order.
            for (int i = 5; i < expansionCards.Length; i++)
            {
                if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    foreach (IONode inputCard in expansionCards[i].GetInputNodes())
                    {
                        inputCard.Location = inputs[iMarker++];
                    }

                    foreach (IONode outputCard in expansionCards[i].GetOutputNodes())
                    {
                        outputCard.Location = outputs[oMarker++];
                    }
                }
            }
        }

        /// <summary>
        /// Redline conversion. The variable-analog step runs only when the factory treats ANALOG8_8
        /// as variable analog and slot 0 still holds an IN4_STD card. The card in slot 5 always
        /// gets its own conversion when present.
        /// </summary>
        private void DoBackwardCompatibilityForRedline()
        {
            PointF[] inputs = null;
            PointF[] outputs = null;
            bool variableAnalog = false;

            // An IN4_STD card in slot 0 marks a project that still uses the old analog slot
            // layout. Otherwise the locations stay null and no positions are restored.
            if (ExpansionCardFactory.Instance.IsVariableAnalog(Norvivex.Creator.Nodes.NetworkNode.IOCardType.ANALOG8_8) && expansionCards[0] != null && expansionCards[0].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.IN4_STD)
            {
                variableAnalog = true;
                DoBackwardCompatibilityForVariableAnalog(out inputs, out outputs);
            }

            if (expansionCards[5] != null)
            {
                expansionCards[5].DoBackwardCompatibilityForRedline();
            }

            if (variableAnalog)
            {
                int iMarker = 0;
                int oMarker = 0;
                // Restoring starts at slot 4, the same boundary used for capture when the device
                // is not one of the four five-slot types.
                for (int i = 4; i < expansionCards.Length; i++)
                {
                    if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                    {
                        foreach (IONode inputCard in expansionCards[i].GetInputNodes())
                        {
                            inputCard.Location = inputs[iMarker++];
                        }

                        foreach (IONode outputCard in expansionCards[i].GetOutputNodes())
                        {
                            outputCard.Location = outputs[oMarker++];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every link attached to the old analog nodes and removes it from the document.
        /// It fills two parallel lists for rebuilding. A NodePort entry keeps the far end of the
        /// link unchanged. An int entry is a position card*4 + pin on the new onboard cards.
        /// Input-node links record the old node index as the source. Output-node links record the
        /// old output node index as the target.
        /// </summary>
        private void GetBCIAnalogWires(IONode[] inputAnalogNodes, IONode[] outputAnalogNodes, out ArrayList linksToAddTo, out ArrayList linksToAddFrom)
        {
            linksToAddTo = new ArrayList();
            linksToAddFrom = new ArrayList();
            var view = ownerDSP.CompositeView;
            DeviceTypes deviceType = (ownerDSP as ESP).DeviceType;
            ArrayList linksToRemove = new ArrayList();

            int i;

            // Only port 0 is read on each old node, so each old node is treated as a
            // single-channel node.
            for (i = 0; i < inputAnalogNodes.Length; i++)
            {
                foreach (GraphLink pw in inputAnalogNodes[i].GetRightPort(0).Links)
                {
                    Output output = pw.ToAbstractNode as Output;
                    // On the four five-slot device types, only Output targets in slots 0 and 1 are
                    // remapped. Any other target keeps its port.
                    if (deviceType == DeviceTypes.INF128 || DeviceTypes.IN440C == deviceType || DeviceTypes.IN12AE == deviceType || DeviceTypes.IN1280 == deviceType)
                    {
                        if (output != null && output.SlotIndex < 2) //Always add the link to slots 1 and 2 respectively on 440 series
                        {
                            int slot = output.SlotIndex;
                            int pin = output.PinIndex;

                            // For example, slot 1 pin 2 becomes 6, which resolves later to output
                            // card 1 left port 2.
                            linksToAddTo.Add((slot * 4) + pin);
                        }
                        else
                        {
                            linksToAddTo.Add(pw.ToNodePort);
                        }
                    }
                    else
                    {
                        // On the other types, an Output target in slots 0 to 4 is remapped by
                        // device type. For a type not listed below, the target keeps its port.
                        if (output != null && output.SlotIndex < 5)
                        {
                            int slot = output.SlotIndex;
                            int pin = output.PinIndex;

                            // The device type decides how slot and pin become an index on the new
                            // output cards. The first group maps every slot onto card 0 using the
                            // pin alone.
                            switch (deviceType)
                            {
                                case DeviceTypes.ESP00:
                                case DeviceTypes.ESP160:
                                case DeviceTypes.ESP124:
                                case DeviceTypes.ESP1280_125:
                                case DeviceTypes.ESP1024:
                                case DeviceTypes.INF128:
                                    {
                                        linksToAddTo.Add(pin);
                                    }
                                    break;

                                // ESP88F uses only slots 1 and 3. Slot 1 maps to pins 0-3 and slot
                                // 3 to pins 4-7 of the new card sequence.
                                case DeviceTypes.ESP88F:
                                    if (slot == 1)
                                    {
                                        linksToAddTo.Add(pin);
                                    }
                                    else if (slot == 3)
                                    {
                                        linksToAddTo.Add(4 + pin);
                                    }
                                    break;

                                case DeviceTypes.ESP412:
                                    // Slot numbering starts at 1 here. For example, slot 2 pin 3
                                    // becomes (2-1)*4 + 3 = 7, that is card 1 pin 3.
                                    linksToAddTo.Add(((slot - 1) * 4) + pin);
                                    break;
                                default:
                                    linksToAddTo.Add(pw.ToNodePort);
                                    break;
                            }
                        }
                        else
                        {
                            linksToAddTo.Add(pw.ToNodePort);
                        }
                    }

                    // Source and target are appended together for each link, which keeps both
                    // lists aligned by position.
                    linksToAddFrom.Add(i);
                    linksToRemove.Add(pw);

                }

                // Removal waits until the enumeration of the port's Links has finished, so that
                // collection is not changed while it is being iterated. Each link is removed from
                // the document and from the links layer.
                foreach (GraphLink pw in linksToRemove)
                {
                    view.GraphDoc.Remove(pw);
                    view.GraphDoc.LinksLayer.Remove(pw);
                }

                linksToRemove.Clear();

            }

            // For links entering old output nodes, the source port is kept and the target becomes
            // the old output node index. For example, index 5 later resolves to outputCards[1]
            // left port 1.
            for (i = 0; i < outputAnalogNodes.Length; i++)
            {
                linksToRemove.Clear();
                foreach (GraphLink pw in outputAnalogNodes[i].GetLeftPort(0).Links)
                {
                    //Handle BCI
                    linksToAddTo.Add(i);
                    linksToAddFrom.Add(pw.FromNodePort);
                    linksToRemove.Add(pw);
                }

                foreach (GraphLink pw in linksToRemove)
                {
                    view.GraphDoc.Remove(pw);
                    view.GraphDoc.LinksLayer.Remove(pw);
                }

            }
        }

        /// <summary>
        /// Builds an unattached, non-orthogonal link between two ports with rounded jump-over
        /// styling. Callers add it to the links layer themselves.
        /// </summary>
        private static GraphLink CreateLink(NodePort fromPort, NodePort toPort)
        {
            GraphLink link = new GraphLink
            {
                FromPort = fromPort,
                ToPort = toPort,
                Style = GoStrokeStyle.RoundedLineWithJumpOvers,
                Orthogonal = false
            };
            return link;
        }

        /// <summary>
        /// Runs after a project is read. Each card initialises first, then the AEC stream and audio
        /// route managers, then the device-specific layout conversions. The undo stack is cleared
        /// last, so none of this can be undone.
        /// </summary>
        public void DoPostReadInitialization()
        {
            List<GoDrawing> tmpList = new List<GoDrawing>();

            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null)
                {
                    // A composite card initialises itself. A channel card's outlines are handled
                    // here instead.
                    var aeCard = expansionCards[i] as CompositeAudioCard;
                    if (aeCard != null)
                    {
                        aeCard.DoPostReadInitialization();
                    }
                    else
                    {
                        var aecCard = expansionCards[i] as ChannelAudioCard;
                        if (aecCard != null)
                        {
                            // The old outlines are removed from the document before initialisation
                            // and the new ones are added after it, so drawings from before
                            // initialisation do not stay behind in the document.
                            aecCard.GetOutlines(tmpList);
                            foreach (GoDrawing gd in tmpList)
                            {
                                ownerDSP.CompositeView.GraphDoc.Remove(gd);
                            }
                            tmpList.Clear();
                            aecCard.DoPostReadInitialization();
                            aecCard.GetOutlines(tmpList);
                            foreach (GoDrawing gd in tmpList)
                            {
                                ownerDSP.CompositeView.GraphDoc.Add(gd);
                            }
                            tmpList.Clear();
                        }
                    }
                }
            }

            // The AEC manager is initialised only when it exists and an echo cancellation block is
            // present.
            CreateAecStreamManager();
            if (aecStreamManager != null && EchoCancellationBlock != null)
            {
                aecStreamManager.DoPostReadInitialization();
            }

            CreateAudioRouteManager();
            if (audioRouteManager != null)
            {
                audioRouteManager.DoPostReadInitialization();
            }

            //Fix for inferno cards as their ports changed regardless of opt slot extension
            ESP dspBlock = ownerDSP as ESP;
            if (dspBlock != null)
            {
                // The Inferno conversion is skipped when slot 0 already holds an ANALOG12_8 card,
                // the onboard analog type.
                if (DeviceTypes.INF128 == dspBlock.DeviceType && expansionCards[0] != null && expansionCards[0].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.ANALOG12_8)
                {
                    DoBackwardCompatibilityForInferno();
                }
            }

            if (ownerDSP.IsRedline())
            {
                DoBackwardCompatibilityForRedline();
            }

            // We don't want a linked card to make an undoable action
            ownerDSP.ClearUndoStack();
        }


        /// <summary>
        /// Returns the composite Dante card's capacity for the given side, or 0 when there is no
        /// Dante card or it is not a composite card.
        /// </summary>
        public int GetDanteFlowCapacity(PortAlign portAlign)
        {
            CompositeAudioCard audioCard = GetDanteCard() as CompositeAudioCard;
            if (audioCard == null)
                return 0;

            return audioCard.GetCapacity(portAlign);
        }

        /// <summary>
        /// Creates a new offline Tx selection window on every call and keeps it in drs as well as
        /// returning it.
        /// </summary>
        private Norvivex.Creator.Net.Dante.Views.DanteOfflineTxSelection GetDanteRoutingSelectionWindow()
        {
            var viewmodel = new Norvivex.Creator.Net.Dante.Viewmodels.DanteInfoOfflineTxViewmodel(ownerDSP as ESP);

            drs = new Norvivex.Creator.Net.Dante.Views.DanteOfflineTxSelection(viewmodel);

            return drs;
        }

        /// <summary>
        /// Opens a fresh Dante routing window. When an earlier window has fired Loaded, the new one
        /// is placed at the earlier window's position. Each new window gets the Loaded and
        /// SizeChanged handlers.
        /// </summary>
        public void DisplayDanteFlows()
        {
            int oldX = 0;
            int oldY = 0;

            if (drsWindowLoaded)
            {
                oldX = (int)oldWindow.Left;
                oldY = (int)oldWindow.Top;
            }

            var drs = this.GetDanteRoutingSelectionWindow();
            if (drs == null)
                return;


            // A saved Left of 0 counts as no saved position, and then Top is not restored either.
            if (oldX != 0)
            {
                drs.Left = oldX;
                drs.Top = oldY;
            }
            oldWindow = drs;
            drs.Loaded += window_Loaded;
            drs.SizeChanged += window_SizeChanged;
            drs.Show();
            drs.Activate();
        }

        /// <summary>
        /// Records how much larger the window is than its grid. For example, a width of 800 with a
        /// grid width of 760 gives a delta of 40.
        /// </summary>
        private void window_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var window = sender as Norvivex.Creator.Net.Dante.Views.DanteOfflineTxSelection;
            if (window != null)
            {
                drsDeltaX = window.Width - window.GridWidth;
                drsDeltaY = window.Height - window.GridHeight;
            }
            drsWindowLoaded = true;
        }
        /// <summary>
        /// Keeps the grid at the window size minus the deltas recorded on load. With a delta of 40,
        /// resizing to 1000 gives a grid width of 960. Size changes before the first load are
        /// ignored.
        /// </summary>
        private void window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            if (!drsWindowLoaded)
                return;

            var window = sender as Norvivex.Creator.Net.Dante.Views.DanteOfflineTxSelection;
            if (window != null)
            {
                window.GridWidth = window.Width - drsDeltaX;
                window.GridHeight = window.Height - drsDeltaY;
            }
        }

        /// <summary>
        /// Creates an input-side stream on the Dante card for a Dante Tx. It gives the Tx a DAR
        /// label when needed, reserves channels and links the new stream to the Tx through
        /// peerTxNodeID. It returns null for a null Tx, when no channels are free or when the
        /// stream has no composite node.
        /// </summary>
        public DigitalStream AddDanteFlow(Norvivex.Creator.Nodes.DanteTx tx)
        {

            if (tx == null)
                return null;

            Norvivex.Creator.Nodes.NetworkNode owner = tx.OwnerDSP;

            int channels = tx.StreamCount;
            string label = tx.LabelString;

            // An embedded Tx on an endpoint of type 7 whose label contains " Tx" is relabelled
            // with " Rx".
            bool isEmbeded = false;
            if (tx.IsEmbeddedInDeviceEndpoint)
            {
                isEmbeded = (tx.ParentEndpoint.TypeNumber == 7) && label.Contains(" Tx");
            }

            if (isEmbeded)
                label = label.Replace(" Tx", " Rx");

            // A Tx that is not DAR, or whose label lacks " DAR ", is renamed to the owner's label
            // + " DAR " + its own label, and the new name is written back to the Tx. For example,
            // owner "A" and an embedded "B Tx" give "A DAR B Rx".
            if (!tx.IsDar || !label.Contains(" DAR "))
            {
                label = owner.LabelString + " DAR";
                string txlabel = tx.LabelString;
                label += " " + txlabel;

                if (isEmbeded)
                    label = label.Replace(" Tx", " Rx");

                tx.LabelString = label;
            }

            // Tx flows use the LEFT side of the Dante card. GetDanteCard must return a
            // CompositeAudioCard, as the direct cast requires.
            PortAlign align = Norvivex.Creator.Nodes.Shared.PortAlign.LEFT;
            CompositeAudioCard audioCard = (CompositeAudioCard)this.GetDanteCard();
            int danteCardIndex = this.GetDanteSlotIndex();
            // A null result means the card has too few free channels for this Tx's stream count,
            // and nothing is built.
            int[] chans = audioCard.GetNextAvailableChannels(align, channels);

            if (chans == null)
                return null;

            // Project view updates are bypassed only while the card stream is being built.
            ownerDSP.SetProjectViewUpdateBypassState(true);
            CardStream cs = BuildCardStream(danteCardIndex, chans, align);
            System.Console.WriteLine(cs.dump());
            ownerDSP.SetProjectViewUpdateBypassState(false);
            DigitalStream ds = (DigitalStream)cs.GetCompositeNode();
            if (ds == null)
                return null;

            // The new stream points back at the Tx through peerTxNodeID when it has that property.
            var peerProp = ds.GetProperty("peerTxNodeID");
            if (peerProp != null)
                peerProp.SetValue(tx.NodeID);

            ds.LabelString = label;

            // The input capacity drops by the stream count, keeping GetDanteFlowCapacity in step
            // with the streams already added.
            audioCard.ModifyInputCapacity(-ds.StreamCount);

            // New Tx streams always start at (200, 200).
            ds.Location = new System.Drawing.PointF(200.0f, 200.0f);

            ds.Visible = true;
            ds.Deletable = true;

            CreatorProperty variableProperty = ds.GetProperty(DigitalStream.PROP_IS_VARIABLE);
            if (variableProperty != null)
                variableProperty.SetValue(true);

            // The size sync runs after the stream is added to the document, so it includes the new
            // stream.
            ownerDSP.CompositeView.Document.Add(ds);

            // here is the important part - keep the dsp and the cards in sync server-side
            ESP esp = ownerDSP as ESP;
            if (esp != null)
                esp.SyncSizeForcibly();
            return ds;
        }

        /// <summary>
        /// Creates an output-side stream on the Dante card for a Dante Rx. The Rx's peerTxNodeID
        /// gets the new stream's node id. The flow is registered with DanteRouteManager. Unlike the
        /// Tx overload it returns nothing, and it does nothing when no channels are free or no
        /// composite node is produced.
        /// </summary>
        public void AddDanteFlow(Norvivex.Creator.Nodes.DanteRx rx)
        {
            Norvivex.Creator.Nodes.NetworkNode owner = rx.OwnerDSP;

            int channels = rx.StreamCount;

            // Rx flows use the RIGHT side of the card and reduce output capacity. The new stream
            // starts at (600, 200), to the right of Tx streams.
            PortAlign align = Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT;
            CompositeAudioCard audioCard = (CompositeAudioCard)this.GetDanteCard();
            int danteCardIndex = this.GetDanteSlotIndex();
            int[] chans = audioCard.GetNextAvailableChannels(align, channels);

            if (chans == null)
                return;

            ownerDSP.SetProjectViewUpdateBypassState(true);
            CardStream cs = BuildCardStream(danteCardIndex, chans, align);
            System.Console.WriteLine(cs.dump());
            ownerDSP.SetProjectViewUpdateBypassState(false);

            DigitalStream ds = (DigitalStream)cs.GetCompositeNode();
            if (ds == null)
                return;

            CreatorProperty peerProp = rx.GetProperty("peerTxNodeID");
            if (peerProp != null)
                peerProp.SetValue(ds.NodeID);

            // The label is always rebuilt from this DSP's label and the stream's default label,
            // whatever the Rx was called.
            string label = ownerDSP.LabelString + " DAR";
            string trxLabel = GetDefaultLabel(ds);

            label += " " + trxLabel;
            audioCard.ModifyOutputCapacity(-ds.StreamCount);

            ds.Location = new System.Drawing.PointF(600.0f, 200.0f);

            ds.Visible = true;
            ds.Deletable = true;

            CreatorProperty variableProperty = ds.GetProperty(DigitalStream.PROP_IS_VARIABLE);
            if (variableProperty != null)
                variableProperty.SetValue(true);

            ownerDSP.CompositeView.Document.Add(ds);
            // Here the label is set after the stream has been added to the document.
            ds.LabelString = label;

            // The new stream is registered as the Tx side of the flow. If it is not a DanteTx, the
            // cast yields null.
            DanteRouteManager.Instance.RegisterFlow(ds as DanteTx, rx);

            // An Rx embedded in a device endpoint keeps its own label.
            if (!rx.IsEmbeddedInDeviceEndpoint)
                rx.LabelString = label;

            if (rx.IsEmbeddedInDeviceEndpoint && rx.TypeNumber == 7)
            {

                DeviceEndpoint devTx = rx.ParentEndpoint;
            }
        }
        /// <summary>
        /// Moves every composite card to hidden channels and then forces a size sync, so the DSP
        /// reflects the new channel state.
        /// </summary>
        public void SynchroniseHiddenChannels()
        {
            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null)
                {
                    var auCard = expansionCards[i] as CompositeAudioCard;
                    if (auCard != null)
                    {
                        auCard.TransitionToHiddenChannels();
                    }
                }
            }

            // Here is the important part - keep the dsp and the cards in sync server-side
            ESP esp = ownerDSP as ESP;
            if (esp != null)
                esp.SyncSizeForcibly();
        }

        /// <summary>
        /// Builds one CRLF-terminated line per occupied slot. Empty slots and NOCARD slots add
        /// nothing.
        /// </summary>
        public string SerializeNetListForIOSlots()
        {
            var b = new StringBuilder();

            // neither of these conditions should ever happen, but If we don't have any expansion
            // cards in our chassis or this chassis doesn't support any expansion cards then 
            // we return an empty list, which is accurate and won't crash anything
            if (expansionCards == null)
                return b.ToString();

            for (int i = 0; i < slotCount; i++)
            {
                // For example, index 2 becomes chassis slot 3, giving "SLOT3" followed by the
                // card's own net list.
                int fullChassisSlot = i + 1;

                // Slot numbers are 1 based, so you're expected form 1 to 9 here
                if (fullChassisSlot == ExpansionCardFactory.AECSlot && EchoCancellationBlock != null)
                {
                    // Systems which have AEC appear to use channel 9 for some reason so we
                    // have to have a special case to hack around this
                    b.Append(EchoCancellationBlock.SerializeSlotNetList(EchoCancellationBlock.Properties) + "\r\n");
                }
                else if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    // The card receives the 1-based slot number and its output follows the "SLOT"
                    // prefix directly.
                    b.Append("SLOT" + fullChassisSlot + expansionCards[i].SerializeNetList(fullChassisSlot) + "\r\n");
                }
            }

            return b.ToString();
        }

        /// <summary>
        /// Collects the IP address of each CobraNet card's digital stream, in slot order. Empty
        /// addresses are skipped, and the list is empty when there is no CobraNet card.
        /// </summary>
        public ArrayList GetCobranetCardIPAddresses()
        {
            ArrayList cobranetCardAddresses = new ArrayList();
            CardStream cs = null;
            string IPAddressString = "";
            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    cs = null;
                    // Both values are reset for each card, so a stream or address from an earlier
                    // slot is never reused for this one.
                    IPAddressString = "";
                    // The two COBRANET0_ types read stream 0 on the RIGHT side. The six other
                    // CobraNet types read stream 0 on the LEFT side. Other card types leave cs
                    // null.
                    if (expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_16 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_8)
                    {
                        cs = expansionCards[i].GetStream(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, 0);
                    }
                    else if (expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_0 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_16 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_8 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_0 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_16 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_8)
                    {
                        cs = expansionCards[i].GetStream(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, 0);
                    }

                    if (cs != null)
                    {
                        IONode n = cs.GetCompositeNode();
                        if (n is DigitalStream)
                        {
                            IPAddressString = (n as DigitalStream).GetIPAddress();
                        }

                        // Only a non-empty address is added. A composite node that is not a
                        // DigitalStream leaves the string empty.
                        if (IPAddressString != string.Empty)
                            cobranetCardAddresses.Add(IPAddressString);
                    }

                }
            }
            return cobranetCardAddresses;
        }

        /// <summary>
        /// Returns true as soon as any slot holds one of the eight CobraNet card types.
        /// </summary>
        public bool HasCobranetCard()
        {
            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    if (expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_16 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_8 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_0 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_16 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_8 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_0 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_16 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_8)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the digital stream of the first CobraNet card in slot order whose stream has a
        /// DigitalStream composite node, or null when there is none. Stream sides follow the same
        /// rule as in GetCobranetCardIPAddresses.
        /// </summary>
        public DigitalStream GetCobranetCard()
        {
            CardStream cs = null;
            for (int i = 0; i < slotCount; i++)
            {
                if (expansionCards[i] != null && expansionCards[i].card_type != Norvivex.Creator.Nodes.NetworkNode.IOCardType.NOCARD)
                {
                    if (expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_16 ||
                        expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET0_8)
                    {
                        cs = expansionCards[i].GetStream(Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT, 0);
                    }
                    else if (expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_0 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_16 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET16_8 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_0 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_16 ||
                             expansionCards[i].card_type == Norvivex.Creator.Nodes.NetworkNode.IOCardType.COBRANET8_8)
                    {
                        cs = expansionCards[i].GetStream(Norvivex.Creator.Nodes.Shared.PortAlign.LEFT, 0);
                    }

                    // A card whose composite node is not a DigitalStream is passed over and the
                    // search continues with the next slot.
                    if (cs != null)
                    {
                        IONode n = cs.GetCompositeNode();
                        if (n is DigitalStream)
                        {
                            return n as DigitalStream;
                        }

                    }
                }
            }
            return null;
        }
    }
}
