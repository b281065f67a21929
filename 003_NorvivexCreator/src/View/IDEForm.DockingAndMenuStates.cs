/*
 * Keeps the IDE's docked tool windows and its menu items in step with the current editor state.
 * Showing a content runs ShowTargetWindowFromState, which redocks it through DockingCheck into the
 * tracked area window for its dock state. It then calls CheckDeviceAndProjectWindowState, which
 * puts the device list and the project directory into one zone. The menu popup handlers read the
 * current graph view, the project clipboard, the project nodes and the m_OnlineMode and adminMode
 * flags, and set Enabled, Checked and Text on items found by fixed position in mainForm.Menu or by
 * id in m_MapMenu. The zoom handlers convert between the zoom box's percent text and the current
 * view's DocScale, and the view lookups return null instead of throwing when no graph tab is
 * selected.
 */
using System;
using IDE.WinControls;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Profile;
using System.Windows.Forms;
using Norvivex.Creator.Controls;
using Crownwood.DotNetMagic.Docking;
using Northwoods.Go;
using Crownwood.DotNetMagic.Common;
using System.Collections;

namespace Norvivex.Creator.View
{
	public partial class IDEForm : Form
    {
        #region ContentList Function

        /// <summary>
        /// Puts TargetContent into the docking window for DockingState and writes that window back
        /// through the ref argument, so the caller's area field (m_AreaTop, m_AreaLeft and so on)
        /// keeps pointing at the window that now holds it. A null target returns without touching
        /// the ref.
        /// </summary>
        public void DockingCheck(Content TargetContent, ref WindowContent AttachWindowContent, State DockingState)
        {
            if(TargetContent == null)
            {
                return;
            }

            ArrayList ArrayContents;

            //AttachWindowContent == null.
            if(AttachWindowContent == null)
            {
                // With no tracked window, the contents that GetContentFromDockingState returns for
                // this state decide where the target goes. The target is dropped from that list so
                // it is not counted as its own neighbour; ArrayList.Remove does nothing if it was
                // not in the list.
                ArrayContents = this.GetContentFromDockingState(DockingState);
                            
                //TargetContent in DockingState.
                if(TargetContent.ParentWindowContent != null)
                {
                    ArrayContents.Remove(TargetContent);
                }

                //ArrayContents don't have more Content.
                if(ArrayContents.Count == 0)
                {
                    // Nothing else is in that state, so a fresh window is created with the state;
                    // otherwise the target joins the parent window of the first remaining content
                    // in the list.
                    AttachWindowContent = this.dm.AddContentWithState(TargetContent, DockingState);               
                }
                //ArrayContents have more Content.
                else
                {
                    AttachWindowContent = this.dm.AddContentToWindowContent(TargetContent, ((Content)ArrayContents[0]).ParentWindowContent);
                }
            }
                //Content.Count = 0.
            else if(AttachWindowContent.Contents.Count == 0)
            {
                // A tracked window that has emptied out is treated like a missing one and the same
                // lookup is repeated, so an empty window is replaced rather than reused.
                ArrayContents = this.GetContentFromDockingState(DockingState);                             
                //DeviceContent in DockingState.
                if(TargetContent.ParentWindowContent != null)
                {
                    ArrayContents.Remove(TargetContent);
                }

                //ArrayContents don't have more Content.
                if(ArrayContents.Count == 0)
                {
                    AttachWindowContent = this.dm.AddContentWithState(TargetContent, DockingState);          
                }
                //ArrayContents have more Content.
                else
                {
                    AttachWindowContent = this.dm.AddContentToWindowContent(TargetContent, ((Content)ArrayContents[0]).ParentWindowContent);
                }
            }
            else
            {
                // The tracked window still holds contents, so the target is added straight to it.
                AttachWindowContent = this.dm.AddContentToWindowContent(TargetContent, AttachWindowContent);
            }
        }

        /// <summary>
        /// Returns, in m_ArrayContentList order, each content whose parent window exists, is
        /// visible and has a state equal to DockingState. Contents without a parent window are
        /// skipped, and an empty list comes back when nothing matches.
        /// </summary>
        public ArrayList GetVisibleWindowContentWidthState(State DockingState)
        {
            ArrayList VisibleContents = new ArrayList();

            foreach(Content TempContent in this.m_ArrayContentList)
            {
                if(TempContent.ParentWindowContent != null)
                {
                    if(TempContent.ParentWindowContent.Visible)
                    {
                        if(TempContent.ParentWindowContent.State == DockingState)
                        {
                            VisibleContents.Add(TempContent);
                        }
                    }
                }
            }
            return VisibleContents;
        }

