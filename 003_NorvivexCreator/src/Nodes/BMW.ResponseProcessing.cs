using Norvivex.Creator.General;
using Norvivex.Creator.Net;
using Norvivex.Creator.Net.Firmware;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Xml;

namespace Norvivex.Creator.Nodes
{
    public partial class BMW : SmartNode, IBmwMessageSender, IDebugWriteLine
    {
        #region Parsing Response Reply Messages

        /// <summary>
        /// Interrogates the AUDIOLEVEL command response. If it succeeds, sets the #AudioLevel property to the output level
        /// in the controller's DSP and updates the clipping and limiting flags.
        /// </summary>
        /// <remarks>
        /// The reply has the form "ACK AUDIOLEVEL property level". The property is 18 when clipping and limiting, 19 when
        /// limiting only, and 1 when neither. Any other property value slows down the sampling timer. The level is a hex
        /// value that is converted to dBFS relative to the largest 24 bit value.
        /// </remarks>
        /// <example>
        /// ACK AUDIOLEVEL 1 0x5e4046
        /// ACK AUDIOLEVEL 18 0x7f58e3 => clipping
        /// </example>
        private bool ParseAudioLevel(string response)
        {
            bool isMyResponse = false;

            // StartsWith is used before Trim, so a reply with leading whitespace is not recognised
            // here and falls through to the next parser.
            if (response.StartsWith("ACK AUDIOLEVEL"))
            {
                isMyResponse = true;
                string[] tokens = response.Trim().Split(' ');

                // Replies with any other token count are still claimed as handled, so no later
                // parser sees them.
                if (tokens.Length == 4)
                {
                    string propString = tokens[2];
                    string levelString = tokens[3];

                    // by default, sample and update the display five times per second
                    AudioLevelTimer.Interval = 200;
                    // If the property token is not a number, the flags keep their previous values
                    // and only the timer interval is reset to 200 ms.
                    if (UInt16.TryParse(propString, out ushort property))
                    {
                        switch (property)
                        {
                            case 18:
                                IsClippingActive = true;
                                IsLimitingActive = true;
                                break;

                            case 19:
                                IsClippingActive = false;
                                IsLimitingActive = true;
                                break;

                            case 1:
                                IsClippingActive = false;
                                IsLimitingActive = false;
                                break;

                            default:
                                IsClippingActive = false;
                                IsLimitingActive = false;

                                // for any other property value, slow down the sampling and updating rate
                                AudioLevelTimer.Interval = 1000;
                                break;
                        }
                    }

                    // Only a lower case "0x" prefix is removed here; the hex parse that follows
                    // does not accept a prefix.
                    if (levelString.StartsWith("0x"))
                    {
                        levelString = levelString.Substring(2);
                    }

                    if (UInt32.TryParse(levelString, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint level))
                    {
                        // The level is the 24 bit peak relative to Max24BitInt, so full scale
                        // gives 0 dBFS and half scale about -6.021 dBFS. A level of zero gives
                        // negative infinity from Log10, which is stored as is.
                        AudioLevel = Math.Round(20 * Math.Log10(level / Max24BitInt), 3);
                        if (vm != null && vm.ShowAudioLevelMessages)
                        {
                            debugWriteLine($"Audio Level = {AudioLevel}", DebugMessageType.Nonmessage);
                        }
                    }
                }
            }
            return isMyResponse;
        }

