/*
 * Provides the shared base for I/O nodes that sit on an expansion card slot, pin and port. Setting
 * the slot, pin, port or card type rebuilds the node title, unless the owning DSP has an expansion
 * card manager; in that case the port setter passes a port offset to the attached audio stream
 * instead. A weakly held stream port supplies an optional prefix for the SoIP label. The node
 * subscribes to its CardStream so that it is disposed when the stream is disposed, and it
 * re-raises the stream's node-removed event. Incoming meter values are stored and given colours by
 * comparing them against LED thresholds.
 */
using System;
using System.Linq;

namespace Norvivex.Creator.Nodes
{
    public abstract class IONode : Logic.LogicModuleNode
    {
        public bool usesDbu = false;

        private int pinIndex;
        private int portIndex;
        private NetworkNode.IOCardType ioCardType;
        /// <summary>
        /// Meter values are compared with these in UpdateMeterLevelColor: Red and Yellow are strict
        /// lower bounds for their colours, and Green is an inclusive lower bound.
        /// </summary>
        public struct LedThresholds
        {
            public int Red;
            public int Yellow;
            public int Green;
        }
        /// <summary>
        /// On the dBu scale, a reading of 5 is not above Red (21) but is above Yellow (3), so it
        /// shows yellow; a reading of -40 shows green, and -41 shows white.
        /// </summary>
        public static readonly LedThresholds dBuThresholds = new LedThresholds { Red = 21, Yellow = 3, Green = -40 };
        public static readonly LedThresholds dBFSThresholds = new LedThresholds { Red = -2, Yellow = -20, Green = -59 };
        /// <summary>
        /// The dBFS thresholds are the default. Because these fields are protected, a subclass can
        /// switch to other values. For example, -10 dBFS is not above -2 but is above -20, so it
        /// shows yellow, and -60 is below -59, so it shows white.
        /// </summary>
        protected int RedLedThreshold = dBFSThresholds.Red;
        protected int YellowLedThreshold = dBFSThresholds.Yellow;
        protected int GreenLedThreshold = dBFSThresholds.Green;

        public enum LevelColors
        {
            White,
            Greeen,
            Orange,
            Red,
        }

        private ExpansionCards.CardStream _audioStream = null;

        private int slotIndex = -1;

        /// <summary>
        /// Held weakly so that this node does not keep the port alive. Once the port is collected,
        /// DStreamPort returns null and SoIPPrefix returns an empty string.
        /// </summary>
        private readonly WeakReference<Shared.NodePort> _dStreamPort = new WeakReference<Shared.NodePort>(null);

        /// <summary>
        /// I/O nodes are fixed parts of the design, so they cannot be deleted, copied, shown in
        /// tree form or hidden from logic.
        /// </summary>
        protected IONode()
        {
            Deletable = false;
            Copyable = false;
            SupportsTreeForm = false;
            SupportsLogicHiding = false;
        }

        /// <summary>
        /// For a node with TitleInfo, slot 0, pin 2 and text "In", the title is "SLOT1  In3": the
        /// slot and pin are 1-based, and two spaces follow the slot. An owner of type Gonzo takes
        /// precedence and always gets "Amp Output".
        /// </summary>
        public override string CreateTitleText()
        {
            if (OwnerDSP is Gonzo)
            {
                return "Amp Output";
            }
            if (this.NodeInfo.TitleInfo != null)
            {
                return ("SLOT" + (this.SlotIndex + 1).ToString() + "  " + this.NodeInfo.TitleInfo.Text) + (this.PinIndex + 1);
            }
            else
            {
                return base.CreateTitleText();
            }
        }

        /// <summary>
        /// When there is a non-blank prefix, it is joined to the base label with a hyphen, so
        /// prefix "A" with base label "5" gives "A-5".
        /// </summary>
        public override string SoIPLabel
        {
            get
            {
                var prefix = SoIPPrefix;
                if (!string.IsNullOrWhiteSpace(prefix))
                {
                    return string.Format("{0}-{1}", prefix, base.SoIPLabel);
                }


                return base.SoIPLabel;
            }
        }

        /// <summary>
        /// Computed on each read from the port's IONode, so it reflects that node's current
        /// GetSoIPChannelPrefix. It is empty when the port has been collected or has no IONode.
        /// </summary>
        public string SoIPPrefix
        {
            get
            {
                Shared.NodePort port;
                if (!_dStreamPort.TryGetTarget(out port))
                {
                    return string.Empty;
                }

                var ionode = port.IONode;

                return ionode != null ? ionode.GetSoIPChannelPrefix() : string.Empty;
            }
        }

        public Shared.NodePort DStreamPort
        {
            get
            {
                Shared.NodePort port;
                if (!_dStreamPort.TryGetTarget(out port))
                {
                    return null;
                }

                return port;
            }
            set
            {
                _dStreamPort.SetTarget(value);
            }
        }