        /// <summary>
        /// Puts the device list and the project directory into one zone when both are showing in
        /// the same state. The two are recognised by Title, so this only tells them apart while
        /// their titles differ. Returns false when TargetContent was moved and true otherwise. The
        /// device list is inserted at index 0 and the project directory at index 1, so the device
        /// list stays first in the shared zone.
        /// </summary>
        public bool CheckDeviceAndProjectWindowState(Content TargetContent)
        {
            if(TargetContent.Title == m_Content_DeviceList.Title)
            {
                if((m_Content_ProjectDirectory.Visible)&&(m_Content_ProjectDirectory.ParentWindowContent.State == m_Content_DeviceList.ParentWindowContent.State))
                {
                    // Floating windows are merged only when their display rectangles match
                    // exactly; docked windows that share a state are merged whatever their size.
                    if(m_Content_ProjectDirectory.ParentWindowContent.State == State.Floating)
                    {
                        if(m_Content_ProjectDirectory.ParentWindowContent.DisplayRectangle == m_Content_DeviceList.ParentWindowContent.DisplayRectangle)
                        {
                            this.dm.AddContentToZone(TargetContent, m_Content_ProjectDirectory.ParentWindowContent.ParentZone, 0);
                            return false;
                        }
                    }
                    else
                    {
                        this.dm.AddContentToZone(TargetContent, m_Content_ProjectDirectory.ParentWindowContent.ParentZone, 0);
                        return false;
                    }
                }
            }
            else if(TargetContent.Title == m_Content_ProjectDirectory.Title)
            {
                if((m_Content_DeviceList.Visible)&&(m_Content_DeviceList.ParentWindowContent.State == m_Content_ProjectDirectory.ParentWindowContent.State))
                {
                    if(m_Content_ProjectDirectory.ParentWindowContent.State == State.Floating)
                    {
                        if(m_Content_ProjectDirectory.ParentWindowContent.DisplayRectangle == m_Content_DeviceList.ParentWindowContent.DisplayRectangle)
                        {
                            this.dm.AddContentToZone(TargetContent, m_Content_DeviceList.ParentWindowContent.ParentZone, 1);
                            return false;
                        }
                    }
                    else
                    {
                        this.dm.AddContentToZone(TargetContent, m_Content_DeviceList.ParentWindowContent.ParentZone, 1);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Brings TargetContent on screen. It shows the content if it has no parent window, leaves
        /// it in place when it already shares a tab control with another visible content in the
        /// same state, and otherwise redocks it into the area window for its state before running
        /// the device/project pair check. The pair check's return value is not used.
        /// </summary>
        public void ShowTargetWindowFromState(Content TargetContent)
        {

            // 如果ParentWindowContent为空时，就是显示
            if(TargetContent.ParentWindowContent == null)
            {
                this.dm.ShowContent(TargetContent);
            }

            //in same state as TargetContent.
            ArrayList ArrayContents = this.GetVisibleWindowContentWidthState(TargetContent.ParentWindowContent.State);

            //TargetContent in State.
            ArrayContents.Remove(TargetContent);

            //ArrayContents have Content.
            if(ArrayContents.Count != 0)
            {

                // Looks in each other visible content's window for a TabControl page whose Name
                // equals the target window's FullTitle. A match means the target already sits in
                // that tab control, so only the pair check runs and the method returns without
                // redocking.
                foreach(Content Old_TargetContent in ArrayContents)
                {

                    foreach(Control OldContent in Old_TargetContent.ParentWindowContent.Controls)
                    {
                        if(OldContent is Crownwood.DotNetMagic.Controls.TabControl)
                        {
                            foreach(Control OldTabPageControl in OldContent.Controls)
                            {

                                if(OldTabPageControl.Name == TargetContent.ParentWindowContent.FullTitle)
                                {
                                    //Check DeviceContent and ProjectContent State.
                                    this.CheckDeviceAndProjectWindowState(TargetContent);
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // Only the four docked states have a tracked area window. Floating and any other state
            // leave the content where it is and go straight on to the pair check.
            switch(TargetContent.ParentWindowContent.State)
            {
                case State.DockTop:
                    //AreaTopContent.
                    this.DockingCheck(TargetContent, ref m_AreaTop, State.DockTop);
                    break;
                case State.DockBottom:
                    //AreaBottomContent.
                    this.DockingCheck(TargetContent, ref m_AreaBottom, State.DockBottom);
                    break;
                case State.DockLeft:
                    //AreaLeftContent.
                    this.DockingCheck(TargetContent, ref m_AreaLeft, State.DockLeft);
                    break;
                case State.DockRight:
                    //AreaRightContent.
                    this.DockingCheck(TargetContent, ref m_AreaRight, State.DockRight);
                    break;
                default:
                    break;
            }

            //Check DeviceContent and ProjectContent State.
            this.CheckDeviceAndProjectWindowState(TargetContent);

        }

        /// <summary>
        /// Public entry point that hands the content to ShowTargetWindowFromState unchanged.
        /// </summary>
        public void ShowTargetWindow(Content TargetContent)
        {
            this.ShowTargetWindowFromState(TargetContent);
        }

        #endregion

        #region Menu Function

        /// <summary>
        /// File menu popup handler. Positions 3, 4, 6, 7 and 8 of the first top-level menu follow
        /// adminMode while a view is current and are disabled otherwise. The indices are
        /// positional, so inserting or reordering File menu items changes which items this
        /// controls.
        /// </summary>
        public void UpdateFileMenu(object sender, System.EventArgs evt)
        {
            GoView view;

            view = this.GetCurrentGoView();
            if(view != null)
            {
                GoDocument doc;

                doc = view.Document;

                mainForm.Menu.MenuItems[0].MenuItems[3].Enabled = adminMode;
                mainForm.Menu.MenuItems[0].MenuItems[4].Enabled = adminMode;
                mainForm.Menu.MenuItems[0].MenuItems[6].Enabled = adminMode;
                mainForm.Menu.MenuItems[0].MenuItems[7].Enabled = adminMode;
                mainForm.Menu.MenuItems[0].MenuItems[8].Enabled = adminMode;
            }
            else
            {
                mainForm.Menu.MenuItems[0].MenuItems[3].Enabled = false;
                mainForm.Menu.MenuItems[0].MenuItems[4].Enabled = false;
                mainForm.Menu.MenuItems[0].MenuItems[6].Enabled = false;
                mainForm.Menu.MenuItems[0].MenuItems[7].Enabled = false;
                mainForm.Menu.MenuItems[0].MenuItems[8].Enabled = false;
            }
        }

        /// <summary>
        /// True for the six slot types Input, Output, Serialin, Serialout, GPI and GPO.
        /// UpdateEditMenu uses it to disable Copy when any of them is selected in an ESPView.
        /// </summary>
        public bool IsSlotObject(object TargetObject)
        {
            if(TargetObject is Input)
            {
                return true;
            }
            else if(TargetObject is Output)
            {
                return true;
            }
            else if(TargetObject is Serialin)
            {
                return true;
            }
            else if(TargetObject is Serialout)
            {
                return true;
            }
            else if(TargetObject is GPI)
            {
                return true;
            }
            else if(TargetObject is GPO)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when every selected object is a GraphLink; the loop stops at the first object that
        /// is not one. With no current graph view it returns false, but an empty selection keeps
        /// the initial true. Copy requires this to be false, so it stays disabled both for
        /// link-only selections and for empty ones.
        /// </summary>
        public bool IsAllSelectObjectisLink()
        {
            GraphView view;
            bool bAllLink = true;
            
            view = GetCurrentGraphView();
            if(view != null)
            {
                foreach(object Target in view.Selection)
                {
                    bAllLink &= (Target is GraphLink);
                    if(bAllLink == false)
                    {
                        break;
                    }
                }
            }
            else
            {
                bAllLink = false;
            }
            return bAllLink;
        }

        /// <summary>
        /// Inspects AppProject's clipboard rather than the view selection. Returns true when every
        /// clipboard entry is a GraphLink, ESP, DeviceNode, Technic or Duplo, and false when the
        /// clipboard is null or holds anything else. An empty clipboard gives true.
        /// </summary>
        public bool IsSelectObjectisProjectViewItem()
        {
            bool bSelectIsProjectViewItem, bExistTemp;
            bSelectIsProjectViewItem = true;

            if(AppProject.Instance.ClipBoard != null)
            {
                foreach(object Target in AppProject.Instance.ClipBoard)
                {
                    bExistTemp = false;
                    if(Target is GraphLink)
                    {
                        bExistTemp = true;
                    }
                    if(Target is ESP)
                    {
                        bExistTemp = true;
                    }
                    if(Target is DeviceNode)
                    {
                        bExistTemp = true;
                    }
                    if(Target is Technic)
                    {
                        bExistTemp = true;
                    }
                    if(Target is Duplo)
                    {
                        bExistTemp = true;
                    }
                    
                    // One entry outside the five types settles the answer, so the loop breaks
                    // right away.
                    if(bExistTemp == false)
                    {
                        bSelectIsProjectViewItem = false;
                    }

                    if(bSelectIsProjectViewItem == false)
                    {
                        break;
                    }
                }
            }
            else
            {
                bSelectIsProjectViewItem = false;
            }
            return bSelectIsProjectViewItem;
        }

        /// <summary>
        /// True as soon as one clipboard entry is an AbstractNode. A null or empty clipboard yields
        /// false, which keeps Paste disabled in every view.
        /// </summary>
        public bool IsClipBordDataPastAble()
        {
            if(AppProject.Instance.ClipBoard == null)
            {
                return false;
            }
            bool bPastAble = false;

            foreach(object Target in AppProject.Instance.ClipBoard)
            {
                if(Target is AbstractNode)
                {
                    bPastAble = true;
                }

                if(bPastAble)
                {
                    break;
                }
            }
            return bPastAble;
        }

        /// <summary>
        /// Finds the first project node that is an ESP with MainESP set and reports its
        /// IsConnectedToDevice. When no ESP is marked as main the result is false. This drives the
        /// System Mute menu item.
        /// </summary>
        public bool IsProjectisConnected()
        {
            AbstractNode[] ArrayProjectNodes;
            ESP MainESP = null;

            ArrayProjectNodes = AbstractNode.GetProjectNodes();
            foreach(AbstractNode UseESP in ArrayProjectNodes)
            {
                if(UseESP is ESP)
                {
                    if(((ESP)UseESP).MainESP)
                    {
                        MainESP = (ESP)UseESP;
                        break;
                    }
                }
            }
            if(MainESP != null)
            {
                if(MainESP.IsConnectedToDevice)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Edit menu popup handler. Items are looked up by id in m_MapMenu and updated only when
        /// the id is present. With no current graph view nothing changes, and items keep their
        /// previous state. In online mode only Copy Parameter and Paste Parameter are recalculated.
        /// Every item it touches is disabled while the view is not active.
        /// </summary>
        public void UpdateEditMenu(object sender, System.EventArgs evt)
        {
            GraphView view;

            view = GetCurrentGraphView();
            if(view == null)
            {
                return;
            }
            
            //ESP Edit Menu.
            if(this.m_OnlineMode == false)
            {
                //MenuItem_Undo.
                if(this.m_MapMenu.ContainsKey(4))
                {
                    // On an active view, Undo and Redo mirror the Enabled state of the objects
                    // returned by GetUndo and GetRedo.
                    MenuItem EditMenuItem_Undo = (MenuItem)this.m_MapMenu[4];

                    if(EditMenuItem_Undo != null)
                    {
                        if(view.IsActive() == false)
                        {
                            EditMenuItem_Undo.Enabled = false;
                        }
                        else
                        {
                            EditMenuItem_Undo.Enabled = this.GetUndo().Enabled;
                        }
                    }

                }

                //MenuItem_Redo.
                if(this.m_MapMenu.ContainsKey(5))
                {
                    MenuItem EditMenuItem_Redo = (MenuItem)this.m_MapMenu[5];

                    if(EditMenuItem_Redo != null)
                    {
                        if(view.IsActive() == false)
                        {
                            EditMenuItem_Redo.Enabled = false;
                        }
                        else
                        {
                            EditMenuItem_Redo.Enabled = this.GetRedo().Enabled;
                        }
                    }
                }

                // The six alignment commands share one rule: they are enabled on an active view
                // unless IsFixed is set.
                ArrayList ArrayMenuID = new ArrayList();

                ArrayMenuID.Add(ID_MENU_ALIGN_LEFT);
                ArrayMenuID.Add(ID_MENU_ALIGN_HORIZONTALCENTER);
                ArrayMenuID.Add(ID_MENU_ALIGN_RIGHT);
                ArrayMenuID.Add(ID_MENU_ALIGN_TOPS);
                ArrayMenuID.Add(ID_MENU_ALIGN_VERTICALCENTER);
                ArrayMenuID.Add(ID_MENU_ALIGN_BOTTOMS);

                foreach(int MenuID in ArrayMenuID)
                {
                    if(this.m_MapMenu.ContainsKey(MenuID))
                    {
                        MenuItem EditMenuItem_Align = (MenuItem)this.m_MapMenu[MenuID];

                        if(EditMenuItem_Align != null)
                        {
                            if(view.IsActive() == false)
                            {
                                EditMenuItem_Align.Enabled = false;
                            }
                            else
                            {
                                EditMenuItem_Align.Enabled = this.IsFixed == false;
                            }
                        }
                    }
                }

                //Cut.
                if(this.m_MapMenu.ContainsKey(6))
                {
                    MenuItem EditMenu_Cut = (MenuItem)this.m_MapMenu[6];

                    if(EditMenu_Cut != null)
                    {
                        if(view.IsActive() == false)
                        {
                            EditMenu_Cut.Enabled = false;
                        }
                        else
                        {
                            EditMenu_Cut.Enabled = view.CanEditCut();
                        }
                    }
                }

                //Copy.
                if(this.m_MapMenu.ContainsKey(7))
                {
                    MenuItem EditMenu_Copy = (MenuItem)this.m_MapMenu[7];

                    if(EditMenu_Copy != null)
                    {
                        bool bEnableSlot;
                        bEnableSlot = true;

                        // In an ESPView, a single slot object (see IsSlotObject) in the selection
                        // clears bEnableSlot; in other views slots are not checked.
                        if(view is ESPView)
                        {
                            foreach(object Target in view.Selection)
                            {
                                bEnableSlot &= (this.IsSlotObject(Target) == false);
                            }
                        }

                        if(view.IsActive() == false)
                        {
                            EditMenu_Copy.Enabled = false;
                        }
                        else
                        {
                            // Copy needs three things: the view must allow copying, no slot object
                            // may be selected, and the selection must not consist only of links.
                            // For example, one link plus one node passes, while two links alone do
                            // not.
                            EditMenu_Copy.Enabled = ((view.CanEditCopy()) && (bEnableSlot))&&(!this.IsAllSelectObjectisLink());
                        }
                    }
                }

                //Paste.
                if(this.m_MapMenu.ContainsKey(8))
                {
                    MenuItem EditMenu_Paste = (MenuItem)this.m_MapMenu[8];

                    if(EditMenu_Paste != null)
                    {
                        bool bSelectIsProjectViewItem;
                        bSelectIsProjectViewItem = this.IsSelectObjectisProjectViewItem();

                        if(view.IsActive() == false)
                        {
                            EditMenu_Paste.Enabled = false;
                        }
                        else
                        {
                            // Paste needs at least one AbstractNode on the clipboard plus a
                            // view-specific match. An ESPView accepts clipboards that are not made
                            // solely of the five project-view types, and any other view accepts
                            // only clipboards made solely of them. For example, a clipboard
                            // holding one DeviceNode enables Paste in a non-ESP view but not in an
                            // ESPView.
                            EditMenu_Paste.Enabled = this.IsClipBordDataPastAble() && (((view is ESPView) && (bSelectIsProjectViewItem == false)) || (!(view is ESPView) && (bSelectIsProjectViewItem == true)));
                        }
                    }
                }

                //Delete.
                if(this.m_MapMenu.ContainsKey(9))
                {
                    MenuItem EditMenu_Delete = (MenuItem)this.m_MapMenu[9];

                    if(EditMenu_Delete != null)
                    {
                        if(view.IsActive() == false)
                        {
                            EditMenu_Delete.Enabled = false;
                        }
                        else
                        {
                            EditMenu_Delete.Enabled = view.CanEditDelete();
                        }
                    }
                }

                //Copy Parameter.
                if(this.m_MapMenu.ContainsKey(ID_MENU_COPYPARAMETER))
                {
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_COPYPARAMETER];

                    if(_MenuItem != null)
                    {
                        bool bEnable;
                        bEnable = false;
                        // Copy Parameter is offered only in an ESPView with exactly one
                        // AbstractNode selected. Other selected objects are not counted, so a node
                        // plus a link still enables it.
                        if(view is ESPView)
                        {
                            int iChildCount;
                            iChildCount = 0;
                            foreach(object Target in view.Selection)
                            {
                                if(Target is AbstractNode)
                                {
                                    iChildCount++;
                                }         
                            }
                            bEnable = (iChildCount == 1);
                        }

                        if(view.IsActive() == false)
                        {
                            _MenuItem.Enabled = false;
                        }
                        else
                        {
                            _MenuItem.Enabled = bEnable;
                        }
                    }
                }

                //Paste Parameter.
                if(this.m_MapMenu.ContainsKey(ID_MENU_PASTEPARAMETER))
                {
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_PASTEPARAMETER];

                    if(_MenuItem != null)
                    {
                        bool bEnable;
                        bEnable = false;
                        // Paste Parameter starts enabled in an ESPView and is cleared if any
                        // selected node fails IsCopyAble against the view's stored parameter data.
                        // Nodes are counted only while that data exists, so with no copied
                        // parameters the count stays 0 and the final check disables the item.
                        // tempNode is a local, so a reassignment through ref does not alter the
                        // selection.
                        if(view is ESPView)
                        {
                            bEnable = true;
                            
                            int iChildCount;
                            iChildCount = 0;
                            foreach(object Target in view.Selection)
                            {
                                if(Target is AbstractNode)
                                {
                                    AbstractNode tempNode;
                                    tempNode = (AbstractNode)Target;

                                    if(view.m_ParameterCopyData != null)
                                    {
                                        iChildCount++;
                                        bEnable &= view.m_ParameterCopyData.IsCopyAble(ref tempNode);
                                    }
                                }         
                            }
                            bEnable &= (iChildCount > 0);
                        }

                        if(view.IsActive() == false)
                        {
                            _MenuItem.Enabled = false;
                        }
                        else
                        {
                            _MenuItem.Enabled = bEnable;
                        }
                    }
                }



                //Select All.
                if(this.m_MapMenu.ContainsKey(ID_MENU_SELECTALL))
                {
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_SELECTALL];
                    // Select All and Fix Items simply follow whether the view is active.
                    _MenuItem.Enabled = view.IsActive();
                }

                //Fix Item.
                if(this.m_MapMenu.ContainsKey(ID_MENU_FIX_ITEMS))
                {
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_FIX_ITEMS];
                    _MenuItem.Enabled = view.IsActive();
                }

            }
            else
            {
                //live mode
                //Copy Parameter.
                if(this.m_MapMenu.ContainsKey(ID_MENU_COPYPARAMETER))
                {
                    // In online mode Copy Parameter and Paste Parameter use the same rules as
                    // offline, and every other Edit item is left as it was.
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_COPYPARAMETER];

                    if(_MenuItem != null)
                    {
                        bool bEnable;
                        bEnable = false;
                        if(view is ESPView)
                        {
                            int iChildCount;
                            iChildCount = 0;
                            foreach(object Target in view.Selection)
                            {
                                if(Target is AbstractNode)
                                {
                                    iChildCount++;
                                }         
                            }
                            bEnable = (iChildCount == 1);
                        }

                        if(view.IsActive() == false)
                        {
                            _MenuItem.Enabled = false;
                        }
                        else
                        {
                            _MenuItem.Enabled = bEnable;
                        }
                    }
                }

                //Paste Parameter.
                if(this.m_MapMenu.ContainsKey(ID_MENU_PASTEPARAMETER))
                {
                    MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_PASTEPARAMETER];

                    if(_MenuItem != null)
                    {
                        bool bEnable;
                        bEnable = false;
                        if(view is ESPView)
                        {
                            bEnable = true;
                            
                            int iChildCount;
                            iChildCount = 0;
                            foreach(object Target in view.Selection)
                            {
                                if(Target is AbstractNode)
                                {
                                    AbstractNode tempNode;
                                    tempNode = (AbstractNode)Target;

                                    if(view.m_ParameterCopyData != null)
                                    {
                                        iChildCount++;
                                        bEnable &= view.m_ParameterCopyData.IsCopyAble(ref tempNode);
                                    }
                                }         
                            }
                            bEnable &= (iChildCount > 0);
                        }

                        if(view.IsActive() == false)
                        {
                            _MenuItem.Enabled = false;
                        }
                        else
                        {
                            _MenuItem.Enabled = bEnable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tools menu popup handler. System Mute follows IsProjectisConnected. Set Main ESP needs
        /// at least one ESP among the project nodes and is disabled while online.
        /// </summary>
        public void UpdateToolMenu(object sender, System.EventArgs evt)
        {
            //System Mute.
            if(this.m_MapMenu.ContainsKey(ID_MENU_SYSTEMMUTE))
            {
                MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_SYSTEMMUTE];
                if(_MenuItem != null)
                {
                    _MenuItem.Enabled = this.IsProjectisConnected();
                }
            }

            // Set MainESP.
            if(this.m_MapMenu.ContainsKey(ID_MENU_SET_MAIN_ESP))
            {
                MenuItem _MenuItem = (MenuItem)this.m_MapMenu[ID_MENU_SET_MAIN_ESP];

                bool bExist = false;
                AbstractNode[] _ArrayNodes;
                _ArrayNodes = AbstractNode.GetProjectNodes();

                foreach(AbstractNode obj in _ArrayNodes)
                {
                    if(obj is ESP)
                    {
                        bExist = true;
                        break;
                    }
                }

                if(_MenuItem != null)
                {
                    if(m_OnlineMode)
                    {
                        bExist = false;
                    }
                    _MenuItem.Enabled = bExist;
                }
            }

            // Go On-Line / Go Off-Line.
            if(sender is MenuItem)
            {
                // The on-line toggle is searched for only when the handler is raised by a
                // MenuItem. A leading '&' mnemonic marker is stripped, and a lone "&" is kept as
                // it is. The text is then compared case-insensitively against both labels, so the
                // item is found whichever label it currently shows.
                foreach(MenuItem mItem in ((MenuItem)sender).MenuItems)
                {
                    String temp;

                    temp = mItem.Text;
                    if(temp.StartsWith("&"))
                    {
                        if(temp.Length > 1)
                        {
                            temp = temp.Substring(1);
                        }
                    }

                    if((temp.ToLower() == "Go on-line".ToLower()) || (temp.ToLower() == "Go off-line".ToLower()))
                    {
                        // The label and icon describe the action available from the current mode.
                        // While online the item offers going off-line with the ConnectOff icon;
                        // otherwise it offers going on-line with ConnectOn. Icons are set only on
                        // MenuItemEx items.
                        if(this.m_OnlineMode)
                        {
                            mItem.Text = "Go off-line";
                            if(mItem is IDE.Menus.MenuItemEx)
                            {
                                ((IDE.Menus.MenuItemEx)mItem).Icon = this.GetIcon("Tool.ConnectOff");
                            }
                        }
                        else
                        {
                            mItem.Text = "Go on-line";
                            if(mItem is IDE.Menus.MenuItemEx)
                            {
                                ((IDE.Menus.MenuItemEx)mItem).Icon = this.GetIcon("Tool.ConnectOn");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Window menu popup handler. It renames the first item of top-level menu 5 to the device
        /// list's current title, which ChangeTree can change, before refreshing the check marks.
        /// </summary>
        public void UpdateWindowMenu(object sender, System.EventArgs evt)
        {
            mainForm.Menu.MenuItems[5].MenuItems[0].Text = this.m_Content_DeviceList.Title;

            this.UpdateWindowCheckState();
        }

        /// <summary>
        /// Items 0 and 1 of top-level menu 4 are available only while offline.
        /// </summary>
        public void UpdateSystemMenu(object sender, System.EventArgs evt)
        {
            mainForm.Menu.MenuItems[4].MenuItems[0].Enabled = (this.m_OnlineMode == false);
            mainForm.Menu.MenuItems[4].MenuItems[1].Enabled = (this.m_OnlineMode == false);
        }

        /// <summary>
        /// Checks item 0 of top-level menu 5 when adminMode is on and item 1 when it is off, so
        /// exactly one of the two is checked.
        /// </summary>
        public void UpdateModeMenu(object sender, System.EventArgs evt)
        {
            mainForm.Menu.MenuItems[5].MenuItems[0].Checked = this.adminMode;
            mainForm.Menu.MenuItems[5].MenuItems[1].Checked = !this.adminMode;
        }

        #endregion

        #region ZoomBox Function

        /// <summary>
        /// Asks the current graph view to refresh its selected-ESP state. The call is made for any
        /// graph view, ESPView or not, and nothing happens when no graph tab is selected.
        /// </summary>
        public void SetESPInfoFromView()
        {
            GraphView view = GetCurrentGraphView();
            if(view != null)
            {
                if(view is ESPView)
                {
                    view.ChangeSelectESP();
                }
                else
                {
                    view.ChangeSelectESP();
                }
            }
        }

        /// <summary>
        /// Passes null to the status bar for a null ESP and a one-element list otherwise, so the
        /// status bar receives either null or an ArrayList, the same shape that SetESPInfo
        /// forwards.
        /// </summary>
        public void SetESPInfoSingle(ESP CurrentESP)
        {
            if(CurrentESP == null)
            {
                this.sbEx.SetStatusESPInfo(null);
                return;
            }
            ArrayList ArrayCurrentESP = new ArrayList();
            ArrayCurrentESP.Add(CurrentESP);
            this.sbEx.SetStatusESPInfo(ArrayCurrentESP);
        }

        public void SetESPInfo(ArrayList ArrayCurrentESP)
        {
            this.sbEx.SetStatusESPInfo(ArrayCurrentESP);
        }

        /// <summary>
        /// Finds the first second-level menu item whose text, with '&amp;' removed, is "DSP
        /// Resources..." and sets it and the dspPower control together. Both are enabled when
        /// exactly one object is selected, and otherwise only when the current view is an ESPView.
        /// Both loops stop after the first match, and only second-level items are searched by name.
        /// </summary>
        public void DSPPowerEnableControl(ArrayList l_ArraySelection)
        {
            GraphView CurrentGraphView = this.GetCurrentGraphView();

            bool EnableDSPPower;
            EnableDSPPower = (CurrentGraphView is ESPView);

            bool bFind = false;
            foreach(MenuItem MainMenuItem in App.Menu.MenuItems)
            {
                foreach(MenuItem ChildMenuItem in MainMenuItem.MenuItems)
                {
                    if(ChildMenuItem.Text.Replace("&","") == "DSP Resources...")
                    {
                        if((l_ArraySelection != null) && (l_ArraySelection.Count == 1))
                        {
                            ChildMenuItem.Enabled = true;
                            dspPower.Enabled = true;
                            bFind = true;
                        }
                        else
                        {
                            ChildMenuItem.Enabled = EnableDSPPower;
                            dspPower.Enabled = EnableDSPPower;
                            bFind = true;
                        }
                    }

                    if(bFind)
                    {
                        break;
                    }
                }

                if(bFind)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a number from the digits in the zoom box text, starting from "0" so that text
        /// without digits parses as 0. For example, "150%" becomes "0150" and returns 150.
        /// </summary>
        private float GetZoomTextToFloat()
        {
            string strTemp = string.Copy(this.zoomBox.Text);
            string strReturn = "0";

            foreach(char myChar in strTemp.ToCharArray())
            {
                if(Char.IsNumber(myChar))
                {
                    strReturn += myChar;
                }
            }

            float fReturn;
            fReturn = float.Parse(strReturn);
            return fReturn;
        }


        #region ZoomBox Event

        /// <summary>
        /// Enter commits a typed zoom value through ZoomBoxChanged, with no event args.
        /// </summary>
        private void ZoomBox_KeyUp(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter)
            {
                ZoomBoxChanged(sender, null);
            }
        }

        /// <summary>
        /// Leaving the box commits the typed value the same way Enter does.
        /// </summary>
        private void ZoomBox_LostFocus(object sender, EventArgs e)
        {
            ZoomBoxChanged(sender, null);
        }

        /// <summary>
        /// Shows the current view's scale in the zoom box and the status bar, and returns without
        /// changes when there is no graph view.
        /// </summary>
        public void ChangeZoomIndications()
        {
            int iReturn;
            string tempStr;

            GraphView CurrentView = this.GetCurrentGraphView();
            if(CurrentView == null)
            {
                return;
            }

            //magnification.
            iReturn = (int)((float)(CurrentView.DocScale * 100.0f * ZoomToViewRatio) + 0.5f);
            // The scale is turned into a rounded percent: DocScale * 100 * ZoomToViewRatio, plus
            // 0.5, then truncated. So a DocScale of 0.755 with a ratio of 1 gives 75.5 + 0.5 = 76,
            // and the box shows "76%".
            this.zoomBox.Text = iReturn.ToString() + "%";
            ZoomBoxChanged(null, null);
            //magnification.

            tempStr = "0" + string.Copy(this.zoomBox.Text);
            // The status bar value is read back from the box text after ZoomBoxChanged has run.
            // The "0" prefix makes an empty box parse as 0 and "%" is removed; any other non-digit
            // makes int.Parse throw.
            tempStr = tempStr.Replace("%", "");
            iReturn = int.Parse(tempStr);

            this.sbEx.SetStatusZoom(iReturn);
        }

        /// <summary>
        /// Applies a percent to the current view as DocScale = fScale * ViewToZoomRatio / 100, so
        /// 150 with a ratio of 1 gives 1.5, and stores the percent with SetLastScale. The change
        /// flag is held locked during the update.
        /// </summary>
        public void SetStatusZoom(float fScale)
        {
            bool bLocked = this.IsLockedChangeFlag();
            try
            {
                this.LockChangeFlag();
                GraphView CurrentView = this.GetCurrentGraphView();
                if((CurrentView == null))
                {
                    return;
                }
                CurrentView.DocScale = (fScale * ViewToZoomRatio) / 100.0f;
                CurrentView.SetLastScale(fScale);
            }
            finally
            {
                // Restores the lock to its state on entry: re-locked if it was already locked and
                // unlocked otherwise. This also happens on the early return when there is no view.
                if(bLocked)
                {
                    this.LockChangeFlag();
                }
                else
                {
                    this.UnLockChangeFlag();
                }
            }
        }

        /// <summary>
        /// Steps the zoom box to the next preset in or out; bMag true zooms in. Nothing happens
        /// when the box has no presets. The box text and every item must be a whole number,
        /// optionally with '%', or int.Parse throws.
        /// </summary>
        public void ChangeStatus_Zoom(bool bMag)
        {
            if(this.zoomBox.Items.Count == 0)
            {
                return;
            }

            int iLastIndex, iNewIndex, iMinDiff, iNearValue, iNearIndex, iCurrentValue, iIndex, iItemValue, iDiff;
            string tempStr;

            //current zoom value.
            tempStr = "0" + string.Copy(this.zoomBox.Text);
            tempStr = tempStr.Replace("%", "");
            iCurrentValue = int.Parse(tempStr);

            //first item value.
            tempStr = "0" + string.Copy(this.zoomBox.Items[0].ToString());
            tempStr = tempStr.Replace("%", "");
            iItemValue = int.Parse(tempStr);

            // Finds the preset nearest the current value; the strict < means a tie keeps the
            // earlier item.
            iNearIndex = 0;
            iNearValue = iItemValue;
            iMinDiff = Math.Abs(iCurrentValue - iItemValue);

            //find the nearest item.
            iIndex = 0;
            foreach(string strItem in this.zoomBox.Items)
            {
                tempStr = "0" + string.Copy(strItem);
                tempStr = tempStr.Replace("%", "");
                iItemValue = int.Parse(tempStr);

                iDiff = Math.Abs(iCurrentValue - iItemValue);
                if(iDiff < iMinDiff)
                {
                    iNearIndex = iIndex;
                    iNearValue = iItemValue;
                    iMinDiff = iDiff;
                }
                iIndex++;
            }

            iLastIndex = this.zoomBox.Items.Count - 1;
            iNewIndex = this.zoomBox.SelectedIndex;

            // Take presets 50, 75, 100 and 150 with a current value of 90: the nearest is 100
            // (difference 10 against 15). Zooming in, 90 < 100 picks 100 itself; zooming out, 90
            // is not above 100, so it picks 75. When the current value equals a preset, the step
            // moves one item away from it.
            if(bMag == false)
            {
                if(iCurrentValue > iNearValue)
                {
                    iNewIndex = iNearIndex;
                }
                else
                {
                    iNewIndex = iNearIndex - 1;
                }
            }
            else
            {
                if(iCurrentValue < iNearValue)
                {
                    iNewIndex = iNearIndex;
                }
                else
                {
                    iNewIndex = iNearIndex + 1;
                }
            }

            // The index is clamped to the list, so stepping past either end stays on the first or
            // last preset.
            if(iNewIndex < 0)
            {
                iNewIndex = 0;
            }
            else if(iNewIndex > iLastIndex)
            {
                iNewIndex = iLastIndex;
            }

            // If the index would not change, the text is rewritten from the preset and
            // ZoomBoxChanged is called directly, so a typed value between presets is still
            // snapped. For example, with 100 selected, a typed 90 and zoom in, the box returns to
            // "100%". Otherwise only SelectedIndex is assigned here.
            if(iNewIndex == this.zoomBox.SelectedIndex)
            {
                this.zoomBox.Text = this.zoomBox.Items[iNewIndex].ToString();
                ZoomBoxChanged(null, null);
                return;
            }
            this.zoomBox.SelectedIndex = iNewIndex;
        }

        #endregion

        #endregion

        #region Properties Form

        /// <summary>
        /// Points the graph node properties form at view when that form exists; otherwise it does
        /// nothing.
        /// </summary>
        public void SetPropertiesView(GoView view)
        {
            if(myGraphNodeForm != null)
            {
                myGraphNodeForm.View = view;
            }
        }

        /// <summary>
        /// After the node list switches mode, its Name is copied into the device list's Title and
        /// FullTitle. CheckDeviceAndProjectWindowState identifies the device list by Title, and
        /// UpdateWindowMenu shows that title.
        /// </summary>
        public void ChangeTree(bool bTree)
        {
            this.m_NodeList.ChangeTree(bTree);
            this.m_Content_DeviceList.FullTitle = this.m_NodeList.Name;
            this.m_Content_DeviceList.Title = this.m_NodeList.Name;
        }

        #endregion

        #region GoView

        /// <summary>
        /// Returns the View of the GraphViewWindow in the selected tab, or null. If no tab is
        /// selected, or the tab's control is not a GraphViewWindow, the resulting exception is
        /// caught and turned into null, so callers only need a null check.
        /// </summary>
        public GoView GetCurrentGoView()
        {
            try
            {
                if(tbc.SelectedTab.Control != null)
                    return (tbc.SelectedTab.Control as GraphViewWindow).View;
                return null;
            }

            catch(Exception)
            {
                return null;
            }

        }

        #region GetCurrentGraphView. /* use at IDEForm class only. others can using.(Norvivex_Creator.MainForm.GetCurrentGraphView) */
        /// <summary>
        /// Same lookup as GetCurrentGoView but typed as GraphView; the Edit, zoom and ESP handlers
        /// here use this one.
        /// </summary>
        public GraphView GetCurrentGraphView()
        {
            try
            {
                if(tbc.SelectedTab.Control != null)
                    return (tbc.SelectedTab.Control as GraphViewWindow).View;
                return null;
            }

            catch(Exception)
            {
                return null;
            }

        }
        #endregion

        #endregion



    }
}
