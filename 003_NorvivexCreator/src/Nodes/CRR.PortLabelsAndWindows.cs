/*
 * Rebuilds the CRR node's input and output ports from the configuration wizard, builds the
 * comma-joined output labels and property names used by the CRR matrix view, and manages the
 * node's control panel, matrix forms and RC windows. The port updates read the wizard's view model
 * for counts and flags and its panel children for label text. They store the labels in NodeInfo
 * and in node properties, then replace every existing port with a freshly created one per label.
 * The matrix list methods either read the current right ports or rebuild the order from the
 * wizard, so the port updates must run before them. Matrix forms are reused until disposed, and
 * their Closed handler clears the stored reference.
 */
namespace Norvivex.Creator.Nodes
{
    using Norvivex.Creator.General;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Nodes.SPModules.Views;
    using Norvivex.Creator.Nodes.SPModules.Views.CRC;
    using Norvivex.Creator.Nodes.SPModules.Views.CRR;
    using Norvivex.Creator.Nodes.SPModules.ViewModels.CRR;
    using Norvivex.Creator.Properties;
    using Norvivex.Creator.Views;
    using Norvivex.Creator.Config;
    using Northwoods.Go;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Forms.Integration;

    public partial class CRR : VariableNode, IDisposable
    {
        #region Private Methods
        /// <summary>
        /// Copies the wizard's four channel counts into the named properties of the given NodeInfo;
        /// the speaker count goes to the voice-lift property. Every name must be present, because
        /// List.Find returns null for a missing name and setting Value on it throws.
        /// </summary>
        private static void SetInfoPropsOfCRR(NodeInfo info, CrrConfigWizardViewmodel vm)
        {
            info.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_TELECON_INPUTS)).Value = vm.FarEndCount;
            info.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_MIC_INPUTS)).Value = vm.MicCount;
            info.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_VOICE_LIFT)).Value = vm.SpkrCount;
            info.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_AUX_COUNT)).Value = vm.AuxCount;
        }

        /// <summary>
        /// Builds the input labels in a fixed order: mic mix, direct mics (only when speakers
        /// exist), program (L and R, or one mono), then far-end (L and R, or one each). It stores
        /// them in LeftPortInfo and PROP_LEFT_LABEL_LIST and replaces every left port with one per
        /// label. If the DataContext is not a CrrConfigWizardViewmodel, it returns without changing
        /// anything.
        /// </summary>
        private void UpdateLeftPorts(CrrConfigWiz wizard)
        {
            CrrConfigWizardViewmodel vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return;

            List<string> labelList = new List<string>();
            CreatorPropertyInfo ppiLeftNames = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_LEFT_LABEL_LIST));
            CreatorPropertyInfo ppiPrgEnable = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_PRG_ENABLE));
            CreatorPropertyInfo ppiPrgStereo = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_PRG_SRC));

            // Add Mic labels.
            labelList.Add(wizard.MicsMixLabel.Text.ToString());

            if (0 < vm.SpkrCount)
            {
                // At 7 or more mics the loop visits one more panel child than the count, and
                // children that are not DirectMicsInChannel are skipped by the null check. For
                // example, MicCount 8 scans children 0 to 8. The panel must hold at least that
                // many children or the indexer throws.
                int loop = (7 <= vm.MicCount) ? (vm.MicCount + 1) : (vm.MicCount);
                for (int i = 0; i < loop; i++)
                {
                    DirectMicsInChannel dmic = wizard.PanelMicContents.Children[i] as DirectMicsInChannel;
                    if (dmic != null)
                        labelList.Add(dmic.LabelIn.Text.ToString());
                }
            }

            // Add Program labels.
            if (vm.ProgramEnable)
            {
                // The first program panel child supplies the labels, so program adds two ports in
                // stereo and one in mono.
                ProgramInChannel pm = wizard.PanelPgrmContent.Children[0] as ProgramInChannel;
                if (vm.ProgramStereo)
                {
                    labelList.Add(pm.LabelInL.Text.ToString());
                    labelList.Add(pm.LabelInR.Text.ToString());
                }
                else
                {
                    labelList.Add(pm.LabelIn.Text.ToString());
                }
            }
            // Both flags are stored even when program is disabled and no program label was added.
            ppiPrgEnable.Value = vm.ProgramEnable;
            ppiPrgStereo.Value = vm.ProgramStereo;

            // Add Far end labels.
            if (0 < vm.FarEndCount)
            {
                // FarEndStereo is indexed per channel and must have at least FarEndCount entries.
                // For example, two far-end channels with stereo flags true and false add three
                // labels.
                for (int i = 0; i < vm.FarEndCount; i++)
                {
                    InOutChannel io = wizard.PanelFarEndContent.Children[i] as InOutChannel;

                    if (vm.FarEndStereo[i])
                    {
                        labelList.Add(io.LabelInL.Text.ToString());
                        labelList.Add(io.LabelInR.Text.ToString());
                    }
                    else
                    {
                        labelList.Add(io.LabelIn.Text.ToString());
                    }
                }
            }
            // CreatePort below reads this array by index, so it must be set before the ports are
            // recreated.
            NodeInfo.LeftPortInfo.LabelList = labelList.ToArray();
            ppiLeftNames.Value = String.Join(",", labelList);

            // Ports are removed from the end. Each one loses its links and has both the port and
            // its label removed from the node before it leaves the list, so existing connections
            // to left ports are not kept.
            while (0 < LeftPorts.Count)
            {
                LeftPorts[LeftPorts.Count - 1].ClearLinks();
                Remove(LeftPorts[LeftPorts.Count - 1]);
                Remove(LeftPorts[LeftPorts.Count - 1].Label);
                LeftPorts.RemoveAt(LeftPorts.Count - 1);
            }

            for (int i = 0; i < labelList.Count; i++)
            {

                // CreatePort can return null; that index then gets no port, and LeftPorts ends up
                // shorter than the label list.
                NodePort port = CreatePort(NodeInfo.LeftPortInfo, i);

                if (port != null)
                {
                    InitializePortLabelFromProperty(port);
                    LeftPorts.Add(port);
                    Add(port);
                    Add(port.Label);
                }
            }
        }

        /// <summary>
        /// Builds the output labels in this order: a single "AEC Ref" when AecRefSpkrZone is off,
        /// then front, speakers, aux and far-end outputs. When the zone flag is on, "AEC Ref F"
        /// follows the front labels and a numbered "AEC Ref n" follows each speaker. It also stores
        /// an "S" or "M" source-type list for aux and for far-end, then replaces every right port
        /// with one per label.
        /// </summary>
        private void UpdateRightPorts(CrrConfigWiz wizard)
        {
            CrrConfigWizardViewmodel vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return;

            List<string> labelList = new List<string>();
            List<string> tSrcList = new List<string>();
            List<string> auxSrcList = new List<string>();
            string strSrcType;
            CreatorPropertyInfo ppiRightNames = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_RIGHT_LABEL_LIST));
            CreatorPropertyInfo ppiFrontEnable = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_FRONT_ENABLE));
            CreatorPropertyInfo ppiFrontStereo = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_FRONT_SRC));
            CreatorPropertyInfo ppiTelSrcList = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_TEL_SRC_LIST));
            CreatorPropertyInfo ppiAuxSrcList = NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_AUX_SRC_LIST));
            // The zone flag is saved first, because it decides below whether there is one shared
            // reference port or one reference per front or speaker output.
            NodeInfo.NodePropertyInfoList.Find(item => item.Name.Equals(PROP_AECREF_SPEAKER_ZONE)).Value = vm.AecRefSpkrZone;

            if (!vm.AecRefSpkrZone)
            {
                labelList.Add("AEC Ref");
            }

            // Add Front labels.
            int loop;
            int index1;
            int index2;
            int index3;
            if (vm.FrontEnable)
            {
                FrontAndOverheadOutChannel ioOut = wizard.PanelFrontContents.Children[0] as FrontAndOverheadOutChannel;

                if (vm.FrontStereo)
                {
                    labelList.Add(ioOut.LabelOutL.Text.ToString());
                    labelList.Add(ioOut.LabelOutR.Text.ToString());
                }
                else
                {
                    labelList.Add(ioOut.LabelOut.Text.ToString());
                }
                if (vm.AecRefSpkrZone)
                {
                    labelList.Add("AEC Ref F");
                }
            }
            ppiFrontEnable.Value = vm.FrontEnable;
            ppiFrontStereo.Value = vm.FrontStereo;

            index1 = 0;
            // Add Spkr labels.
            if (0 < vm.SpkrCount)
            {
                // Uses the same 7-or-more rule as the mic loop. For example, SpkrCount 3 with the
                // zone on yields spk1, "AEC Ref 1", spk2, "AEC Ref 2", spk3, "AEC Ref 3". The
                // number counts only children that are FrontAndOverheadOutChannel.
                loop = (7 <= vm.SpkrCount) ? (vm.SpkrCount + 1) : (vm.SpkrCount);
                for (int i = 0; i < loop; i++)
                {
                    FrontAndOverheadOutChannel outCh = wizard.PanelSpkrContents.Children[i] as FrontAndOverheadOutChannel;
                    if (outCh != null)
                    {
                        labelList.Add(outCh.LabelOut.Text.ToString());

                        if (vm.AecRefSpkrZone)
                        {
                            index1++;
                            labelList.Add("AEC Ref " + index1);
                        }
                    }
                }
            }

            index2 = 0;
            int aux_index = 0;
            // Add Aux labels.
            if (0 < vm.AuxCount)
            {
                // index2 and aux_index advance together, so panel child i pairs with AuxStereo[i].
                // For example, AuxCount 3 with flags true, false, true adds five labels and the
                // source list "S,M,S".
                while (index2 < vm.AuxCount)
                {
                    OutChannel outCh = wizard.PanelAuxContents.Children[aux_index] as OutChannel;

                    if (vm.AuxStereo[index2])
                    {
                        labelList.Add(outCh.LabelOutL.Text.ToString());
                        labelList.Add(outCh.LabelOutR.Text.ToString());
                        strSrcType = "S";
                    }
                    else
                    {
                        labelList.Add(outCh.LabelOut.Text.ToString());
                        strSrcType = "M";
                    }
                    auxSrcList.Add(strSrcType);
                    index2++;
                    aux_index++;
                }
            }
            // With no aux outputs, the list is empty and the stored value is an empty string.
            ppiAuxSrcList.Value = String.Join(",", auxSrcList);

            index3 = 0;
            int farEnd_index = 0;
            // Add Far end labels.
            if (0 < vm.FarEndCount)
            {
                while (index3 < vm.FarEndCount)
                {
                    InOutChannel io = wizard.PanelFarEndContent.Children[farEnd_index] as InOutChannel;

                    if (vm.FarEndStereo[index3])
                    {
                        // Far-end outputs come from the same InOutChannel children whose input
                        // labels fed the left ports.
                        labelList.Add(io.LabelOutL.Text.ToString());
                        labelList.Add(io.LabelOutR.Text.ToString());
                        strSrcType = "S";
                    }
                    else
                    {
                        labelList.Add(io.LabelOut.Text.ToString());
                        strSrcType = "M";
                    }
                    tSrcList.Add(strSrcType);
                    index3++;
                    farEnd_index++;
                }
            }
            ppiTelSrcList.Value = String.Join(",", tSrcList);

            // Must be set before CreatePort runs below, because ports take their labels from this
            // array by index.
            NodeInfo.RightPortInfo.LabelList = labelList.ToArray();
            ppiRightNames.Value = String.Join(",", labelList);

            // As on the left side, every right port's links are cleared and dropped during the
            // rebuild.
            while (0 < RightPorts.Count)
            {
                RightPorts[RightPorts.Count - 1].ClearLinks();
                Remove(RightPorts[RightPorts.Count - 1]);
                Remove(RightPorts[RightPorts.Count - 1].Label);
                RightPorts.RemoveAt(RightPorts.Count - 1);
            }

            for (int i = 0; i < labelList.Count; i++)
            {
                NodePort port = CreatePort(NodeInfo.RightPortInfo, i);

                if (port != null)
                {
                    InitializePortLabelFromProperty(port);
                    RightPorts.Add(port);
                    Add(port);
                    Add(port.Label);
                }
            }   
        }
       
        #endregion

        #region Public Method
        /// <summary>
        /// Returns the comma-joined labels of matrix outputs. With the zone flag off, it reads the
        /// current right ports and skips types listed in ExcludeRightPortType. With it on, it
        /// rebuilds from the wizard, putting each AEC reference before its output, which is the
        /// reverse of the port order. It then adds aux and far-end labels and, when an RC group is
        /// set, the labels of existing right ports from the first RCMicsOut port onward.
        /// </summary>
        public string CreateCrrMatrixOutputLabelListValue(CrrConfigWiz wizard)
        {
            CrrConfigWizardViewmodel vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return string.Empty;

            if (!vm.AecRefSpkrZone)
            {
                List<string> labels = new List<string>();
                foreach (var item in RightPorts)
                {
                    var info = GetRightPortInfo(item.Index);
                    if(info != null && !ExcludeRightPortType.Contains(info.PortType)){
                        labels.Add(item.Label.Text);
                    }
                }

                return String.Join(",", labels);
            }

            List<string> labelList = new List<string>();

            if (vm.FrontEnable)
            {
                labelList.Add("AEC Ref F");
                FrontAndOverheadOutChannel ioOut = wizard.PanelFrontContents.Children[0] as FrontAndOverheadOutChannel;

                if (vm.FrontStereo)
                {
                    labelList.Add(ioOut.LabelOutL.Text.ToString());
                    labelList.Add(ioOut.LabelOutR.Text.ToString());
                }
                else
                {
                    labelList.Add(ioOut.LabelOut.Text.ToString());
                }
            }

            // Add Spkr labels.
            int index = 0;
            if (0 < vm.SpkrCount)
            {
                int loop = (7 <= vm.SpkrCount) ? (vm.SpkrCount + 1) : (vm.SpkrCount);
                for (int i = 0; i < loop; i++)
                {
                    FrontAndOverheadOutChannel outCh = wizard.PanelSpkrContents.Children[i] as FrontAndOverheadOutChannel;
                    if (outCh != null)
                    {
                        index++;
                        labelList.Add("AEC Ref " + index);
                        labelList.Add(outCh.LabelOut.Text.ToString());
                    }
                }
            }

            // Add Aux labels.
            if (0 < vm.AuxCount)
            {
                for (int i = 0; i < vm.AuxCount; i++)
                {
                    OutChannel outCh = wizard.PanelAuxContents.Children[i] as OutChannel;

                    if (vm.AuxStereo[i])
                    {
                        labelList.Add(outCh.LabelOutL.Text.ToString());
                        labelList.Add(outCh.LabelOutR.Text.ToString());
                    }
                    else
                    {
                        labelList.Add(outCh.LabelOut.Text.ToString());
                    }
                }
            }

            // Add FarEnd labels.
            if (0 < vm.FarEndCount)
            {
                for (int i = 0; i < vm.FarEndCount; i++)
                {
                    InOutChannel io = wizard.PanelFarEndContent.Children[i] as InOutChannel;

                    if (vm.FarEndStereo[i])
                    {
                        labelList.Add(io.LabelOutL.Text.ToString());
                        labelList.Add(io.LabelOutR.Text.ToString());
                    }
                    else
                    {
                        labelList.Add(io.LabelOut.Text.ToString());
                    }
                }
            }

            if (0 < (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue()) // GetValue でのこれまでの値を取得
            {
                int indexOfFirstRcGroup = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
                // Both FindFirstIndexByTypeFromRightPorts calls search the same ports, so the
                // bound reduces to GetRightPorts().Length. For example, with the first RCMicsOut
                // at 10 and 14 ports, j runs from 10 to 13 and adds four labels.
                for (int i = indexOfFirstRcGroup + GetRightPorts().Length - FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut), j = indexOfFirstRcGroup; j < i; j ++)
                {
                    labelList.Add(RightPorts[j].Label.Text);
                }
            }

            return String.Join(",", labelList);
        }

        /// <summary>
        /// Returns the comma-joined property names that go with the matrix outputs. Each name is
        /// PROP_RIGHT_PORT_LABEL plus the one-based port index, picked by port type, in the same
        /// group order as CreateCrrMatrixOutputLabelListValue.
        /// </summary>
        public string CreateCrrMatrixOutputLabelPropNames(CrrConfigWiz wizard)
        {
            CrrConfigWizardViewmodel vm = wizard.DataContext as CrrConfigWizardViewmodel;
            if (vm == null)
                return string.Empty;

            if (!vm.AecRefSpkrZone)
            {
                List<string> labels = new List<string>();

                Properties.Where(prop => prop.Name.StartsWith(PROP_RIGHT_PORT_LABEL));
                foreach (var item in RightPorts)
                {
                    var info = GetRightPortInfo(item.Index);
                    if(info != null && !ExcludeRightPortType.Contains(info.PortType)){
                        labels.Add(PROP_RIGHT_PORT_LABEL + (info.Index + 1));
                    }
                }

                return String.Join(",", labels);
            }

            List<string> labelList = new List<string>();
            // The query is deferred, so each Where below calls GetRightPortInfo again over the
            // current RightPorts.
            var portInfos = RightPorts.Select(port => GetRightPortInfo(port.Index));

            if (vm.FrontEnable)
            {
                // Front AEC reference ports come before the front outputs. Port index 0 becomes
                // the name PROP_RIGHT_PORT_LABEL followed by 1.
                foreach (var info in portInfos.Where(info => info.PortType == CrrPortType.AECRef_F))
                {
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (info.Index + 1));
                }

                foreach (var info in portInfos.Where(info => info.PortType == CrrPortType.Output))
                {
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (info.Index + 1));
                }
            }

            if (0 < vm.SpkrCount)
            {
                // Both lists are materialised so they can be indexed, and the ith reference is
                // paired with the ith speaker. Each list must hold at least SpkrCount entries.
                var ampInfos = portInfos.Where(info => info.PortType == CrrPortType.AECRef_Spkr).ToList();
                var spkrInfos = portInfos.Where(info => info.PortType == CrrPortType.Spkr).ToList();
                for (int i = 0; i < vm.SpkrCount; i ++)
                {
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (ampInfos[i].Index + 1));
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (spkrInfos[i].Index + 1));
                }
            }

            if (0 < vm.AuxCount)
            {
                foreach (var info in portInfos.Where(info => info.PortType == CrrPortType.Aux))
                {
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (info.Index + 1));
                }
            }

            if (0 < vm.FarEndCount)
            {
                foreach (var info in portInfos.Where(info => info.PortType == CrrPortType.FarEndOut))
                {
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (info.Index + 1));
                }
            }

            if (0 < (int)GetProperty(PROP_RC_GROUP_NUMBER).GetValue()) // GetValue でのこれまでの値を取得
            {
                int indexOfFirstRcGroup = FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut);
                for (int i = indexOfFirstRcGroup + GetRightPorts().Length - FindFirstIndexByTypeFromRightPorts(CrrPortType.RCMicsOut), j = indexOfFirstRcGroup; j < i; j ++)
                {
                    // j is already a port index, so adding 1 gives the same one-based numbering as
                    // the names above.
                    labelList.Add(PROP_RIGHT_PORT_LABEL + (j + 1));
                }
            }

            return String.Join(",", labelList);
        }

        /// <summary>
        /// Every label on both sides gets half the body width as its limit. For example, a body 200
        /// wide gives a limit of 100 pixels.
        /// </summary>
        public void TrimPortLabels()
        {
            foreach (NodePort port in LeftPorts)
            {
                port.Label.Text = TrimPortLabel(port.Label.Text, (int)(NodeInfo.BodyInfo.Size.Width / 2));
            }
            foreach (NodePort port in RightPorts)
            {
                port.Label.Text = TrimPortLabel(port.Label.Text, (int)(NodeInfo.BodyInfo.Size.Width / 2));
            }
        }

        /// <summary>
        /// Measures the text with a temporary NodePortLabel and drops the last character until the
        /// measured width is below maxWidthPixels. The result is the longest prefix that fits, and
        /// a label that already fits is returned unchanged.
        /// </summary>
        public string TrimPortLabel(string label, int maxWidthPixels)
        {
            NodePortLabel tempLabel = new NodePortLabel { Text = label };

            while (tempLabel.Width >= maxWidthPixels)
            {
                label = label.Substring(0, label.Length - 1);
                tempLabel.Text = label;
            }
            return label;
        }

        /// <summary>
        /// While skipUpdatePortObjectBounds is set, the base layout of left port objects is
        /// skipped.
        /// </summary>
        protected override void UpdateLeftPorts()
        {
            if (skipUpdatePortObjectBounds)
                return;

            base.UpdateLeftPorts();
        }

        /// <summary>
        /// While skipUpdatePortObjectBounds is set, the base layout of right port objects is
        /// skipped.
        /// </summary>
        protected override void UpdateRightPorts()
        {
            if (skipUpdatePortObjectBounds)
                return;

            base.UpdateRightPorts();
        }

        /// <summary>
        /// Works in two passes. The first pass snapshots a shallow copy of each right port's links
        /// with their destination port, then clears the port. The second pass attaches each copy
        /// set to the port at the same position and adds it to the links layer. RightPorts must
        /// keep its order between the passes, because copy sets are matched to ports by position.
        /// </summary>
        public void RecreateRightLinks() {
            // Recreate any disconnected output links
            List<ArrayList> tempMasterCopies = new List<ArrayList>();
            foreach (NodePort port in RightPorts) {
                ArrayList tempCopies = new ArrayList();
                foreach (GraphLink link in port.Links) {
                    // The copy gets its destination here; its source port is assigned in the
                    // second pass.
                    GraphLink tempLinkCopy = link.CreateShallowCopy();
                    tempLinkCopy.ToNodePort = link.ToNodePort;
                    tempCopies.Add(tempLinkCopy);

                }
                tempMasterCopies.Add(tempCopies);
                port.ClearLinks();
            }

            int masterCopySet = 0;
            foreach (NodePort port in RightPorts) {
                foreach (GraphLink link in tempMasterCopies[masterCopySet]) {
                    link.FromNodePort = port;
                    // The link is added through the links layer of the document reached from the
                    // link's source node, which was just set to this port.
                    link.FromAbstractNode.View.GraphDoc.LinksLayer.Add(link);
                }
                ++masterCopySet;
            }
        }
        #endregion
        
        /// <summary>
        /// Returns the existing panel if one is open. Otherwise it creates this node's view model
        /// and the panel, hooks Closed, and gives a view model to every CRR in the same RC group
        /// that lacks one, in room-number order. Owner and modeless keyboard interop let the WPF
        /// panel sit above the IDE form and receive keyboard input.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null)
                return NodeGui;

            NodeViewModel = new CRRViewModel(this);

            CRRControlPanel window = new CRRControlPanel(NodeViewModel) { Subtitle = LabelString };
            window.Closed += nodeGui_Closed;
            // 同じ RCGroup に存在する CRR をこちらに移す
            List<CRR> CrrsInSameRcGroup = new List<CRR>() { this };
            CrrsInSameRcGroup.AddRange(GetCrrsInSameRcGroup(this, false));
            // Room と CrrNode の ViewModel を対応づける
            CrrsInSameRcGroup.Sort((a, b) => (int)a.GetProperty(PROP_ROOM_NUMBER).GetValue() - (int)b.GetProperty(PROP_ROOM_NUMBER).GetValue());
            foreach (CRR r in CrrsInSameRcGroup)
            {
                if (r.NodeViewModel == null)
                { // ViewModel がまだなければ作る
                    CRRViewModel vm = new CRRViewModel(r);
                    r.NodeViewModel = vm;
                }
            }
            WindowInteropHelper helper = new WindowInteropHelper(window);
            helper.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(window);
            return window;
        }
        
        /// <summary>
        /// Backed by the base nodeViewModel field; the getter returns null when that field holds
        /// another type.
        /// </summary>
        public CRRViewModel NodeViewModel
        {
            get { return nodeViewModel as CRRViewModel; }
            set { nodeViewModel = value; }
        }

        public CRRControlPanel NodeGui { get => base.NodeGui as CRRControlPanel; set => base.NodeGui = value; }

        /// <summary>
        /// After base handling, closing the panel also closes the RC and matrix child windows.
        /// </summary>
        protected override void nodeGui_Closed(object sender, EventArgs e)
        {
            base.nodeGui_Closed(sender, e);
            CloseAllChildWindow();
        }

        /// <summary>
        /// Registers this node for level monitoring by its numeric ID; int.Parse throws
        /// FormatException if NodeID is not numeric.
        /// </summary>
        public override void Open()
        {
            base.Open();
            NetworkNode.AddLevelMonitorModule(int.Parse(NodeID));
        }
        
        /// <summary>
        /// Unregisters level monitoring and closes open matrix forms and the RC layout window. The
        /// matrix form references are cleared by their Closed handler, not here.
        /// </summary>
        public override void Close()
        {
            base.Close();
            NetworkNode.RemoveLevelMonitorModule(int.Parse(NodeID));

            if (MatrixForm != null && !MatrixForm.IsDisposed)
            {
                MatrixForm.Close();
            }

            if (CrrMatrixForm != null && !CrrMatrixForm.IsDisposed)
            {
                CrrMatrixForm.Close();
            }

            if (RCLayoutWindow != null)
                RCLayoutWindow.Close();
        }
               
        /// <summary>
        /// Opens or re-shows the speaker matrix form. SetMatrixLabels runs only when a new form is
        /// built, so a form that is reused keeps its labels. A minimised form is restored and then
        /// brought to the front.
        /// </summary>
        public void OpenSpeakerMatrixForm()
        {
            if (!CanOpen())
                return;

            if (MatrixForm == null || MatrixForm.IsDisposed)
            {
                SetMatrixLabels();

                MatrixForm = new VoiceLiftMatrixForm(this);
                MatrixForm.Owner = IDEForm.Instance;
                MatrixForm.Closed += OnNodeFormClosedForMatrixForm;
            }
            MatrixForm.Show();
            if (MatrixForm.IsMinimum)
                MatrixForm.Maximum();
            
            MatrixForm.Activate();            
        }

        /// <summary>
        /// Opens or re-shows the CRR matrix form, building it only when none exists or the previous
        /// one was disposed.
        /// </summary>
        public void OpenCrrMatrixForm()
        {
            if (!CanOpen())
                return;

            if (CrrMatrixForm == null || CrrMatrixForm.IsDisposed)
            {
                CrrMatrixForm = new CrrMatrixViewForm(this);
                CrrMatrixForm.Owner = IDEForm.Instance;
                CrrMatrixForm.Closed += OnNodeFormClosedForMatrixForm;
            }
            CrrMatrixForm.Show();
            if (CrrMatrixForm.IsMinimum)
                CrrMatrixForm.Maximum();

            CrrMatrixForm.Activate();
        }

        /// <summary>
        /// Disposes the closed form and clears whichever field held it, so the next open builds a
        /// fresh form.
        /// </summary>
        private void OnNodeFormClosedForMatrixForm(object sender, EventArgs args)
        {
            var form = sender as System.Windows.Forms.Form;
            if (form == null)
                return;

            if (!form.IsDisposed)
                form.Dispose();
            if (form == MatrixForm)
                MatrixForm = null;
            else if (form == CrrMatrixForm)
                CrrMatrixForm = null;
        }

        /// <summary>
        /// Writes value to PROP_ROOM_COMBINE on each CRR returned for this node's RC group; CRRs
        /// without the property are skipped.
        /// </summary>
        public void SetRoomCombineProperties(string value)
        {
            var CrrsInSameRcGroup = GetCrrsInSameRcGroup(this, true);
            foreach (CRR DestinationCrr in CrrsInSameRcGroup)
            {
                var prop = DestinationCrr.GetProperty(PROP_ROOM_COMBINE);
                if (prop != null)
                {
                    prop.SetValue(value);
                }
            }
                
        }

        public void CloseAllChildWindow()
        {            
            CloseAllRCChildWindow();
            CloseAllMatrixWindow();
        }

        /// <summary>
        /// Fields are set to null after closing, so later null checks see no window.
        /// </summary>
        public void CloseAllRCChildWindow()
        {
            if(RCLayoutWindow != null)
            {
                RCLayoutWindow.Close();
                RCLayoutWindow = null;
            }

            if (RCWindow != null)
            {
                RCWindow.Close();
                RCWindow = null;
            }
        }

        /// <summary>
        /// Forms that are already disposed are skipped, and their fields are left as they are.
        /// </summary>
        public void CloseAllMatrixWindow()
        {
            if (MatrixForm != null && !MatrixForm.IsDisposed)
            {
                MatrixForm.Close();
                MatrixForm = null;
            }
            
            if (CrrMatrixForm != null && !CrrMatrixForm.IsDisposed)
            {
                CrrMatrixForm.Close();
                CrrMatrixForm = null;
            }
        }

        /// <summary>
        /// Meters refresh only after the control panel has created a view model.
        /// </summary>
        protected override void UpdatedLevelValues()
        {
            if (NodeViewModel != null)
                NodeViewModel.UpdateLevelMeters();
        }

        /// <summary>
        /// On going online, the RC layout window is closed when no RC control panel is found. On
        /// going offline, the view model's metering is cleared.
        /// </summary>
        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            RCControlPanel rcControlPanel = FindRCControlPanel();
            if (online)
            {
                if (RCLayoutWindow != null && rcControlPanel == null)
                    RCLayoutWindow.Close();               
            }

            if (NodeViewModel != null && !online)
                NodeViewModel.ClearMetering();
        }
    }
}
