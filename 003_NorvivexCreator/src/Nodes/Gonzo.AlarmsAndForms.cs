/*
 * Tracks alarm and fault state for a Gonzo network node and manages the windows that show it.
 * handle_fault_array decodes each received fault bundle. It compares every byte with the cached
 * faultByteArray and every bit with faultArray, so only changes reach registerFault, and it also
 * derives a per-amp FaultStateType property. registerFault formats a timestamped FAULT or CLEAR
 * line and passes it to AppendToAlarmLog. That method sets _alarmsModified so a later
 * UpdateAlarmsIfNeeded reloads an open AlarmLogForm. Logs fetched from the device replace
 * _alarmLogString and are rewritten to local time, except lines flagged R. Form accessors drop
 * disposed instances, and the Show methods create a form only when none is open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Management.Instrumentation;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;

using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;

using Norvivex.LegoLib;

using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    public partial class Gonzo : NetworkNode
    {
        /// <summary>
        /// Updates FaultColor and raises DeviceAlarmStateChanged only when the assigned value
        /// differs from the stored one, so writing the same flag on every bundle costs nothing.
        /// </summary>
        public bool DeviceAlarmState
        {
            get { return _deviceAlarmState; }
            set
            {
                if (_deviceAlarmState != value)
                {
                    _deviceAlarmState = value;

                    // The color follows the flag first; on PowerShareX any set advanced alarm then
                    // forces red, so clearing the device alarm still leaves the node red while an
                    // advanced alarm remains.
                    if (value)
                        FaultColor = Color.Red;
                    else
                        FaultColor = Color.DarkGray;
                    if (IsPowerShareX)
                    {
                        if (AdvancedAlarmState.Any(val => val))
                        {
                            FaultColor = Color.Red;
                        }
                    }

                    // Raised after FaultColor is updated, so handlers already see the new color.
                    if (DeviceAlarmStateChanged != null)
                        DeviceAlarmStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The change test compares array references, not contents. Writing into the existing array
        /// and assigning it back raises no event and leaves FaultColor alone, while a new array
        /// instance passes the test.
        /// </summary>
        public bool[] AdvancedAlarmState
        {
            get { return _advancedAlarmState; }
            set
            {
                if (_advancedAlarmState != value)
                {
                    _advancedAlarmState = value;
                    // Red when either the device alarm or any advanced bit is set; unlike the
                    // DeviceAlarmState setter, this does not check IsPowerShareX.
                    if (DeviceAlarmState || _advancedAlarmState.Any(val => val))
                        FaultColor = Color.Red;
                    else
                        FaultColor = Color.DarkGray;

                    if (DeviceAlarmStateChanged != null)
                        DeviceAlarmStateChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// When not connected, each read first fetches the log with a count of 0 and replaces the
        /// cached text; when connected it returns whatever RetrieveAlarmLog and the append methods
        /// last left in _alarmLogString.
        /// </summary>
        public string AlarmLogString
        {
            get
            {
                if (!IsConnected)
                {
                    RetrieveAlarmLog(0); // temp get ontheline log, since we are not fully connected. triggered from logform load.
                }

                return _alarmLogString;
            }
        }
        /// <summary>
        /// Replaces _alarmLogString with the device log from IDEForm.Instance.ReceiveAlarmLog,
        /// discarding lines appended locally since the last fetch. Non-PowerShareX logs go through
        /// convertToDST. PowerShareX logs are kept verbatim when proxied via "localhost" and are
        /// otherwise converted from UTC to local time.
        /// </summary>
        public void RetrieveAlarmLog(int receiveLogNum = 0)
        {
            var logString = IDEForm.Instance.ReceiveAlarmLog(this, receiveLogNum);

            if (!IsPowerShareX)
            {
                _alarmLogString = convertToDST(logString);
                return;
            }

            // Reached only for PowerShareX nodes; a proxy host of "localhost" means the text is
            // stored without any time conversion.
            if (IsPowerShareX && ProxyHost.Equals("localhost"))
            {
                _alarmLogString = logString;
                return;
            }

            // The stopwatch only times the conversion for the debug log and has no effect on the
            // stored result.
            var watch = new Stopwatch();
            watch.Start();

            _alarmLogString = ConvertLogDataUtcToLocalTime(logString);

            watch.Stop();
            TimeSpan elapsedTime = watch.Elapsed;
            ApplicationLog.Debug("RetrieveAlarmLog", "ConvertLogDataUtcToLocalTime - Elapsed: " + elapsedTime);
        }

        /// <summary>
        /// Splits on Environment.NewLine and drops empty entries, so a log separated by bare "\n"
        /// stays a single entry. Lines that fail the format check are logged and left out of the
        /// result. Every kept line ends with Environment.NewLine, because it is written with
        /// AppendLine.
        /// </summary>
        private string ConvertLogDataUtcToLocalTime(string logStrings)
        {
            var sb = new StringBuilder();

            var dataArray = logStrings.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var uncoverted in dataArray)
            {
                // Requires a 17-character "HH:mm:ss,MM/dd/yy" stamp, then an A or R flag, a colon
                // and at least one more character. For example, "12:45:56,12/31/23A:FAULT:..."
                // passes, while "err" is dropped here.
                if (Regex.IsMatch(uncoverted, @"^\d\d:\d\d:\d\d,\d\d/\d\d/\d\d[AR]:.+$") == false)
                {
                    ApplicationLog.Debug("Invalid format : " + uncoverted.TrimEnd());
                    continue;
                }

                // Characters 0–16 hold the stamp, and character 17 holds the A/R flag.
                var dstOrUTCDateString = uncoverted.Substring(0, 17);
                var convertedDateString = string.Empty;

                // R-flagged lines are copied unchanged, with no time conversion.
                if(uncoverted.Substring(17, 1).Equals("R"))
                {
                    sb.AppendLine(uncoverted);
                    continue;
                }

                try
                {
                    // "00:00:03,00/00/00" passes the regex but fails TryParseExact on month 00,
                    // which leaves convertedDateString empty and drops the line. Only .DateTime is
                    // used, so AssumeLocal has no effect on the value that ConvertTimeFromUtc
                    // treats as UTC.
                    if (DateTimeOffset.TryParseExact(dstOrUTCDateString, "HH:mm:ss,MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out var utcDateTimeOffset))
                    {
                        // On a machine at a fixed UTC−5, "12:45:56,12/31/23" becomes
                        // "07:45:56,12/31/23A". The appended "A" takes the place of the original
                        // flag character.
                        convertedDateString = (TimeZoneInfo.ConvertTimeFromUtc(utcDateTimeOffset.DateTime, TimeZoneInfo.Local)).ToString("HH:mm:ss,MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture) + "A";
                    }
                }
                catch (SystemException ex)
                {
                    ApplicationLog.Error(ex);
                }

                // A line whose parse failed or threw is omitted rather than passed through.
                if (string.IsNullOrEmpty(convertedDateString) == false)
                {
                    // Substring(18) starts at the colon after the flag, so the rebuilt line is the
                    // new stamp, then "A", then ":FAULT:..." unchanged.
                    sb.AppendLine(convertedDateString + uncoverted.Substring(18));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds a synthetic PowerShareX log with "\r\n" line endings. It mixes valid A lines, one
        /// R line, and lines with text or zero dates that ConvertLogDataUtcToLocalTime would drop.
        /// The two repeated lines are added RECEIVE_LOG_NUM times each.
        /// </summary>
        private string GererateDummyDataForPsxAlarmLog()
        {
            string dummyLogString = "12:45:56,12/31/23A:FAULT:ADC CS5368 ampB I2C err" + "\r\n";
            dummyLogString += "00:00:03,00/00/00A:FAULT:DAC CS4350 ampB(5&6) I2C err" + "\r\n";
            dummyLogString += "errooooooooooooooooooorrrrrrrrrrrrrrrrrr" + "\r\n";
            dummyLogString += "er:er:er,er/er/erA:ERROR:ERRRRRRRRRROOOOOORRRRRRR" + "\r\n";
            dummyLogString += "err" + "\r\n";

            for (int i = 0; i < RECEIVE_LOG_NUM; i++)
            {
                dummyLogString += "12:34:56,11/20/22A:FAULT:DAC CS4350 ampB(5&6) I2C err" + "\r\n";
                dummyLogString += "22:22:33,01/02/21A:FAULT:DAC CS4350 ampB(7&8) I2C err" + "\r\n";
            }
            
            dummyLogString += "03:11:22,05/06/11R:CLEAR:RRRRRRRRRRRRRRR DATA" + "\r\n";
            dummyLogString += "23:56:43,05/06/11A:CLEAR:EHF detected on ch 6" + "\r\n";

            return dummyLogString;
        }

        /// <summary>
        /// Runs convertToDST over three R lines with zero dates and one A line, all separated by
        /// "\n", and discards the result.
        /// </summary>
        private void testConvertToDST()
        {
            string dst_uncorrected_log = "00:00:03,00/00/00R:FAULT:ADC CS5368 ampB I2C err\n";
            dst_uncorrected_log += "00:00:03,00/00/00R:FAULT:DAC CS4350 ampB(5&6) I2C err\n";
            dst_uncorrected_log += "00:00:03,00/00/00R:FAULT:DAC CS4350 ampB(7&8) I2C err\n";
            dst_uncorrected_log += "10:56:43,05/05/11A:CLEAR:EHF detected on ch 6\n";

            convertToDST(dst_uncorrected_log);
        }

        /// <summary>
        /// Rewrites the timestamp of each local-format line through TimeToUTCLocalTime and
        /// getTimeStamp. A line is copied unchanged when it is 17 characters or shorter, flagged R,
        /// contains "Could not connect", or fails to parse.
        /// </summary>
        private string convertToDST(string dst_uncorrected_log)
        {
            DateTime tme = DateTime.Now;
            string dst_corrected_log = "";
            int date_string_length = 17;
            // The split is on '\n' only, so a "\r\n" log keeps a trailing '\r' in each piece. That
            // '\r' travels into new_line_string. A final '\n' also yields one empty piece, which
            // adds an extra '\n' to the output.
            string[] log_array = dst_uncorrected_log.Split('\n');

            foreach (string line in log_array)
            {
                bool is_remote_log = false;

                // The length guard keeps Substring(17, 1) from throwing on short lines such as
                // "err".
                if (line.Length > date_string_length)
                {
                    is_remote_log = line.Substring(17, 1) == "R";
                }

                // All three conditions must hold for conversion; anything else falls to the copy
                // branch at the bottom.
                if (line.Length > date_string_length
                    && !line.Contains("Could not connect")
                    && !is_remote_log)
                {
                    string date_string = line.Substring(0, date_string_length);
                    // Index 18 skips the A/R flag, so getTimeStamp's output is joined directly to
                    // the ':'-prefixed remainder.
                    string new_line_string = line.Substring(date_string_length + 1);
                    bool success = true;

                    try
                    {
                        // ParseExact throws on an invalid stamp such as month 00; the catch logs
                        // the error and turns off conversion for this line only.
                        tme = DateTime.ParseExact(date_string, "HH:mm:ss,MM/dd/yy", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (System.Exception ex)
                    {
                        ApplicationLog.Error(ex);
                        success = false;
                    }

                    if (success)
                    {
                        // getTimeStamp also stamps the lines that registerFault and
                        // registerDigitalAudioWarning create locally, so fetched and generated
                        // lines share one stamp format.
                        tme = TimeToUTCLocalTime(tme);
                        date_string = getTimeStamp(tme);
                        string dst_line = date_string + new_line_string + Environment.NewLine;
                        dst_corrected_log += dst_line;
                    }
                    else
                    {
                        // Failed lines end with '\n' while converted lines end with
                        // Environment.NewLine, so the output can mix both endings.
                        dst_corrected_log += line + '\n';
                    }
                }
                else
                {
                    dst_corrected_log = dst_corrected_log + line + '\n';
                }
            }

            return dst_corrected_log;
        }

        /// <summary>
        /// Every locally generated alarm line enters here. On PowerShareX, messages matching
        /// "amp&lt;digit&gt;_&lt;digit&gt; temp above max" go to thermal-stress aggregation instead
        /// of being stored directly. Other messages are appended and flag the log as modified for
        /// UpdateAlarmsIfNeeded.
        /// </summary>
        private void AppendToAlarmLog(string msg)
        {
            if (IsPowerShareX &&
                Regex.Match(msg, "amp\\d_\\d temp above max").Success) // P3 thermal stress message
            {
                AppendToThermalStressLog(msg);
                return;
            }

            _alarmLogString += msg;
            _alarmsModified = true;
        }

        /// <summary>
        /// Records which amps are under thermal stress in _thermalStressArray. Per-amp messages are
        /// collapsed into one "thermal stress" line when the first amp enters stress and one when
        /// none remain. A null array drops the message entirely.
        /// </summary>
        private void AppendToThermalStressLog(string msg)
        {
            if (_thermalStressArray == null)
                return;

            // For "...:FAULT:amp1_2 temp above max\r\n", taking the text from "amp" and trimming
            // gives "amp1_2 temp above max". Removing "amp" and " temp above max" then leaves
            // "1_2".
            string pattern = msg.Substring(msg.IndexOf("amp")).
                                Trim().
                                Replace("amp", "").
                                Replace(" temp above max", "");

            // Text that is not at least a "d_d" pair is stored as the raw message instead of being
            // aggregated.
            if (pattern.Length < 3 || !pattern.Contains("_"))
            {
                _alarmLogString += msg;
                _alarmsModified = true;
            }
            else
            {
                bool is_initial = false;
                // The state is decided by "FAULT" appearing anywhere in the message; registerFault
                // writes either FAULT or CLEAR.
                bool is_fault = msg.Contains("FAULT");
                string[] arr = pattern.Split('_');
                foreach (string str in arr)
                {

                    int int_str;

                    // Amp numbers are 1-based, so "1_2" touches indexes 0 and 1. A number of 0, or
                    // one above the array length, throws IndexOutOfRangeException.
                    if (int.TryParse(str, out int_str))
                    {
                        if (is_fault)
                        {
                            // is_initial is set only when no amp is stressed yet when the first
                            // number is processed; later numbers in the same message see a
                            // non-zero count but cannot reset it.
                            if (_thermalStressArray.Count(x => x) == 0)
                                is_initial = true;
                            _thermalStressArray[int_str - 1] = true;
                        }
                        else
                            _thermalStressArray[int_str - 1] = false;
                    }
                }
                // Starting all clear, FAULT amp1_2 writes a thermal stress line. A later FAULT
                // amp3_4 writes nothing. CLEAR amp1_2 writes nothing while amps 3 and 4 remain,
                // and CLEAR amp3_4 writes the clearing line. A CLEAR that arrives when everything
                // is already clear also writes a line.
                if ((is_fault && is_initial && _thermalStressArray.Any(x => x))
                    || (!is_fault && _thermalStressArray.All(x => !x)))
                {
                    // Keeps everything before "amp", which is the stamp and the FAULT/CLEAR label,
                    // and replaces the amp detail with "thermal stress".
                    string msgTemp = msg.Substring(0, msg.IndexOf("amp")) + "thermal stress" + Environment.NewLine;
                    _alarmLogString += msgTemp;
                    _alarmsModified = true;
                    ApplicationLog.Debug(msgTemp);
                }
            }
        }
        /// <summary>
        /// Clears the flag even when no log form is open, so a form opened later is not reloaded by
        /// this call.
        /// </summary>
        public void UpdateAlarmsIfNeeded ()
        {
            if (_alarmsModified)
            {
                _alarmsModified = false;
                if (AlarmLogForm != null && !AlarmLogForm.IsDisposed)
                    AlarmLogForm.LoadAlarmLog();
            }
        }

        /// <summary>
        /// Reads the byte as two's complement: 0x7F gives 127, 0x80 gives -128 and 0xFF gives 127 -
        /// 128 = -1.
        /// </summary>
        private int byteToInt (byte val)
        {
            const byte mask = 0x7f;
            const byte bit8 = 0x80;
            int int_val = 0;

            int_val = val & mask;

            if ((val & bit8) != 0)
                int_val -= 128;

            return int_val;
        }

        /// <summary>
        /// Reverses bit order within fixed groups, and the result is used only in debug text.
        /// Indexes 0–31 map to 31–0, and 32–63 are reversed within that range. From 64 on, each
        /// group of eight is reversed.
        /// </summary>
        private int remapFaultIndex (int original_index)
        {
            // Examples: 0 maps to 31, and 40 maps to 63 - 40 + 32 = 55.
            if (original_index < 32)
                return (31 - original_index);
            if (original_index < 64)
                return (63 - original_index + 32);

            // For 130: osc_index 66 gives amp 9, then osc 2, reversed to 5, and ampFrom is 64 + 64
            // = 128, so the result is 133. For 64 the result is 71.
            int start_index = 64;
            int ampFrom;
            int osc_index = original_index - start_index;
            int amp = osc_index / 8 + 1;
            int osc = osc_index - (amp - 1) * 8;
            osc = 7 - osc;
            ampFrom = start_index + (amp - 1) * 8;
            return (ampFrom + osc);
        }

        /// <summary>
        /// Appends one record per call to SystemMonitorLog_&lt;LabelString&gt;.txt in the
        /// application startup folder, using ASCII. It reads valueArray indexes 0 and 6–9, so the
        /// array needs at least ten entries.
        /// </summary>
        private void logSystemStatus (int[] valueArray)
        {
            string log_path = Application.StartupPath + "\\SystemMonitorLog_" + LabelString + ".txt";
            bool append_to_existing = true;
            TextWriter log_writer = null;
            DateTime currentTime = DateTime.Now;

            // When the file does not exist yet, it is created instead of appended to, and a header
            // naming the device type and creation time is written before the first record.
            if (!File.Exists(log_path))
            {
                append_to_existing = false;
                string device_name = GetDeviceTypeString();
                log_writer = new StreamWriter(log_path, append_to_existing, Encoding.ASCII);

                log_writer.WriteLine("//");
                log_writer.WriteLine("// System Monitor Log for CSD 3.0 " + device_name + " (" + LabelString + "}; [creation: " + currentTime.ToShortDateString() + " : " + currentTime.ToShortTimeString() + "]");
                log_writer.WriteLine("");
            }
            else
            {
                log_writer = new StreamWriter(log_path, append_to_existing, Encoding.ASCII);
            }

            // Each record is a date and time line followed by tab-indented readings.
            log_writer.WriteLine(currentTime.ToShortDateString() + "\t" + currentTime.ToLongTimeString());
            log_writer.WriteLine("\tAC Current\t\t\t" + valueArray[0]);
            log_writer.WriteLine("\tAC Digital Board Temperature\t" + valueArray[6]);
            log_writer.WriteLine("\tFan 1 PWM value (0-99%)\t\t" + valueArray[7]);
            log_writer.WriteLine("\tFan 2 PWM value (0-99%)\t\t" + valueArray[8]);
            log_writer.WriteLine("\tFan 3, 4 PWM value (0-99%)\t" + valueArray[9]);

            log_writer.Close();
        }

        /// <summary>
        /// Returns the raw device log fetched with a count of 0. It applies no time conversion and
        /// does not update _alarmLogString.
        /// </summary>
        public string GetAlarmLog ()
        {
            return IDEForm.Instance.ReceiveAlarmLog(this, 0);
        }

        private void registerFault (int fault_index, bool value)
        {
            // Note that it is always a good strategy to not overload the device when it is
            // sending a bunch of information.  In Gonzo, when a fault occurs, the device periodically
            // sends the fault index in a bundle data structure.  In other words, we need to be prepared
            // that we will parse the fault information every 500ms, and also occassionally we
            // will receive a duplicate fault index data.  We should filter the fault information
            // that we already writen to debug log and alarm log.

            if (fault_index == 30)
            {
                // Fault index 30 is reported as a digital audio input warning rather than as a
                // FAULT/CLEAR line.
                registerDigitalAudioWarning(fault_index, value);
                return;
            }

            string debug_text = "";
            string fault_text = "";
            string fault_state = "";

            fault_text = getFaultString(fault_index);

            // Indexes with no fault text are ignored without any debug output.
            if (fault_text == "")
                return;

            // The remapped index appears only in the debug text; faultArray and getFaultString use
            // the original index.
            int remapped_fault = remapFaultIndex(fault_index);

            if (value)
            {
                debug_text = "ON  fault index [" + remapped_fault + "], device: " + LabelString;
                fault_state = "FAULT";
            }
            else
            {
                debug_text = "OFF fault index [" + remapped_fault + "], device: " + LabelString;
                fault_state = "CLEAR";
            }

            ApplicationLog.Debug(debug_text);
            ApplicationLog.Debug(fault_text + "\n");

            // The stamp comes from the local clock; the stored line reads "<stamp>:
            // FAULT:<text>\r\n" or "<stamp>: CLEAR:<text>\r\n".
            DateTime tme = DateTime.Now;
            string dst_corrected_log = getTimeStamp(tme);
            string dst_line = dst_corrected_log + ": " + fault_state + ":" + fault_text + "\r\n";

            AppendToAlarmLog(dst_line);
        }

        /// <summary>
        /// Writes "&lt;stamp&gt;:User Warning: ..." with no FAULT or CLEAR label, using the same
        /// timestamp path as registerFault.
        /// </summary>
        public void registerDigitalAudioWarning(int fault_index, bool value)
        {
            string debug_text = "";
            string warning_text = "";

            int remapped_fault = remapFaultIndex(fault_index);

            if (value)
            {
                debug_text = "ON  fault index [" + remapped_fault + "], device: " + LabelString;
                warning_text = "User Warning: Digital Audio Input loss detected";
            }
            else
            {
                debug_text = "OFF fault index [" + remapped_fault + "], device: " + LabelString;
                warning_text = "User Warning: Digital Audio Input returned";
            }
            ApplicationLog.Debug(debug_text);
            ApplicationLog.Debug(warning_text + "\n");

            DateTime tme = DateTime.Now;
            string dst_corrected_log = getTimeStamp(tme);
            string dst_line = dst_corrected_log + ":" + warning_text + "\r\n";

            AppendToAlarmLog(dst_line);
        }

        /*
        * Helper functions to Check if the forms are opened.
        */
        public bool CompositeInputFormOpen()
        {
            // True only while the input form exists and has not been disposed after closing.
            return (InputCompositeForm != null && !InputCompositeForm.IsDisposed);
        }

        public bool CompositeOutputFormOpen()
        {
            return (OutputCompositeForm != null && !OutputCompositeForm.IsDisposed);
        }

        /// <summary>
        /// Sends each channel's meter readings to the matching gonzoDriverProtect entry as [peak,
        /// RMS, total, output level], plus clip on PowerShareX. The loop runs over
        /// outputLevelValues.Length, so the other arrays and gonzoDriverProtect need at least that
        /// many entries.
        /// </summary>
        public void UpdateLimiterForms (float[] outputLevelValues, float[] limiterPeakValues, float[] limiterRMSValues, float[] limiterTotalValues, float[] limiterClipValues)
        {
            // With no driver-protect entries there is nothing to update.
            if (gonzoDriverProtect.Length == 0)
                return;

            // One buffer is reused for every channel, so each UpdateMeterValues call receives the
            // same array instance, overwritten for the next channel.
            float[] limiterValue = IsPowerShareX ? new float[5] : new float[4];

            for (int i = 0; i < outputLevelValues.Length; i++)
            {
                limiterValue[0] = limiterPeakValues[i];
                limiterValue[1] = limiterRMSValues[i];
                limiterValue[2] = limiterTotalValues[i];
                limiterValue[3] = outputLevelValues[i];
                if (IsPowerShareX)
                    limiterValue[4] = limiterClipValues[i];

                gonzoDriverProtect[i].UpdateMeterValues(limiterValue);
            }
        }

        // Methods for Composite forms to call.
        public void UpdateCompositeInputForm (float[] inputLevelValues)
        {
            ((GonzoInputForm)InputCompositeForm).UpdateLevelValues(inputLevelValues);
        }

        /// <summary>
        /// Adds limiterProtectionValues into limiterTotalValues in place, so the caller's array
        /// holds the sums afterward. The protection array must be at least as long as the totals.
        /// </summary>
        public void UpdateCompositeOutputForm (float[] outputLevelValues, float[] outputPeakVoltageValues, float[] outputRmsVoltageValues, float[] limiterProtectionValues, float[] limiterTotalValues)
        {
            for (int i = 0; i < limiterTotalValues.Length; i++)
            {
                limiterTotalValues[i] += limiterProtectionValues[i];
            }

            OutputCompositeForm.UpdateLevelValues(outputLevelValues);
            // The composite form has one volts field a channel; it shows the RMS voltage.
            OutputCompositeForm.UpdateVoltageValues(outputRmsVoltageValues);
            // The limit indicators receive the summed totals, not the raw limiter totals.
            OutputCompositeForm.SetLimitIndicators(limiterTotalValues);
            if(IsPowerShareX)
                OutputCompositeForm.UpdateFaultFormAdvancedAlarm();
        }

        /// <summary>
        /// Each target is optional and updated only when present; the mixer refreshes its input
        /// labels after the backup strategy status changes.
        /// </summary>
        public void UpdateBackupStrategyActiveStatusValues(int[] activeStatusValues)
        {
            if (backupStrategy != null)
            {
                backupStrategy.UpdateActiveStatusValues(activeStatusValues);
            }

            if (summingMixer != null)
            {
                summingMixer.SetInputLabelStrings();
            }
        }

        /// <summary>
        /// Reading returns null once the form has been disposed, so callers can test for null
        /// without checking IsDisposed.
        /// </summary>
        public virtual LoadMonitorForm LoadMonitorForm
        {
            get
            {
                if (_loadMonitorForm != null && _loadMonitorForm.IsDisposed)
                    _loadMonitorForm = null;

                return _loadMonitorForm;
            }
            set
            {
                _loadMonitorForm = value;
            }
        }

        /// <summary>
        /// Passes response code 0 to the open load monitor; nothing happens when the form is
        /// closed.
        /// </summary>
        public void LoadSweepFinished()
        {
            if (_loadMonitorForm != null && !_loadMonitorForm.IsDisposed)
                _loadMonitorForm.HandleLoadTestResponse(0);
        }

        /// <summary>
        /// Reuses a live form or creates one owned by the IDE window. The channel index is applied
        /// on every call, so an already open form switches channels before it is shown and brought
        /// to the front.
        /// </summary>
        public void ShowLoadMonitorForm(int channelIndex)
        {
            if (!CanOpen())
                return;

            if (_loadMonitorForm == null || _loadMonitorForm.IsDisposed)
            {
                _loadMonitorForm = new LoadMonitorForm(this)
                {
                    Owner = IDEForm.Instance
                };

                // The form's closing is routed to OnCompositeFormClosed, as it is for the other
                // forms opened here.
                _loadMonitorForm.Closed += OnCompositeFormClosed;
            }

            _loadMonitorForm.SetChannelIndex(channelIndex);
            _loadMonitorForm.InProgressInitialization = false;

            _loadMonitorForm.Show();
            _loadMonitorForm.Activate();
        }


        protected void OnMenuToggleStandby(object sender, EventArgs args)
        {
            ToggleStandby();
        }

        protected void OnMenuViewAlarmLog(object sender, EventArgs args)
        {
            ShowAlarmLogForm();
        }

        protected void OnMenuClearAlarms(object sender, EventArgs args)
        {
            ClearAlarms(true, true);
        }

        protected void OnMenuSetupAlarms(object sender, EventArgs args)
        {
            ShowFaultOutputForm();
        }

        protected void OnMenuAlarmFaultPanel(object sender,EventArgs args)
        {
            // Any open detail form is closed first, so the Show that follows reopens it through
            // alarmSetupDetail.
            ForceClosePsxAlarmSetupForm();
            ShowPSXAlarmSetupDetailForm();
        }

        public virtual AutoStandbyForm AutoStandbyForm
        {
            get
            {
                if (_autoStandbyForm != null && _autoStandbyForm.IsDisposed)
                    _autoStandbyForm = null;

                return _autoStandbyForm;
            }
            set
            {
                _autoStandbyForm = value;
            }
        }

        /// <summary>
        /// Reuses a live auto-standby form or creates one owned by the IDE window; nothing opens
        /// when CanOpen refuses.
        /// </summary>
        public void ShowAutoStandbyForm()
        {
            if (!CanOpen())
                return;

            if (_autoStandbyForm == null || _autoStandbyForm.IsDisposed)
            {
                var autoStandbyForm = new AutoStandbyForm(this)
                {
                    Owner = IDEForm.Instance
                };

                _autoStandbyForm = autoStandbyForm;

                _autoStandbyForm.Closed += OnCompositeFormClosed;
            }

            _autoStandbyForm.Show();
            _autoStandbyForm.Activate();
        }

        /// <summary>
        /// Closes the form only when it exists and is not disposed, so calling this with no form
        /// open is harmless.
        /// </summary>
        public void ForceCloseAutoStandbyForm()
        {
            if (_autoStandbyForm != null && !_autoStandbyForm.IsDisposed)
            {
                _autoStandbyForm.Close();
            }
        }

        public virtual FaultOutputForm FaultOutputForm
        {
            get
            {
                if (_faultOutputForm != null && _faultOutputForm.IsDisposed)
                    _faultOutputForm = null;

                return _faultOutputForm;
            }
            set
            {
                _faultOutputForm = value;
            }
        }

        /// <summary>
        /// Reuses a live fault output form or creates one owned by the IDE window; nothing opens
        /// when CanOpen refuses.
        /// </summary>
        public void ShowFaultOutputForm()
        {
            if (!CanOpen())
                return;

            if (_faultOutputForm == null || _faultOutputForm.IsDisposed)
            {
                var faultOutputForm = new FaultOutputForm(this)
                {
                    Owner = IDEForm.Instance
                };

                _faultOutputForm = faultOutputForm;

                _faultOutputForm.Closed += OnCompositeFormClosed;
            }

            _faultOutputForm.Show();
            _faultOutputForm.Activate();
        }

        public void ForceCloseFaultOutputForm()
        {
            if (_faultOutputForm != null && !_faultOutputForm.IsDisposed)
            {
                _faultOutputForm.Close();
            }
        }

        public virtual PSXAlarmSetupDetailForm PSXAlarmSetupDetailForm
        {
            get
            {
                if (_psxAlarmSetupDetailForm != null && _psxAlarmSetupDetailForm.IsDisposed)
                    _psxAlarmSetupDetailForm = null;

                return _psxAlarmSetupDetailForm;
            }
            set
            {
                _psxAlarmSetupDetailForm = value;
            }
        }

        /// <summary>
        /// Unlike the other forms, this one is opened by alarmSetupDetail.Open(). It is captured
        /// afterward only when NodeForm is a PSXAlarmSetupDetailForm, and no Closed handler is
        /// attached. Nothing happens when alarmSetupDetail is null.
        /// </summary>
        public void ShowPSXAlarmSetupDetailForm()
        {
            if (!CanOpen())
                return;

            if (alarmSetupDetail != null)
            {
                alarmSetupDetail.Open();
                if (alarmSetupDetail.NodeForm != null && alarmSetupDetail.NodeForm is PSXAlarmSetupDetailForm)
                {
                    _psxAlarmSetupDetailForm = (PSXAlarmSetupDetailForm)alarmSetupDetail.NodeForm;
                    _psxAlarmSetupDetailForm.Owner = IDEForm.Instance;
                }
            }
        }

        public void ForceClosePsxAlarmSetupForm()
        {
            if (_psxAlarmSetupDetailForm != null && !_psxAlarmSetupDetailForm.IsDisposed)
            {
                _psxAlarmSetupDetailForm.Close();
            }
        }

        public void AddPSXAlarmSetupDetail()
        {
            if (!IsPowerShareX)
                return;

            // The node type is looked up by its full type name; a missing entry means nothing is
            // added.
            NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.PSXAlarmSetupDetail");

            if (nodeInfo == null)
                return;

            // A failed cast yields null and nothing is added; a created node is initialized before
            // it joins the composite view's document.
            var newNode = CreateInstance(nodeInfo, this) as PSXAlarmSetupDetail;
            if (newNode != null)
            {
                newNode.InitializeNode();
                CompositeView.GraphDoc.Add(newNode);
            }
        }

        /// <summary>
        /// Works like AddPSXAlarmSetupDetail, but also assigns an ID from GetUsableNodeID padded to
        /// six digits, for example 42 becomes "000042". Non-PowerShareX nodes get nothing.
        /// </summary>
        public void AddGlobalSettings()
        {
            if (IsPowerShareX)
            {
                NodeInfo nodeInfo = IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo("Norvivex.Creator.Nodes.GlobalSettings");

                if (nodeInfo == null)
                    return;

                var newNode = CreateInstance(nodeInfo, this) as GlobalSettings;
                if (newNode != null)
                {
                    newNode.InitializeNode();
                    var nodeID = IDEForm.Instance.GetUsableNodeID();
                    var nodeIDString = nodeID.ToString("000000");
                    newNode.NodeID = nodeIDString;
                    CompositeView.GraphDoc.Add(newNode);
                }
            }
        }

        public virtual AlarmLogForm AlarmLogForm
        {
            get
            {
                if (_alarmLogForm != null && _alarmLogForm.IsDisposed)
                    _alarmLogForm = null;

                return _alarmLogForm;
            }
            set
            {
                _alarmLogForm = value;
            }
        }

        /// <summary>
        /// Reuses a live alarm log form or creates one owned by the IDE window, then shows and
        /// activates it.
        /// </summary>
        public void ShowAlarmLogForm()
        {
            if (!CanOpen())
                return;

            if (_alarmLogForm == null || _alarmLogForm.IsDisposed)
            {
                _alarmLogForm = new AlarmLogForm(this)
                {
                    Owner = IDEForm.Instance
                };
                _alarmLogForm.Closed += OnCompositeFormClosed;
            }

            _alarmLogForm.Show();
            _alarmLogForm.Activate();
        }

        /// <summary>
        /// Asks for confirmation, then tells the device to erase its log and fetches it again,
        /// which replaces _alarmLogString. PowerShareX fetches pass RECEIVE_LOG_NUM and others pass
        /// 0.
        /// </summary>
        public void ClearAlarmLog()
        {
            DialogResult result;

            result = MessageBox.Show("This will erase the alarm log stored in " + this.LabelString + ".  Continue?", "Erase Log", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.No)
                return;

            SendClearAlarmLog();
            if (IsPowerShareX)
            {
                RetrieveAlarmLog(RECEIVE_LOG_NUM);
                return;
            }
            RetrieveAlarmLog(0);
        }

        /// <summary>
        /// receive bundle data to handle faults, device state and advanced alarms
        /// </summary>
        /// <param name="faultByteData"></param>
        public void handle_fault_array(byte[] faultByteData)
        {
            int faultByteDataLength = faultByteData.Length;
            bool update_device_composite = true;
            bool amp_fault_state = false;

            // Bit 0x80 of byte 46 sets DeviceAlarmState. The main path reads bytes 16–31, 46 and
            // 47; system monitor mode also reads 32–42 and 48–55, so the bundle then needs at
            // least 56 bytes.
            byte oscMeter = faultByteData[46];
            byte oscMask8 = 0x80;
            byte off_bit8 = 0;

            off_bit8 = (byte)(oscMeter & oscMask8);
            // Assigning on every bundle is fine, because the setter ignores unchanged values.
            DeviceAlarmState = off_bit8 != 0;

            // fault active state
            int activeStateAddress = 47;
            // Byte 47 is cached in faultByteArray[16], just past the sixteen fault bytes. Its bits
            // map to fault indexes 128–135 most significant bit first: 0x80 is 128 and 0x01 is
            // 135.
            int start_index = 128; 
            int offset = 16;
            // Comparing the whole byte first skips unchanged bundles. The per-bit comparison with
            // faultArray then registers only transitions, which filters the repeats the
            // registerFault note describes.
            if (faultByteArray[offset] != faultByteData[activeStateAddress])
            {
                var bits = new bool[8];
                byte oscMask = 0x80;
                byte faultByteData47 = faultByteData[activeStateAddress];
                for (int activeBit = 0; activeBit < 8; activeBit++)
                {

                    bits[activeBit] = (oscMask & faultByteData47) != 0;

                    int bitIndex = start_index + activeBit;
                    if (bits[activeBit] != faultArray[bitIndex])
                    {
                        registerFault(start_index + activeBit, bits[activeBit]);
                        faultArray[bitIndex] = bits[activeBit];
                    }

                    // Shifts the mask right one bit for the next index.
                    oscMask /= 2;
                }

                faultByteArray[offset] = faultByteData47;
            }

            // fault data seems to have two bytes - msb is indicating amp, lsb indicating osc #)
            offset = 16;
            // Walks bundle bytes 16–31, cached in faultByteArray[0..15]. Bytes with i of 8 to 15
            // are per-amp bytes: amp_num is i - 7, so i = 8 updates "out1FaultState".
            for (int i = 0; i < 16; i++)
            {
                // An unchanged byte registers no faults. For an amp byte whose low six bits (0x3F)
                // are all clear, the cached DSP error bits in faultByteArray[2] and [3] still
                // decide TempAmpMuted or NoAlarm. Those entries were refreshed earlier in this
                // same pass, because i runs upward.
                if (faultByteArray[i] == faultByteData[offset + i])
                {
                    if (i > 7 && update_device_composite)
                    {
                        int amp_num = i - 7;
                        string fault_state_str = "out" + amp_num + "FaultState";
                        var prop_fault_state = GetProperty(fault_state_str);

                        if (prop_fault_state != null)
                        {
                            FaultStateType prop_state = (FaultStateType)prop_fault_state.GetValue();
                            string dbg_str = "";
                            int bit_chk = 0x3F;
                            byte oscMaskMixDsp = (byte)bit_chk;
                            // The state is reset to NoAlarm only when the stored value is
                            // non-zero, which avoids redundant SetValue calls.
                            bool chked = (prop_state != 0);
                            if ((faultByteData[offset + i] & oscMaskMixDsp) == 0)
                            {
                                // Amps 1–2 use bit 0x40 of faultByteArray[3], amps 3–4 use 0x80 of
                                // [3], amps 5–6 use 0x01 of [2], and amps 7–8 use 0x02 of [2]. A
                                // clear bit ends this iteration through continue.
                                if (amp_num == 1 || amp_num == 2)
                                {
                                    if ((faultByteArray[3] & 0x40) != 0)
                                    {
                                        prop_state = FaultStateType.TempAmpMuted;
                                        dbg_str = "DSP Error bit 6";
                                    }
                                    else
                                    {
                                        if(chked)
                                            prop_fault_state.SetValue(FaultStateType.NoAlarm);
                                        continue;
                                    }
                                }

                                if (amp_num == 3 || amp_num == 4)
                                {
                                     if ((faultByteArray[3] & 0x80) != 0)
                                     {
                                        prop_state = FaultStateType.TempAmpMuted;
                                        dbg_str = "DSP Error bit 7";
                                    }
                                    else
                                    {
                                        if (chked)
                                            prop_fault_state.SetValue(FaultStateType.NoAlarm);
                                        continue;
                                    }
                                        
                                }
                                
                                if (amp_num == 5 || amp_num == 6)
                                {
                                     if ((faultByteArray[2] & 0x1) != 0)
                                    {
                                        prop_state = FaultStateType.TempAmpMuted;
                                        dbg_str = "DSP Error bit 8";
                                    }
                                    else
                                    {
                                        if (chked)
                                            prop_fault_state.SetValue(FaultStateType.NoAlarm);
                                        continue;
                                    }
                                }

                                if (amp_num == 7 || amp_num == 8)
                                {
                                    if ((faultByteArray[2] & 0x2) != 0)
                                    {
                                        prop_state = FaultStateType.TempAmpMuted;
                                        dbg_str = "DSP Error bit 9";
                                    }
                                    else
                                    {
                                        if (chked)
                                            prop_fault_state.SetValue(FaultStateType.NoAlarm);
                                        continue;
                                    }
                                }
                                // Reached only when the matching DSP bit is set, because amp_num
                                // is always 1–8 here and every branch continues when its bit is
                                // clear.
                                prop_state = FaultStateType.TempAmpMuted;
                                ApplicationLog.Debug("Setting Fault State on channel " + amp_num + " to " + prop_state + "; The bit is " + dbg_str);
                                prop_fault_state.SetValue(FaultStateType.TempAmpMuted);

                                amp_fault_state = true;
                            }
                        }
                    }

                    // Unchanged bytes stop here and skip the decode-and-store path below.
                    continue;
                }
                else
                {
                    // decoding & saving the fault message
                    // handle 8 bits individually
                    var bits = new bool[8];
                    // Bits are read most significant first into fault index 8 * i + bit; for
                    // example, i = 9 with mask 0x20 (bit 2) gives index 74.
                    byte oscMask = 0x80;

                    for (int bit = 0; bit < 8; ++bit)
                    {
                        bits[bit] = (oscMask & faultByteData[offset + i]) != 0;

                        // check to see if the bit was asserted before.
                        int bitIndex = 8 * i + bit;
                        if (bits[bit] != faultArray[bitIndex])
                        {
                            registerFault(bitIndex, bits[bit]);
                            faultArray[bitIndex] = bits[bit];
                        }

                        oscMask /= 2;
                    }

                    // The cache is updated only after every bit has been compared against the
                    // previous state.
                    faultByteArray[i] = faultByteData[offset + i];

                    // One state is chosen per amp by checking bits in the order 0x01, 0x04, 0x08,
                    // 0x10, 0x20, 0x02; 0x06 gives I2tEnergySensed, not HiImpedanceOnOutput. With
                    // none of these set, the cached DSP bit decides TempAmpMuted, and otherwise
                    // the state is NoAlarm.
                    if (i >= 8)
                    {
                        int amp_num = i - 7;
                        string fault_state_str = "out" + amp_num + "FaultState";
                        FaultStateType prop_state = FaultStateType.NoAlarm;
                        string dbg_str = "";

                        // Note that a device can assert multiple problems at the same time.
                        // We have distinct attribute for each of faults.
                        if ((faultByteData[offset + i] & 0x01) != 0)
                        {
                            prop_state = FaultStateType.OverCurrProtectEnabled;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else if ((faultByteData[offset + i] & 0x04) != 0)
                        {
                            prop_state = FaultStateType.I2tEnergySensed;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else if ((faultByteData[offset + i] & 0x08) != 0)
                        {
                            prop_state = FaultStateType.VoltageDiffSensed;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else if ((faultByteData[offset + i] & 0x10) != 0)
                        {
                            prop_state = FaultStateType.DCVoltageSensed;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else if ((faultByteData[offset + i] & 0x20) != 0)
                        {
                            prop_state = FaultStateType.ExcessiveHiFreq;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else if ((faultByteData[offset + i] & 0x02) != 0)
                        {
                            prop_state = FaultStateType.HiImpedanceOnOutput;
                            dbg_str = string.Format("{0:X2}", faultByteData[offset + i]);
                        }
                        else
                        {
                            if (amp_num == 1 || amp_num == 2)
                            {
                                if ((faultByteArray[3] & 0x40) != 0)
                                {
                                    prop_state = FaultStateType.TempAmpMuted;
                                    dbg_str = "DSP Error bit 6";
                                }
                            }

                            if (amp_num == 3 || amp_num == 4)
                            {
                                if ((faultByteArray[3] & 0x80) != 0)
                                {
                                    prop_state = FaultStateType.TempAmpMuted;
                                    dbg_str = "DSP Error bit 7";
                                }
                            }

                            if (amp_num == 5 || amp_num == 6)
                            {
                                if ((faultByteArray[2] & 0x1) != 0)
                                {
                                    prop_state = FaultStateType.TempAmpMuted;
                                    dbg_str = "DSP Error bit 8";
                                }
                            }

                            if (amp_num == 7 || amp_num == 8)
                            {
                                if ((faultByteArray[2] & 0x2) != 0)
                                {
                                    prop_state = FaultStateType.TempAmpMuted;
                                    dbg_str = "DSP Error bit 9";
                                }
                            }
                        }
                        // Logged whenever an amp byte changes, even if the chosen state matches
                        // the stored one; dbg_str is empty for NoAlarm.
                        ApplicationLog.Debug("Setting Fault State on channel " + amp_num + " to " + prop_state + "; The byte is x" + dbg_str);

                        if (update_device_composite)
                        {
                            // properties that are dependent on other properties should
                            // not be updated, as PS is already taking care of that for us.
                            if (isDependent(amp_num) == false)
                            {
                                // no need to update, if the state has not changed
                                CreatorProperty prop_fault_state = GetProperty(fault_state_str);

                                if (prop_fault_state != null)
                                {
                                    if ((FaultStateType)prop_fault_state.GetValue() != prop_state)
                                    {
                                        prop_fault_state.SetValue(prop_state);
                                    }
                                }
                            }

                            if (amp_fault_state == false && prop_state != 0)
                                amp_fault_state = true;
                        }
                    }
                }
            }

            // The status decoding below runs only in system monitor mode.
            if (!IDEForm.Instance.IsSystemMonitorMode)
                return;

            // The counter is incremented on every monitored bundle, but the status form is
            // refreshed only when the incremented value is exactly 0.
            ++BundleCountReceived;
            if (BundleCountReceived == 0)
            {
                if (GonzoSystemStatusForm != null)
                {
                    // Values 0–6 come from bytes 32–38 and values 7–9 from bytes 40–42, which
                    // skips byte 39. Each is read as a signed byte.
                    int[] statusValues = new int[14];

                    for (int i = 0; i < 7; i++)
                        statusValues[i] = byteToInt(faultByteData[i + 32]);

                    int j = 0;
                    for (int i = 7; i < 10; i++)
                        statusValues[i] = byteToInt(faultByteData[j++ + 40]);
                    
                    j = 0;
                    // Values 10–13 are byte pairs from 48–55, high byte first, each half
                    // sign-extended by byteToInt. Bytes 0x01, 0x2C give 256 + 44 = 300, while
                    // 0x01, 0x90 give 256 - 112 = 144.
                    for (int i = 10; i < 14; i++)
                    {
                        byte v1 = faultByteData[j++ + 48];
                        int int_val = byteToInt(v1);
                        byte v2 = faultByteData[j++ + 48];
                        statusValues[i] = byteToInt(v2) + int_val * 256;
                    }

                    // The form receives the fourteen decoded values together in one call.
                    var statusFormInstance = GonzoSystemStatusForm;
                    statusFormInstance.UpdateStatus(statusValues);
                }
            }
        }
    }
}
