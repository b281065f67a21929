/*
 * Writes the whole open project as one XML Project element, reading everything live from the IDE
 * form singleton. It writes the settings and contact info, then the graph nodes with their IO
 * channels, properties and sweeps, expansion cards, text notes, panel objects, port links, node
 * and panel-object assignments, snapshot assignments, propagation-blocked ports and, in FIR mode,
 * FIR data. SerializeProject is the entry point: it resets the node-ID list, then
 * SerializeProjectTo calls one helper per section in a fixed order. Nodes must be written before
 * assignments, because SerializePropertyTo records each nodeID value it meets and the assignment
 * writers drop targets whose ID was not recorded. Link writers share a list of already-written
 * links that is cleared at each save, so the class holds static state and one save must finish
 * before another starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Xml;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Logic.Gates;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using Newtonsoft.Json;
using Northwoods.Go;

namespace Norvivex.Creator.General.ProjectFile
{
    // General.PanelObject is the older base; the project file names the newer one.
    using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

    /// <summary>
    /// Static writer with two static lists as per-save state. Every helper writes straight into the
    /// caller's writer and reads live objects from the IDE form. While saving it also changes some
    /// of those objects: an empty password is replaced, and analog IO node titles and labels are
    /// changed while their own element is written and then put back.
    /// </summary>
    internal static class ProjectFileSerializer
    {
        /// <summary>
        /// Node IDs taken from properties whose name starts with nodeID during the current save.
        /// SerializeProject replaces it with a new list rather than clearing it.
        /// SerializeNodeAssignTo skips any target not in it, and SerializePanelObjectAssignTo skips
        /// one only for variable analog IO nodes. Because SerializePropertyTo is public, calls to
        /// it from elsewhere also add to this list.
        /// </summary>
        private static List<string> UsableNodeIds = new List<string>();

        /// <summary>
        /// Links already written from top or bottom ports during the current save. A link reached
        /// from both of its end nodes, or reached first inside a LogicView and later in the
        /// project-wide PortLinks, is written only once. It is cleared at the start of each
        /// SerializeProjectTo. Lookups use the list's linear Contains, so the cost grows with the
        /// number of such links.
        /// </summary>
        private static readonly List<GraphLink> SerializedLinks = new List<GraphLink>();

        #region Save Project File

        /// <summary>
        /// Shorthand for the IDE form singleton. Every section reads project state through it, so a
        /// save always reflects the form's current project and takes no model as a parameter.
        /// </summary>
        private static IDEForm Project
        {
            get { return IDEForm.Instance; }
        }

        /// <summary>
        /// Entry point for saving. The caller owns the writer, including any document start or end
        /// and flushing. A fresh node-ID list must exist before any property is written, which is
        /// why it is replaced here before SerializeProjectTo runs any section.
        /// </summary>
        public static void SerializeProject(XmlTextWriter writer)
        {
            UsableNodeIds = new List<string>();
            SerializeProjectTo(writer);
        }

        private static void SerializeProjectTo(XmlTextWriter writer)
        {
            // Clearing here stops links recorded during an earlier save from suppressing the same
            // links in this one.
            SerializedLinks.Clear();

            writer.WriteStartElement("Project");
            //project version
            string projectVersionString = Project.ProjectConfiguration.ApplicationInfo.VersionObj.Major == 5 && Project.ProjectConfiguration.ApplicationInfo.VersionObj.Minor >= 10 ? "5.900" : Project.ProjectConfiguration.ApplicationInfo.VersionStr;
            writer.WriteAttributeString("version", projectVersionString);
            // last edited and saved by
            writer.WriteAttributeString("createdBy", Project.ProjectConfiguration.ApplicationInfo.VersionObj.ToString());
            // Temperature
            SerializeTemperatureTo(writer);
            //realtimeEQ Status
            SerializeRealtimeEQTo(writer);
            //RunPSXProxyOnPC
            SerializeRunPSXProxyOnPCTo(writer);
            // PSXProxyIp On PC
            SerializePSXProxyIpOnPCTo(writer);
            // Sections are emitted in exactly the order of these calls. SerializeNodesTo must run
            // before SerializePortLinksTo and SerializeAssignmentTo. Node properties fill
            // UsableNodeIds, and LogicView gate links fill SerializedLinks, before the later
            // sections consult them.
            SerializeRunPSXProxyWithoutCSD(writer);
            // project network address
            SerializeProjectNetworkAddressTo(writer);
            // This is for the project information
            SerializeProjectInfoTo(writer);
            // Nodes
            SerializeNodesTo(writer);
            // Assigned Cards
            SerializeCardsTo(writer);
            // This will save the text notes that are contained in this file.
            SerializeTextNotesTo(Project.ProjectView.GraphDoc, writer);
            // store Panel list
            SerializePanelListsTo(writer);
            // Store panel objects
            SerializeParameterSetsTo(writer);
            // Groups come after parameter sets and before RC groups and timers. Each of these
            // blocks is left out entirely when its collection is empty, so a reader must treat the
            // element as optional.
            SerializeGroupsTo(writer);
            SerializeRCGroupsTo(writer); 
            // Timers are the last panel-object block before the project-wide port links.
            SerializeTimersTo(writer);
            // See where the links are
            SerializePortLinksTo(writer);

            //# SAVE OF ASSIGNMENTS
            // Store the assignments
            SerializeAssignmentTo(writer);

            // Store snapshot assignments
            SerializeSnapshotAssignmentTo(writer);

            // Store ports that prohibit label propagation
            SerializeProhibitLabelPropagation(writer);
            
            // The FIR block is written only in FIR mode. SerializeFIR and both of its helpers
            // check the mode again, so calling them outside this guard writes nothing.
            if(Project.IsFIRMode)
            {
                SerializeFIR(writer);
            }

            // Closes Project. Every helper above opens and closes its own elements, so this closes
            // the element opened at the start only while each helper stays balanced.
            writer.WriteEndElement(); // Project
        }        

        // <Temperature value="124.39">
        private static void SerializeTemperatureTo(XmlTextWriter writer)
        {
            // Define the element.
            writer.WriteStartElement("Temperature");
            // Store the temperature.
            writer.WriteAttributeString("value", Project.Temperature.GetValueTo(TemperatureTypes.Fahrenheit).ToString("0.000"));
            // Define the end of the element.
            writer.WriteEndElement();
        }

        // <RealtimeEQ value="true|false">
        private static void SerializeRealtimeEQTo(XmlTextWriter writer)
        {
            // Define the element.
            writer.WriteStartElement("RealtimeEQ");
            // Store the realtimeEQ status.
            writer.WriteAttributeString("value", IDEForm.Instance.AvailableRealtimeEQ.ToString());
            // Define the end of the element.
            writer.WriteEndElement();
        }

        // <RunPSXProxyOnPC value="true|false">
        private static void SerializeRunPSXProxyOnPCTo(XmlTextWriter writer)
        {
            // Define the element.
            writer.WriteStartElement("RunPSXProxyOnPC");
            // Store the PSX proxy status.
            writer.WriteAttributeString("value", IDEForm.Instance.PsxProxy.ToString());
            // Define the end of the element.
            writer.WriteEndElement();
        }

        // <PSXProxyIpOnPC value="ipAddress">
        private static void SerializePSXProxyIpOnPCTo(XmlTextWriter writer)
        {
            // Stays empty when the scanner finds no project network interface, so the value
            // attribute is then written as an empty string rather than left out.
            string pSxProxyIp = "";
            //check csd is connected or not
            NetworkInterface adapter = Scanner.Instance.GetProjectNic();
            if (adapter != null)
            {
                // The address comes from the interface the scanner picks for the project, and its
                // ToString text is written.
                pSxProxyIp = Scanner.GetNicIpAddress(adapter).ToString();
            }

            // Define the element.
            writer.WriteStartElement("PSXProxyIpOnPC ");
            // Store the IpAddress.
            writer.WriteAttributeString("value", pSxProxyIp);
            // Define the end of the element.
            writer.WriteEndElement();
        }

        // <RunPSXProxyWithoutCSD value="true|false">
        private static void SerializeRunPSXProxyWithoutCSD(XmlTextWriter writer)
        {
            // Define the element.
            writer.WriteStartElement("RunPSXProxyWithoutCSD ");
            // Store the PSX proxy auto run status.
            writer.WriteAttributeString("value", IDEForm.Instance.IsPSXProxyAutoRunMode.ToString());
            // Define the end of the element.
            writer.WriteEndElement();
        }

        // <ProjectNetworkAddress>
        //      <GatewayAddress>[network address]</GatewayAddress>
        //      <GatewayMask>[255.255.255.000]</GatewayMask>
        // </ProjectNetworkAddress>
        private static void SerializeProjectNetworkAddressTo(XmlTextWriter writer)
        {
            // Children are separated by newline-and-indent strings written as text, so the element
            // has mixed content. Its layout comes from these strings, not from the writer's own
            // indentation setting.
            writer.WriteStartElement("ProjectNetworkAddress");
            writer.WriteString("\r\n        ");
            // Children are written in this order: mask, gateway address, address prefix, two DNS
            // servers, proxy address, proxy port, proxy flag.
            writer.WriteElementString("GatewayMask", Project.ProjectGatewayMask.ToString());
            writer.WriteString("\r\n        ");
            writer.WriteElementString("GatewayAddress", Project.NetworkAddress.GatewayAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("NetworkAddressPrefix", Project.GetProjectNetworkAddressPrefix());
            writer.WriteString("\r\n        ");
            writer.WriteElementString("DNS1IpAddress", Project.ProjectDNS1IPAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("DNS2IpAddress", Project.ProjectDNS2IPAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("ProxyServerIpAddress", Project.ProjectProxyServerIPAddress);
            writer.WriteString("\r\n        ");
            writer.WriteElementString("ProxyServerPort", Project.ProjectProxyServerPort);
            writer.WriteString("\r\n        ");
            // Written as lowercase true or false, unlike the bool ToString values (True or False)
            // written elsewhere in this file.
            writer.WriteElementString("UseProxyServer", Project.ProjectUseProxyServer ? "true" : "false");
            // The last separator has a shorter indent, so the closing tag lines up with the
            // opening one.
            writer.WriteString("\r\n    ");
            writer.WriteEndElement();
        }

        // <ProjectInfo>
        //      <Password md5="[md5 sum]"/>
        //      <BusinessManeger name="[name]" email="[]email" tel="[]"/>
        //      <Engineer name="[name]" email="[]email" tel="[]"/>
        //      <Customer name="[name]" email="[]email" address="[]" tel="[]" fax="[]" cellPhone="[]"/>
        //      <Comments comment1="[]" comment2="[]" comment3="[]" comment4="[]" comment5="[]" comment6="[]"/>
        // </ProjectInfo>
        private static void SerializeProjectInfoTo(XmlTextWriter writer)
        {
            // Writes Password, Network, Misc, the three contact elements and Comments, in that
            // order, inside ProjectInfo.
            writer.WriteStartElement("ProjectInfo");
            // password
            writer.WriteStartElement("Password");

            // An empty password is replaced on the project itself before writing, so saving also
            // changes the in-memory project information, and afterwards the md5 attribute is not
            // empty. A null password does not match this check and skips the branch.
            if (Project.ProjectInformation.Password == "")
            {
                Project.ProjectInformation.Password = "d4703f297aedf447c7dd85db46a3d075";
            }

            // The stored string is written as it is. No hashing happens here, so whatever Password
            // holds becomes the md5 attribute.
            writer.WriteAttributeString("md5", Project.ProjectInformation.Password);
            writer.WriteEndElement();

            // NETWORK
            writer.WriteStartElement("Network");
            // danteEnable is the inverse of network-ignore mode: ignore mode on writes false,
            // otherwise true. Both are lowercase literals.
            if (Project.IsNetworkIgnoreMode == true)
            {
                writer.WriteAttributeString("danteEnable", "false");
            }
            else
            {
                writer.WriteAttributeString("danteEnable", "true");
            }
            // dynamicRoutingEnable uses the same lowercase literal style as danteEnable.
            writer.WriteAttributeString("dynamicRoutingEnable", Project.IsDynamicRoutingMode ? "true" : "false");
            writer.WriteEndElement();
            // Misc
            writer.WriteStartElement("Misc");
            writer.WriteAttributeString("logicVisibleGlobal", Project.LogicVisibleGlobal.ToString());
            writer.WriteAttributeString("logicVisibleSp", Project.LogicVisibleSp.ToString());
            writer.WriteAttributeString("showBeamConfig", Project.AlwaysShowBeamConfigDestinationWindow.ToString());
            writer.WriteEndElement();
            // business manager info 
            writer.WriteStartElement("BusinessManeger");
            writer.WriteAttributeString("name", Project.ProjectInformation.BusinessManager);
            // Contact fields map by number: Email1 and Telephone1 go to the business manager,
            // Email2 and Telephone2 to the engineer, and Email3 and Telephone3 to the customer.
            writer.WriteAttributeString("email", Project.ProjectInformation.Email1);
            writer.WriteAttributeString("tel", Project.ProjectInformation.Telephone1);
            writer.WriteEndElement();
            // engineer info
            writer.WriteStartElement("Engineer");
            writer.WriteAttributeString("name", Project.ProjectInformation.Engineer);
            writer.WriteAttributeString("email", Project.ProjectInformation.Email2);
            writer.WriteAttributeString("tel", Project.ProjectInformation.Telephone2);
            writer.WriteEndElement();
            // customer info
            writer.WriteStartElement("Customer");
            writer.WriteAttributeString("name", Project.ProjectInformation.Customer);
            writer.WriteAttributeString("email", Project.ProjectInformation.Email3);
            writer.WriteAttributeString("address", Project.ProjectInformation.Address);
            writer.WriteAttributeString("tel", Project.ProjectInformation.Telephone3);
            writer.WriteAttributeString("fax", Project.ProjectInformation.Fax);
            writer.WriteAttributeString("cellPhone", Project.ProjectInformation.CellPhone);
            writer.WriteEndElement();
            // comments
            writer.WriteStartElement("Comments");
            // Six fixed comment slots, each written as its own attribute, comment1 through
            // comment6.
            writer.WriteAttributeString("comment1", Project.ProjectInformation.Comment1);
            writer.WriteAttributeString("comment2", Project.ProjectInformation.Comment2);
            writer.WriteAttributeString("comment3", Project.ProjectInformation.Comment3);
            writer.WriteAttributeString("comment4", Project.ProjectInformation.Comment4);
            writer.WriteAttributeString("comment5", Project.ProjectInformation.Comment5);
            writer.WriteAttributeString("comment6", Project.ProjectInformation.Comment6);
            writer.WriteEndElement();

            // ProjectInfo
            writer.WriteEndElement();
        }

        #region Serialize TextNotes to project file

        // <Text>
        //      <Note>
        //              text="SomeText"
        //              espNodeID="[1-30]"
        //              gonzoNodeID="[1-20]"
        //              >
        //              <Properties
        //                      name="MS Sans Serif"
        //                      size="11"
        //                      bold="false"
        //                      italic="false"
        //                      underline="false"
        //                      strikeout="false"
        //                      color="color value"
        //                      bgColor="color value"
        //                      height="16"
        //                      width="112"
        //                      />
        //              <Location left="0" top="0"/>
        //      </Note>
        // </Text>
        private static void SerializeTextNotesTo(GraphDoc doc, XmlTextWriter writer)
        {
            // Get all text notes
            TextNote[] textnotes = doc.GetTextNotes();
            // If the array length is 0, bail.
            if (textnotes.Length == 0)
                return;
            // Write out the element for all notes.
            writer.WriteStartElement("Text");
            // Serialize each end note
            foreach (TextNote text in textnotes)
            {
                // The same Note writer is used for notes owned by network nodes inside Nodes and
                // for a LogicNode's wiring view, so a Note has the same shape wherever it appears.
                // An empty array writes no Text element at all.
                SerializeTextNoteTo(writer, text);
            }
            // Write out the end of the element.
            writer.WriteEndElement();
        }

        #endregion

        #region Serialize Nodes to project file

        // <Nodes>
        //      (see also SerializeNodeTo(...))
        // </Nodes>
        private static void SerializeNodesTo(XmlTextWriter writer)
        {
            // Get all the nodes
            AbstractNode[] nodes = Project.ProjectView.GraphDoc.GetNodes();

            // If the array length is 0, bail.
            if (nodes.Length == 0)
                return;
            // Write out the element for all nodes.
            writer.WriteStartElement("Nodes");
            // Serialize each node
            foreach (AbstractNode node in nodes)
            {
                // A network node is followed at once by its IO nodes, text blocks and SP modules,
                // so each device's children sit right after it inside Nodes. Any other node is
                // written on its own.
                if (node is NetworkNode)
                {
                    var networkNode = node as NetworkNode;
                    SerializeNodeTo(writer, networkNode);

                    // Gonzo nodes walk their inputs and outputs separately, each capped at
                    // ioCount, instead of taking all of their IO nodes.
                    if (node is Gonzo)
                    {
                        // The cap is the IO slot count. For a PowerShareX unit it is the input
                        // count instead, and the same cap then also limits the outputs.
                        var ioCount = (node as Gonzo).IO_SLOT_COUNT;
                        if (networkNode is Gonzo && ((Gonzo)networkNode).IsPowerShareX)
                        {
                            ioCount = networkNode.InputCount;
                        }

                        // fix ports to serialize port labels. if port labels are not assigned, project will not open in 5.5.0 and below.
                        int ioCountCopy = 0;
                        // The count is checked after each write. With ioCount 4 and six input
                        // nodes, exactly the first four are written and the remaining two are not
                        // saved.
                        foreach (var ioNode in networkNode.GetInputNodes())
                        {
                            SerializeNodeTo(writer, ioNode);
                            ioCountCopy++;

                            if (ioCountCopy >= ioCount)
                                break;
                        }

                        // Same capped walk for outputs, with its own counter, so inputs and
                        // outputs each get up to ioCount entries.
                        int ioCountCopy2 = 0;
                        foreach (var ioNode in networkNode.GetOutputNodes())
                        {
                            SerializeNodeTo(writer, ioNode);
                            ioCountCopy2++;
                            if (ioCountCopy2 >= ioCount)
                                break;
                        }
                    }
                    else
                    {
                        // Other network nodes write every IO node. Each input or output stream is
                        // preceded by the hidden channels that the owner's expansion-card manager
                        // reports for it, so hidden channels come before the visible stream they
                        // belong to.
                        foreach (var ioNode in networkNode.GetIONodes())
                        {
                            if (ioNode is InputStream)
                            {
                                // A null result means the stream has no hidden channels. Input and
                                // output streams take the same path.
                                var hiddenInputs = ioNode.OwnerDSP.expansionCardManager.GetHiddenChannels(ioNode);                                
                                if (hiddenInputs != null)
                                {
                                    foreach (var hiddenInput in hiddenInputs)
                                    {
                                        SerializeNodeTo(writer, hiddenInput);
                                    }
                                }                                
                            }
                            else if (ioNode is OutputStream)
                            {
                                var hiddenInputs = ioNode.OwnerDSP.expansionCardManager.GetHiddenChannels(ioNode);
                                if (hiddenInputs != null)
                                {
                                    foreach (var hiddenInput in hiddenInputs)
                                    {
                                        SerializeNodeTo(writer, hiddenInput);
                                    }
                                }
                            }
                            // The IO node itself is always written, whether or not it is a stream
                            // and whether or not it had hidden channels.
                            SerializeNodeTo(writer, ioNode);
                        }
                    }

                    // The node's text blocks are written as Note elements inside Nodes, between
                    // its IO nodes and its SP modules.
                    foreach (TextNote note in networkNode.GetTextBlocks())
                    {
                        SerializeTextNoteTo(writer, note);
                    }
                    // Null entries in the SP module list are filtered out before writing.
                    foreach (SPModuleNode sp in networkNode.GetSpModuleNodes().Where(spNode => spNode != null))
                    {
                        SerializeNodeTo(writer, sp);
                    }
                }
                else
                {
                    // Non-network nodes write only themselves. Their children, if any, come from
                    // SerializeNodeTo, as for the gates of a LogicNode.
                    SerializeNodeTo(writer, node);
                }
            }
            // Write the end of the element.
            writer.WriteEndElement();
        }

        #endregion

        // <ExpansionCards>
        //      (see also SerializeNodeTo(...))
        // </ExpansionCards>
        private static void SerializeCardsTo(XmlTextWriter writer)
        {
            // Get all the nodes
            AbstractNode[] nodes = Project.ProjectView.GraphDoc.GetNodes();

            // If the array length is 0, bail.
            if (nodes.Length == 0)
                return;
            // Write out the element for all nodes.
            writer.WriteStartElement("ExpansionCards");
            // Serialize each node
            foreach (AbstractNode node in nodes)
            {
                // Each network node writes its own card elements, and other node types add
                // nothing. The ExpansionCards element is still written, empty, when no node is a
                // network node, as long as the graph has at least one node.
                if (node is NetworkNode)
                {
                    (node as NetworkNode).SerializeCardsTo(writer);
                }
            }
            // Write the end of the element.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Note with its text, the ID of an ESP or Gonzo owner, font and layout
        /// settings, and its location. Colors and sizes are stored with plain ToString, so their
        /// text form follows those types.
        /// </summary>
        private static void SerializeTextNoteTo(XmlTextWriter writer, TextNote text)
        {
            writer.WriteStartElement("Note");
            writer.WriteAttributeString("text", text.Text);
            // Only ESP and Gonzo owners are recorded, each under its own attribute. A note owned
            // by any other node type, or by none, gets no owner attribute.
            if (text.OwnerNode != null)
            {
                if (text.OwnerNode is ESP)
                {
                    writer.WriteAttributeString("espNodeID", text.OwnerNode.NodeID);
                }
                else if (text.OwnerNode is Gonzo)
                {
                    writer.WriteAttributeString("gonzoNodeID", text.OwnerNode.NodeID);
                }
            }
            // Properties
            writer.WriteStartElement("Properties");
            writer.WriteAttributeString("name", text.Font.Name);
            writer.WriteAttributeString("size", text.Font.Size.ToString());
            writer.WriteAttributeString("bold", text.Font.Bold.ToString());
            writer.WriteAttributeString("italic", text.Font.Italic.ToString());
            writer.WriteAttributeString("underline", text.Font.Underline.ToString());
            writer.WriteAttributeString("strikeout", text.Font.Strikeout.ToString());
            // Colors are stored as signed ARGB integers, so opaque white is written as -1 and
            // opaque black as -16777216.
            writer.WriteAttributeString("color", text.TextColor.ToArgb().ToString());
            writer.WriteAttributeString("bgColor", text.BackgroundColor.ToArgb().ToString());
            writer.WriteAttributeString("height", text.Height.ToString());
            writer.WriteAttributeString("width", text.Width.ToString());
            writer.WriteAttributeString("bordered", text.Bordered.ToString());
            writer.WriteAttributeString("transparentBg", text.TransparentBackground.ToString());
            writer.WriteAttributeString("back", text.BackPreferred.ToString());
            writer.WriteAttributeString("front", text.FrontPreferred.ToString());
            // The back, front and zIndex attributes mirror the zPreference property that
            // SerializeNodeTo adds for nodes.
            writer.WriteAttributeString("zIndex", text.ZIndex.ToString());
            writer.WriteAttributeString("alignment", text.Alignment.ToString());
            writer.WriteAttributeString("verticalAlignment", text.VerticalAlignment.ToString());
            writer.WriteEndElement(); // Properties
            // Location
            writer.WriteStartElement("Location");
            writer.WriteAttributeString("left", text.Left.ToString());
            writer.WriteAttributeString("top", text.Top.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement(); // Note
        }

        /// <summary>
        /// Writes one Node element. For a logic node with gates it also writes those gates,
        /// recursively, inside a LogicView. Input and output nodes on analog cards get a changed
        /// title and label while they are written, and both are put back at the end, so the
        /// on-screen node is unchanged once the call returns normally.
        /// </summary>
        private static void SerializeNodeTo(XmlTextWriter writer, AbstractNode node)
        {
            // Called before any value is read, so whatever the node's PreStoreSetup sets up is
            // what gets saved.
            node.PreStoreSetup();

            // <Node className="">
            writer.WriteStartElement("Node");
            // The full runtime type name is stored, so renaming or moving a node class changes
            // what is written.
            writer.WriteAttributeString("className", node.GetType().FullName);
            writer.WriteAttributeString("typeNumber", node.TypeNumber.ToString());
            // Port counts depend on node type. Route transmitters store their bottom-port count as
            // outPorts, and route receivers store their top-port count as inPorts. CRR and GPRC
            // store counts of their current left and right ports. Every other node stores its
            // declared left and right port info counts, or 0 when that info is null.
            if (node is LogicRouteTx)
            {
                writer.WriteAttributeString("outPorts", node.NodeInfo.BottomPortInfo != null ? node.NodeInfo.BottomPortInfo.Count.ToString() : "0");
            }
            else if (node is LogicRouteRx)
            {
                writer.WriteAttributeString("inPorts", node.NodeInfo.TopPortInfo != null ? node.NodeInfo.TopPortInfo.Count.ToString() : "0");
            }            
            else if (node is CRR || node is GPRC)
            {
                // These two count the ports the node has now, not its NodeInfo lists.
                writer.WriteAttributeString("inPorts", node.GetLeftPorts().Length.ToString());
                writer.WriteAttributeString("outPorts", node.GetRightPorts().Length.ToString());
            }
            else
            {
                writer.WriteAttributeString("inPorts", node.NodeInfo.LeftPortInfo != null ? node.NodeInfo.LeftPortInfo.Count.ToString() : "0");
                writer.WriteAttributeString("outPorts", node.NodeInfo.RightPortInfo != null ? node.NodeInfo.RightPortInfo.Count.ToString() : "0");
            }
            // Set when an analog IO node's title or label is changed below. The original values
            // are kept in the two strings and restored after the Node element is closed.
            bool dspStreamNewPortSet = false;
            string tempTitleVal = string.Empty;
            string tempLabelVal = string.Empty;

            // Only variable digital streams get this attribute. All other nodes leave it out
            // rather than writing false.
            if (node is DigitalStream && (node as DigitalStream).IsVariable())
            {
                writer.WriteAttributeString("isVariableStream", "true");
            }

            // <OutputConfig />
            if (node is Gonzo)
            {
                // A Gonzo node writes its output configuration first, then its reference sweeps if
                // it has any.
                Gonzo gonzo = (Gonzo)node;
                writer.WriteStartElement("OutputConfig");
                gonzo.SerializeOutputConfig(writer);
                writer.WriteEndElement();
                // <ReferenceSweepsCompressed />
                if (gonzo.hasSweepData())
                {
                    // PowerShareX units store each sweep as an object with frequency, magnitude
                    // and variance arrays. Other units store a flat array of numbers that is
                    // packed as hex text.
                    if (gonzo.IsPowerShareX)
                    {
                        writer.WriteStartElement("ReferenceSweepsCompressedForPsx");

                        // Sweep elements are numbered from 1, so slot 0 becomes Sweep_1. Slots
                        // without data are skipped, which leaves gaps in the numbering.
                        for (int i = 0; i < gonzo.IO_SLOT_COUNT; i++)
                        {
                            if (gonzo.hasSweepData(i))
                            {
                                ImpedanceDataForPsx impedanceDataForPsx = (ImpedanceDataForPsx)gonzo.GetSweepData(i);
                                writer.WriteStartElement("Sweep_" + (i + 1));

                                // NumberOfElements records the full array length, but exactly 128
                                // lines are written, from indices 0 to 127, whatever that length
                                // is.
                                int numberOfElements = impedanceDataForPsx.Frequency.Length;
                                writer.WriteAttributeString("NumberOfElements", numberOfElements.ToString());
                                // first arg is "Lines", 2nd is "ElementsPerLine"
                                writer.WriteAttributeString("Lines", 128.ToString());
                                // One triple per line: each line_j holds element j of the
                                // frequency, magnitude and variance arrays.
                                writer.WriteAttributeString("ElementsPerLine", 1.ToString());
                                for (int j = 0; j < 128; j++)
                                {
                                    writer.WriteStartElement("line_" + j);
                                    // Each value's ToString text is passed through
                                    // SanitizeOutputString before it is written.
                                    writer.WriteAttributeString("frequency", Utility.SanitizeOutputString(impedanceDataForPsx.Frequency[j].ToString()));
                                    writer.WriteAttributeString("magnitude", Utility.SanitizeOutputString(impedanceDataForPsx.Magnitude[j].ToString()));
                                    writer.WriteAttributeString("variance", Utility.SanitizeOutputString(impedanceDataForPsx.Variance[j].ToString()));
                                    writer.WriteEndElement();
                                }
                                writer.WriteEndElement();
                            }
                        }

                        writer.WriteEndElement();
                    }
                    else
                    {
                        writer.WriteStartElement("ReferenceSweepsCompressed");

                        for (int i = 0; i < gonzo.IO_SLOT_COUNT; i++)
                        {
                            if (gonzo.hasSweepData(i))
                            {
                                // Non-PSX sweeps are cast to double arrays. 128 lines of 64 values
                                // use 8192 entries, read in order through idx.
                                double[] sweepData = (double[])gonzo.GetSweepData(i);
                                writer.WriteStartElement("Sweep_" + (i + 1));

                                int numberOfElements = sweepData.Length;
                                writer.WriteAttributeString("NumberOfElements", numberOfElements.ToString());
                                // first arg is "Lines", 2nd is "ElementsPerLine"
                                writer.WriteAttributeString("Lines", 128.ToString());
                                // The two layout attributes describe the packing below: 128 lines,
                                // each holding 64 values.
                                writer.WriteAttributeString("ElementsPerLine", 64.ToString());
                                int idx = 0;
                                for (int j = 0; j < 128; j++)
                                {
                                    writer.WriteStartElement("line_" + j);
                                    string str = "";
                                    for (int k = 0; k < 64; k++)
                                    {
                                        // Each value is truncated toward zero and clamped to
                                        // 0–255, then written as two uppercase hex digits: 10.7
                                        // gives 0A, 300 gives FF and -4 gives 00. A line's value
                                        // is its 64 pairs joined, 128 characters long.
                                        int decValue = (int)sweepData[idx++];
                                        if (decValue > 255)
                                            decValue = 255;
                                        if (decValue < 0)
                                            decValue = 0;
                                        string hexOutput = String.Format("{0:X2}", decValue);
                                        str = str + hexOutput;
                                    }
                                    writer.WriteAttributeString("value", Utility.SanitizeOutputString(str));
                                    writer.WriteEndElement();
                                }
                                writer.WriteEndElement();
                            }
                        }

                        writer.WriteEndElement();
                    }


                }
            }

            // The owning DSP is recorded only when it is an ESP or a Gonzo, under a different
            // attribute name for each.
            if (node.OwnerDSP != null)
            {
                if (node.OwnerDSP is ESP)
                {
                    writer.WriteAttributeString("espNodeID", node.OwnerDSP.NodeID);
                }
                else if (node.OwnerDSP is Gonzo)
                {
                    writer.WriteAttributeString("gonzoNodeID", node.OwnerDSP.NodeID);
                }
            }
            // Serialize the node information
            // IONode
            if (node is IONode)
            {
                IONode n = (IONode)node;
                // Modify the node if its target is an analog card.
                if (n.IoCardType == NetworkNode.IOCardType.ANALOG12_8 || NetworkNode.IOCardType.ANALOG4_4 == n.IoCardType)
                {
                    // Modify input or output nodes.
                    if (n is Input || n is Output)
                    {
                        // Calculate slot based on pin index
                        int slotMod = 0;
                        // On ANALOG12_8 and ANALOG4_4 cards, input and output pins are rewritten
                        // as positions on four-pin cards. The loop leaves pinModulo as PinIndex
                        // mod 4 and slotMod as PinIndex / 4.
                        int pinModulo = n.PinIndex;
                        int portModulo = n.PortIndex;
                        NetworkNode.IOCardType type = NetworkNode.IOCardType.OUT4;
                        while (pinModulo >= 4)
                        {
                            pinModulo -= 4;
                            slotMod++;
                        }
                        // Add 2 to the slot modulo if this is an input and set the new card type.
                        if (n is Input)
                        {
                            // Inputs move up two slots and are written as IN4_STD. Outputs keep
                            // the base slot and are written as OUT4. Input pin 6 becomes pin 2 in
                            // slot 3, and output pin 6 becomes pin 2 in slot 1.
                            slotMod += 2;
                            type = NetworkNode.IOCardType.IN4_STD;
                        }
                        // The current title and label are saved before they are changed for the
                        // file.
                        tempTitleVal = n.TitleString;
                        tempLabelVal = n.LabelString;
                        dspStreamNewPortSet = true;
                        if (n is Input)
                        {
                            // The title becomes Input plus the 1-based pin, so pin 6 becomes Input
                            // 7. The label is changed only when it still reads Ch 7, so a label
                            // the user edited is kept.
                            n.TitleString = "Input " + (n.PinIndex + 1);
                            if (tempLabelVal.Equals("Ch " + (n.PinIndex + 1)))
                            {
                                n.LabelString = "Input " + (n.PinIndex + 1);
                            }
                        }
                        else
                        {
                            n.TitleString = "Output " + (n.PinIndex + 1);
                            if (tempLabelVal.Equals("Ch " + (n.PinIndex + 1)))
                            {
                                n.LabelString = "Output " + (n.PinIndex + 1);
                            }
                        }
                        // The port index is written unchanged. cardType is the name of the
                        // substituted four-pin type, not the node's real card type.
                        writer.WriteAttributeString("slotIndex", slotMod.ToString());
                        writer.WriteAttributeString("pinIndex", pinModulo.ToString());
                        writer.WriteAttributeString("portIndex", portModulo.ToString());
                        // The enum's TypeConverter turns the substituted value into its member
                        // name.
                        writer.WriteAttributeString("cardType", TypeDescriptor.GetConverter(n.IoCardType).ConvertToString(type));
                    }
                    else // non input or output IONodes
                    {
                        // Other IO nodes on these cards keep their own slot, pin, port and card
                        // type.
                        writer.WriteAttributeString("slotIndex", n.SlotIndex.ToString());
                        writer.WriteAttributeString("pinIndex", n.PinIndex.ToString());
                        writer.WriteAttributeString("portIndex", n.PortIndex.ToString());
                        writer.WriteAttributeString("cardType", TypeDescriptor.GetConverter(n.IoCardType).ConvertToString(n.IoCardType));
                    }
                }
                else
                {
                    // Modify input or output nodes.
                    if (n is Input || n is Output)
                    {
                        // analog x8
                        if (ExpansionCardFactory.Instance.IsVariableAnalog(n.IoCardType))
                        {
                            // Calculate slot based on pin index
                            int slotMod = 0;
                            // Variable analog cards use the same four-pin split as above, but the
                            // slot offset depends on the exact card type.
                            int pinModulo = n.PinIndex;
                            int portModulo = n.PortIndex;
                            NetworkNode.IOCardType type = NetworkNode.IOCardType.OUT4;

                            while (pinModulo >= 4)
                            {
                                pinModulo -= 4;
                                slotMod++;
                            }

                            // Adjust the slot modulo per card type and set the new card type.
                            if (n is Input)
                            {
                                // Inputs: ANALOG16_0 keeps the computed slot, while ANALOG12_4 and
                                // ANALOG8_8 add one slot for every group after the first. Input
                                // pin 9 on ANALOG12_4 gives pin 1 in slot 3 (9 / 4 = 2, plus 1).
                                // Other variable types keep the computed slot.
                                type = NetworkNode.IOCardType.IN4_STD;

                                switch (n.IoCardType)
                                {
                                    case NetworkNode.IOCardType.ANALOG16_0:
                                        break;
                                    case NetworkNode.IOCardType.ANALOG12_4:
                                        if (slotMod > 0)
                                            slotMod++;
                                        break;
                                    case NetworkNode.IOCardType.ANALOG8_8:
                                        if (slotMod > 0)
                                            slotMod++;
                                        break;
                                }
                            }
                            else
                            {
                                // Outputs: ANALOG12_4 and ANALOG4_12 shift by one slot. ANALOG8_8
                                // shifts the first group by one and later groups by two, so output
                                // pin 5 on ANALOG8_8 becomes pin 1 in slot 3. Other types keep the
                                // computed slot.
                                switch (n.IoCardType)
                                {
                                    case NetworkNode.IOCardType.ANALOG12_4:
                                        slotMod++;
                                        break;
                                    case NetworkNode.IOCardType.ANALOG4_12:
                                        slotMod++;
                                        break;
                                    case NetworkNode.IOCardType.ANALOG8_8:
                                        if (slotMod == 0)
                                            slotMod++;
                                        else
                                            slotMod += 2;
                                        break;
                                }
                            }

                            // The current title and label are saved here as well, so the restore
                            // after the Node element covers this branch too.
                            tempTitleVal = n.TitleString;
                            tempLabelVal = n.LabelString;
                            dspStreamNewPortSet = true;

                            if (n is Input)
                            {
                                // Same renaming rule as above: the title becomes Input or Output
                                // plus the 1-based pin, and the label changes only while it still
                                // reads Ch plus that number.
                                n.TitleString = "Input " + (n.PinIndex + 1);
                                if (tempLabelVal.Equals("Ch " + (n.PinIndex + 1)))
                                {
                                    n.LabelString = "Input " + (n.PinIndex + 1);
                                }
                            }
                            else
                            {
                                n.TitleString = "Output " + (n.PinIndex + 1);
                                if (tempLabelVal.Equals("Ch " + (n.PinIndex + 1)))
                                {
                                    n.LabelString = "Output " + (n.PinIndex + 1);
                                }
                            }
                            // Written like the fixed analog case: the shifted slot, the pin within
                            // its group of four, the unchanged port and the name of the
                            // substituted four-pin type.
                            writer.WriteAttributeString("slotIndex", slotMod.ToString());
                            writer.WriteAttributeString("pinIndex", pinModulo.ToString());
                            writer.WriteAttributeString("portIndex", portModulo.ToString());
                            writer.WriteAttributeString("cardType", TypeDescriptor.GetConverter(n.IoCardType).ConvertToString(type));
                        }
                        else
                        {
                            // Input and output nodes on cards that are not variable analog keep
                            // their own indices and card type.
                            writer.WriteAttributeString("slotIndex", n.SlotIndex.ToString());
                            writer.WriteAttributeString("pinIndex", n.PinIndex.ToString());
                            writer.WriteAttributeString("portIndex", n.PortIndex.ToString());
                            writer.WriteAttributeString("cardType", TypeDescriptor.GetConverter(n.IoCardType).ConvertToString(n.IoCardType));
                        }
                    }
                    else // non input or output IONodes
                    {
                        // Other IO nodes on any remaining card type also keep their own values.
                        writer.WriteAttributeString("slotIndex", n.SlotIndex.ToString());
                        writer.WriteAttributeString("pinIndex", n.PinIndex.ToString());
                        writer.WriteAttributeString("portIndex", n.PortIndex.ToString());
                        writer.WriteAttributeString("cardType", TypeDescriptor.GetConverter(n.IoCardType).ConvertToString(n.IoCardType));
                    }
                }
                // Every IONode records visibility, whichever branch wrote its indices.
                writer.WriteAttributeString("visible", n.Visible.ToString());
            }
            // GPIO
            else if (node is GPIONode)
            {
                // GPIO nodes record only a slot index and serial nodes only a port index. These
                // branches are exclusive with the IONode branch.
                GPIONode gpio = (GPIONode)node;
                writer.WriteAttributeString("slotIndex", gpio.SlotIndex.ToString());
            }
            // RS232
            else if (node is SerialNode)
            {
                SerialNode serial = (SerialNode)node;
                writer.WriteAttributeString("portIndex", serial.PortIndex.ToString());
            }
            // Logic view serialization
            if(node is LogicModuleNode)
            {
                // Logic module nodes add logicVisible. This check is separate from the chain
                // above, so it adds to whatever that chain wrote.
                LogicModuleNode logicModuleNode = (LogicModuleNode)node;
                writer.WriteAttributeString("logicVisible", logicModuleNode.LogicVisible.ToString());
            }
            // Location
            writer.WriteStartElement("Location");
            // Location is taken from the node's BodyLocation point.
            writer.WriteAttributeString("left", node.BodyLocation.X.ToString());
            writer.WriteAttributeString("top", node.BodyLocation.Y.ToString());
            writer.WriteEndElement();

            // The node writes its own port spacing, after Location and before Properties.
            node.SerializePortSpacing(writer);

            // Serialize properties. Ignore RemoteProperties
            if (node.Properties.Count > 0)
            {
                // Properties named by UnserializablePropertyAttribute for this node are skipped.
                // The rest go through SerializePropertyTo, which also fills UsableNodeIds.
                writer.WriteStartElement("Properties");
                HashSet<string> unserializablePropNames = UnserializablePropertyAttribute.Get(node);
                foreach (CreatorProperty property in node.Properties)
                {
                    if (!unserializablePropNames.Contains(property.Name))
                    {
                        SerializePropertyTo(writer, property);
                    }
                }

                // A synthetic zPreference property carrying the node's z-order is added after the
                // real properties. It is written only when the node has at least one property.
                writer.WriteStartElement("Property");
                writer.WriteAttributeString("name", "zPreference");
                writer.WriteAttributeString("value", "");
                writer.WriteAttributeString("back", node.BackPreferred.ToString());
                writer.WriteAttributeString("front", node.FrontPreferred.ToString());
                writer.WriteAttributeString("zIndex", node.ZIndex.ToString());
                writer.WriteEndElement();

                writer.WriteEndElement(); // Properties
            }

            // Parametric EQ nodes, except HybridSpeakerEQ, write their snapshots. A logic node
            // writes a LogicView only when it has gates.
            if (node is ParametricEQ && !(node is HybridSpeakerEQ))
            {
                ((ParametricEQ)node).SerializeSnapshots(writer);
            }
            else if (node is LogicNode)
            {
                LogicNode logicNode = (LogicNode)node;
                List<GateModuleNode> gateNodes = logicNode.GetGateNodes();
                if (gateNodes.Count > 0)
                {
                    // Logic Nodes with gates inside 
                    // are considered group nodes
                    writer.WriteStartElement("LogicView");

                    // Serialize gates
                    foreach (GateModuleNode gate in gateNodes)
                    {
                        // Gates go through this same method, so their properties add node IDs and
                        // they can hold nested content like any top-level node.
                        SerializeNodeTo(writer, gate);
                    }

                    // Serialize gate links
                    writer.WriteStartElement("PortLinks");

                    // write wirestyle 
                    writer.WriteAttributeString("WireStyle", Project.WireStyle.ToString());
                    // The LogicView PortLinks repeat the project-wide wire style and colors,
                    // written the same way as in the top-level PortLinks element.
                    writer.WriteAttributeString("AudioWireColor", Project.AudioWireColor.ToArgb().ToString());
                    writer.WriteAttributeString("NetworkWireColor", Project.NetworkWireColor.ToArgb().ToString());
                    writer.WriteAttributeString("LogicWireColor", Project.LogicWireColor.ToArgb().ToString());

                    foreach (GateModuleNode gate in gateNodes)
                    {
                        // Gate links use the shared SerializedLinks list. A top or bottom link
                        // written here is therefore skipped when the project-wide PortLinks are
                        // written later.
                        SerializeNodePortLinks(writer, gate);
                    }
                    writer.WriteEndElement();

                    // Serialize the text notes of the wiring view if any
                    if (logicNode.WiringView != null)
                    {
                        // Wiring-view notes are written inside LogicView only when the view exists
                        // and its document is a GraphDoc. An empty document adds no Text element.
                        GraphDoc doc = logicNode.WiringView.Document as GraphDoc;
                        if (doc != null)
                        {
                            SerializeTextNotesTo(doc, writer);
                        }
                    }
                    writer.WriteEndElement();
                }
            }

            // </Node>
            writer.WriteEndElement();
            // Restore the original label and title
            if (dspStreamNewPortSet)
            {
                // Puts back the title and label changed for analog IO nodes. This runs after the
                // closing tag, so the changed values were in place for the whole Node element,
                // including its properties.
                node.LabelString = tempLabelVal;
                node.TitleString = tempTitleVal;
            }
        }

        
        // <Property name="" value=""/>
        public static void SerializePropertyTo(XmlWriter writer, CreatorProperty property)
        {
            // Skip the FIR lock unless in FIR mode.
            if (!IDEForm.Instance.IsFIRMode && property.Name.Equals("lockFIR"))
            {
                // lockFIR is left out entirely outside FIR mode, so no Property element appears
                // for it.
                return;
            }

            // A property whose name starts with nodeID adds its value to UsableNodeIds once, so
            // duplicates are not added. The cast needs the value to be a string or null.
            if (property.Name.StartsWith("nodeID") && UsableNodeIds.Contains((string)property.Value) == false)
            {
                UsableNodeIds.Add((string)property.Value);
            }

            writer.WriteStartElement("Property");
            writer.WriteAttributeString("name", property.Name);

            // The value text is built in steps, and later steps override earlier ones. The
            // fault-state, network, transmitter and label-list rules further down apply to both
            // the list path and the scalar path.
            string valueStr = String.Empty;

            // ArrayList values are joined with commas: a list holding a and b becomes a,b, and an
            // empty list becomes an empty string.
            if (property.GetValue() != null && property.PropertyType == typeof(ArrayList))
            {
                // ToArray(typeof(string)) needs every element of the list to be a string.
                var arr = ((ArrayList)(property.GetValue())).ToArray(typeof(string)) as string[];
                if (arr != null)
                {

                    valueStr = arr.Aggregate(valueStr, (current, str) => current + str + ",");
                }
                // Drops the one trailing comma left by the join.
                if (valueStr.EndsWith(","))
                {
                    valueStr = valueStr.Remove(valueStr.Length - 1, 1);
                }
            }
            else
            {
                // Scalar values start from the property's own string form.
                valueStr = property.GetValueString();

                // A value equal to the limit's minimum or maximum display string is replaced with
                // the numeric limit itself. Only the minimum goes through SanitizeOutputString
                // here.
                if (property.LimitProperty != null)
                {
                    if (valueStr.Equals(property.LimitProperty.MinStr))
                    {
                        valueStr = Utility.SanitizeOutputString(property.LimitProperty.Min.ToString());
                    }
                    if (valueStr.Equals(property.LimitProperty.MaxStr))
                    {
                        valueStr = property.LimitProperty.Max.ToString();
                    }
                }

                // Selector and bank labels
                if (property.OwnerObject is Duplo && property.Name.IndexOf("labels") >= 0)
                {
                    // Duplo properties whose name contains labels are rebuilt from 32 label slots.
                    // Names that start with labels take selector labels, and other names take bank
                    // labels.
                    valueStr = "";
                    Duplo duplo = (Duplo)property.OwnerObject;
                    for (int i = 1; i <= 32; i++)
                    {
                        string label;
                        if (!property.Name.StartsWith("labels"))
                        {
                            // For a bank property, the name without Bank must start with the bank
                            // digit and end with the sub-bank digit. A name such as Bank2labels3
                            // gives bank 2 and sub-bank 3. Only single digits are read.
                            string bankName = property.Name.Replace("Bank", "");
                            int bank = int.Parse(bankName.Substring(0, 1));
                            int subBank = int.Parse(bankName.Substring(bankName.Length - 1, 1));
                            label = duplo.DuploLabels.GetBankLabel(bank, subBank, i);
                        }
                        else
                        {
                            label = duplo.GetSelectorLabel(i);
                        }
                        // Commas inside a label become $comma$, so the comma-separated list keeps
                        // exactly one entry per slot.
                        label = label.Replace(",", "$comma$");
                        valueStr = valueStr + label + ",";
                    }
                    // Drops the final comma. With 32 slots the list always ends in one.
                    if (valueStr.Length > 0)
                    {
                        valueStr = valueStr.Remove(valueStr.Length - 1, 1);
                    }
                }

                // Selector labels
                if (property.OwnerObject is Technic && property.Name.Equals("labels"))
                {
                    // Technic selector labels use the same escaping and joining, with
                    // CONTROL_MAX_ASSIGN entries.
                    valueStr = "";
                    Technic technic = (Technic)property.OwnerObject;
                    for (int i = 1; i <= Technic.CONTROL_MAX_ASSIGN; i++)
                    {
                        string label = technic.GetSelectorLabel(i);
                        label = label.Replace(",", "$comma$");
                        valueStr = valueStr + label + ",";
                    }
                    if (valueStr.Length > 0)
                    {
                        valueStr = valueStr.Remove(valueStr.Length - 1, 1);
                    }
                }

                if (property.OwnerObject is BackupStrategy)
                {
                    // A BackupStrategy property on a PowerShareX Gonzo that the strategy marks for
                    // conversion is converted to dBu. In every other BackupStrategy case the value
                    // is reset to the plain value string, which discards the limit substitution
                    // above.
                    BackupStrategy backupStrategy = (BackupStrategy)property.OwnerObject;
                    Gonzo ownerGonzo = backupStrategy.OwnerDSP as Gonzo;
                    if (ownerGonzo != null && ownerGonzo.IsPowerShareX && backupStrategy.IsNeedConvertProperty(property.Name))
                    {
                        valueStr = backupStrategy.ConvertToDBu(property.GetValueString());
                    }
                    else
                    {
                        valueStr = property.GetValueString();
                    }
                }

                // An ESP's cloudID is saved as its OriginalCloudId when that is set and otherwise
                // as the current value. Either way it replaces any limit substitution.
                if (property.Name.Equals("cloudID") && property.OwnerObject is ESP)
                {
                    ESP esp = (ESP)property.OwnerObject;
                    if (!string.IsNullOrEmpty(esp.OriginalCloudId))
                    {
                        valueStr = esp.OriginalCloudId;
                    }
                    else
                    {
                        valueStr = property.GetValueString();
                    }
                }
            }

            // Any property whose name contains FaultState or faultState is saved as NoAlarm, whatever
            // the steps above produced (the reader takes no empty value for the fault state type).
            if (property.Name.Contains("FaultState") || property.Name.Contains("faultState"))
            {
                // Reset FaultState properties (prevent the "save project as" unable to start with false alarm of fault)
                valueStr = NetworkNode.FaultStateType.NoAlarm.ToString();
            }

            // No onTheNetwork
            if (property.OwnerObject is SmartNode && property.Name.Equals("onTheNetwork"))
            {
                // SmartNode onTheNetwork is always saved as false, whatever the live state.
                valueStr = "false";
            }

            // Reset the transmitter status and availability of Shure mics
            if (property.OwnerObject is DeviceEndpoint)
            {
                // txStatus properties of device endpoints are saved as UNKN for type numbers 16
                // and 17 and as UNKNOWN for other types. txAvailable is saved as false.
                if (property.Name.StartsWith("txStatus"))
                {
                    var shureMic = (property.OwnerObject as DeviceEndpoint);

                    if (shureMic.TypeNumber == 16 || shureMic.TypeNumber == 17) 
                        valueStr = "UNKN";
                    else
                    valueStr= "UNKNOWN";
                }
                else if (property.Name.StartsWith("txAvailable"))
                {
                    valueStr = "false";
                }

            }
                       
            // labelNameList on a node whose owner DSP is an ESP with a label propagation manager
            // is written in the form that manager produces. Otherwise the value from the steps
            // above stands.
            if (property.Name.Equals("labelNameList"))
            {
                var absNode = property.OwnerObject as AbstractNode;
                if (absNode != null && absNode.OwnerDSP is ESP && ((ESP)absNode.OwnerDSP).LabelPropagationManager != null)
                {
                    valueStr = ((ESP)absNode.OwnerDSP).LabelPropagationManager.SerializeDefaultLabel(property);
                }
            }

            // Every value goes through SanitizeOutputString once more here, including values that
            // were already passed through it above.
            writer.WriteAttributeString("value", Utility.SanitizeOutputString(valueStr));

            // The max, step and min limit attributes follow the value, each only when it is not
            // null.
            if (property.LimitProperty != null)
            {
                // For converted PowerShareX backup properties, max and min are also converted to
                // dBu, while step is written unconverted.
                if (property.OwnerObject is BackupStrategy && (property.OwnerObject as BackupStrategy).IsNeedConvertProperty(property.Name) && (Gonzo) ((BackupStrategy) property.OwnerObject).OwnerDSP != null && ((Gonzo) ((BackupStrategy) property.OwnerObject).OwnerDSP).IsPowerShareX) 
                {
                    if (property.LimitProperty.Max != null)
                        writer.WriteAttributeString("max", property.OwnerObject is BackupStrategy ? (property.OwnerObject as BackupStrategy).ConvertToDBu(property.LimitProperty.Max.ToString()) : property.LimitProperty.Max.ToString());
                    if (property.LimitProperty.Step != null)
                        writer.WriteAttributeString("step", property.LimitProperty.Step.ToString());
                    if (property.LimitProperty.Min != null)
                        writer.WriteAttributeString("min", Utility.SanitizeOutputString(property.OwnerObject is BackupStrategy ? (property.OwnerObject as BackupStrategy).ConvertToDBu(property.LimitProperty.Min.ToString()) : property.LimitProperty.Min.ToString()));
                }
                else
                {
                    // All other limited properties write their limits as they are, and only min is
                    // passed through SanitizeOutputString.
                    if (property.LimitProperty.Max != null)
                        writer.WriteAttributeString("max", property.LimitProperty.Max.ToString());
                    if (property.LimitProperty.Step != null)
                        writer.WriteAttributeString("step", property.LimitProperty.Step.ToString());
                    if (property.LimitProperty.Min != null)
                        writer.WriteAttributeString("min", Utility.SanitizeOutputString(property.LimitProperty.Min.ToString()));
                }
            }

            writer.WriteEndElement(); // Property
        }

        // <PanelLists>
        //      (see also SerializePanelListTo(...))
        // </PanelLists>
        private static void SerializePanelListsTo(XmlTextWriter writer)
        {
            // If no PanelLists, bail.
            if (Project.ProjectPanelLists.Count <= 0)
                return;
            // Define the element.
            writer.WriteStartElement("ParameterSetLists");
            // Each list writes itself, and the element that wraps them is named ParameterSetLists.
            foreach (PanelList list in Project.ProjectPanelLists)
            {
                list.SerializeTo(writer);
            }
            // End the element.
            writer.WriteEndElement();
        }

        // <ParameterSets>
        //      (see also SerializeParameterSetTo(...))
        // </ParameterSets>
        private static void SerializeParameterSetsTo(XmlTextWriter writer)
        {
            // If no ParameterSets, bail.
            if (Project.ProjectParamSets.Count <= 0)
                return;
            // Define the element.
            writer.WriteStartElement("ParameterSets");
            // Each parameter set writes its own element. Their assignments are written later,
            // under Assignment.
            foreach (ParameterSet set in Project.ProjectParamSets)
            {
                set.SerializeTo(writer);
            }
            // End the element.
            writer.WriteEndElement();
        }

        // <Groups>
        //      (see also SerializeGroupTo(...))
        // </Groups>
        private static void SerializeGroupsTo(XmlTextWriter writer)
        {
            // If no Groups, bail.
            if (Project.ProjectGroups.Count <= 0)
                return;
            // Define the element.
            writer.WriteStartElement("Groups");
            // Each group writes its own element, before RC groups and timers.
            foreach (Group group in Project.ProjectGroups)
            {
                group.SerializeTo(writer);
            }
            // End the element.
            writer.WriteEndElement();
        }

        // <RCGroups>
        //      (see also SerializeRCGroupTo(...))
        // </RCGroups>
        private static void SerializeRCGroupsTo(XmlTextWriter writer)
        {
            // If no RCGroups, bail.
            if (Project.RCProjectGroups.Count <= 0)
                return;
            // Define the element.
            writer.WriteStartElement("RCGroups");
            // Each RC group writes its own element.
            foreach (RCGroup rcGroup in Project.RCProjectGroups)
            {
                rcGroup.SerializeTo(writer);
            }
            // End the element.
            writer.WriteEndElement();
        }

        // <Timers>
        //      (see also SerializeTimerTo(...))
        // </Timers>
        private static void SerializeTimersTo(XmlTextWriter writer)
        {
            // If no Timers, bail.
            if (Project.ProjectTimers.Count <= 0)
                return;
            // Define the element.
            writer.WriteStartElement("Timers");
            // Each timer writes its own element. Its repeat settings go under Assignment.
            foreach (Timer timer in Project.ProjectTimers)
            {
                timer.SerializeTo(writer);
            }
            // End the element.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a PortLink for each link on a node's right, top and bottom ports, skipping links
        /// that lack either end node. Left ports are not walked, so a link into a left port is
        /// written once, from the node that owns its right-port end.
        /// </summary>
        private static void SerializeNodePortLinks(XmlWriter writer,
            AbstractNode node)
        {
            foreach (NodePort outPort in node.GetRightPorts())
            {
                foreach (GraphLink gl in outPort.Links)
                {
                    if (gl.ToAbstractNode != null && gl.FromAbstractNode != null)
                    {
                        writer.WriteStartElement("PortLink");

                        writer.WriteAttributeString("orthogonal", gl.RealLink.Orthogonal.ToString());
                        writer.WriteAttributeString("style", gl.RealLink.Style.ToString());
                        // For orthogonal links the points between the first two and the last two
                        // are saved as X,Y text. With 8 points, GetPoint(2) to GetPoint(5) become
                        // point1 to point4. With 4 or fewer points, none are written.
                        if (gl.RealLink.Orthogonal == true)
                        {
                            for (int i = 0; i < gl.RealLink.PointsCount - 4; i++)
                            {
                                string x = gl.RealLink.GetPoint(i + 2).X + "," + gl.RealLink.GetPoint(i + 2).Y;
                                writer.WriteAttributeString("point" + (i + 1), x);
                            }
                        }
                        // Pen and label colors are signed ARGB integers. The three label texts are
                        // written as they are.
                        writer.WriteAttributeString("pencolor", gl.RealLink.PenColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelstart", gl.LabelStart);
                        writer.WriteAttributeString("labelmiddle", gl.LabelMiddle);
                        writer.WriteAttributeString("labelend", gl.LabelEnd);
                        writer.WriteAttributeString("labelcolor", gl.LabelColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelbgcolor", gl.LabelBgColor.ToArgb().ToString());

                        // To and From each give the end node's ID, port alignment and port index.
                        // The casts need both ports to be NodePort.
                        writer.WriteStartElement("To");
                        writer.WriteAttributeString("nodeID", gl.ToAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.ToPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.ToPort).Index.ToString());
                        writer.WriteEndElement(); // To

                        writer.WriteStartElement("From");
                        writer.WriteAttributeString("nodeID", gl.FromAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.FromPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.FromPort).Index.ToString());
                        writer.WriteEndElement(); // From

                        writer.WriteEndElement(); // PortLink

                    }
                }
            }

            // Top and bottom ports can meet the same link from both ends, so these loops check and
            // record SerializedLinks. The right-port loop above neither checks nor records.
            foreach (NodePort inPort in node.GetTopPorts())
            {
                foreach (GraphLink gl in inPort.Links)
                {
                    if (gl.ToAbstractNode != null && gl.FromAbstractNode != null)
                    {
                        // Skip links that are already serialized
                        if (SerializedLinks.Contains(gl))
                        {
                            continue;
                        }
                        SerializedLinks.Add(gl);

                        writer.WriteStartElement("PortLink");

                        writer.WriteAttributeString("orthogonal", gl.RealLink.Orthogonal.ToString());
                        writer.WriteAttributeString("style", gl.RealLink.Style.ToString());
                        if (gl.RealLink.Orthogonal == true)
                        {
                            for (int i = 0; i < gl.RealLink.PointsCount - 4; i++)
                            {
                                string x = gl.RealLink.GetPoint(i + 2).X + "," + gl.RealLink.GetPoint(i + 2).Y;
                                writer.WriteAttributeString("point" + (i + 1), x);
                            }
                        }
                        writer.WriteAttributeString("pencolor", gl.RealLink.PenColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelstart", gl.LabelStart);
                        writer.WriteAttributeString("labelmiddle", gl.LabelMiddle);
                        writer.WriteAttributeString("labelend", gl.LabelEnd);
                        writer.WriteAttributeString("labelcolor", gl.LabelColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelbgcolor", gl.LabelBgColor.ToArgb().ToString());

                        writer.WriteStartElement("To");
                        writer.WriteAttributeString("nodeID", gl.ToAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.ToPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.ToPort).Index.ToString());
                        writer.WriteEndElement(); // To

                        writer.WriteStartElement("From");
                        writer.WriteAttributeString("nodeID", gl.FromAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.FromPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.FromPort).Index.ToString());
                        writer.WriteEndElement(); // From

                        writer.WriteEndElement(); // PortLink

                    }
                }
            }

            // Bottom ports follow the same steps as top ports and share the same skip list, so a
            // link between a bottom port and a top port is written once.
            foreach (NodePort inPort in node.GetBottomPorts())
            {
                foreach (GraphLink gl in inPort.Links)
                {
                    if (gl.ToAbstractNode != null && gl.FromAbstractNode != null)
                    {
                        // Skip links that are already serialized
                        if (SerializedLinks.Contains(gl))
                        {
                            continue;
                        }
                        SerializedLinks.Add(gl);

                        writer.WriteStartElement("PortLink");

                        writer.WriteAttributeString("orthogonal", gl.RealLink.Orthogonal.ToString());
                        writer.WriteAttributeString("style", gl.RealLink.Style.ToString());
                        if (gl.RealLink.Orthogonal == true)
                        {
                            for (int i = 0; i < gl.RealLink.PointsCount - 4; i++)
                            {
                                string x = gl.RealLink.GetPoint(i + 2).X + "," + gl.RealLink.GetPoint(i + 2).Y;
                                writer.WriteAttributeString("point" + (i + 1), x);
                            }
                        }
                        writer.WriteAttributeString("pencolor", gl.RealLink.PenColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelstart", gl.LabelStart);
                        writer.WriteAttributeString("labelmiddle", gl.LabelMiddle);
                        writer.WriteAttributeString("labelend", gl.LabelEnd);
                        writer.WriteAttributeString("labelcolor", gl.LabelColor.ToArgb().ToString());
                        writer.WriteAttributeString("labelbgcolor", gl.LabelBgColor.ToArgb().ToString());

                        writer.WriteStartElement("To");
                        writer.WriteAttributeString("nodeID", gl.ToAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.ToPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.ToPort).Index.ToString());
                        writer.WriteEndElement(); // To

                        writer.WriteStartElement("From");
                        writer.WriteAttributeString("nodeID", gl.FromAbstractNode.NodeID);
                        writer.WriteAttributeString("align", ((NodePort)gl.FromPort).PortAlign.ToString());
                        writer.WriteAttributeString("index", ((NodePort)gl.FromPort).Index.ToString());
                        writer.WriteEndElement(); // From

                        writer.WriteEndElement(); // PortLink

                    }
                }
            }
        }

        // <PortLinks>
        //      (see also SerializeNodePortLinks(...))
        // </PortLinks>
        private static void SerializePortLinksTo(XmlTextWriter writer)
        {
            // Define the element.
            writer.WriteStartElement("PortLinks");

            // write wirestyle
            writer.WriteAttributeString("WireStyle", Project.WireStyle.ToString());
            // Wire colors are signed ARGB integers, as in the LogicView PortLinks.
            writer.WriteAttributeString("AudioWireColor", Project.AudioWireColor.ToArgb().ToString());
            writer.WriteAttributeString("NetworkWireColor", Project.NetworkWireColor.ToArgb().ToString());
            writer.WriteAttributeString("LogicWireColor", Project.LogicWireColor.ToArgb().ToString());

            // local serialization of front links
            writer.WriteStartElement("FrontLinks");
            // FrontLinks holds one View per tab page, in tab order. A tab whose Tag is not a
            // GraphView is written as False.
            for (int i = 0; i < Project.TabPages.Count; i++)
            {
                writer.WriteStartElement("View");
                writer.WriteAttributeString("index", i.ToString());
                GraphView tabPage = Project.TabPages[i].Tag as GraphView;
                writer.WriteAttributeString("value", (tabPage == null ? false : tabPage.IsLinkLayerFront).ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            // End of serialization of front links

            // Serialize the links of all nodes
            foreach (AbstractNode node in Project.GetAbstractNodes())
            {
                // Links of every project node follow FrontLinks. Top and bottom links already
                // written inside a LogicView are skipped here.
                SerializeNodePortLinks(writer, node);
            }
            // end the element.
            writer.WriteEndElement();
        }

        // <Assignment>
        //      <Node id="$nodeID">
        //          <Assign prop="$propName" type="[0-9]+" targetType="[0-2]+" targetID="$nodeID" targetProp="$propName" targetValue="[0.0-1.0]"/>
        //          <Assign prop="$propName" type="[0-9]+" targetType="[0-2]+" targetID="$panelObjectID" />
        //      </Node>
        //      <ParameterSet|Group|Timer|PSL id="$panelObjectID">
        //          <Assign type="[0-9]+" targetType="[0-2]+" targetID="$nodeID" targetProp="$propName" targetValue="[0.0-1.0]"/>
        //          <Assign type="[0-9]+" targetType="[0-2]+" targetID="$panelObjectID" />
        //      </ParameterSet>
        // </Assignment>
        private static void SerializeAssignmentTo(XmlTextWriter writer)
        {
            // Define the element
            writer.WriteStartElement("Assignment");
            // Serialize all of the assigned nodes
            foreach (AbstractNode node in Project.GetAbstractNodes())
            {
                // Node assignments come first, then parameter sets, groups, RC groups, timers and
                // panel lists.
                SerializeNodeAssignTo(writer, node);
            }
            // Serialize all of the parameter sets
            foreach (ParameterSet set in Project.ProjectParamSets)
            {
                SerializePanelObjectAssignTo(writer, set);
            }
            // Serialize all of the groups
            foreach (Group group in Project.ProjectGroups)
            {
                SerializePanelObjectAssignTo(writer, group);
            }
            foreach (RCGroup rcGroup in Project.RCProjectGroups)
            {
                SerializePanelObjectAssignTo(writer, rcGroup);
            }
            // Serialize all of the timers
            foreach (Timer timer in Project.ProjectTimers)
            {
                SerializePanelObjectAssignTo(writer, timer);
            }
            // Serialize all of the PresetSetLists
            foreach (PanelList list in Project.ProjectPanelLists)
            {
                SerializePanelObjectAssignTo(writer, list);
            }
            // End the element.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Node element per remote target object of each property, holding one Assign
        /// per remote link. A property with two target objects gives two Node elements with the
        /// same id. Nothing is written for a null node, null properties, or properties without
        /// remote targets.
        /// </summary>
        private static void SerializeNodeAssignTo(XmlWriter writer, AbstractNode node)
        {
            if (node == null || node.Properties == null)
            {
                return;
            }
            // Serialize all properties of all nodes
            foreach (NodeProperty property in node.Properties)
            {
                // The flag is reset for each property and again after each target, so the Node
                // element is opened lazily and closed after each target object.
                bool hasRemoteTarget = false;
                // Serialize all remote object
                foreach (ICreatorObject targetObj in property.GetRemoteOwnerObjects())
                {
                    // Handle property 
                    if (targetObj is AbstractNode)
                    {
                        if (hasRemoteTarget == false)
                        {
                            writer.WriteStartElement("Node");
                            writer.WriteAttributeString("id", property.OwnerNode.NodeID);
                            hasRemoteTarget = true;
                        }
                        foreach (RemoteProperty rp in property.GetRemoteProperties(targetObj))
                        {
                            // Targets on nodes whose ID is not in UsableNodeIds are skipped. If
                            // every one is skipped, the Node element is still written, empty.
                            string tgtNodeId = rp.SrcProperty.OwnerNode.NodeID;
                            if (UsableNodeIds.Contains(tgtNodeId) == false)
                            {
                                continue;
                            }
                            // <Assign>
                            writer.WriteStartElement("Assign");
                            writer.WriteAttributeString("prop", property.Name);
                            writer.WriteAttributeString("linkType", rp.LinkType.ToString());
                            writer.WriteAttributeString("targetType", AssignTargetType.Property.ToString());
                            writer.WriteAttributeString("targetID", tgtNodeId);
                            writer.WriteAttributeString("targetProp", rp.SrcProperty.Name);
                            string valueString = rp.GetValueString();
                            // The minimum display string is replaced with the numeric minimum, as
                            // in SerializePropertyTo. The maximum is not replaced here.
                            if (rp.SrcProperty.LimitProperty != null && valueString.Equals(rp.LimitProperty.MinStr))
                            {
                                valueString = Utility.SanitizeOutputString(rp.LimitProperty.Min.ToString());
                            }
                            writer.WriteAttributeString("targetValue", Utility.SanitizeOutputString(valueString));
                            // The target's own limits follow as targetMax, targetStep and
                            // targetMin, each only when it is not null.
                            if (rp.LimitProperty != null)
                            {
                                if (rp.LimitProperty.Max != null)
                                    writer.WriteAttributeString("targetMax", rp.LimitProperty.Max.ToString());
                                if (rp.LimitProperty.Step != null)
                                    writer.WriteAttributeString("targetStep", rp.LimitProperty.Step.ToString());
                                if (rp.LimitProperty.Min != null)
                                    writer.WriteAttributeString("targetMin", Utility.SanitizeOutputString(rp.LimitProperty.Min.ToString()));
                            }
                            writer.WriteEndElement(); // Assign
                        }
                    }
                    // Handle final panel object
                    else if (targetObj is PanelObject)
                    {
                        if (hasRemoteTarget == false)
                        {
                            writer.WriteStartElement("Node");
                            writer.WriteAttributeString("id", property.OwnerNode.NodeID);
                            hasRemoteTarget = true;
                        }
                        // Panel-object targets carry no value: only the property name, link type,
                        // target kind and the panel object's index.
                        foreach (RemotePanelObject rpo in property.GetRemotePanelObjects(targetObj as PanelObject))
                        {
                            // <Assign>
                            writer.WriteStartElement("Assign");

                            writer.WriteAttributeString("prop", property.Name);
                            writer.WriteAttributeString("linkType", rpo.LinkType.ToString());
                            // targetType follows the target's class. A PanelObject of any other
                            // class gets no targetType attribute.
                            if (targetObj is ParameterSet)
                                writer.WriteAttributeString("targetType", AssignTargetType.ParameterSet.ToString());
                            else if (targetObj is Group)
                                writer.WriteAttributeString("targetType", AssignTargetType.Group.ToString());
                            else if (targetObj is RCGroup)
                                writer.WriteAttributeString("targetType", AssignTargetType.RCGroup.ToString());
                            else if (targetObj is PanelList)
                                writer.WriteAttributeString("targetType", AssignTargetType.PanelList.ToString());
                            writer.WriteAttributeString("targetID", rpo.SrcPanelObject.Index.ToString());
                            writer.WriteEndElement(); // Assign
                        }
                    }
                    // Closes the Node element opened for this target, so the next target object
                    // opens its own.
                    if (hasRemoteTarget)
                    {
                        writer.WriteEndElement(); // Node
                        hasRemoteTarget = false;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one element named after the panel object's runtime class, such as ParameterSet or
        /// Timer. It is opened at the first remote link and closed once after all targets. A panel
        /// object with no remote links writes nothing.
        /// </summary>
        private static void SerializePanelObjectAssignTo(XmlWriter writer, PanelObject panelObj)
        {
            bool hasRemoteTarget = false;
            foreach (ICreatorObject targetObj in panelObj.GetRemoteOwnerObjects())
            {
                // target == abstract node => handle properties
                if (targetObj is AbstractNode)
                {
                    // Non-null only for groups. It is used after each Assign's limits to add
                    // volume offset data.
                    Group group = panelObj as Group;
                    foreach (RemoteProperty rp in panelObj.GetRemoteProperties(targetObj))
                    {
                        if (hasRemoteTarget == false)
                        {
                            writer.WriteStartElement(panelObj.GetType().Name);
                            writer.WriteAttributeString("id", panelObj.Index.ToString());
                            hasRemoteTarget = true;
                        }
                        string tgtNodeId = rp.SrcProperty.OwnerNode.NodeID;

                        var srcOwnerNode = rp.SrcProperty.OwnerNode as IONode;
                        // Unlike node assignments, a target with an unrecorded ID is dropped only
                        // when its node is an IO node on a variable analog card.
                        if (srcOwnerNode != null && ExpansionCardFactory.Instance.IsVariableAnalog(srcOwnerNode.IoCardType)
                            && UsableNodeIds.Contains(tgtNodeId) == false)
                        {
                            continue;
                        }
                        // <Assign>
                        writer.WriteStartElement("Assign");
                        writer.WriteAttributeString("linkType", rp.LinkType.ToString());
                        writer.WriteAttributeString("targetType", AssignTargetType.Property.ToString());
                        writer.WriteAttributeString("targetID", tgtNodeId);
                        writer.WriteAttributeString("targetProp", rp.SrcProperty.Name);
                        string valueString = rp.GetValueString();
                        // A value containing -∞ is passed through SanitizeOutputString before the
                        // minimum and maximum checks, but only when the limit minimum is the
                        // double -60.5.
                        if (valueString.Contains("-∞") && rp.LimitProperty != null && rp.LimitProperty.Min is double && Double.Equals(-60.5, (double)rp.LimitProperty.Min))
                        {
                            valueString = Utility.SanitizeOutputString(valueString);
                        }
                        // Minimum and maximum display strings become numeric limits, as in
                        // SerializePropertyTo. Only the minimum is passed through
                        // SanitizeOutputString at this step.
                        if (rp.LimitProperty != null && valueString.Equals(rp.LimitProperty.MinStr))
                        {
                            valueString = Utility.SanitizeOutputString(rp.LimitProperty.Min.ToString());
                        }
                        if (rp.LimitProperty != null && valueString.Equals(rp.LimitProperty.MaxStr))
                        {
                            valueString = rp.LimitProperty.Max.ToString();
                        }
                        writer.WriteAttributeString("targetValue", Utility.SanitizeOutputString(valueString));
                        if (rp.LimitProperty != null)
                        {
                            if (rp.LimitProperty.Max != null)
                                writer.WriteAttributeString("targetMax", rp.LimitProperty.Max.ToString());
                            if (rp.LimitProperty.Step != null)
                                writer.WriteAttributeString("targetStep", rp.LimitProperty.Step.ToString());
                            if (rp.LimitProperty.Min != null)
                                writer.WriteAttributeString("targetMin", Utility.SanitizeOutputString(rp.LimitProperty.Min.ToString()));
                        }

                        // Groups also write offset data inside the Assign when the target
                        // property's limit is a VolumeLimitProperty.
                        if (group != null && rp.LimitProperty is VolumeLimitProperty)
                        {
                            group.SerializeOffsetData(writer, (AbstractNode)targetObj, rp);
                        }

                        writer.WriteEndElement(); // Assign


                    }
                }
                // target == panel object => handle link property
                else if (targetObj is PanelObject)
                {
                    // Links to other panel objects write only the link type, the target kind and
                    // the target index.
                    foreach (RemotePanelObject rp in panelObj.GetRemotePanelObjects(targetObj as PanelObject))
                    {
                        if (hasRemoteTarget == false)
                        {
                            writer.WriteStartElement(panelObj.GetType().Name);
                            writer.WriteAttributeString("id", panelObj.Index.ToString());
                            hasRemoteTarget = true;
                        }
                        // <Assign>
                        writer.WriteStartElement("Assign");
                        writer.WriteAttributeString("linkType", rp.LinkType.ToString());
                        if (targetObj is ParameterSet)
                            writer.WriteAttributeString("targetType", AssignTargetType.ParameterSet.ToString());
                        else if (targetObj is Group)
                            writer.WriteAttributeString("targetType", AssignTargetType.Group.ToString());
                        else if (targetObj is RCGroup)
                            writer.WriteAttributeString("targetType", AssignTargetType.RCGroup.ToString());
                        else if (targetObj is PanelList)
                            writer.WriteAttributeString("targetType", AssignTargetType.PanelList.ToString());
                        writer.WriteAttributeString("targetID", rp.SrcPanelObject.Index.ToString());
                        writer.WriteEndElement(); // Assign

                        // added to support general purpose lists
                        if (targetObj is PanelList)
                        {
                            // When the target is a panel list, a second Assign records the first
                            // remote property of that list. Its targetID is PSL plus the list
                            // index, so index 3 gives PSL3, and its value is cast to int, which
                            // needs a boxed int.
                            var rProps = panelObj.GetRemoteProperties(targetObj);
                            if (rProps.Length > 0)
                            {
                                var prop = rProps[0];
                                // Link
                                writer.WriteStartElement("Assign");

                                writer.WriteAttributeString("linkType", prop.LinkType.ToString());
                                writer.WriteAttributeString("targetType", AssignTargetType.Property.ToString());
                                writer.WriteAttributeString("targetID", ("PSL" + ((PanelList)targetObj).Index));
                                writer.WriteAttributeString("targetProp", prop.SrcPanelProperty.Name);
                                writer.WriteAttributeString("targetValue", ((int)prop.GetValue()).ToString());
                                writer.WriteEndElement(); // Assign
                            }
                        }
                    }
                }
            }
            // TimerRepeat is added only for timers with at least one link, once, just before the
            // element closes.
            if (hasRemoteTarget == true)
            {
                // <TimerRepeat dateTime="" repeatType="" dayOfWeekFlags="1,2,3,...,n"/>
                Timer timer = panelObj as Timer;
                if (timer != null)
                {
                    writer.WriteStartElement("TimerRepeat");
                    writer.WriteAttributeString("dateTime", timer.TimerRepeat.DateTime.ToString());
                    writer.WriteAttributeString("repeatType", timer.TimerRepeat.RepeatType.ToString());
                    // dayOfWeekFlags is built in pieces inside one attribute: each flag's string
                    // form, separated by commas, with no trailing comma.
                    writer.WriteStartAttribute("dayOfWeekFlags", "");
                    for (int i = 0; i < timer.TimerRepeat.DayOfWeekFlags.Length; i++)
                    {
                        if (i > 0)
                            writer.WriteString(",");
                        writer.WriteString(timer.TimerRepeat.DayOfWeekFlags[i].ToString());
                    }
                    writer.WriteEndAttribute();
                    writer.WriteEndElement(); // TimerRepeat
                }
                // Closes the element named after the panel object's class.
                writer.WriteEndElement(); // ParameterSet ParameterSetList
            }
        }

        // <SnapshotAssignment>
        //      <ParameterSet id="">
        //          <SnapshotPropertyAssign id="" prop="">
        //             <Assign linkType="" targetType="" targetID="" targetProp="" targetValue=""/>
        //             <Assign linkType="" targetType="" targetID=""/>
        //          </SnapshotPropertyAssign>
        //          <SnapshotPropertyAssign id="" prop="">
        //             <Assign linkType="" targetType="" targetID="" targetProp="" targetValue=""/>
        //             <Assign linkType="" targetType="" targetID=""/>
        //          </SnapshotPropertyAssign>
        //          <SnapshotGroupAssign groupID="" groupingType="" level="" mute="">
        //             <Assign targetID="" targetProp="" targetValue=""/>
        //             <Assign targetID="" targetProp="" targetValue=""/>
        //          </SnapshotGroupAssign>
        //          <SnapshotRCGroupAssign rcGroupID="" rcGroupingType="">
        //             <Assign targetID="" targetProp="" targetValue=""/>
        //             <Assign targetID="" targetProp="" targetValue=""/>
        //          </SnapshotRCGroupAssign>
        //      </ParameterSet>
        // </SnapshotAssignment>
        private static void SerializeSnapshotAssignmentTo(XmlTextWriter writer)
        {
            // Define the element
            writer.WriteStartElement("SnapshotAssignment");

            // Every parameter set gets an element, even one with no snapshot sources. It holds
            // property assignments, then group assignments, then RC group assignments.
            foreach (ParameterSet paramSet in Project.ProjectParamSets)
            {
                CreatorProperty[] srcProperties = paramSet.GetSnapshotSrcProperties();
                Group[] srcGroups = paramSet.GetSnapshotSrcGroupObjects();
                RCGroup[] srcRCGroups = paramSet.GetSnapshotSrcRCGroupObjects();

                writer.WriteStartElement(paramSet.GetType().Name);
                writer.WriteAttributeString("id", paramSet.Index.ToString());

                foreach (CreatorProperty sp in srcProperties)
                {
                    SerializeSnapshotPropertyAssignmentTo(writer, paramSet, sp);
                }

                foreach (Group sg in srcGroups)
                {
                    SerializeSnapshotGroupAssignmentTo(writer, paramSet, sg);
                }

                foreach (RCGroup rcGroup in srcRCGroups)
                {
                    SerializeSnapshotRCGroupAssignmentTo(writer, paramSet, rcGroup);
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Only parameter sets have snapshot targets. Any other panel object, or a null result,
        /// writes nothing for this property.
        /// </summary>
        private static void SerializeSnapshotPropertyAssignmentTo(
            XmlTextWriter writer, PanelObject srcPanelObj, CreatorProperty srcProperty)
        {
            object[] targets = null;
            if (srcPanelObj is ParameterSet)
            {
                targets = ((ParameterSet)srcPanelObj).GetSnapshotRemoteObjects(srcProperty);
            }

            if (targets == null)
                return;

            writer.WriteStartElement("SnapshotPropertyAssign");
            // id is the owner node of the source property, and the cast needs the source to be a
            // NodeProperty.
            writer.WriteAttributeString("id", ((NodeProperty)srcProperty).OwnerNode.NodeID);
            writer.WriteAttributeString("prop", srcProperty.Name);

            foreach (object t in targets)
            {
                // Targets can be snapshot properties, written with their captured value, or panel
                // objects, written with their type and index. Other objects are ignored.
                if (t is SnapshotRemoteProperty)
                {
                    SnapshotRemoteProperty sp = t as SnapshotRemoteProperty;

                    writer.WriteStartElement("Assign");

                    writer.WriteAttributeString("linkType", sp.LinkType.ToString());
                    writer.WriteAttributeString("targetType", AssignTargetType.Property.ToString());
                    writer.WriteAttributeString("targetID", sp.SrcProperty.OwnerNode.NodeID);
                    writer.WriteAttributeString("targetProp", sp.SrcProperty.Name);
                    writer.WriteAttributeString("targetValue", Utility.SanitizeOutputString(sp.GetValueString()));

                    writer.WriteEndElement();
                }
                else if (t is RemotePanelObject)
                {
                    RemotePanelObject po = t as RemotePanelObject;
                    writer.WriteStartElement("Assign");

                    writer.WriteAttributeString("linkType", po.LinkType.ToString());
                    if (po.SrcPanelObject is ParameterSet)
                        writer.WriteAttributeString("targetType", AssignTargetType.ParameterSet.ToString());
                    else if (po.SrcPanelObject is Group)
                        writer.WriteAttributeString("targetType", AssignTargetType.Group.ToString());
                    else if (po.SrcPanelObject is RCGroup)
                        writer.WriteAttributeString("targetType", AssignTargetType.RCGroup.ToString());
                    else if (po.SrcPanelObject is PanelList)
                        writer.WriteAttributeString("targetType", AssignTargetType.PanelList.ToString());
                    writer.WriteAttributeString("targetID", po.SrcPanelObject.Index.ToString());

                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes a group's captured grouping type, level and mute, then each captured member
        /// property with its value. Nothing is written when the parameter set holds no snapshot for
        /// this group.
        /// </summary>
        private static void SerializeSnapshotGroupAssignmentTo(
            XmlTextWriter writer, PanelObject srcPanelObj, Group srcGroup)
        {
            GroupSnapshotObject groupSnapshotObject = null;
            if (srcPanelObj is ParameterSet)
            {
                groupSnapshotObject = ((ParameterSet)srcPanelObj).GetGroupSnapshotObject(srcGroup);
            }

            if (groupSnapshotObject == null)
                return;

            writer.WriteStartElement("SnapshotGroupAssign");
            writer.WriteAttributeString("groupID", groupSnapshotObject.OwnerGroup.Index.ToString());
            writer.WriteAttributeString("groupingType", groupSnapshotObject.GroupingType.GetValueString());
            writer.WriteAttributeString("level", Utility.SanitizeOutputString(groupSnapshotObject.Level.GetValueString()));
            writer.WriteAttributeString("mute", groupSnapshotObject.Mute.GetValueString());

            foreach (SnapshotRemoteProperty sp in groupSnapshotObject.GetSnapshotRemoteProperties())
            {
                writer.WriteStartElement("Assign");

                writer.WriteAttributeString("linkType", sp.LinkType.ToString());
                writer.WriteAttributeString("targetID", sp.SrcProperty.OwnerNode.NodeID);
                writer.WriteAttributeString("targetProp", sp.SrcProperty.Name);
                writer.WriteAttributeString("targetValue", Utility.SanitizeOutputString(sp.GetValueString()));

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Same as the group case but with no level or mute. Nothing is written when the parameter
        /// set holds no snapshot for this RC group.
        /// </summary>
        private static void SerializeSnapshotRCGroupAssignmentTo(
            XmlTextWriter writer, PanelObject srcPanelObj, RCGroup srcRCGroup)
        {
            RCGroupSnapshotObject rcGroupSnapshotObject = null;
            if (srcPanelObj is ParameterSet)
            {
                rcGroupSnapshotObject = ((ParameterSet)srcPanelObj).GetRCGroupSnapshotObject(srcRCGroup);
            }

            if (rcGroupSnapshotObject == null)
                return;

            writer.WriteStartElement("SnapshotRCGroupAssign");
            writer.WriteAttributeString("rcGroupID", rcGroupSnapshotObject.OwnerGroup.Index.ToString());
            writer.WriteAttributeString("rcGroupingType", rcGroupSnapshotObject.GroupingType.GetValueString());

            foreach (SnapshotRemoteProperty sp in rcGroupSnapshotObject.GetSnapshotRemoteProperties())
            {
                writer.WriteStartElement("Assign");

                writer.WriteAttributeString("linkType", sp.LinkType.ToString());
                writer.WriteAttributeString("targetID", sp.SrcProperty.OwnerNode.NodeID);
                writer.WriteAttributeString("targetProp", sp.SrcProperty.Name);
                writer.WriteAttributeString("targetValue", Utility.SanitizeOutputString(sp.GetValueString()));

                writer.WriteEndElement(); // Assign
            }

            writer.WriteEndElement(); // SnapshotRCGroupAssign
        }

        /// <summary>
        /// Lists every left and right port flagged IsProhibitPropagation on each tab's GraphView:
        /// left ports first, then right ports, tab by tab. Top and bottom ports are not checked,
        /// and tabs without a GraphView add nothing.
        /// </summary>
        private static void SerializeProhibitLabelPropagation(XmlTextWriter writer)
        {
            writer.WriteStartElement("ProhibitLabelPropagationPorts");

            for (int i = 0; i < Project.TabPages.Count; i++)
            {
                GraphView tabPage = Project.TabPages[i].Tag as GraphView;
                if (tabPage != null)
                {
                    List<AbstractNode> nodes = tabPage.GetAbstractNodes<AbstractNode>(-1);
                    List<NodePort> prohibitConnectionNodePorts = nodes.SelectMany(node => node.GetLeftPorts()).Where(leftPort => leftPort.IsProhibitPropagation).ToList();
                    prohibitConnectionNodePorts.AddRange(nodes.SelectMany(node => node.GetRightPorts()).Where(rightPort => rightPort.IsProhibitPropagation));

                    foreach (NodePort prohibitedPort in prohibitConnectionNodePorts)
                    {
                        writer.WriteStartElement("ProhibitPort");
                        // A port is identified by its node ID, alignment and index, the same
                        // triple used in PortLink ends.
                        writer.WriteAttributeString("nodeID", prohibitedPort.ParentNode.NodeID.ToString());
                        writer.WriteAttributeString("portAlign", prohibitedPort.PortAlign.ToString());
                        writer.WriteAttributeString("index", prohibitedPort.Index.ToString());
                        writer.WriteEndElement();
                    }
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes FIR containing Arrays and then Optimizations. Outside FIR mode it returns without
        /// writing anything.
        /// </summary>
        private static void SerializeFIR(XmlTextWriter writer)
        {
            if (!Project.IsFIRMode)
            {
                return;
            }

            writer.WriteStartElement("FIR");

            SerializeFIRArrayCluster(writer);

            SerializeFIROptmzDataSet(writer);

            writer.WriteEndElement();
        }

        private static void SerializeFIRArrayCluster(XmlTextWriter writer)
        {
            if (!Project.IsFIRMode)
            {
                return;
            }

            writer.WriteStartElement("Arrays");

            // Each entry becomes an Array element with its key as Name and its value, turned into
            // JSON text by Json.NET, as Data. The writer escapes that JSON as an attribute value.
            foreach (var array in Project.FIRArrayCluster)
            {
                writer.WriteStartElement("Array");
                writer.WriteAttributeString("Name", array.Key);
                writer.WriteAttributeString("Data", JsonConvert.SerializeObject(array.Value));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        private static void SerializeFIROptmzDataSet(XmlTextWriter writer)
        {
            if (!Project.IsFIRMode)
            {
                return;
            }

            writer.WriteStartElement("Optimizations");

            // Optimization data sets are stored the same way: the key as Name and JSON text as
            // Data.
            foreach (var optmzDataSet in Project.FIROptmzDataSet)
            {
                writer.WriteStartElement("Optimization");
                writer.WriteAttributeString("Name", optmzDataSet.Key);
                writer.WriteAttributeString("Data", JsonConvert.SerializeObject(optmzDataSet.Value));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion
    }
}
