using System;
using System.IO;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.PanelObjects.Timers;

using Norvivex.LegoLib;

using Timer = Norvivex.Creator.PanelObjects.Timers.Timer;

namespace Norvivex.Creator.General
{
    /**
     * This class is used to automate the generation of test netlist files for providing
     * as Baseline test data for topology regression testing (NetList Optimization Test).
     * It is used to generate netlist files by traversing the file path and recursively 
     * invoking OPEN on each .csp file found in the space; The generated netlist files 
     * are saved for each network DSP, also after recalling each parameter set.
     */

    class AutoTest
    {
        /*
         * This method is used to generate netlist for the entire test folder.
         * It will dump netlist files for each of the .csp files found at the directory structure.
         */
        public void dumpNetListsForEntireTestSuite()
        {
            // Every method in this class works on the project currently open in IDEForm.Instance,
            // and opening test files replaces it.
            string topoTopDir = "C:\\Documents and Settings\\testuser\\Desktop\\NetList Optimization Test Suites\\Regressions";
            string resultsDir = "C:\\temp";
            DateTime now = DateTime.Now;
            // Month and day are not zero-padded; for example, month 3 gives "-3-".
            string timeStamp = "(" + now.Year + "-" + now.Month + "-" + now.Day + ")";
            resultsDir += "\\NetList Results " + timeStamp;

            string prefix = null;
            int RENAME_LIMIT = 100;
            if (Directory.Exists(resultsDir))
            {
                // Tries "_v2" through "_v100". Once "_v101" would be needed, the message is shown
                // and nothing is dumped.
                int renameIndex = 2;
                string tempResultDir = resultsDir + "_v" + renameIndex;

                while (Directory.Exists(tempResultDir))
                {
                    tempResultDir = resultsDir + "_v" + (++renameIndex);

                    if (renameIndex > RENAME_LIMIT)
                    {
                        ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance,
                                                                    "MaxNetlists",
                                                                    "ControlSpace Designer",
                                                                    MessageBoxButtons.OK,
                                                                    MessageBoxIcon.None,
                                                                    false, null, false);

                        return;
                    }
                }

                // Sets name of new (non-overwritten) test results folder.
                resultsDir = tempResultDir;
            }
            if (!Directory.Exists(resultsDir))
            {
                Directory.CreateDirectory(resultsDir);
            }

            prefix = "";
            string dutResult = dumpNetListFolder(topoTopDir, resultsDir, prefix);

            System.IO.TextWriter twErr = null;
            try
            {
                twErr = new StreamWriter((resultsDir + "\\ErrorLog.txt"), false, IDEForm.Instance.Encoding);

                // Makes the returned result relative by cutting off the results folder portion of the string.
                string resultDir = resultsDir + "\\";
                // Removes the results-folder prefix so the log lists paths relative to it.
                dutResult = dutResult.Replace(resultDir, "");

                // Consolidate spaces between entries in all result string.
                int len = dutResult.Length;

                // One Replace pass can leave pairs behind: "\r\n\r\n\r\n" becomes "\r\n\r\n". The
                // loop repeats until the length stops changing.
                while (true)
                {
                    dutResult = dutResult.Replace("\r\n\r\n", "\r\n");
                    int len2 = dutResult.Length;

                    if (len == len2)
                    {
                        //didn't change.  All clear!
                        break;
                    }

                    len = len2;
                }

                twErr.WriteLine(dutResult);
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
            finally
            {
                // The writer is closed even when writing fails.
                if (twErr != null) twErr.Close();
            }
        }

        /*
         * This method is used to generate netlist for the entire test folder.
         * It will dump netlist files for each of the .csp files found at the directory structure.
         */
        public string dumpNetListFolder(string testDirectory,
                                        string resultsDirectory,
                                        string prefix)
        {
            bool doPsetRecall = true;
            bool addTimeStamp = false;
            // Each recursion level adds two spaces, indenting the log lines by folder depth.
            prefix = prefix + "  ";
            string dutResult = "";

            // We don't use a regexp here but do same thing using simple .csp compare.
            string[] fileEntries = Directory.GetFiles(testDirectory);
            foreach (string fileName in fileEntries)
            {
                // Substring test, so any name containing ".csp" anywhere matches.
                if (fileName.Contains(".csp"))
                {
                    // Leaves the file name with its leading separator, so the results tree mirrors
                    // the test tree.
                    string trimmedPath = fileName.Replace(testDirectory, "");
                    string dirName = resultsDirectory + trimmedPath;

                    ApplicationLog.Debug(prefix + ">> OPEN file: (" + fileName + "); resultsDirectory: (" + resultsDirectory + ")");

                    try
                    {
                        // A failed open is logged and the file is skipped without dumping.
                        IDEForm.Instance.DoFileOpen(fileName);
                    }
                    catch (Exception e)
                    {
                        ApplicationLog.Error(e);
                        continue;
                    }

                    // dirName still ends in ".csp"; dumpNetLists strips it to form the output
                    // folder.
                    dutResult += dumpNetLists(doPsetRecall, addTimeStamp, dirName);
                }
            }

            string[] testDirectories = Directory.GetDirectories(testDirectory);
            foreach (string dir in testDirectories)
            {
                string trimmedPath = dir.Replace(testDirectory, "");
                string newResultDir = resultsDirectory + trimmedPath;

                // Subfolders are processed after this folder's files, each into the matching
                // results subfolder.
                dutResult += dumpNetListFolder(dir, newResultDir, prefix);
            }

            return dutResult;
        }

        /*
         * Simplified access to dump route operations without having to params.
         */
        public void dumpNetLists(bool doPsetRecall)
        {
            bool addTimeStamp = true; // for regression, added a timestamp for now to prevent over writing files
            // A null file name makes the output go next to the open project file.
            dumpNetLists(doPsetRecall, addTimeStamp, null);
        }

