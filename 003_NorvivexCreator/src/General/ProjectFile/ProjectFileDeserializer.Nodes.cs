using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;

namespace Norvivex.Creator.General.ProjectFile
{
    // Contains methods to convert file contents to Creator structures
    internal static partial class ProjectFileDeserializer
    {
        #region Members

        // Converting from XmlNodes to nodes is a two-pass process. First is to reconstitute 
        // all DSP nodes so that afterwards it is possible to find them by nodeID.
        private static void DeserializeNodesFrom(XmlNode xmlNode)
        {

            // Rebuilt on every call, so ids from an earlier load never resolve here. Every lookup
            // below by espNodeID or gonzoNodeID uses the indexer, which throws if the owning
            // device was not added in the first pass.
            nodeDictionary = new Dictionary<string, NetworkNode>();

            bool containsOldSPModule = false;

            // Scanned over all children before any device is built, because the flag is stamped on
            // every Gonzo node whatever its position in the file.
            foreach (XmlNode childNode in xmlNode)
            {
                containsOldSPModule |= ContainsOldSPModule(childNode);
            }

            foreach (XmlNode childNode in xmlNode)
            {
                if (childNode.Name != "Node" || childNode.Attributes == null)
                {
                    continue;
                }

                // Assumes every Node element has a className attribute; a missing one throws here.
                // A name that no longer resolves to a type yields null, and the element is
                // skipped.
                Type className = Type.GetType(childNode.Attributes["className"].Value);
                if (null == className)
                {
                    continue;
                }


                // First pass: only device nodes (ESP and Gonzo) are built, so that blocks read
                // later can find their owner by id.
                if (typeof(ESP).IsAssignableFrom(className))
                {
                    ESP dsp = DeserializeNodeFrom(childNode) as ESP;
                    if (dsp != null)
                    {
                        nodeDictionary[dsp.NodeID] = dsp;
                    }
                    continue;
                }

                if (typeof(Gonzo).IsAssignableFrom(className))
                {
                    Gonzo dsp = DeserializeNodeFrom(childNode) as Gonzo;
                    if (dsp != null)
                    {
                        // Set before IsOldVersionPsx is read, since the old-file setup below runs
                        // only on that branch.
                        dsp.IsOldVersionPsxNoAlarmFault = containsOldSPModule;

                        // Older PSX files get the factory configuration, alarm setup, global
                        // settings and default input labels applied, in this order, before the
                        // node is stored.
                        if (dsp.IsOldVersionPsx)
                        {
                            IDEForm.Instance.LoadFactoryConfig(dsp);
                            dsp.AddPSXAlarmSetupDetail();
                            dsp.AddGlobalSettings();
                            dsp.DoPostReadInitialization(false);
                            dsp.SetInputChannelBlockLabelsToDefaults();
                        }

                        nodeDictionary[dsp.NodeID] = dsp;
                    }
                }
            }

            // ------

            // NOTE - assumes that DSP nodes are always serialized BEFORE any IO-nodes in the XML file.
            // 
            // Special processing is required for Inferno ESPs. When reconstructing Creator object from 
            // the XML file, the Inferno IO nodes will be added back in the appropriate positions so that 
            // existing connections in the file are preserved. 
            // Inferno provides double the number of IO channels compared to other ESP models, but currently
            // the file can only hold one Gonzo ESP node with a connected IO node in any given port - 
            // Inferno's 16'th IO channel can't be placed in port 16 as a normal IO node would. IO  
            // channels 17 through 32 are stored in labeled places, and the remaining Dante IO are stored in 
            // a tiled pattern in the area to the left of IO card port #1.
            // 
            // The ReconstitueNodesFrom() method reads the Dante nodes associated with the Inferno ESP and 
            // adds them back in the right spot so they look and work as expected.


            // Construct lists of dante rx and tx nodes that belong to Inferno ESPs. Need to get them 
            // complete and in order.

            List<TextNote> notes = new List<TextNote>();
            List<AbstractNode> nonDSPNodes = new List<AbstractNode>();
            List<IZOrderable> gObjs = new List<IZOrderable>();

            List<int> dns = new List<int>();
            List<int> dnp = new List<int>();
            ESP espNetNode = null;

            // Groups consecutive Dante elements by their owning ESP. Any Node without an espNodeID,
            // or with another ESP's, ends the current run, and the collected ports are flushed to
            // that ESP.
            foreach (XmlNode n in xmlNode)
            {

                // A Node without espNodeID, or with another ESP's, closes the current group; its
                // collected Rx and Tx port indexes are handed to the Inferno ESP before the lists are
                // reset.
                if (n.Name == "Node" && (n.Attributes["espNodeID"] == null
                    || (espNetNode != null && espNetNode.NodeID != n.Attributes["espNodeID"].Value)))
                {
                    if (espNetNode != null)
                    {
                        if (dns.Count > 0 || dnp.Count > 0)
                        {
                            Console.WriteLine($"On Deserialize - Inferno: {espNetNode.LabelString}");
                            Console.WriteLine($"\tFound ({dns.Count}) Dante Rx and ({dnp.Count}) Dante Tx blocks");
                            espNetNode.AugmentPorts(dns, dnp);
                        }
                    }

                    dns.Clear();
                    dnp.Clear();
                    espNetNode = null;
                }

                if (n.Name != "Node" || n.Attributes["espNodeID"] == null)
                {
                    continue;
                }

                // The first element of a run picks the owner.
                if (espNetNode == null)
                {
                    string espNodeId = n.Attributes["espNodeID"].Value;
                    AbstractNode espNode = nodeDictionary[espNodeId];

                    // A run owned by a non-Inferno device is skipped element by element, so
                    // espNetNode stays null and no ports are augmented for it.
                    if ((!(espNode is ESP)) || !(espNode as ESP).IsInferno())
                    {
                        continue;
                    }

                    espNetNode = espNode as ESP;
                }

                if (n.Attributes["className"].Value == typeof(DanteRx).FullName)
                {
                    // int.Parse throws if portIndex is missing or not numeric; this runs only for
                    // Dante elements of an Inferno run.
                    int portIndex = int.Parse(n.Attributes["portIndex"].Value);
                    dns.Add(portIndex);
                }
                else if (n.Attributes["className"].Value == typeof(DanteTx).FullName)
                {
                    int portIndex = int.Parse(n.Attributes["portIndex"].Value);
                    dnp.Add(portIndex);
                }
            }

            // Flushes the last run, which no following Node element closes.
            if (espNetNode != null)
            {
                if (dns.Count > 0 || dnp.Count > 0)
                {
                    Console.WriteLine($"On Deserialize - Inferno: {espNetNode.LabelString}");
                    Console.WriteLine($"\tFound ({dns.Count}) Dante Rx and ({dnp.Count}) Dante Tx blocks");
                    espNetNode.AugmentPorts(dns, dnp);
                }
            }

            // FIR node was added in version 4.3.
            // Check if the project in newer version has FIR node: If not, add FIR node automatically.
            if (Project.IsFIRMode && !ContainsFIR && !Project.IsGoingOnline)
            {
                ApplicationLog.Debug("Deserialize", "Complement FIR nodes");
                // Adds FIR elements to the XML before the second pass reads it. A true result
                // means the later shifts of 144 units and the id increments apply.
                IsComplementMode_FIR = ComplementNodes_FIR(xmlNode);
            }
            
            // Only a warning; the FIR blocks are still loaded.
            if (!AppMain.FIRModeAtStartup && ContainsFIR)
            {
                MessageBox.Show("This file contains FIR filters. Contact Support before making changes to any outputs with FIR processing.", "Caution", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // will handle IO-cards on second pass.
            List<Output> ioNodes = new List<Output>();

            // now create IO-cards and other nodes
            foreach (XmlNode n in xmlNode)
            {
                XmlAttribute cnAttribute = n.Attributes["className"];
                Type className = cnAttribute == null ? null : Type.GetType(cnAttribute.Value);

                // Notes are kept aside and added to their owner's diagram only after every node
                // has been placed, and they also take part in the z-order pass.
                if (n.Name == "Note")
                {
                    TextNote textNote = DeserializeTextNodeFrom(n);
                    notes.Add(textNote);
                    gObjs.Add(textNote);
                    continue;
                }

                if (n.Name != "Node" || (null == className))
                {
                    continue;
                }

                // Already built and stored in the first pass; building them again would duplicate
                // the devices.
                if (typeof(ESP).IsAssignableFrom(className) || (typeof(Gonzo).IsAssignableFrom(className)))
                { // already did ESPs or PowerShareX on first pass
                    continue;
                }

                // Yield to PowerShare AMP IncomingFIRProperty node
                if (ContainsOldSPModule(n))
                {
                    continue;
                }

                // For project file conversion on PSX, filter the FIR node out on the app file load
                // if the FIR was not initially included and FIR mode is false. 
                // If the FIR node in project is saved in P13.2.x, it will show the 1024 taps. 
                // FIR node was added in version 4.3
                if (!Project.IsFIRMode && IsPSXNode(xmlNode) && className.FullName.Equals("Norvivex.Creator.Nodes.FIR"))
                {
                    IsRemovalMode_FIR = true;
                    continue;
                }
                AbstractNode node = DeserializeNodeFrom(n);

                NetworkNode dsp = null;
                if (n.Attributes["espNodeID"] != null)
                {
                    dsp = nodeDictionary[n.Attributes["espNodeID"].Value];
                }
                if (dsp == null && n.Attributes["gonzoNodeID"] != null)
                {
                    dsp = nodeDictionary[n.Attributes["gonzoNodeID"].Value];
                }
                if (dsp != null && dsp is Gonzo)
                {
                    if (((Gonzo)dsp).IsPowerShareX)
                    {
                        // FIR removal: renumbered blocks are recorded as old id to new id, 5 steps
                        // lower, in the renumber map. Outputs are collected and shifted in one
                        // pass after the loop.
                        if (IsRemovalMode_FIR)
                        {
                            if (node is Crossover || node is HybridSpeakerEQ || node is DriverProtection || node is Delay)
                            {
                                string oldID = node.NodeID;
                                // Adding the same old id twice makes Dictionary.Add throw.
                                string newID = Utility.DecrementNodeID(node.NodeID, 5);
                                RenumberIDs_FIR.Add(oldID, newID);
                            }
                            else if (node is Output)
                            {
                                ioNodes.Add((Output)node);
                            }
                        }

                        // Complement mode shifts the same block types up by 5 so their ids make
                        // room for the inserted FIR.
                        if (IsComplementMode_FIR && (node is Crossover || node is HybridSpeakerEQ || node is DriverProtection || node is Delay))
                        {
                            // all gonzo nodes are incremented by 5. (>10,000) : reason cascading change 10000->15000->20000 causing duplicate id
                            node.NodeID = Utility.IncrementNodeID(node.NodeID, 5);
                        }
                    }
                    else if (node is FIR)
                    {
                        // Gonzo devices that are not PowerShare X never keep an FIR block.
                        continue;
                    }
                }

                if (node != null)
                {
                    if (n.Attributes["espNodeID"] != null)
                    {
                        string nodeId = n.Attributes["espNodeID"].Value;
                        node.OwnerDSP = nodeDictionary[nodeId];
                        dsp = node.OwnerDSP;
                        if (dsp is Gonzo && ((Gonzo)dsp).IsPowerShareX)
                        {
                            if (IsRemovalMode_FIR)
                            {
                                if (node is Crossover || node is HybridSpeakerEQ || node is DriverProtection || node is Delay)
                                {
                                    // 144 units is the horizontal room the FIR block takes in the
                                    // chain. Removal pulls blocks left by that much, and
                                    // complement pushes them right.
                                    node.Left -= 144;

                                }
                            }
                            if (IsComplementMode_FIR)
                            {
                                if (node is Crossover || node is HybridSpeakerEQ || node is DriverProtection || node is Delay)
                                {
                                    node.Left += 144;

                                }
                                if (node is Output)
                                {
                                    // Outputs owned through espNodeID move here; the collected
                                    // outputs are moved again after the loop.
                                    node.Left += 144;

                                }
                            }
                        }
                        // Only records that a message is needed; the message is raised by other
                        // code.
                        if (dsp is ESP && dsp.TypeNumber == 0 && node is AMM)
                        {
                            printEspAmmMsg = true;
                        }

                        if (node is IONode)
                        {
                            ((IONode)node).SetTitleBannerColor();
                        }

                        if (node is EchoCancellation && dsp != null)
                        {
                            (dsp as ESP).DeserializeAECBlock(node as EchoCancellation);
                        }

                        if (node is EchoCancellationRef && dsp != null)
                        {
                            (dsp as ESP).DeserializeAECRefBlock(node as EchoCancellationRef);

                        }
                    }
                    else if (n.Attributes["gonzoNodeID"] != null)
                    {
                        string nodeId = n.Attributes["gonzoNodeID"].Value;
                        node.OwnerDSP = nodeDictionary[nodeId];
                        dsp = node.OwnerDSP;
                        // Gonzo-owned blocks lay out their children now, unlike ESP-owned blocks.
                        node.LayoutChildren(null);
                    }
                    // A summing mixer whose id ends in 2 gets the final digit changed to 3, for
                    // example "010002" becomes "010003". The wiring patch flag records this on the
                    // owner.
                    if (Project.VerifySummingMixerNodeIDs && node is SummingMixer && node.OwnerDSP is Gonzo && node.NodeID.EndsWith("2"))
                    {
                        int len = node.NodeID.Length;
                        string s = node.NodeID.Remove(len - 1);
                        node.NodeID = s + "3";
                        (node.OwnerDSP as Gonzo).patchSummingMixerWiring = true;
                    }
                    if (node is IONode)
                    {
                        IONode ioNode = node as IONode;
                        // Old PSX I/O blocks are not attached to ports; they also never reach
                        // gObjs or the diagram.
                        if (node.OwnerDSP.IsPowerShareX && ((Gonzo)node.OwnerDSP).IsOldVersionPsx)
                        {
                            continue;
                        }

                        int streams = 0;
                        // Dante file conversion from PSX 13.2.x to Renaissance 9.1(FIR mode) and 9.3(normal mode)
                        if (ioNode is DigitalStream && n.Attributes["outPorts"] != null)
                        {
                            // A Dante stream count is read from outPorts first and from inPorts
                            // only when outPorts yields 0. Int16.Parse throws on values outside
                            // -32768..32767.
                            streams = (Int16.Parse(n.Attributes["outPorts"].Value));
                        }

                        if (streams == 0 && ioNode is DigitalStream && n.Attributes["inPorts"] != null)
                        {
                            streams = (Int16.Parse(n.Attributes["inPorts"].Value));
                        }
                        ioNode.SlotIndex = Int32.Parse(n.Attributes["slotIndex"].Value);
                        ioNode.PinIndex = Int32.Parse(n.Attributes["pinIndex"].Value);
                        ioNode.PortIndex = Int32.Parse(n.Attributes["portIndex"].Value);

                        // The converter throws if cardType is not a name in IOCardType.
                        object cardTypeObj = TypeDescriptor.GetConverter(typeof(NetworkNode.IOCardType))
                            .ConvertFromString(n.Attributes["cardType"].Value);
                        if (cardTypeObj != null)
                        {
                            ioNode.IoCardType = (NetworkNode.IOCardType)cardTypeObj;
                        }

                        // On Redline, a stored DANTE_MODULE is read as the 16x16 card.
                        if ((ioNode.IoCardType == NetworkNode.IOCardType.DANTE_MODULE) && ioNode.OwnerDSP.IsRedline())
                        {
                            // special case for Redline
                            ioNode.IoCardType = NetworkNode.IOCardType.DANTE16_16;
                        }

                        bool usesHiding = ExpansionCardFactory.Instance.UsesNodeHiding(ioNode.IoCardType, node.OwnerDSP);
                        if (usesHiding)
                        {
                            ioNode.Deletable = true;
                        }
                        if (n.Attributes["visible"] != null)
                        {
                            ioNode.Visible = bool.Parse(n.Attributes["visible"].Value);
                        }
                        // Hidden OUT4 and IN4_STD blocks are dropped without being added to gObjs.
                        if ((ioNode.IoCardType == NetworkNode.IOCardType.OUT4) && !ioNode.Visible)
                        {
                            // SANITY - for some reason OUT4's can have a slot/port assignment on the input port side.
                            continue;
                        }
                        if ((ioNode.IoCardType == NetworkNode.IOCardType.IN4_STD) && !ioNode.Visible)
                        {
                            continue;
                        }

                        NodePort[] ports;
                        // Inputs attach to the device's left ports; every other I/O block attaches
                        // to the right ports.
                        if ((ioNode is Input || ioNode is Surround || ioNode is ListenerStream))
                        {
                            ports = dsp.GetLeftPorts();
                        }
                        else
                        {
                            ports = dsp.GetRightPorts();
                        }
                        // Files older than 4.1 get AmpLink or ADAT outputs embedded as hidden
                        // blocks; the port values read by GetPorts are discarded.
                        if (Project.CompareVersionTo(ESP.CreatorVersion4_1) < 0)
                        {
                            if ((node.OwnerDSP.expansionCardManager != null) && PortHelper.IsAmplinkADATCardOut(ioNode.IoCardType))
                            {
                                node.OwnerDSP.expansionCardManager.GetPorts(ioNode.SlotIndex, out _, out _);
                                node.OwnerDSP.expansionCardManager.ImbedHiddenBlock(ioNode);
                            }
                        }

                        bool isVariableStreamNode = false;

                        if (ioNode is DanteTx || ioNode is DanteRx)
                        {
                            if (node.OwnerDSP is ESP localEsp)
                            {
                                if (ExpansionCardFactory.Instance.UsesUnpopulatedStreams(ioNode.IoCardType, node.OwnerDSP))
                                {
                                    // Dante tx/rx prior to 16x16 were variable
                                    CreatorProperty varChPr = ioNode.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                                    // Turning a block variable re-numbers its card pins from
                                    // PinIndex. The stream count then follows the node's
                                    // StreamCount instead of the file value.
                                    if (varChPr != null && (!((bool)varChPr.GetValue())))
                                    {
                                        Console.WriteLine($"In Deserialize: Dante node not variable! set now.");
                                        varChPr.SetValue(true);

                                        UpdateCardPinNumbers(ioNode);

                                        if (streams != ((DigitalStream)ioNode).StreamCount)
                                        {
                                            streams = ((DigitalStream)ioNode).StreamCount;
                                        }
                                    }
                                }
                                else
                                {
                                    // Cards without unpopulated streams always re-number the pins,
                                    // for example PinIndex 4 with 3 streams sets cardPin1..3 to 4,
                                    // 5 and 6.
                                    UpdateCardPinNumbers(ioNode);
                                }
                            }
                        }

                        if (PortHelper.IsVariableAmpLink(ioNode))
                        {
                            // All AmpLink ports are variable. Make sure.
                            CreatorProperty varChPr = ioNode.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                            if (varChPr != null && (!((bool)varChPr.GetValue())))
                            {
                                Console.WriteLine($"In Deserialize: AmpLink node not variable! set now.");
                                varChPr.SetValue(true);

                                UpdateCardPinNumbers(ioNode);
                            }
                        }

                        if ((ioNode is DigitalStream) && (ioNode as DigitalStream).IsVariable())
                        {
                            isVariableStreamNode = true;
                            ioNode.Deletable = true;
                            if (ioNode is AmpLink && ((ESP)ioNode.OwnerDSP).IsNewRedline())
                            {
                                // Just-in-Time AmpLink nodes in new Redline platform are not deletable. The system
                                // always has the correct number of AmpLink channels bases on PSD discovery.
                                ioNode.Deletable = false;
                            }
                            (ioNode as DigitalStream).StreamCount = streams;
                            // Variable streams are registered with the card manager and skip
                            // direct port attachment below.
                            node.OwnerDSP.expansionCardManager.AddStream(ioNode);
                        }
                        if (usesHiding)
                        {
                            (dsp as ESP).expansionCardManager.AddHideableNode(node as IONode);
                        }
                        if (Project.CompareVersionTo(ESP.CreatorVersion4_1) < 0)
                        {
                            // Must come after the port index is parsed, because it rewrites that
                            // index.
                            if (node.OwnerDSP.expansionCardManager != null)
                            {
                                // Before 4.1 version of Creator was added, card ports were aliased. After starting
                                // with 4.1, this was no longer needed as port routing to DAC could be accommodated
                                // with the DSP engine. However, prior to 4.1, the DSP assigned ports to outputs and other
                                // nodes with our 'port remapping' so it can mean that the port value in the XML file
                                // is not the same as the one we use after 4.1. This code looks for AES and ADAT outputs
                                // and modifies the port indices to reflect the way they are used in 4.1
                                node.OwnerDSP.expansionCardManager.RemapPortIndexOnFileConversion(ioNode);
                            }
                        }

                        if (!isVariableStreamNode)
                        {
                            // If file is from a version of Creator before L.26.1, certain alias audio ports are
                            // ignored and not used. Now, these same ports should be assigned to the appropriate cards
                            // so they show up as connections in the graph view
                            if (Project.CompareVersionTo(ESP.CreatorVersion5_0) < 0)
                            {
                                if (ioNode is Input)
                                {
                                    switch (ioNode.IoCardType)
                                    {
                                        case NetworkNode.IOCardType.USB:
                                            if (ioNode.PortIndex != 14)
                                            {
                                                ioNode.PortIndex = 14;
                                            }
                                            break;
                                        case NetworkNode.IOCardType.PSTN:
                                            if (ioNode.PortIndex != 15)
                                            {
                                                ioNode.PortIndex = 15;
                                            }
                                            break;
                                        case NetworkNode.IOCardType.VOIP:
                                        case NetworkNode.IOCardType.VOIP1Channel:
                                            if (ioNode.PortIndex != 12 + ioNode.PinIndex)
                                            {
                                                ioNode.PortIndex = 12 + ioNode.PinIndex;
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (ioNode.IoCardType)
                                    {
                                        case NetworkNode.IOCardType.USB:
                                            if (ioNode.PortIndex != 11)
                                            {
                                                ioNode.PortIndex = 11;
                                            }
                                            break;
                                        case NetworkNode.IOCardType.PSTN:
                                            if (ioNode.PortIndex != 12)
                                            {
                                                ioNode.PortIndex = 12;
                                            }
                                            break;
                                        case NetworkNode.IOCardType.VOIP:
                                        case NetworkNode.IOCardType.VOIP1Channel:
                                            if (ioNode.PortIndex != 9 + ioNode.PinIndex)
                                            {
                                                ioNode.PortIndex = 9 + ioNode.PinIndex;
                                            }
                                            break;
                                    }
                                }
                            }
                            // A port index past the device's port count leaves the block
                            // unattached and only logs it; Dante and CobraNet blocks also raise a
                            // flag for a later message.
                            if (ioNode.PortIndex < ports.Length)
                            {
                                if (ioNode.Visible)
                                {
                                    ports[ioNode.PortIndex].IONode = ioNode;
                                }
                            }
                            else
                            {
                                ApplicationLog.Debug("Attempt to attach card to non-existent port " + ioNode.PortIndex);
                                if (ioNode is DanteRx || ioNode is DanteTx || ioNode is CobranetRx || ioNode is CobranetTx)
                                {
                                    printDanteMsg = true;
                                }
                            }
                        }
                    }
                    else if (node is GPIONode)
                    {
                        if (dsp is ESP)
                        {
                            GPIONode gpioNode = node as GPIONode;
                            gpioNode.SlotIndex = Int32.Parse(n.Attributes["slotIndex"].Value);
                            if (gpioNode is GPI)
                            {
                                (dsp as ESP).SetGPI(gpioNode as GPI, gpioNode.SlotIndex);
                            }
                            else
                            {
                                (dsp as ESP).SetGPO(gpioNode as GPO, gpioNode.SlotIndex);
                            }
                        }
                    }
                    else if (node is SerialNode)
                    {
                        // Serial blocks with no ESP owner are skipped without being added to
                        // gObjs.
                        if (!(dsp is ESP localEsp))
                        {
                            continue;
                        }
                        SerialNode serNode = node as SerialNode;
                        serNode.PortIndex = Int32.Parse(n.Attributes["portIndex"].Value);
                        if (serNode is Serialin)
                        {
                            localEsp.SetSerialin(serNode as Serialin, serNode.PortIndex);
                        }
                        else
                        {
                            localEsp.SetSerialout(serNode as Serialout, serNode.PortIndex);
                        }
                    }
                    else
                    {
                        nonDSPNodes.Add(node);
                    }

                    gObjs.Add(node);
                }
            }


            // In removal mode, outputs collected during the loop are shifted left 144 units after
            // all nodes exist. Those with an espNodeID owner were not shifted inside the loop.
            if (IsRemovalMode_FIR)
            {
                foreach (Output node in ioNodes)
                {
                    node.Left -= 144;
                }
            }

            if (IsComplementMode_FIR)
            {
                foreach (Output node in ioNodes)
                {
                    node.Left += 144;
                }
            }
            // Devices are set up in ESP address order before the other blocks, so owners are in
            // the diagram before their child blocks are added.
            List<NetworkNode> sortedDspNodes = new List<NetworkNode>(nodeDictionary.Values);
            sortedDspNodes.Sort(Comparators.ESPAddress);
            List<AbstractNode> positionedNodes = new List<AbstractNode>(sortedDspNodes);

            positionedNodes.AddRange(nonDSPNodes);
            // order nodes by z-index (the node's position in the graphics stack)
            gObjs.AddRange(nodeDictionary.Values);

            foreach (var T in positionedNodes)
            {
                T.PostLoadSetup();

                // DSP nodes are placed automatically
                if (!(T is NetworkNode || (T is Duplo) || (T is Technic) || (T is Ccxd) || T.OwnerDSP == null))
                {
                    if (T.OwnerDSP != null)
                    {
                        // Old-version PSX children are left out of their owner's diagram.
                        if (!T.OwnerDSP.IsPowerShareX || (T.OwnerDSP.IsPowerShareX && !((Gonzo)T.OwnerDSP).IsOldVersionPsx))
                        {
                            T.OwnerDSP.CompositeView.GraphDoc.Add(T, false);
                        }
                    }
                }
                else
                {
                    if (T is Gonzo)
                    {
                        Gonzo gonzoNode = T as Gonzo;
                        if (gonzoNode.IsOldVersionPsx)
                        {
                            gonzoNode.MergeInputSettingToBackupStrategy();
                            gonzoNode.InitializeInputLabels();
                        }
                        gonzoNode.LoadDefaultConfig = false;
                    }
                    if (T is NetworkNode)
                    {
                        (T as NetworkNode).SetUsePortNodes(true);

                        NetworkNode net = T as NetworkNode;
                        Project.ProjectView.GraphDoc.Add(T);
                        net.SetUsePortNodes(false);
                    }
                    else
                    {
                        Project.ProjectView.GraphDoc.Add(T);
                    }
                }

                // Inferno port collections are rebuilt after AugmentPorts, once the device is in
                // the diagram.
                if (T is ESP && (T as ESP).IsInferno())
                {
                    (T as ESP).RebuildNodePortCollections();
                }

                T.UpdatePortShape();
            }

            foreach (TextNote note in notes)
            {
                AddTextNoteToDocument(note.OwnerNode.CompositeView.GraphDoc, note);
            }

            // Bring each object to the front before sorting - this sets the relative order to be same as nodeArray
            gObjs = gObjs.OrderBy(p => p.ZIndex).ToList();

            // Next reposition each object to the back, this cascades everything else backward which is what we want
            // cannot just do sendBack, and then bringForward until indexOf(node) because of the override preferences
            // This ensures that the elements stay sorted in the same way, but slide to the very rear of the ordering
            List<IZOrderable> pnl = new List<IZOrderable>();
            foreach (IZOrderable x in gObjs)
            {
                if (x.FrontPreferred)
                {
                    x.BringToFront();
                }

                if (x.BackPreferred)
                {
                    pnl.Add(x);
                }
            }

            // Walked in reverse, so the first back-preferred object ends up rearmost and the
            // relative order is kept.
            for (int x = pnl.Count - 1; x >= 0; --x)
            {
                pnl[x].SendToBack();
            }

            // On online load, RTC and PROXY nodes will be created automatically for this ESP
            if (!IDEForm.Instance.IsGoingOnline)
            {
                IDEForm.Instance.CheckRTCDevicePSXProxyValidESP(true);
            }
        }

        /// <summary>
        /// Inserts an FIR node after each ArrayEQ node that belongs to a Gonzo node of type 6, 7 or 8.
        /// Returns false if the file contains no such Gonzo node.
        /// </summary>
        public static bool ComplementNodes_FIR(XmlNode nodeXml)
        {
            XmlDocument doc = nodeXml.OwnerDocument;
            if (doc == null)
            {
                doc = nodeXml as XmlDocument;
                if (doc == null)
                {
                    return false;
                }
            }

            // Find all Gonzo nodes of type 6, 7 or 8.
            string xpathQuery = $@"Node[@className='Norvivex.Creator.Nodes.Gonzo' and (@typeNumber='6' or @typeNumber='7' or @typeNumber='8')]";
            // The query matches direct children only, so the FIR elements are inserted as siblings
            // of the ArrayEQ elements.
            XmlNodeList gonzoNodes = nodeXml.SelectNodes(xpathQuery);

            //if it doesin't contain any gonzo node, we are trying to open a non-FIR project
            if (gonzoNodes == null || gonzoNodes.Count == 0)
            {
                return false;
            }

            foreach (XmlNode gonzoNode in gonzoNodes)
            {
                XmlNode gonzoPropertiesNode = gonzoNode.SelectSingleNode("Properties/Property[@name='nodeID']");
                if (gonzoPropertiesNode != null && gonzoPropertiesNode.Attributes["value"] != null)
                {
                    string gonzoId = gonzoPropertiesNode.Attributes["value"].Value;

                    // Create and insert a new node "FIR" right after Node "Paragraphic EQ".
                    string arrayEqGonzoQuery = $@"Node[@className='Norvivex.Creator.Nodes.ArrayEQ' and @gonzoNodeID='{gonzoId}']";

                    XmlNodeList arrayEqNodes = nodeXml.SelectNodes(arrayEqGonzoQuery);

                    foreach (XmlNode xNode in arrayEqNodes)
                    {
                        try
                        {

                            // Probably no need for null checks for attributes, since if not found, InnerText will be empty.
                            XmlAttribute ncAttr = xNode.Attributes["gonzoNodeID"];
                            XmlNode npNode = xNode.SelectSingleNode("Properties/Property[@name='nodeID']");

                            XmlNode nlNode = xNode.SelectSingleNode("Properties/Property[@name='label']");
                            XmlNode nLoc = xNode.SelectSingleNode("Location");

                            if (ncAttr != null && npNode != null
                                && nlNode != null
                                && nLoc != null)
                            {
                                string gNodeId = ncAttr.Value;
                                // A missing value attribute throws here and is caught below, so
                                // only this block is skipped.
                                string nodeId = npNode.Attributes["value"].Value;
                                string nodeLabel = nlNode.Attributes["value"].Value;

                                if (nLoc.Attributes["top"] != null)
                                {
                                    string above = nLoc.Attributes["top"].Value;

                                    int nodeIdNumber = -1;
                                    bool parsed = int.TryParse(nodeId, out nodeIdNumber);
                                    string firNId = string.Empty;
                                    string firNLabel = string.Empty;

                                    if (parsed)
                                    {
                                        // The FIR id is the EQ id plus one, padded to six digits;
                                        // for example "010004" gives "010005". This overlaps the
                                        // next block's id unless that block is renumbered by 5.
                                        nodeIdNumber += 1;
                                        firNId = nodeIdNumber.ToString("D6");

                                        // Get the node number from the Paragraphic node label, for example, PARAGRAPHIC EQ 8, the
                                        // number is extracted and used as a part of the FIR label.
                                        StringBuilder sb = new StringBuilder();
                                        foreach (char c in nodeLabel)
                                        {
                                            if (Char.IsDigit(c))
                                                sb.Append(c);
                                        }
                                        // Digits are joined from anywhere in the label, for
                                        // example "PARAGRAPHIC EQ 8" gives "FIR 8". A label with
                                        // no digits gives "FIR ?".
                                        string num_label = sb.Length > 0 ? sb.ToString() : "?";
                                        firNLabel = $"FIR {num_label}";

                                        // Ids and labels are placed into XML without escaping, so
                                        // a quote in a label would make InnerXml throw; the catch
                                        // below skips that block.
                                        string nodes = $@"<Node className='Norvivex.Creator.Nodes.FIR' typeNumber='0' inPorts='1' outPorts='1' gonzoNodeID='{gNodeId}'>
                                <Location left='736' top='{above}' />
                                <Properties>
                                    <Property name='title' value='FIR' />
                                    <Property name='label' value='{firNLabel}' />
                                    <Property name='nodeID' value='{firNId}' />
                                    <Property name='optimization' value='' />
                                    <Property name='bypass' value='True' />
                                    <Property name='tapCount' value='2048' max='2048' step='1' min='0' />
                                    <Property name='tapValues' value='' />
                                    <Property name='tapValuesDisp' value='&lt;List&gt;' />
                                    <Property name='lock' value='False' />
                                    <Property name='zPreference' value='' back='False' front='False' zIndex='14' />
                                </Properties>
                            </Node>";

                                        XmlDocumentFragment documentFragment = doc.CreateDocumentFragment();
                                        documentFragment.InnerXml = nodes;
                                        XmlNode firNode = documentFragment.FirstChild;

                                        // Inserted directly after its EQ so the second pass reads
                                        // it in chain order.
                                        nodeXml.InsertAfter(firNode, xNode);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            ApplicationLog.Error(e);
                            ApplicationLog.Debug("FIR", "An exception occurred during processing of the FIR node for Gonzo ID: " + gonzoId);
                        }
                    }
                }
            }
            return true;
        }

        // Called during deserialzation of a project prior to Dante 16/16 modules - the number of Dante
        // inputs was not consistent. Some project files contain a 16/16 modules (8 wide). Provide initialization
        // of the new dante block properties so they are all correct - some are visible and some will be hidden.
        private static void UpdateCardPinNumbers(IONode ioNode)
        {
            int ii = 0;
            int idx = ioNode.PinIndex;
            // Sets cardPin1..StreamCount to consecutive pin numbers starting at PinIndex;
            // properties that do not exist are skipped.
            while (ii < ((DigitalStream)ioNode).StreamCount)
            {
                CreatorProperty ccStbPr = ioNode.GetProperty($"cardPin{ii + 1}");
                ccStbPr?.SetValue(idx);
                ++ii;
                ++idx;
            }
        }

        private static bool ContainsOldSPModule(XmlNode xmlNode)
        {
            bool containsOldSPModule = false;

            XmlAttribute cnAttribute = xmlNode.Attributes["className"];
            Type className = cnAttribute == null ? null : Type.GetType(cnAttribute.Value);

            // Only non-device Node elements are checked. An alarm panel titled anything other than
            // "Alarm / Fault Panel", or any PilotTone block, marks the file as old.
            if (xmlNode.Name == "Node" && (null != className) && !typeof(ESP).IsAssignableFrom(className)
            && (!typeof(Gonzo).IsAssignableFrom(className)))
            {
                if (xmlNode.Attributes["className"].Value == "Norvivex.Creator.Nodes.PSXAlarmSetupDetail")
                {
                    foreach (XmlNode childNode in xmlNode.ChildNodes)
                    {
                        if (childNode.Name == "Properties")
                        {
                            foreach (XmlNode node in childNode.ChildNodes)
                            {
                                // Throws if a property lacks a name or value attribute.
                                if (node.Attributes["name"].Value == "title" && node.Attributes["value"].Value != "Alarm / Fault Panel")
                                {
                                    containsOldSPModule = true; ;
                                }
                            }
                        }
                    }
                }
                else if (xmlNode.Attributes["className"].Value == "Norvivex.Creator.Nodes.PilotTone")
                {
                    containsOldSPModule = true;
                }
            }
            return containsOldSPModule;
        }
        #endregion
    }
}