        /// <summary>
        /// Only stores the port; the prefix itself is worked out later, each time SoIPPrefix is
        /// read.
        /// </summary>
        public void SetSoIPPrefix(Shared.NodePort port)
        {
            DStreamPort = port;
        }

        /// <summary>
        /// An empty result means "no prefix", which leaves SoIPLabel equal to the base label.
        /// </summary>
        protected virtual string GetSoIPChannelPrefix()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns early when an expansion card manager is present, or when there is no Title. It
        /// also returns early when the text is unchanged, so it assigns Title.Text only on a real
        /// change.
        /// </summary>
        protected void UpdateTitleText()
        {
            //Online Platform has its own title formatting
            if (OwnerDSP?.expansionCardManager != null)
            {
                return;
            }

            string new_title = CreateTitleText();
            if (this.Title == null || this.Title.Text == new_title)
            {
                return;
            }

            this.Title.Text = new_title;
        }

        public virtual void SetTitleBannerColor()
        {
        }

        /// <summary>
        /// The indices and card type are written straight into the fields, so the copy's setters
        /// and their title refresh do not run. Null is returned when the base copy is not an
        /// IONode.
        /// </summary>
        public override AbstractNode CreateCopyNode()
        {
            IONode copy_node = base.CreateCopyNode() as IONode;
            if (copy_node != null)
            {
                copy_node.slotIndex = this.slotIndex;
                copy_node.pinIndex = this.pinIndex;
                copy_node.portIndex = this.portIndex;
                copy_node.ioCardType = this.ioCardType;
                SetTitleBannerColor();
                return copy_node;
            }
            return null;
        }

        public int SlotIndex
        {
            get { return this.slotIndex; }
            set 
            { 
                this.slotIndex = value;
                UpdateTitleText(); 
            }
        }

        public virtual int PinIndex
        {
            get { return this.pinIndex; }
            set 
            { 
                this.pinIndex = value;
                UpdateTitleText(); 
            }
        }

        /// <summary>
        /// With an expansion card manager, only pin 0 with an attached stream pushes an offset,
        /// PortIndex minus PinIndex; port 8 on pin 0 gives offset 8. The title is not refreshed on
        /// this path.
        /// </summary>
        public int PortIndex
        {
            get { return this.portIndex; }
            set
            {
                this.portIndex = value;

                //Online Platform has its own title formatting
                if (OwnerDSP?.expansionCardManager != null)
                {
                    if (PinIndex == 0 && AudioStream != null)
                    {
                        AudioStream.SetPortToPinOffset(PortIndex - PinIndex);
                    }

                    return;
                }

                UpdateTitleText(); 
            }
        }


        public bool IsNodeHiding()
        {
            return Deletable;
        }

        /// <summary>
        /// Choosing PMCOBRANET turns off grouping and parameter-set membership. Setting another
        /// card type later does not turn them back on.
        /// </summary>
        public virtual NetworkNode.IOCardType IoCardType
        {
            get { return this.ioCardType; }
            set 
            { 
                this.ioCardType = value;
                UpdateTitleText();

                if (this.IoCardType == NetworkNode.IOCardType.PMCOBRANET)
                {
                    if (this.AllowAddToGroup)
                    {
                        this.AllowAddToGroup = false;
                    }
                    if (this.AllowAddToParameterSet)
                    {
                        this.AllowAddToParameterSet = false;
                    }
                }

            }
        }

        /// <summary>
        /// The old stream is unsubscribed before the new one is stored, so events from a replaced
        /// stream no longer reach this node. Assigning null simply detaches the current stream.
        /// </summary>
        public ExpansionCards.CardStream AudioStream
        {
            get
            {
                return _audioStream;
            }

            set
            {
                if (_audioStream != null)
                {
                    _audioStream.Disposed -= OnAudioStreamDestroyed;
                    _audioStream.StreamNodeRemoved -= OnAudioStreamNodeRemoved;
                }

                _audioStream = value;

                if (_audioStream != null)
                {
                    _audioStream.Disposed += OnAudioStreamDestroyed;
                    _audioStream.StreamNodeRemoved += OnAudioStreamNodeRemoved;
                }
            }
        }

        /// <summary>
        /// Raised with this node as the sender and the stream's original event args.
        /// </summary>
        public event EventHandler StreamNodeRemoved;

        /// <summary>
        /// The node's lifetime follows its stream: disposing the stream disposes this node.
        /// </summary>
        private void OnAudioStreamDestroyed(object sender, EventArgs args)
        {
            Dispose();
        }

        private void OnAudioStreamNodeRemoved(object sender, EventArgs args)
        {
            if (StreamNodeRemoved != null)
            {
                StreamNodeRemoved.Invoke(this, args);
            }
        }

