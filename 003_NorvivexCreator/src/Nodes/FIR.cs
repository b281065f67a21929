/*
 * Represents an FIR filter node whose coefficients are kept as an encoded string in
 * CurrentCoeffData, with a 2048-tap unit impulse as the default. The form and view model call
 * SetCoeffData, SendCurrentCoeffData, SetBlankCoeffData and the lock methods, which mostly act by
 * setting node properties. OnPropertyValueChanged then reacts to each property: it updates the
 * FIRForm, caches the tap string, re-sends coefficients or sets DSP FIR locks for this node's
 * channel. The netlist carries only the bypass and tap values, and only when the owning DSP is a
 * Gonzo with IsPowerShareX set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    public class FIR : SPModuleNode
    {
        #region Properties

        public const string PROP_OPTIMIZATION = "optimization";
        public const string PROP_BYPASS = "bypass";
        public const string PROP_TAPCOUNT = "tapCount";
        public const string PROP_TAPVALUES = "tapValues";
        public const string PROP_TAPVALUES_DISP = "tapValuesDisp";
        public const string PROP_LOCK = "lock";
        public const int DEFAULT_TAP_COUNT = 2048;

        /// <summary>
        /// A unit impulse of 1 followed by 2047 zeros, one value per default tap, which passes the
        /// signal unchanged.
        /// </summary>
        public static readonly double[] DEFAULT_COEFFS = Enumerable.ToArray(Enumerable.Concat(Enumerable.Repeat<double>(1d, 1), Enumerable.Repeat(0d, 2047)));

        /// <summary>
        /// Shared by all FIR nodes and recomputed by each constructor from DEFAULT_COEFFS;
        /// IsDefaultCoeffData and every reset to defaults compare against or copy this string.
        /// </summary>
        public static string DefaultCoeffData;
        /// <summary>
        /// Cached encoded coefficients, kept in step with the tapValues property by
        /// OnPropertyValueChanged.
        /// </summary>
        public string CurrentCoeffData;

        /// <summary>
        /// Raised on every property change after the base handler, with this node as the source.
        /// </summary>
        public event EventHandler FIRPropertyChanged;

        #endregion // Properties

        #region Construction

        public FIR()
        {
            AllowAddToTimer = false;
            AllowCopyParameter = false;
            DefaultCoeffData = Norvivex.Creator.General.IDEForm.Instance.ConvertAllCoeffData(DEFAULT_COEFFS);
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new FIRForm(this);
        }

        public override void Open()
        {
            base.Open();
        }

        #endregion // Construction

        #region Overrides from SPModuleNode

        protected override void InitializeSubNode()
        {
            // Each node starts from the default coefficients before its port shape is refreshed.
            CurrentCoeffData = DefaultCoeffData;
            UpdatePortShape();
        }

        public int ChannelNo
        {
            // Reads the fifth character of NodeID as the channel digit; e.g. an ID whose fifth
            // character is '3' gives 3. Only 0 to 9 are possible, and an ID shorter than five
            // characters or a non-digit in that position throws.
            get { return int.Parse(NodeID.ToCharArray()[4].ToString()); }
        }

        #endregion // Overrides from SPModuleNode

        #region ViewModel Calls

        /// <summary>
        /// Tap count paired with CurrentCoeffData. It starts at 2048, and in this class only
        /// SetCoeffData and SetBlankCoeffData change it.
        /// </summary>
        public int CurrentCoeffCount = DEFAULT_TAP_COUNT;
        public bool SetCoeffData(string data, int count)
        {
            // Despite its name, this is true when the new data differs from the cached data, and
            // that value is what the method returns.
            bool prevVal = CurrentCoeffData != data;

            CurrentCoeffData = data;
            CurrentCoeffCount = count;
            // Only the tap count goes through a property here; the data itself is cached but not
            // sent until SendCurrentCoeffData runs or tapValues changes.
            SetPropertyValue(PROP_TAPCOUNT, count);

            return prevVal;
        }

        /// <summary>
        /// This method will send the current coefficent data to the DSP.
        /// </summary>
        public async void SendCurrentCoeffData()
        {
            // Skipped while a project file is being read.
            if (Norvivex.Creator.General.ProjectFile.ProjectFileDeserializer.IsDeserializing) return;
            var curPSet = Norvivex.Creator.General.IDEForm.Instance.GetPSetInRecall();
            // During a parameter set recall, that set's stored tapValues replace the cache,
            // falling back to the defaults when it holds none.
            if (curPSet != null)
            {
                var tapValuesProperty = (string)curPSet.GetRemoteProperty(this, PROP_TAPVALUES).Value;
                
                if (string.IsNullOrEmpty(tapValuesProperty))
                {
                    //use default coeff data
                    CurrentCoeffData = DefaultCoeffData;
                }
                else
                {
                    CurrentCoeffData = tapValuesProperty;
                }
            }

            ApplicationLog.Debug("FIR : SendCurrentCoeffData", CurrentCoeffData);
            
            // Setting the property is what sends the data; OnPropertyValueChanged copies it back
            // into CurrentCoeffData and may set the FIR locks.
            SetPropertyValue(PROP_TAPVALUES, CurrentCoeffData);

            // In debug mode the first 64 characters appear in the status bar for five seconds, and
            // data shorter than 64 characters shows as empty. Because the method is async void,
            // the caller has already returned before the status bar is cleared.
            if (AppMain.DebugMode)
            {
                string substr = CurrentCoeffData.Length >= 64 ? CurrentCoeffData.Substring(0, 64) : String.Empty;
                string message = "Send Coeff Data [" + LabelString + "] = [" + substr + " ...]";
                IDEForm.Instance.UpdateStatusBarOfSendCoeffData_FIR(message);
                await System.Threading.Tasks.Task.Delay(5000);
                IDEForm.Instance.UpdateStatusBarOfSendCoeffData_FIR(String.Empty);
            }
        }

        public void SetBlankCoeffData()
        {
            ApplicationLog.Debug("FIR : SetCoeffData", DefaultCoeffData);
            // Clearing optimization first makes OnPropertyValueChanged write the default taps as
            // well; the explicit writes and field updates then leave the properties and the cache
            // at the defaults.
            SetPropertyValue(PROP_OPTIMIZATION, String.Empty);
            SetPropertyValue(PROP_TAPVALUES, DefaultCoeffData);
            SetPropertyValue(PROP_TAPCOUNT, DEFAULT_TAP_COUNT);

            CurrentCoeffData = DefaultCoeffData;
            CurrentCoeffCount = DEFAULT_TAP_COUNT;
        }

        /// <summary>
        /// This method sends a command to the DSP to lock the FIR blocks.
        /// </summary>
        public void LockFIRBlocks()
        {
            // OnPropertyValueChanged forwards the new lock value to SetFIRLocks for this node's
            // channel when the node has an owner DSP.
            SetPropertyValue(PROP_LOCK, true);
        }

        /// <summary>
        /// This method sends a command to the DSP to unlock the FIR blocks.
        /// </summary>
        public void UnlockFIRBlocks()
        {
            SetPropertyValue(PROP_LOCK, false);
        }
        #endregion // ViewModel Calls

        #region Copy/Paste

        protected override void AddBasicCopyCutMenuItems(bool fromGraphView, System.Windows.Forms.ContextMenu contextMenu, Gonzo gnz)
        {
            AddCutCopyDupMenuItems(fromGraphView, contextMenu);
            AddSeparatorMenuItem(contextMenu);
            
            // The FIR Manager item and its separator appear only in FIR mode; the copy-parameter
            // item always comes last.
            if (IDEForm.Instance.IsFIRMode)
            {
                IDE.Menus.MenuItemEx FIRManagerMenuItem = new IDE.Menus.MenuItemEx("FIR Manager...", new EventHandler(IDEForm.Instance.OnMenuFIRManager), Shortcut.None);
                contextMenu.MenuItems.Add(FIRManagerMenuItem);
                AddSeparatorMenuItem(contextMenu);
            }

            contextMenu.MenuItems.Add(MakeMenuCopyParameter(fromGraphView));
        }

        #endregion // Copy/Paste

        #region Property Notification

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // The base handler has already run before this null check.
            if (args == null) return;

            if (FIRPropertyChanged != null)
                FIRPropertyChanged(this, new CreatorPropertyEventArgs(this, args.Property));

             // An optimization of "(dummy)" is ignored. Any other non-empty value updates the form
             // and, when the change asks for it, re-sends the coefficients; an empty value reverts
             // tapValues to the defaults.
             if (args.Property.Name.Equals(PROP_OPTIMIZATION))
            {
                string optimization = (String)args.Property.Value;
                if (optimization.Equals("(dummy)"))
                    return;
                if (!String.IsNullOrEmpty(optimization))
                {
                    FIRForm firForm = NodeForm as FIRForm;
                    if (firForm != null)
                        firForm.UpdateOptimizationText(optimization);

                    if (args.SendParameter)
                        SendCurrentCoeffData();
                }
                else
                {
                    ApplicationLog.Debug("FIR : SendCurrentCoeffData", DefaultCoeffData);
                    SetPropertyValue(PROP_TAPVALUES, DefaultCoeffData);
                }
            }
            else if (args.Property.Name.Equals(PROP_TAPCOUNT))
            {
                FIRForm firForm = NodeForm as FIRForm;
                if (firForm != null)
                    firForm.UpdateTapCountText(((int)args.Property.Value).ToString());
            }
            else if (args.Property.Name.Equals(PROP_TAPVALUES))
            {
                // The cache follows every tapValues change, including ones made by
                // SendCurrentCoeffData.
                CurrentCoeffData = (String)args.Property.Value;

                #region auto lock FIR Block
                // While going online during a project download, the channel is locked when the
                // taps differ from the defaults and unlocked when they match.
                if (Norvivex.Creator.General.IDEForm.Instance.IsGoingOnline && Norvivex.Creator.General.IDEForm.Instance.IsProjectDownload && OwnerDSP != null)
                    Norvivex.Creator.General.IDEForm.Instance.SetFIRLocks(OwnerDSP, ChannelNo, !IsDefaultCoeffData(CurrentCoeffData));
                #endregion

                #region FIR Debug

                if (AppMain.DebugMode)
                {
                    // With no open form the handler returns here, which also skips the port-shape
                    // refresh at the end.
                    FIRForm firForm = NodeForm as FIRForm;
                    if (firForm == null)
                        return;

                    // Decoded taps are shown only when an optimization is set; otherwise the text
                    // is cleared.
                    if (!String.IsNullOrEmpty((String)GetPropertyValue(PROP_OPTIMIZATION)))
                    {
                        string[] data = Norvivex.Creator.General.IDEForm.Instance.DecodeAllCoeffData(CurrentCoeffData);
                        if (data != null)
                            firForm.UpdateCoeffDataText(String.Join(",", data));
                    }
                    else
                    {
                        string[] data = Norvivex.Creator.General.IDEForm.Instance.DecodeAllCoeffData(DefaultCoeffData);

                        if (data != null)
                            firForm.UpdateCoeffDataText(String.Empty);
                    }
                }
                #endregion
            }
            else if (args.Property.Name.Equals(PROP_BYPASS))
            {
                FIRForm firForm = NodeForm as FIRForm;
                if (firForm != null)
                    firForm.UpdateSetButtonEnabled(!(bool)args.Property.Value);

            }
            else if (args.Property.Name.Equals(PROP_LOCK))
            {
                if(OwnerDSP != null)
                    Norvivex.Creator.General.IDEForm.Instance.SetFIRLocks(OwnerDSP, ChannelNo, (bool)args.Property.Value);
            }

            if (args.RefreshPortShape)
                UpdatePortShape();
        }

        public Boolean IsDefaultCoeffData(string coeffData)
        {
            // Null or empty data counts as default. Only the first 64 characters are compared, or
            // fewer for shorter data; e.g. a 40-character string is compared with the first 40
            // characters of DefaultCoeffData.
            if (String.IsNullOrEmpty(coeffData)) return true;
            var tap = Math.Min(coeffData.Length, 64);
            return String.Equals(DefaultCoeffData.Substring(0, tap), coeffData.Substring(0, tap));
        }

        #endregion // Property Notification

        #region NetList

        public override string GetNetListNodeName()
        {
            return "FIR";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string strNetList = GetNetListKey();
            string strNetListNodeName = GetNetListNodeName();

            // Unless the owner DSP is a Gonzo with IsPowerShareX set, the entry is just key=FIR
            // with no values.
            if (OwnerDSP == null) return strNetList + "=" + strNetListNodeName;

            Gonzo ownerDSPGonzo = OwnerDSP as Gonzo;
            if (ownerDSPGonzo == null || !ownerDSPGonzo.IsPowerShareX) return strNetList + "=" + strNetListNodeName;

            // Appends {bypass,taps}, giving key=FIR{false,encoded taps} for an unbypassed filter.
            strNetListNodeName += SerializeFIRNetList(properties);
            return strNetList + "=" + strNetListNodeName;
        }

        private string SerializeFIRNetList (CreatorPropertyCollection properties)
        {
            return "{" + 
                SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_BYPASS)) + "," +
                SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, PROP_TAPVALUES)) +
                "}";
        }

        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            // A missing property serializes as an empty string, which leaves an empty field in the
            // list.
            if (property == null) return String.Empty;

            return base.SerializePropertyValueToNetList(property, val);
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            //1:{false,coefficients}
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            // For the sample "1:{false,coefficients}", the text from the first brace is
            // "{false,coefficients}"; it holds no colon, so the split yields one element.
            string[] valArray = propValuesNetList.Split(':');

            //{false,coefficients}
            //Remove the first { and last } from each element.
            for (int i = 0; i < valArray.Length; i++)
            {
                // Braces are trimmed only at the ends, giving "false,coefficients".
                if (valArray[i].StartsWith("{"))
                    valArray[i] = valArray[i].Remove(0, 1);
                if (valArray[i].EndsWith("}"))
                    valArray[i] = valArray[i].Remove(valArray[i].Length - 1, 1);
            }

            for (int i = 0; i < valArray.Length; i++)
            {
                int index = 0;
                string[] netListValArray = valArray[i].Split(',');
                CreatorProperty property = AbstractNode.FindProperty(properties, PROP_BYPASS);
                // Field 0 is bypass and field 1 is the encoded taps. Every piece goes through the
                // same steps, so with several pieces the last one's values remain.
                property.SetValue(DeserializePropertyValueFromNetList(property, netListValArray[index]));
			    index++;

                property = AbstractNode.FindProperty(properties, FIR.PROP_TAPVALUES);
                string taps = (string)DeserializePropertyValueFromNetList(property, netListValArray[index]);
                // optimization is cleared before the taps are set, so loaded taps carry no
                // optimization label.
                AbstractNode.SetPropertyValue(properties, PROP_OPTIMIZATION, String.Empty);
                property.SetValue(taps);
                var decodedData = Norvivex.Creator.General.IDEForm.Instance.DecodeAllCoeffData(taps);
                // tapCount comes from the decoded length, e.g. 2048 decoded values set it to 2048;
                // it stays unchanged when decoding yields null or nothing.
                if (decodedData != null && decodedData.Length != 0)
                    AbstractNode.SetPropertyValue(properties, PROP_TAPCOUNT, decodedData.Length);

            }
        }

        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            return base.DeserializePropertyValueFromNetList(property, netListVal);
        }
        #endregion
    }
}