        /// <summary>
        /// Interrogates the response to the DRIVERFAULTS command. This contains the module number and a hex coded bit mask
        /// of 12 bits for that module, where a "1" means that the corresponding channel has a driver fault.
        /// </summary>
        /// <example>
        /// ACK DRIVERFAULTS 1 0x0 => everything ok
        /// ACK DRIVERFAULTS 3 0xfff => all channels of module 3 have faults
        /// </example>
        private bool ParseDriverFaults(string response)
        {
            bool isMyResponse = false;

            if (response.StartsWith("ACK DRIVERFAULTS"))
            {
                isMyResponse = true;
                string[] tokens = response.Trim().Split(' ');
                if (tokens.Length == 4)
                {
                    string mask = tokens[3];

                    if (mask.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
                    {
                        mask = mask.Substring(2);
                    }

                    // Both the mask and the module number must parse, otherwise the reply is
                    // consumed without recording anything.
                    if (UInt32.TryParse(mask, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint temperature)
                        && Int32.TryParse(tokens[2], out int moduleNum))
                    {
                        // Module numbers other than 3 are used as reported. With two modules, a
                        // module 3 report for bit 0 becomes channel ChannelsPerModule + 1 instead
                        // of 2 * ChannelsPerModule + 1.
                        if ((moduleNum == 3) && (ModuleCount == 2))
                        {
                            // with only two modules installed, faults reported for module 3 are attributed to module 2
                            moduleNum--;
                        }
                        // Channels are numbered from 1. With 12 channels per module, module 2
                        // starts at base 12, so bit 0 maps to channel 13 and bit 11 maps to
                        // channel 24.
                        int baseChannel = (moduleNum - 1) * ChannelsPerModule;  // Get starting channel #
                        // Only the low ChannelsPerModule bits of the mask are examined; higher
                        // bits are ignored.
                        for (int i = 0; i < ChannelsPerModule; i++)
                        {
                            if (((temperature >> i) & 0x01) != 0)// This channel has a driver fault
                            {
                                AddDriverErrorChannel(baseChannel + i + 1);
                            }
                        }
                    }
                }
            }
            return isMyResponse;
        }

        /// <summary>
        /// Parses the results of the STATUS query, which reports warnings and faults for each module.
        /// </summary>
        /// <remarks>
        /// The reply has the form "ACK STATUS module kind code", where kind is 0 for a warning and 1 for a fault, and
        /// code is the status code, which is "0" when there is nothing to report.
        ///
        /// A warning code of 20 is a temperature warning. The fault codes handled are 1104 (temperature),
        /// 130 and 1101 (driver faults, which are then queried) and 1105 (lost amp board).
        /// </remarks>
        private bool ParseStatus(string response)
        {
            bool isMyResponse = false;

            if (response.StartsWith("ACK STATUS"))
            {
                isMyResponse = true;
                string[] tokens = response.Trim().Split(' ');

                // Both the module and the kind must fit in a byte; otherwise the reply is consumed
                // with no status change.
                if (tokens.Length == 5 && byte.TryParse(tokens[2], out byte moduleNum) && byte.TryParse(tokens[3], out byte warningOrFault))
                {
                    string statusNum = tokens[4];

                    switch (warningOrFault)
                    {
                        case 0: // warning
                            // A non-zero code only ever raises the module status. Nothing in this
                            // parser sets it back, so a "0" reply leaves any earlier warning or
                            // fault in place.
                            if (statusNum != "0")
                            {
                                switch (moduleNum)
                                {
                                    case 1:
                                        Module1Status = ModuleStatus.Warning;
                                        break;

                                    case 2:
                                        Module2Status = ModuleStatus.Warning;
                                        break;

                                    case 3:
                                        Module3Status = ModuleStatus.Warning;
                                        break;
                                }
                            }

                            // The temperature list is updated for any module number, including
                            // ones with no status property.
                            if (statusNum == "20")  // temperature warning
                            {
                                AddTemperatureWarningModule(moduleNum);
                            }
                            break;

                        case 1: // fault
                            if (statusNum != "0")
                            {
                                switch (moduleNum)
                                {
                                    case 1:
                                        Module1Status = ModuleStatus.Fault;
                                        break;

                                    case 2:
                                        Module2Status = ModuleStatus.Fault;
                                        break;

                                    case 3:
                                        Module3Status = ModuleStatus.Fault;
                                        break;
                                }
                            }
                            switch (statusNum)
                            {
                                case "1104": // temperature
                                    AddTemperatureErrorModule(moduleNum);
                                    break;

                                case "130":
                                case "1101":
                                    // A driver fault code triggers a DRIVERFAULTS query for the
                                    // module, and the UpdateFaults entry is queued behind it so
                                    // the fault display is refreshed after that reply can arrive.
                                    Send_DriverFaultsCommand(moduleNum);
                                    messageQueue.Enqueue(Tuple.Create("", MessageType.UpdateFaults, 0));
                                    break;

                                case "1105": // missing amp module
                                    switch (moduleNum)
                                    {
                                        case 1:
                                            LostAmpBoard1 = true;
                                            break;

                                        case 2:
                                            LostAmpBoard2 = true;
                                            break;

                                        case 3:
                                            LostAmpBoard3 = true;
                                            break;
                                    }
                                    break;

                                default:
                                    break;
                            } // of switch on module status
                            break;
                    }
                }
            }
            return isMyResponse;
        }

        /// <summary>
        /// Gets the variable name from a GA or PA response
        /// </summary>
        /// <param name="response">The response string</param>
        /// <returns>the NAME if it's a good reply in the for ACK x "NAME"=value or ACK x "NAME">(n1)>(n2)=value, or empty
        /// string if the response is not in that format.</returns>
        private string GetNameFromGAResponse(string response)
        {
            string name = "";
            // Splitting on the quote character gives exactly three parts only when the reply has
            // one pair of quotes. A value that itself contains a quote yields an empty name, so
            // the reply is ignored.
            string[] tokens = response.Split('"');

            if (tokens.Length == 3)
            {
                name = tokens[1];
            }

            return name;
        }

        /// <summary>
        /// Gets the string value from a GA or PA response
        /// </summary>
        /// <param name="response">The response string</param>
        /// <returns>The value as a string, or an empty string if it is not in that format</returns>
        private string GetValueStringFromGAResponse(string response)
        {
            string valueString = "";
            int indexOfEquals = response.IndexOf("=");
            // The first "=" is used, so a value containing "=" keeps everything after the first
            // one. An "=" at position zero counts as missing.
            if (indexOfEquals > 0)
            {
                valueString = response.Substring(indexOfEquals + 1);
            }
            return valueString;
        }

        /// <summary>
        /// Helper method to convert a response index of the "0=index" type into an int, or -1 if the format is not met
        /// </summary>
        private int GetIndexValueFromRemainder(string remainder)
        {
            int index1 = -1;
            int indexOfEquals = remainder.IndexOf("=");
            if (indexOfEquals > 0)
            {
                // If the text before "=" is not a number, TryParse leaves index1 at 0, not -1.
                int.TryParse(remainder.Substring(0, indexOfEquals), out index1);
            }
            return index1;
        }

        /// <summary>
        /// Gets the index from a GA or PA response, i.e. >x or >x>y
        /// </summary>
        /// <param name="response">The response string</param>
        /// <param name="index2">Output: the optional second index, -1 if not present, suitable for arrays or vectors</param>
        /// <returns>The first index value, or -1 if the response is not in that format.</returns>
        private int GetIndexesFromGAResponse(string response, out int index2)
        {
            index2 = -1;
            int index1, index1Candidate;

            string[] tokens = response.Split('>');
            // Two parts means the form NAME>n=value. Here the index comes before the "=" and
            // index2 stays -1.
            if (tokens.Length == 2)
            {
                index1 = GetIndexValueFromRemainder(tokens[1]);
            }
            else if (tokens.Length > 2 && int.TryParse(tokens[1], out index1Candidate))
            {
                index1 = index1Candidate;
            }
            else
            {
                index1 = -1;
            }

            // The second index is read only from the third part; any further ">" sections are
            // ignored.
            if (index1 >= 0 && tokens.Length > 2)
            {
                index2 = GetIndexValueFromRemainder(tokens[2]);
            }
            return index1;
        }

        /// <summary>
        /// Part of the GA response parser. For an ARRAYB1EQ (or B2) response,
        /// this parser extracts the frequency, Q, gain or bypass value from the response.
        /// </summary>
        /// <param name="index1">The first index, indicating which equalizer to change.</param>
        /// <param name="index2">Indicates which Array EQ value is being returned</param>
        /// <param name="valueString">The value part of the response line.</param>
        /// <param name="beam">1 if this is a response to a request for B1, 2 for B2</param>
        private void ParseGAResponseArrayEQ(int index1, int index2, string valueString, int beam)
        {
            // Only EQ numbers 1 to 9 are accepted; others are dropped silently.
            if (index1 > 0 && index1 < 10)
            {
                switch ((ArrayEqK)index2)
                {
                    case ArrayEqK.frequency:
                        // The frequency is parsed as a double and truncated toward zero, so 999.9
                        // is stored as 999.
                        if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double intValue))
                        {
                            if (beam == 1)
                            {
                                ActiveConfiguration.Beam1ArrayEqFrequency = (int)intValue;
                            }
                            else if (beam == 2)
                            {
                                ActiveConfiguration.Beam2ArrayEqFrequency = (int)intValue;
                            }
                            debugWriteLine(string.Format("GA: Beam {0} Array EQ Frequency is {1}", beam, (int)intValue), DebugMessageType.Nonmessage);
                        }
                        break;

                    case ArrayEqK.Q:
                        if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue))
                        {
                            if (beam == 1)
                            {
                                ActiveConfiguration.Beam1ArrayEqQ = (float)doubleValue;
                            }
                            else if (beam == 2)
                            {
                                ActiveConfiguration.Beam2ArrayEqQ = (float)doubleValue;
                            }
                            debugWriteLine(string.Format("GA: Beam {0} Array EQ Q is {1}", beam, doubleValue), DebugMessageType.Nonmessage);
                        }
                        break;

