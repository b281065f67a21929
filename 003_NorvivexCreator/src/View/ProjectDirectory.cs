/*
 * Keeps a WinForms tree view of project content in step with events from the project document and
 * the AppProject model. The title passed to the constructor fixes the tree's shape: "Project" gets
 * a root with Devices, Presets, Parameter Sets, Groups and Timers branches, while each of those
 * titles alone, or any other title, gets a single root with no branches. CreateMyTree subscribes
 * the handlers that match the title. Each handler first finds its branch, either the root itself
 * or the named child of a Project root, and returns when this view has no such branch. Device
 * handlers replace node subtrees and attach further subscriptions to ESP documents as these
 * appear, while group, parameter set and timer handlers mostly hand the branch to the model
 * object's UpdateTreeView. ClearEvent removes subscriptions according to the current title, so it
 * undoes the same set only while that title is unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Norvivex.Creator.General;

namespace Norvivex.Creator.View
{
    ///  <summary>
    ///  handle project directory tree "project","devices","groups",..
    /// </summary>
    /// 
    public class ProjectDirectory : Norvivex.Creator.General.ManagedTreeView, Norvivex.Creator.General.IContextMenu
    {
        #region Properties
        /// <summary>
        /// Shared by every instance and replaced by each constructor; it looks up the
        /// "IDE.Resources.Images" resources in the assembly that holds this class's runtime type.
        /// </summary>
        static ResourceManager rmImages;
        public Crownwood.DotNetMagic.Docking.Content cont;
        /// <summary>
        /// Image list of 16 by 16 images created by InitializeComponent, which the constructor does
        /// not call, so it stays null until that method runs.
        /// </summary>
        private System.Windows.Forms.ImageList myImageList;
        /// <summary>
        /// Container that owns myImageList, so disposing it also disposes the list; it is created
        /// only in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root node of this view, built once by CreateMyTree; for the "Project" title its children
        /// are the category branches that the handlers look up by text.
        /// </summary>
        private ManagedTreeNode myTree;
        /// <summary>
        /// Selects the root shape, which events CreateMyTree subscribes and ClearEvent removes, and
        /// which branch each handler edits; every check is an exact, case-sensitive comparison
        /// against a literal title.
        /// </summary>
        private string myTreeTitle;
        #endregion

        /// <summary>
        /// Builds the tree and its subscriptions for the given title, then turns off context menu,
        /// double click, rename, delete and open support in the base view. Example: new
        /// ProjectDirectory("Timers") shows one expanded "Timers" root and, apart from NodeLinked,
        /// listens only to timer events.
        /// </summary>
        public ProjectDirectory(string treeTitle)
        {
            // Each construction assigns a new manager to the static field, so all instances share
            // the one created last.
            rmImages = new ResourceManager("IDE.Resources.Images", this.GetType().Assembly);
            InitializeProjectDirectory(treeTitle);

            SupportsContextMenu = false;
            SupportsDoubleClick = false;
            SupportRename = false;
            SupportDelete = false;
            SupportOpen = false;

        }

        /// <summary>
        /// Clears the view and shows the root built for this title. CreateMyTree reuses an existing
        /// root, so a repeated call shows the same tree again. The NodeLinked subscription is
        /// replaced on every call, so it is held only once.
        /// </summary>
        public void InitializeProjectDirectory(string treeTitle)
        {

            // Clearing before adding keeps a single root at Nodes[0], which SearchNode reads.
            this.Nodes.Clear();
            this.myTreeTitle = treeTitle;
            CreateMyTree();
            this.Nodes.Add(myTree);

            // Unlike the title-specific subscriptions in CreateMyTree, this one is made for every
            // title, so Presets, Groups, Parameter Sets or Timers views also receive OnNodeLinked,
            // which then returns at once because they have no Devices branch.
            IDEForm.App.ProjectPanel.Doc.NodeLinked -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeLinked);
            IDEForm.App.ProjectPanel.Doc.NodeLinked += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeLinked);
        }
        public void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            myImageList = new ImageList(components);
            myImageList.ImageSize = new Size(16, 16);
            myImageList.TransparentColor = System.Drawing.Color.Transparent;

        }

        /// 
        /// name을 받아서, Node의 index를 돌려준다.
        /// 현재 treeView에서 검색은 1단계까지만,,
        /// 1단계면, Project->devices, presets, 같은 것들임.
        /// 
        /// return type: index
        /// 
        public int SearchNode(string treenodeName)
        {
            // 0 also serves as the result for "not found", so a miss cannot be told apart from a
            // match on the first child; Nodes[0] throws ArgumentOutOfRangeException when the view
            // has no root.
            int ret = 0;
            // Example: in a freshly built Project view the children are Devices, Presets,
            // Parameter Sets, Groups and Timers, so SearchNode("Groups") returns 3, while
            // SearchNode("groups") returns 0 because Equals compares case-sensitively.
            foreach (Object o in Nodes[0].Nodes)
            {
                // Children of any other TreeNode type are skipped.
                if (o is ManagedTreeNode)
                {
                    ManagedTreeNode tn = o as ManagedTreeNode;
                    if (tn.Text.Equals(treenodeName))
                    {
                        ret = tn.Index;
                        return ret;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// create information tree
        /// </summary>
        public void CreateMyTree()
        {

            // This guard means a second call neither rebuilds the root nor subscribes the handlers
            // again; every subscription below depends on passing it.
            if (this.myTree != null)
            {
                return;
            }

            // "Project" and any unlisted title use the constructor taking an integer; the four
            // category titles use the constructor taking the model type their branch holds, the
            // same types used for the Project children below.
            if (myTreeTitle == "Project")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, 1);
            }
            else if (myTreeTitle == "Devices")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, typeof(Norvivex.Creator.Nodes.AbstractNode));
            }
            else if (myTreeTitle == "Groups")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, typeof(Norvivex.Creator.Groups.Group));
            }
            else if (myTreeTitle == "Presets")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, typeof(Norvivex.Creator.Presets.Preset));
            }
            else if (myTreeTitle == "Parameter Sets")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, typeof(Norvivex.Creator.ParameterSets.ParameterSet));
            }
            else if (myTreeTitle == "Timers")
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, typeof(Norvivex.Creator.Timers.Timer));
            }
            else
            {
                this.myTree = new ManagedTreeNode(myTreeTitle, 1);
            }

            // Only the Project root gets child branches. Their texts must stay equal to the names
            // the handlers pass to FindSubTree, or the Project view stops updating that branch.
            if (myTreeTitle == "Project")
            {
                this.myTree.Nodes.Add(new ManagedTreeNode("Devices", typeof(Norvivex.Creator.Nodes.AbstractNode)));
                this.myTree.Nodes.Add(new ManagedTreeNode("Presets", typeof(Norvivex.Creator.Presets.Preset)));
                this.myTree.Nodes.Add(new ManagedTreeNode("Parameter Sets", typeof(Norvivex.Creator.ParameterSets.ParameterSet)));
                this.myTree.Nodes.Add(new ManagedTreeNode("Groups", typeof(Norvivex.Creator.Groups.Group)));
                this.myTree.Nodes.Add(new ManagedTreeNode("Timers", typeof(Norvivex.Creator.Timers.Timer)));
            }

            // Expanding here means a newly built root is shown open.
            myTree.Expand();

            // Each block below subscribes a handler only for the titles whose branch it edits, so
            // a Groups view, for example, never receives device events; ClearEvent repeats the
            // same conditions and must be kept matching.
            if (myTreeTitle == "Project" || myTreeTitle == "Devices")
            {
                // Only the top-level document is watched here; the documents inside ESP nodes are
                // subscribed later by OnNodeAdd when such a node arrives.
                IDEForm.App.ProjectPanel.Doc.NodeAdded += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeAdd);
                IDEForm.App.ProjectPanel.Doc.NodeRemoved += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeRemoved);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Presets")
            {
                // Preset events are raised by the AppProject.Instance object, while the group,
                // parameter set and timer events below are static members of AppProject.
                AppProject.Instance.PresetStored += new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetCleared += new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetRecalled += new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetRenamed += new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Groups")
            {
                AppProject.GroupNodeAdded += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupNodeChanged += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupNodeRemoved += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);

                AppProject.GroupCreated += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupChanged += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupDeleted += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupRenamed += new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Parameter Sets")
            {
                AppProject.PSetNodeAdded += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetNodeChanged += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetNodeRemoved += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);

                AppProject.PSetCreated += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetChanged += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetDeleted += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetRenamed += new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Timers")
            {
                AppProject.TimerActionAdded += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerActionRemoved += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerActionChanged += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);

                AppProject.TimerCreated += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerChanged += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerDeleted += new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
            }

        }

        /// <summary>
        /// Undoes the subscriptions made by InitializeProjectDirectory, CreateMyTree and OnNodeAdd. Removing with a new
        /// delegate works because delegates compare equal when they have the same target and
        /// method.
        /// </summary>
        public void ClearEvent()
        {
            // Walks the device nodes currently in the document, and the children of each ESP node,
            // to drop the subscriptions OnNodeAdd attached to them.
            foreach (Norvivex.Creator.Nodes.AbstractNode node in IDEForm.App.m_ProjectView.View.Doc.Nodes)
            {
                if (node is Norvivex.Creator.Nodes.ESP)
                {
                    ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeAdded -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeAdd);
                    ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeRemoved -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeRemoved);

                    foreach (Norvivex.Creator.Nodes.AbstractNode childnode in ((Norvivex.Creator.Nodes.ESP)node).Doc.Nodes)
                    {
                        childnode.PropertyValueChanged -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
                    }
                }
                // Runs for ESP and non-ESP nodes alike, so each top-level node loses its own
                // OnNodeChanged subscription.
                node.PropertyValueChanged -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
            }

            IDEForm.App.ProjectPanel.Doc.NodeLinked -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeLinked);

            // These conditions mirror CreateMyTree but read the current myTreeTitle, so the set
            // removed matches the set subscribed only while the title is unchanged.
            if (myTreeTitle == "Project" || myTreeTitle == "Devices")
            {
                IDEForm.App.ProjectPanel.Doc.NodeAdded -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeAdd);
                IDEForm.App.ProjectPanel.Doc.NodeRemoved -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeRemoved);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Presets")
            {
                AppProject.Instance.PresetStored -= new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetCleared -= new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetRecalled -= new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
                AppProject.Instance.PresetRenamed -= new Norvivex.Creator.Presets.PresetEventHandler(OnPresetChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Groups")
            {
                AppProject.GroupNodeAdded -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupNodeChanged -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupNodeRemoved -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);

                AppProject.GroupCreated -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupChanged -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupDeleted -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
                AppProject.GroupRenamed -= new Norvivex.Creator.Groups.GroupEventHandler(OnGroupChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Parameter Sets")
            {
                AppProject.PSetNodeAdded -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetNodeChanged -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetNodeRemoved -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);

                AppProject.PSetCreated -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetChanged -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetDeleted -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
                AppProject.PSetRenamed -= new Norvivex.Creator.ParameterSets.PSetEventHandler(OnPSetChanged);
            }

            if (myTreeTitle == "Project" || myTreeTitle == "Timers")
            {
                AppProject.TimerActionAdded -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerActionRemoved -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerActionChanged -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);

                AppProject.TimerCreated -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerChanged -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
                AppProject.TimerDeleted -= new Norvivex.Creator.Timers.TimerEventHandler(OnTimerChanged);
            }
        }

        #region Event Handler

        /// <summary>
        /// Handles NodeAdded from the project document and from each ESP's own document. Like the
        /// other device handlers, it works on the root in a Devices view or on the "Devices" child
        /// of a Project view, and it returns in every other view.
        /// </summary>
        public void OnNodeAdd(Norvivex.Creator.Nodes.AbstractNode node, Norvivex.Creator.Nodes.NodeEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Devices")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Devices");
            }

            if (treeNode == null)
            {
                return;
            }

            // The new subtree is built from the node for the event's target model, and it is
            // tagged with the node's PartID.
            ManagedTreeNode newNode = node.GetTreeList(args.EventTarget);
            newNode.Tag = node.PartID;

            // Nodes without a parent ESP, and Technic nodes even when they have one, go directly
            // under the Devices branch. Other nodes go under their ESP's tree node and are not
            // shown at all if that node is not found, though the subscriptions below are still
            // made.
            if (node.ParentESP == null || node is Norvivex.Creator.Nodes.Technic)
            {
                treeNode.Nodes.Add(newNode);
            }
            else
            {
                ManagedTreeNode esp = treeNode.FindSubNode(node.ParentESP);
                if (esp != null)
                {
                    esp.Nodes.Add(newNode);
                }
            }

            // An ESP carries its own document; subscribing to it routes later additions and
            // removals inside the ESP back to these handlers, and the loop also watches the
            // children already in that document.
            if (node is Norvivex.Creator.Nodes.ESP)
            {
                ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeAdded += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeAdd);
                ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeRemoved += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeRemoved);
                foreach (Norvivex.Creator.Nodes.AbstractNode child in ((Norvivex.Creator.Nodes.ESP)node).Doc.Nodes)
                {
                    child.PropertyValueChanged += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
                }
            }

            // Property changes on the node itself go to OnNodeChanged; OnNodeRemoved and
            // ClearEvent remove this subscription again.
            node.PropertyValueChanged += new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
        }

        /// <summary>
        /// Rebuilds the changed node's subtree from the event's model and swaps it in for the old
        /// one under the same parent.
        /// </summary>
        public void OnNodeChanged(Norvivex.Creator.Nodes.AbstractNode node, Norvivex.Creator.Nodes.NodeEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Devices")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Devices");
            }

            if (treeNode == null) return;

            Norvivex.Creator.Nodes.PropertyModel model = null;

            // The source model is preferred, and the target model is used only when there is no
            // source.
            if (args.EventSource != null)
                model = args.EventSource;
            else
                model = args.EventTarget;
            if (model == null || model.Node == null)
            {
                return;
            }
            // Unless the sender node is a Technic, a model node with a parent ESP is looked up
            // under that ESP's tree node, so the replacement happens one level down.
            if (model.Node.ParentESP != null && !(node is Norvivex.Creator.Nodes.Technic))
            {
                treeNode = treeNode.FindSubNode(model.Node.ParentESP);
            }

            if (treeNode == null) return;

            // A null result leaves the tree as it is.
            ManagedTreeNode newNode = model.Node.GetTreeList(model);

            if (newNode == null)
            {
                return;
            }

            // The old node is searched only among the children of the chosen parent, and
            // ReplaceTreeNode receives the view, that parent, the old node and the new one.
            ManagedTreeNode orgNode = treeNode.FindSubNode(model.Node);

            ManagedTreeView.ReplaceTreeNode(this, treeNode, orgNode, newNode);
        }

        /// <summary>
        /// Reverses OnNodeAdd: removes the node's tree node from the place OnNodeAdd put it, then
        /// drops the subscriptions OnNodeAdd made.
        /// </summary>
        public void OnNodeRemoved(Norvivex.Creator.Nodes.AbstractNode node, Norvivex.Creator.Nodes.NodeEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Devices")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Devices");
            }

            if (treeNode == null) return;

            // Same placement rule as OnNodeAdd: top-level and Technic nodes are searched directly
            // under the Devices branch, and other nodes under their ESP.
            if (node.ParentESP == null || node is Norvivex.Creator.Nodes.Technic)
            {
                ManagedTreeNode orgNode = treeNode.FindSubNode(node);
                // Each early return in this block also skips the unsubscribing below, so a node
                // whose tree node is not found keeps the subscriptions OnNodeAdd gave it.
                if (orgNode == null) return;
                treeNode.Nodes.Remove(orgNode);
            }
            else
            {
                ManagedTreeNode espNode = treeNode.FindSubNode(node.ParentESP);
                if (espNode == null) return;
                ManagedTreeNode orgNode = espNode.FindSubNode(node);
                if (orgNode == null) return;
                espNode.Nodes.Remove(orgNode);
            }

            // Reverses the ESP-specific subscriptions of OnNodeAdd, including those on the
            // children the ESP holds now.
            if (node is Norvivex.Creator.Nodes.ESP)
            {
                ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeAdded -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeAdd);
                ((Norvivex.Creator.Nodes.ESP)node).Doc.NodeRemoved -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeRemoved);
                foreach (Norvivex.Creator.Nodes.AbstractNode child in ((Norvivex.Creator.Nodes.ESP)node).Doc.Nodes)
                {
                    child.PropertyValueChanged -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
                }
            }

            node.PropertyValueChanged -= new Norvivex.Creator.Nodes.NodeEventHandler(OnNodeChanged);
        }

        /// <summary>
        /// Updates the Presets branch for rename, store and clear events; other event types leave
        /// the tree unchanged.
        /// </summary>
        public void OnPresetChanged(Norvivex.Creator.Presets.Preset preset, Norvivex.Creator.Presets.PresetEventArgs args)
        {
            ManagedTreeNode treeNode = null;

            if (myTreeTitle == "Presets")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Presets");
            }

            if (treeNode == null) return;

            // A rename changes only the text of the existing node, taken from a fresh top node of
            // the preset, and keeps its children.
            if (args.Type == Norvivex.Creator.Presets.PresetEventType.RENAME_PRESET)
            {
                if (treeNode == null) return;
                ManagedTreeNode orgNode = treeNode.FindSubNode(preset);
                if (orgNode == null)return;
                orgNode.Text = preset.CreateTopTreeNode().Text;
            }
            else if (args.Type == Norvivex.Creator.Presets.PresetEventType.STORE_PRESET)
            {
                // Children are kept in ascending order of their integer Tag, compared with
                // preset.Index, and every child Tag must hold a boxed int or the casts below
                // throw. Example: with tags 1, 3 and 7, storing index 3 replaces the second node
                // in place, index 5 is inserted at the position of 7, and index 9 is appended.
                ManagedTreeNode newNode = preset.GetTreeList(new Norvivex.Creator.Nodes.PropertyModel());
                bool bInset = false;
                for (int i = 0; i < treeNode.Nodes.Count; i++)
                {
                    ManagedTreeNode child = (ManagedTreeNode)treeNode.Nodes[i];
                    if ((int)child.Tag == preset.Index)
                    {
                        int index = child.Index;
                        // In all three cases a clone is inserted, never newNode itself.
                        ManagedTreeNode rep = (ManagedTreeNode)newNode.Clone();
                        // The index is read before either change, and inserting before removing
                        // keeps the replacement at the old position.
                        treeNode.Nodes.Insert(index, rep);
                        treeNode.Nodes.Remove(child);
                        bInset = true;
                        break;
                    }
                    else if ((int)child.Tag > preset.Index)
                    {
                        ManagedTreeNode rep = (ManagedTreeNode)newNode.Clone();
                        treeNode.Nodes.Insert(child.Index, rep);
                        bInset = true;
                        break;
                    }
                }
                // Reached when the branch is empty or every existing tag is smaller than the
                // index.
                if (!bInset)
                {
                    ManagedTreeNode rep = (ManagedTreeNode)newNode.Clone();
                    treeNode.Nodes.Add(rep);
                }

            }
            else if (args.Type == Norvivex.Creator.Presets.PresetEventType.CLEAR_PRESET)
            {
                // Removes the first child whose Tag equals the preset's index; nothing happens if
                // none matches.
                int idx = preset.Index;

                foreach (ManagedTreeNode item in treeNode.Nodes)
                {
                    if ((int)item.Tag == idx)
                    {
                        treeNode.Nodes.Remove(item);
                        // Leaving the loop right after the removal means enumeration never
                        // continues over the changed collection.
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Handles NodeLinked from the project document. For a Duplo node it replaces the whole
        /// node subtree, and otherwise only the one property subtree that the event's model names.
        /// </summary>
        public void OnNodeLinked(Norvivex.Creator.Nodes.AbstractNode node, Norvivex.Creator.Nodes.NodeEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Devices")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Devices");
            }

            if (treeNode == null) return;

            // Only the source model is read here, while OnNodeChanged falls back to the target
            // model.
            Norvivex.Creator.Nodes.PropertyModel model = args.EventSource;

            // A Duplo node is rebuilt in full with an empty PropertyModel and searched only among
            // the Devices branch's direct children, with no ESP lookup; a remove event or a
            // missing node leaves the tree as it is.
            if (model.Node is Norvivex.Creator.Nodes.Duplo)
            {
                ManagedTreeNode newNode = model.Node.GetTreeList(new Norvivex.Creator.Nodes.PropertyModel());
                if (newNode == null)
                {
                    return;
                }

                ManagedTreeNode orgNode = treeNode.FindSubNode(model.Node);

                if (orgNode != null && args.Type != Norvivex.Creator.Nodes.NodeEventType.REMOVE_NODE)
                {
                    ManagedTreeView.ReplaceTreeNode(this, treeNode, orgNode, newNode);
                }
                return;
            }


            // For other nodes the node's own tree node is found first, under its ESP unless it has
            // none or is a Technic, and becomes the parent for the property replacement.
            if (model.Node.ParentESP != null && !(model.Node is Norvivex.Creator.Nodes.Technic))
            {
                treeNode = treeNode.FindSubNode(model.Node.ParentESP);
                if (treeNode == null) return;
                treeNode = treeNode.FindSubNode(model.Node);
            }
            else
            {
                treeNode = treeNode.FindSubNode(model.Node);
            }

            if (treeNode == null) return;


            // Builds a subtree for just the property given by model.Bank and model.PropertyName;
            // null leaves the tree unchanged.
            ManagedTreeNode newNode1 = model.Node.GetPropertyTree(model.Bank, model.PropertyName, model);
            if (newNode1 == null)
            {
                return;
            }
            // The old property node is matched by property name among the node's direct children.
            ManagedTreeNode orgNode1 = ManagedTreeView.FindTreeNodeWithPropertyName(treeNode.Nodes, model);

            ManagedTreeView.ReplaceTreeNode(this, treeNode, orgNode1, newNode1);

        }

        /// <summary>
        /// Menu handler for the add-group item: creates a group at the collection's NextIndex and
        /// stores it under its own Index. It adds no tree node itself; in this class the Groups
        /// branch changes only in OnGroupChanged.
        /// </summary>
        public void OnCreateGroup(object sender, System.EventArgs e)
        {

            int count = AppProject.Instance.GROUPS.Count;
            Norvivex.Creator.Groups.Group addGroup = new Norvivex.Creator.Groups.Group(AppProject.Instance.GROUPS.NextIndex);

            // The key is the group's own Index, taken from NextIndex and not from Count.
            AppProject.Instance.GROUPS[addGroup.Index] = addGroup;
        }

        /// <summary>
        /// Updates the Groups branch; most event types let the group redraw its own part of the
        /// branch through UpdateTreeView.
        /// </summary>
        public void OnGroupChanged(Norvivex.Creator.Groups.Group group, Norvivex.Creator.Groups.GroupEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Groups")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Groups");
            }

            if (treeNode == null) return;

            // Runs for every event before the switch, even for types the switch then ignores.
            treeNode.SetSupportPropertyAll(false);

            switch (args.Type)
            {
                case Norvivex.Creator.Groups.GroupEventType.ADD_NODE:
                case Norvivex.Creator.Groups.GroupEventType.REMOVE_NODE:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_CREATED:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_CHANGED:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_UPDATED:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_RENAMED:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_LEVEL_CHANGED:
                case Norvivex.Creator.Groups.GroupEventType.GROUP_MUTE_CHANGED:
                    group.UpdateTreeView(treeNode);
                    break;
                case Norvivex.Creator.Groups.GroupEventType.GROUP_DELETED:

                    {
                        // The deleted group's node is matched by owner object, not by text; if
                        // none is found nothing changes.
                        ManagedTreeNode orgNode = ManagedTreeView.FindTreeNodeWithOwnerObject(treeNode.Nodes, group);

                        if (orgNode != null)
                        {
                            treeNode.Nodes.Remove(orgNode);
                        }
                    }
                    break;
                // A change inside a group redraws only when it renames a device node, that is, a
                // PropertyModel whose target is an AbstractNode and whose PropertyName is "Name";
                // other changes are ignored.
                case Norvivex.Creator.Groups.GroupEventType.CHANGE_NODE:
                    if (args.TargetLink is Norvivex.Creator.Nodes.PropertyModel)
                    {
                        Norvivex.Creator.Nodes.PropertyModel model = (Norvivex.Creator.Nodes.PropertyModel)args.TargetLink;
                        if (model.Target is Norvivex.Creator.Nodes.AbstractNode)
                        {
                            if (model.PropertyName == "Name")
                            {
                                group.UpdateTreeView(treeNode);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same pattern as OnGroupChanged, applied to the Parameter Sets branch with its own event
        /// types.
        /// </summary>
        public void OnPSetChanged(Norvivex.Creator.ParameterSets.ParameterSet pset, Norvivex.Creator.ParameterSets.PSetEventArgs args)
        {
            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Parameter Sets")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Parameter Sets");
            }

            if (treeNode == null) return;

            treeNode.SetSupportPropertyAll(false);

            switch (args.Type)
            {
                case Norvivex.Creator.ParameterSets.PSetEventType.ADD_NODE:
                case Norvivex.Creator.ParameterSets.PSetEventType.REMOVE_NODE:
                case Norvivex.Creator.ParameterSets.PSetEventType.PSET_CREATED:
                case Norvivex.Creator.ParameterSets.PSetEventType.PSET_UPDATED:
                case Norvivex.Creator.ParameterSets.PSetEventType.PSET_RENAMED:
                    pset.UpdateTreeView(treeNode);
                    break;
                case Norvivex.Creator.ParameterSets.PSetEventType.PSET_DELETED:

                    {
                        ManagedTreeNode orgNode = ManagedTreeView.FindTreeNodeWithOwnerObject(treeNode.Nodes, pset);

                        if (orgNode != null)
                        {
                            treeNode.Nodes.Remove(orgNode);
                        }
                    }
                    break;
                // PSET_CHANGED is listed only to be ignored, so it never reaches UpdateTreeView.
                case Norvivex.Creator.ParameterSets.PSetEventType.PSET_CHANGED:
                    break;
                // Refreshes when a device node is renamed, or when the changed model's target is
                // any PanelObject, whatever the property.
                case Norvivex.Creator.ParameterSets.PSetEventType.CHANGE_NODE:
                    if (args.TargetLink is Norvivex.Creator.Nodes.PropertyModel)
                    {
                        Norvivex.Creator.Nodes.PropertyModel model = (Norvivex.Creator.Nodes.PropertyModel)args.TargetLink;
                        if (model.Target is Norvivex.Creator.Nodes.AbstractNode && model.PropertyName == "Name")
                        {
                            pset.UpdateTreeView(treeNode);
                        }
                        else if (model.Target is PanelObject)
                        {
                            pset.UpdateTreeView(treeNode);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same pattern applied to the Timers branch, except that SetSupportPropertyAll is not
        /// called before the switch.
        /// </summary>
        private void OnTimerChanged(Norvivex.Creator.Timers.Timer timer, Norvivex.Creator.Timers.TimerEventArgs args)
        {

            ManagedTreeNode treeNode = null;
            if (myTreeTitle == "Timers")
            {
                treeNode = this.myTree;
            }
            else if (myTreeTitle == "Project")
            {
                treeNode = ManagedTreeView.FindSubTree(myTree, "Timers");
            }

            if (treeNode == null) return;

            switch (args.Type)
            {
                case Norvivex.Creator.Timers.TimerEventType.ACTION_ADDED:
                case Norvivex.Creator.Timers.TimerEventType.ACTION_REMOVED:
                case Norvivex.Creator.Timers.TimerEventType.TIMER_CREATED:
                case Norvivex.Creator.Timers.TimerEventType.TIMER_CHANGED:
                case Norvivex.Creator.Timers.TimerEventType.TIMER_RENAMED:
                case Norvivex.Creator.Timers.TimerEventType.TIMER_UPDATED:
                    timer.UpdateTreeView(treeNode);
                    break;
                case Norvivex.Creator.Timers.TimerEventType.TIMER_DELETED:
                    {
                        ManagedTreeNode orgNode = ManagedTreeView.FindTreeNodeWithOwnerObject(treeNode.Nodes, timer);

                        if (orgNode != null)
                        {
                            treeNode.Nodes.Remove(orgNode);
                        }
                    }
                    break;
                // Refreshes for a renamed device node, or for any change whose target is a
                // PanelObject or a Preset.
                case Norvivex.Creator.Timers.TimerEventType.ACTION_CHANGED:
                    if (args.TargetAction is Norvivex.Creator.Nodes.PropertyModel)
                    {
                        Norvivex.Creator.Nodes.PropertyModel model = (Norvivex.Creator.Nodes.PropertyModel)args.TargetAction;
                        if (model.Target is Norvivex.Creator.Nodes.AbstractNode && model.PropertyName == "Name")
                        {
                            timer.UpdateTreeView(treeNode);
                        }
                        else if (model.Target is PanelObject || model.Target is Norvivex.Creator.Presets.Preset)
                        {
                            timer.UpdateTreeView(treeNode);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region control event implimentation

        /// <summary>
        /// On a right click over a node, shows a menu headed by the node's text and Tag; Project
        /// and Groups views also get an add-group item at the top.
        /// </summary>
        protected void OnShowContextMenu(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode node = this.GetNodeAt(e.X, e.Y);
                // A click on empty space shows nothing.
                if (node == null)
                {
                    return;
                }

                ManagedTreeNode mNode = node as ManagedTreeNode;
                ContextMenu popupMenu = new ContextMenu();
                MenuItem name = new MenuItem("[ " + mNode.Text + " ]");
                MenuItem sep1 = new MenuItem("-");
                MenuItem tag = new MenuItem(" This TreeNodeTag : " + mNode.Tag);
                MenuItem sep2 = new MenuItem("-");

                popupMenu.MenuItems.AddRange(new MenuItem[] { name, sep1, tag, sep2 });

                if (myTreeTitle == "Project" || myTreeTitle == "Groups")
                {
                    int count = AppProject.Instance.GROUPS.Count;
                    // The label shows the current group count plus one, for example "[Group 4]"
                    // with 3 groups, while OnCreateGroup uses NextIndex, so the label and the new
                    // group's index can differ.
                    MenuItem addGroup = new MenuItem("Add New Group: [Group " + (count + 1) + "]", new EventHandler(OnCreateGroup));
                    // Inserted at position 0, so it appears above the node header.
                    popupMenu.MenuItems.Add(0, addGroup);
                }
                popupMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
        }

        #endregion
    }
}
