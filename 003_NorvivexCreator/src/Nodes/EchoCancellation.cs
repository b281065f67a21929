/*
 * Converts the settings of the echo cancellation card between named per-channel properties and a
 * colon-separated net list text, takes meter readings from the DSP, and opens a WPF control window
 * for them. SerializeSlotNetList wraps CreateSlotNetList, which builds segments through
 * SerializePropertyValueToNetList and then feeds its own output back through DeserializeNetList,
 * which maps values back through DeserializePropertyValueFromNetList. ChannelCount sets the loop
 * counts on both sides, so the writer and the reader must keep the same segment order. The view
 * model exists only after Open and then receives the meter and property-change updates.
 */
using Norvivex.Creator.Converters;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms.Integration;
using System.Windows.Interop;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// Property names are a prefix plus a 1-based index, such as "aecEnable3" for channel 3 or
    /// "referenceSendMute2" for reference 2; FindProperty and TryGetProperty look them up by that
    /// full name.
    /// </summary>
    public sealed class EchoCancellation : SPModuleNode
    {
        #region EnumType

        /// <summary>
        /// Values start at 1 so that each member's number matches the digit written to and read
        /// from the net list.
        /// </summary>
        [TypeConverter(typeof(ReferenceSelectTypeConverter))]
        public enum ReferenceSelectType
        {
            Reference1 = 1,
            Reference2,
            Reference3,
            Reference4
        }

        #endregion EnumType

        #region Public Const

        /// <summary>
        /// Per-channel prefixes; each one is followed by a channel number from 1 to ChannelCount.
        /// </summary>
        public const string PropAecEnable       = "aecEnable";
        public const string PropCnEnable        = "cnEnable";
        public const string PropDirectReturnLevel   = "directReturnLevel";
        public const string PropDirectReturnMute    = "directReturnMute";
        public const string PropInternalMute        = "internalMute";
        public const string PropMicSendLevel        = "micSendLevel";
        public const string PropMicSendMute         = "micSendMute";
        public const string PropNlpControl      = "nlpControl";
        public const string PropNrLevel         = "nrLevel";        
        public const string PropReferenceSelect = "referenceSelect";

        #endregion Public Const

        #region Private Const

        /// <summary>
        /// Per-reference prefixes, numbered 1 to ReferenceCount rather than by channel.
        /// </summary>
        private const string PropReferenceSendLevel = "referenceSendLevel";
        private const string PropReferenceSendMute = "referenceSendMute";

        private const int ReferenceCount = 4;

        #endregion Private Const

        #region Private Members

        /// <summary>
        /// Set only when the window is first created; until then meter and property updates go
        /// nowhere.
        /// </summary>
        private AecViewModel viewModel;

        #endregion Private Members

        #region Property

        /// <summary>
        /// Number of echo cancellation channels, which sets every per-channel loop count when
        /// writing and reading the net list.
        /// </summary>
        private int ChannelCount
        {
            get 
            {

                // Only an AEC8 card on an owner that is not an Ex440c gives 8; a null owner or any
                // other card type falls through to 12.
                if (OwnerDSP != null && NetworkNode.IOCardType.AEC8 == OwnerDSP.AECCardType && !(OwnerDSP is Ex440c))
                {
                    return 8;
                }

                return 12; 
            }
        }

        /// <summary>
        /// Channels plus references, such as 12 + 4 = 16, written twice in the slot header.
        /// </summary>
        private int combinedCount
        {
            get { return ChannelCount + ReferenceCount; }
        }


        #endregion Property


        // The constructor
        public EchoCancellation()
            : base()
        {
            // This node class cannot be deleted or copied by the user
            this.Deletable = false;
            // The node is also hidden and left out of printing; it is reached only through Open.
            this.Copyable = false;
            // This node class does not use pre-programmed parameters
            AllowCopyParameter = false;
            AllowPasteParameter = false;
            this.Visible = false;
            this.Printable = false;
        }

        /// <summary>
        /// Meter arrays are replaced as a whole on each bundle and are null until the first bundle
        /// arrives.
        /// </summary>
        public double[] ErleMeterValues
        {
            get;
            private set;
        }

        public double[] ErlMeterValues
        {
            get;
            private set;
        }

        public double[] InputMeterValues
        {
            get;
            private set;
        }

        public double[] RefMeterValue
        {
            get;
            private set;
        }

        /// <summary>
        /// Checks the inherited NodeForm, not NodeWindow, so it does not report on the WPF window
        /// that Open shows.
        /// </summary>
        public bool FormIsVisible()
        {
            return (NodeForm != null) && !NodeForm.IsDisposed;
        }

        // This is called when the consolidated meter list is modified to indicate the DSP is now online or offline.
        public override void OnOnlineStateChange(bool online)
        {
            // Only the switch to offline clears the meters; going online waits for the next
            // bundle.
            if (viewModel != null && !online)
            {
                viewModel.ClearMetering();
            }
        }

        /// <summary>
        /// Stores one set of meter readings and asks the view model, if one exists, to redraw its
        /// meters.
        /// </summary>
        public void ProcessMeterBundle(double[] erlValues, double[] erleValues, double[] inputValues, double[] refValue)
        {
            // ERL readings are negated before storing, so an incoming 6.0 is kept as -6.0; the
            // other three arrays are kept as received.
            ErlMeterValues = erlValues.Select(v => -v).ToArray();
            ErleMeterValues = erleValues;
            InputMeterValues = inputValues;
            RefMeterValue = refValue;

            if (viewModel != null)
            {
                viewModel.UpdateLevelMeters();
            }
        }



        #region Methods for NetList

        /// <summary>
        /// Reference send properties take net list indices that follow the last channel, so with 12
        /// channels references 1 to 4 get "13" to "16", and with 8 channels "9" to "12".
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            int referrnceNumberStart = ChannelCount;

            for (int i = 1; i <= ReferenceCount; i++)
            {
                CreatorProperty referenceSendLevel;
                if (TryGetProperty(PropReferenceSendLevel + i, out referenceSendLevel))
                {
                    referenceSendLevel.NetListIndex1 = (referrnceNumberStart + i).ToString();
                }

                CreatorProperty referenceSendMute;
                if (TryGetProperty(PropReferenceSendMute + i, out referenceSendMute))
                {
                    referenceSendMute.NetListIndex1 = (referrnceNumberStart + i).ToString();
                }
            }
        }

        /// <summary>
        /// Reads the segments in the order CreateSlotNetList writes them: one six-field segment per
        /// channel, one level and mute pair per channel for direct return, one pair per reference
        /// for reference send, and one pair per channel for mic send.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            // Splitting on ':' gives one entry per segment; entry 0 is the part before the first
            // ':' and is skipped by starting index at 1.
            string[] slot = propValuesNetList.Split(new char[] { ':' });
            // SLOT1{"AEC"}(0002):{9.0,F,1}:{1.0,F,1}:{F,BA05F0064},2:{F,B94E05700011},3:{F,202102900020},4:{F,A05F00DF}:{F,0},:{F,0},:{F,0},:{F,0},:{F,0},:{-3.0,F,3},:{0.0,F,4},:{F,4160024},:{-80.0,F,5},:{-80.0,F,6},:{-80.0,F,7},:{T,BBBE0DA00023},:{-7.0,F,10},:{T,BBBE0DA00013},:{-22.0,F,12},:{T,2BE60117},:{MUTE,5F},:{F,4,0},:{F,9,0};
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));

            // Shared cursor into the segments, advanced across all four loops so each loop begins
            // where the previous one stopped.
            int index = 1;
            CreatorProperty property;
            for (int i = 1; i <= ChannelCount; i++)
            {

                //    0,    1,   2,    3,     4,     5}(0001):{F,    AECControl,     F,      F,      3, MUTE}:{0.00,Attenuation,    06};
                //AECControl
                //Automatic AEC control mechanism by setting this attribute one of NLPControlType
                //        NLP COntrol        Mapping
                //          Off                0
                //          Light              1
                //          Medium             2
                //          Strong             3
                //
                string[] p = slot[index].Replace("{", string.Empty).Replace("}", string.Empty).Split(new char[] { ',' });
                // A segment with the wrong field count ends the whole parse; properties already
                // set keep their new values and the rest keep their old ones.
                if (p.Length != 6)
                {
                    return;
                }

                // The six fields go in fixed order to aecEnable, nlpControl, cnEnable, nrLevel,
                // referenceSelect and internalMute for the same channel number.
                property = FindProperty(properties, PropAecEnable + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[0]));


                property = FindProperty(properties, PropNlpControl + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[1]));

                property = FindProperty(properties, PropCnEnable + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[2]));

                property = FindProperty(properties, PropNrLevel + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[3]));

                property = FindProperty(properties, PropReferenceSelect + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[4]));

                property = FindProperty(properties, PropInternalMute + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[5]));

                index++;
            }

            // Direct return pairs: field 0 is the level and field 1 the mute.
            for (int i = 1; i <= ChannelCount; i++)
            {
                string[] p = slot[index].Replace("{", string.Empty).Replace("}", string.Empty).Split(new char[] { ',' });

                //                                         slot[index].OnGet.Level, slot[index].OnGet.Mute
                //{F,20210290,-3.0,F,3}:{F,4160024,0.0,F,4}:{F,202B0024,-80.0,F,5}:{F,BA05D0064,-80.0,F,6}:{F,B94E06D0021,-80.0,F,7}:{T,BAE900240011,-80.0,F,8}

                if (p.Length != 2)
                {
                    return;
                }

                property = FindProperty(properties, PropDirectReturnLevel + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[0]));

                property = FindProperty(properties, PropDirectReturnMute + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[1]));
                index++;
            }

            // Reference send pairs run for ReferenceCount entries whatever ChannelCount is.
            for (int i = 1; i <= ReferenceCount; i++)
            {
                string[] p = slot[index].Replace("{", string.Empty).Replace("}", string.Empty).Split(new char[] { ',' });

                //                                         slot[index].OnGet.Level, slot[index].OnGet.Mute
                //{F,20210290,-3.0,F,3}:{F,4160024,0.0,F,4}:{F,202B0024,-80.0,F,5}:{F,BA05D0064,-80.0,F,6}:{F,B94E06D0021,-80.0,F,7}:{T,BAE900240011,-80.0,F,8}

                if (p.Length != 2)
                {
                    return;
                }

                property = FindProperty(properties, PropReferenceSendLevel + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[0]));

                property = FindProperty(properties, PropReferenceSendMute + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[1]));
                index++;
            }

            // Mic send pairs come last; the four trailing ":{0.0,F}" segments that
            // CreateSlotNetList appends are never read.
            for (int i = 1; i <= ChannelCount; i++)
            {
                string[] p = slot[index].Replace("{", string.Empty).Replace("}", string.Empty).Split(new char[] { ',' });

                //                                          slot[index].OnGet.Level, slot[index].OnGet.Mute
                //{F,202B0024,-80.0,F,5}:{F,BA05D0064,-80.0,F,6}:{F,B94E06D0021,-80.0,F,7}:{T,BAE900240011,-80.0,F,8}
                if (p.Length != 2)
                {
                    return;
                }

                property = FindProperty(properties, PropMicSendLevel + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[0]));

                property = FindProperty(properties, PropMicSendMute + i);
                property.SetValue(DeserializePropertyValueFromNetList(property, p[1]));

                index++;

            }

        }

        /// <summary>
        /// Matches by substring of the property name, so "nlpControl7" and "referenceSelect2" both
        /// take the special branches; every other property goes to the base conversion.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            #region PropNlpControl

            if (property.Name.Contains(PropNlpControl))
            {
                // "nlpControl1":"Strong"}(0001):{F,3,0,F,3,F,0,F,0.0000000000,MUTE};
                switch (netListVal)
                {
                    case "1":
                        return NLPControlType.Light;

                    case "2":
                        return NLPControlType.Medium;

                    case "3":
                        return NLPControlType.Strong;

                    // Only "1", "2" and "3" are accepted for NLP control; any other text,
                    // including an empty string, throws.
                    default:
                        throw new Exception("Deserialize error: " + property.Info.Name + " = " + netListVal);
                }
            }

            #endregion PropNlpControl

            #region PropReferenceSelect

            if (property.Name.Contains(PropReferenceSelect))
            {
                switch (netListVal)
                {
                    case "1":
                        return ReferenceSelectType.Reference1;

                    case "2":
                        return ReferenceSelectType.Reference2;

                    case "3":
                        return ReferenceSelectType.Reference3;

                    case "4":
                        return ReferenceSelectType.Reference4;

                    // Any text that is not a reference number falls back to Reference1 instead of
                    // failing.
                    default:
                        // Create empty AEC SPmodule for load file or ESN file, default is Reference 1
                        return ReferenceSelectType.Reference1;
                }
            }

            #endregion PropReferenceSelect

            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }

        /// <summary>
        /// Fixed name, returned the same for 8-channel and 12-channel cards.
        /// </summary>
        public override string GetNetListNodeName()
        {
            return "AEC12";
        }

        /// <summary>
        /// Gives only the slot tag, such as "SLOT2"; the full slot text comes from
        /// SerializeSlotNetList.
        /// </summary>
        public override string SerializeNetList()
        {
            return "SLOT" + ExpansionCards.ExpansionCardFactory.AECSlot;
        }

        /// <summary>
        /// Inverse of DeserializePropertyValueFromNetList for the NLP and reference select
        /// properties; a null property gives an empty string.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
            {
                return "";
            }

            string name = property.Name;

            #region PropNlpControl

            if (name.Contains(PropNlpControl))
            {
                // NLP control values other than Light, Medium or Strong become an empty string,
                // which the reader then rejects by throwing.
                NLPControlType type = EnumHelper<NLPControlType>.ConvertObjectToEnum(val);

                switch (type)
                {
                    case NLPControlType.Light:
                        return "1";

                    case NLPControlType.Medium:
                        return "2";

                    case NLPControlType.Strong:
                        return "3";

                    default:

                        return string.Empty;
                }
            }

            #endregion PropNlpControl

            #region PropReferenceSelect

            // Reference1 and any unlisted value both give "1", matching the reader's fallback.
            if (name.Contains(PropReferenceSelect))
            {
                ReferenceSelectType type = EnumHelper<ReferenceSelectType>.ConvertObjectToEnum(val);
                switch (type)
                {
                    case ReferenceSelectType.Reference2:
                        return "2";

                    case ReferenceSelectType.Reference3:
                        return "3";


                        case ReferenceSelectType.Reference4:
                        return "4";

                    default:
                        return "1";
                }
            }

            #endregion PropReferenceSelect

            return base.SerializePropertyValueToNetList(property, val);
        }

        /// <summary>
        /// Builds the full slot line, for example slot 2 labelled "AEC" as SLOT2{"AEC"}(0002)=
        /// followed by the card type, the body, and a closing ';'.
        /// </summary>
        public string SerializeSlotNetList(CreatorPropertyCollection properties)
        {
            int slotIndex = ExpansionCards.ExpansionCardFactory.AECSlot;
            // Needs OwnerDSP to be set, since the card type text is taken from it.
            string slotType = OwnerDSP.SerializeAECCardTypeForNetList();

            string s = "SLOT" + slotIndex;
            // label
            s += "{\"" + LabelString + "\"}";
            // card index, card type
            s += "(" + slotIndex.ToString("0000") + ")=" + slotType;
            // the body of the node/device
            s += this.CreateSlotNetList(properties, slotIndex);
            // closer
            s += ";";

            // The properties have already been read back from the body by CreateSlotNetList at
            // this point.
            return s;
        }

        protected override string GetNetListTitle()
        {
            return "AEC";
        }

        /// <summary>
        /// Serializes a property's current value through the two-argument overload so the NLP and
        /// reference select mappings apply.
        /// </summary>
        protected override string SerializePropertyValueToNetList(CreatorProperty property)
        {
            if (property == null)
            {
                return "";
            }

            return this.SerializePropertyValueToNetList(property, property.GetValue());
        }

        /// <summary>
        /// For slot 2 with 12 channels the header is "{2,16,16}", followed by 12 + 12 + 4 + 12 + 4
        /// = 44 segments, each introduced by ':'.
        /// </summary>
        private string CreateSlotNetList(CreatorPropertyCollection properties, int slotIndex)
        {
            // The header has no ':' inside it, so it becomes entry 0 of the reader's split and the
            // first channel segment lines up with index 1.
            string s = "{" + slotIndex + "," + combinedCount + "," + combinedCount + "}";

            int index = ChannelCount;

            for (int i = 1; i <= index; i++)
            {
                s += ":{";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropAecEnable + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropNlpControl + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropCnEnable + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropNrLevel + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropReferenceSelect + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropInternalMute + i));
                s += "}";
            }

            for (int i = 1; i <= index; i++)
            {
                s += ":{";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropDirectReturnLevel + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropDirectReturnMute + i));
                s += "}";
            }

            for (int i = 1; i <= ReferenceCount; i++)
            {
                s += ":{";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropReferenceSendLevel + i)) + ",";
                s += this.SerializePropertyValueToNetList(FindProperty(properties, PropReferenceSendMute + i));
                s += "}";
            }


            // Mic send pairs are collected in a separate string and appended after the reference
            // send pairs.
            string net = string.Empty;
            for (int i = 1; i <= index; i++)
            {
                net += ":{";
                net += this.SerializePropertyValueToNetList(FindProperty(properties, PropMicSendLevel + i)) + ",";
                net += this.SerializePropertyValueToNetList(FindProperty(properties, PropMicSendMute + i));
                net += "}";
            }

            s += net;

            net = string.Empty;
            // Four fixed level and mute placeholders, one per reference, that are not taken from
            // any property.
            for (int i = 1; i <= ReferenceCount; i++)
            {
                net += ":{0.0,F}";
            }
            s += net;

            // Reads the text just built back into the same properties, so each value is normalized
            // through the net list mapping; an NLP value that serialized to an empty string makes
            // this call throw.
            DeserializeNetList(properties, s);
            return s;
        }

        #endregion Methods for NetList


        #region Emulating Device Control界面

        /// <summary>
        /// Null when no window is open; set by Open and cleared by Close.
        /// </summary>
        public Norvivex.Creator.Nodes.SPModules.Views.EchoCancellationWindow NodeWindow { get; private set; }

        /// <summary>
        /// Closing the window raises its Closed event, whose handler calls back into this method.
        /// </summary>
        public override void Close()
        {
            if (null != NodeWindow)
            {
                NodeWindow.Close();
                NodeWindow = null;
            }
        }

        /// <summary>
        /// Reuses the open window if there is one, brings it to the front, and shows this node in
        /// the property panel.
        /// </summary>
        public override void Open()
        {
            this.NodeWindow = this.CreateMyNodeWindow();

            this.NodeWindow.Show();
            this.NodeWindow.Activate();
            IDEForm.Instance.PropertyPanel.SetSelectedObject(this);
        }

        /// <summary>
        /// Handler for the window's Closed event; routes a user close through Close so NodeWindow
        /// is cleared.
        /// </summary>
        void ammForm_Closed(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Creates a new view model each time a new window is built, replacing the one the meter
        /// and property updates go to.
        /// </summary>
        EchoCancellationWindow CreateMyNodeWindow()
        {
            if (NodeWindow != null) return NodeWindow;

            viewModel = new AecViewModel(this);
            EchoCancellationWindow window = new EchoCancellationWindow(viewModel);
            window.Closed += new EventHandler(ammForm_Closed);
            // Makes the WinForms main form the owner of the WPF window, so the window stays above
            // it.
            WindowInteropHelper helper = new WindowInteropHelper(window);
            helper.Owner = IDEForm.Instance.Handle;
            // Lets keyboard input reach controls in this modeless WPF window while the WinForms
            // message loop runs.
            ElementHost.EnableModelessKeyboardInterop(window);
            return window;
        }

        /// <summary>
        /// The base handler runs first, then the change is forwarded to the view model if a window
        /// has ever been opened.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (viewModel != null) viewModel.NotifyPropertyChanged(args);
        }

        #endregion Emulating Device Control界面
    }
}
