/*
 * Declares the enumerations and one delegate type nested in the NetworkNode partial class: results
 * of a subscription setup, the kinds of I/O and expansion cards, and small setting choices such as
 * input source, brightness, mute polarity, sensitivity and output configuration. Nothing here
 * runs; the types only carry values and attribute metadata. Most card kinds hold a Description
 * string, and some also hold marker or netlist attributes read through reflection elsewhere. The
 * setting enums are each bound to a TypeConverter at type level.
 */
using System.Windows.Forms;
using Northwoods.Go;
using IDE.Menus;
using Norvivex.Creator.Config;
using Norvivex.Creator.Properties;
using static Norvivex.Creator.Net.GatewayManager;
using System.Runtime.CompilerServices;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Util;
using Norvivex.Creator.Util.SerializationHelpers;
using Norvivex.Creator.Converters;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes.Shared;
using Xceed.Wpf.Toolkit;
using Norvivex.Creator.Net.Define;
using System.ComponentModel;
namespace Norvivex.Creator.Nodes
{
    #region Network nodes
    public abstract partial class NetworkNode : FlexibleNetworkTypeNode, INetListCitizen
    {
        /// <summary>
        /// Values are pinned to 0, 1 and 2, so their numbers stay fixed if members are reordered.
        /// Fail is 0, which is also what an unset variable of this type holds.
        /// </summary>
        public enum SubscriptionSetUpResult
        {
            Fail = 0, //User clicks on the cancel button
            OK = 1,   //Successfully finish TFTP download
            QueryUser = 2   //Failed to do TFTP download. Query user to choose what to do.
        }

        /// <summary>
        /// Every member has an explicit number, so an integer cast or a stored number maps to the
        /// same card whatever the member order. The numbers run from 0 to 69 with no gaps.
        /// Description text can be read through System.ComponentModel, and the TypeConverter is
        /// attached to the whole type.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.IOCardTypeConverter))]
        public enum IOCardType
        {
            [System.ComponentModel.Description("Empty")]
            NOCARD = 0,
            [System.ComponentModel.Description("4ch Mic/Line Input II")]
            STD4INS2 = 1,
            [System.ComponentModel.Description("4ch Line Output II")]
            STD4OUTS2 = 2,
            [System.ComponentModel.Description("4x4 Mic/Line")]
            IN4OUT4 = 3,
            [System.ComponentModel.Description("4ch EDR Input")]
            IN4 = 4,
            [System.ComponentModel.Description("4ch EDR Output")]
            OUT4 = 5,
            [System.ComponentModel.Description("8ch AES3 In")]
            IN8 = 6,
            [System.ComponentModel.Description("8ch AES3 Out")]
            OUT8 = 7,
            [System.ComponentModel.Description("4x4 Mic/Line II")]
            IN4OUT4_NEW = 8,
            [System.ComponentModel.Description("4ch Mic/Line Input")]
            IN4_STD = 9,
            [System.ComponentModel.Description("4ch SDR Output")]
            OUT4_STD = 10,
            [System.ComponentModel.Description("Surround")]
            SURROUND = 11,
            [System.ComponentModel.Description("CobraNet 16In16Out")]
            COBRANET16_16 = 12,
            [System.ComponentModel.Description("CobraNet 16In8Out")]
            COBRANET16_8 = 13,
            [System.ComponentModel.Description("CobraNet 8In16Out")]
            COBRANET8_16 = 14,
            [System.ComponentModel.Description("CobraNet 8In8Out")]
            COBRANET8_8 = 15,
            [System.ComponentModel.Description("CobraNet 16In")]
            COBRANET16_0 = 16,
            [System.ComponentModel.Description("CobraNet 16Out")]
            COBRANET0_16 = 17,
            [System.ComponentModel.Description("CobraNet 8In")]
            COBRANET8_0 = 18,
            [System.ComponentModel.Description("CobraNet 8Out")]
            COBRANET0_8 = 19,
            /// <summary>
            /// ESPLink membership is marked by attribute, not by numeric range. The ESPLink kinds
            /// are 20 to 22 and 53 to 54, so any test for them has to read the attribute rather
            /// than compare numbers.
            /// </summary>
            [System.ComponentModel.Description("ESPLink Input")]
            [IsESPLink]
            IN8_ADAT = 20,
            [System.ComponentModel.Description("ESPLink Output")]
            [IsESPLink]
            OUT8_ADAT = 21,

            [System.ComponentModel.Description("ESPLink")]
            [IsESPLink]
            PMESPLINK = 22,
            [System.ComponentModel.Description("CobraNet")]
            PMCOBRANET = 23,
            [System.ComponentModel.Description("CNC")]
            CNC_MODULE = 24,
            