        /*
         * This is semi-private entry point to netlist dump procedure. 
         * It should not be called directly. Use access functions to expose access. 
         */
        public string dumpNetLists(bool doPsetRecall, bool addTimeStamp, string resultFileName)
        {
            string ipAddressStr;
            string dutResult = "";
            string resultDirName;

            //  Combines the dir path with file path to make file path unique in the file system.
            if (resultFileName == null)
            {
                // Fallback used when no project file is set.
                resultDirName = "C:\\temp\\dummyFileName.csp";

                if (IDEForm.Instance.ProjectFileFullName != null)
                {
                    resultDirName = IDEForm.Instance.ProjectFileFullName;
                }
            }
            else
            {
                resultDirName = resultFileName;
            }
            // Strips ".csp" anywhere in the path; for example, "Room.csp" becomes a "Room" folder.
            resultDirName = resultDirName.Replace(".csp", "");

            if (addTimeStamp)
            {
                DateTime now = DateTime.Now;
                string timeStamp = "(" + now.Year + "-" + now.Month + "-" + now.Day + ")";

                // timeStamp already has parentheses, so the folder name has doubled ones, like
                // "NetLists ((y-m-d))".
                resultDirName += "\\NetLists (" + timeStamp + ")";

                if (Directory.Exists(resultDirName))
                {
                    // The same "_v2" to "_v100" scheme as in dumpNetListsForEntireTestSuite.
                    int renameIndex = 2;
                    string tempResultDir = resultDirName + "_v" + renameIndex;
                    int RENAME_LIMIT = 100;

                    while (Directory.Exists(tempResultDir))
                    {
                        tempResultDir = resultDirName + "_v" + (++renameIndex);

                        if (renameIndex > RENAME_LIMIT)
                        {
                            ErrorMessageFactory.Instance.ShowMessage(IDEForm.Instance,
                                                                        "MaxNetlists",
                                                                        "ControlSpace Designer",
                                                                        MessageBoxButtons.OK,
                                                                        MessageBoxIcon.None,
                                                                        false, null, false);

                            return "";
                        }
                    }

                    // Sets name of new (non-overwritten) test results folder.
                    resultDirName = tempResultDir;
                }

            }

            if (!Directory.Exists(resultDirName))
            {
                Directory.CreateDirectory(resultDirName);
            }

            // The snapshot gives the same node list to the base dump and to every parameter-set
            // dump.
            NetworkNode[] allNetNode = IDEForm.Instance.GetAbstractNodes<NetworkNode>().ToArray();

            foreach (NetworkNode dsp in allNetNode)
            {
                ipAddressStr = dsp.IPAddress;
                // One file per DSP, named by its IP address with no extension.
                string dspDirName = resultDirName + "\\" + ipAddressStr;
                dumpNetListForDSP(dsp, dspDirName);
            }

            if (doPsetRecall)
            {
                // Walk the Parameter Sets
                foreach (ParameterSet pset in IDEForm.Instance.ProjectParamSets)
                {
                    // Only parameter sets for which HasRemote is true are recalled and dumped.
                    if (pset.HasRemote())
                    {
                        // Call PSET recall - do not wait it's OK!
                        pset.DoRecall();

                        // Dump all DSP netlists after the recall!
                        string psetDirName = resultDirName + "\\ParameterSet_" + pset.Index;

                        if (!Directory.Exists(psetDirName))
                        {
                            Directory.CreateDirectory(psetDirName);
                        }

                        // walk the network DSP to get configuration of 'setting' DSP index.
                        foreach (NetworkNode dsp in allNetNode)
                        {
                            ipAddressStr = dsp.IPAddress;  // could use actual DSP index, but might not be populated...
                            string dspDirName = psetDirName + "\\" + ipAddressStr;
                            dumpNetListForDSP(dsp, dspDirName);
                        }
                    }
                }
            }

            return dutResult;
        }

        /*
         * This method will dump the States of any DUTs in the current project
         */
        public string getDUTState()
        {
            // Returns entries like " P1 G2 T5", each with a leading space, or "" when none match.
            string dutResult = "";

            // Walk the Parameter Sets
            foreach (ParameterSet pset in IDEForm.Instance.ProjectParamSets)
            {
                if (pset.HasRemote() && pset.DUTResult == true)
                {
                    // add this result!
                    dutResult += " P" + pset.Index;
                }
            }

            // Walk the GROUPS! too!
            foreach (Group group in IDEForm.Instance.ProjectGroups)
            {
                if (group.HasRemote() && group.DUTResult == true)
                {
                    // add this result!
                    dutResult += " G" + group.Index;
                }
            }

            // Walk the Timers! too!
            foreach (Timer timer in IDEForm.Instance.ProjectTimers)
            {
                if (timer.HasRemote() && timer.DUTResult == true)
                {
                    // add this result!
                    dutResult += " T" + timer.Index;
                }
            }

            return dutResult;
        }

        /*
         * This method will write the specified DSP netlist to the file system
         */
        public void dumpNetListForDSP(NetworkNode dsp, string fileName)
        {
            System.IO.TextWriter twErr = null;
            try
            {
                // Overwrites any existing file. Errors are logged and not rethrown.
                twErr = new StreamWriter(fileName, false, IDEForm.Instance.Encoding);
                string result = dsp.SerializeNetList(dsp.Properties);

                twErr.WriteLine(result);
            }
            catch (Exception e)
            {
                ApplicationLog.Error(e);
            }
            finally
            {
                if (twErr != null) twErr.Close();
            }
        }
    }
}