        /// <summary>
        /// Builds a multi-line diagnostic text covering identity, indices, location, port labels
        /// and the label lists in NodeInfo. Level, mute and polarity values are appended only while
        /// the node is not Visible.
        /// </summary>
        public string Dump()
        {
            string dump = "[" + this.NodeID + "] ";
            dump = dump + "Title: " + this.TitleString;
            dump = dump + "; Label: " + this.LabelString;
            dump= dump + "; port index: " + this.PortIndex;
            dump = dump + "; slot index: " + this.SlotIndex;
            dump = dump + "; pin index: " + this.PinIndex;
            dump = dump + "; Location: (" + this.Location.X + ", " + this.Location.Y + ")";
            
            int nLeftPort = this.LeftPorts.Count;
            int nRightPort = this.RightPorts.Count;
            int nLeftLabels = 0;
            int nRightLabels = 0;
            if (this.NodeInfo.LeftPortInfo != null)
                nLeftLabels = this.NodeInfo.LeftPortInfo.Count;
            if (this.NodeInfo.RightPortInfo != null)
                nRightLabels = this.NodeInfo.RightPortInfo.Count;
            // These counts come from NodeInfo's port info, so they can differ from the numbers of
            // ports actually built, which are reported below.
            dump = dump + "\n\tNodeInfo (L, R): (" + nLeftLabels + ", " + nRightLabels + ")";
            if (nLeftPort > 0)
            {
                dump = dump + "\n\t";
                dump = dump + "LeftPorts {" + nLeftPort + "} [";
                // The loop covers every port except the last, so the last entry can close the
                // bracket without a trailing comma. A port without a label adds an empty entry.
                for (int i = 0; i < nLeftPort - 1; i++)
                { 
                    if (this.LeftPorts[i].Label != null)
                        dump = dump + this.LeftPorts[i].Label.Text + ", ";
                    else
                        dump = dump +  ", ";
                }
                if (this.LeftPorts[nLeftPort - 1].Label != null)
                    dump = dump + this.LeftPorts[nLeftPort - 1].Label.Text + "] ";
                else
                    dump = dump + "]";
                if (this.NodeInfo.LeftPortInfo != null && this.NodeInfo.LeftPortInfo.LabelList!= null)
                {
                    int nLeftIndoLabels = this.NodeInfo.LeftPortInfo.LabelList.Length;
                    if (nLeftIndoLabels > 0)
                    {
                        dump = dump + "\n\tNodeInfo.LeftPortInfo.Labels: (" + nLeftIndoLabels + "): [";
                        for (int i = 0; i < nLeftIndoLabels - 1; i++)
                        {
                            dump = dump + this.NodeInfo.LeftPortInfo.LabelList[i] + ", ";
                        }
                        dump = dump + this.NodeInfo.LeftPortInfo.LabelList[nLeftIndoLabels - 1] + "]";
                    }
                }
            }
            if (nRightPort > 0)
            {
                dump = dump + "\n\t";
                dump = dump + "RightPorts {" + nRightPort + "} [";
                for (int i = 0; i < nRightPort - 1; i++)
                {
                    if (this.RightPorts[i].Label != null)
                        dump = dump + this.RightPorts[i].Label.Text + ", ";
                    else
                        dump = dump + ", ";
                }
                if (this.RightPorts[nRightPort - 1].Label != null)
                    dump = dump + this.RightPorts[nRightPort - 1].Label.Text + "] ";
                else
                    dump = dump + "]";
                int nRightIndoLabels = 0;
                if (this.NodeInfo.RightPortInfo != null && this.NodeInfo.RightPortInfo.LabelList !=null)
                {
                    if (this.NodeInfo.RightPortInfo.LabelList != null)
                        nRightIndoLabels = this.NodeInfo.RightPortInfo.LabelList.Length;
                    if (nRightIndoLabels > 0)
                    {
                        dump = dump + "\n\tNodeInfo.RightPortInfo.Labels: (" + nRightIndoLabels + "): [";
                        for (int i = 0; i < nRightIndoLabels - 1; i++)
                        {
                            dump = dump + this.NodeInfo.RightPortInfo.LabelList[i] + ", ";
                        }
                        dump = dump + this.NodeInfo.RightPortInfo.LabelList[nRightIndoLabels - 1] + "]";
                    }
                }
            }

            if (!Visible)
            { 
                dump = dump + "\n\t";
                var key = "level";
                var p = GetProperty(key);
                if (p != null)
                {
                    dump = dump + "\tLevel=" + p.GetValue();
                }
                key = "mute";
                p = GetProperty(key);
                if (p != null)
                {
                    dump = dump + "\tMute=" + p.GetValue();
                }
                key = "polarity";
                p = GetProperty(key);
                if (p != null)
                {
                    dump = dump + "\tPolarity=" + p.GetValue();
                }
            }

            return dump;
        }