            /// <summary>
            /// IsDante works the same way as IsESPLink: it is set on 25 to 31 and again on
            /// DANTE16_8 at 61.
            /// </summary>
            [System.ComponentModel.Description("Dante")]
            [IsDante]
            DANTE_MODULE = 25,
            [System.ComponentModel.Description("Dante 16In16Out")]
            [IsDante]
            DANTE16_16 = 26,
            [System.ComponentModel.Description("Dante 8In8Out")]
            [IsDante]
            DANTE8_8 = 27,
            [System.ComponentModel.Description("Dante 16In")]
            [IsDante]
            DANTE16_0 = 28,
            [System.ComponentModel.Description("Dante 16Out")]
            [IsDante]
            DANTE0_16 = 29,
            [System.ComponentModel.Description("Dante 8In")]
            [IsDante]
            DANTE8_0 = 30,
            [System.ComponentModel.Description("Dante 8Out")]
            [IsDante]
            DANTE0_8 = 31,

            // new cards for Redline
            [System.ComponentModel.Description("AES3")]
            AES3 = 32,
            [System.ComponentModel.Description("Dante 32In32Out")]
            DANTE32_32 = 33,
            [System.ComponentModel.Description("Dante 64In64Out")]
            DANTE64_64 = 34,

            //for Inferno:
            [System.ComponentModel.Description("AmpLink 64")]
            [IsAmpLink]
            AMPLINK_64 = 35,
            [System.ComponentModel.Description("AmpLink")]
            [IsAmpLink]
            PMAMPLINK = 36,
            /// <summary>
            /// UnsupportedOn names a DeviceTypes member. AEC12, VOIP, PSTN, AEC8, VOIP1Channel,
            /// IN4_ADAT and OUT4_ADAT carry it, and each of them names ESP00.
            /// </summary>
            [System.ComponentModel.Description("AEC12")]
            [IsAEC]
            [UnsupportedOn(DeviceTypes.ESP00)]
            AEC12 = 37,
            UNUSED = 38,
            [System.ComponentModel.Description("VOIP")]
            [UnsupportedOn(DeviceTypes.ESP00)]
            VOIP = 39,
            [System.ComponentModel.Description("USB")]
            USB = 40,
            [System.ComponentModel.Description("PSTN")]
            [UnsupportedOn(DeviceTypes.ESP00)]
            PSTN = 41,
            /// <summary>
            /// NetListPatch takes a device family name, a block of SLOT lines separated by CR LF,
            /// and two numbers. In every patch in this enum the first number equals the count of
            /// SLOT lines: 5 here, and 4 in the REDLINE patches and in ANALOG4_4. The second number
            /// is 1 in every patch except AEC8.
            /// </summary>
            [System.ComponentModel.Description("ANALOG12_8")]
            [NetListPatch("INFERNO",
                        "SLOT1=4OUT;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;\r\nSLOT5=STD4IN;",
                        5, 1)]
            ANALOG12_8 = 42,
            [System.ComponentModel.Description("ANALOG8_8")]
            [NetListPatch("REDLINE",
                        "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=4OUT;",
                        4, 1)]
            ANALOG8_8 = 43,
            [System.ComponentModel.Description("ANALOG4_12")]
            [NetListPatch("REDLINE",
                        "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=4OUT;\r\nSLOT4=4OUT;",
                        4, 1)]
            ANALOG4_12 = 44,
            [System.ComponentModel.Description("ANALOG12_4")]
            [NetListPatch("REDLINE",
                        "SLOT1=STD4IN;\r\nSLOT2=4OUT;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;",
                        4, 1)]
            ANALOG12_4 = 45,
            [System.ComponentModel.Description("ANALOG16_0")]
            [NetListPatch("REDLINE",
                        "SLOT1=STD4IN;\r\nSLOT2=STD4IN;\r\nSLOT3=STD4IN;\r\nSLOT4=STD4IN;",
                        4, 1)]
            ANALOG16_0 = 46,

            //for Summit D:
            [System.ComponentModel.Description("2ch EDR Input")]
            IN2 = 47,
            [System.ComponentModel.Description("2ch Mic/Line Input")]
            IN2_STD = 48,
            [System.ComponentModel.Description("2ch EDR Output")]
            OUT2 = 49,

            /// <summary>
            /// SLOT2 and SLOT4 are written with nothing after the equals sign.
            /// </summary>
            [System.ComponentModel.Description("ANALOG4_4")]
            [NetListPatch("INFERNO",
                        "SLOT1=4OUT;\r\nSLOT2=;\r\nSLOT3=STD4IN;\r\nSLOT4=;",
                        4, 1)]
            ANALOG4_4 = 50,

