/*
 * Builds the application's startup configuration from several XML files, then writes per-speaker
 * sequence files to disk. The constructor runs a fixed sequence. Load parses the main
 * configuration file into menu, toolbar, tree and panel descriptions, then reads the speaker,
 * amplifier and device files and grafts device entries into the device list tree. The gate and
 * logic-block files are read next. Finally the speaker data held in SpeakersInfo is written into a
 * LoudspeakerData folder, which depends on Load having filled SpeakersInfo first. Premade logic
 * blocks go into a static dictionary shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.LegoLib;
using Norvivex.LegoLib.Util;
using Norvivex.Creator.General;


namespace Norvivex.Creator.Config
{
    public class Configuration
    {
        /// <summary>
        /// Filled by LoadLogicBlockInfo and keyed by each block's BlockName. It is static and never
        /// cleared here, so block names must be unique across the file and across every
        /// Configuration built in the same process, since Dictionary.Add throws ArgumentException
        /// on a repeated key.
        /// </summary>
        public static Dictionary<string, LogicNodeInfo> LogicNodeInfoList = new Dictionary<string, LogicNodeInfo>();

        #region public properties

        /// <summary>
        /// A property to return the Config file name
        /// </summary>
        public string ConfigFileName
        {
            get { return configFileName; }
        }

        /// <summary>
        /// Each of these properties stays null when its element is missing from the configuration
        /// file, because Load only assigns a property when it meets the matching element.
        /// </summary>
        public ApplicationInfo ApplicationInfo { get; private set; }

        public NodesInfo NodesInfo { get; private set; }

        public PanelObjectInfo ParameterSetInfo { get; private set; }

        /// <summary>
        /// Set from either a ParameterSetList or a PanelList element; if the file holds both,
        /// whichever comes later in document order replaces the other.
        /// </summary>
        public PanelObjectInfo PanelListInfo { get; private set; }

        public PanelObjectInfo GroupInfo { get; private set; }

        public PanelObjectInfo RCGroupInfo { get; private set; }

        public PanelObjectInfo TimerInfo { get; private set; }

        /// <summary>
        /// Parsed from the DeviceListTree element and then extended by Load with device entries, so
        /// Load needs this element to be present before it reaches the device file.
        /// </summary>
        public TreeNodeInfo DeviceListTreeInfo { get; private set; }

        public IOCardInfo IOCardInfo { get; private set; }

        /// <summary>
        /// This and the next three properties have public setters, so code outside the class can
        /// replace them; GateListTreeInfo is filled by LoadGateInfo and the other three by Load.
        /// </summary>
        public TreeNodeInfo GateListTreeInfo { get; set; }

        public TreeNodeInfo RlSpListTreeInfo { get; set; }

        public TreeNodeInfo InfSpListTreeInfo { get; set; }

        public TreeNodeInfo BlSpListTreeInfo { get; set; }

        public TreeNodeInfo SpListTreeInfo { get; private set; }

        public TreeNodeInfo SpGonzo8x8ListTreeInfo { get; private set; }

        public TreeNodeInfo SpGonzo4x4ListTreeInfo { get; private set; }

        public MenuInfo MainMenuInfo { get; private set; }

        public MenuInfo MainMenuCSMInfo { get; private set; }

        public ToolBarInfo ToolBarInfo { get; private set; }

        public ToolBarInfo ToolBarCSMInfo { get; private set; }

        public SpeakersInfo SpeakersInfo { get; private set; }

        public AmplifiersInfo AmplifiersInfo { get; private set; }

        public DeviceListInfo DeviceListInfo { get; private set; }

        public DanteFirmwaresInfo DanteFirmwaresInfo { get; private set; }

        #endregion public properties

        /// <summary>
        /// The call order matters: Load must run first because both seq-file steps read
        /// SpeakersInfo. The startup-folder dump happens on every construction, while
        /// UpdateSpeakersAsSeqFiles(false) writes the per-user copy only when that folder does not
        /// exist yet.
        /// </summary>
        public Configuration(string configFileName)
        {
            this.configFileName = configFileName;
            Load();
            LoadGateInfo();
            LoadLogicBlockInfo();
            DumpSpeakersAsSeqFiles(System.Windows.Forms.Application.StartupPath);
            UpdateSpeakersAsSeqFiles(false);
        }

        private void Load()
        {
            XmlDocument doc = new XmlDocument();
            // The path is used as given, so a relative name resolves against the current
            // directory; XmlDocument.Load throws on a missing or malformed file and nothing here
            // catches it.
            doc.Load(ConfigFileName);

            // Iterating the document visits its top-level nodes, so only a root element named
            // Configuration (any case) is read, and its direct children are dispatched by name.
            // Unknown child names are ignored, and a repeated name overwrites the earlier result.
            foreach (XmlNode cfgNode in doc)
            {
                if (cfgNode.Name.EqualsIgnoreCase("Configuration"))
                {
                    foreach (XmlNode node in cfgNode)
                    {
                        if (node.Name.EqualsIgnoreCase("Application"))
                        {
                            this.ApplicationInfo = ApplicationInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("MainMenu"))
                        {
                            this.MainMenuInfo = MenuInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("MonitorModeMainMenu"))
                        {
                            this.MainMenuCSMInfo = MenuInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("ToolBar"))
                        {
                            this.ToolBarInfo = ToolBarInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("MonitorModeToolBar"))
                        {
                            this.ToolBarCSMInfo = ToolBarInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("DeviceListTree"))
                        {
                            this.DeviceListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("IOCard"))
                        {
                            this.IOCardInfo = IOCardInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("SPModuleTree"))
                        {
                            this.SpListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("RLSPModuleTree"))
                        {
                            this.RlSpListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("InfSPModuleTree"))
                        {
                            this.InfSpListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("BLSPModuleTree"))
                        {
                            this.BlSpListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("PM8SeriesSPModuleTree"))
                        {
                            this.SpGonzo8x8ListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("PM4SeriesSPModuleTree"))
                        {
                            this.SpGonzo4x4ListTreeInfo = TreeNodeInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("Nodes"))
                        {
                            this.NodesInfo = NodesInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("ParameterSet"))
                        {
                            this.ParameterSetInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("ParameterSetList"))
                        {
                            this.PanelListInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("PanelList"))
                        {
                            this.PanelListInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("Group"))
                        {
                            this.GroupInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("RCGroup"))
                        {
                            this.RCGroupInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("Timer"))
                        {
                            this.TimerInfo = PanelObjectInfo.Parse(node);
                        }
                        else if (node.Name.EqualsIgnoreCase("DanteFirmwareRequirement"))
                        {
                            this.DanteFirmwaresInfo = DanteFirmwaresInfo.Parse(node);
                        }
                    }
                }
            }


            // The speaker file is loaded before the try, so a missing or unreadable file throws
            // straight out of the constructor; only failures while parsing the Speakers element
            // are shown in a message box and rethrown wrapped.
            XmlDocument docSp = new XmlDocument();
            docSp.Load(Global.PROG_DATA_SPEAKERS_FILE);
            try
            {
                foreach (XmlNode cfgNode in docSp)
                {
                    if (cfgNode.Name.EqualsIgnoreCase("Speakers"))
                    {
                        SpeakersInfo = SpeakersInfo.Parse(cfgNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // The inner exception is tagged through its Data before being wrapped, and stays
                // reachable through InnerException of the new exception.
                ex.Data.Add("Exception type re-thrown", "Exception");
                System.Windows.Forms.MessageBox.Show("Unable to load speaker data.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                throw new Exception("Unable to load speaker data.", ex);
            }

            XmlDocument docAmp = new XmlDocument();
            try
            {
                // Amplifiers.xml is opened relative to the current directory. File-not-found and
                // directory-not-found errors derive from IOException and get the more specific
                // message; every other failure, parse errors included, falls to the general
                // handler. Both handlers log, show a message box and rethrow wrapped.
                docAmp.Load("Amplifiers.xml");
                foreach (XmlNode amplifiersNode in docAmp)
                {
                    if ("Amplifiers".EqualsIgnoreCase(amplifiersNode.Name))
                    {
                        AmplifiersInfo = AmplifiersInfo.Parse(amplifiersNode);
                    }
                }
            }
            catch (IOException ex)
            {
                ApplicationLog.Debug("Amplifiers.xml not found. " + ex.Message);
                System.Windows.Forms.MessageBox.Show("Unable to load amplifier data, amplifiers.xml could not be found.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ex.Data.Add("Exception type re-thrown", "Exception");
                throw new Exception("Unable to load amplifier data, amplifiers.xml could not be found.", ex);
            }
            catch (Exception ex)
            {
                ApplicationLog.Debug("Unable to load amplifier data. " + ex.Message);
                System.Windows.Forms.MessageBox.Show("Unable to load amplifier data.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ex.Data.Add("Exception type re-thrown", "Exception");
                throw new Exception("Unable to load amplifier data.", ex);
            }

            // The device file must hold a root DeviceList element; otherwise DeviceListInfo stays
            // null and the call below it throws.
            XmlDocument docDevice = new XmlDocument();
            docDevice.Load(Global.PROG_DATA_DEVICE_INFO_FILE);
            foreach (XmlNode deviceNode in docDevice)
            {
                if (deviceNode.Name.EqualsIgnoreCase("DeviceList"))
                {
                    DeviceListInfo = DeviceListInfo.Parse(deviceNode);
                }
            }

            // Registers every device, and recursively all its descendants, in NodesInfo, so node
            // lookups find devices from this file as well as nodes from the Nodes element.
            AddToNodeInfo(DeviceListInfo.GetDeviceInfo());

            // DeviceType picks the root in DeviceListTreeInfo by that root's exact text: type 0
            // goes under Control Centers, type 1 under Endpoints and type 97 under Discontinued.
            // Other types are handled later under the Devices group.
            foreach (var deviceInfo in DeviceListInfo.GetDeviceInfo())
            {
                if (deviceInfo.DeviceType == 0)
                {
                    TreeNodeInfo treeNodeInfo = new TreeNodeInfo
                    {
                        Text = deviceInfo.TitleInfo.Text,
                        Image = deviceInfo.BodyInfo.ImagePath,
                        NodeClassName = deviceInfo.ClassName,
                        TypeNumber = deviceInfo.TypeNumber
                    };

                    bool added = false;
                    foreach (var rootTreeNode in DeviceListTreeInfo.Nodes)
                    {
                        if (rootTreeNode.Text == "Control Centers")
                        {
                            rootTreeNode.AddChildInfo(treeNodeInfo);
                            added = true;
                            break;
                        }
                    }

                    // A type 0 device with no Control Centers root becomes a top-level entry
                    // instead of being dropped; a type 1 device with no Endpoints root is skipped.
                    if (!added)
                    {
                        DeviceListTreeInfo.AddChildInfo(treeNodeInfo);
                    }
                }
                else if (deviceInfo.DeviceType == 1)
                {
                    TreeNodeInfo treeNodeInfo = new TreeNodeInfo
                    {
                        Text = deviceInfo.TitleInfo.Text,
                        Image = deviceInfo.BodyInfo.ImagePath,
                        NodeClassName = deviceInfo.ClassName,
                        TypeNumber = deviceInfo.TypeNumber
                    };

                    foreach (var rootTreeNode in DeviceListTreeInfo.Nodes)
                    {
                        if (rootTreeNode.Text == "Endpoints")
                        {
                            rootTreeNode.AddChildInfo(treeNodeInfo);
                            break;
                        }
                    }
                }
                else if (deviceInfo.DeviceType == 97)
                {
                    foreach (var rootTreeNode in DeviceListTreeInfo.Nodes)
                    {
                        if (rootTreeNode.Text == "Discontinued")
                        {
                            var treeNodeInfo = new TreeNodeInfo
                            {
                                Text = deviceInfo.TitleInfo.Text,
                                Image = deviceInfo.BodyInfo.ImagePath,
                                NodeClassName = deviceInfo.ClassName,
                                TypeNumber = deviceInfo.TypeNumber
                            };

                            // Reusing an existing child with the same title merges several type 97
                            // entries that share a title into one branch, and their children are
                            // appended to it.
                            var existingNodeInfo = rootTreeNode.Nodes.FirstOrDefault(node => node.Text.Equals(treeNodeInfo.Text));
                            if (existingNodeInfo != null)
                            {
                                treeNodeInfo = existingNodeInfo;
                            }
                            else
                            {
                                rootTreeNode.AddChildInfo(treeNodeInfo);
                            }
                            treeNodeInfo.StartsExpanded = true;

                            // Only two levels below the device are copied, its children and their
                            // children. Deeper descendants are not added to this branch, unlike
                            // CreateTreeNodeInfo, which recurses fully.
                            foreach (DeviceInfo childDeviceInfo in deviceInfo.Children)
                            {
                                TreeNodeInfo childTreeNodeInfo = new TreeNodeInfo()
                                {
                                    Text = childDeviceInfo.TitleInfo.Text,
                                    Image = childDeviceInfo.BodyInfo.ImagePath,
                                    NodeClassName = childDeviceInfo.ClassName,
                                    TypeNumber = childDeviceInfo.TypeNumber
                                };

                                treeNodeInfo.AddChildInfo(childTreeNodeInfo);

                                foreach (DeviceInfo endInfo in childDeviceInfo.Children)
                                {
                                    TreeNodeInfo end = new TreeNodeInfo()
                                    {
                                        Text = endInfo.TitleInfo.Text,
                                        Image = endInfo.BodyInfo.ImagePath,
                                        NodeClassName = endInfo.ClassName,
                                        TypeNumber = endInfo.TypeNumber
                                    };

                                    childTreeNodeInfo.AddChildInfo(end);
                                }
                            }

                            break;
                        }
                    }
                }
            }
            TreeNodeInfo devicesNodeInfo = new TreeNodeInfo
            {
                Image = "Images\\Nodes\\device.bmp",
                StartsExpanded = false,
                Text = "Devices"
            };

            // Inserts the Devices group just before the last root rather than at the end. With
            // roots Control Centers, Endpoints and Discontinued it becomes the third of four,
            // ahead of Discontinued. With no roots it is never attached, and the groups and
            // devices added to it below do not appear in the tree.
            if (DeviceListTreeInfo.Nodes.Count() > 0)
            {
                DeviceListTreeInfo.InsertChildInfo(DeviceListTreeInfo.Nodes.Count() - 1, devicesNodeInfo);
            }

            // Maps each DeviceType to its group under Devices. ContainsKey keeps the first type
            // info met for a type, and types 9999 and 1 never get a group, so devices of those
            // types are left out of the Devices branch.
            Dictionary<int, TreeNodeInfo> parnetTreeNodeInfos = new Dictionary<int, TreeNodeInfo>();

            foreach (var deviceTypeInfo in DeviceListInfo.GetDeviceTypeInfo())
            {
                if (!parnetTreeNodeInfos.ContainsKey(deviceTypeInfo.DeviceType) && deviceTypeInfo.DeviceType != 9999 && deviceTypeInfo.DeviceType != 1)
                {
                    TreeNodeInfo parentTreeNodeInfo = new TreeNodeInfo
                    {
                        Image = deviceTypeInfo.ImagePath,
                        StartsExpanded = false,
                        Text = deviceTypeInfo.Name
                    };

                    parnetTreeNodeInfos.Add(deviceTypeInfo.DeviceType, parentTreeNodeInfo);
                    devicesNodeInfo.AddChildInfo(parentTreeNodeInfo);

                    // The type 3 group starts with one extra entry for the LineInput node, looked
                    // up with type number 0; if NodesInfo has no such node the group lacks it.
                    // Because this entry is added before the device loop below, it stays the
                    // group's first child.
                    if (deviceTypeInfo.DeviceType == 3)
                    {
                        NodeInfo lineNodeInfo = NodesInfo.GetNodeInfo(typeof(Nodes.LineInput).ToString(), 0);
                        if (lineNodeInfo != null)
                        {
                            TreeNodeInfo lineTreeNodeInfo = new TreeNodeInfo
                            {
                                Text = lineNodeInfo.TitleInfo.Text,
                                Image = "Images\\Nodes\\device.bmp",
                                NodeClassName = lineNodeInfo.ClassName,
                                TypeNumber = lineNodeInfo.TypeNumber
                            };
                            parentTreeNodeInfo.AddChildInfo(lineTreeNodeInfo);
                        }
                    }
                }
            }
            foreach (var deviceInfo in DeviceListInfo.GetDeviceInfo())
            {
                // Devices with Show false, or with a type that has no group, are skipped. The
                // DeviceType >= 1 check also keeps type 0 devices, already placed under Control
                // Centers, out of a type 0 group if one was created, leaving that group empty.
                if (deviceInfo.Show && parnetTreeNodeInfos.ContainsKey(deviceInfo.DeviceType))
                {
                    var parnetTreeNodeInfo = parnetTreeNodeInfos[deviceInfo.DeviceType];
                    if (parnetTreeNodeInfo != null && deviceInfo.DeviceType >= 1)//not add input and output
                    {
                        parnetTreeNodeInfo.AddChildInfo(CreateTreeNodeInfo(deviceInfo));
                    }
                }
            }
        }
        /// <summary>
        /// Recurses through Children so every level ends up in NodesInfo. NodesInfo is created on
        /// demand when the configuration file had no Nodes element; an empty device sequence leaves
        /// it as it was.
        /// </summary>
        private void AddToNodeInfo(IEnumerable<DeviceInfo> devices)
        {
            foreach (var deviceInfo in devices)
            {
                if (NodesInfo == null)
                {
                    NodesInfo = new NodesInfo();
                }
                NodesInfo.AddNodeInfo(deviceInfo);
                AddToNodeInfo(deviceInfo.Children);
            }
        }

        /// <summary>
        /// Builds the subtree recursively, and only leaves carry a NodeClassName. For a device with
        /// two child variants, the parent entry gets null and each child gets its own class name,
        /// so the parent acts only as a folder.
        /// </summary>
        private TreeNodeInfo CreateTreeNodeInfo(DeviceInfo deviceInfo)
        {
            TreeNodeInfo treeNodeInfo = new TreeNodeInfo
            {
                Text = deviceInfo.TitleInfo.Text,
                Image = deviceInfo.BodyInfo.ImagePath,
                NodeClassName = deviceInfo.Children.FirstOrDefault() == null ? deviceInfo.ClassName : null,
                TypeNumber = deviceInfo.TypeNumber
            };


            foreach (var childDeviceInfo in deviceInfo.Children)
            {
                treeNodeInfo.AddChildInfo(CreateTreeNodeInfo(childDeviceInfo));
            }

            return treeNodeInfo;
        }

        /// <summary>
        /// GateList.xml is read relative to the current directory. A missing or malformed file
        /// throws, while a missing GateList or GateTree element leaves GateListTreeInfo unchanged.
        /// </summary>
        private void LoadGateInfo()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load("GateList.xml");
            XmlElement resource = doc["GateList"];
            if (resource != null)
            {
                XmlElement gateTree = resource["GateTree"];
                if (gateTree != null)
                {
                    GateListTreeInfo = TreeNodeInfo.Parse(gateTree);
                }
            }
        }

        private static void LoadLogicBlockInfo()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load("PremadeLogic.xml");
            XmlNode resource = doc["PremadeLogic"];
            if (resource != null)
            {
                // Every child node of PremadeLogic is passed to LogicNodeInfo.ParseNode whatever
                // its node type, and the BlockName it yields becomes the dictionary key.
                foreach (var padre in resource.ChildNodes)
                {
                    var logicNodeInfo = LogicNodeInfo.ParseNode((XmlNode)padre);
                    LogicNodeInfoList.Add(logicNodeInfo.BlockName, logicNodeInfo);
                }
            }
        }

        public void UpdateSpeakersAsSeqFiles(bool overwrite)
        {
            // The per-user folder name comes from the parent of the current directory. For
            // C:\Apps\Tool\Bin the split gives C:, Apps, Tool and Bin, and index 4 - 2 picks Tool.
            // Splitting on both separators and dropping empty entries tolerates mixed or trailing
            // slashes, but a current directory with fewer than two segments makes the index
            // negative and throws.
            string fullPath = Directory.GetCurrentDirectory();
            string[] splitString = { "\\", "/" };
            string[] subFolder = fullPath.Split(splitString, StringSplitOptions.RemoveEmptyEntries);
            int subFolderCount = subFolder.Length;
            string spkrDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Norvivex Professional\\ControlSpace\\" +  subFolder[subFolderCount - 2];
            string spkrTypesDir = spkrDataDir + "\\LoudspeakerData\\";

            // Without overwrite, an existing LoudspeakerData folder is kept as it is, whatever it
            // contains; only a missing folder triggers a write.
            if (!overwrite && Directory.Exists(spkrTypesDir))
            {
                return;
            }

            // With overwrite, the speaker file is parsed again first, so the written files reflect
            // its current contents rather than what Load read. Without overwrite, the SpeakersInfo
            // from Load is used.
            if (overwrite)
            {
                XmlDocument docSp = new XmlDocument();
                docSp.Load(Global.PROG_DATA_SPEAKERS_FILE);
                try
                {
                    foreach (XmlNode cfgNode in docSp)
                    {
                        if (cfgNode.Name.EqualsIgnoreCase("Speakers"))
                        {
                            SpeakersInfo = SpeakersInfo.Parse(cfgNode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Data.Add("Exception type re-thrown", "Exception");
                    System.Windows.Forms.MessageBox.Show("Unable to load speaker data.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    throw new Exception("Unable to load speaker data.", ex);
                }
            }

            DumpSpeakersAsSeqFiles(spkrDataDir);
        }

        private void DumpSpeakersAsSeqFiles(string destDirPath)
        {
            // All files go under LoudspeakerData below the given directory. A failure to create
            // that folder is only logged; the writes below then fail one by one and are logged in
            // turn.
            string outDir = destDirPath + "\\LoudspeakerData\\";
            XmlTextWriter xmlWriter = null;
            // Read once, so every per-speaker file and Flat.seq carry the same version string.
            string version = this.SpeakersInfo.Version;
            try
            {
                if (!Directory.Exists(outDir))
                {
                    Directory.CreateDirectory(outDir);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            // Only speakers of Type 0 whose EQName does not contain Flat (case-sensitive) get
            // their own file; Flat.seq is written separately after the loop.
            foreach (SpeakerInfo spk in SpeakersInfo.GetSpeakerInfo(0))
            {
                if (spk.Type == 0 && !spk.EQName.Contains("Flat"))
                {
                    try
                    {
                        // Slashes, backslashes and spaces become underscores and asterisks are
                        // dropped. The EQName "Model A/B *" becomes "Model_A_B_", giving the file
                        // Model_A_B_.seq.
                        var gateInfo = spk.EQName;
                        gateInfo = gateInfo.Replace("\\", "_");
                        gateInfo = gateInfo.Replace("/", "_");
                        gateInfo = gateInfo.Replace(" ", "_");
                        gateInfo = gateInfo.Replace("*", "");


                        // Files are grouped into one subfolder per navInfo.Level1 value, and that
                        // value goes into the path unmodified, unlike the file name.
                        var gateFolder = spk.navInfo.Level1 + '\\';

                        var seqFileFolder = outDir + gateFolder + "\\";
                        if (!Directory.Exists(seqFileFolder))
                        {
                            Directory.CreateDirectory(seqFileFolder);
                        }

                        xmlWriter = new XmlTextWriter(outDir + gateFolder + gateInfo + ".seq", Encoding.UTF8);
                        xmlWriter.Formatting = Formatting.Indented;
                        xmlWriter.Indentation = 4;
                        // Each speaker is stamped with the file-wide version just before
                        // serialization, so the version appears in what SerializeAsSeqFile writes.
                        spk.Version = version;
                        spk.SerializeAsSeqFile(xmlWriter);
                        xmlWriter.Close();
                    }
                    catch (System.UnauthorizedAccessException unauthorizedExc)
                    {
                        // A permission failure ends the whole dump at once, so neither the
                        // remaining speakers nor Flat.seq are written. Any other error is logged
                        // and the loop moves on to the next speaker.
                        ApplicationLog.Log.Warning("Unable to update Loudspeaker Data. If needed, try running as Administrator.");
                        ApplicationLog.Log.Debug(unauthorizedExc, "Unable to write updates to Loudspeaker Data.");
                        // Exception is unrecoverable (e.g., updating loudspeaker data files cannot be done because user
                        // does not have adequate permissions).  No reason to continue, so stop here.
                        return;
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Error(ex);
                    }
                    finally
                    {
                        // Runs however the attempt ended, so a serialization error does not leave
                        // the file open.
                        if (xmlWriter != null) { xmlWriter.Close(); }
                    }
                }
            }
            // Create the default file
            try
            {
                // Flat.seq sits at the LoudspeakerData root, not in a Level1 subfolder. It is
                // produced by SerializeDefaultSeqFile from the version alone rather than from a
                // speaker entry.
                xmlWriter = new XmlTextWriter(outDir + "Flat.seq", Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 4;
                SpeakerInfo.SerializeDefaultSeqFile(xmlWriter, version);
                xmlWriter.Close();
            }
            catch (Exception ex)
            {
                ApplicationLog.Error(ex);
            }
            finally
            {
                if (xmlWriter != null) { xmlWriter.Close(); }
            }
        }

        /// <summary>
        /// Compares the node's key attribute with a key generated from the node itself. In debug
        /// mode it returns true without touching the node. Otherwise it finds an attribute named
        /// key in any case, with the last match winning, and compares the two keys by exact string
        /// equality. A node without that attribute returns false. The attribute stays removed from
        /// the node whatever the result.
        /// </summary>
        private bool CheckXmlFileKey(XmlNode xmlNode)
        {
            if (AppMain.DebugMode)
            {
                return true;
            }

            bool success = false;
            XmlAttribute key = null;
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute att in xmlNode.Attributes)
                {
                    if (att.Name.EqualsIgnoreCase("key"))
                    {
                        key = att;
                    }
                }
                if (key != null)
                {
                    // Remove the encoded key, before generating the encoded key locally.
                    xmlNode.Attributes.Remove(key);
                }
            }
            if (key != null)
            {
                string encodedKey = key.Value;
                string testKey = xmlNode.GenerateKeyFrom(Encoding.UTF8);
                success = encodedKey.Equals(testKey);
            }
            return success;
        }

        #region private members

        /// <summary>
        /// Set once by the constructor and exposed through ConfigFileName, which Load reads to open
        /// the main configuration file.
        /// </summary>
        private readonly string configFileName;

        #endregion private members
    }
}
