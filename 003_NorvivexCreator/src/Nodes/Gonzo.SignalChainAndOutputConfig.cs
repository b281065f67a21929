/*
 * Builds the amplifier node's signal-processing picture from its diagram and manages its per-slot
 * output configuration. ConstructSpKernel follows graph links rightward from each input port and
 * leftward from each output port. It sorts the blocks it meets into typed arrays and records
 * shared modules such as the summing mixer, matrix mixer, signal generator, backup strategy,
 * global settings and alarm detail. Layout, chain visibility, gain limits and model-specific
 * property hiding all read those arrays, so they depend on ConstructSpKernel having run. The
 * output-configuration part keeps _outputConfigList with one entry per IO slot, compares it with
 * device or scan data, and writes it to XML and tree nodes; two request methods query the
 * connected hardware through Communicator.
 */
namespace Norvivex.Creator.Nodes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;
    using Norvivex.Creator.Converters;
    using Norvivex.Creator.General;
    using Norvivex.Creator.Net;
    using Norvivex.Creator.Nodes.Shared;
    using Norvivex.Creator.Properties;
    using Norvivex.Creator.Tree;
    using Norvivex.Creator.Views;
    using Norvivex.LegoLib;
    using Northwoods.Go;

    public partial class Gonzo : NetworkNode
    {

        #region Setup Functions
        /// <summary>
        /// Rebuilds gonzoInput, gonzoOutput and every block array from scratch on each full run. It
        /// also touches display and property state along the way, so a full run has side effects
        /// beyond filling fields.
        /// </summary>
        public void ConstructSpKernel()
        {
            // Skips the whole rebuild once the ArrayEQ array has exactly IO_SLOT_COUNT entries and
            // a signal generator is known. Both are assigned only further down, so the first call
            // always proceeds.
            if (gonzoArrayEQ != null && gonzoArrayEQ.Length == IO_SLOT_COUNT && signalGenerator != null)
            {
                return;
            }
            List<Input> inputList = new List<Input>();
            // Left ports are taken in port order, so gonzoInput index i is the i-th port that
            // carries an Input. Ports whose IONode is not an Input are skipped and do not count
            // toward the cap.
            foreach (NodePort np in this.LeftPorts)
            {
                int MAX = NumChannels;
                // The cap is NumChannels, or InputCount on PowerShareX. With a cap of 4, a fifth
                // Input port is never collected.
                if (IsPowerShareX)
                {
                    MAX = InputCount;
                }
                if (inputList.Count >= MAX) break;
                var abNode = np.IONode as global::Norvivex.Creator.Nodes.Input;
                if (abNode != null)
                {
                    inputList.Add(abNode);
                    np.IONode.Copyable = true;
                }
            }
            gonzoInput = inputList.ToArray();

            // On PowerShareX the input source becomes read-only on every input, and per-input mute
            // is hidden from the grid and tree. The input whose SlotIndex is 2 is forced to
            // Digital and recoloured with a white label.
            if (IsPowerShareX)
            {
                #region Input is not enough 5
                for (int i = 0; i < gonzoInput.Length; i++)
                {
                    Input input = gonzoInput[i];
                    global::Norvivex.Creator.Properties.CreatorProperty propertyData = null;
                    if (input.TryGetProperty(PROP_INPUT_SOURCE, out propertyData))
                    {
                        if (input.SlotIndex == 2)
                        {
                            propertyData.SetValue(NetworkNode.InputSourceType.Digital);
                            input.SetBodyBackgroundColor(System.Drawing.Color.FromArgb(191, 177, 0));
                            input.Label.TextColor = System.Drawing.Color.White;
                        }
                        propertyData.ReadOnly = true;
                    }
                    if (input.TryGetProperty("mute", out propertyData))
                    {
                        propertyData.Browsable = false;
                        propertyData.BrowsableTree = false;
                    }
                    input.AllowAddToTimer = false;
                }
                // Sets the amplifier-level source properties with suffixes 5 up to the input
                // count, inclusive, to Digital. With 6 inputs this writes suffixes 5 and 6; with 4
                // or fewer inputs the body never runs.
                for (int i = 5; i <= gonzoInput.Count(); i++)
                {
                    global::Norvivex.Creator.Properties.CreatorProperty propertyData = null;
                    if (this.TryGetProperty(PROP_INPUT_SOURCE + i, out propertyData))
                    {
                        propertyData.SetValue(NetworkNode.InputSourceType.Digital);
                    }
                }
                // The amplifier's own mute1..muteN entries are hidden to match the per-input mutes
                // hidden above, with N being the number of collected inputs.
                for (int i = 1; i <= gonzoInput.Count(); i++)
                {
                    global::Norvivex.Creator.Properties.CreatorProperty propertyData = null;
                    if (this.TryGetProperty("mute" + i, out propertyData))
                    {
                        propertyData.Browsable = false;
                        propertyData.BrowsableTree = false;
                    }
                }
                #endregion
            }

            List<Output> outputList = new List<Output>();
            foreach (NodePort np in this.RightPorts)
            {
                // CobraNet and Dante module outputs are left out, so gonzoOutput holds only the
                // remaining Output ports in port order. Other methods treat gonzoOutput index i as
                // slot i, for example SetDSPOutputConfigInfo and setSlavePropertyState.
                if (np.IONode.IoCardType == NetworkNode.IOCardType.PMCOBRANET || np.IONode.IoCardType == NetworkNode.IOCardType.DANTE_MODULE)
                {
                    continue;
                }

                var abNode = np.IONode as global::Norvivex.Creator.Nodes.Output;

                if (abNode != null)
                {
                    outputList.Add(abNode);
                    np.IONode.Copyable = true;
                }
            }
            gonzoOutput = outputList.ToArray();

            List<DriverProtection> dpNodeList = new List<DriverProtection>();
            List<HybridSpeakerEQ> spNodeList = new List<HybridSpeakerEQ>();
            List<Crossover> crossoverNodeList = new List<Crossover>();
            List<Delay> delayNodeList = new List<Delay>();
            List<ParametricEQ> peqNodeList = new List<ParametricEQ>();
            List<ArrayEQ> arrayEQNodeList = new List<ArrayEQ>();
            List<FIR> firNodeList = new List<FIR>();

            // Follows each input's chain through the first link on right port 0 until nothing
            // follows or a summing or matrix mixer is reached. ParametricEQ and ArrayEQ are always
            // collected, FIR only in FIR mode, and other blocks are passed over while the walk
            // goes on. Arrays end up ordered by input, then by position along the chain.
            foreach (Input node in gonzoInput)
            {
                AbstractNode inputNavigateNode = node;
                while (true)
                {
                    inputNavigateNode = NavigateRight(inputNavigateNode);
                    if (inputNavigateNode == null || inputNavigateNode is SummingMixer || inputNavigateNode is MatrixMixer)
                    {
                        break;
                    }

                    if (inputNavigateNode is ParametricEQ)
                    {
                        peqNodeList.Add(inputNavigateNode as ParametricEQ);
                        continue;
                    }
                    else if (inputNavigateNode is ArrayEQ)
                    {
                        arrayEQNodeList.Add(inputNavigateNode as ArrayEQ);
                        continue;
                    }
                    else if (inputNavigateNode is FIR)
                    {
                        if (IDEForm.Instance.IsFIRMode)
                        {
                            firNodeList.Add(inputNavigateNode as FIR);
                        }
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            foreach (Output node in gonzoOutput)
            {
                AbstractNode OutputNavigateNode = node;
                // The output's config property decides how PowerShareX limiters and speaker EQs
                // are initialised. If the property is missing, the config falls back to
                // Independent.
                global::Norvivex.Creator.Properties.CreatorProperty p = null;
                OutputConfigType outputType = OutputConfigType.Independent;
                p = node.GetProperty(NetworkNode.PROP_OUTPUT_CONFIG);
                if (p != null)
                {
                    outputType = (OutputConfigType)p.GetValue();
                }
                while (true)
                {
                    // The leftward walk stops only at a SummingMixer or at a chain end. A
                    // MatrixMixer does not stop it, unlike the rightward walk from inputs.
                    OutputNavigateNode = NavigateLeft(OutputNavigateNode);
                    if (OutputNavigateNode == null || OutputNavigateNode is SummingMixer)
                    {
                        break;
                    }

                    if (OutputNavigateNode is DriverProtection)
                    {
                        DriverProtection dpNode = OutputNavigateNode as DriverProtection;
                        // PowerShareX limiters are initialised for the output's current config
                        // before the block is recorded.
                        if (dpNode != null && IsPowerShareX)
                        {
                            dpNode.InitializePSXLimiter(outputType);
                        }
                        dpNodeList.Add(dpNode);
                        continue;
                    }
                    if (OutputNavigateNode is HybridSpeakerEQ)
                    {
                        HybridSpeakerEQ spNode = OutputNavigateNode as HybridSpeakerEQ;

                        if (spNode != null && IsPowerShareX)
                        {
                            spNode.InitializePSXSpeakerPeq(outputType);
                        }
                        // After the PowerShareX EQ initialisation, the speaker EQ is marked
                        // unmodified.
                        spNode.DataIsModified = false;

                        // On SummitD the peak and RMS threshold targets are given a 0.1 step. This
                        // happens only where both the property and its LimitProperty exist.
                        if (spNode != null && IsSummitD)
                        {
                            var peak = spNode.GetProperty("peakThresholdTarget");
                            if (peak != null && peak.LimitProperty != null)
                            {
                                peak.LimitProperty.SetStepValue(0.1);
                            }
                            var rms = spNode.GetProperty("rmsThresholdTarget");
                            if (rms != null && rms.LimitProperty != null)
                            {
                                rms.LimitProperty.SetStepValue(0.1);
                            }
                        }
                        spNodeList.Add(spNode);
                        continue;
                    }



                    if (OutputNavigateNode is Crossover)
                    {
                        crossoverNodeList.Add(OutputNavigateNode as Crossover);
                        continue;
                    }
                    else if (OutputNavigateNode is Delay)
                    {
                        delayNodeList.Add(OutputNavigateNode as Delay);
                        continue;

                    }
                    else if (OutputNavigateNode is ParametricEQ && IsPowerShareX)
                    {
                        peqNodeList.Add(OutputNavigateNode as ParametricEQ);
                        continue;
                    }
                    else if (OutputNavigateNode is ArrayEQ && IsPowerShareX)
                    {
                        arrayEQNodeList.Add(OutputNavigateNode as ArrayEQ);
                        continue;
                    }
                    else if (OutputNavigateNode is FIR)
                    {
                        if (IsPowerShareX)
                        {
                            if (IDEForm.Instance.IsFIRMode)
                            {
                                firNodeList.Add(OutputNavigateNode as FIR);
                            }
                        }
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                }

            }

            // Each array is replaced, not appended to. A full rebuild therefore drops blocks that
            // are no longer linked into a chain.
            gonzoSpeakerPEQ = spNodeList.ToArray();
            gonzoDriverProtect = dpNodeList.ToArray();
            gonzoCrossover = crossoverNodeList.ToArray();
            gonzoDelay = delayNodeList.ToArray();
            gonzoPEQ = peqNodeList.ToArray();
            gonzoArrayEQ = arrayEQNodeList.ToArray();
            gonzoFIR = firNodeList.ToArray();


            // Records shared modules by type in the order GetSpModuleNodes yields them. On
            // non-PowerShareX models the loop stops once a signal generator plus a summing or
            // matrix mixer are both found, so modules later in the list are not visited. On
            // PowerShareX it stops once backup strategy, signal generator, summing mixer, global
            // settings and alarm detail are all set.
            List<SPModuleNode> spModuleNodeList = GetSpModuleNodes().ToList();

            foreach (SPModuleNode m in spModuleNodeList)
            {
                if (m is BackupStrategy)
                {
                    backupStrategy = (BackupStrategy)m;
                    if (IsPowerShareX)
                    {
                        // Gives the backup strategy label a wrapping 70-wide text area. The area
                        // is placed 30 units right of the block's left edge at its top.
                        NodeText nodeText = backupStrategy.Label;
                        nodeText.StringTrimming = StringTrimming.None;
                        nodeText.Multiline = true;
                        nodeText.Wrapping = true;
                        nodeText.WrappingWidth = 70;
                        nodeText.Width = 70;
                        nodeText.Bounds = new RectangleF(new PointF(backupStrategy.Left + 30, backupStrategy.Top), nodeText.Size);
                    }
                    // Raises ActivePriorityChanged once per channel, using the 1-based channel
                    // number and the value of priority{i}_1. If any of these properties is
                    // missing, the method returns at once, which skips the remaining modules and
                    // the file-open layout below.
                    for (int i = 1; i <= this.NumChannels; i++)
                    {
                        global::Norvivex.Creator.Properties.CreatorProperty propertyData = null;
                        if (!backupStrategy.TryGetProperty("priority" + i + "_1", out propertyData))
                        {
                            return;
                        }
                        if (this.ActivePriorityChanged != null)
                        {
                            this.ActivePriorityChanged(this, new ActivePriorityChangeEventArgs(i, (BackupStrategy.PriorityType)propertyData.Value));
                        }
                    }
                }
                if (m is SGenerator)
                {
                    signalGenerator = (SGenerator)m;
                    // The break inside this switch-like chain leaves the foreach, so on
                    // non-PowerShareX models the module checks below are skipped for this module
                    // too.
                    if (summingMixer != null && !IsPowerShareX)
                    {
                        break;
                    }
                }
                if (m is SummingMixer)
                {
                    summingMixer = (SummingMixer)m;
                    if (signalGenerator != null && !IsPowerShareX)
                    {
                        break;
                    }
                }

                // Alarm detail and global settings get InitializeNode each time they are met, on
                // every full rebuild.
                if (m is PSXAlarmSetupDetail)
                {
                    alarmSetupDetail = (PSXAlarmSetupDetail)m;
                    alarmSetupDetail.InitializeNode();
                }
                if (m is MatrixMixer)
                {
                    matrixMixer = (MatrixMixer)m;
                    if (signalGenerator != null && !IsPowerShareX)
                    {
                        break;
                    }
                }
                if (m is GlobalSettings)
                {
                    globalSettings = (GlobalSettings)m;
                    globalSettings.InitializeNode();
                }
                // During file open, each FIR's lock flag is pushed to the IDE. The channel comes
                // from the single character at index 4 of NodeID; if that character is '3',
                // channel 3 is used. A shorter ID or a non-digit there makes Substring or
                // int.Parse throw.
                if (m is FIR)
                {
                    if (IDEForm.Instance.IsFileOpenActive)
                    {
                        FIR eq = (FIR)m;
                        bool isLock = (bool)(eq.GetProperty("lock").Value);
                        int i = int.Parse(eq.NodeID.Substring(4, 1));
                        IDEForm.Instance.SetFIRLocks(this, i, isLock);
                    }
                }
                if (IsPowerShareX)
                {
                    if (backupStrategy != null && signalGenerator != null && summingMixer != null && globalSettings != null && alarmSetupDetail != null)
                    {
                        break;
                    }
                }
            }

            // When a file is being opened, blocks are laid out on the grid first. Then every link
            // in the document is set orthogonal and has its route recomputed, so routes follow the
            // new positions.
            if (IDEForm.Instance.IsFileOpenActive)
            {
                InitializeSPModuleLocation();
                GraphLink[] links = this.CompositeView.GraphDoc.GetGraphLinks();
                foreach (GraphLink link in links)
                {
                    link.Orthogonal = false;
                    link.Orthogonal = true;
                    link.RealLink.UpdateRoute();
                }
            }
            else
            {
                // For a node built outside file open, PowerShareX in FIR mode switches FIR
                // processing on.
                if (IsPowerShareX && IDEForm.Instance.IsFIRMode)
                {
                    this.EnableFIR = true;
                }
            }
        }

        /// <summary>
        /// Lays out each input chain as one row of a grid whose columns are 144 apart and whose
        /// rows are 64 apart, starting at BaseLocationGonzoInput. For example, input index 2 sits
        /// at base Y + 128, and the third block to its right sits at base X + 432.
        /// </summary>
        private void InitializeSPModuleLocation()
        {
            var Xpos = BaseLocationGonzoInput.X;
            var Ypos = BaseLocationGonzoInput.Y;
            int spanY = 64;
            int spanX = 144;

            int MaxBlockIndex = GetMaxBlockIndex();


            // The rightward walk passes the row index to NavigateRight. After a mixer or backup
            // strategy, the walk leaves through that row's own port, so each row continues along
            // its own channel.
            for (int index = 0; index < gonzoInput.Length; index++)
            {
                AbstractNode node = gonzoInput[index];
                Ypos = BaseLocationGonzoInput.Y + (spanY * index);
                node.BodyLocation = new Point((int)BaseLocationGonzoInput.X, (int)Ypos);


                int nodeIndex = 0;
                while (true)
                {
                    node = NavigateRight(node, index);
                    if (node == null)
                    {
                        break;
                    }
                    // At most MaxBlockIndex blocks are placed per row; the check runs before
                    // nodeIndex is increased. With a limit of 9, meeting a tenth block sets
                    // ContainsAnomalyBlock and ends the whole layout, so later rows and the signal
                    // generator keep their positions.
                    if (nodeIndex >= MaxBlockIndex)
                    {
                        ContainsAnomalyBlock = true;
                        return;
                    }

                    // Shared mixers and the backup strategy are always placed on row 0, whichever
                    // row reaches them.
                    if (node is SummingMixer || node is MatrixMixer || node is BackupStrategy)
                    {
                        Ypos = BaseLocationGonzoInput.Y;
                    }
                    else
                    {
                        Ypos = BaseLocationGonzoInput.Y + (spanY * index);
                    }
                    nodeIndex++;
                    Xpos = BaseLocationGonzoInput.X + (spanX * nodeIndex);
                    // On SummitD, Output blocks on rows 0 and 1 move one extra column right. For
                    // example, nodeIndex 4 gives base X + 720 instead of base X + 576.
                    if (IsSummitD && node is Output && index < 2)
                    {
                        Xpos = BaseLocationGonzoInput.X + (spanX * (nodeIndex + 1));
                    }
                    node.BodyLocation = new Point((int)Xpos, (int)Ypos);
                    continue;
                }
            }

            // The signal generator goes in column 0 on the row just below the last input row,
            // using InputCount rather than the number of collected inputs.
            if (signalGenerator != null)
            {
                Xpos = BaseLocationGonzoInput.X;
                Ypos = BaseLocationGonzoInput.Y + (spanY * InputCount);
                this.signalGenerator.BodyLocation = new Point((int)Xpos, (int)Ypos);
            }
        }

        /// <summary>
        /// Returns the source node of the first GraphLink on left port 0 that does not loop back to
        /// this node. It returns null when the node has no left ports or no such link exists. Only
        /// port 0 is read, so a block with several inputs is followed through one of them only.
        /// </summary>
        private AbstractNode NavigateLeft(AbstractNode node)
        {
            AbstractNode NavigateNode = null;
            if (node.GetLeftPorts().Length < 1)
            {
                return NavigateNode;
            }
            foreach (IGoLink link in node.GetLeftPort(0).Links)
            {
                GraphLink graphLink = link as GraphLink;
                if (graphLink != null)
                {
                    NavigateNode = graphLink.FromAbstractNode;
                    if (NavigateNode == node)
                    {
                        NavigateNode = null;
                    }
                    if (NavigateNode != null)
                    {
                        break;
                    }
                }
            }
            return NavigateNode;
        }

        /// <summary>
        /// Returns the target of the first GraphLink on the chosen right port that does not loop
        /// back to this node. Ordinary blocks always use port 0. SummingMixer, MatrixMixer and
        /// BackupStrategy use port index, so index 1 leaves through their second right port. A
        /// missing port gives null.
        /// </summary>
        private AbstractNode NavigateRight(AbstractNode node, int index = 0)
        {
            AbstractNode NavigateNode = null;
            if (node.GetRightPorts().Length < 1)
            {
                return NavigateNode;
            }
            NodePort currentNodePort = node.GetRightPort(0);
            if (node is SummingMixer || node is MatrixMixer || node is BackupStrategy)
            {
                currentNodePort = node.GetRightPort(index);
                if (currentNodePort == null)
                {
                    return NavigateNode;
                }
            }
            foreach (IGoLink link in currentNodePort.Links)
            {
                GraphLink graphLink = link as GraphLink;
                if (graphLink != null)
                {
                    NavigateNode = graphLink.ToAbstractNode;
                    if (NavigateNode == node)
                    {
                        NavigateNode = null;
                    }
                    if (NavigateNode != null)
                    {
                        break;
                    }
                }
            }
            return NavigateNode;
        }

        /// <summary>
        /// Gives the per-row block limit used by the layout. PowerMatch is checked first and gives
        /// 9, SummitD gives 8, and all other models, PowerShareX included, use MAX_BLOCK_INDEX_PSX.
        /// </summary>
        private int GetMaxBlockIndex()
        {
            if (this.IsPowerMatch) return 9;
            if (this.IsSummitD) return 8;
            if (this.IsPowerShareX) return MAX_BLOCK_INDEX_PSX;
            return MAX_BLOCK_INDEX_PSX;
        }
        #endregion

        #region Chains Functions

        /// <summary>
        /// arrayIndex is not read; the call only forwards to the output chain walk.
        /// </summary>
        private void SetChainsVisibility(AbstractNode outputNode, int arrayIndex, bool val)
        {
            SetOutChainVisibility(outputNode, val);

        }
        /// <summary>
        /// Shows or hides the chain feeding an output by walking left one block per recursive call.
        /// Each step handles only the first GraphLink on left port 0 that has a source node. The
        /// link is made visible or hidden before the source is checked, so the link into a mixer,
        /// router or non-module node is toggled even though the walk stops there.
        /// </summary>
        private void SetOutChainVisibility(AbstractNode outputNode, bool val)
        {
            AbstractNode NavigateNode = null;
            if (outputNode.GetLeftPorts().Length < 1)
            {
                return;
            }
            foreach (IGoLink link in outputNode.GetLeftPort(0).Links)
            {
                GraphLink graphLink = link as GraphLink;
                if (graphLink != null)
                {
                    graphLink.Visible = val;
                    NavigateNode = graphLink.FromAbstractNode;
                    if (NavigateNode != null)
                    {
                        SPModuleNode spModuleNode = NavigateNode as SPModuleNode;
                        // A source that is not an SPModuleNode, or is a mixer or Router, ends the
                        // loop without being enabled or disabled.
                        if (spModuleNode == null || spModuleNode is SummingMixer || NavigateNode is MatrixMixer || NavigateNode is Router)
                        {
                            break;
                        }
                        if (val)
                        {
                            spModuleNode.Enable = true;
                            IDEForm.Instance.DeclareNodeEnabled(spModuleNode);
                        }
                        else
                        {
                            // Before a DriverProtection is disabled, its linkGroup is reset to
                            // None if it is set to anything else. The IDE is told about every
                            // enable or disable.
                            if (spModuleNode is DriverProtection)
                            {
                                var p = spModuleNode.GetProperty("linkGroup");
                                if ((DriverProtection.GroupLinkType)p.GetValue() != DriverProtection.GroupLinkType.None)
                                {
                                    p.SetValue(DriverProtection.GroupLinkType.None);
                                }
                            }
                            spModuleNode.Enable = false;
                            IDEForm.Instance.DeclareNodeDisabled(spModuleNode);
                        }
                        break;
                    }
                }
            }
            // Recursion continues only through processing blocks. It stops at routers, IO nodes
            // and mixers, and also when the last link had no source node.
            if (NavigateNode != null && !(NavigateNode is Router) 
                && !(NavigateNode is IONode) && !(NavigateNode is MatrixMixer) && !(NavigateNode is SummingMixer))
            {
                SetOutChainVisibility(NavigateNode, val);
            }
        }


        #endregion

        /// <summary>
        /// Sets a range of -18 to +18 on gain1..gain9 for the first NumChannels entries of gonzoPEQ
        /// and gonzoSpeakerPEQ. It needs each array to hold at least NumChannels entries, and each
        /// entry to have all nine gain properties with a LimitProperty.
        /// </summary>
        public void InitGainMinMaxLimit()
        {
            if (this.gonzoPEQ != null)
            {
                for (int i = 0; i < this.NumChannels; i++)
                {
                    for (int j = 1; j <= 9; ++j)
                    {
                        ParametricEQ peq = gonzoPEQ[i];
                        string gainPropertyName = "gain" + j;
                        LimitProperty limit = peq.GetProperty(gainPropertyName).LimitProperty;
                        limit.SetMinValue(-18d);
                        limit.SetMaxValue(18d);
                    }
                }
            }
            if (this.gonzoSpeakerPEQ != null)
            {
                for (int i = 0; i < this.NumChannels; i++)
                {
                    for (int j = 1; j <= 9; ++j)
                    {
                        HybridSpeakerEQ pls = gonzoSpeakerPEQ[i];
                        string gainPropertyName = "gain" + j;
                        LimitProperty limit = pls.GetProperty(gainPropertyName).LimitProperty;
                        limit.SetMinValue(-18d);
                        limit.SetMaxValue(18d);
                    }
                }
            }
        }
        #region PSX require
        public void HideUnsupportedProterites()
        {
            // PowerMatch and PowerShareX hide the ArrayEQ label1 from both grid and tree.
            // PowerShareX also hides alarm masks 4, 6 and 7, but only from the grid, because
            // BrowsableTree is left unchanged.
            if (this.IsPowerMatch || this.IsPowerShareX)
            {
                if (this.gonzoArrayEQ != null)
                {
                    for (int i = 0; i < this.gonzoArrayEQ.Length; i++)
                    {
                        ArrayEQ arrayEQ = gonzoArrayEQ[i];
                        global::Norvivex.Creator.Properties.CreatorProperty propertyData = arrayEQ.GetProperty("label1");
                        if (propertyData != null)
                        {
                            propertyData.Browsable = false;
                            propertyData.BrowsableTree = false;
                        }
                    }
                }

                if (this.IsPowerShareX)
                {
                    var p1 = this.GetProperty("alarmMask4");
                    p1.Browsable = false;
                    var p2 = this.GetProperty("alarmMask6");
                    p2.Browsable = false;
                    var p3 = this.GetProperty("alarmMask7");
                    p3.Browsable = false;
                }
            }
            else if (this.IsSummitD)
            {
                //SpeakerProcessing
                if (this.gonzoSpeakerPEQ != null)
                {
                    for (int i = 0; i < this.gonzoSpeakerPEQ.Length; i++)
                    {
                        HybridSpeakerEQ spArray = gonzoSpeakerPEQ[i];
                        var EQGaindata = spArray.GetProperty("EQGain");
                        if (EQGaindata != null)
                        {
                            EQGaindata.Browsable = false;
                        }
                        var EQPolaritydata = spArray.GetProperty("EQPolarity");
                        if (EQPolaritydata != null)
                        {
                            EQPolaritydata.Browsable = false;
                        }
                    }
                }
                //input
                if (this.gonzoInput != null)
                {
                    for (int i = 0; i < this.gonzoInput.Length; i++)
                    {
                        Input input = gonzoInput[i];
                        var targetP = input.GetProperty(PROP_SUBSCRIPTION);
                        if (targetP != null)
                        {
                            targetP.ReplaceInfoWithClone();
                            targetP.Browsable = false;
                            targetP.BrowsableTree = false;
                        }
                        var targetPOn = input.GetProperty("powerOnSubscription");
                        if (targetPOn != null)
                        {
                            targetPOn.ReplaceInfoWithClone();
                            targetPOn.Browsable = false;
                            targetPOn.BrowsableTree = false;
                        }
                        var targetG = input.GetProperty("gain");
                        if (targetG != null)
                        {
                            targetG.ReplaceInfoWithClone();
                            targetG.Browsable = false;
                            targetG.BrowsableTree = false;
                        }
                    }
                }
                //output
                if (this.gonzoOutput != null)
                {
                    for (int i = 0; i < this.gonzoOutput.Length; i++)
                    {
                        Output output = gonzoOutput[i];
                        var targetP = output.GetProperty(PROP_OUTPUT_CONFIG);
                        if (targetP != null)
                        {
                            targetP.Browsable = false;
                            targetP.BrowsableTree = false;
                        }
                    }
                }
            }
        }
#endregion
        #region Send functions

        /// <summary>
        /// Returns null when not connected. Otherwise it sends ScanInfoReq from the creator
        /// address, target CREATOR with id 0, to this device's target type and HardwareID. When the
        /// command expects a response, a missing reply throws a plain Exception and an error reply
        /// throws with the device's message. The reply parameters are then parsed into a
        /// ScanResult.
        /// </summary>
        public ScanResult ReceiveScanInfo()
        {
            if (!IsConnected)
            {
                return null;
            }

            Address source = new Address(TargetType.CREATOR, 0);
            Address dest = new Address(this.GetMyTargetType(), HardwareID);
            Command command = Command.ScanInfoReq;

            ActionMessage msg = new ActionMessage(source, dest, command);
            ActionMessage ackMsg = Communicator.SendMessage(msg);
            if ((msg.Command).NeedsResponse)
            {
                if (ackMsg == null)
                {
                    throw new Exception();
                }
                if (ackMsg.Command.IsError)
                {
                    throw new Exception(ackMsg.Command.ErrorMessage);
                }
            }
            return ScanResult.Parse(ackMsg.Command.Parameters);
        }

        /// <summary>
        /// Sends SpModuleStateReq and reports true only when the reply's parameters contain the
        /// substring NORMAL. A parameter string containing NORMAL gives true; an empty or null
        /// parameter string gives false. When not connected, it returns false without sending.
        /// </summary>
        public bool ReceiveSpModuleState()
        {
            if (!IsConnected)
            {
                return false;
            }
            Address source = new Address(TargetType.CREATOR, 0);
            Address dest = new Address(this.GetMyTargetType(), HardwareID);
            Command command = Command.SpModuleStateReq;
            ActionMessage msg = new ActionMessage(source, dest, command);
            ActionMessage ackMsg = Communicator.SendMessage(msg);
            return !(string.IsNullOrEmpty(ackMsg.Command.Parameters)) && ackMsg.Command.Parameters.Contains("NORMAL");
        }
        #endregion
        #region Output Config
        /// <summary>
        /// Compares each of the IO_SLOT_COUNT slots with the given info; null info never matches.
        /// The info must carry at least IO_SLOT_COUNT types.
        /// </summary>
        public bool IsMatchOutputConfigInfo(DSPOutputConfigInfo info, bool excludedBridge = false)
        {
            if (info == null)
            {
                return false;
            }
            OutputConfigType[] configTypes = info.OutputConfigTypes;
            for (int i = 0; i < IO_SLOT_COUNT; i++)
            {
                if (!excludedBridge)
                {
                    if (this._outputConfigList[i] != configTypes[i])
                        return false;
                }
                else
                {
                    // With excludedBridge, differing types still match when the text after the
                    // first underscore is equal, and a name with no underscore counts as Lo-Z.
                    // Bridged_70V matches Independent_70V, and Independent matches Bridged, since
                    // both give Lo-Z. Independent does not match Independent_100V, because Lo-Z
                    // differs from 100V. For Bridged_Parallel_70V the compared part is Parallel.
                    if (this._outputConfigList[i] != configTypes[i])
                    {
                        string[] prefect_val = this._outputConfigList[i].ToString().Split('_');
                        string[] new_val = configTypes[i].ToString().Split('_');
                        string a = prefect_val.Length >= 2 ? prefect_val[1] : "Lo-Z";
                        string b = new_val.Length >= 2 ? new_val[1] : "Lo-Z";
                        if (!a.Equals(b))
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the output config type to each output node
        /// </summary>
        /// <param name="info"></param>
        public void SetDSPOutputConfigInfo(DSPOutputConfigInfo info)
        {
            if (info == null)
            {
                return;
            }
            bool IsOnlineMode = IDEForm.Instance.IsOnline;
            OutputConfigType[] typeList = info.OutputConfigTypes;

            // Only slots whose type changes are reconfigured, using the output at the same index
            // in gonzoOutput. The loop then skips the slots the new type spans: if
            // numGroupedChannels returns 2 at slot 0, i becomes 1 and the next iteration checks
            // slot 2. This means slot 1 is never compared against the list.
            for (int i = 0; i < IO_SLOT_COUNT; i++)
            {
                OutputConfigType oldType = this._outputConfigList[i];
                OutputConfigType newType = typeList[i];
                if (newType != oldType)
                {
                    AbstractNode output = gonzoOutput[i];
                    int spanChannel = numGroupedChannels(newType);
                    ReconfigureOutput(output, newType);
                    i = i + (spanChannel - 1);
                }
            }
        }

        /// <summary>
        /// Slot numbers here are 1-based, so slot 2 reads gonzoOutput[1] and locks out2Mute,
        /// out2Polarity and out2Level whenever that output is Dependent.
        /// </summary>
        private void setSlavePropertyState()
        {
            for (int slotIndex = 1; slotIndex <= IO_SLOT_COUNT; slotIndex++)
            {
                bool isSlave = gonzoOutput[slotIndex - 1].Dependent;
                this.GetProperty("out" + slotIndex + "Mute").ReadOnly = isSlave;
                this.GetProperty("out" + slotIndex + "Polarity").ReadOnly = isSlave;
                this.GetProperty("out" + slotIndex + "Level").ReadOnly = isSlave;
            }
        }
        #endregion


        /// <summary>
        /// The getter returns the array itself, so callers that write into it change this node's
        /// configuration directly.
        /// </summary>
        public OutputConfigType[] OutputConfigList
        {
            get
            {
                return this._outputConfigList;
            }
            set
            {
                // A null list gets the all-Independent defaults before value is assigned.
                if (this._outputConfigList == null)
                {
                    this.InitOutputConfig();
                }
                this._outputConfigList = value;
            }
        }


        /// <summary>
        /// Groups config types by wiring: 1 for Independent or Bridged at any voltage, 2 for
        /// Parallel, 3 for Bridged_Parallel at any voltage, and 0 for anything else.
        /// </summary>
        private static int OutputConfigGroup(OutputConfigType m)
        {
            switch (m)
            {
                case OutputConfigType.Independent:
                case OutputConfigType.Independent_70V:
                case OutputConfigType.Independent_100V:
                case OutputConfigType.Bridged:
                case OutputConfigType.Bridged_70V:
                case OutputConfigType.Bridged_100V:
                    return 1;
                case OutputConfigType.Parallel:
                    return 2;
                case OutputConfigType.Bridged_Parallel:
                case OutputConfigType.Bridged_Parallel_70V:
                case OutputConfigType.Bridged_Parallel_100V:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns true as soon as any of the first NumChannels slots moves to a different group.
        /// Independent to Bridged_70V stays in group 1 and gives false, while Independent to
        /// Parallel gives true. scanVals must hold at least NumChannels entries.
        /// </summary>
        public bool OutputConfigCategoryChange(OutputConfigType[] scanVals)
        {
            for (int i = 0; i < this.NumChannels; i++)
            {
                if (OutputConfigGroup(scanVals[i]) != OutputConfigGroup(this._outputConfigList[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A new amplifier starts with every output slot Independent.</summary>
        protected override void InitializeSubNode()
        {
            // Base sub-node setup runs first, then the slot list gets its defaults.
            base.InitializeSubNode();
            InitOutputConfig();
        }

        /// <summary>
        /// Fills the list only when it is null or empty, so an existing configuration is kept. The
        /// new list has IO_SLOT_COUNT slots, all set to Independent.
        /// </summary>
        public void InitOutputConfig()
        {
            if (this._outputConfigList == null || this._outputConfigList.Length == 0)
            {
                this._outputConfigList = new OutputConfigType[IO_SLOT_COUNT];
                for (int i = 0; i < IO_SLOT_COUNT; i++)
                {
                    this._outputConfigList[i] = OutputConfigType.Independent;
                }
            }
        }

        /// <summary>
        /// Matches only when both the 2-ohm optimisation flag and the auto-standby flag equal the
        /// hardware's Optimized2Ohm and EnergySave values. Both properties must exist and hold bool
        /// values.
        /// </summary>
        public bool IsMatchPsxHwConfigInfo(PsxHwConfigInfo hwInfo)
        {
            var t_hifimode = (bool)this.GetProperty(PROP_2OHM_OPTIMIZED).Value;
            if (t_hifimode != hwInfo.Optimized2Ohm) return false;
            var t_energysave = (bool)this.GetProperty(PROP_AUTO_STANDBY_ENABLED).Value;
            if (t_energysave != hwInfo.EnergySave) return false;
            return true;
        }

        /// <summary>
        /// Adds one child per slot, labelled "OutputN: type". The source of each type depends on
        /// the model, and SummitD and PowerShareX return before the null checks on
        /// _outputConfigList and ocTree.
        /// </summary>
        public void MakeCreatorTreeNodes(CreatorTreeNode ocTree)
        {
            if (this.IsSummitD)
            {
                PSOutputConfigTypeConverter typeConverter = new PSOutputConfigTypeConverter(typeof(NetworkNode.PSOutputConfigType));
                GlobalOutTypeConverter globalConverter = new GlobalOutTypeConverter(typeof(NetworkNode.GlobalOutType));
                string globalOut = globalConverter.ConvertToString(this.GlobalOut);


                for (int i = 1; i <= IO_SLOT_COUNT; i++)
                {
                    PSOutputConfigType type = this.GetOutputConfig(i - 1);
                    string typeStr = typeConverter.ConvertToString(type);
                    // On SummitD, CV output types get the global output setting appended in
                    // brackets after the type name.
                    if (IsCVMode(type))
                    {
                        typeStr = typeStr + " [" + globalOut + "]";
                    }
                    ocTree.Nodes.Add(new CreatorTreeNode("Output" + i + ": " + typeStr));
                }
                return;
            }

            if (this.IsPowerShareX)
            {
                OutputConfigTypeConverter converter = new OutputConfigTypeConverter(typeof(OutputConfigType));
                for (int i = 1; i <= IO_SLOT_COUNT; i++)
                {
                    // PowerShareX reads each slot's own property through MakeOutputConfigStr, with
                    // the zero-based slot index. If that property is missing, the type falls back
                    // to Independent.
                    OutputConfigType type = OutputConfigType.Independent; ;
                    var outNode = GetProperty(MakeOutputConfigStr(i - 1));
                    if (outNode != null)
                    {
                        type = (OutputConfigType)outNode.GetValue();
                    }
                    string typeStr = converter.ConvertToString(type);
                    ApplicationLog.Debug("MakeCreatorTreeNodes", "OutputConfigType (" + i + ") = [" + typeStr + "]");
                    ocTree.Nodes.Add(new CreatorTreeNode("Output" + i + ": " + typeStr));
                }
                return;
            }

            if (this._outputConfigList == null)
            {
                return;
            }
            if (ocTree == null || ocTree.Nodes == null)
            {
                return;
            }
            OutputConfigTypeConverter converter2 = new OutputConfigTypeConverter(typeof(OutputConfigType));
            for (int i = 1; i <= IO_SLOT_COUNT; i++)
            {
                string typeStr = converter2.ConvertToString(this._outputConfigList[i - 1]);
                ApplicationLog.Debug("MakeCreatorTreeNodes", "OutputConfigType (" + i + ") = [" + typeStr + "]");
                ocTree.Nodes.Add(new CreatorTreeNode("Output" + i + ": " + typeStr));
            }
        }

        /// <summary>
        /// Writes attributes SLOT_1 to SLOT_n using the converter's text for each slot. The list
        /// must already be initialised, and the writer must be inside an element start tag, as
        /// XmlWriter requires for attributes.
        /// </summary>
        public void SerializeOutputConfig(XmlTextWriter writer)
        {
            OutputConfigTypeConverter converter = new OutputConfigTypeConverter(typeof(OutputConfigType));
            for (int i = 0; i < IO_SLOT_COUNT; i++)
            {
                string typeStr = converter.ConvertToString(this._outputConfigList[i]);
                writer.WriteAttributeString("SLOT_" + (i + 1), typeStr);
            }
        }

        /// <summary>
        /// slotIndex is zero-based. The list entry and the property PROP_OUTPUT_CONFIG with a
        /// 1-based suffix are both updated, so slotIndex 0 writes the property with suffix 1.
        /// </summary>
        public void SetOutputConfig(OutputConfigType val, int slotIndex)
        {
            if (this._outputConfigList == null)
            {
                InitOutputConfig();
            }
            OutputConfigType[] configList = this._outputConfigList;
            if (configList != null)
            {
                configList[slotIndex] = val;
            }
            string propertyName = PROP_OUTPUT_CONFIG + (slotIndex + 1);
            GetProperty(propertyName).SetValue(val);
        }

        /// <summary>
        /// Maps the block to its channel, then reports whether that channel's output mode is a CV
        /// mode.
        /// </summary>
        public bool IsOnCVChannel(SPModuleNode block)
        {
            int channelIndex = GetChannelIndex(block);
            return IsCVChannel(channelIndex);
        }
        public bool IsCVChannel(int channelIndex)
        {
            return IsCVMode(GetChannelOutputMode(channelIndex));
        }
        /// <summary>
        /// Accepts either enum type. For OutputConfigType, only the 70V and 100V variants count as
        /// CV; for PSOutputConfigType, only _HiZ does. Any other object gives false.
        /// </summary>
        public bool IsCVMode(object mode)
        {
            if (mode is OutputConfigType)
            {
                switch ((OutputConfigType)mode)
                {
                    case OutputConfigType.Independent_70V:
                    case OutputConfigType.Independent_100V:
                    case OutputConfigType.Bridged_70V:
                    case OutputConfigType.Bridged_100V:
                    case OutputConfigType.Bridged_Parallel_70V:
                    case OutputConfigType.Bridged_Parallel_100V:
                        return true;
                    default:
                        return false;
                }
            }
            else if (mode is PSOutputConfigType)
            {
                switch ((PSOutputConfigType)mode)
                {
                    case PSOutputConfigType._HiZ:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        public bool IsOnLoZSpeakerMode(SPModuleNode block)
        {
            int channelIndex = GetChannelIndex(block);
            return IsLoZSpeakerMode(channelIndex);
        }

        /// <summary>
        /// True only when the channel is in a mono CV mode and its Lo-Z speaker flag is also set.
        /// </summary>
        public bool IsLoZSpeakerMode(int channelIndex)
        {
            return IsMonoCVMode(GetChannelOutputMode(channelIndex)) && GetChannelLoZSpeakerMode(channelIndex);
        }
    }
}