        /// <summary>
        /// Uses the 1-based slot number, so slot 0 gives "SLOT1".
        /// </summary>
        public override string GetNetListID()
        {
            return "SLOT" + (SlotIndex + 1);
        }

        /// <summary>
        /// Sets each level to -100.0 and each colour to White. It notifies "MeterLevel1",
        /// "MeterLevel2" and so on for each channel, then the aggregate "MeterLevel".
        /// </summary>
        public void ResetMeterLevels()
        {
            if (MeterLevel != null)
            {
                for (int i=0; i<MeterLevel.Length; i++)
                {
                    MeterLevel[i] = -100.0;
                    if (NodeViewModel != null)
                        NodeViewModel.NotifyPropertyChanged("MeterLevel" + (i + 1).ToString());
                }
            }
            if (MeterLevelColors != null)
            {
                for (int i = 0; i < MeterLevelColors.Length; i++)
                {
                    MeterLevelColors[i] = System.Drawing.Color.White;
                }
            }
            InvalidateViews();
            if (NodeViewModel != null)
                NodeViewModel.NotifyPropertyChanged("MeterLevel");

        }

        public System.Drawing.Color[] MeterLevelColors { get; protected set; }

        /// <summary>
        /// A value above Red shows red, above Yellow shows yellow, and at or above Green shows
        /// green; anything lower stays white. The colour is written, and views invalidated, only
        /// when the index is inside the colour array and the colour has changed.
        /// </summary>
        private void UpdateMeterLevelColor(int index, float value)
        {
            System.Drawing.Color color = System.Drawing.Color.White;
            if (value > this.RedLedThreshold)
            {
                color = General.Utility.BlockLedRed;
            }
            else if (value > this.YellowLedThreshold)
            {
                color = General.Utility.BlockLedYellow;
            }
            else if (value >= this.GreenLedThreshold)
            {
                color = General.Utility.BlockLedGreen;
            }
            if (this.MeterLevelColors.Length > index && this.MeterLevelColors[index] != color)
            {
                this.MeterLevelColors[index] = color;
               InvalidateViews();
            }
        }

        public double[] MeterLevel { get; private set; }

        /// <summary>
        /// The one-element level and colour arrays are created on first use, and this overload only
        /// ever writes channel 0.
        /// </summary>
        public virtual void SetMeterLevels(float data)
        {
            if (MeterLevel == null)
                MeterLevel = new double[1];
            MeterLevel[0] = data;
            if (this.MeterLevelColors == null)
            {
                this.MeterLevelColors = new System.Drawing.Color[1];
            }
            UpdateMeterLevelColor(0, data);

            if (NodeViewModel != null)
                NodeViewModel.NotifyPropertyChanged("MeterLevel");

            InvalidateViews();
        }

        /// <summary>
        /// MeterLevel is replaced by a new array converted to double on every call. The colour
        /// array, by contrast, is created only when it is null, so its size comes from the first
        /// call. Indices beyond that size are skipped by UpdateMeterLevelColor.
        /// </summary>
        public virtual void SetMeterLevels(float[] data)
        {
            MeterLevel = Array.ConvertAll<float, double>(data, x => x);
            if (this.MeterLevelColors == null)
            {
                this.MeterLevelColors = new System.Drawing.Color[data.Length];
            }
            for (int i = 0; i < data.Length; i++)
            {
               UpdateMeterLevelColor(i, data[i]);
            }

            if (NodeViewModel != null)
                NodeViewModel.NotifyPropertyChanged("MeterLevel");

           InvalidateViews();
        }

        /// <summary>
        /// Only when offline: a change to a property whose name starts with "level" is copied to
        /// every other "level..." property, and the same is done for "mute". The changed property
        /// itself is excluded, and ToList takes a snapshot before any values are set. When online,
        /// nothing is synchronised.
        /// </summary>
        protected virtual void SyncValues(Properties.CreatorPropertyEventArgs args)
        {
            var propLevel = "level";
            var propMute = "mute";
            if( ! General.IDEForm.Instance.IsOnline)
            {
                var propsAmp = Properties;
                if (args.Property.Name.StartsWith(propLevel))
                {
                    foreach (var prop in propsAmp.Where(prop => prop.Name.StartsWith(propLevel) && ! prop.Name.Equals(args.Property.Name)).ToList())
                    {
                        prop.SetValue(args.NewValue);
                    }
                } else if (args.Property.Name.StartsWith(propMute))
                {
                    foreach (var prop in propsAmp.Where(prop => prop.Name.StartsWith(propMute) && ! prop.Name.Equals(args.Property.Name)).ToList())
                    {
                        prop.SetValue(args.NewValue);
                    }
                }
            }
        }
    }
}
