/*
 * Builds and tracks "custom pages" for device nodes: each page is a fixed row of four field slots
 * that point at a node's controls, plus a title taken from the node's labels. A node is registered
 * with AddPageInfo; CreatePageInfo then lays out zero or more pages for it from its concrete type
 * and TypeNumber, and those pages are appended to one flat list. That flat list is what Count and
 * GetPageInfo(int) index, in the order the nodes were registered. Label changes on a registered
 * node retitle its pages. Every add, remove, rebuild or retitle then raises PageInfoChanged so
 * listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Devices;

namespace Norvivex.Creator.Nodes.Devices
{
    /// <summary>
    /// One page of up to controlFieldCount field slots belonging to a single node; a node can own
    /// several such pages.
    /// </summary>
    public class DuploCustomPageInfo
    {
        /// <summary>
        /// targetNode must not be null, because UpdatePageTitle reads its OwnerDSP and LabelString
        /// straight away.
        /// </summary>
        public DuploCustomPageInfo(AbstractNode targetNode, int controlFieldCount)
        {
            OwnerNode = targetNode;
            // All slots start as null, and any slot the layout code does not set stays null, so
            // consumers must expect gaps (for example slot 0 of a type-0 signal generator page).
            FieldInfo = new DuploCustomFieldInfo[controlFieldCount];
            // The title is computed once here and is only refreshed when UpdatePageTitle is called
            // again, which the manager does on label changes.
            UpdatePageTitle();
        }
        public DuploCustomFieldInfo[] FieldInfo { get; private set; }
        public AbstractNode OwnerNode { get; private set; }
        public string PageTitle { get; private set; } 

        /// <summary>
        /// An out-of-range index returns null, the same as an empty slot, so callers cannot tell
        /// the two apart.
        /// </summary>
        public DuploCustomFieldInfo GetFieldInfo(int fieldIndex)
        {
            if (fieldIndex < 0 || fieldIndex >= FieldInfo.Length) { return null; }
            return FieldInfo[fieldIndex];
        }
        /// <summary>
        /// Out-of-range indexes are silently ignored rather than throwing; the Input/Output layout
        /// relies on this when a negative pin index reaches it.
        /// </summary>
        public void SetFieldInfo(int fieldIndex, DuploCustomFieldInfo fieldInfo)
        {
            if (fieldIndex < 0 || fieldIndex >= FieldInfo.Length) { return; }
            FieldInfo[fieldIndex] = fieldInfo;
        }
        /// <summary>
        /// Rebuilds the title from scratch so repeated calls do not accumulate text.
        /// </summary>
        public void UpdatePageTitle()
        {
            PageTitle = "";
            // With a DSP labelled "A" and a node labelled "B", the result is "A : B"; without an
            // owning DSP it is just "B".
            if (OwnerNode.OwnerDSP != null) { PageTitle += OwnerNode.OwnerDSP.LabelString + " : "; }
            PageTitle += OwnerNode.LabelString;
        }
    }

    /// <summary>
    /// Keeps the set of registered nodes and the flattened list of all their pages in step, and
    /// notifies listeners after each change.
    /// </summary>
    public class DuploCustomPageManager
    {
        /// <summary>
        /// Flat list of pages across all registered nodes, grouped by node in registration order;
        /// positions in this list are the page indexes used by GetPageInfo(int).
        /// </summary>
        private readonly List<DuploCustomPageInfo> pageInfoList = new List<DuploCustomPageInfo>();
        /// <summary>
        /// Registered nodes, each at most once; a node stays here even if its type produced no
        /// pages, so RebuildPageInfo can regenerate its pages later.
        /// </summary>
        private readonly List<AbstractNode> pageOwnerNodeList = new List<AbstractNode>();

        /// <summary>
        /// Counts pages, not nodes; one parametric EQ can contribute up to nine.
        /// </summary>
        public int Count { get { return pageInfoList.Count; } }

        public delegate void PageManagerEventHandler(object sender, EventArgs args);
        /// <summary>
        /// Raised with empty EventArgs after every successful change; listeners re-read pages
        /// rather than receiving details.
        /// </summary>
        public event PageManagerEventHandler PageInfoChanged;

        #region [PUBLIC MEHTOD]
        //-----------------------------------------------------
        // 페이지 등록
        //-----------------------------------------------------
        private static List<DuploCustomPageInfo> CreatePageInfo(AbstractNode node)
        {
            // A null node or a node of any type not matched below yields an empty list, which
            // callers add harmlessly.
            List<DuploCustomPageInfo> pageInfoList = new List<DuploCustomPageInfo>();
            if (node == null)
            {
                return pageInfoList;
            }

            // Number of field slots per page; every page below is created with this size, so slot
            // indexes 0 to 3 are valid.
            int ONE_NODE_MAX = 4;

            DuploCustomPageInfo pageInfo;

            #region [Crossover]
            // The type checks are an else-if chain, so only the first matching type is laid out.
            if (node is Crossover)
            {
                // A crossover with TypeNumber 3 gets no pages at all, and then also never receives
                // retitling in OnLabelValueChanged because GetPageInfo finds nothing.
                if (node.TypeNumber == 3)
                {
                    return pageInfoList;
                }
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("lowType", "L Type", "lowMute", "L Mute"));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("lowFreq", "L Freq", "lowPolarity", "L Pol"));
                pageInfoList.Add(pageInfo);

                // Page count grows with TypeNumber: 0 gives low and high (2 pages), 1 adds the
                // first mid page (3), and 2 or any value other than 3 above that also adds the
                // second (4).
                if (node.TypeNumber > 0)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("mid1Type1", "Mlw Type", "mid1Mute", "M Mute"));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("mid1Freq1", "Mlw Freq", "mid1Polarity", "M Pol"));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("mid1Type2", "Mup Tpye", null, null));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("mid1Freq2", "Mup Freq", null, null));
                    pageInfoList.Add(pageInfo);
                }

                if (node.TypeNumber > 1)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("mid2Type1", "HMlw Type", "mid2Mute", "HM Mute"));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("mid2Freq1", "HMlw Freq", "mid2Polarity", "HM Pol"));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("mid2Type2", "HMup Type", null, null));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("mid2Freq2", "HMup Freq", null, null));
                    pageInfoList.Add(pageInfo);
                }

                // The high page is added last so it always follows any mid pages in the flat list.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("highType", "H Type", "highMute", "H Mute"));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("highFreq", "H Freq", "highPolarity", "H Pol"));
                pageInfoList.Add(pageInfo);
            }
            #endregion

            #region [GraphicEQ]
            else if (node is GraphicEQ)
            {
                // Thirty-one bands are split four per page in ascending frequency order, giving
                // eight pages; only the first two constructor arguments are set for these fields.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq00020", "20Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq00025", "25Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq00031", "31.5Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq00040", "40Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq00050", "50Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq00063", "63Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq00080", "80Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq00100", "100Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq00125", "125Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq00160", "160Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq00200", "200Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq00250", "250Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq00315", "315Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq00400", "400Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq00500", "500Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq00630", "630Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq00800", "800Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq01000", "1000Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq01250", "1250Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq01600", "1600Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq02000", "2000Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq02500", "2500Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq03150", "3150Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq04000", "4000Hz", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq05000", "5000Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq06300", "6300Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq08000", "8000Hz", null, null));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("freq10000", "10000Hz", null, null));
                pageInfoList.Add(pageInfo);

                // The last page holds only three bands, so slot 3 stays null.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq12500", "12500Hz", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("freq16000", "16000Hz", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq20000", "20000Hz", null, null));
                pageInfoList.Add(pageInfo);
            }
            #endregion

            #region [ToneCEQ]
            else if (node is ToneCEQ)
            {
                // One page with three gain fields, each paired with a bypass control; slot 3 stays
                // null.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("low", "LW Gain", "bypassLow", "LBypass"));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("mid", "MD Gain", "bypassMid", "MBypass"));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("high", "HI Gain", "bypassHigh", "HBypass"));
                pageInfoList.Add(pageInfo);
            }
            #endregion

            #region [ParametricEQ]
            else if (node is ParametricEQ)
            {
                // Each band page uses the same slot layout: frequency, Q, gain (with its bypass
                // pair), then band type.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq1", "B1 Freq", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW1", "B1 Q", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain1", "B1 Gain", "gain1", "B1Byps"));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type1", "Band1Type", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq2", "B2 Freq", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW2", "B2 Q", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain2", "B2 Gain", "gain2", "B2Byps"));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type2", "Band2Type", null, null));
                pageInfoList.Add(pageInfo);

                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq3", "B3 Freq", null, null));
                pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW3", "B3 Q", null, null));
                pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain3", "B3 Gain", "gain3", "B3Byps"));
                pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type3", "Band3Type", null, null));
                pageInfoList.Add(pageInfo);

                // Bands are added in pairs by TypeNumber: 0 gives bands 1 to 3 (3 pages), 1 gives
                // 5, 2 gives 7, and 3 or more gives all 9.
                if (node.TypeNumber > 0)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq4", "B4 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW4", "B4 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain4", "B4 Gain", "gain4", "B4Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type4", "Band4Type", null, null));
                    pageInfoList.Add(pageInfo);

                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq5", "B5 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW5", "B5 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain5", "B5 Gain", "gain5", "B5Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type5", "Band5Type", null, null));
                    pageInfoList.Add(pageInfo);
                }

                if (node.TypeNumber > 1)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq6", "B6 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW6", "B6 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain6", "B6 Gain", "gain6", "B6Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type6", "Band6Type", null, null));
                    pageInfoList.Add(pageInfo);

                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq7", "B7 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW7", "B7 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain7", "B7 Gain", "gain7", "B7Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type7", "Band7Type", null, null));
                    pageInfoList.Add(pageInfo);
                }

                if (node.TypeNumber > 2)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq8", "B8 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW8", "B8 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain8", "B8 Gain", "gain8", "B8Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type8", "Band8Type", null, null));
                    pageInfoList.Add(pageInfo);

                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("freq9", "B9 Freq", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("QBW9", "B9 Q", null, null));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("gain9", "B9 Gain", "gain9", "B9Byps"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("type9", "Band9Type", null, null));
                    pageInfoList.Add(pageInfo);
                }
            }
            #endregion

            #region [Gain]
            else if (node is Gain)
            {
                // A single page with only slot 0 filled.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("level", "Level", "mute", "Mute"));
                pageInfoList.Add(pageInfo);
            }
            #endregion

            #region [Delay]
            else if (node is Delay)
            {
                // The first page's slots fill with TypeNumber: 0 sets only slot 0, 1 sets slots 0
                // and 1, and 2 or more sets all four.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("time1", "1DelyTime", "bypass1", "1Bypas"));
                if (node.TypeNumber > 0)
                {
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("time2", "2DelyTime", "bypass2", "2Bypas")); 
                }
                if (node.TypeNumber > 1)
                {
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("time3", "3DelyTime", "bypass3", "3Bypas"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("time4", "4DelyTime", "bypass4", "4Bypas"));
                }
                // The first page is added even when only one slot is filled, so a delay always
                // contributes at least one page.
                pageInfoList.Add(pageInfo);

                // TypeNumber 3 or more adds a second full page for delays 5 to 8, giving eight in
                // total.
                if (node.TypeNumber > 2)
                {
                    pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("time5", "5DelyTime", "bypass5", "5Bypas"));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("time6", "6DelyTime", "bypass6", "6Bypas"));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("time7", "7DelyTime", "bypass7", "7Bypas"));
                    pageInfo.SetFieldInfo(3, new DuploCustomFieldInfo("time8", "8DelyTime", "bypass8", "8Bypas"));
                    pageInfoList.Add(pageInfo);
                }
            }
            #endregion

            #region [Sgenerator]
            else if (node is SGenerator)
            {
                // One page is always added, whatever TypeNumber is; a value other than 0, 1 or 2
                // leaves every slot null.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                // For TypeNumber 0 the level sits in slot 1 and slot 0 is left empty, unlike types
                // 1 and 2, which fill slots 0 and 1.
                if (node.TypeNumber == 0)
                {
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("level", "Level", "mute", "Mute"));
                    pageInfo.SetFieldInfo(2, new DuploCustomFieldInfo("freq", "FREQ", null, null));
                }
                if (node.TypeNumber == 1)
                {
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("noiseType", "NoiseType", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("level", "Level", "mute", "Mute"));
                }
                if (node.TypeNumber == 2)
                {
                    pageInfo.SetFieldInfo(0, new DuploCustomFieldInfo("speedType", "Speed", null, null));
                    pageInfo.SetFieldInfo(1, new DuploCustomFieldInfo("level", "Level", "mute", "Start/Stop"));
                }
                pageInfoList.Add(pageInfo);
            }
            #endregion

            #region [Input]
            else if (node is Input)
            {
                // The single field is placed at the slot matching the pin, so pins 0 to 3 land in
                // slots 0 to 3.
                int pinIndex = (node as Input).PinIndex;
                // Clamps any larger pin index to the last slot: pin 6 steps down to 3. A negative
                // index skips the loop and is then dropped by SetFieldInfo, leaving an all-empty
                // page.
                while (pinIndex >= ONE_NODE_MAX)
                {
                    pinIndex--;
                }
                // Each input node gets its own one-field page; inputs on different pins do not
                // share a page.
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(pinIndex, new DuploCustomFieldInfo("level", "Level", "mute", "Mute"));
                pageInfoList.Add(pageInfo);
            }
            #endregion
            #region [Output]
            else if (node is Output)
            {
                // Same clamping and placement as the Input branch: pin 5 ends up in slot 3.
                int pinIndex = (node as Output).PinIndex;
                while (pinIndex >= ONE_NODE_MAX)
                {
                    pinIndex--;
                }
                pageInfo = new DuploCustomPageInfo(node, ONE_NODE_MAX);
                pageInfo.SetFieldInfo(pinIndex, new DuploCustomFieldInfo("level", "Level", "mute", "Mute"));
                pageInfoList.Add(pageInfo);
            }
            #endregion

            // Pages are returned in display order; callers append them as a block, which keeps a
            // node's pages contiguous in the flat list.
            return pageInfoList;
        }

        /// <summary>
        /// Discards every page and regenerates them from the registered nodes in registration
        /// order, so changes to a node's TypeNumber are picked up here and not before.
        /// </summary>
        public void RebuildPageInfo()
        {
            // The owner list and label subscriptions are kept, so no resubscription is needed
            // after clearing.
            pageInfoList.Clear();
            foreach (var node in pageOwnerNodeList)
            {
                pageInfoList.AddRange(CreatePageInfo(node));
            }
            // Raised even when nothing changed, for example when no nodes are registered.
            if (PageInfoChanged != null)
            {
                PageInfoChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Registers a node once: duplicates and null are ignored without raising the event.
        /// </summary>
        public void AddPageInfo(AbstractNode node)
        {
            if (node == null)
            {
                return;
            }

            // This guard also prevents subscribing OnLabelValueChanged twice, which would retitle
            // and notify twice per label change.
            if (pageOwnerNodeList.Contains(node))
            {
                return;
            }

            // New pages go to the end of the flat list, so existing page indexes are unchanged by
            // an add.
            pageInfoList.AddRange(CreatePageInfo(node));
            pageOwnerNodeList.Add(node);
            // The subscription lives until RemovePageInfo, which is the only place it is undone.
            node.LabelValueChanged += new CreatorPropertyEventHandler(OnLabelValueChanged);

            if (PageInfoChanged != null)
            {
                PageInfoChanged(this, new EventArgs());
            }
        }
        
        /// <summary>
        /// The owning node is taken from the changed property's OwnerObject rather than from
        /// sender.
        /// </summary>
        private void OnLabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.Property == null)
            {
                return;
            }

            // Every page owned by the node is retitled here. For example, a four-page crossover
            // gets the new title on all four of its pages.
            DuploCustomPageInfo pageInfo = GetPageInfo(args.Property.OwnerObject as AbstractNode);
            // Nodes that own no pages stop here, so no PageInfoChanged is raised for them.
            if (pageInfo == null)
            {
                return;
            }
            // GetPageInfo only returns the node's first page, so all pages with the same owner are
            // searched for here.
            foreach (var page in pageInfoList.Where(p => p.OwnerNode == pageInfo.OwnerNode))
            {
                page.UpdatePageTitle();
            }

            if (PageInfoChanged != null)
            {
                PageInfoChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Unregistered and null nodes are ignored without raising the event.
        /// </summary>
        public void RemovePageInfo(AbstractNode node)
        {
            if (node == null)
            {
                return;
            }

            if (pageOwnerNodeList.Contains(node) == false)
            {
                return;
            }

            // ToList takes a snapshot first, because removing from pageInfoList while enumerating
            // the live Where query would throw an InvalidOperationException.
            var removePageInfoList = pageInfoList.Where(pageInfo => pageInfo.OwnerNode == node).ToList();
            foreach (var pageInfo in removePageInfoList)
            {
                pageInfoList.Remove(pageInfo);
            }
            // Pages after the removed block shift down, so page indexes held by callers can point
            // at different pages after this call.
            pageOwnerNodeList.Remove(node);

            // A new delegate of the same target and method compares equal, so this removes the
            // handler added in AddPageInfo.
            node.LabelValueChanged -= new CreatorPropertyEventHandler(OnLabelValueChanged);

            if (PageInfoChanged != null)
            {
                PageInfoChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Returns the first page owned by the node, or null when the node is null, unregistered or
        /// has no pages.
        /// </summary>
        public DuploCustomPageInfo GetPageInfo(AbstractNode node)
        {
            if (node == null)
            {
                return null;
            }

            return pageInfoList.FirstOrDefault(pageInfo => pageInfo.OwnerNode == node);
        }
        /// <summary>
        /// Indexes the flat page list across all nodes; any index outside 0 to Count - 1 returns
        /// null instead of throwing.
        /// </summary>
        public DuploCustomPageInfo GetPageInfo(int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= pageInfoList.Count)
            {
                return null;
            }
            return pageInfoList[pageIndex];
        }
        #endregion

    }
}
