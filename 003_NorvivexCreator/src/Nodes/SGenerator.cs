/*
 * Configures and serializes a generator node whose TypeNumber (0 to 5) decides three things: which
 * properties are editable, which editor form opens, and how its NetList text is laid out. Property
 * edits reach OnPropertyValueChanged, which refreshes either the port mute state or the read-only
 * flags. When the owner is a Gonzo, the node subscribes to its output-config event and locks
 * per-slot selectOut properties. SerializeNetList writes "key=SIGGENERATOR{sub}:{v1,v2,...}", and
 * DeserializeNetList reads the values back purely by position, so the field order in both methods
 * must stay identical. Enum values use fixed code tables, and mute is stored inverted for
 * PowerShareX owners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Norvivex.LegoLib;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.Views;

namespace Norvivex.Creator.Nodes
{
    public class SGenerator : SPModuleNode
    {
        /// <summary>
        /// Written to the NetList as "3" for pink and "2" for white by the noise code table below.
        /// </summary>
        [TypeConverter(typeof(Norvivex.Creator.Converters.NoiseTypeConverter))]
        public enum NoiseType { PinkNoise, WhiteNoise };

        /// <summary>
        /// Written to the NetList as the letters "S" and "F".
        /// </summary>
        public enum SpeedType { Slow, Fast };

        /// <summary>
        /// Written as codes 1 to 4 in declaration order. On types 3 and 4 it decides which
        /// frequency fields can be edited.
        /// </summary>
        [TypeConverter(typeof(Norvivex.Creator.Converters.SignalTypeConverter))]
        public enum SignalType { Pink, White, Sine, Sweep };
        
        /// <summary>The type numbers of the plain generator form: sine (0), noise (1) and sweep (2).</summary>
        public static class TYPE
        {
            public const int SINE = 0;
            public const int NOISE = 1;
            public const int SWEEP = 2;
        }

        /// <summary>
        /// Property names passed to GetProperty and FindProperty. PROP_SELECT_OUT is a prefix that
        /// gets a 1-based slot number appended, e.g. "selectOut3".
        /// </summary>
        public const string PROP_FREQ = "freq";
        public const string PROP_GAIN = "level";
        public const string PROP_MUTE = "mute";
        public const string PROP_REPEAT = "repeat";
        public const string PROP_NOISE_TYPE = "noiseType";
        public const string PROP_SPEED_TYPE = "speedType";
        public const string PROP_SIGNAL_TYPE = "signalType";
        public const string PROP_START_FREQ = "startFreq";
        public const string PROP_END_FREQ = "endFreq";
        public const string PROP_DURATION = "duration";
        public const string PROP_SELECT_OUT = "selectOut";

        public SGenerator()
            : base()
        {
            this.AllowAddToTimer = false;
        }

        /// <summary>
        /// Applies the read-only flags and port mute state once at setup, using the same two
        /// refreshes that later property edits trigger.
        /// </summary>
        protected override void InitializeSubNode()
        {
            this.UpdatePropertyVisibility();
            this.UpdatePortShape();
        }

        /// <summary>
        /// The base handler runs first. Which refresh follows depends on the property name: mute
        /// (only when the args ask for a port refresh), signalType, or any name containing
        /// "selectOut".
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args != null) {
                if (args.Property != null)
                {
                    // A mute change without RefreshPortShape is not signalType and does not
                    // contain "selectOut", so it triggers no refresh here.
                    if (args.Property.Name == PROP_MUTE && args.RefreshPortShape)
                    {
                        this.UpdatePortShape();
                        return;
                    }
                    else if (args.Property.Name == PROP_SIGNAL_TYPE)
                    {
                        this.UpdatePropertyVisibility();
                        return;
                    }
                    else if (args.Property.Name.Contains(PROP_SELECT_OUT))
                    {
                        UpdatePortShape();
                    }
                }
            }
        }

        /// <summary>
        /// Copies by name only those properties that exist on this node and allow copying, and
        /// copies the label only when labelCopy is set. A null source returns before the visibility
        /// refresh.
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            if (fromCol == null)
                return;

            foreach (CreatorProperty fromProp in fromCol) {

                CreatorProperty toProp = this.GetProperty(fromProp.Name);
                if (toProp != null) {
                    if (toProp.AllowCopy || (toProp.Name == "label" && labelCopy)) {
                        // Under an ESP owner, nodeID is never overwritten, even if it allows
                        // copying.
                        if (!(this.OwnerDSP is ESP) || toProp.Name != "nodeID") {
                            toProp.CopyFrom(fromProp);
                        }
                    }
                }
            }
            // A copied signalType may differ from the old one, so the read-only flags must be
            // recomputed.
            this.UpdatePropertyVisibility();
        }

        /// <summary>
        /// For every type number, port 0 on the right side takes the Mute state, which is inverted
        /// for type 2.
        /// </summary>
        public override void UpdatePortShape()
        {
            if (TypeNumber == 3 || TypeNumber == 4) {
                Norvivex.Creator.Nodes.Shared.PortAlign align = Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT;
                ChangePortMute(align, 0, Mute);
            } else {
                Norvivex.Creator.Nodes.Shared.PortAlign align = Norvivex.Creator.Nodes.Shared.PortAlign.RIGHT;
                ChangePortMute(align, 0, Mute);
            }
        }

        /// <summary>
        /// Empty body: this node makes no colour changes when the scheme is toggled.
        /// </summary>
        public override void SetColorScheme(bool enabled)
        {
           
        }

        /// <summary>
        /// Only types 3 and 4 carry a signal type, so other types return before reading it. The
        /// signalType, startFreq, endFreq, duration, repeat and freq properties must exist, because
        /// GetProperty's result is used directly.
        /// </summary>
        public void UpdatePropertyVisibility()
        {
            if (TypeNumber != 3 && TypeNumber != 4)
                return;
            // The cast assumes the stored value is a SignalType. Any other value type throws here.
            SignalType type = (SignalType)(this.GetProperty(PROP_SIGNAL_TYPE).GetValue());
            switch (type) {
                // Sine leaves only freq editable.
                case SignalType.Sine:
                    this.GetProperty(PROP_START_FREQ).ReadOnly = true;
                    this.GetProperty(PROP_END_FREQ).ReadOnly = true;
                    this.GetProperty(PROP_DURATION).ReadOnly = true;
                    this.GetProperty(PROP_REPEAT).ReadOnly = true;
                    this.GetProperty(PROP_FREQ).ReadOnly = false;
                    break;
                // Sweep unlocks start/end frequency, duration and repeat, and locks freq.
                case SignalType.Sweep:
                    this.GetProperty(PROP_START_FREQ).ReadOnly = false;
                    this.GetProperty(PROP_END_FREQ).ReadOnly = false;
                    this.GetProperty(PROP_DURATION).ReadOnly = false;
                    this.GetProperty(PROP_REPEAT).ReadOnly = false;
                    this.GetProperty(PROP_FREQ).ReadOnly = true;
                    break;
                // Noise signals lock all five frequency and timing fields.
                case SignalType.Pink:
                case SignalType.White:
                    this.GetProperty(PROP_START_FREQ).ReadOnly = true;
                    this.GetProperty(PROP_END_FREQ).ReadOnly = true;
                    this.GetProperty(PROP_DURATION).ReadOnly = true;
                    this.GetProperty(PROP_REPEAT).ReadOnly = true;
                    this.GetProperty(PROP_FREQ).ReadOnly = true;
                    break;
                default:
                    break;
            }
            // Redraws the property panel so the new ReadOnly flags show up.
            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid(this);
        }

        /// <summary>
        /// Reads the mute property as a bool and inverts it for type 2. For example, a stored false
        /// on a type 2 node reports true.
        /// </summary>
        public bool Mute
        {
            get {
              bool mute = (bool)this[PROP_MUTE];
              if (TypeNumber == 2)
                {
                    return !mute;
                }
              return mute;
            }
        }

        /// <summary>
        /// Types 0 to 2 open the plain form and types 3 to 5 the hybrid form. Any other number
        /// falls back to the plain form.
        /// </summary>
        protected override AbstractForm CreateNodeForm()
        {
            switch (TypeNumber) {
                case 0:
                    return new SGeneratorForm(this);
                case 1:
                    return new SGeneratorForm(this);
                case 2:
                    return new SGeneratorForm(this);
                case 3:
                    return new SGeneratorHybridForm(this);
                case 4:
                    return new SGeneratorHybridForm(this);
                case 5:
                    return new SGeneratorHybridForm(this);
            }

            return new SGeneratorForm(this);
        }

        protected override void UnregisterOwner()
        {
            // Owners that are not Gonzo were never subscribed, so there is nothing to detach.
            Gonzo dsp = this.OwnerDSP as Gonzo;
            if (dsp == null)
                return;

            dsp.OutputConfigChanged -= OwnerOutputConfigChanged;
        }

        /// <summary>
        /// Removing the handler before adding it means repeated registration still leaves exactly
        /// one subscription. The selectOut flags are then set for the current output config.
        /// </summary>
        protected override void RegisterOwner()
        {
            Gonzo dsp = this.OwnerDSP as Gonzo;
            if (dsp == null)
                return;

            dsp.OutputConfigChanged -= OwnerOutputConfigChanged;
            dsp.OutputConfigChanged += OwnerOutputConfigChanged;
            this.SetPropertyVisibility();
        }

        /// <summary>
        /// Senders that are not Gonzo are ignored. The flags are recomputed from OwnerDSP, not from
        /// the sender.
        /// </summary>
        void OwnerOutputConfigChanged(object sender, EventArgs e)
        {
            if (!(sender is Gonzo))
                return;
            this.SetPropertyVisibility();
        }

        /// <summary>
        /// For slots 1 to IO_SLOT_COUNT, selectOutN becomes read-only when isDependent(N) is true
        /// and editable otherwise. Slots without a matching property are skipped.
        /// </summary>
        private void SetPropertyVisibility()
        {
            Gonzo dsp = this.OwnerDSP as Gonzo;
            if (dsp == null)
                return;

            for (int i = 1; i <= dsp.IO_SLOT_COUNT; i++) {
                bool visible = dsp.isDependent(i);
                CreatorProperty selectOut = this.GetProperty(PROP_SELECT_OUT + i);
                if (selectOut != null)
                    selectOut.ReadOnly = visible;
            }
        }

        public override string GetNetListNodeName()
        {
            return "SIGGENERATOR";
        }

        /// <summary>
        /// Builds the NetList line from the given collection, not from this node's own properties.
        /// A type number outside 0 to 5 gives only "key=SIGGENERATOR".
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string netList = this.GetNetListKey();
            string nodeName = this.GetNetListNodeName();

            // Type 0 writes a fixed sub-code of 1 followed by freq, level and mute, e.g.
            // "key=SIGGENERATOR{1}:{f,l,m}".
            if (this.TypeNumber == 0) {
                //AUD
                nodeName = nodeName + "{1}";
                nodeName = nodeName + ":{";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_FREQ)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE));
                nodeName = nodeName + "}";
            }
            else if (this.TypeNumber == 1) {
                //NOISE
                nodeName = nodeName + "{" + SerializePropertyValueToNetList(FindProperty(properties, PROP_NOISE_TYPE)) + "}";
                nodeName = nodeName + ":{";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE));
                nodeName = nodeName + "}";
            }
            else if (this.TypeNumber == 2) {
                // Type 2 writes a fixed sub-code of 4 with level, speed, repeat and mute, in that
                // order.
                nodeName += "{4}";
                nodeName += ":{";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_SPEED_TYPE)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_REPEAT)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE));
                nodeName += "}";
            }
            else if (this.TypeNumber == 3 || this.TypeNumber == 4) {
                // Types 3 and 4 share one eight-field layout, and DeserializeNetList reads it in
                // exactly this order.
                nodeName = nodeName + "{5}";
                nodeName = nodeName + ":{";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_REPEAT)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_SIGNAL_TYPE)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_FREQ)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_START_FREQ)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_END_FREQ)) + ",";
                nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_DURATION)) + ",";
                // Every field above is followed by a comma, so the last one is dropped, e.g.
                // "...,d," becomes "...,d}".
                if (nodeName.EndsWith(","))
                    nodeName = nodeName.Remove(nodeName.Length - 1, 1);
                nodeName = nodeName + "}";
            } else if (this.TypeNumber == 5) {
                nodeName = nodeName + "{5}";
                nodeName = nodeName + ":{";
                // Without a PowerShareX owner, type 5 writes no fields, giving
                // "SIGGENERATOR{5}:{}".
                if (this.OwnerDSP!= null && this.OwnerDSP.IsPowerShareX)
                {
                    nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_GAIN)) + ",";
                    nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE)) + ",";
                    // One selectOut value per slot, in slot order from 1.
                    for (int i = 1; i <= this.OwnerDSP.IO_SLOT_COUNT; i++)
                    {
                        nodeName += SerializePropertyValueToNetList(FindProperty(properties, PROP_SELECT_OUT + i)) + ",";
                    }
                }
                // Trims the comma after the last slot. With no fields written there is nothing to
                // trim.
                if (nodeName.EndsWith(","))
                    nodeName = nodeName.Remove(nodeName.Length - 1, 1);
                nodeName = nodeName + "}";
            }

            return netList + "=" + nodeName;
        }

        /// <summary>
        /// Drops everything before the first "{", splits on ':', and strips one leading "{" and one
        /// trailing "}" from each piece. arr[0] is then the sub-code and arr[1] the comma-separated
        /// values. For example, "{3}:{-10,1}" gives "3" and "-10,1".
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            // If there is no "{", IndexOf returns -1 and Remove throws.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string[] arr = propValuesNetList.Split(':');
            for (int i = 0; i < arr.Length; i++) {
                if (arr[i].StartsWith("{"))
                    arr[i] = arr[i].Remove(0, 1);
                if (arr[i].EndsWith("}"))
                    arr[i] = arr[i].Remove(arr[i].Length - 1, 1);
            }
            int cnt = 0;
            // Input without a ':' leaves one element, so arr[1] throws. Fewer values than the type
            // expects make values[cnt] throw.
            string[] values = arr[1].Split(',');
            // Each case reads values in the same order SerializeNetList wrote them, and cnt
            // advances one field at a time. The sub-code in arr[0] is ignored except for type 1.
            switch (this.TypeNumber) {
                case 0:
                    {
                        CreatorProperty freq = FindProperty(properties, PROP_FREQ);
                        freq.SetValue(DeserializePropertyValueFromNetList(freq, values[cnt]));
                        cnt++;
                        CreatorProperty level = FindProperty(properties, PROP_GAIN);
                        level.SetValue(DeserializePropertyValueFromNetList(level, values[cnt]));
                        cnt++;
                        CreatorProperty mute = FindProperty(properties, PROP_MUTE);
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, values[cnt]));
                        break;
                    }
                case 1:
                    {
                        // For noise, the type comes from the sub-code group, not from the value
                        // list.
                        string noiseType = arr[0];
                        CreatorProperty noise = FindProperty(properties, PROP_NOISE_TYPE);
                        noise.SetValue(DeserializePropertyValueFromNetList(noise, noiseType));
                        CreatorProperty level = FindProperty(properties, PROP_GAIN);
                        level.SetValue(DeserializePropertyValueFromNetList(level, values[cnt]));
                        cnt++;
                        CreatorProperty mute = FindProperty(properties, PROP_MUTE);
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, values[cnt]));
                        break;
                    }
                // The order matches the serializer: level, speed, repeat, mute.
                case 2:
                    {
                        CreatorProperty level = FindProperty(properties, PROP_GAIN);
                        level.SetValue(DeserializePropertyValueFromNetList(level, values[cnt]));
                        cnt++;
                        CreatorProperty speed = FindProperty(properties, PROP_SPEED_TYPE);
                        speed.SetValue(DeserializePropertyValueFromNetList(speed, values[cnt]));
                        cnt++;
                        CreatorProperty repeat = FindProperty(properties, PROP_REPEAT);
                        repeat.SetValue(DeserializePropertyValueFromNetList(repeat, values[cnt]));
                        cnt++;
                        CreatorProperty mute = FindProperty(properties, PROP_MUTE);
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, values[cnt]));

                        break;
                    }
                // The eight fields are read in the serializer's order for types 3 and 4.
                case 3:
                case 4:
                    {
                        CreatorProperty level = FindProperty(properties, PROP_GAIN);
                        level.SetValue(DeserializePropertyValueFromNetList(level, values[cnt]));
                        cnt++;
                        CreatorProperty repeat = FindProperty(properties, PROP_REPEAT);
                        repeat.SetValue(DeserializePropertyValueFromNetList(repeat, values[cnt]));
                        cnt++;
                        CreatorProperty mute = FindProperty(properties, PROP_MUTE);
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, values[cnt]));
                        cnt++;
                        CreatorProperty signalType = FindProperty(properties, PROP_SIGNAL_TYPE);
                        signalType.SetValue(DeserializePropertyValueFromNetList(signalType, values[cnt]));
                        cnt++;
                        CreatorProperty freq = FindProperty(properties, PROP_FREQ);
                        freq.SetValue(DeserializePropertyValueFromNetList(freq, values[cnt]));
                        cnt++;
                        CreatorProperty startFreq = FindProperty(properties, PROP_START_FREQ);
                        startFreq.SetValue(DeserializePropertyValueFromNetList(startFreq, values[cnt]));
                        cnt++;
                        CreatorProperty endFreq = FindProperty(properties, PROP_END_FREQ);
                        endFreq.SetValue(DeserializePropertyValueFromNetList(endFreq, values[cnt]));
                        cnt++;
                        CreatorProperty duration = FindProperty(properties, PROP_DURATION);
                        duration.SetValue(DeserializePropertyValueFromNetList(duration, values[cnt]));
                        break;
                    }
                case 5:
                    {
                        // Without a PowerShareX owner, type 5 was written with an empty field list.
                        if (this.OwnerDSP == null || !this.OwnerDSP.IsPowerShareX)
                            break;
                        CreatorProperty level = FindProperty(properties, PROP_GAIN);
                        level.SetValue(DeserializePropertyValueFromNetList(level, values[cnt]));
                        cnt++;
                        CreatorProperty mute = FindProperty(properties, PROP_MUTE);
                        mute.SetValue(DeserializePropertyValueFromNetList(mute, values[cnt]));
                        cnt++;

                        // The count is the owner's current slot count, not the count that was
                        // in the text.
                        for (int i = 1; i <= this.OwnerDSP.IO_SLOT_COUNT; i++)
                        {
                            CreatorProperty selectOut = FindProperty(properties, PROP_SELECT_OUT + i);
                            selectOut.SetValue(DeserializePropertyValueFromNetList(selectOut, values[cnt]));
                            cnt++;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// A null property gives "". Enum values are mapped through the code tables, and any
        /// exception there is logged and leaves "". For PowerShareX owners, mute is written
        /// inverted. Everything else goes to the base serializer.
        /// </summary>
        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";
            String netListVal = "";
            // The value's runtime type is checked before the property name, so an enum value is
            // never handled by the mute branch.
            if (val is NoiseType)
            {
                try
                {
                    netListVal = SerializeNoiseTypeToNetListString((NoiseType)val);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if (val is SpeedType)
            {
                try
                {
                    netListVal = SerializeSpeedTypeToNetListString((SpeedType)val);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if (val is SignalType)
            {
                try
                {
                    netListVal = SerializeSignalTypeToNetListString((SignalType)val);
                }
                catch (Exception ex)
                {
                    ApplicationLog.Error(ex);
                }
            }
            else if(this.OwnerDSP != null && this.OwnerDSP.IsPowerShareX && property.Name.Equals(PROP_MUTE))
            {
                // The cast assumes the mute value is a bool.
                bool mute = (bool)val;
                netListVal = base.SerializePropertyValueToNetList(property, !mute);
            }
            else
            {
                netListVal = base.SerializePropertyValueToNetList(property, val);
            }
            return netListVal;
        }


        /// <summary>
        /// Chooses the conversion by the property's declared type and returns null for a null
        /// property or null text. Exceptions from the enum parsers are not caught here.
        /// </summary>
        public override object DeserializePropertyValueFromNetList(CreatorProperty property, string netListVal)
        {
            if (property == null || netListVal == null)
                return null;
            object val;
            if (property.PropertyType == typeof(NoiseType))
            {
                val = DeserializeNoiseTypeFromNetListString(netListVal);
            }
            else if (property.PropertyType == typeof(SignalType))
            {
                val = DeserializeSignalTypeFromNetListString(netListVal);
            }
            else if (property.PropertyType == typeof(SpeedType))
            {
                val = DeserializeSpeedTypeFromNetListString(netListVal);
            }
            else if (this.OwnerDSP != null && this.OwnerDSP.IsPowerShareX && property.Name.Equals(PROP_MUTE))
            {
                // This undoes the inversion made when writing. For example, mute true is written
                // as the base form of false, then read back as false and inverted to true.
                val = base.DeserializePropertyValueFromNetList(property, netListVal);
                val = !(bool)val;
            }
            else
            {
                val = base.DeserializePropertyValueFromNetList(property, netListVal);
              
            }
            return val;
        }

        /// <summary>
        /// Pink is 3 and white is 2, matching DeserializeNoiseTypeFromNetListString. Any other
        /// value gives "".
        /// </summary>
        private static String SerializeNoiseTypeToNetListString(NoiseType type)
        {
            switch (type)
            {
                case NoiseType.PinkNoise:
                    return "3";
                case NoiseType.WhiteNoise:
                    return "2";
            }
            return "";
        }


        /// <summary>
        /// Pink, White, Sine and Sweep map to 1 to 4. Any other value gives "".
        /// </summary>
        private static String SerializeSignalTypeToNetListString(SignalType type)
        {
            switch (type)
            {
                case SignalType.Pink:
                    return "1";
                case SignalType.White:
                    return "2";
                case SignalType.Sine:
                    return "3";
                case SignalType.Sweep:
                    return "4";
            }
            return "";
        }

        /// <summary>
        /// Parsed as a double in the current culture, so "3" and "3.0" (where '.' is the decimal
        /// separator) both give Sine. Non-numeric text throws from double.Parse, and numbers
        /// outside 1 to 4 throw the error below.
        /// </summary>
        private static SignalType DeserializeSignalTypeFromNetListString(String netListVal)
        {
            double strValue = double.Parse(netListVal);
            if (strValue == 1) return SignalType.Pink;

            if (strValue == 2) return SignalType.White;

            if (strValue == 3) return SignalType.Sine;

            if (strValue == 4) return SignalType.Sweep;

            throw new Exception("Deserialize error: " + netListVal);
        }

        /// <summary>
        /// Slow is "S" and Fast is "F". Any other value gives "".
        /// </summary>
        private static String SerializeSpeedTypeToNetListString(SpeedType type)
        {
            switch (type)
            {
                case SpeedType.Slow:
                    return "S";
                case SpeedType.Fast:
                    return "F";
            }
            return "";
        }


        /// <summary>
        /// Accepts only 2 (white) and 3 (pink) after numeric parsing. Anything else throws.
        /// </summary>
        private static NoiseType DeserializeNoiseTypeFromNetListString(String netListVal)
        {
            double strValue = double.Parse(netListVal);
            if (strValue == 2)
                return NoiseType.WhiteNoise;
            else if (strValue == 3)
                return NoiseType.PinkNoise;
            throw new Exception("Deserialize error: " + netListVal);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "s" or "slow" throws.
        /// </summary>
        private static SpeedType DeserializeSpeedTypeFromNetListString(String netListVal)
        {
            switch (netListVal)
            {
                case "S":
                    return SpeedType.Slow;
                case "F":
                    return SpeedType.Fast;
                default:
                    throw new Exception("Deserialize error: " + netListVal);
            }
        }

    }
}