            /// <summary>
            /// NetListValue pairs EX440C with AEC12. The patch is a single line with a {0}
            /// composite-format placeholder where the other patches write a slot digit, and -1 as
            /// its second number.
            /// </summary>
            [System.ComponentModel.Description("AEC8")]
            [IsAEC]
            [NetListValue("EX440C", "AEC12")]
            [NetListPatch("EX440C",
                        "SLOT{0}=AEC12;",
                        1, -1)]
            [UnsupportedOn(DeviceTypes.ESP00)]
            AEC8 = 51,

            [System.ComponentModel.Description("VOIP (1 Channel)")]
            [UnsupportedOn(DeviceTypes.ESP00)]
            VOIP1Channel = 52,


            // IN8_ADAT cannot be used on EX1x7X, allow the new IN4_ADAT
            [System.ComponentModel.Description("ESPLink Input (4 Channel)")]
            [IsESPLink]
            [UnsupportedOn(DeviceTypes.ESP00)]
            IN4_ADAT = 53,

            [System.ComponentModel.Description("ESPLink Output (4 Channel)")]
            [IsESPLink]
            [UnsupportedOn(DeviceTypes.ESP00)]
            OUT4_ADAT = 54,

            // Kinds that the expansion card manager gives its own entries: a spare slot with no
            // card class behind it, the DSP card entry that is never laid out, the hidden channel
            // blocks of a Dante stream (DANTECARD on the right, DANTECARD_X2 on the left) and a
            // device's own channel blocks.
            NONE = 55,
            DSP9624 = 56,
            DANTECARD = 57,
            DANTECARD_X2 = 58,
            DEVICE_LEFT = 59,
            DEVICE_RIGHT = 60,

            [System.ComponentModel.Description("Dante 16In8Out")]
            [IsDante]
            DANTE16_8 = 61,

            // The analog cards that the manager leaves out of the port index correction.
            [System.ComponentModel.Description("ANALOG2")]
            ANALOG2 = 62,
            [System.ComponentModel.Description("ANALOG4")]
            ANALOG4 = 63,
            [System.ComponentModel.Description("ANALOG8")]
            ANALOG8 = 64,
            [System.ComponentModel.Description("VAR_ANALOG")]
            VAR_ANALOG = 65,
            [System.ComponentModel.Description("ANALOG8_4")]
            ANALOG8_4 = 66,
            [System.ComponentModel.Description("ANALOG8_HB4")]
            ANALOG8_HB4 = 67,
            [System.ComponentModel.Description("ANALOG8_4_4")]
            ANALOG8_4_4 = 68,
            [System.ComponentModel.Description("VAR_ANALOG_DAC")]
            VAR_ANALOG_DAC = 69,
        }

        /// <summary>
        /// No explicit values are given, so Analog is 0 and Digital is 1. Inserting a member ahead
        /// of an existing one renumbers everything after it, and the same holds for the other enums
        /// below that lack explicit numbers.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(InputSourceTypeConverter))]
        public enum InputSourceType
        {
            Analog,
            Digital,
        }

        [System.ComponentModel.TypeConverter(typeof(PanelBrightnessTypeConverter))]
        public enum PanelBrightnessType
        {
            Low,
            High
        }


        /// <summary>
        /// _NO is 0 and _NC is 1.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.MutePolarityTypeConverter))]
        public enum MutePolarityType
        {
            _NO,
            _NC
        }

        // Used by Driver Limit, Driver Protect.
        [System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.SensitivityTypeConverter))]
        public enum SensitivityType
        {
            /// <summary>
            /// Implicit values run from 0 to 3 in this order, from _0dBFS to _24dBFS.
            /// </summary>
            _0dBFS,
            _12dBFS,
            _20dBFS,
            _24dBFS
        }

        /// <summary>
        /// Only Independent is pinned to 0 and the rest count up by one, so Bridged is 3, Parallel
        /// is 6 and Bridged_Parallel_100V is 9. The int base type is the default for enums.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.OutputConfigTypeConverter))]
        public enum OutputConfigType : int
        {
            Independent = 0,
            Independent_70V,
            Independent_100V,
            Bridged,
            Bridged_70V,
            Bridged_100V,
            Parallel,
            Bridged_Parallel,
            Bridged_Parallel_70V,
            Bridged_Parallel_100V
        }

        /// <summary>
        /// _LowZ is 0 and _HiZ is 1.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Norvivex.Creator.Converters.PSOutputConfigTypeConverter))]
        public enum PSOutputConfigType : int
        {
            _LowZ,
            _HiZ,
        }

        /// <summary>
        /// A delegate type for a check that takes a sub value and a name and returns an int. It is
        /// protected, so only NetworkNode and its subclasses can refer to it.
        /// </summary>
        protected delegate int ValidateInfoPslValue(string subval, string pslname);

    }
        #endregion

}
