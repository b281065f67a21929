/*
 * Models a scheduled timer in the project: it holds a repeat schedule (TimeRepeat) and links to
 * processing nodes, presets and parameter sets. It shows itself in the tree view, opens a date
 * dialog and a context menu, and raises instance events when it is renamed, rescheduled or its
 * links change. It also raises static context events for recall, clear and active requests. It
 * reads and writes itself as a "timer" XML element whose "repeat" and "pm" children are read back
 * by reflection. TimeRepeat stores a pattern and a list of base times, compares them to the
 * minute, and renders them as display text or as a brace-delimited schedule string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Norvivex.Creator.View;
using Norvivex.Creator.General;
using Norvivex.Creator.Presets;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Timers
{
    /// <summary>
    /// Timer class which has following features
    /// 1. Serializeable to a project XML file
    /// 2. Dbclickable to show a dialog 
    /// 3. Be able to popup a menu 
    /// 4. Owner Objects like a preset and paras can be added or removed. 
    ///    The altered objects would have a event negotiation
    /// 5. Timers maintain alloweds list
    /// 
    /// 
    /// 
    /// Emtpy Version SDS Timer
    /// Version, 9;
    /// 
    /// Contents
    /// Data as Above
    /// 
    /// EndSection;
    /// * 
    /// Updated 02/20/2009
    /// The old timer class's object table has some flaw becaue
    /// it references various objects stored by other independent classes which may create
    /// Object table memory domain problem and would not be serializeable all in once.
    /// Morever, the old timer class has too many strange dependancy. It would be stronger to
    /// use the linkobject table. This change would prevent possible memory problem between
    /// other instances of the timer objects when the users need to link the timer objects
    /// including scene objects 
    /// </summary>
    public class Timer : PanelObject 
    {
        /// <summary>
        /// Hides the base class PREFIX with "new", so which value is seen depends on whether the
        /// reference is typed as Timer or as PanelObject.
        /// </summary>
        new public static readonly string PREFIX = "TIMER";

        /// <summary>
        /// These events are static, so one subscription receives requests from every timer; the
        /// handler gets the timer that raised the request.
        /// </summary>
        public static event TimerContextEventHandler TimerRecallContext;
        public static event TimerContextEventHandler TimerClearContext;
        public static event TimerContextEventHandler TimerActiveContext;

        // Since left hashtable should be used in an inheritted class, set the hashtable
        // that DLL can access
        private Hashtable actions = new Hashtable();  // uses parent events
        /// <summary>
        /// Null means no schedule has been set yet; the tree view, context menu, date dialog and
        /// linking all check this.
        /// </summary>
        private TimeRepeat timeRepeat = null;
        /// <summary>
        /// Cached dialog; it is rebuilt only when it is missing or disposed.
        /// </summary>
        private DateForm dateForm = null;
        /// <summary>
        /// Shared by all timers and built lazily on first use by InitConnectableNodeTypes.
        /// </summary>
        protected static ArrayList connectableTypeList = null;

        #region Class Events

        /// <summary>
        /// Instance events, raised only when at least one handler is attached; action events carry
        /// the linked object and its property model.
        /// </summary>
        public event TimerEventHandler TimerActionAdded;
        public event TimerEventHandler TimerActionRemoved;
        public event TimerEventHandler TimerActionChanged;
        public event TimerEventHandler TimerCreated;
        public event TimerEventHandler TimerDeleted;
        public event TimerEventHandler TimerChanged;
        public event TimerEventHandler TimerRenamed;

        #endregion // Class Events

        // Parameterless constructor, required for serialization
        public Timer()
        {
            // Subscribes to project-wide preset and parameter-set events, so AppProject.Instance
            // must already exist whenever a timer is constructed, including during loading.
            SetRemoteEventHandler();
        }

        /// <summary>
        /// Index is set before InitName so the default name carries the number, e.g. index 3 gives
        /// "Timer 3".
        /// </summary>
        public Timer(int index) : this()
        {
            Index = index;
            InitName();
        }

        /// <summary>
        /// Chaining to this(index) sets Index before TimeRepeat's setter runs, which matters
        /// because that setter stores the timer at TIMERS[Index-1].
        /// </summary>
        public Timer(TimeRepeat repeat, int index) : this(index)
        {
            TimeRepeat = repeat;
        }

        /// <summary>
        /// Removes the same preset and parameter-set handlers that the constructor added.
        /// </summary>
        ~Timer()
        {
            ClearRemoteEventHandler();
        }

        /// <summary>
        /// Also used by the TimeRepeat setter to restore the default name when the schedule is
        /// cleared.
        /// </summary>
        private void InitName()
        {
            Name = "Timer " + Index;
        }

        [Browsable(false)]
        public TimeRepeat TimeRepeat
        {
            get { return timeRepeat; }
            set 
            { 
                // Index is used as 1-based: timer 1 goes into slot 0. The slot is written before
                // the equality check, so it is stored even when the schedule does not change.
                AppProject.Instance.TIMERS[Index-1] = this;
                // EqualsEx compares to the minute, so assigning a schedule that differs only in
                // seconds raises no event and leaves the change flag unset.
                if(timeRepeat != null && timeRepeat.EqualsEx(value))
                    return;

                timeRepeat = value;

                // Clearing the schedule also renames the timer to "Timer N" through the Name
                // setter, which can raise TimerRenamed before TimerChanged.
                if(value == null)
                    InitName();

                if(TimerChanged != null)
                {
                    TimerEventArgs e = new TimerEventArgs(TimerEventType.TIMER_CHANGED);
                    TimerChanged(this, e);
                }
                // Marks the project as modified after any real schedule change.
                IDEForm.SetChangeFlag(true);
            }
        }

        [CategoryAttribute("Timer Properties")]
        public bool Active
        {
            // Reads as true in every case and the setter stores nothing, so the "active" value
            // read while loading has no effect.
            get { return true; }
            set 
            {
            }
        }

        [CategoryAttribute("Timer Properties")]
        public override string Name
        {
            get { return name; }
            set 
            {
                // The early return keeps an unchanged name from raising TimerRenamed or setting
                // the change flag.
                if(name == value)
                    return;

                string old = name;
                name = value;

                if(TimerRenamed != null)
                {
                    TimerEventArgs e = new TimerEventArgs(TimerEventType.TIMER_RENAMED);
                    // Handlers get both names so they can update anything keyed by the old name.
                    e.OldName = old;
                    e.NewName = name;
                    TimerRenamed(this, e);
                }
                IDEForm.SetChangeFlag(true);
            }
        }

        #region Public TimerEvent Methods

        public override ManagedTreeNode CreateTopTreeNode()
        {
            ManagedTreeNode managedNode = base.CreateTopTreeNode();
            // Timer root nodes cannot be dragged in the tree.
            managedNode.SupportsDrag = false;
            return managedNode;
        }

        protected override bool AddRemoteObject(object remoteHandler)
        {
            // The one-argument link path asks for a schedule first when none exists. The base call
            // runs either way, so the link is added even if the dialog is closed without setting a
            // time.
            if(TimeRepeat == null)
                ShowDateForm();

            return base.AddRemoteObject (remoteHandler);
        }

        public override ManagedTreeNode GetTreeList(PropertyModel prop)
        {
            ManagedTreeNode rootNode = base.GetTreeList(prop);
            // A null root from the base is passed straight through.
            if(rootNode == null)
                return rootNode;

            // A timer with no schedule and no links gets no Property subtree.
            if(TimeRepeat == null && GetLinkOwners().Length < 1)
                return rootNode;

            ManagedTreeNode propertyNode = new ManagedTreeNode("Property", "Property", this);
            propertyNode.SetSupportPropertyAll(false);
            rootNode.Nodes.Add(propertyNode);

            // The info node shows the display form from TimeRepeat.Serialize(), e.g. "Daily,
            // 9:05", or empty text when there is no schedule.
            string timerInfo = TimeRepeat != null ? TimeRepeat.Serialize() : "";
            ManagedTreeNode infoNode = new ManagedTreeNode(timerInfo, "TimerInfo", this);
            infoNode.ForeColor = Color.BlueViolet;
            infoNode.SetSupportPropertyAll(false);
            propertyNode.Nodes.Add(infoNode);

            ManagedTreeNode activeNode = new ManagedTreeNode("Active: " + Active.ToString(), "Active", this);
            activeNode.ForeColor = Color.BlueViolet;
            activeNode.SetSupportPropertyAll(false);
            propertyNode.Nodes.Add(activeNode);

            return rootNode;
        }

        public void ShowDateForm()
        {
            // In online mode a timer without a schedule cannot open the dialog, which matches the
            // disabled "Set DateTime..." menu item.
            if(IDEForm.App.m_OnlineMode && TimeRepeat == null)
                return;

            if(dateForm == null || dateForm.IsDisposed)
                dateForm = new DateForm(this);

            // ShowDialog is modal and blocks until the dialog closes; the next two calls run only
            // after that.
            dateForm.ShowDialog();
            dateForm.Activate();
            dateForm.TopMost = true;
        }

        public void CloseDateForm()
        {
            if(dateForm == null || dateForm.IsDisposed)
                return;

            dateForm.Close();
            // Dropping the reference makes the next ShowDateForm build a new dialog.
            dateForm = null;
        }

        public void NotifyCreated()
        {
            if(TimerCreated != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.TIMER_CREATED);
                TimerCreated(this, e);
            }
        }

        /// <summary>
        /// Uses TimerChanged like the TimeRepeat setter, but with the TIMER_UPDATED type so
        /// handlers can tell the two apart.
        /// </summary>
        public void NotifyUpdated()
        {
            if(TimerChanged != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.TIMER_UPDATED);
                TimerChanged(this, e);
            }
        }

        public void NotifyDeleted()
        {
            if(TimerDeleted != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.TIMER_DELETED);
                TimerDeleted(this, e);
            }
        }

        public void UpdateTimer()
        {
            NotifyUpdated();
        }

        public void AddNode(AbstractNode anode)
        {
            // Goes through this class's AddRemoteObject override, so an unscheduled timer opens
            // the date dialog before the node is linked.
            AddRemoteObject(anode);
        }

        public bool AddAction(PropertyModel action)
        {
            return AddRemoteObject(action);
        }

        //////////////////////////////////////////////////////////

        public void RemoveAction(ManagedObject mobj)
        {
            // Removes every link held for mobj; the two-argument overload removes only the given
            // action.
            RemoveLink(mobj);
        }

        public void RemoveAction(ManagedObject mobj, PropertyModel action)
        {
            RemoveLink(mobj, action);
        }

        public void RemoveActionAll()
        {
            RemoveRemoteObjectAll();
        }

        #endregion // Public TimerEvent Methods

        #region OVERRIDES TO NOTIFY LINK EVENTS
        /// <summary>
        /// Called by the base link logic; it turns generic link changes into the timer-specific
        /// action events.
        /// </summary>
        protected override void NotifyAddLinkEvent(ManagedObject mobj, PropertyModel link)
        {
            if(TimerActionAdded != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.ACTION_ADDED);
                // TargetAction is typed ManagedObject, so the PropertyModel link is stored through
                // that type.
                e.TargetAction = link;
                e.TargetObject = mobj;
                TimerActionAdded (this, e);
            }
        }

        protected override void NotifyRemoveLinkEvent(ManagedObject mobj, PropertyModel link)
        {
            if(TimerActionRemoved != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.ACTION_REMOVED);
                e.TargetAction = link;
                e.TargetObject = mobj;
                TimerActionRemoved (this, e);
            }
        }

        protected override void NotifyChangeLinkEvent(ManagedObject mobj, PropertyModel link)
        {
            if(TimerActionChanged != null)
            {
                TimerEventArgs e = new TimerEventArgs(TimerEventType.ACTION_CHANGED);
                e.TargetAction = link;
                e.TargetObject = mobj;
                TimerActionChanged (this, e);
            }
        }
        #endregion

        #region REMOTE HANDLER FUNCTIONS

        // Set remote event handler for presets and paras to apply renaming and deletion
        protected override void SetRemoteEventHandler()
        {
            // The base handlers are attached first; the timer then adds its own preset and
            // parameter-set handlers.
            base.SetRemoteEventHandler ();

            AppProject.Instance.PresetRenamed += new PresetEventHandler(OnPresetChanged);
            AppProject.Instance.PresetCleared += new PresetEventHandler(OnPresetChanged);
            AppProject.PSetRenamed += new PSetEventHandler(OnPSetChanged);
            AppProject.PSetDeleted += new PSetEventHandler(OnPSetChanged);
        }
		
        protected override void ClearRemoteEventHandler()
        {
            base.ClearRemoteEventHandler ();
			
            // Removing with a new delegate works because delegate removal matches on target and
            // method, not on the delegate instance.
            AppProject.Instance.PresetRenamed -= new PresetEventHandler(OnPresetChanged);
            AppProject.Instance.PresetCleared -= new PresetEventHandler(OnPresetChanged);
            AppProject.PSetRenamed -= new PSetEventHandler(OnPSetChanged);
            AppProject.PSetDeleted -= new PSetEventHandler(OnPSetChanged);
        }
        
        #endregion

        #region ABSTRACT FUNCTIONS

        // connection
        /// <summary>
        /// Returns whether the input type node can be linked to the timer
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CanConnectableNode(Type type)
        {
            // Lazy initialisation; the list is built once and then shared by all timers.
            if(connectableTypeList == null)
                InitConnectableNodeTypes();

            // Contains uses Type equality, so only these exact types match; a subclass of a listed
            // type does not.
            return connectableTypeList.Contains(type);
        }
        /// <summary>
        /// Lists every node type a timer can link to. Preset and ParameterSet are also handled
        /// separately by GetConnectableProperties and GetMapType.
        /// </summary>
        private static void InitConnectableNodeTypes()
        {
            ArrayList list = new ArrayList();
            list.Add(typeof(Crossover));
            list.Add(typeof(GraphicEQ));
            list.Add(typeof(ToneCEQ));
            list.Add(typeof(ParametricEQ));
            list.Add(typeof(Router));
            list.Add(typeof(Gain));
            list.Add(typeof(Delay));
            list.Add(typeof(STDMixer));
            list.Add(typeof(RCMixer));
            list.Add(typeof(SGenerator));
            list.Add(typeof(Compressor));
            list.Add(typeof(Ducker));
            list.Add(typeof(AGC));
            list.Add(typeof(Gate));
            list.Add(typeof(SSelector));
            list.Add(typeof(Input));
            list.Add(typeof(Output));
            list.Add(typeof(Serialout));
            list.Add(typeof(GPO));
            list.Add(typeof(Duplo));
            list.Add(typeof(Technic));
            list.Add(typeof(Preset));
            list.Add(typeof(ParameterSet));
            list.Add(typeof(SpeakerEQ));
            list.Add(typeof(MatrixMixer));
            connectableTypeList = list;
        }

        /// <summary>
        /// Same lazy build as CanConnectableNode, so the two always see the same list.
        /// </summary>
        protected override ArrayList GetConnectableNodeTypes()
        {
            if(connectableTypeList == null)
                InitConnectableNodeTypes();

            return connectableTypeList;
        }

        protected override ArrayList GetConnectableProperties(ManagedObject mobj)
        {
            ArrayList list = new ArrayList();

            // Null or unconnectable objects yield an empty list rather than null.
            if(mobj == null || !IsConnectable(mobj))
                return list;

            // Exact type comparisons decide the branch, so a derived type falls through to
            // "__ALL__".
            if(mobj.GetType() == typeof(Serialout))
            {
                // Gives "SerialOutput 1" through "SerialOutput 8".
                for(int i=1; i<=8; i++)
                    list.Add("SerialOutput " + i);
            }
            else if(mobj.GetType() == typeof(GPO))
            {
                // Gives the plain strings "1" through "8".
                for(int i=1; i<=8; i++)
                    list.Add(Convert.ToString(i));
            }
            else if(mobj.GetType() == typeof(Duplo) || mobj.GetType() == typeof(Technic))
            {
                list.Add("Lock");
            }
            else if(mobj.GetType() == typeof(Preset))
            {
                list.Add("Preset");
            }
            else if(mobj.GetType() == typeof(ParameterSet))
            {
                list.Add("ParameterSet");
            }
            else if(mobj.GetType() == typeof(SpeakerEQ))
            {
                list.Add("Speaker Type");
            }
            else
            {
                // Any other connectable node offers the single entry "__ALL__".
                list.Add("__ALL__");
            }
            return list;
        }

        public override MAPTYPE GetMapType(Type nodeType)
        {
            if(nodeType == null)
                return MAPTYPE.UNKNOWN;
            // Presets and parameter sets map as whole nodes; every other non-null type maps as
            // SNAP.
            if(nodeType == typeof(Preset) || nodeType == typeof(ParameterSet))
                return MAPTYPE.NODE;

            return MAPTYPE.SNAP;
        }

        #endregion

        #region SERIALIAZTION
        /// <summary>
        /// XML Serializer that uses reflection can not correctly serialize 
        /// object from InternalTextWriter(the result of CD-ROM burniging). 
        /// Use Custom Serialization techniques.
        /// SDS Timer
        /// Version, 8;
        /// 
        /// Contents;
        /// ....
        /// 
        /// EndSection;
        /// </summary>
        /// 
        public override void Serialize(CreatorSerializer serializer)
        {
            if (serializer.Writer != null)
            {
                // The cast requires the serializer's writer to be an XmlTextWriter; any other
                // writer type throws InvalidCastException.
                XmlTextWriter writer = (XmlTextWriter)serializer.Writer;
                writer.WriteStartElement("timer");

                serializer.SerializeObject(this);

                // name, index and active are written as attributes of "timer", so they come before
                // the repeat and pm child elements.
                writer.WriteAttributeString("name", Name);
                writer.WriteAttributeString("index", Index.ToString()); ;
                writer.WriteAttributeString("active", Active.ToString());

                // A timer with no links and no schedule writes no child elements.
                if(linksHashtable.Count > 0 || timeRepeat != null)
                {
                    // time
                    if(timeRepeat != null)
                        timeRepeat.Serialize(serializer);

                    // serialize link objects
                    foreach(ArrayList tlist in linksHashtable.Values)
                    {
                        // Links are written list by list in Hashtable enumeration order, which is
                        // not a defined order.
                        foreach(PropertyModel pm in tlist)
                            pm.Serialize(serializer);
                    }
                }

                // WriteFullEndElement always writes an explicit end tag, even with no children, so
                // the reader's IsEmptyElement check is false for timers this method writes.
                writer.WriteFullEndElement();
            }
            else if (serializer.Reader != null)
            {
                // The cast requires the serializer's reader to be an XmlTextReader.
                XmlTextReader reader = (XmlTextReader)serializer.Reader;
                //invoke the setter method
                if(reader.IsEmptyElement)
                    return;

                // Attributes are read while the reader is still on the "timer" element; after
                // reader.Read() moves on they can no longer be reached this way.
                serializer.DeserializeObject(this);

                // Loading goes through the Name setter, so it can raise TimerRenamed and set the
                // change flag.
                Name = (string)serializer.ReadValue(reader, "name", typeof(string), Name);
                Index = (int)serializer.ReadValue(reader, "index", typeof(int), Index);
                Active = (bool)serializer.ReadValue(reader, "active", typeof(bool), Active);

                ///Deserialize the contents
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        {
                            // Only "pm" and "repeat" children are loaded. The loop moves past
                            // other elements and their content until it reaches the timer's end
                            // tag.
                            if (reader.Name == "pm" || reader.Name == "repeat")
                            {
                                // LoadObject creates the child object and its
                                // Serialize(CreatorSerializer) is found by reflection and called
                                // to read its content. For a TimeRepeat this reads up to the
                                // "repeat" end tag.
                                object obj = serializer.LoadObject();
                                if(obj != null)
                                {
                                    // Invoke the method
                                    Type type = obj.GetType();
                                    System.Reflection.MethodInfo method = type.GetMethod("Serialize", 
                                                new Type[] { typeof(CreatorSerializer) });
                                    if(method != null)
                                        method.Invoke(obj, new object[] { serializer });
                                    // The schedule is stored in the field directly, bypassing the
                                    // setter, so loading does not touch the TIMERS slot or raise
                                    // TimerChanged.
                                    if(obj is TimeRepeat)
                                        timeRepeat = (TimeRepeat)obj;
                                    else if(obj is PropertyModel)
                                    {
                                        PropertyModel pm = (PropertyModel)obj;
                                        // A model whose target is not a ManagedObject is skipped,
                                        // and loading carries on with the next child.
                                        if(!(pm.Target is ManagedObject))
                                            break;

                                        // This is the two-argument base overload, not this class's
                                        // one-argument override, so loading links never opens the
                                        // date dialog.
                                        AddRemoteObject(pm, false);
                                    }
                                }
                            }
                            break;
                        }

                        case XmlNodeType.EndElement:
                        {
                            // Loading stops at the timer's own end tag, leaving the reader on that
                            // tag for the caller.
                            if (reader.Name == "timer")
                                return;

                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region GET OBJECT INFO
        public override string GetTopTreeText()
        {
            // Example: index 3 with name Lobby gives Timer 3: "Lobby", with the quotes included.
            return "Timer " + Index + ": \"" + Name + "\"";
        }

        #endregion

        #region USER INTERACTION FUNCTIONS

        public override void OnObjectDoubleClick(Control frame, ManagedObjectContainer item)
        {
            // Only a double-click on a tree node opens the date dialog.
            if(!(item is ManagedTreeNode))
                return;

            ShowDateForm();
        }

        #endregion

        #region UI FUNCCIONS

        // Build the treeview root nodes
        public override ContextMenu CreateContextMenu(object item)
        {
            // For an item that is not a tree node, an empty menu is returned.
            ContextMenu menu = new ContextMenu();

            if(item is ManagedTreeNode)
            {
                ManagedMenuItem renameItem = new ManagedMenuItem("Rename", this, new EventHandler(OnRename), Shortcut.F2);
                ManagedMenuItem recallItem = new ManagedMenuItem("Recall", this, new EventHandler(OnRecall));
                ManagedMenuItem clearItem = new ManagedMenuItem("Clear", this, new EventHandler(OnClear));
                ManagedMenuItem setDateTimeItem = new ManagedMenuItem("Set DateTime...", this, new EventHandler(OnShowDateForm));

                // Recall needs at least one link; Clear is also disabled when there is nothing to
                // clear, meaning no links and no schedule.
                if(GetLinkOwners().Length < 1)
                {
                    recallItem.Enabled = false;
                    if(TimeRepeat == null)
                        clearItem.Enabled = false;
                }

                menu.MenuItems.Add(renameItem);
                menu.MenuItems.Add(recallItem);
                menu.MenuItems.Add(clearItem);
                menu.MenuItems.Add(setDateTimeItem);
                
                // Online mode disables renaming and clearing. Setting the date stays available
                // only when a schedule exists, matching the check in ShowDateForm.
                if(IDEForm.App.m_OnlineMode)
                {
                    renameItem.Enabled = false;
                    clearItem.Enabled = false;
                    if(TimeRepeat == null)
                        setDateTimeItem.Enabled = false;
                }
            }

            return menu;
        }

        private void OnRecall(object sender, EventArgs e)
        {
            // Recall and clear do no work here; they only raise the static events for whatever is
            // subscribed.
            if(TimerRecallContext != null)
                TimerRecallContext(this);
        }

        private void OnClear(object sender, EventArgs e)
        {
            if(TimerClearContext != null)
                TimerClearContext(this);
        }

        private void OnActive(object sender, EventArgs e)
        {
            // Raises the static TimerActiveContext event with this timer.
            if(TimerActiveContext != null)
                TimerActiveContext(this);
        }

        private void OnShowDateForm(object sender, EventArgs e)
        {
            ShowDateForm();
        }

        #endregion
    }

    #region TimerEventArgs Class

    public class TimerEventArgs : EventArgs 
    {
        /// <summary>
        /// Fixed at construction; Type has no setter.
        /// </summary>
        private TimerEventType type;
        private ManagedObject targetObject;
        private ManagedObject targetAction;
        private string oldName;
        private string newName;
        public TimerEventType Type { get { return type; } }
        public ManagedObject TargetObject { get { return targetObject; } set { targetObject = value; } }
        public ManagedObject TargetAction { get { return targetAction; } set { targetAction = value; } }
        public string OldName { get { return oldName; } set { oldName = value; } }
		public string NewName { get { return newName; } set { newName = value; } }


        /// <summary>
        /// Private, so every instance must be created with an event type.
        /// </summary>
        private TimerEventArgs()
        {}
        public TimerEventArgs(TimerEventType eventType)
        {
            type = eventType;
        }
    }
    #endregion

    /// <summary>
    /// Timer repeat pattern class
    /// </summary>
    public class TimeRepeat
    {
        #region Member Variables

        /// <summary>
        /// Holds the schedule times as boxed DateTime values, in the order they were added.
        /// </summary>
        private ArrayList baseTimes = new ArrayList();
        /// <summary>
        /// A new schedule starts as ONCE with no times.
        /// </summary>
        private TRP pattern = TRP.ONCE;

        #endregion

        public TimeRepeat() {}

        #region Public Attributes

        public DateTime this[int index]
        {
            // The indexer unboxes with a cast, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            get { return (DateTime)baseTimes[index]; }
        }

        public TRP Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        public int Count
        {
            get { return baseTimes.Count; }
        }

        #endregion

        /// <summary>
        /// Returns true when obj is a TimeRepeat with the same pattern and the same times, compared
        /// in order to the minute; null or another type gives false.
        /// </summary>
        public bool EqualsEx(object obj)
        {
            if(!(obj is TimeRepeat))
                return false;

            // TimeRepeat does not override Equals, so this is a reference check that shortcuts the
            // same instance.
            if(Equals(obj))
                return true;

            TimeRepeat tr = (TimeRepeat)obj;
            // Different counts fail at once, before any element is compared.
            if(pattern != tr.pattern || baseTimes.Count != tr.baseTimes.Count)
                return false;
            
            for(int i=0; i<baseTimes.Count; i++)
            {
                // An element that is not a DateTime makes the two schedules unequal.
                if(!(baseTimes[i] is DateTime) || !(tr.baseTimes[i] is DateTime))
                    return false;

                DateTime dt = (DateTime)baseTimes[i];
                DateTime dt1 = (DateTime)tr.baseTimes[i];

                // Seconds and smaller parts are ignored: 9:05:10 and 9:05:50 on the same date
                // compare equal. Order matters, so the same times in a different order are
                // unequal.
                if(dt.Date != dt1.Date || 
                    dt.Hour != dt1.Hour ||
                    dt.Minute != dt1.Minute)
                    return false;
            }

            return true;
        }

        #region Public Methods
        public void AddBaseTime(DateTime time)
        {
            baseTimes.Add(time);
        }

        public void AddBaseTimes(DateTime[] times)
        {
            // Appends the given times in array order.
            baseTimes.AddRange(times);
        }

        public void ClearBaseTimes()
        {
            baseTimes.Clear();
        }
        #endregion        
        #region Serialize Functions

        /**
        * Please note that the original DSN Timer object references objects in the 
        * Application object table. This often creates unexpected object conflicts 
        * when JCMA exports diagrams, and the timer is poorly implemented. 
        * Maybe we can use custom implementation of calling serialize methods 
        * for only related objects later. Another option is to implement an
        * event table which is created when the users doubleclick a timer object,
        * and destroyed when finished. In this case an event table is created and
        * attached to the application object, when the child objects notifies events to
        * the timer. The ultimate solution would be to check all the used tables used for
        * each object, and replace all Application Table references to the event table
        * However, event handling will need to be generalized
        */

        public virtual void Serialize(CreatorSerializer serializer)
        {
            // Writes a "repeat" element with a pattern attribute and one "date" child per base
            // time.
            if (serializer.Writer != null)
            {
                XmlTextWriter writer = (XmlTextWriter)serializer.Writer;
                writer.WriteStartElement("repeat");

                serializer.SerializeObject(this);

                writer.WriteAttributeString("pattern", Pattern.ToString());
                for(int i=0; i<baseTimes.Count; i++)
                {
                    writer.WriteStartElement("date");
                    // Dates are written with DateTime.ToString() in the current culture, and the
                    // reader parses them with the DateTime type converter. A file reads back as
                    // written only when both sides use a compatible culture.
                    writer.WriteString(this[i].ToString());
                    writer.WriteEndElement();
                }

                // The explicit end tag gives the reader a "repeat" end element to stop at.
                writer.WriteFullEndElement();
            }
            else if (serializer.Reader != null)
            {
                // The cast requires the serializer's reader to be an XmlTextReader.
                XmlTextReader reader = (XmlTextReader)serializer.Reader;
                //invoke the setter method
                serializer.DeserializeObject(this);

                // The pattern attribute is read while the reader still sits on "repeat", before
                // the loop moves past it.
                Pattern = (TRP)serializer.ReadValue(reader, "pattern", typeof(TRP), Pattern);
                // A repeat without dates may be stored as an empty element, which has no end tag.
                if(reader.IsEmptyElement)
                    return;

                ///Deserialize the contents
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                        {
                            // An empty <date/> is skipped, because it has no text node to read.
                            if (reader.Name == "date" && !reader.IsEmptyElement)
                            {
                                // Moves from the "date" start tag to its text node, whose Value is
                                // the stored date string.
                                reader.Read();
                                DateTime time = (DateTime)System.ComponentModel.TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(reader.Value);
                                // Times are appended to the existing list without clearing it, so
                                // reading into a non-empty instance adds to its times.
                                AddBaseTime(time);
                            }						
                            break;
                        }

                        case XmlNodeType.EndElement:
                        {
                            // Returning here leaves the reader on the "repeat" end tag, so the
                            // caller's loop continues after it.
                            if (reader.Name == "repeat")
                                return;

                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region CONVERSTION TO DSN

        #region CONVERSTION FROM DSN

        public void DeserializeTimer(string trigger)
        {

        }

        #endregion

        /// <summary>
        /// Builds a schedule string from the pattern, the base dates or weekdays, and the clock
        /// time of the first base time only.
        /// </summary>
        public string SerializeTimer()
        {
            string szSchedule = "";

            // DAILY writes an empty date list.
            if (Pattern == TRP.DAILY)
            {
                szSchedule = "{D,{},{";
            }
            else if (Pattern == TRP.WEEKLY)
            {
                // WEEKLY lists the weekday of each base time. Example: Monday and Wednesday at
                // 18:00 give "{W,{M,W},{PM0600}};\n".
                szSchedule = "{W,{";
                for(int i=0; i<baseTimes.Count; i++)
                {
                    if(i>0)
                        szSchedule += ",";
                    // Maps each weekday to a one- or two-letter code; the date itself is not
                    // written.
                    switch((int)((DateTime)this[i]).DayOfWeek)
                    {
                        case (int)DayOfWeek.Sunday: szSchedule += "Su"; break;
                        case (int)DayOfWeek.Monday: szSchedule += "M"; break;
                        case (int)DayOfWeek.Tuesday: szSchedule += "Tu"; break;
                        case (int)DayOfWeek.Wednesday: szSchedule += "W"; break;
                        case (int)DayOfWeek.Thursday: szSchedule += "Th"; break;
                        case (int)DayOfWeek.Friday: szSchedule += "F"; break;
                        case (int)DayOfWeek.Saturday: szSchedule += "Sa"; break;
                    }
                 }
                szSchedule += "},{";
            }
            else
            {
                // ONCE, MONTHLY and any other pattern share the "Y" form, listing each base date
                // as yyyy/MM/dd.
                szSchedule = "{Y,{";
                for(int i=0; i<baseTimes.Count; i++)
                {
                    if(i>0)
                        szSchedule += ",";
                    // The slashes are quoted so they are not replaced by the current culture's date separator.
                    szSchedule += this[i].ToString("yyyy'/'MM'/'dd");
                }
                szSchedule += "},{";
            }
            // this[0] throws ArgumentOutOfRangeException when there are no base times, so at least
            // one time is required.
            if (int.Parse(this[0].ToString("HH")) > 12)
            {
                // Hours above 12 take 1200 off the HHmm number. Example: 14:30 gives 1430 - 1200 =
                // 230, written as "PM0230".
                int hour = int.Parse(this[0].ToString("HHmm")) - 1200;
                szSchedule += ("PM" + hour.ToString("0000") + "}};\n");
            }
            else
                szSchedule += ("AM" + this[0].ToString("HHmm") + "}};\n");

            return szSchedule;
        }
        #endregion

        /// <summary>
        /// Converts to Text Editor format for creator6
        /// </summary>
        /// <returns></returns>

        public string Serialize()
        {
            // PatternString returns null for an unlisted pattern; concatenation treats null as
            // empty, so the text then starts with ", ".
            string szSchedule = PatternString(Pattern) + ", ";

            for(int i=0; i<baseTimes.Count; i++)
            {
                // Each time is formatted by pattern, e.g. DAILY with 9:05 and 18:30 gives "Daily,
                // 9:05;18:30". An unlisted pattern adds only the separators.
                if(Pattern == TRP.ONCE)
                    szSchedule += this[i].ToString("dd/MM/yy H:mm");
                else if(Pattern == TRP.DAILY)
                    szSchedule += this[i].ToString("H:mm");
                else if(Pattern == TRP.WEEKLY)
                    szSchedule += this[i].ToString("ddd H:mm");
                else if(Pattern == TRP.MONTHLY)
                    szSchedule += this[i].ToString("dd") + " th " + this[i].ToString("H:mm");
                // Semicolons go between entries only, with none after the last.
                if(i < baseTimes.Count-1)
                    szSchedule += ";";
            }

            return szSchedule;
        }

        public static string PatternString(TRP patt)
        {
            // Display names for the four handled patterns; any other value gives null.
            if(patt == TRP.ONCE)
                return "Once";
            if(patt == TRP.DAILY)
                return "Daily";
            if(patt == TRP.WEEKLY)
                return "Weekly";
            if(patt == TRP.MONTHLY)
                return "Monthly";

            return null;
        }
    }


}
