/*
 * Reads the autorun file, splits it into netlists at a fixed separator line, passes each one
 * through NetlistValidation and returns the non-blank results in file order. A missing file is
 * rethrown as FileNotFoundException. Other I/O errors, and any other exception, are wrapped in
 * ApplicationException with the cause kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PSXServiceLauncher
{
    public static class NetlistDeserializer
    {
        private const string Separator = "### NETLIST SEPARATOR ###";

        public static List<string> DeserializeNetlists(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    throw new FileNotFoundException("Netlist file not found.", filePath);
                }

                string fileContent = File.ReadAllText(filePath);

                // RemoveEmptyEntries drops empty pieces, for example when the file starts with the
                // separator; pieces made only of whitespace survive here and are skipped by the
                // loop below.
                string[] parts = fileContent.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);

                // Scans the first piece line by line for a CSPFILENAME= entry, strips surrounding
                // quotes from its value and stops at the first match.
                using (StringReader reader = new StringReader(parts[0]))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.StartsWith("CSPFILENAME=", StringComparison.OrdinalIgnoreCase))
                        {
                            string trimmedCSPFilePath = line.Substring("CSPFILENAME=".Length).Trim('"');
                            break;
                        }
                    }
                }

                List<string> netlists = new List<string>();
                foreach (string netlistString in parts)
                {
                    string trimmedNetlist = netlistString.Trim();
                    if (!string.IsNullOrEmpty(trimmedNetlist))
                    {
                        // Validation may rewrite the text, and the rewritten version is the one
                        // returned.
                        trimmedNetlist = NetlistValidation.Validate(trimmedNetlist);
                        netlists.Add(trimmedNetlist);
                    }
                }
                return netlists;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (IOException ex)
            {
                throw new ApplicationException("Error occurred while reading the netlist file.", ex);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("An unexpected error occurred during netlist deserialization.", ex);
            }
        }
    }
}
