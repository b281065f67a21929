/*
 * Lets the user build one ESP device's block diagram by dropping palette items or project files
 * onto its view, and decides which block types the device accepts. DoExternalDrop opens the first
 * dropped file. For each palette tree node it looks up the NodeInfo, checks CanAdd, gathers counts
 * through dialogs or wizards, and then creates the node as a variable stream, hideable node, I/O
 * card node, Dante endpoint or plain block. A GPRC drop then copies the block per room and joins
 * an RC group while ProgressBarWindow shows progress. UpdateBackColor reflects online, mute and
 * connection state.
 */
#nullable enable
using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using static Norvivex.Creator.Net.Dante.DanteEnums;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Logic.Gates;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Nodes.Routes;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
using Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Nodes.SPModules.Views.CRR;
using Norvivex.Creator.Nodes.SPModules.Views.GPRC;
using Norvivex.Creator.PanelObjects.RCGroups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Util;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// View of a single ESP composite. CompositeNode is re-typed below so the members here can
    /// reach ESP state such as the expansion card manager, the device type and the type number.
    /// </summary>
    public class ESPView : CompositeView
    {
        /// <summary>
        /// Running progress value passed to ProgressBarWindow.SetValue while GPRC blocks are
        /// placed. DoExternalDrop and AddDocumentAndRcGroup add to it, and its value carries over
        /// from one GPRC drop to the next.
        /// </summary>
        private int nodes;

        /// <summary>
        /// Hides the base property and yields null when the base composite is not an ESP. The many
        /// CompositeNode! uses below assume it is one.
        /// </summary>
        public new Nodes.ESP? CompositeNode
        {
            get { return base.CompositeNode as Nodes.ESP; }
        }

        /// <summary>
        /// Only hands the node to CompositeView; the ESP cast happens each time CompositeNode is
        /// read.
        /// </summary>
        public ESPView(Nodes.NetworkNode compositeNode) : base(compositeNode) { }

        public bool IsRedline
        {
            get
            {
                string? nodeClass = CompositeNode!.GetClassName();
                // The exact class-name test rejects any other class, even one whose device type
                // appears in the list below, so only a node of exactly this class can count as
                // Redline.
                if ((nodeClass is null) || (!nodeClass.Equals("Norvivex.Creator.Nodes.ESP"))) return false;

                // Return true if device type is Redline.
                return CompositeNode!.DeviceType == Net.Define.DeviceTypes.ESP124
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.ESP160
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.ESP412
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.ESP88F
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.ES88FA
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.E88FAD
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.ES124A
                    || CompositeNode!.DeviceType == Net.Define.DeviceTypes.E124AD;
            }
        }

        /// <summary>
        /// Plain type test on the composite; GetIcon uses it, and the CRR rule in CanAdd makes the
        /// same kind of test.
        /// </summary>
        public bool IsInferno
        {
            get => CompositeNode is InfernoEsp;
        }

        public override string GetToolTip()
        {
            // Without an ESP composite the tooltip is empty rather than an exception.
            if (CompositeNode == null) return string.Empty;
            return CompositeNode.LabelString;
        }

        public override Icon GetIcon()
        {
            return IsInferno ? Global.GetInfernoESPIcon() : Global.GetESPIcon();
        }

        /// <summary>
        /// Gives the type number used to look up the NodeInfo of a dropped palette item. An AmpLink
        /// dropped on an Ex440c composite is looked up as type 3 whatever its palette type number
        /// is, and every other item keeps treeInfo.TypeNumber. Example: an AmpLink with TypeNumber
        /// 1 gives 3 on an Ex440c and 1 on any other ESP.
        /// </summary>
        private int GetTypeNumber(TreeNodeInfo treeInfo)
        {
            string? classNameFromTypeString = treeInfo.NodeClassName;
            if (classNameFromTypeString == "Norvivex.Creator.Nodes.AmpLink")
            {
                var cnode = CompositeNode;
                if (cnode is Ex440c)
                    return 3;
            }

            return treeInfo.TypeNumber;
        }

        /*
         * Handles drag & drop of tree nodes and opening project files.
         */
        protected override IGoCollection? DoExternalDrop(System.Windows.Forms.DragEventArgs evt)
        {
            // Declared outside the per-item loop. Only the SmartBass branch sets it, and it is
            // read after the node is added to apply the wizard result and create links.
            SmartBassWizardViewModel? smartBassVM = null;

            // Takes focus first so that later selection and tooltip tracking refer to this view.
            Focus();

            if (evt.Data!.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                // File is dropped from Windows File Explorer
                // Note: If more than one file is dropped, only the first file will be handled.
                string[] files = (string[])evt.Data!.GetData(System.Windows.Forms.DataFormats.FileDrop)!;
                // An empty list or an empty first path does nothing; the method then falls through
                // and returns the current Selection.
                if (files.Length != 0)
                {
                    if (files[0].Length > 0)
                        IDEForm.Instance.DoFileOpen(files[0]);
                }
            }
            else
            {
                // File or node dropped from Creator Control Pane
                ICollection? o = GraphView.GetDragSourceObjectFrom(evt);
                // Early exits in this method return Selection and leave the document as it is at
                // that point. The AEC and variable PEQ error paths are the only ones that return
                // null.
                if (o == null)
                    return Selection;

                // Items are handled one at a time. A return inside the loop ends the whole drop,
                // so items already placed stay and the rest are skipped, while continue only skips
                // the current item.
                foreach (var obj in o)
                {
                    var tn = obj as System.Windows.Forms.TreeNode;
                    // Only tree nodes whose Tag is a TreeNodeInfo can be dropped; anything else
                    // ends the drop.
                    if (tn == null || tn.Tag is not TreeNodeInfo)
                        return Selection;

                    var info = tn.Tag as TreeNodeInfo;
                    if (info == null)
                        return Selection;

                    // Looks up the NodeInfo by class name and GetTypeNumber, then checks CanAdd
                    // for the runtime type. Type.GetType returns null for a name it cannot
                    // resolve, and CanAdd returns false for null, so an unresolved class also ends
                    // the drop.
                    NodeInfo? nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(info.NodeClassName!, GetTypeNumber(info));
                    if (nodeInfo == null || !CanAdd(Type.GetType(nodeInfo.ClassName)!))
                        return Selection;

                    // A parameter carried by the palette entry replaces the Param of the looked-up
                    // NodeInfo.
                    if (info.Param != null)
                        nodeInfo.Param = info.Param;

                    // Cursor.Position is in screen coordinates. PointToClient and ConvertViewToDoc
                    // turn it into document coordinates, and RoundToCellSize then snaps both axes
                    // to the grid before anything is placed there.
                    System.Drawing.Point pt = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                    PointF docPoint = ConvertViewToDoc(PointToClient(pt));
                    docPoint.X = Utility.RoundToCellSize(docPoint.X);
                    docPoint.Y = Utility.RoundToCellSize(docPoint.Y);

                    // reset the selection if non-empty
                    Selection.Clear();
                    // Clearing the selection and zeroing the hot spot lets the block selected at
                    // the end of this item be the only selected object.
                    Selection.HotSpot = new SizeF(0f, 0f);


                    int transactionId = 20;
                    // Starts a node ID transaction with the fixed ID 20 for this item, before any
                    // dialog runs or any node is created.
                    IDEForm.Instance.nodeIDService.StartTransaction(transactionId);

                    // Default counts carried into node creation when no branch below replaces
                    // them. Example: a UsbTx placed without a count dialog is created with
                    // ChannelCount 2, and PsetRecallNode passes 2 as the starting value of its
                    // count query.
                    int firstTypeValue = 2;
                    int secondTypeValue = 2;
                    // For variable blocks, substring tests on the class name pick the branch in
                    // this order, and the first match wins. A LogicNode whose TypeNumber is not 0
                    // fails the first test and falls through the later ones to the generic count
                    // dialog.
                    if (nodeInfo.IsVariable)
                    {
                        if (nodeInfo.ClassName.Contains("LogicNode") && nodeInfo.TypeNumber == 0)
                        {
                            LogicInfoPrompt prompt = new("Logic", LogicInfoPrompt.PromptType.Both);
                            var result = prompt.ShowDialog();
                            // A null or true dialog result is accepted, and only an explicit false
                            // cancels the drop. Convert.ToInt32 throws FormatException on empty or
                            // non-numeric box text, and this method does not catch it.
                            if (!result.HasValue || result.GetValueOrDefault())
                            {
                                firstTypeValue = Convert.ToInt32(prompt.ActionBox.Text);
                                secondTypeValue = Convert.ToInt32(prompt.TriggerBox.Text);
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        else if (nodeInfo.ClassName.Contains("PsetRecallNode"))
                        {
                            // A negative result means the query was cancelled. Otherwise the
                            // result becomes the action count passed to InitializeActionCount
                            // after creation, and the second value is 0.
                            int return_ = UserQuery.GetParameterSetRecallCount(firstTypeValue);
                            if (return_ >= 0)
                            {
                                firstTypeValue = return_;
                                secondTypeValue = 0;
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        else if (nodeInfo.ClassName.Contains("VirtualGPI"))
                        {
                            // Output-only prompt: only the trigger box is read, so firstTypeValue
                            // is 0 and the trigger count later becomes VirtualGPI.TriggerCount.
                            LogicInfoPrompt prompt = new("Logic Input", LogicInfoPrompt.PromptType.OutputOnly);
                            var result = prompt.ShowDialog();
                            if (!result.HasValue || result.GetValueOrDefault())
                            {
                                firstTypeValue = 0;
                                secondTypeValue = Convert.ToInt32(prompt.TriggerBox.Text);
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        else if (nodeInfo.ClassName.Contains("VirtualGPO"))
                        {
                            // Input-only prompt: only the action box is read, and its value later
                            // becomes VirtualGPO.ActionCount.
                            LogicInfoPrompt prompt = new("Logic Output", LogicInfoPrompt.PromptType.InputOnly);
                            var result = prompt.ShowDialog();
                            if (!result.HasValue || result.GetValueOrDefault())
                            {
                                firstTypeValue = Convert.ToInt32(prompt.ActionBox.Text);
                                secondTypeValue = 0;
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        // SPM CRR WIZARD
                        else if (nodeInfo.ClassName.Contains("CRR"))
                        {
                            //Open Wizard window here.
                            CrrConfigWiz wizard = new();
                            // Setting the Win32 owner to the IDE form keeps the WPF wizard above
                            // the WinForms main window. EnableModelessKeyboardInterop lets the
                            // wizard receive keyboard input through the WinForms message loop.
                            WindowInteropHelper wih = new(wizard);
                            wih.Owner = IDEForm.Instance.Handle;
                            ElementHost.EnableModelessKeyboardInterop(wizard);

                            var result = wizard.ShowDialog();
                            if (!result.HasValue || result.GetValueOrDefault())
                            {
                                // The wizard's DataContext must be a CrrConfigWizardViewmodel. The
                                // counts go into NodeInfo properties before the label lists are
                                // built from the wizard's panels.
                                CrrConfigWizardViewmodel? crrVM = wizard.DataContext as CrrConfigWizardViewmodel;

                                //Inside Crr and set value of properties
                                SetCountCrrProps(nodeInfo, crrVM!);

                                //Will set label only in candidate of label count.
                                SetCrrLeftLabelProps(wizard, nodeInfo);
                                // The port count follows the built label list rather than the
                                // wizard counts, so stereo pairs, the mix label and the extra mic
                                // slot are counted too. Example with speakers configured: mix
                                // label, two mics, mono program and one stereo far end give 1 + 2
                                // + 1 + 2 = 6 left ports.
                                nodeInfo.LeftPortInfo.Count = nodeInfo.LeftPortInfo.LabelList.Length;

                                SetCrrRightLabelProps(wizard, nodeInfo);
                                // Same rule on the right: one port for each label produced by
                                // SetCrrRightLabelProps.
                                nodeInfo.RightPortInfo.Count = nodeInfo.RightPortInfo.LabelList.Length;
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        //GPRC WIZARD
                        else if (nodeInfo.ClassName.Contains("GPRC"))
                        {
                            // If there is an RC group that is able to create, you will not see a warning.
                            if (CanOpenWizard().Item1 == false)
                            {
                                // CanOpenWizard is evaluated again only for its message. Once the
                                // warning is acknowledged, the drop ends without the wizard
                                // opening.
                                if (System.Windows.Forms.MessageBox.Show(CanOpenWizard().Item2, "Caution", System.Windows.Forms.MessageBoxButtons.OK) == System.Windows.Forms.DialogResult.OK)
                                {
                                    return Selection;
                                }
                            }

                            //Open Wizard window here.
                            GprcConfigWiz wizard = new();
                            // Ownership and keyboard interop are set up as for the CRR wizard.
                            WindowInteropHelper wih = new(wizard);
                            wih.Owner = IDEForm.Instance.Handle;
                            ElementHost.EnableModelessKeyboardInterop(wizard);

                            var result = wizard.ShowDialog();
                            if (!result.HasValue || result.GetValueOrDefault())
                            {
                                GprcConfigWizardViewmodel? gprcVM = wizard.DataContext as GprcConfigWizardViewmodel;
                                // RcGroupNumber is 1-based. Non-numeric text or a value of 0
                                // means no group, and a value one above the group count is
                                // outside the list.
                                int.TryParse(gprcVM!.RcGroupNumber, out int selectedRcGroupNumber);
                                AbstractNode? nodeOfPreviousRcGroup = selectedRcGroupNumber > 0 ? IDEForm.Instance.RCProjectGroups[selectedRcGroupNumber - 1].GetGroupBaseObject() : null;
                                GPRC? previousGprc = nodeOfPreviousRcGroup as GPRC;
                                // Only a chosen group whose base object is a GPRC leads to the
                                // re-configuration check below. Otherwise the wizard values go
                                // straight into the NodeInfo.
                                if (previousGprc != null)
                                {
                                    // Counts stored on the group's existing GPRC are read through
                                    // GetPropertyValue, unboxed as int, and compared with the new
                                    // wizard values.
                                    int previousInputCount = (int)nodeOfPreviousRcGroup!.GetPropertyValue("inputCount");
                                    int previousBgmCount = (int)nodeOfPreviousRcGroup!.GetPropertyValue("bgmCount");
                                    int previousRoomCount = (int)nodeOfPreviousRcGroup!.GetPropertyValue("roomCount");

                                    //This will be done only when it happens from the second time.
                                    //If count is changed, the links may disappear or become disjointed.
                                    if ((gprcVM.InputCount != previousInputCount) || (gprcVM.BgmCount != previousBgmCount))
                                    {
                                        // Only a change in the input or BGM count asks for
                                        // confirmation; a change in room count alone goes straight
                                        // on. Answering No ends the whole drop.
                                        if (System.Windows.Forms.MessageBox.Show("This RC Group already has StRC block(s). Are you sure you want to change the settings?",
                                            "Caution", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.None) == System.Windows.Forms.DialogResult.Yes)
                                        {
                                            //Cancel all links connected to Gprc in the same RCGroup and recreate all links below.
                                            if (previousGprc.IsChangedInputCount(gprcVM) || previousGprc.IsChangedBgmCount(gprcVM))
                                            {
                                                // Collects the GPRCs of every RC group, then works
                                                // only on those whose rcGroupNumber matches the
                                                // group chosen in the wizard.
                                                List<Norvivex.Creator.Nodes.GPRC> gprcs = IDEForm.Instance.RCProjectGroups
                                                    .SelectMany(group => group.GetRemoteOwnerObjects().OfType<Norvivex.Creator.Nodes.GPRC>()).ToList();
                                                foreach (var gprc in gprcs)
                                                {
                                                    int numberOfRcGroup = 0;
                                                    // Parsed again for each GPRC; non-numeric group text
                                                    // leaves every GPRC untouched.
                                                    if (int.TryParse(gprcVM.RcGroupNumber, out numberOfRcGroup))
                                                    {
                                                        //Will restore links if vm and remote data setting are the same, because button condition can't be compared to vm.
                                                        if (numberOfRcGroup == (int)gprc["rcGroupNumber"]!)
                                                        {
                                                            // With no BGM inputs left, the audio route is
                                                            // removed before the links are backed up.
                                                            if (gprcVM.BgmCount == 0)
                                                            {
                                                                gprc.RemoveAudioRoute();
                                                            }

                                                            // Links are backed up before the counts and ports
                                                            // change and are restored only after the left ports
                                                            // are rebuilt, so the restore runs against the new
                                                            // port set.
                                                            gprc.BackupCurrentLinks(true);
                                                            gprc.BackupLogicLinks(true);  // Backup Logic Links
                                                            gprc.UpdateCountProps(gprcVM);
                                                            gprc.RemoveLeftPotrs(0);
                                                            // The left ports are rebuilt from the wizard panels
                                                            // using the room count read before the change.
                                                            gprc.UpdateLeftPorts(wizard, previousRoomCount, true);
                                                            gprc.UpdatePropOfLeftLabelList();
                                                            gprc.RestoreLinks();
                                                            gprc.RestoreLogicLinks();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return Selection;
                                        }
                                    }
                                }

                                //Inside Gprc and set value of properties
                                SetCountGprcProps(nodeInfo, gprcVM!);

                                //Will set label only in candidate of label count.
                                SetGprcLeftLabelProps(wizard, nodeInfo);
                                // As for CRR, the port counts follow the label lists. Example: 3
                                // inputs and 1 BGM give 4 left ports, and the right side gets 2.
                                nodeInfo.LeftPortInfo.Count = nodeInfo.LeftPortInfo.LabelList.Length;

                                SetGprcRightLabelProps(wizard, nodeInfo);
                                nodeInfo.RightPortInfo.Count = nodeInfo.RightPortInfo.LabelList.Length;
                            }
                            else
                            {
                                return Selection;
                            }
                        }

                        else if (nodeInfo.ClassName.Contains("AGCEnhanced"))
                        {
                            // If DSP click to memu node, Info cannot have the number of Left and Right Ports.  
                            // Obtain the port count by popping up a dialog when the node is configured to a dragd node.  
                            // Please refer to the actions in other blocks.       
                            if (info.InCount == 0 || info.OutCount == 0)
                            {
                                // Shows the count dialog again and again until the user cancels or
                                // enters a count within the channel limit; isCountAccepted tells
                                // the two exits apart.
                                PortCountRequest dialog = new(nodeInfo, false);
                                bool isCountAccepted = false;

                                while (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    int inputCount = dialog.InputCount;
                                    int outputCount = dialog.OutputCount;

                                    // There are two cases, but the AGC in Enhanced uses the total number to count the count. 
                                    // When placing an Enhanced on the Dip, the total number of already placed  
                                    // Enhance The total number of nodes by counting them.
                                    // If the sum count exceeds 32. Pup A without configuring the node
                                    // Pup-up notifying that it is an error and re-enter the count if it occurse.
                                    // Otherwise, configure the node and place it on the DSP.     
                                    if (nodeInfo.TypeNumber == 0)
                                    {
                                        ESP espOwner = CompositeNode;
                                        // Sums ChannelCount over every type 0 AGCEnhanced in the
                                        // project whose OwnerDSP is this ESP; only the new input
                                        // count is added to this sum.
                                        var checkAgcSum =
                                            IDEForm.Instance.GetAbstractNodes<Nodes.AGCEnhanced>().Where(
                                                agcEnhanced => agcEnhanced.OwnerDSP == espOwner && agcEnhanced.TypeNumber == 0)
                                            .ToList().Sum(agcEnhanced => agcEnhanced.ChannelCount);

                                        // Example: 24 channels already placed and 10 requested
                                        // make 34, so the warning shows and the dialog opens
                                        // again. Requesting 8 makes 32, which is accepted.
                                        if (inputCount + checkAgcSum > 32)
                                        {
                                            if (System.Windows.Forms.MessageBox.Show("Total number of channels of \"enhanced with VAD\" is limited to 32 " +
                                                "in this device. Reduce the number of channels.", "Caution",
                                                System.Windows.Forms.MessageBoxButtons.OK) == System.Windows.Forms.DialogResult.OK)
                                                continue;
                                        }
                                    }

                                    // The accepted input count later becomes
                                    // AGCEnhanced.ChannelCount; this branch leaves the NodeInfo
                                    // port counts unchanged.
                                    firstTypeValue = inputCount;
                                    secondTypeValue = outputCount;
                                    isCountAccepted = true;
                                    break;
                                }

                                // Cancelling the dialog, even right after a limit warning, ends
                                // the drop.
                                if (!isCountAccepted)
                                    return Selection;
                            }
                            else
                            {
                                // When the palette entry already carries both counts, no dialog is
                                // shown and the 32-channel check does not run.
                                firstTypeValue = info.InCount;
                                secondTypeValue = info.OutCount;
                            }
                        }

                        // The AEC node is resized by dragging.  
                        else if (nodeInfo.ClassName.Contains("AECProxy"))
                        {

                            try
                            {
                                // Stays -1 until the dialog returns OK. Cancelling throws instead,
                                // so -1 never reaches the port counts.
                                int count = -1; // The number of input and output ports of a node
                                using (VariableCountRequest dialog = new())
                                {
                                    // The maximum value is the number of AEC channels still available
                                    int aecCount = CompositeNode.expansionCardManager.aecStreamManager.NumChannelsAvailable();
                                    dialog.Text = "AEC";
                                    dialog.SetLabelLocation(14, 32);
                                    dialog.SetSpinnerLocation(135, 28);
                                    dialog.SetSpinnerNumeric(1, aecCount, aecCount);
                                    dialog.SetMessage("Number of channels");
                                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        count = dialog.GetCount;
                                    }
                                    else
                                    {
                                        // Cancel is reported as an exception, so the catch below
                                        // logs it and the method returns null instead of
                                        // Selection.
                                        throw new Exception("Invalid Channel Number");
                                    }
                                }

                                // Update info by the number of ports, not the number of streams.
                                nodeInfo.LeftPortInfo.Count = count;
                                // Left and right counts are the same; after creation,
                                // AECProxy.SetChannelCount reads LeftPortInfo.Count.
                                nodeInfo.RightPortInfo.Count = count;
                            }
                            catch (Exception e)
                            {
                                ApplicationLog.Error(e);
                                return null;
                            }
                        }

                        // This block changes the number of output ports
                        else if (nodeInfo.ClassName.Contains("AudioRouteRx"))
                        {
                            // Fixed at one; after creation, AudioRouteRx.SetChannelCount reads
                            // this count.
                            nodeInfo.LeftPortInfo.Count = 1;
                        }
                        else if (nodeInfo.ClassName.Contains("LogicRouteRx"))
                        {
                            // LogicRouteRx uses its top ports; after creation, SetChannelCount
                            // reads TopPortInfo.Count, which is 1 here.
                            nodeInfo.TopPortInfo.Count = 1;
                        }
                        else if (nodeInfo.ClassName.Contains("LogicRouteTx"))
                        {
                            string portNumberAndLabel = tn.Text;
                            // The palette text goes to the logic route manager, which returns the
                            // node to place, and a null result skips this item. The instance
                            // limit, selection and focus steps further down are not reached for
                            // this block.
                            LogicRouteTx? theSource = LogicRouteManager.Instance.DragLogicRouteFromPalette(CompositeNode, portNumberAndLabel);
                            if (theSource == null)
                                continue;

                            theSource.Center = docPoint;

                            continue; // Not necessary to do as the code below is concerning when adding digital input/outputs (buffers)
                        }
                        else
                        {
                            // count dialog will be shown if there are multiple types of in and out of node.
                            if (info.InCount == 0 || info.OutCount == 0)
                            {
                                // A count dialog appears only when the palette entry lacks an
                                // input or an output count; cancelling ends the drop.
                                PortCountRequest dialog = new(nodeInfo, false);
                                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                {
                                    firstTypeValue = dialog.InputCount;
                                    secondTypeValue = dialog.OutputCount;
                                }
                                else
                                {
                                    return Selection;
                                }
                            }
                            else
                            {
                                // Both counts come straight from the palette entry.
                                firstTypeValue = info.InCount;
                                secondTypeValue = info.OutCount;
                            }

                            // The AMM also checks the output nominal value restriction.
                            // Port changes of node type 0 of AMM will be additionally treated.
                            // If the port is 3 or less initially, add 3 multiple.
                            if (nodeInfo.ClassName.Equals(typeof(AMMGated).FullName))
                            {
                                CreatorPropertyInfo outputSettingsBtn = nodeInfo.NodePropertyInfoList.Find((CreatorPropertyInfo item) => { return item.Name.Equals("outputNomLimit"); })!;
                                CreatorPropertyInfo virginSettingsBtn = nodeInfo.NodePropertyInfoList.Find((CreatorPropertyInfo item) => { return item.Name.Equals("virginNomLimit"); })!;
                                // Both nominal limit properties get the input count capped at 3.
                                // Example: 8 inputs give 3, and 2 inputs give 2.
                                int value = firstTypeValue > 3 ? 3 : firstTypeValue;
                                outputSettingsBtn.Value = (double)value;
                                virginSettingsBtn.Value = (double)value;
                                virginSettingsBtn.Max = double.MaxValue; //The initial maximum value was 0(NULL), so before writing, change the maximum value.
                            }

                            // When the MiC mixr node type is 0 or AGCEnhanced, the number of input and output ports is changed when placed  
                            // The port count dialog is shown before arrangement.
                            // Do not change port count of AMM.
                            if (!nodeInfo.ClassName.Equals(typeof(AMM).FullName) &&
                                !nodeInfo.ClassName.Equals(typeof(AGCEnhanced).FullName) && !nodeInfo.ClassName.Equals(typeof(AMMGated).FullName))
                            {
                                // The other variable blocks take their port counts straight from
                                // the two values. AMM and AMMGated are left out here and get
                                // theirs through ChannelCount after creation.
                                nodeInfo.LeftPortInfo.Count = firstTypeValue;
                                nodeInfo.RightPortInfo.Count = secondTypeValue;
                            }
                        }
                    }
                    else if (nodeInfo.ClassName.EndsWith("SmartBass"))
                    {
                        // The view model is built from this ESP and the NodeInfo. An
                        // AvailableOutputCount below 1 stops the drop before the wizard opens.
                        smartBassVM = new SmartBassWizardViewModel(CompositeNode, nodeInfo);
                        if (smartBassVM.AvailableOutputCount < 1)
                        {
                            System.Windows.Forms.MessageBox.Show("SmartBass blocks must be connected directly to outputs. No unused outputs are available, so a SmartBass block " +
                                "cannot be added. ", "Unable to Add SmartBass", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                            return Selection;
                        }

                        SmartBassWizardWindow wizard = new(smartBassVM);
                        WindowInteropHelper wih = new(wizard);
                        // Owned by the IDE form like the other wizards. A null or true result
                        // carries on with creation, and false ends the drop.
                        wih.Owner = IDEForm.Instance.Handle;

                        var result = wizard.ShowDialog();
                        if (!result.HasValue || result.GetValueOrDefault()) { } //do nothing, continue
                        else
                        {
                            return Selection;
                        }
                    }

                    // An InstanceLimit of 0 or less means no limit. Otherwise, objects in the
                    // document whose class name equals this ClassName are counted, and reaching
                    // the limit shows the message and ends the drop. Example: with limit 2 and two
                    // blocks placed, a third is refused. The dialogs and wizards above have
                    // already run by this point.
                    if (nodeInfo.InstanceLimit > 0 && Document.CopyArray().OfType<AbstractNode>().Count(
                        abstractNode => nodeInfo.ClassName.Equals(abstractNode.GetClassName())) >= nodeInfo.InstanceLimit)
                    {
                        // The namespace prefix is stripped so the message shows only the short
                        // class name.
                        System.Windows.Forms.MessageBox.Show($"Only {nodeInfo.InstanceLimit} blocks of type {nodeInfo.ClassName.Replace("Norvivex.Creator.Nodes.", string.Empty)} can exist in this device at a time.");
                        return Selection;
                    }

                    // Three exclusive creation paths follow: variable-stream classes,
                    // hideable-node classes, and everything else.
                    if (ExpansionCardFactory.Instance.UsesVariableStreams(nodeInfo.ClassName, CompositeNode))
                    {
                        // When DANTE row typed object is dragged and dropped, the DANTE input node of carrier card is made appear and add it
                        if (tn.Text.StartsWith("Input via"))
                        {
                            // Truncates to multiples of 10 rather than using RoundToCellSize.
                            // Example: (127.5, 64.0) becomes (120, 60).
                            int x = (int)(docPoint.X / 10) * 10;
                            int y = (int)(docPoint.Y / 10) * 10;
                            // Palette rows whose text starts with Input via are resolved by the
                            // Dante route manager from that text, and a null result places
                            // nothing.
                            var danteStreamNode = DanteRouteManager.Instance.DragDspFromPalette(CompositeNode, tn.Text);
                            if (danteStreamNode != null)
                                danteStreamNode.Location = new PointF(x, y);
                        }
                        // This processing is done when clicking on the dip of the stream and placing an object.  
                        // For example, when clicking on an AEC object, click the "AecChannel" object of the Palette tree.
                        // The latter dragging also changes the objects placed at the top of the Dip as well.
                        else if (CompositeNode != null)
                        {
                            // EditCompositeChannels returns the object for this class from the
                            // ESP. It is shown and made deletable, and it is marked variable when
                            // it has the PROP_IS_VARIABLE property.
                            var objects = CompositeNode.EditCompositeChannels(nodeInfo.ClassName);
                            if (objects != null)
                            {
                                int x = (int)(docPoint.X / 10) * 10;
                                int y = (int)(docPoint.Y / 10) * 10;
                                objects.Location = (new PointF(x, y));
                                objects.Visible = true;
                                objects.Deletable = true;
                                CreatorProperty? stream = objects!.GetProperty(DigitalStream.PROP_IS_VARIABLE);
                                if (stream != null)
                                {
                                    stream!.SetValue(true);
                                }
                            }
                        }
                    }
                    else if (ExpansionCardFactory.Instance.UsesNodeHiding(nodeInfo.ClassName, CompositeNode))
                    {
                        // Hideable nodes are not built from NodeInfo. AddHideableNode returns one
                        // from the ESP by class name, and a null result places nothing.
                        if (CompositeNode != null)
                        {
                            // If the DSP is TYPE1 and there are no UsbRx objects on it, copy the
                            // User input the number of output channels. If UsbRx already exists in TYPE1
                            // The count of existing UsbRx objects is configured.
                            if (nodeInfo.ClassName.Equals(typeof(UsbTx).FullName))
                            {
                                // The channel dialog appears only for these two type numbers and
                                // only before any UsbRx exists. In every other case the UsbTx gets
                                // firstTypeValue, which is 2 by default.
                                if (CompositeNode.TypeNumber == 3 || CompositeNode.TypeNumber == 6) // ESP412(Redline), TRY-90 iDP-60
                                {
                                    // There are no UsbRx objects 
                                    if (CompositeNode.GetAbstractNodes<UsbRx>(-1).Count == 0)
                                    {
                                        PortCountRequest dialog = new(nodeInfo, false);
                                        if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                                        {
                                            // Only the output count is used; it becomes the UsbTx
                                            // ChannelCount below.
                                            firstTypeValue = dialog.OutputCount;
                                        }
                                        else
                                        {
                                            return Selection;
                                        }
                                    }
                                }
                            }

                            var node = CompositeNode.AddHideableNode(nodeInfo.ClassName);
                            if (node != null)
                            {
                                if (node is UsbTx)
                                    ((UsbTx)node).ChannelCount = firstTypeValue;

                                // Snapped to multiples of 10 the same way as the stream objects
                                // above.
                                int x = (int)(docPoint.X / 10) * 10;
                                int y = (int)(docPoint.Y / 10) * 10;
                                node.Location = (new PointF(x, y));
                                node.Visible = true;
                                node.Deletable = true;
                            }
                        }
                    }
                    else
                    {
                        //check to see if dragged card is one we want to make visible
                        if (MakeDraggedIOCardsVisible(nodeInfo, docPoint))
                        {
                            // When the class matched an I/O card type, the card's nodes have been
                            // handled and the whole drop ends here, so later items in the same
                            // drag are not processed.
                            Focus();
                            return Selection;
                        }

                        // Other types of Dante object are not written to CreatorPropertyInfo and are not pushed to CreatorPropertyInfo,  
                        // Both a Rx terminal and a Tx terminal are created and connected to 160cH via a terminal object called DANTE.  
                        // Because of that problem, processing will be added as a special exception processing here.
                        DigitalStream? leftDanteInsert, rightDanteInsert;
                        // Both inserts stay null unless a DeviceEndpoint is dropped; the GPI and
                        // GPO placement further down reads them.
                        leftDanteInsert = rightDanteInsert = null;
                        AbstractNode abstractNode;
                        // DEVCE_ENDPOINT
                        if (nodeInfo.ClassName.Contains("DeviceEndpoint"))
                        {
                            // The endpoint is created but only added to the document after both
                            // inserts succeed. A failed left insert skips the item, and a failed
                            // right insert also removes the left insert if the document holds it.
                            abstractNode = CreateAbstractNode(nodeInfo);
                            abstractNode.LabelString = info.Text;
                            if (!this.CreateDanteInsert(abstractNode, PortAlign.LEFT, docPoint, out leftDanteInsert))
                                continue;
                            if (!this.CreateDanteInsert(abstractNode, PortAlign.RIGHT, docPoint, out rightDanteInsert))
                            {
                                if (leftDanteInsert != null && Document.Contains(leftDanteInsert))
                                    Document.Remove(leftDanteInsert);
                                continue;
                            }
                            if (rightDanteInsert != null && leftDanteInsert != null)
                            {
                                // The inserts sit either side of the drop point, 15 units clear of
                                // it. Example: drop X 200 and widths of 60 give a left center of
                                // 155 and a right center of 245.
                                leftDanteInsert!.Center = new PointF(docPoint.X - leftDanteInsert.Width / 2 - 15, docPoint.Y);
                                rightDanteInsert!.Center = new PointF(docPoint.X + rightDanteInsert.Width / 2 + 15, docPoint.Y);
                                leftDanteInsert.LabelString = (abstractNode.LabelString + " Rx");
                                rightDanteInsert.LabelString = (abstractNode.LabelString + " Tx");
                            }
                            // The endpoint itself is hidden and not printed; on the canvas it
                            // appears through its Rx and Tx inserts and the GPI and GPO blocks
                            // added later.
                            abstractNode.Visible = false;
                            abstractNode.Printable = false;
                        }
                        // DEVCE_ENDPOINT AV DECODER
                        else if (nodeInfo.ClassName.EndsWith("AVDecoderEndpoint"))
                        {
                            // The decoder stays visible but is not printed, and it gets a linked
                            // GPI block placed above and to the left of it.
                            abstractNode = CreateAbstractNode(nodeInfo);
                            abstractNode.LabelString = info.Text;
                            abstractNode.Visible = true;
                            abstractNode.Printable = false;
                            // The GPI NodeInfo is found by replacing Endpoint with Gpi in the
                            // class name, so a name ending AVDecoderEndpoint maps to one ending
                            // AVDecoderGpi. It uses the palette type number without the
                            // GetTypeNumber adjustment.
                            NodeInfo? nodeInfoGpi = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(info.NodeClassName!.Replace("Endpoint", "Gpi"), info.TypeNumber);
                            if (nodeInfoGpi != null)
                            {
                                AVDecoderGpi? gpi = CreateAbstractNode(nodeInfoGpi) as AVDecoderGpi;
                                if (gpi != null)
                                {
                                    gpi.ParentDecoder = (AVDecoderEndpoint)abstractNode;
                                    gpi.LabelString = (info.Text + " GPI");
                                    // Centered 30 units left of the drop point and 25 plus one
                                    // grid cell height above it, snapped to the grid.
                                    gpi.Center = new PointF(Utility.RoundToCellSize(docPoint.X - 30), Utility.RoundToCellSize(docPoint.Y - 25 - GraphView.GRID_CELL_SIZE.Height));
                                    Document.Add(gpi);
                                }
                            }
                        }
                        else
                        {
                            // Logic nodes are labelled with the palette text followed by 1.
                            abstractNode = CreateAbstractNode(nodeInfo);
                            if (abstractNode is (LogicNode))
                                abstractNode.LabelString = (info.Text + " 1");

                            // Applies the counts gathered above according to the runtime type; the
                            // first type test that matches wins.
                            if (nodeInfo.IsVariable)
                            {
                                if (abstractNode is (LogicNode logicNode))
                                {
                                    logicNode.ActionCount = firstTypeValue;
                                    logicNode.TriggerCount = secondTypeValue;
                                }
                                else if (abstractNode is (PsetRecallNode psetRecallNode))
                                {
                                    psetRecallNode.InitializeActionCount(firstTypeValue);
                                }
                                else if (abstractNode is (VirtualGPI virtualGpi))
                                {
                                    virtualGpi.TriggerCount = secondTypeValue;
                                }
                                else if (abstractNode is (VirtualGPO virtualGpo))
                                {
                                    virtualGpo.ActionCount = firstTypeValue;
                                }
                                else if (abstractNode is (Nodes.CRR crrNode))
                                {
                                    crrNode.SetPropertiesForWizard();
                                    crrNode.SetDefaultValue();
                                }
                                else if (abstractNode is AMM amm)
                                {
                                    amm.ChannelCount = firstTypeValue;
                                }
                                else if (abstractNode is AMMGated ammGated)
                                {
                                    ammGated.ChannelCount = firstTypeValue;
                                }
                                else if (abstractNode is VoiceActivityDetector vad)
                                {
                                    vad.ChannelCount = firstTypeValue;
                                }
                                else if (abstractNode is AGCEnhanced agcEnhanced)
                                {
                                    agcEnhanced.ChannelCount = firstTypeValue;
                                }
                                else if (abstractNode is AECProxy aec)
                                {
                                    // The AEC, audio route and logic route receivers read the
                                    // counts stored on the NodeInfo rather than the two type
                                    // values.
                                    aec.SetChannelCount(nodeInfo.LeftPortInfo.Count);
                                }
                                else if (abstractNode is AudioRouteRx arr)
                                {
                                    arr.SetChannelCount(nodeInfo.LeftPortInfo.Count);
                                }
                                else if (abstractNode is LogicRouteRx lrr)
                                {
                                    lrr.SetChannelCount(nodeInfo.TopPortInfo.Count);
                                    LogicRouteRx gatewayRx = (LogicRouteRx)abstractNode;
                                    // The label comes from the logic route manager's globally
                                    // unique generic name rather than from the palette text.
                                    string label = LogicRouteManager.Instance.GetGloballyUniqueGenericName();
                                    gatewayRx.LabelString = label;
                                }
                            }

                            try
                            {
                                if (abstractNode is VariablePEQ)
                                {
                                    int numBands = -1;
                                    int metaData = nodeInfo.TypeNumber;
                                    // Band count by palette type: types 0 to 3 give 3, 5, 7 and 9
                                    // bands, and types 4 and 5 ask the user through band presets.
                                    // Any other type keeps -1, so no band is switched on.
                                    switch (metaData)
                                    {
                                        case 0:
                                            numBands = 3;
                                            break;
                                        case 1:
                                            numBands = 5;
                                            break;
                                        case 2:
                                            numBands = 7;
                                            break;
                                        case 3:
                                            numBands = 9;
                                            break;
                                        case 4: //for an input
                                        case 5: //for an output
                                            // These two types are marked as variable channel count
                                            // before the band dialog opens.
                                            abstractNode["varChannelCount"] = true;
                                            using (VariableCountRequest dialog = new())
                                            {
                                                dialog.ConfigurePresets(new VariableCountRequest.Preset[]
                                                {
                                                new() { Label = "3 Band", Value = 3 },
                                                new() { Label = "5 Band", Value = 5 },
                                                new() { Label = "7 Band", Value = 7 },
                                                new() { Label = "9 Band", Value = 9 }
                                                });

                                                // Cancelling throws, so the catch logs it and the
                                                // method returns null; the node has not yet been
                                                // added to the document.
                                                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                                {
                                                    numBands = dialog.GetCount;
                                                }
                                                else
                                                {
                                                    throw new Exception("Invalid Filter Number");
                                                }
                                            }
                                            break;
                                    }

                                    //activate all the bands up to numBands
                                    for (int i = 1; i <= numBands; i++)
                                    {
                                        // Example: type 1 gives 5 bands and sets bandActive1
                                        // through bandActive5 to true.
                                        string name = "bandActive" + i;
                                        abstractNode[name] = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                                return null;
                            }
                        }
                        // All three creation branches meet here: the node is centered on the
                        // snapped drop point and added to the document.
                        abstractNode.Center = docPoint;
                        Document.Add(abstractNode);

                        if (abstractNode is SmartBass smartBass)
                        {
                            if (smartBassVM != null)
                            {
                                // smartBassVM is set only when this item went through the
                                // SmartBass branch. The optional PEQ node is created and linked in
                                // front of the SmartBass block, and then its outputs are linked.
                                LoudspeakerProcessor? peqNode = ApplySmartBassWizardConfig(smartBass, smartBassVM, info, docPoint);
                                AddSmartBassLinks(peqNode, abstractNode, smartBassVM.OutputCollection);
                            }
                        }
                        else if (abstractNode is DeviceEndpoint)
                        {
                            // Height of the taller insert, used to push the GPI up and the GPO
                            // down. Example: inserts 80 and 60 high give 80, so the GPI center Y
                            // becomes drop Y minus (64 + 80) / 2, that is 72 above.
                            float max = 0;
                            if (rightDanteInsert != null || leftDanteInsert != null)
                            {
                                if (rightDanteInsert != null)
                                    max = rightDanteInsert.Height;
                                if (leftDanteInsert != null && leftDanteInsert.Height > max)
                                    max = leftDanteInsert.Height;
                            }
                            // The GPI NodeInfo is found by appending Gpi to the palette class
                            // name, with the unadjusted type number.
                            NodeInfo? nodeInfoGpi = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(info.NodeClassName + "Gpi", info.TypeNumber);
                            if (nodeInfoGpi != null)
                            {
                                DeviceEndpointGpi? deviceEndpointGpi = CreateAbstractNode(nodeInfoGpi) as DeviceEndpointGpi;
                                if (deviceEndpointGpi != null)
                                {
                                    deviceEndpointGpi.ParentEndpoint = (DeviceEndpoint)abstractNode;
                                    deviceEndpointGpi.LabelString = (info.Text + " GPI");
                                    // Without any insert, the GPI and GPO keep the position
                                    // CreateAbstractNode gave them.
                                    if (rightDanteInsert != null || leftDanteInsert != null)
                                        deviceEndpointGpi.Center = new PointF(Utility.RoundToCellSize(docPoint.X), Utility.RoundToCellSize(docPoint.Y - (64 + max) / 2));
                                    Document.Add(deviceEndpointGpi);
                                }
                            }
                            NodeInfo? nodeInfoGpo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(info.NodeClassName + "Gpo", info.TypeNumber);
                            if (nodeInfoGpo != null)
                            {
                                DeviceEndpointGpo? deviceEndpointGpo = CreateAbstractNode(nodeInfoGpo) as DeviceEndpointGpo;
                                if (deviceEndpointGpo != null)
                                {
                                    deviceEndpointGpo.ParentEndpoint = (DeviceEndpoint)abstractNode;
                                    deviceEndpointGpo.LabelString = (info.Text + " GPO");
                                    if (rightDanteInsert != null || leftDanteInsert != null)
                                    {
                                        // Places the GPO below the drop point by half its own
                                        // height plus half the taller insert, plus one grid cell,
                                        // snapped to the grid.
                                        deviceEndpointGpo.Center = new PointF(
                                            Utility.RoundToCellSize(docPoint.X),
                                            Utility.RoundToCellSize(docPoint.Y + (deviceEndpointGpo.Height + max) / 2 + GraphView.GRID_CELL_SIZE.Height));
                                    }
                                    Document.Add(deviceEndpointGpo);
                                }
                            }
                            // Necessary to update Dante route list when Dante channels are swapped and when encode config is loaded etc.
                            CompositeNode.UpdateUsedDanteChannels();
                        }

                        // Force selection of node in Document after Drop has is complete
                        if (Document.Contains(abstractNode))
                        {
                            // The dropped block becomes the only selected object; for a
                            // DeviceEndpoint that is the hidden endpoint.
                            Selection.Select(abstractNode);
                        }

                        // Ensure focus is set to document to make tracking of paste location and tooltip for new item possible.
                        Focus();

                        // Post initialization tasks for specific node
                        if (abstractNode is GPRC gprcNode)
                        {
                            // A progress window opens only if none is open yet. It is shown,
                            // reduced and given 100 ms before the room setup starts, and
                            // AddDocumentAndRcGroup below needs it to be non-null.
                            if (gprcNode != null && ProgressBarWindow == null)
                            {
                                ProgressBarWindow = new ProgressBarWindow();
                                ProgressBarWindow.CanClose = false;
                                ProgressBarWindow.SetTitle("Set the Standard Room Combiner");
                                ProgressBarWindow.ShowDialog(IDEForm.Instance, true);
                                ProgressBarWindow.ReductionWindow();
                                System.Threading.Thread.Sleep(100);
                            }

                            // Returns the dropped GPRC plus one copy for each extra room. Each of
                            // them gets its label list properties rebuilt from its actual ports
                            // and a new GprcViewModel.
                            List<Norvivex.Creator.Nodes.GPRC> gprcNodes = AddDocumentAndRcGroup(gprcNode);
                            foreach (Norvivex.Creator.Nodes.GPRC gprc_ in gprcNodes)
                            {
                                List<string> leftLabels = new List<string>();
                                List<string> rightLabels = new List<string>();

                                // set the left label
                                Norvivex.Creator.Properties.CreatorProperty gprcLeftLabel = gprc_.GetProperty("leftLabelList");
                                Norvivex.Creator.Properties.CreatorProperty gprcRightLabel = gprc_.GetProperty("rightLabelList");
                                foreach (NodePort leftPort in gprc_.GetLeftPorts())
                                {
                                    leftLabels.Add(leftPort.Label.Text);
                                }
                                // Labels are joined with commas, the same format the wizard label
                                // code writes.
                                gprcLeftLabel.SetValue(string.Join(",", leftLabels));

                                foreach (NodePort leftPort in gprc_.GetRightPorts())
                                {
                                    rightLabels.Add(leftPort.Label.Text);
                                }
                                gprcRightLabel.SetValue(string.Join(",", rightLabels));

                                // set the view model
                                GprcViewModel gprcVM = new GprcViewModel(gprc_);
                                gprc_.NodeViewModel = gprcVM;
                            }

                            // increment the progress bar after the animation of link group is finished
                            nodes = (nodes += (100 / gprcNodes.Count) + 4);
                            // The counter was just raised by 100 divided by the GPRC count, plus
                            // 4; with 3 GPRCs that is 33 + 4 = 37.
                            ProgressBarWindow.SetValue(nodes);

                            //Open the GprcRoomWindow 
                            if ((bool)gprcNode.GetPropertyValue("continueToBuild"))
                            {
                                // The room window opens only when the wizard's continue-to-build
                                // choice was stored as true on the node.
                                gprcNode.OpenRoomWindow();
                            }

                            // Execution is complete and it is not a window for continuing the setting.
                            if (ProgressBarWindow != null && !ProgressBarWindow.IsDisposed)
                            {
                                // CanClose is set before DoClose because the window was created
                                // with CanClose false.
                                ProgressBarWindow.CanClose = true;
                                ProgressBarWindow.DoClose();
                            }

                            // Cleared in every case, so the next GPRC drop opens a new window.
                            ProgressBarWindow = null;
                        }
                    }
                }
            }

            // The current selection is returned as the collection the drop produced.
            return Selection;
        }

        /// <summary>
        /// Copies the wizard's speaker, amplifier, impedance and input type to the SmartBass block.
        /// When the add-PEQ option is checked, it also creates a LoudspeakerProcessor whose class
        /// name is derived from the SmartBass name, using type 0. Returns that PEQ block, or null
        /// when none was requested or its NodeInfo or cast fails.
        /// </summary>
        private LoudspeakerProcessor? ApplySmartBassWizardConfig(SmartBass smartBassNode, SmartBassWizardViewModel vm, TreeNodeInfo treeInfo, PointF docPoint)
        {
            LoudspeakerProcessor? speakerPeqNode = null;

            smartBassNode.SetSpeaker(vm.SpeakerName!);
            smartBassNode.SetAmplifier(vm.AmplifierName!);
            smartBassNode.SetImpedance(vm.Impedance);
            smartBassNode.SetInputType(vm.InputType);

            if (vm.IsAddPeqChecked)
            {
                NodeInfo? nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(treeInfo.NodeClassName!.Replace("SmartBass", "LoudspeakerProcessor"), 0);
                if (nodeInfo != null)
                {
                    speakerPeqNode = CreateAbstractNode(nodeInfo) as LoudspeakerProcessor;
                    if (speakerPeqNode != null)
                    {
                        // Placed one block width plus 30 to the left of the drop point, snapped to
                        // the grid, so it sits in front of the SmartBass block.
                        speakerPeqNode.Center = new PointF(
                            Utility.RoundToCellSize(docPoint.X - speakerPeqNode.Width - 30),
                            Utility.RoundToCellSize(docPoint.Y));

                        Document.Add(speakerPeqNode);

                        // after adding, load the speaker values into the node and set the collection to the resulting PEQ in the node.
                        speakerPeqNode.LoadSpeakerPeq(vm.SpeakerName!);
                    }
                }
            }

            // Null tells AddSmartBassLinks to skip the PEQ link.
            return speakerPeqNode;
        }

        // Adds links from the peq node output to the SmartBass node input, and from the smartbass outputs to the configured channels  
        private void AddSmartBassLinks(LoudspeakerProcessor? speakerPeqNode, AbstractNode smartBassNode, IEnumerable outputCollection)
        {
            // add link to speaker peq node, if the node exists
            if (speakerPeqNode != null)
            {
                // Right port 0 of the PEQ feeds left port 0 of the SmartBass block.
                GraphLink link = new() { FromPort = speakerPeqNode.GetRightPort(0), ToPort = (smartBassNode.GetLeftPort(0)) };
                GraphDoc.LinksLayer.Add(link);
            }

            // Each top-level output item is walked recursively by AddOutputLinks.
            foreach (OutputItem outputItem in outputCollection)
            {
                AddOutputLinks(outputItem, smartBassNode);
            }
        }

        /// <summary>
        /// Does the same output linking as AddSmartBassLinks, without a PEQ block in front.
        /// </summary>
        private void AddDynamicEqLinks(AbstractNode node, IEnumerable outputCollection)
        {
            foreach (OutputItem outputItem in outputCollection)
            {
                AddOutputLinks(outputItem, node);
            }
        }

        /// <summary>
        /// Depth-first walk. An item with children links only through its children, whatever its
        /// own IsChecked, and a leaf links only when checked.
        /// </summary>
        private void AddOutputLinks(OutputItem output, AbstractNode node)
        {
            // if this output has children, inspect those
            if (output.Children.Count > 0)
            {
                foreach (OutputItem child in output.Children)
                {
                    AddOutputLinks(child, node);
                }
            }
            // recursion will perform this if the node is a child node
            else if (output.IsChecked)
            {
                // Every link starts at right port 0 of the node, so all checked outputs share one
                // source port.
                GraphLink link = new() { FromPort = node.GetRightPort(0), ToPort = output.Port };
                GraphDoc.LinksLayer.Add(link);
            }
        }

        /// <summary>
        /// Asks the expansion card manager for Dante inserts on an endpoint, using the port labels
        /// for its type number. Returns false only when the manager refuses. Zero ports counts as
        /// success with nothing created, and output stays null in every case.
        /// </summary>
        private bool CreateAVInsert(AbstractNode node, PortAlign portAlign, PointF docPoint, out DigitalStream? output)
        {
            output = null;

            int numPorts;
            string[] labels;
            CarrierCardHelper.GetPortLabels(node.TypeNumber, portAlign, out numPorts, out labels);
            if (numPorts > 0)
            {
                // create DANTE input or outputs
                DeviceEndpoint? device = node as DeviceEndpoint;
                if (! CompositeNode.expansionCardManager.CreateDanteInsertForEndpoint(device, portAlign, numPorts, labels))
                {
                    return false;
                }
            }
            return true;
        }


        // Dante Encode Decode HANDLER: This function dragging over visio
        private bool CreateDanteInsert(AbstractNode node, PortAlign portAlign, PointF docPoint, out DigitalStream? output)
        {
            // Output stays null when the type has no ports on this side; callers then skip
            // positioning and labelling for it.
            output = null;

            // LEFT picks the embedded Dante Rx insert and RIGHT the Tx insert.
            bool isLeft = PortAlign.LEFT == portAlign;
            int numPorts;
            string[] labels;

            // Dante_Encode_decode_Implementation
            CarrierCardHelper.GetPortLabels(node.TypeNumber, portAlign, out numPorts, out labels);
            // Zero ports counts as success, so an endpoint type with ports on only one side is
            // still placed.
            if (numPorts > 0)
            {
                // create Dante input or outputs
                DeviceEndpoint? device = node as DeviceEndpoint;
                // A refusal from the expansion card manager returns false, and the caller then
                // skips or unwinds the endpoint.
                if (!CompositeNode.expansionCardManager.CreateDanteInsertForEndpoint(device, portAlign, numPorts, labels))
                {
                    return false;
                }

                // Reads back the insert the card manager attached to the endpoint for this side.
                output = isLeft ? device.ImbeddedDanteRx : device.ImbeddedDanteTx;
                if (output != null)
                {
                    _ = output.GetSubscriptions();

                    // The Rx insert's subscriptions are stored as the endpoint's
                    // StoredTxSubscriptions, and the Tx insert's as StoredRxSubscriptions.
                    if (isLeft)
                        ((node as DeviceEndpoint)!).StoredTxSubscriptions = output.GetSubscriptions();
                    else
                        ((node as DeviceEndpoint)!).StoredRxSubscriptions = output.GetSubscriptions();
                    

                    // Centered on the drop point here; DoExternalDrop moves the two inserts apart
                    // afterwards.
                    output.Center = docPoint;
                }
            }

            return true;
        }

        /// <summary>
        /// Handles USB, PSTN and VoIP I/O classes by revealing the matching expansion card nodes
        /// instead of creating a new block. Returns true when the class name matched any of these,
        /// even if no nodes were returned, and that makes DoExternalDrop end the drop.
        /// </summary>
        public bool MakeDraggedIOCardsVisible(NodeInfo info, PointF docPoint)
        {
            bool tryToMakeNodesVisible = false;
            var cNode = CompositeNode;
            IONode[]? visibleCardsAdded = null;

            // Without an ESP composite or card manager nothing is tested and the result is false.
            if (cNode != null && cNode.expansionCardManager != null)
            {
                var expansionCardManager = cNode.expansionCardManager;
                // These are separate ifs, not else-if. Each matching test calls
                // SetIoNodesVisibility, but only the nodes from the last match are placed.
                if (info.ClassName.Contains("UsbRx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            x => x.card_type == Nodes.NetworkNode.IOCardType.USB,
                            true,
                            SelectInputs);
                }

                if (info.ClassName.Contains("UsbTx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            x => x.card_type == Nodes.NetworkNode.IOCardType.USB,
                            true,
                            SelectOutputs);
                }

                if (info.ClassName.Contains("PstnRx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            x => x.card_type == Nodes.NetworkNode.IOCardType.PSTN,
                            true,
                            SelectInputs);
                }

                if (info.ClassName.Contains("PstnTx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            x => x.card_type == Nodes.NetworkNode.IOCardType.PSTN,
                            true,
                            SelectOutputs);
                }

                // VoIP covers both card types that IsVoipCard accepts.
                if (info.ClassName.Contains("VoipRx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            IsVoipCard,
                            true,
                            SelectInputs);
                }

                if (info.ClassName.Contains("VoipTx"))
                {
                    tryToMakeNodesVisible = true;
                    visibleCardsAdded =
                        expansionCardManager.SetIoNodesVisibility(
                            IsVoipCard,
                            true,
                            SelectOutputs);
                }

                // Space the new objects down a bit
                if (tryToMakeNodesVisible && visibleCardsAdded != null)
                {
                    // Stacks the revealed nodes downward. Each node gets the current point as
                    // Location, the point moves 40 down, and the node is then centered on the new
                    // point. Example: a drop point of (100, 100) centers the first node at (100,
                    // 140) and the second at (100, 180).
                    PointF loc = docPoint;
                    foreach (var obj in visibleCardsAdded)
                    {
                        obj.Location = loc;
                        loc.Y += 40;
                        obj.Center = loc;
                        Document.Add(obj);
                    }
                }
            }

            // True means the class was an I/O card class, whether or not any nodes were revealed.
            return tryToMakeNodesVisible;
        }

        /// <summary>
        /// Selector passed to SetIoNodesVisibility to pick a card's input nodes.
        /// </summary>
        private static IONode[] SelectInputs(ExpansionCard card)
        {
            return card.GetInputNodes();
        }

        /// <summary>
        /// Selector passed to SetIoNodesVisibility to pick a card's output nodes.
        /// </summary>
        private static IONode[] SelectOutputs(ExpansionCard card)
        {
            return card.GetOutputNodes();
        }

        /// <summary>
        /// Matches both VoIP card types, including the single-channel one.
        /// </summary>
        private static bool IsVoipCard(ExpansionCard card)
        {
            return NetworkNode.IOCardType.VOIP == card.card_type || NetworkNode.IOCardType.VOIP1Channel == card.card_type;
        }

        /// <summary>
        /// Non-null only while a GPRC drop is finishing; DoExternalDrop sets it and clears it.
        /// </summary>
        public ProgressBarWindow? ProgressBarWindow { get; private set; }

        /// <summary>
        /// Colour order: an offline IDE first, then system mute, then this ESP's connection state.
        /// When the IDE is online and not muted but there is no ESP composite, the colour is left
        /// as it was.
        /// </summary>
        public override void UpdateBackColor()
        {
            // every interval determine if devices are online or not
            if (!IDEForm.Instance.IsOnline)
            {
                BackColor = GraphView.SystemDefaultColor;
            }
            else
            {
                if (IDEForm.Instance.IsSystemMute)
                {
                    BackColor = GraphView.SystemMuteColor;
                }
                else if (CompositeNode != null)
                {
                    if (!CompositeNode.IsConnected)
                    {
                        // A lost-communication flag paints the lost colour once and is then
                        // cleared.
                        if (CompositeNode.IsCommunicationLost)
                        {
                            BackColor = GraphView.SystemLostConnectionColor;
                            CompositeNode.IsCommunicationLost = false;
                        }
                        else if (BackColor != GraphView.SystemLostConnectionColor)
                        {
                            // While the device stays disconnected, the lost colour remains,
                            // because the not-connected colour is set only when the current colour
                            // is not the lost one. Example: a lost flag on one tick gives the lost
                            // colour, and later ticks keep it until the device connects and turns
                            // the view to the online colour.
                            BackColor = GraphView.SystemNotConnectedColor;
                        }
                    }
                    else
                    {
                        BackColor = GraphView.SystemOnlineColor;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether a block type may be dropped on this ESP. The checks run in order and the
        /// first one that returns decides, so the Inferno-only list wins over the ESP00 exclusions,
        /// and both win over the subclass rules and base.CanAdd.
        /// </summary>
        protected override bool CanAdd(Type type)
        {
            if (type == null)
                return false;

            var composite = CompositeNode;

            // this will have to be handled specially as an ESP will only have a limited number of AEC nodes allowed.
            if (type.IsEquivalentTo(typeof(AECProxy)))
            {
                // AEC blocks depend only on the remaining AEC capacity.
                return composite != null && composite.HasAecCapacity();
            }

            // Special treatment for Carrier Card
            if (ExpansionCardFactory.Instance.UsesVariableStreams(type, composite))
            {
                // Variable-stream classes depend only on the ESP's capacity for that type.
                return composite != null && composite.HasCapacity(type);
            }

            if (ExpansionCardFactory.Instance.UsesNodeHiding(type, composite))
            {
                if (type.IsEquivalentTo(typeof(UsbRx)))
                {
                    if (composite != null)
                    {
                        // A UsbRx is refused when the first UsbTx found has 4 channels; otherwise
                        // the capacity check below decides.
                        var usbTx = composite.GetAbstractNodes<UsbTx>(-1).FirstOrDefault();
                        if (usbTx != null)
                        {
                            if (usbTx.ChannelCount == 4)
                            {
                                // This is the 4 channel device, no space
                                return false;
                            }
                        }
                    }
                }
                return composite != null && composite.HasCapacity(type);
            }

            // Special type checking to see if we should allow the drop or not.
            if (type.IsEquivalentTo(typeof(CRR)))
            {
                // CRR needs an InfernoEsp composite that supports the conference room router.
                return CompositeNode is InfernoEsp infDevice && infDevice.SupportsConferenceRoomRouter;
            }

            // AutoMicMix is allowed on any ESP that is not Inferno.
            if (type.IsEquivalentTo(typeof(AutoMicMix)))    // Non-Dynamic MiC Mixer will not be allowed on Inferno
            {
                return composite != null && !composite.IsInferno();
            }
            else if (type.IsEquivalentTo(typeof(Nodes.AMMGated)) ||     // Dynamic MiC Mixer will only be allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.InputStream)) ||
                type.IsEquivalentTo(typeof(Nodes.OutputStream)) ||
                type.IsEquivalentTo(typeof(AmpLink)) ||
                type.IsEquivalentTo(typeof(Nodes.AGCEnhanced)) || // AGCEnhanced will only be allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.LogicRouteTx)) || // Logic Gateway is only allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.LogicRouteRx)) ||
                type.IsEquivalentTo(typeof(Nodes.Logic.LogicNode)) || // Logic Node is only allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.Logic.VirtualGPI)) || // Virtual GPI is only allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.Logic.VirtualGPO)) || // Virtual GPO is only allowed on Inferno
                type.IsEquivalentTo(typeof(Nodes.Logic.PsetRecallNode)) // Parameter Set Recall is only allowed on Inferno
                )
            {
                // Inferno-only types; a null composite refuses them as well.
                return (composite != null && composite.IsInferno());
            }
            else if (composite != null && composite.IsESP00())
            {
                // These types are refused on an ESP00; other types go on to the rules below.
                if (type.IsEquivalentTo(typeof(Nodes.DanteTx)) ||
                    type.IsEquivalentTo(typeof(Nodes.DanteRx)) ||
                    type.IsEquivalentTo(typeof(Nodes.AudioRouteTx)) ||
                    type.IsEquivalentTo(typeof(Nodes.AudioRouteRx)) ||
                    type.IsEquivalentTo(typeof(FeedbackSuppression)) ||
                    type.IsEquivalentTo(typeof(SmartBass)) ||
                    type.IsEquivalentTo(typeof(DynamicEQ)) ||
                    type.IsEquivalentTo(typeof(AMM)) ||
                    type.IsEquivalentTo(typeof(GPRC))
                    )
                {
                    return false;
                }
            }
            // SP modules are allowed unless they derive from GateModuleNode, which falls through
            // to the remaining tests. IsSubclassOf is false for the base type itself, so
            // SPModuleNode, IONode, GPIONode and SerialNode are not matched by these lines.
            if (type.IsSubclassOf(typeof(Nodes.SPModuleNode)) && !(type.IsSubclassOf(typeof(GateModuleNode)))) return true;    // SPModules
            if (type.IsSubclassOf(typeof(Nodes.IONode))) return true;    // digital I/O
            if (type.IsSubclassOf(typeof(Nodes.GPIONode))) return true;
            if (type.IsSubclassOf(typeof(SerialNode))) return true;
            if (type.IsEquivalentTo(typeof(AudioRouteRx))) return true; // weird exception here
            if (type == typeof(AVDecoderEndpoint)) return true; // weird exception here
            // Anything not decided above follows the CompositeView rules.
            return base.CanAdd(type);
        }

        /// <summary>
        /// Checks whether the GPRC wizard can be opened.
        /// Returns a tuple that contains information about success and error message.
        /// </summary>
        /// <returns>Item1 maybe true if you can open, false if not , Item2 maybe error message.(Only Item1 is false.) </returns>
        private Tuple<bool, string> CanOpenWizard()
        {
            // Three cases refuse the wizard: no RC group at all, every group already holding a
            // CRR, or every group without a CRR already holding 16 GPRCs. The first and last cases
            // share a message. Example: two groups, one with a CRR and the other with 16 GPRCs,
            // are refused.
            if (IDEForm.Instance.RCProjectGroups.Count < 1)
            {
                return new Tuple<bool, string>(false, "StRC block cannot be placed anymore.");
            }

            // A group is usable only when none of its remote owner objects is a CRR.
            List<RCGroup> groupsWithoutCrr = IDEForm.Instance.RCProjectGroups.Where(group => group.GetRemoteOwnerObjects().OfType<Norvivex.Creator.Nodes.CRR>().Count() < 1).ToList();
            if (groupsWithoutCrr.Count < 1)
            {
                return new Tuple<bool, string>(false, "All the RC Groups are occupied by the CRRs.");
            }
            else if (groupsWithoutCrr.Where(group => group.GetRemoteOwnerObjects().OfType<Norvivex.Creator.Nodes.GPRC>().Count() < 16)
                .ToList().Count == 0)
            {
                return new Tuple<bool, string>(false, "StRC block cannot be placed anymore.");
            }

            // At least one group without a CRR has room for another GPRC, so the message is empty.
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// Set the count too each property of crr . 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="vm"></param>
        private static void SetCountCrrProps(NodeInfo info, CrrConfigWizardViewmodel vm)
        {
            //set variable count from vm. 
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("teleconInputs"); })!.Value = vm.FarEndCount;
            // Each of these property names must exist in NodePropertyInfoList; otherwise Find
            // returns null and the assignment throws NullReferenceException.
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("micInputs"); })!.Value = vm.MicCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("voiceLift"); })!.Value = vm.SpkrCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("auxCount"); })!.Value = vm.AuxCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("rmCount"); })!.Value = 0;    //room combiner is always 0.
        }

        #region labels

        /// <summary>
        /// Builds a CRR's left labels in port order: the mic mix label, the mic channels when
        /// speakers exist, the program input as L and R or mono, then each far-end input as L and R
        /// or mono. Writes them to LeftPortInfo.LabelList and, comma-joined, to leftLabelList, and
        /// stores the program enable and stereo flags. Without the wizard view model nothing is
        /// written.
        /// </summary>
        private static void SetCrrLeftLabelProps(CrrConfigWiz wizard, NodeInfo info)
        {
            CrrConfigWizardViewmodel? vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return;

            List<string> labels = new();
            CreatorPropertyInfo leftProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("leftLabelList"); })!;
            CreatorPropertyInfo programProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("prgEnable"); })!;
            CreatorPropertyInfo programStereoProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("prgSrc"); })!;

            labels.Add(wizard.MicsMixLabel.Text);
            // Mic labels are listed only when at least one speaker is configured.
            if (0 < vm.SpkrCount)
            {
                //At the time of 8ch spkr, mic becomes the remainder of the total number of channels minus the number of spkr in order to make a total of 16ch arrangement.
                //At that time, there are four types of mic combination to make a total of 8 ch, which is the maximum mic.
                //-           0spkr/16mic 1spkr/15mic 2spkr/14mic 3spkr/13mic 4spkr/12mic 5spkr/11mic 6spkr/10mic 7spkr/9mic   
                //8ch spkr /8ch mic +1dummy
                //6mic or more use propgram as the total number of channels.
                //This accommodates only 15mic and 16mic +1 dummy.
                int micCount = 7 <= vm.MicCount ? vm.MicCount + 1 : vm.MicCount; // 8ch spkr can "overwrite" 8mic, but must add 1ch for even number restriction
                // Example: MicCount 7 reads 8 mic views and MicCount 6 reads 6; a child that is
                // not a DirectMicsInChannel adds no label.
                for (int i = 0; i < micCount; i++)
                {
                    var view = wizard.PanelMicContents.Children[i] as DirectMicsInChannel;
                    if (view != null)
                    {
                        labels.Add(view.LabelIn.Text);
                    }
                }
            }

            // Only the first child of the program panel is read.
            if (vm.ProgramEnable)
            {
                var view = wizard.PanelPgrmContent.Children[0] as ProgramInChannel;
                if (view != null)
                {
                    if (vm.ProgramStereo)
                    {
                        labels.Add(view.LabelInL.Text);
                        labels.Add(view.LabelInR.Text);
                    }
                    else
                    {
                        labels.Add(view.LabelIn.Text);
                    }
                }
            }
            programProp.Value = vm.ProgramEnable;
            programStereoProp.Value = vm.ProgramStereo;

            // Far-end stereo flags are indexed per far-end channel, so FarEndStereo needs at least
            // FarEndCount entries.
            if (0 < vm.FarEndCount)
            {
                for (int i = 0; i < vm.FarEndCount; i++)
                {
                    var view = wizard.PanelFarEndContent.Children[i] as InOutChannel;
                    if (view != null)
                    {
                        if (vm.FarEndStereo[i])
                        {
                            labels.Add(view.LabelInL.Text);
                            labels.Add(view.LabelInR.Text);
                        }
                        else
                        {
                            labels.Add(view.LabelIn.Text);
                        }
                    }
                }
            }

            info.LeftPortInfo.LabelList = labels.ToArray();
            leftProp.Value = string.Join(",", labels);

        }

        /// <summary>
        /// Builds a CRR's right labels in port order: a shared AEC Ref when references are not per
        /// speaker zone, the front output as L and R or mono, speaker outputs, aux outputs, then
        /// far-end outputs. Alongside this it records S or M for each aux and far-end channel in
        /// auxSrcList and telSrcList.
        /// </summary>
        private static void SetCrrRightLabelProps(CrrConfigWiz wizard, NodeInfo info)
        {
            CrrConfigWizardViewmodel? vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return;

            List<string> labels = new();
            List<string> labelsFarEnd = new();
            List<string> auxType = new();

            CreatorPropertyInfo prop_ = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("rightLabelList"); })!;
            CreatorPropertyInfo frontProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("frontEnable"); })!;
            CreatorPropertyInfo frontStereoProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("frontSrc"); })!;
            CreatorPropertyInfo telSrcProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("telSrcList"); })!;
            CreatorPropertyInfo auxProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("auxSrcList"); })!;
            CreatorPropertyInfo aecProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("aecRefSpkrZone"); })!;

            string sizeStr = "";

            // With per-zone AEC references, an AEC Ref label follows the front output and each
            // speaker output instead of one shared AEC Ref at the start.
            aecProp.Value = vm.AecRefSpkrZone;

            if (vm.AecRefSpkrZone == false)
            {
                labels.Add("AEC Ref");
            }

            if (vm.FrontEnable)
            {
                FrontAndOverheadOutChannel? view = wizard.PanelFrontContents.Children[0] as FrontAndOverheadOutChannel;
                if (view != null)
                {
                    if (vm.FrontStereo)
                    {
                        labels.Add(view.LabelOutL.Text);
                        labels.Add(view.LabelOutR.Text);
                    }
                    else
                    {
                        labels.Add(view.LabelOut.Text);
                    }
                    if (vm.AecRefSpkrZone)
                    {
                        labels.Add("AEC Ref F");
                    }
                }
            }
            frontProp.Value = vm.FrontEnable;
            frontStereoProp.Value = vm.FrontStereo;

            int spkrIndx = 0;
            if (0 < vm.SpkrCount)
            {
                // Example: per-zone AEC with 2 speakers gives Out1, AEC Ref 1, Out2, AEC Ref 2. A
                // SpkrCount of 7 or more reads one extra speaker view.
                int spkrCount = 7 <= vm.SpkrCount ? vm.SpkrCount + 1 : vm.SpkrCount; // 8ch spkr can "overwrite" 8ch spkr+dummy
                for (int i = 0; i < spkrCount; i++)
                {
                    var view = wizard.PanelSpkrContents.Children[i] as FrontAndOverheadOutChannel;
                    if (view != null)
                    {
                        labels.Add(view.LabelOut.Text);
                        if (vm.AecRefSpkrZone)
                        {
                            spkrIndx++;
                            labels.Add("AEC Ref " + spkrIndx);
                        }
                    }
                }
            }

            if (0 < vm.AuxCount)
            {
                for (int i = 0; i < vm.AuxCount; i++)
                {
                    var view = wizard.PanelAuxContents.Children[i] as OutChannel;
                    if (view != null)
                    {
                        if (vm.AuxStereo![i])
                        {
                            labels.Add(view.LabelOutL.Text);
                            labels.Add(view.LabelOutR.Text);
                            sizeStr = "S";
                        }
                        else
                        {
                            labels.Add(view.LabelOut.Text);
                            sizeStr = "M";
                        }
                    }
                    // One entry for each aux index, S for stereo and M for mono. Example: a stereo
                    // aux followed by a mono aux gives an auxSrcList of S,M.
                    auxType.Add(sizeStr);
                }
            }
            auxProp.Value = string.Join(",", auxType);


            if (0 < vm.FarEndCount)
            {
                for (int i = 0; i < vm.FarEndCount; i++)
                {
                    var view = wizard.PanelFarEndContent.Children[i] as InOutChannel;
                    if (view != null)
                    {
                        if (vm.FarEndStereo[i])
                        {
                            labels.Add(view.LabelOutL.Text);
                            labels.Add(view.LabelOutR.Text);
                            sizeStr = "S";
                        }
                        else
                        {
                            labels.Add(view.LabelOut.Text);
                            sizeStr = "M";
                        }

                        // A far-end type is recorded only for views that are InOutChannel.
                        labelsFarEnd.Add(sizeStr);
                    }
                }
            }
            telSrcProp.Value = string.Join(",", labelsFarEnd);


            info.RightPortInfo.LabelList = labels.ToArray();
            prop_.Value = string.Join(",", labels);
        }

        /// <summary>
        /// Set the count too each property of gprc . 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="vm"></param>
        private static void SetCountGprcProps(NodeInfo info, GprcConfigWizardViewmodel vm)
        {
            // A non-numeric group number is stored as 0.
            int rcGroupNumberResult = 0;
            CreatorPropertyInfo rcGroupNumberProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("wizardRcGroupNumber"); })!;
            if (int.TryParse(vm.RcGroupNumber, out rcGroupNumberResult))
            {
                rcGroupNumberProp!.Value = rcGroupNumberResult;
            }
            else
            {
                rcGroupNumberProp!.Value = 0;
            }

            // The room, input and BGM counts and the continue flag are read later by
            // AddDocumentAndRcGroup and by the post-drop GPRC steps.
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("wizardRoomCount"); })!.Value = vm.RoomCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("inputCount"); })!.Value = vm.InputCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("bgmCount"); })!.Value = vm.BgmCount;
            info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("continueToBuild"); })!.Value = vm.ContinueToBuild;
        }

        /// <summary>
        /// Left labels are the input channel labels followed by the BGM labels. The wizard view
        /// model and the expected panel children must be present.
        /// </summary>
        private static void SetGprcLeftLabelProps(GprcConfigWiz wizard, NodeInfo info)
        {
            GprcConfigWizardViewmodel? vm = wizard.DataContext as GprcConfigWizardViewmodel;

            List<string> labels = new List<string>();
            CreatorPropertyInfo leftProp = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("leftLabelList"); })!;

            // Example: InputCount 3 and BgmCount 1 give four labels.
            for (int i = 0; i < vm!.InputCount; i++)
            {
                var view = wizard.PanelInputContent.Children[i] as GprcInOutChannel;
                labels.Add(view!.LabelIn.Text);
            }

            for (int i = 0; i < vm!.BgmCount; i++)
            {
                var view = wizard.PanelBgmContent.Children[i] as GprcInChannel;
                labels.Add(view!.LabelIn.Text);
            }

            info.LeftPortInfo.LabelList = labels.ToArray();
            leftProp.Value = string.Join(",", labels);
        }

        /// <summary>
        /// The right side has exactly two labels: the first input channel's output label and RC
        /// Out.
        /// </summary>
        private static void SetGprcRightLabelProps(GprcConfigWiz wizard, NodeInfo info)
        {
            GprcConfigWizardViewmodel? vm = wizard.DataContext as GprcConfigWizardViewmodel;

            List<string> labels = new();
            CreatorPropertyInfo prop_ = info.NodePropertyInfoList.Find((item) => { return item.Name.Equals("rightLabelList"); })!;

            var view = wizard.PanelInputContent.Children[0] as GprcInOutChannel;
            labels.Add(view!.LabelOut.Text);
            labels.Add("RC Out");

            info.RightPortInfo.LabelList = labels.ToArray();
            prop_.Value = string.Join(",", labels);
        }


        /// <summary>
        /// Add a control document and RC Group at the same time. Returns the export list just added.
        /// </summary>
        public List<GPRC> AddDocumentAndRcGroup(GPRC baseGprc)
        {
            // Makes roomCount - 1 copies of the dropped GPRC through the edit clipboard and stacks
            // them below it. Each block then joins the chosen RC group or is marked as a
            // single-room block. Progress goes to ProgressBarWindow, which the caller must already
            // have opened. The dropped block heads the list so the loops treat it like its copies.
            List<GPRC> addedGprcs = new List<GPRC>();
            addedGprcs.Add(baseGprc);

            // Both values come from the wizard properties written by SetCountGprcProps.
            int roomCount = (int)(baseGprc.GetPropertyValue("wizardRoomCount"))!;

            //Because 0 and minus values are not allowed in numerical value, 0 is invalid with 0 and minus values are also treated as 0.
            int rcGroupNumber = (int)(baseGprc.GetPropertyValue("wizardRcGroupNumber"))!;

            ProgressBarWindow!.SetValue(nodes);

            //Add Document
            float headerYValue = 16;    //Distance between headers.

            if (1 < roomCount) //At the time of 2 or more
            {
                // The copy source is the dropped GPRC each time, so every copy carries its
                // settings.
                Northwoods.Go.GoObject?[] copiedNodes = new Northwoods.Go.GoObject[] { baseGprc };
                for (int i = 0; i < roomCount - 1; i++)
                {
                    Norvivex.Creator.Nodes.GPRC? gprc = IDEForm.Instance.EditClipboard.CreateCopyObjects(copiedNodes, true, baseGprc.OwnerDSP)
                        .FirstOrDefault(obj => obj is Norvivex.Creator.Nodes.GPRC) as Norvivex.Creator.Nodes.GPRC;

                    Document.Add(gprc);

                    //Determine the location of the newly added gprc.
                    float yValue;
                    // Each copy goes below the previous block; the gap is 16 per room when a group
                    // was chosen and 16 otherwise. Example: base at Y 100, heights of 200, three
                    // rooms and group 1 put the copies at Y 348 and 596.
                    if (0 < rcGroupNumber)
                        yValue = addedGprcs[addedGprcs.Count - 1].Location!.Y + addedGprcs[addedGprcs.Count - 1].Height + headerYValue * roomCount;
                    else
                        yValue = addedGprcs[addedGprcs.Count - 1].Location!.Y + addedGprcs[addedGprcs.Count - 1].Height + headerYValue;

                    // Copies keep the dropped block's X.
                    gprc!.Location = new PointF(baseGprc!.Location!.X, yValue);
                    addedGprcs.Add(gprc);


                }
            }

            //When the work of Add documents is completed, RC Group relationship construction starts. 
            foreach (GPRC gprc in addedGprcs)
            {
                // Each block adds 100 divided by the block count to the progress counter, using
                // integer division; with 3 blocks that is 33 per block.
                ProgressBarWindow.SetValue(nodes +=  (100/ addedGprcs.Count));

                // A block joins the chosen group only if the group's CanLink allows it. Otherwise,
                // or when no group was chosen, its roomCount is set to 1.
                if (0 < rcGroupNumber)
                {
                    //At this time, when the CRRGroup is available, the model is stored in the same group.
                    if (IDEForm.Instance.RCProjectGroups[rcGroupNumber - 1].CanLink(gprc) == true)
                    {
                        IDEForm.Instance.RCProjectGroups[rcGroupNumber - 1].AddRemoteObject(gprc);
                    }
                    else
                    {
                        gprc.GetProperty("roomCount")!.SetValue(1);
                    }
                }
                else
                {
                    gprc.GetProperty("roomCount")!.SetValue(1);
                }
            }

            return addedGprcs;
        }
        #endregion
    }

}
