/*
 * Holds the two trim values of a hidden, fixed global settings node and carries them to and from
 * the netlist. When the owner is a Gonzo with IsPowerShareX set, a change to analogTrim or
 * digitalTrim is written into the owner's property of the same name. SerializeNetList writes
 * KEY=GLOBAL{analog,digital}, and DeserializeNetList reads the two values back in that order.
 */
using System;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using Serilog;

namespace Norvivex.Creator.Nodes
{
    public class GlobalSettings : SPModuleNode
    {
        /// <summary>
        /// Fixes the node in place and hides it while leaving it copyable; the base AllowCopyNodeId
        /// call runs before the flags are set.
        /// </summary>
        public void InitializeNode()
        {
            base.AllowCopyNodeId();
            this.Movable = false;
            this.Deletable = false;
            this.Reshapable = false;
            this.Resizable = false;
            this.Visible = false;
            this.Copyable = true;
        }
       
        /// <summary>
        /// Base handling always runs first. The change is then ignored when the event carries no
        /// property or a null new value, and only a Gonzo owner with IsPowerShareX set gets the
        /// mirrored write.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (args.Property == null)
            {
                return;
            }

            if (args.NewValue == null)
            {
                return;
            }

            Gonzo gonzoDSP = OwnerDSP as Gonzo;

            if((gonzoDSP != null))
            {
                if (gonzoDSP.IsPowerShareX)
                {
                    if (args.Property.Name.Equals("digitalTrim")) //PSXW
                    {
                        CreatorProperty analogTrim = gonzoDSP.GetProperty("digitalTrim");
                        // Both sides are typed object, so != compares references here and not the
                        // boxed values.
                        if ((analogTrim != null) && (analogTrim.GetValue() != args.NewValue))
                        {
                            analogTrim.SetValue(args.NewValue);
                        }
                    }
                    else if (args.Property.Name.Equals("analogTrim")) //PSX
                    {
                        CreatorProperty digitalTrim = gonzoDSP.GetProperty("analogTrim");
                        if ((digitalTrim != null) && (digitalTrim.GetValue() != args.NewValue))
                        {
                            digitalTrim.SetValue(args.NewValue);
                        }
                    }
                }
            }
        }

        public override string GetNetListNodeName()
        {
            return "GLOBAL";
        }

        /// <summary>
        /// The two values are written as analogTrim then digitalTrim, which is the order
        /// DeserializeNetList assigns them, so both methods must change together.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string serializedNetList = GetNetListKey();
            string nodeSerializedString = GetNetListNodeName();
            nodeSerializedString += "{";
            //eg. GLOBAL{O,O}
            nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, "analogTrim")) + ",";
            nodeSerializedString += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, "digitalTrim"));

            nodeSerializedString += "}";
            return serializedNetList + "=" + nodeSerializedString;
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if(propValuesNetList == null)
            {
                return;
            }

            int idx = 0;
            // For "KEY=GLOBAL{O,O}" this leaves "{O,O}", the '{' split gives "O,O}", and the comma
            // split yields "O" and "O}" before the loop strips the brace. With no '{' in the
            // input, IndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{"));
            string data = propValuesNetList.Split('{')[1];
            string[] values = data.Split(',');

            for (int i = 0; i < values.Length; ++i)
            {
                if (values[i].StartsWith("{"))
                {
                    values[i] = values[i].Remove(0, 1);
                }
                if (values[i].EndsWith("}"))
                {
                    values[i] = values[i].Remove(values[i].Length - 1, 1);
                }
            }

            // Values are assigned by position, index 0 to analogTrim and index 1 to digitalTrim,
            // so input with fewer than two values throws IndexOutOfRangeException at values[1].
            CreatorProperty prop = AbstractNode.FindProperty(properties, "analogTrim");
            prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
            idx++;
            prop = AbstractNode.FindProperty(properties, "digitalTrim");
            prop.SetValue(DeserializePropertyValueFromNetList(prop, values[idx]));
            idx++;
        }
    }
}