                    case ArrayEqK.gain:
                        if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                        {
                            if (beam == 1)
                            {
                                ActiveConfiguration.Beam1ArrayEqGain = (float)doubleValue;
                            }
                            else if (beam == 2)
                            {
                                ActiveConfiguration.Beam2ArrayEqGain = (float)doubleValue;
                            }
                            debugWriteLine(string.Format("GA: Beam {0} Array EQ Gain is {1}", beam, doubleValue), DebugMessageType.Nonmessage);
                        }
                        break;

                    case ArrayEqK.bypass:
                        if (UInt32.TryParse(valueString, out uint boolValue))
                        {
                            if (beam == 1)
                            {
                                // Any non-zero value counts as bypassed, but the debug text shows
                                // "ON" only for exactly 1.
                                ActiveConfiguration.Beam1ArrayEqBypass = (boolValue == 0) ? false : true;
                            }
                            else if (beam == 2)
                            {
                                ActiveConfiguration.Beam2ArrayEqBypass = (boolValue == 0) ? false : true;
                            }
                            debugWriteLine(string.Format("GA: Beam {0} Array EQ bypass is {1}", beam, (boolValue == 1) ? "ON" : "OFF"), DebugMessageType.Nonmessage);
                        }
                        break;

                    default:
                        debugWriteLine(string.Format("Invalid B1 Array Eq K value ({0})", index2), DebugMessageType.Nonmessage);
                        break;
                }
            }
        }

        /// <summary>
        /// Interrogates a response to a GA command, in the form ACK GA"NAME"=value or ACK GA"NAME">n>m=value, and
        /// stores the value in the active configuration.
        /// </summary>
        /// <param name="response">The response string</param>
        private bool ParseGAResponse(string response)
        {
            bool isMyResponse = false;

            if (response.StartsWith("ACK GA\""))
            {
                isMyResponse = true;
                string responseTrimmed = response.Trim();

                string name = GetNameFromGAResponse(responseTrimmed);
                string valueString = GetValueStringFromGAResponse(responseTrimmed);

                if (name.Length > 0)
                {
                    int index2;
                    int index1 = GetIndexesFromGAResponse(responseTrimmed, out index2);
                    switch (name)
                    {
                        case "B1Delay":
                            // The index check only validates the reply. The stored value is one
                            // main delay per beam, whatever the index.
                            if (index1 > 0 && index1 < 10)
                            {
                                if (uint.TryParse(valueString, out uint intValue))
                                {
                                    ActiveConfiguration.Beam1MainDelaySteps = intValue;
                                    debugWriteLine(string.Format("GA: Beam 1 Main Delay = {0} us ({1} steps)", ActiveConfiguration.Beam1MainDelayMicroseconds, intValue), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B2Delay":
                            if (index1 > 0 && index1 < 10)
                            {
                                if (uint.TryParse(valueString, out uint intValue))
                                {
                                    ActiveConfiguration.Beam2MainDelaySteps = intValue;
                                    debugWriteLine(string.Format("GA: Beam 2 Main Delay = {0} us ({1} steps)", ActiveConfiguration.Beam2MainDelayMicroseconds, intValue), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B1CHDelay":
                            // The upper bound allows channels for three full modules, 36 with 12
                            // per module, whatever ModuleCount is. The second index must be 1.
                            if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && index2 == 1)
                            {
                                if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue))
                                {
                                    // The device channel is mapped through AdjustChannelForInverse
                                    // before storage, but the debug line reads the array at the
                                    // unmapped index. With InverseOrder set, it may show a
                                    // different channel's value.
                                    ActiveConfiguration.SetChannelDelay(1, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), (float)Math.Round(doubleValue, 1));
                                    debugWriteLine(string.Format("GA: Beam 1 Channel {0} Delay = {1}", index1, ActiveConfiguration.Beam1ChannelDelays[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B2CHDelay":
                            if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && index2 == 1)
                            {
                                if (double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue))
                                {
                                    ActiveConfiguration.SetChannelDelay(2, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), (float)Math.Round(doubleValue, 1));
                                    debugWriteLine(string.Format("GA: Beam 2 Channel {0} Delay = {1}", index1, ActiveConfiguration.Beam2ChannelDelays[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B1Gain":
                            // The main gain needs index2 == 1, while the main delay accepts any
                            // second index.
                            if (index1 > 0 && index1 < 10 && index2 == 1)
                            {
                                if (float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue))
                                {
                                    ActiveConfiguration.Beam1MainGain = floatValue;
                                    debugWriteLine(string.Format("GA: Beam 1 Main Gain = {0}", ActiveConfiguration.Beam1MainGain), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B2Gain":
                            if (index1 > 0 && index1 < 10 && index2 == 1)
                            {
                                if (float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue))
                                {
                                    ActiveConfiguration.Beam2MainGain = floatValue;
                                    debugWriteLine(string.Format("GA: Beam 2 Main Gain = {0}", ActiveConfiguration.Beam2MainGain), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B1CHGain":
                            if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && index2 == 1)
                            {
                                if (float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue))
                                {
                                    ActiveConfiguration.SetChannelGain(1, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), floatValue);
                                    debugWriteLine(string.Format("GA: Beam 1 Channel {0} Gain = {1}", index1, ActiveConfiguration.Beam1ChannelGains[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "B2CHGain":
                            if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && index2 == 1)
                            {
                                if (float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue))
                                {
                                    ActiveConfiguration.SetChannelGain(2, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), floatValue);
                                    debugWriteLine(string.Format("GA: Beam 2 Channel {0} Gain = {1}", index1, ActiveConfiguration.Beam2ChannelGains[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                            }
                            break;

                        case "ARRAYB1EQ":
                            ParseGAResponseArrayEQ(index1, index2, valueString, 1);
                            break;

                        case "ARRAYB2EQ":
                            ParseGAResponseArrayEQ(index1, index2, valueString, 2);
                            break;

                        case "SPEQMODE":
                            if (index1 == 1)
                            {
                                if (uint.TryParse(valueString, out uint intValue))
                                {
                                    // Zero selects the voice speaker EQ; any other value the
                                    // music one (as SPEQMODE answers).
                                    ActiveConfiguration.SpeakerEQ = (intValue == 0) ? SpeakerEqType.Voice : SpeakerEqType.Music;
                                    debugWriteLine(string.Format("GA: Speaker EQ Mode is {0}", ActiveConfiguration.SpeakerEQ), DebugMessageType.Nonmessage);
                                }
                            }
                            break;
                    }
                }
            }
            return isMyResponse;
        }

        /// <summary>
        /// Interrogates a response to a PA command, in the form ACK PA"NAME">n>m=value, and stores the channel delay
        /// or gain in the active configuration.
        /// </summary>
        /// <param name="response">The response string</param>
        private bool ParsePAResponse(string response)
        {
            bool isMyResponse = false;

            if (response.StartsWith("ACK PA\""))
            {
                isMyResponse = true;
                string responseTrimmed = response.Trim();

                string name = GetNameFromGAResponse(responseTrimmed);
                string valueString = GetValueStringFromGAResponse(responseTrimmed);
                if (name.Length > 0)
                {
                    int index2;
                    int index1 = GetIndexesFromGAResponse(responseTrimmed, out index2);
                    // For PA replies, only a second index from 0 to 9 is accepted. A missing
                    // second index, -1, drops the reply.
                    if (index2 >= 0 && index2 <= 9)
                    {
                        switch (name)
                        {
                            case "B1CHDelay":
                                if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue))
                                {
                                    ActiveConfiguration.SetChannelDelay(1, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), (float)Math.Round(doubleValue, 1));
                                    debugWriteLine(string.Format("PA: Beam 1 Channel {0} Delay = {1}", index1, ActiveConfiguration.Beam1ChannelDelays[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                                break;

                            case "B2CHDelay":
                                if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && double.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                                {
                                    ActiveConfiguration.SetChannelDelay(2, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), (float)Math.Round(doubleValue, 1));
                                    debugWriteLine(string.Format("PA: Beam 2 Channel {0} Delay = {1}", index1, ActiveConfiguration.Beam2ChannelDelays[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                                break;

                            case "B1CHGain":
                                if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out float floatValue))
                                {
                                    ActiveConfiguration.SetChannelGain(1, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), floatValue);
                                    debugWriteLine(string.Format("PA: Beam 1 Channel {0} Gain = {1}", index1, ActiveConfiguration.Beam1ChannelGains[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                                break;

                            case "B2CHGain":
                                if (index1 > 0 && index1 < ChannelsPerModule * 3 + 1 && float.TryParse(valueString, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
                                {
                                    ActiveConfiguration.SetChannelGain(2, AdjustChannelForInverse(index1, ActiveConfiguration.InverseOrder), floatValue);
                                    debugWriteLine(string.Format("PA: Beam 2 Channel {0} Gain = {1}", index1, ActiveConfiguration.Beam2ChannelGains[index1 - 1]), DebugMessageType.Nonmessage);
                                }
                                break;
                        }
                    }
                }
            }
            return isMyResponse;
        }


        /// <summary>
        /// Main response parser, which passes a response to each child parser in turn until one of them
        /// handles it. The child parsers update the corresponding properties.
        /// </summary>
        /// <param name="response">The response to parse.</param>
        private void ProcessResponse(string response)
        {
            // The order matters. Each parser claims a reply by its prefix, so a reply is handled
            // only by the first parser whose prefix matches. ParseGetActiveInput gets whatever is
            // left, and its result is not checked.
            if (ParseAudioLevel(response))
            {
                return;
            }
            if (ParseVersion(response))
            {
                return;
            }
            if (ParseBootVersion(response))
            {
                return;
            }
            // The beam count output is not used here; the call is made only for its side effects.
            if (ParseArrayPresence(response, false, out int beamCount))
            {
                return;
            }
            if (ParseStatus(response))
            {
                return;
            }
            if (ParseGAResponse(response))
            {
                return;
            }
            if (ParsePAResponse(response))
            {
                return;
            }
            if (ParseGetCurrentPreset(response))
            {
                return;
            }
            if (ParseGetPowerOnPreset(response))
            {
                return;
            }
            if (ParseTemperature(response))
            {
                return;
            }
            if (ParseDriverFaults(response))
            {
                return;
            }
            if (ParseGetDescriptionString(response))
            {
                return;
            }
            if (ParseGetDataString(response))
            {
                return;
            }
            if (ParseQueryInputMode(response))
            {
                return;
            }
            if (ParseGetStandbyStatus(response))
            {
                return;
            }
            if (ParseGetStandbyTime(response))
            {
                return;
            }
            if (ParseQueryResponse(response))
            {
                return;
            }
            if (ParseGetBackupStrategyMode(response))
            {
                return;
            }
            if (ParseGetSPPriorty(response))
            {
                return;
            }
            ParseGetActiveInput(response);
        }

        #endregion Parsing Response Reply Messages

        #region Methods

        /// <summary>
        /// Executed as each message is sent, this method updates the PresetSendProgress property, which shows the progress
        /// of sending a preset to the controller.
        /// </summary>
        private void OnMessageSent(bool sent)
        {
            // test for any pending preset messages
            if (messageQueue.Any(x => x.Item2 == MessageType.EndOfSequence))
            {
                // count the preset messages still waiting to be sent
                int msgCount = messageQueue.TakeWhile(x => x.Item2 != MessageType.EndOfSequence).Count();
                // Progress runs from 20 to 100. Only the entries ahead of the first EndOfSequence
                // marker are counted. For example, with a total of 40 and 10 waiting, the value is
                // 20 + 30 * 80 / 40 = 80.
                PresetSendProgress = 20 + ((presetMsgQueueTotal - msgCount) * 80d / presetMsgQueueTotal);
            }
        }

        /// <summary>
        /// Associates the device with the given address, provided a project NIC is available, and then sends all presets
        /// after a delay.
        /// </summary>
        /// <param name="ipAddress">The IP address of the device</param>
        public override void Associate(string ipAddress)
        {
            // don't try to associate if there is no project NIC
            if (Scanner.Instance.GetProjectNic() == null)
            {
                // Without a project NIC the device stays unassociated and no presets are sent.
                return;
            }

            base.Associate(ipAddress);
            SendAllPresetsAfterDelay(false, true, false);
        }

        /// <summary>
        /// Paste protection when the module counts don't match
        /// </summary>
        public override void CopyPropertiesFrom(CreatorPropertyCollection fromCol, bool labelCopy)
        {
            bool invalidPaste = false;

            // A ModuleCount of zero skips the check, so any source may be pasted. A source with no
            // "moduleCount" property is also accepted.
            if (ModuleCount != 0)
            {
                CreatorProperty modCountProp = fromCol.FirstOrDefault(x => x.Name == "moduleCount");
                if (modCountProp != null)
                {
                    // This cast assumes the property value is a boxed int; any other type throws.
                    int moduleCountFrom = (int)modCountProp.Value;
                    if (moduleCountFrom != this.ModuleCount)
                    {
                        // On a mismatch, nothing is copied, including the label.
                        MessageBox.Show(string.Format(ModuleMismatchPasteString, moduleCountFrom, this.ModuleCount), "Beam Configuration Paste Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        invalidPaste = true;
                    }
                }
            }
            if (!invalidPaste)
            {
                base.CopyPropertiesFrom(fromCol, labelCopy);
            }
        }

        /// <summary>
        /// Prompts the user to confirm whether the action is going to overwrite the specified preset
        /// </summary>
        /// <param name="presetNum">The preset number</param>
        /// <param name="label">the preset label being sent</param>
        /// <returns>True if the user confirmed the overwrite</returns>
        public bool PromptToOverwritePreset(int presetNum, string label)
        {
            // presetNum indexes BmwConfigurations directly, so it must be a valid index.
            Endpoints.Views.BmwOverwriteSinglePresetWindow downloadDialog = new Endpoints.Views.BmwOverwriteSinglePresetWindow()
            {
                SpeakerPresetText = GetPresetDescriptionText(BmwConfigurations[presetNum].Name, BmwConfigurations[presetNum], true),
                CsdPresetText = GetPresetDescriptionText(label, ActiveConfiguration, false)
            };
            return downloadDialog.ShowDialog() == true;
        }

        /// <summary>
        /// Gets the width of the body.
        /// </summary>
        public float BodyWidth { get { return CalculateBodyWidth(); } }

        /// <summary>
        /// Launches a dialog that allows the user to select the Power On preset.
        /// </summary>
        public void SelectPowerOnPreset()
        {
            if (vm != null)
            {
                var presets = vm.PresetComboBoxItems;
                var powerOnPresetWindow = new Endpoints.Views.BmwSelectPowerOnPreset() { PresetChoices = presets, PresetIndex = PowerOnPreset };
                if (powerOnPresetWindow.ShowDialog() == true)
                {
                    PowerOnPreset = powerOnPresetWindow.PresetIndex;
                }
            }
        }

        /// <summary>
        /// Launches the dialog that sets the beam control data. Its data is pre-initialized
        /// with current values, and if the user accepts, the new information is passed to
        /// the underlying controller configuration, so that the beam change is observed.
        /// If the user cancels, then nothing is sent.
        /// </summary>
        public void OnSetBeamControlRequested()
        {
            double mainSteer = 0;
            double mainSpread = 0;
            // Steer and spread are prefilled only for a beam that uses the basic steer/spread
            // algorithm; other algorithms start the dialog at zero.
            if (ActiveConfiguration.Beam1Algorithm == BasicSteerSpread)
            {
                mainSteer = ActiveConfiguration.Beam1SteerAngle;
                mainSpread = ActiveConfiguration.Beam1SpreadAngle;
            }

            double secondarySteer = 0;
            double secondarySpread = 0;
            if (ActiveConfiguration.Beam2Algorithm == BasicSteerSpread)
            {
                secondarySteer = ActiveConfiguration.Beam2SteerAngle;
                secondarySpread = ActiveConfiguration.Beam2SpreadAngle;
            }

            bool allowSecondary = vm != null ? vm.IsAvailableDualBeam : false;

            var beamWindow = new Endpoints.Views.BmwBeamControlWindow()
            {
                ModuleCount = this.ModuleCount,
                EnableSecondary = (ActiveConfiguration.BeamCount > 1 && !string.IsNullOrEmpty(ActiveConfiguration.Beam2Algorithm)) && allowSecondary,
                AllowSecondary = allowSecondary,
                MainSteer = mainSteer,
                MainSpread = mainSpread,
                SecondarySteer = secondarySteer,
                SecondarySpread = secondarySpread
            };

            WindowInteropHelper wih = new WindowInteropHelper(beamWindow);
            // The IDE form owns the window, so the dialog stays above it.
            wih.Owner = IDEForm.Instance.Handle;

            // Without this, keyboard input to the WPF window does not work correctly when it is
            // hosted from the Windows Forms application.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(beamWindow);

            if (beamWindow.ShowDialog() == true)
            {
                // The module count is copied before steering so the new angles are calculated for
                // the installed modules.
                ActiveConfiguration.ModuleCount = this.ModuleCount;
                // Output is muted while both beams and the beam count are changed, then unmuted.
                // This keeps a half-applied beam change from being heard.
                MasterMuteOn(false);
                SetBeamSteering(beamWindow.MainSteer, beamWindow.MainSpread, 1);
                if (beamWindow.EnableSecondary)
                {
                    SetBeamSteering(beamWindow.SecondarySteer, beamWindow.SecondarySpread, 2);
                    ActiveConfiguration.BeamCount = 2;
                }
                else
                {
                    ActiveConfiguration.BeamCount = 1;
                }

                ActiveConfiguration.SendBeam2MuteActive();
                MasterMuteOff();

                // Setting the active preset to 0 marks the live settings as no longer matching a
                // stored preset.
                ActivePreset = 0;
            }
        }

        #endregion // Methods

        #region Preset XML File Reading Method

        /// <summary>
        /// Reads the contents of MSA12X.xml, which defines driver positions, spread polynomials and array EQ settings as a function of
        /// the spread angle.
        /// </summary>
        private void ReadSettings()
        {
            // The file is read at most once after a successful load. A failure leaves settingsRead
            // false, so the next call tries again.
            if (!settingsRead)
            {
                try
                {
                    // Load MSA12X.xml
                    XmlDocument settingsDoc = new XmlDocument();
                    // The relative path is resolved against the process working directory.
                    settingsDoc.Load("MSA12X.xml");
                    driverZPos = new double[36];

                    for (int driver = 1; driver <= 36; driver++)
                    {
                        XmlNode node = settingsDoc.SelectSingleNode(string.Format("//MSA12XSettings/Physical/DriverZPos[@driver='{0}']", driver));
                        // A missing DriverZPos node gives a null node and an exception. That
                        // aborts the whole load, and only a debug line is written.
                        driverZPos[driver - 1] = double.Parse(node.InnerXml, NumberStyles.Float, CultureInfo.InvariantCulture);
                    }

                    for (int mod = 1; mod <= 3; mod++)
                    {
                        XmlNode node = settingsDoc.SelectSingleNode(string.Format("//MSA12XSettings/Spread/Polynomial[@moduleCount='{0}']", mod));
                        double p1 = double.Parse(node.Attributes["p1"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                        double p2 = double.Parse(node.Attributes["p2"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                        double p3 = double.Parse(node.Attributes["p3"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                        // Polynomials and EQ tables are keyed by module count from 1 to 3.
                        spreadPolynomials[mod] = Tuple.Create(p1, p2, p3);

                        List<ArrayEqRecord> arrayEqRecords = new List<ArrayEqRecord>();
                        foreach (XmlNode arrayEqRecord in settingsDoc.SelectSingleNode(string.Format("//MSA12XSettings/SpreadArrayEqTables/ArrayEqTable[@moduleCount='{0}']", mod)).ChildNodes)
                        {
                            float spread = float.Parse(arrayEqRecord.Attributes["spread"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                            int frequency = int.Parse(arrayEqRecord.Attributes["frequency"].Value);
                            float slope = float.Parse(arrayEqRecord.Attributes["slope"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);
                            float gain = float.Parse(arrayEqRecord.Attributes["gain"].Value, NumberStyles.Float, CultureInfo.InvariantCulture);

                            ArrayEqRecord record = new ArrayEqRecord(spread, frequency, slope, gain);

                            arrayEqRecords.Add(record);
                        }
                        // The records are kept in file order; nothing here sorts them by spread.
                        ArrayEqMap[mod] = arrayEqRecords.ToArray();
                    }

                    settingsRead = true;
                }
                catch (Exception)
                {
                    debugWriteLine("Error reading MSA12X.xml settings file", DebugMessageType.Nonmessage);
                }
            }
        }

        /// <summary>
        /// Gets the list of driver Z positions, centered around the midpoint between the first and last
        /// driver of the installed modules.
        /// </summary>
        /// <returns>An array of centered Z coordinate positions for the polynomial calculations.</returns>
        private double[] GetCenteredDriverZPositions()
        {
            // ReadSettings must have succeeded first, and ModuleCount * ChannelsPerModule must not
            // exceed the 36 positions read from the file.
            double[] driverPositions = new double[ActiveConfiguration.ModuleCount * ChannelsPerModule];

            // The midpoint uses only the first and last installed drivers. For example, Z
            // positions of 0 and 2.2 give a centre of 1.1, so the drivers run from -1.1 to 1.1.
            double average = (driverZPos[(ActiveConfiguration.ModuleCount * ChannelsPerModule) - 1] + driverZPos[0]) / 2;

            for (int i = 0; i < (ActiveConfiguration.ModuleCount * ChannelsPerModule); i++)
            {
                driverPositions[i] = driverZPos[i] - average;
            }
            return driverPositions;
        }

        #endregion // Preset XML File Reading Method
    }
}
