/*
 * Builds the text sections of a node's netlist, mostly as key=value; lines. The sections cover I/O
 * and GPIO slots, output configuration, Dante endpoints, modules, graph links, parameter sets,
 * groups, timers, CC16 and CC64 data, trigger/action link tables, and the node header with
 * daylight-saving rules. Most section methods write into a StringWriter, log any exception and
 * return an empty string, so a failed section looks the same as an empty one. The parameter-set
 * and group passes rebuild PSetList and GroupList. SerializeProgrammingForTimers clears and
 * refills the list that SerializeNetListForParameterSets checks, so the timer pass has to run
 * first for that list to be current.
 */
#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;

using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Nodes.Logic;
using static Norvivex.Creator.Net.GatewayManager;
using Norvivex.Creator.Net.Dante;

using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.Timers;
using Norvivex.Creator.PanelObjects.ParameterSets;

using Norvivex.Creator.ExpansionCards;

using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace Norvivex.Creator.Nodes
{
    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
    {
        #region Methods

        #region Serialize NetList

        #region IO Slots

        /// <summary>
        /// Writes one Slot line per I/O slot from 1 to IO_SLOT_COUNT. Each slot's card type is read
        /// from the node property named PROP_IOSLOT plus the slot number, and the card name comes
        /// from ExpansionCardFactory.
        /// </summary>
        protected virtual string SerializeNetListForIOCard()
        {
            // Declared outside the try so the finally block can close it even when writing throws
            // part way.
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                for (int i = 1; i <= IO_SLOT_COUNT; ++i)
                {
                    var ioCardType = (IOCardType)this[PROP_IOSLOT + i];

                    //If Patch
                    string strData;
                    int numToSkip;
                    // When GetPatch supplies ready-made text for this card and slot, that text is
                    // written instead and numToSkip slots are consumed. The -1 plus the loop's ++i
                    // moves i ahead by exactly numToSkip: for example, i = 3 with numToSkip = 2
                    // resumes at slot 5.
                    if (GetPatch(ioCardType, i, out strData, out numToSkip))
                    {
                        stringWriter.Write(strData);
                        i += numToSkip - 1;
                        continue;
                    }

                    // Runs once for most cards and twice for an IN4OUT4 pair. The second pass
                    // writes the following slot's key with NOCARD as its type, so that slot's own
                    // property is never read. It then breaks, because NOCARD is not an IN4OUT4
                    // type.
                    while (true)
                    {
                        // Serialize only the I/O Card itself - no Parameter Set processing or blocking
                        string key = SlotKey + i;

                        string value = ExpansionCardFactory.SerializeIOCardTypeForCard(ioCardType);
                        value = AdjustCardNameForNetlist(value);

                        // A separator goes before every entry except the first, so this section
                        // ends without a trailing newline, unlike the sections built with
                        // WriteLine.
                        if (stringWriter.GetStringBuilder().Length > 0)
                        {
                            stringWriter.Write(stringWriter.NewLine);
                        }
                        stringWriter.Write(key + "=" + value + ";");

                        // For IN4OUT4 cards, we also serialize the next (because it contains the other direction)
                        if (!(ioCardType == IOCardType.IN4OUT4 || ioCardType == IOCardType.IN4OUT4_NEW))
                        {
                            // Not an IN4OUT4, so we're done with this I/O slot
                            break;
                        }
                        // Done with the first card in the IN4OUT4 pair, so repeat for the next and then clear the card type
                        i++;
                        ioCardType = IOCardType.NOCARD;
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                // Any exception is logged and the whole section becomes an empty string,
                // discarding the slots already written.
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion


        #region GPIO Slots

        /// <summary>
        /// Writes one GpSlot line for every GPIO slot from 1 to GPIO_SLOT_COUNT, whatever its card
        /// type, using the factory's name for the type. No patching or pairing applies here, unlike
        /// the I/O card section.
        /// </summary>
        private string SerializeNetListForGPIOCard()
        {
            StringWriter stringWriter = null;

            try
            {
                // Entries are joined with NewLine placed before each entry after the first, giving
                // no trailing newline.
                stringWriter = new StringWriter(new StringBuilder());
                for (int i = 1; i <= GPIO_SLOT_COUNT; ++i)
                {
                    var gpioCardType = (GPIOCardType)this[PROP_GPSLOT + i];
                    string key = GpSlotKey + i;
                    string value = ExpansionCardFactory.SerializeGPIOCardType(gpioCardType);
                    if (stringWriter.GetStringBuilder().Length > 0)
                    {
                        stringWriter.Write(stringWriter.NewLine);
                    }
                    stringWriter.Write(key + "=" + value + ";");
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion



        #region Outputs Configuration

        /// <summary>
        /// Maps each I/O slot's OutputConfigType to a fixed uppercase token. It writes the token
        /// under the same Slot key as the I/O card section, so both sections index slots alike.
        /// </summary>
        private string SerializeNetListForOutputConfiguration()
        {
            var converter = new OutputConfigTypeConverter(typeof(OutputConfigType));
            StringWriter stringWriter = null;
            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                for (int i = 1; i <= IO_SLOT_COUNT; ++i)
                {
                    // The stored value is cast after GetValue; if it is not an OutputConfigType
                    // the cast throws and the whole section comes back empty.
                    var outputConfigType = (OutputConfigType)GetProperty(PROP_OUTPUT_CONFIG + i).GetValue();

                    string key = SlotKey + i;
                    // A value with no matching case below keeps this INDEPENDENT default rather
                    // than failing.
                    string value = "INDEPENDENT";
                    switch (outputConfigType)
                    {
                        case OutputConfigType.Independent:
                            value = "INDEPENDENT";
                            break;

                        case OutputConfigType.Bridged:
                            value = "BRIDGED";
                            break;

                        case OutputConfigType.Parallel:
                            value = "PARALLEL";
                            break;

                        case OutputConfigType.Bridged_Parallel:
                            value = "BRIDGED_PARALLEL";
                            break;

                        case OutputConfigType.Independent_70V:
                            value = "INDEPENDENT_70V";
                            break;

                        case OutputConfigType.Independent_100V:
                            value = "INDEPENDENT_100V";
                            break;

                        case OutputConfigType.Bridged_70V:
                            value = "BRIDGED_70V";
                            break;

                        case OutputConfigType.Bridged_100V:
                            value = "BRIDGED_100V";
                            break;

                        case OutputConfigType.Bridged_Parallel_70V:
                            value = "BRIDGED_PARALLEL_70V";
                            break;

                        case OutputConfigType.Bridged_Parallel_100V:
                            value = "BRIDGED_PARALLEL_100V";
                            break;
                    }

                    if (stringWriter.GetStringBuilder().Length > 0)
                    {
                        stringWriter.Write(stringWriter.NewLine);
                    }
                    stringWriter.Write(key + "=" + value + ";");
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion

        #region Gateway Endpoints

        /// <summary>
        /// Lists each Dante smart node that the network manager holds and that SupportedByNetlist
        /// accepts, one line each in the form id={"title",ip};. The result does not depend on this
        /// node. Unlike its neighbours this method has no catch, so exceptions reach the caller.
        /// </summary>
        private static string SerializeNetListForEndpoints()
        {
            var stringWriter = new StringWriter();

            // Iterate through DeviceRecords
            foreach (SmartNode devRec in DanteNetworkManager.Instance.AllSmartNodes)
            {
                // Null entries in the manager's collection are skipped rather than dereferenced.
                if ((devRec != null) && devRec.SupportedByNetlist())
                {
                    string gepId     = devRec.GetNetListID();
                    string gepName   = devRec.TitleString;
                    string ipAddress = devRec.DanteIpAddress;

                    // The title is placed between double quotes exactly as TitleString returns it,
                    // with no escaping here.
                    string gepStr = gepId + "={\"" + gepName + "\"" + "," + ipAddress + "};";
                    // WriteLine ends every endpoint line with a newline, including the last.
                    stringWriter.WriteLine(gepStr);
                }
            }
            // Now return that string.
            var retStr = stringWriter.ToString();
            stringWriter.Close();
            return retStr;
        }

        #endregion

        #region Modules

        /// <summary>
        /// Appends the text with a terminating semicolon and newline. An empty string writes
        /// nothing, so a module that produces no text leaves no bare ';' line; a null string throws
        /// on Length.
        /// </summary>
        private void WriteToNetList(StringWriter writer, string str)
        {
            if (str.Length > 0)
            {
                writer.WriteLine(string.Format("{0};", str));
            }
        }

        /// <summary>
        /// Gathers the module section in a fixed order: the I/O slot text, then each SP module
        /// node's own netlist text, then the module text of each non-empty panel list. Panel lists
        /// are written through the given compiler. Clearing IsSerializingNetlistForParamSet undoes
        /// the true value that SerializeNetListForParameterSets leaves behind.
        /// </summary>
        private string SerializeNetListForModules(PanelList.INetListModuleOutput compiler)
        {
            IsSerializingNetlistForParamSet = false;
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());


                // Serilize for I/O
                string ioSerializedString = SerializeNetListForIOSlots();
                if (ioSerializedString.Length > 0)
                {
                    // The I/O slot text is written on its own line only when it is non-empty.
                    stringWriter.WriteLine(ioSerializedString);
                }

                // SP modules are serialized against their own Properties; WriteToNetList adds the
                // ';' terminator to each.
                foreach (SPModuleNode spModule in GetSpModuleNodes())
                {
                    WriteToNetList(stringWriter, spModule.SerializeNetList(spModule.Properties));
                }

                // Serialize for PanelLists, but if this is an ESP00 then skip it.
                if (!IsESP00())
                {
                    foreach (PanelList panelList in GetPanelLists())
                    {
                        // Panel lists with no entries are skipped so they produce no module line;
                        // the compiler is handed to each remaining list unchanged.
                        if (0 < panelList.Count())
                        {
                            WriteToNetList(stringWriter, panelList.SerializeNetListModule(panelList.Properties, compiler));
                        }
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }


        #endregion

        #region Connections

        /// <summary>
        ///   Serializes the graph links of the composite view
        /// </summary>
        protected virtual string SerializeNetListForConnections()
        {
            // Each graph link in the composite view's document contributes one line, and links
            // that return empty text are left out. If CompositeView or its GraphDoc is null the
            // access throws, and the catch turns that into an empty section.
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());
                CompositeView cView = CompositeView;
                IEnumerable<GraphLink> glList = cView.GraphDoc.GetGraphLinks();

                foreach (GraphLink itrGl in glList)
                {
                    string strValue = itrGl.SerializeNetList();
                    if (strValue.Length > 0)
                    {
                        stringWriter.WriteLine(strValue);
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion

        #region Programming

        /// <summary>
        /// Chooses which project parameter sets go into this node's netlist and rebuilds PSetList
        /// from them. A set must have a remote. It then qualifies if this is the main ESP, if its
        /// programming includes this DSP, if a CC16 attached here programs it, if it is in
        /// parameterSetsReferencedByTimers, or if LocalMTTriggersPSet accepts it.
        /// </summary>
        private string SerializeNetListForParameterSets(List<ParameterSet> parameterSetsReferencedByTimers)
        {
            // The flag stays true after this returns; SerializeNetListForModules is where it is
            // set back to false.
            IsSerializingNetlistForParamSet = true;
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                // Serialize the params sets (Must be serialized before Groups and Timers because when serializing Params Sets 
                // it is determined if a particular Param Set has Dsp programming and should therefore be programmed to this ESP.  Once
                // this determination is made then any Groups and Timers that also program this ESP must be programmed (for their
                // respective values in the Param Set).
                PSetList = new List<ParameterSet>();
                foreach (ParameterSet itrPSet in IDEForm.Instance.ProjectParamSets)
                {
                    if (itrPSet.HasRemote())
                    {
                        if (IsMainESP || itrPSet.ProgrammingIncludesDSP(this) || AttachedCc16ProgrammingIncludesPSet(itrPSet) || parameterSetsReferencedByTimers.Contains(itrPSet) || LocalMTTriggersPSet(itrPSet))
                        {
                            // The set joins PSetList whether or not its own serialized text turns
                            // out empty.
                            AddToPSetList(itrPSet);
                            string strValue = itrPSet.SerializeNetList(this);
                            if (strValue.Length > 0)
                            {
                                stringWriter.WriteLine(strValue);
                            }
                        }
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Builds a readable report, not netlist syntax. It writes a heading, then for each remote
        /// set that SerializeProgrammingForOwnerDSP accepts for this DSP, a 'PSet [ index ]' line
        /// naming this node's IP address, followed by the data indented with two spaces.
        /// </summary>
        private string SerializeProgrammingForParameterSets()
        {
            StringWriter stringWriter = null;
            bool createdOne = false;

            ApplicationLog.Debug("\n~~~~~~~~~\nSerializeProgrammingForParameterSets\n~~~~~~~~~");
            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine("Parameter Set Programming for " + LabelString + "\n");
                foreach (ParameterSet itrPSet in IDEForm.Instance.ProjectParamSets)
                {
                    if (itrPSet.HasRemote())
                    {
                        string strData;
                        // SerializeProgrammingForOwnerDSP reports through its return value whether
                        // it produced data for this DSP; only then is the entry written and
                        // createdOne set.
                        if (itrPSet.SerializeProgrammingForOwnerDSP(this, "  ", out strData))
                        {
                            stringWriter.WriteLine("PSet [ " + itrPSet.Index + " ].SerializeProgrammingForOwnerDSP (" + IPAddress + ")");
                            stringWriter.WriteLine(strData);
                            createdOne = true;
                        }
                    }
                }
                // If there are PSets with Dsp programming for this, then those PSets may contain CCs sharing the same resource.  
                // If that is the case then their value at this startup should come from the Set that has the lowest Index.
                ApplicationLog.Debug("SerializeProgrammingForParameterSets: Part-II: shared CCs with programming");
                // For each remote set and each CC it programs with DSP data, OverrideDutValue is
                // called on every other remote set whose CcList holds the same CC. Indexes are not
                // compared, so both sets of a pair can be called, and one set may be called more
                // than once. This pass changes set state only and adds nothing to the returned
                // text.
                foreach (ParameterSet itrPSet in IDEForm.Instance.ProjectParamSets)
                {
                    if (itrPSet.HasRemote())
                    {
                        foreach (AbstractNode itrNode in itrPSet.CcsWithDspProgramming)
                        {
                            foreach (ParameterSet itr2ndPSet in IDEForm.Instance.ProjectParamSets)
                            {
                                if ((itr2ndPSet.HasRemote()) && (itr2ndPSet.Index != itrPSet.Index) && itr2ndPSet.CcList.Contains(itrNode))
                                {
                                    ApplicationLog.Debug("PSet [" + itrPSet.Index + "] and PSet [" + itr2ndPSet.Index + "] both contain (" + itrNode.LabelString + ") with programming");
                                    itr2ndPSet.OverrideDutValue();
                                }
                            }
                        }
                    }
                }
                // When no set was accepted, the heading is dropped and a one-line 'No Parameter
                // Set Programming' note followed by a blank line is returned instead.
                if (createdOne)
                {
                    return stringWriter.ToString();
                }
                else
                {
                    return "No Parameter Set Programming for " + LabelString + "\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// True when any remote parameter set lists the CC in CcsWithDspProgramming, and false for
        /// a project with no parameter sets. The CC16, CC64 and Ccxd link-table methods below use
        /// it as one of their inclusion tests.
        /// </summary>
        public bool GetCcHasDspProgramming(AbstractNode cc)
        {
            return IDEForm.Instance.ProjectParamSets.Cast<ParameterSet>().Any(pset => pset.HasRemote() && pset.CcsWithDspProgramming.Contains(cc));
        }


        /// <summary>
        /// Follows the parameter-set pattern with fewer criteria. A remote group is kept for the
        /// main ESP, when a CC16 attached here programs it, or when its programming includes this
        /// DSP, and GroupList is rebuilt from the kept groups.
        /// </summary>
        private string SerializeNetListForGroups()
        {
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                GroupList = new List<Group>();
                foreach (Group itrGroup in IDEForm.Instance.ProjectGroups)
                {
                    if (itrGroup.HasRemote())
                    {
                        if (IsMainESP || AttachedCc16ProgrammingIncludesGroup(itrGroup) || itrGroup.ProgrammingIncludesDSP(this))
                        {
                            AddToGroupList(itrGroup);
                            string strValue = itrGroup.SerializeNetList(this);
                            if (strValue.Length > 0)
                            {
                                stringWriter.WriteLine(strValue);
                            }
                        }
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                // Unlike the other sections, a failure here also shows a message box before
                // logging, so serialization waits on that dialog.
                MessageBox.Show("ERROR:  Failed serializing Groups to NetList.");
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Group counterpart of the parameter-set report. The two leading blank lines separate it
        /// from a report placed before it; the 'No Group Programming' fallback does not carry them.
        /// </summary>
        private string SerializeProgrammingForGroups()
        {
            StringWriter stringWriter = null;
            bool createdOne = false;
            ApplicationLog.Debug("\n~~~~~~~~~\nSerializeProgrammingForGroups\n~~~~~~~~~");
            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine();
                stringWriter.WriteLine();

                stringWriter.WriteLine("Group Programming for " + LabelString + "\n");
                foreach (Group itrGroup in IDEForm.Instance.ProjectGroups)
                {
                    if (itrGroup.HasRemote())
                    {
                        string strData;
                        if (itrGroup.SerializeProgrammingForOwnerDSP(this, "  ", out strData))
                        {
                            stringWriter.WriteLine("Group [ " + itrGroup.Index + "]");
                            stringWriter.WriteLine(strData);
                            createdOne = true;
                        }    
                    }
                }
                if (createdOne)
                {
                    return stringWriter.ToString();
                }
                else
                {
                    return "No Group Programming for " + LabelString + "\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Clears the caller's list, then passes that same list into every remote timer's
        /// SerializeProgrammingForOwnerDsp call. Whatever those calls leave in it is what
        /// SerializeNetListForParameterSets later checks with Contains.
        /// </summary>
        private string SerializeProgrammingForTimers(List<ParameterSet> parameterSetsReferencedByTimers)
        {
            StringWriter stringWriter = null;
            bool createdOne = false;

            parameterSetsReferencedByTimers.Clear();

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine();
                stringWriter.WriteLine();

                stringWriter.WriteLine("Timer Programming for " + LabelString + "\n");
                foreach (Timer itrTimer in IDEForm.Instance.ProjectTimers)
                {
                    string strData;
                    // The && short-circuits, so timers without a remote are never asked to
                    // serialize and never touch the list.
                    if (itrTimer.HasRemote() &&
                        itrTimer.SerializeProgrammingForOwnerDsp(this, "  ", out strData,
                                                                 parameterSetsReferencedByTimers))
                    {
                        stringWriter.WriteLine("Timer [ " + itrTimer.Index + "]");
                        stringWriter.WriteLine(strData);
                        createdOne = true;
                    }
                }
                if (createdOne)
                {
                    return stringWriter.ToString();
                }
                else
                {
                    return "No Timer Programming for " + LabelString + "\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Every CC64 in the project is offered, with no remote or ownership filter;
        /// SerializeProgrammingForOwnerDSP decides. Each entry is headed by the CC64's IP address
        /// and this node's IP address.
        /// </summary>
        private string SerializeProgrammingForCC64s()
        {
            StringWriter stringWriter = null;
            bool createdOne = false;
            ApplicationLog.Debug("\n~~~~~~~~~\nSerializeProgrammingForCC64s\n~~~~~~~~~");
            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine("CC64 Programming for " + LabelString + "\n");
                foreach (Duplo itrDuplo in IDEForm.Instance.GetAbstractNodes<Duplo>())
                {
                    string strData;
                    if (itrDuplo.SerializeProgrammingForOwnerDSP(this, "  ", out strData))
                    {
                        stringWriter.WriteLine("CC64 [ " + itrDuplo.IPAddress + " ].SerializeProgrammingForOwnerDSP (" + IPAddress + ")");
                        stringWriter.WriteLine(strData);
                        createdOne = true;
                    }
                }
                if (createdOne)
                {
                    return stringWriter.ToString();
                }
                else
                {
                    return "No CC64 Programming for " + LabelString + "\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Same report shape as the CC64 one, but each CC16 entry is headed by the CC16's label
        /// rather than an address.
        /// </summary>
        private string SerializeProgrammingForCC16s()
        {
            StringWriter stringWriter = null;
            bool createdOne = false;
            ApplicationLog.Debug("\n~~~~~~~~~\nSerializeProgrammingForCC16s\n~~~~~~~~~");
            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine("CC16 Programming for " + LabelString + "\n");
                foreach (Technic itrTechnic in IDEForm.Instance.GetAbstractNodes<Technic>())
                {
                    string strData;
                    if (itrTechnic.SerializeProgrammingForOwnerDSP(this, "  ", out strData))
                    {
                        stringWriter.WriteLine("CC16 [ " + itrTechnic.LabelString + " ].SerializeProgrammingForOwnerDSP (" + IPAddress + ")");
                        stringWriter.WriteLine(strData);
                        createdOne = true;
                    }
                }
                if (createdOne)
                {
                    return stringWriter.ToString();
                }
                else
                {
                    return "No CC16 Programming for " + LabelString + "\r\n\r\n";
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// Rebuilds PSetList, GroupList and TimerList without writing any text. The main ESP takes
        /// every set, group and timer, and any other node takes only those whose programming
        /// includes it. No HasRemote check is made here, unlike the netlist passes, which rebuild
        /// PSetList and GroupList with their own filters. TimerList is built only here.
        /// </summary>
        public void CreateProgrammingObjectLists()
        {
            CreatePSetList();
            CreateGroupList();
            CreateTimerList();
        }

        private void CreatePSetList()
        {
            PSetList = new List<ParameterSet>();
            foreach (ParameterSet itrPSet in IDEForm.Instance.ProjectParamSets)
            {
                // The continue means the main ESP never reaches ProgrammingIncludesDSP, so no set
                // is added twice on that path.
                if (IsMainESP)
                {
                    AddToPSetList(itrPSet);
                    continue;
                }

                if (itrPSet.ProgrammingIncludesDSP(this))
                {
                    AddToPSetList(itrPSet);
                }
            }
        }

        private void CreateGroupList()
        {
            GroupList = new List<Group>();
            foreach (Group itrGroup in IDEForm.Instance.ProjectGroups)
            {
                if (IsMainESP)
                {
                    AddToGroupList(itrGroup);
                    continue;
                }

                if (itrGroup.ProgrammingIncludesDSP(this))
                {
                    AddToGroupList(itrGroup);
                }
            }
        }

        private void CreateTimerList()
        {
            TimerList = new List<Timer>();
            foreach (Timer itrTimer in IDEForm.Instance.ProjectTimers)
            {
                if (IsMainESP)
                {
                    AddToTimerList(itrTimer);
                    continue;
                }

                if (itrTimer.ProgrammingIncludesDSP(this))
                {
                    AddToTimerList(itrTimer);
                }
            }
        }

        #endregion

        #region PanelLists

        /// <summary>
        /// Writes every remote panel list in the project, each on its own line. This differs from
        /// the module section, which takes this node's panel lists through GetPanelLists and adds
        /// the compiler.
        /// </summary>
        private string SerializeNetListForPanelLists()
        {
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                var panelLists = IDEForm.Instance.ProjectPanelLists;
                foreach (PanelList itrPanelList in panelLists)
                {
                    if (itrPanelList.HasRemote())
                    {
                        string strValue = itrPanelList.SerializeNetList();
                        if (strValue.Length > 0)
                        {
                            stringWriter.WriteLine(strValue);
                        }
                    }
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns three strings in fixed order: triggers, device invocations and actions. Each is
        /// the concatenation of the matching parts from timers, message terminals and logic
        /// modules. ownerDSP is the node the table is built for, and a null owner gives three empty
        /// strings.
        /// </summary>
        public virtual string[] SerializeNetListTriggerActionLinktable(NetworkNode ownerDSP, int linkNumber)
        {
            if (ownerDSP == null)
            {
                return new[] { "", "", "" };
            }

            var triggers          = new StringBuilder();
            var deviceInvocations = new StringBuilder();
            var actions           = new StringBuilder();

            // Timers contribute only when this node is the main ESP, and only those already in
            // ownerDSP.TimerList. That list exists only after CreateProgrammingObjectLists has run
            // for the owner.
            if (IsMainESP)
            {
                foreach (Timer timer in IDEForm.Instance.ProjectTimers)
                {
                    if (ownerDSP.TimerList.Contains(timer))
                    {
                        string[] serializedStringMessage = timer.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);
                        // Empty parts are skipped and the rest are appended with no separator, so
                        // any delimiters come from the parts themselves.
                        if (serializedStringMessage[0].Length > 0)
                        {
                            triggers.Append(serializedStringMessage[0]);
                        }
                        if (serializedStringMessage[1].Length > 0)
                        {
                            deviceInvocations.Append(serializedStringMessage[1]);
                        }
                        if (serializedStringMessage[2].Length > 0)
                        {
                            actions.Append(serializedStringMessage[2]);
                        }
                    }
                }
            }

            // Without triggers, the timer parts gathered above are still returned, but message
            // terminals and logic modules are never visited.
            if (!HasTriggers())
            {
                return new[] { triggers.ToString(), deviceInvocations.ToString(), actions.ToString() };
            }

            bool ownerDSPisMainESP = ownerDSP.IsMainESP;
            CompositeView cView = CompositeView;
            IEnumerable<Surround> msgTermList = cView.GraphDoc.GetNodes(typeof(Surround)).Cast<Surround>();
            foreach (Surround msgTerm in msgTermList)
            {
                ParameterSet pset = null;
                // Link numbers from 2001 to 2999 pick a parameter set by position: 2001 gives
                // ProjectParamSets[0] and 2005 gives ProjectParamSets[4]. Any other number leaves
                // pset null.
                if ((linkNumber > 2000) && (linkNumber < 3000))
                {
                    // 2001 means we are serializing the first Pset
                    pset = IDEForm.Instance.ProjectParamSets[linkNumber - 2001];
                }
                bool pSetIsDutResult = ((pset != null) && (pset.DUTResult));

                // A message terminal is included when it belongs to ownerDSP, when ownerDSP is the
                // main ESP, or when the selected set is a DUT-result set. The last case lets a
                // terminal owned by another DSP appear in that set's table.
                if ((msgTerm.OwnerDSP == ownerDSP) || (ownerDSPisMainESP) || (pSetIsDutResult))
                {
                    string[] serializedStringMessage = msgTerm.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);

                    if (serializedStringMessage[0].Length > 0)
                    {
                        triggers.Append(serializedStringMessage[0]);
                    }
                    if (serializedStringMessage[1].Length > 0)
                    {
                        deviceInvocations.Append(serializedStringMessage[1]);
                    }
                    if (serializedStringMessage[2].Length > 0)
                    {
                        actions.Append(serializedStringMessage[2]);
                    }
                }
            }

            // GetNodes for LogicModuleNode can also return message terminals, which were handled
            // above; the Surround check below keeps them from being written twice.
            IEnumerable<AbstractNode> logicList = cView.GraphDoc.GetNodes(typeof(LogicModuleNode)).Cast<AbstractNode>();
            foreach (LogicModuleNode logic in logicList)
            {
                // Ignore the Message Terminal
                if (logic is Surround)
                {
                    continue;
                }

                // Logic modules are matched on OwnerDSP == this, while terminals were matched on
                // ownerDSP. The two tests differ when this method runs on one node for another
                // owner.
                if ((logic.OwnerDSP == this) || ownerDSPisMainESP)
                {

                    string[] serializedStringMessage = logic.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);

                    if (serializedStringMessage[0].Length > 0)
                    {
                        triggers.Append(serializedStringMessage[0]);
                    }
                    if (serializedStringMessage[1].Length > 0)
                    {
                        deviceInvocations.Append(serializedStringMessage[1]);
                    }
                    if (serializedStringMessage[2].Length > 0)
                    {
                        actions.Append(serializedStringMessage[2]);
                    }
                }
            }

            // Return all strings.
            return new[] { triggers.ToString(), deviceInvocations.ToString(), actions.ToString() };
        }

        /// <summary>
        /// Collects link-table parts from each CC16 in the project that has an owner. Such a CC16
        /// is included when this node owns it, when this node is the main ESP, when a parameter set
        /// programs it with DSP data, or when its programming includes this DSP. There is no timer,
        /// terminal or logic stage here.
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktableForTechnic(NetworkNode ownerDSP, int linkNumber)
        {
            if (ownerDSP == null)
            {
                return new[] { "", "", "" };
            }

            var triggers          = new StringBuilder();
            var deviceInvocations = new StringBuilder();
            var actions           = new StringBuilder();
            foreach (Technic techNode in IDEForm.Instance.GetAbstractNodes<Technic>())
            {
                // Make sure the CC16 has an owner before doing any processing involving the CC16's owner DSP.
                if (techNode.OwnerDSP == null) continue;

                if ((techNode.OwnerDSP == this) || IsMainESP || GetCcHasDspProgramming(techNode) || techNode.ProgrammingIncludesDSP(this))
                {
                    string[] serializedStringMessage = techNode.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);
                    if (serializedStringMessage[0].Length > 0)
                    {
                        triggers.Append(serializedStringMessage[0]);
                    }
                    if (serializedStringMessage[1].Length > 0)
                    {
                        deviceInvocations.Append(serializedStringMessage[1]);
                    }
                    if (serializedStringMessage[2].Length > 0)
                    {
                        actions.Append(serializedStringMessage[2]);
                    }
                }
            }
            // Return all strings.
            return new[] { triggers.ToString(), deviceInvocations.ToString(), actions.ToString() };
        }

        /// <summary>
        /// CC64s need no owner check. They qualify when this node is the main ESP, through
        /// parameter-set DSP programming, through their own programming of this DSP, or through
        /// programming by a CC16 attached here; ownership alone does not include one.
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktableForDuplo(NetworkNode ownerDSP, int linkNumber)
        {
            if (ownerDSP == null)
            {
                return new[] { "", "", "" };
            }

            var triggers          = new StringBuilder();
            var deviceInvocations = new StringBuilder();
            var actions           = new StringBuilder();
            foreach (Duplo cc64 in IDEForm.Instance.GetAbstractNodes<Duplo>())
            {
                if ((IsMainESP) || GetCcHasDspProgramming(cc64) || cc64.ProgrammingIncludesDSP(this) || AttachedCc16ProgrammingIncludesDuplo(cc64))
                {
                    string[] serializedStringMessage = cc64.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);
                    if (serializedStringMessage[0].Length > 0)
                    {
                        triggers.Append(serializedStringMessage[0]);
                    }
                    if (serializedStringMessage[1].Length > 0)
                    {
                        deviceInvocations.Append(serializedStringMessage[1]);
                    }
                    if (serializedStringMessage[2].Length > 0)
                    {
                        actions.Append(serializedStringMessage[2]);
                    }
                }
            }
            // Return all strings.
            return new[] { triggers.ToString(), deviceInvocations.ToString(), actions.ToString() };
        }

        /// <summary>
        /// Uses the same inclusion rules as the CC64 version, applied to every Ccxd node in the
        /// project, and returns the same three-part array.
        /// </summary>
        public string[] SerializeNetListTriggerActionLinktableForCcxd(NetworkNode ownerDSP, int linkNumber)
        {
            if (ownerDSP == null)
            {
                return new[] { "", "", "" };
            }

            var triggers          = new StringBuilder();
            var deviceInvocations = new StringBuilder();
            var actions           = new StringBuilder();
            foreach (Ccxd ccxdNode in IDEForm.Instance.GetAbstractNodes<Ccxd>())
            {
                if ((IsMainESP) || GetCcHasDspProgramming(ccxdNode) || ccxdNode.ProgrammingIncludesDSP(this) || AttachedCc16ProgrammingIncludesCcxd(ccxdNode))
                {
                    string[] serializedStringMessage = ccxdNode.SerializeNetListTriggerActionLinktable(ownerDSP, linkNumber);
                    if (serializedStringMessage[0].Length > 0)
                    {
                        triggers.Append(serializedStringMessage[0]);
                    }
                    if (serializedStringMessage[1].Length > 0)
                    {
                        deviceInvocations.Append(serializedStringMessage[1]);
                    }
                    if (serializedStringMessage[2].Length > 0)
                    {
                        actions.Append(serializedStringMessage[2]);
                    }
                }
            }
            // Return all strings.
            return new[] { triggers.ToString(), deviceInvocations.ToString(), actions.ToString() };
        }

        /// <summary>
        /// Writes the node header: a constant LED_LIMIT line, the quoted single-line name, MAIN=YES
        /// for the main ESP only, and a DAYLIGHTSAVING block built from the local time zone.
        /// </summary>
        protected virtual string SerializeNetListForCreator()
        {
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());

                stringWriter.WriteLine("LED_LIMIT=-40;");


                // Double quotes go through StringUtil.EscapeDoubleQuote, and each CR LF pair is
                // then removed so the quoted name stays on one line; a lone CR or LF is left as it
                // is.
                String strLabelString = StringUtil.EscapeDoubleQuote(LabelString, true);
                strLabelString = strLabelString.Replace("\r\n", "");
                if (IsTelemetryDevice)
                {
                    // For telemetry devices the name is round-tripped through ASCII, which turns
                    // each non-ASCII character into '?'.
                    byte[] byteArray  = Encoding.ASCII.GetBytes(strLabelString);
                    strLabelString = Encoding.ASCII.GetString(byteArray);
                }
                stringWriter.WriteLine("ESPNAME=\"" + strLabelString + "\";");

                if (IsMainESP)
                {
                    stringWriter.WriteLine("MAIN=YES;");
                }

                var daylightStr = new StringBuilder();
                // Clearing cached culture data makes the time-zone calls below read the current
                // system settings rather than values cached earlier in the process.
                System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
                int   year          = DateTime.Now.Year;
                var   localTime     = DateTime.Now;
                TimeSpan offset    = TimeZone.CurrentTimeZone.GetUtcOffset(localTime);
                // The test uses offset.Hours, so an offset of minus thirty minutes has Hours of 0
                // and counts as ahead of UTC.
                bool is_AheadUTC = (offset.Hours >= 0) ? true : false;
                // Ten years are covered, starting with the current one. A year for which
                // GetDaylightChanges reports a start of DateTime.MinValue is left out, so a zone
                // without daylight saving produces no block.
                for (int i = 0; i < 10; i++)
                {
                    int                year2Do      = year + i;
                    DaylightTime dt           = TimeZone.CurrentTimeZone.GetDaylightChanges(year2Do);
                    if (dt.Start > DateTime.MinValue)
                    {
                        DateTime   ds = dt.Start;
                        DateTime   de = dt.End;
                        TimeSpan  t = dt.Delta;
                        //Daylight saving time quirks
                        //Where daylight saving starts late in the year and ends early in the next, ds > de.
                        //The below is needed to remedy this.
                        if (ds > de)
                        {
                            // Example: a start in the later months and an end in the early months
                            // of the same year. If that end has already passed, the end is taken
                            // from the following year; otherwise the start is taken from the
                            // previous year, giving one interval that runs forward in time.
                            if (de < localTime)
                            {
                                de = TimeZone.CurrentTimeZone.GetDaylightChanges(year2Do + 1).End;
                            }
                            else
                            {
                                ds = TimeZone.CurrentTimeZone.GetDaylightChanges(year2Do - 1).Start;
                            }
                        }

                        if (daylightStr.Length > 0)
                        {
                            // Entries after the first are preceded by ':' and a newline, so the
                            // block spans several lines.
                            daylightStr.Append(":" + Environment.NewLine);
                        }
                        if (IsNtpEnabled)
                        {
                            // With NTP enabled, both times are shifted by the UTC offset. With
                            // +2h, Add moves them 2 hours later; with -5h, Subtract(-5h) also
                            // moves them 5 hours later.
                            if (is_AheadUTC)
                            {
                                ds = ds.Add(offset);
                                de = de.Add(offset);
                            }
                            else
                            {
                                ds = ds.Subtract(offset);
                                de = de.Subtract(offset);
                            }
                        }

                        // The braces in the format string are copied literally, and
                        // InvariantCulture fixes the '/' and ':' separators. A one-hour delta
                        // gives {{yyyy/MM/dd,HH:mm}{yyyy/MM/dd,HH:mm}1}, and only the whole hours
                        // of the delta are written.
                        daylightStr.Append("{" + ds.ToString("{yyyy/MM/dd,HH:mm}", CultureInfo.InvariantCulture) + de.ToString("{yyyy/MM/dd,HH:mm}", CultureInfo.InvariantCulture) + t.Hours + "}");
                    }
                }
                // The DAYLIGHTSAVING= line is written only when at least one year produced an
                // entry, with the semicolon placed after the last entry.
                if (daylightStr.Length > 0)
                {
                    stringWriter.WriteLine("DAYLIGHTSAVING=");
                    stringWriter.WriteLine(daylightStr + ";");
                }

                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        /// <summary>
        /// The [DUPLO] section: one line for each CC64 attached to this node, as the CC16 lines
        /// are written: id={selector labels}:{O|F}; where O means locked.
        /// </summary>
        private string SerializeNetListForDuplo()
        {
            // Only CC64s owned by this node are written. The text is built in a StringBuilder with
            // no catch, so an exception reaches the caller instead of emptying the section.
            StringBuilder lines = new StringBuilder();
            foreach (Duplo cc64 in IDEForm.Instance.GetAbstractNodes<Duplo>())
            {
                if (cc64.OwnerDSP != this)
                {
                    continue;
                }
                string[] labels = cc64.DuploLabels.GetSelectorLabels();
                // Example: labels "A,B" and "C" join to "A,B,C", and ReplaceCamma then turns that
                // into "A$comma$B,C", so the joining commas stay distinguishable.
                string labelText = string.Join(",", labels);
                foreach (string label in labels)
                {
                    labelText = ReplaceCamma(labelText, label);
                }
                // The lock property goes through Convert.ToBoolean, so any convertible value is
                // accepted here.
                lines.AppendLine(cc64.DuploID + "={" + labelText + "}:{" + (Convert.ToBoolean(cc64[Duplo.PROP_LOCK]) ? "O" : "F") + "};");
            }
            return lines.ToString();
        }

        /// <summary>
        /// The [SpeakerEQ] section: the IIR coefficients of each speaker preset that a SpeakerEQ
        /// block of this node uses, keyed as the block names it: type number (from 1),index={IIR};
        /// </summary>
        private static string SerializeNetListForSpeakerEq(Config.SpeakerInfo[] speakers)
        {
            StringBuilder lines = new StringBuilder();
            foreach (Config.SpeakerInfo info in speakers)
            {
                // Example: an entry with Type 0 and Index 3 writes "1,3={...};". Entries are
                // written in array order, and repeated entries are written again.
                lines.AppendLine((info.Type + 1) + "," + info.Index + "={" + SpeakerEQ.SerializeNetListForIIR(info.Index, info.Type) + "};");
            }
            return lines.ToString();
        }

        /// <summary>
        /// The commas inside one label of the joined labels text are written as $comma$ (as the
        /// panel shows them), so that the labels stay apart in the netlist.
        /// </summary>
        private static string ReplaceCamma(string labels, string label)
        {
            // Labels that are empty or contain no comma leave the text unchanged. Otherwise every
            // occurrence of the label's text in the joined string is rewritten, including matching
            // text inside another label.
            if (string.IsNullOrEmpty(label) || label.IndexOf(',') < 0)
                return labels;
            return labels.Replace(label, label.Replace(",", "$comma$"));
        }

        /// <summary>
        /// Writes one line per CC16 owned by this node, in the form id={selector
        /// labels}:{timeout,O|F,backlight timeout};, where O stands for locked.
        /// </summary>
        private string SerializeNetListForTechnic()
        {
            StringWriter stringWriter = null;

            try
            {
                stringWriter = new StringWriter(new StringBuilder());
                foreach (Technic cc16 in IDEForm.Instance.GetAbstractNodes<Technic>())
                {
                    // check if the CC16 hasn't been attached to this DSP.
                    if (cc16.OwnerDSP != this)
                    {
                        continue;
                    }
                    string actualNumber  = cc16.TechnicID.ToString();
                    string actualNumber2 = "{";
                    var selectorLabelsProperty = cc16.GetSelectorLabelsProperty();
                    string[] strArray = cc16.GetSelectorAllLabels();
                    // The labels come from the selector-labels property value. Inside the loop CR
                    // LF pairs are removed and commas within each known label are replaced; the
                    // removal repeats on every pass but changes the text only on the first.
                    string propValue = (string)selectorLabelsProperty.GetValue();
                    foreach (string str in strArray)
                    {
                        propValue = propValue.Replace("\r\n", "");
                        propValue = ReplaceCamma(propValue, str).ToString();
                    }
                    // SerializePropertyValueToNetList formats the cleaned label text for the
                    // netlist before it is closed with a brace.
                    actualNumber2 += cc16.SerializePropertyValueToNetList(selectorLabelsProperty, propValue);

                    actualNumber2 += "}";
                    actualNumber2 += ":{" + cc16.Timeout + ",";
                    // The lock property is cast straight to bool. A non-bool value throws, and the
                    // catch then empties the whole section, not just this CC16's line.
                    actualNumber2 += (((bool)cc16[Technic.PROP_LOCK]) ? "O" : "F") + ",";
                    actualNumber2 += cc16.LCDBackLightTO + "}";
                    stringWriter.WriteLine(actualNumber + "=" + actualNumber2 + ";");
                }
                return stringWriter.ToString();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
                return "";
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Close();
                }
            }
        }

        #endregion
        #endregion
    }
}
