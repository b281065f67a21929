/*
 * Walks the key=value lines of an ESPModulesInfo net list in one forward pass and hands each
 * parsed entry to the owning NetworkNode through SetESPModulesInfo. Each call also passes the
 * analog slot count and variable-analog flag that Initialize fetches from the owner. All phases
 * share one NetInfoIterator, so each phase resumes where the previous one stopped. The iterator
 * starts invalid, so ResolvePrePSLs has to run before the other phases can do anything; it stops
 * on the first entry whose node name begins with PSL. ResolvePSLs or SkipPSLs then consumes that
 * run of PSL entries, and ResolvePostPSLs handles the rest through the end.
 */
using System;
using System.Collections.Generic;
using Norvivex.Creator.Net;

namespace Norvivex.Creator.Nodes.Devices;

public class ESPModulesInfoResolver
{
    public NetworkNode Owner { get; private set; }

    ESPModulesInfo info;
    NetInfoIterator infoIterator;
    /// <summary>
    /// Filled by Initialize. Until then they stay 0 and false, and they are passed unchanged to
    /// every SetESPModulesInfo call.
    /// </summary>
    private int analogSlots = 0;
    private bool usesVariableAnalog = false;
    public ESPModulesInfoResolver(NetworkNode inOwner, ESPModulesInfo inInfo)
    {
        info = inInfo;
        if (info != null && info.NetList != null)
            infoIterator = new NetInfoIterator(info.NetList);
        Owner = inOwner;
    }


    public void Initialize() 
    {
        if (info == null || info.NetList == null)
            return;

        Owner.OnInitializeESPModulesInfoResolver(info, out analogSlots, out usesVariableAnalog);
    }

    /// <summary>
    /// Runs doAction on the current entry and advances only while it returns true. A false return
    /// leaves the iterator on the entry that ended the phase, so the next phase starts on that
    /// entry. Does nothing if the iterator has never been advanced or has run past the last line.
    /// </summary>
    private void WhileIteratorValid(Func<NetInfoIterator,bool> doAction)
    {
        if (info == null || info.NetList == null || infoIterator.IsValid == false)
            return;

        do
        {
        } while (doAction(infoIterator) && infoIterator.Next());


    }

    public void ResolvePSLs()
    {
        WhileIteratorValid((iter) => {
            if (IsPslInfo(iter.NodeName) == false)
                return false;

            Owner.SetESPModulesInfo(iter, analogSlots, usesVariableAnalog);
            return true; 
        });
    }
    public static bool IsPslInfo(string nodeName)
    {
        return nodeName.StartsWith("PSL");
     }

    public void SkipPSLs()
    {
        WhileIteratorValid((iter) =>
        {
            return IsPslInfo(iter.NodeName);
        });
    }
    public void ResolvePostPSLs()
    {
        WhileIteratorValid((iter) => {
            Owner.SetESPModulesInfo(iter, analogSlots, usesVariableAnalog);
            return true;
        });
    }

    /// <summary>
    /// Resolves the info before the first PSL entry and stops at the start of the PSL info
    /// </summary>
    public void ResolvePrePSLs()
    {
        if (info == null || info.NetList == null)
            return;

        // Advances before reading, so the first parsable line is consumed here. On a PSL entry the
        // loop breaks with the iterator still on that entry. If there is no PSL entry, the
        // iterator ends invalid and the later phases do nothing.
        while (infoIterator.Next())
        {
            if (IsPslInfo(infoIterator.NodeName))
                break;

            Owner.SetESPModulesInfo(infoIterator, analogSlots, usesVariableAnalog);
        }
    }


}

public class NetInfoIterator
{
    private System.Collections.Generic.IEnumerator<string> at;

    public bool IsValid { get; private set; }
    public string NodeName { get; private set; }
    public string NodeID { get; private set; }
    public string Label { get; private set; }
    public string Key { get; private set; }
    public string Value { get; private set; }

    public NetInfoIterator(IEnumerable<string> netInfo)
    {
        at = netInfo.GetEnumerator();
        IsValid = false;

        NodeID = null;
        Value = null;
    }

    /// <summary>
    /// Returns false if invalid, true if valid and successful
    /// </summary>
    public bool Next()
    {
        string tstr;
        string[] parts;
        string key;
        int valueStart;
        int valueEnd;
        // Skips lines until one parses fully. For example, ABC{lbl}(12)=5 gives NodeName ABC,
        // Label lbl, NodeID 000012 and Value 5.
        for (;;)
        {
            if (at.MoveNext() == false)
            {
                IsValid = false;
                Key = null;
                Label = null;
                NodeID = null;
                NodeName = null;
                Value = null;
                return false;
            }

            tstr = at.Current;

            if (tstr.IndexOf("=") == -1)
                continue;

            // The limit of 2 keeps any further '=' characters inside the value.
            parts = tstr.Split("=".ToCharArray(), 2);

            if (parts.Length != 2)
                continue;

            key = parts[0];
            {
                int keyStart = key.IndexOf("{");
                int keyEnd = key.LastIndexOf("}");

                if (keyStart == -1) continue;
                if (keyEnd <= keyStart) continue;


                NodeName = key.Substring(0, keyStart);
                Label = key.Substring(keyStart + 1, keyEnd - keyStart - 1);

                valueStart = key.LastIndexOf("(");
                valueEnd = key.LastIndexOf(")");
                if (valueStart == -1) continue;
                if (valueEnd <= valueStart) continue;
                break;
            }
        }

        string nodeid = key.Substring(valueStart + 1, valueEnd - valueStart - 1);

        // The text 10,4 is not an integer, so for SLOT10 it is mapped to 10, which gives 000010.
        if (NodeName.Equals("SLOT10") && nodeid.Equals("10,4"))
            nodeid = "10";

        // Zero-pads to six digits. Id text that is not an integer makes int.Parse throw.
        NodeID = int.Parse(nodeid).ToString("000000");


        Key = parts[0];
        Value = parts[1];
        IsValid = true;
        return true;

    }
}
