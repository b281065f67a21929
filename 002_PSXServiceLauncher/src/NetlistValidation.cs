/*
 * Repairs two kinds of netlist defects in the text and logs one warning for each kind found. The
 * first is a run of semicolons just before a CRLF. The second is a malformed line in the
 * [IP_ADDRESS_TABLE] block, which runs from its header to the first blank line (CRLF CRLF) after
 * it. The header line is kept, and each following line survives only if it matches an entry
 * pattern. Line parsing relies on CRLF endings.
 */
using System;
using System.Text.RegularExpressions;

namespace PSXServiceLauncher
{
    public static class NetlistValidation
    {
        public enum ErrorType { Warning = 0, Error }

        public static string Validate(string netlist)
        {
            // check doubled semicolon
            string validatedNetlist = Regex.Replace(netlist, @";{2,}(?=\r\n)", ";");
            // Example: a line ending ";;;" then CRLF becomes ";" then CRLF; the lookahead leaves
            // the line break in place.
            if (!validatedNetlist.Equals(netlist))
            {
                LogError("Doubled semicolon found in netlist.", ErrorType.Warning);
                netlist = validatedNetlist;
            }
            int idx = -1;
            int last = -1;

            // check invalid ip table
            idx = netlist.IndexOf("[IP_ADDRESS_TABLE]");
            last = idx == -1 ? -1 : netlist.IndexOf("\r\n\r\n", idx);
            if (-1 != idx && -1 != last)
            {
                // Adding 2 keeps the first CRLF of the blank line inside the block, so the last
                // table line stays whole.
                last += 2;
                string ipBlock = netlist.Substring(idx, last - idx);
                // Scanning starts after the header line's CRLF, and the header is copied as is.
                last = ipBlock.IndexOf("\r\n") + 2;
                string validatedBlock = ipBlock.Substring(0, last);
                string line = string.Empty;
                while (last != -1)
                {
                    idx = last;
                    last = ipBlock.IndexOf("\r\n", idx);
                    // The block ends in CRLF, so every line is tested before IndexOf returns -1
                    // and the loop ends.
                    if (last != -1)
                    {
                        last += 2;
                        line = ipBlock.Substring(idx, last - idx);

                        // Keep only entries with a well-formed IP address
                        if (Regex.Match(line, @"\{\d+,\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\};").Success || Regex.Match(line, @"\{\d+,\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\,").Success)
                        {
                            // Matching lines look like {n,a.b.c.d}; or start with {n,a.b.c.d, and
                            // each octet is checked only for one to three digits.
                            validatedBlock += line;
                        }
                    }
                }
                if (!validatedBlock.Equals(ipBlock))
                {
                    LogError("Invalid IP Table addresses found.", ErrorType.Warning);
                    netlist = netlist.Replace(ipBlock, validatedBlock);
                }
            }

            return netlist;
        }
        /// <summary>
        /// Prefixes the message by severity; Validate passes only Warning.
        /// </summary>
        public static void LogError(string message, ErrorType type)
        {
            string logMessage = string.Empty;
            if (type == ErrorType.Warning)
            {
                logMessage = $"WARNING: {message} Error has been corrected.";
            }
            else if (type == ErrorType.Error)
            {
                logMessage = $"ERROR: {message} Fatal error, netlist cannot be corrected.";
            }
            LogWriter.Write(logMessage);
        }
    }
}
