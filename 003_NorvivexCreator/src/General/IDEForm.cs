/*
 * Links Dante devices found on the network to SmartNode objects in the project, and creates a new
 * endpoint node when no existing node can be matched. Endpoints are queried over UDP with short
 * text commands, each inside a bounded retry loop, and the replies are handed to the endpoint for
 * parsing. The same code also manages the pages of tabControlMain and rebuilds the docked panels.
 * When a device is resolved, GetEndpointDevice calls SendQueryToEp, which runs SendQueryToEndpoint
 * on its own thread; that method sends QUERY, then VERSION, then for type 6 or 8 the GPI and GPO
 * queries. Changes to ActiveWindow trigger UpdateMyWindow, which recolors the tabs and refreshes
 * the command states.
 */
#region Header

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Norvivex.LegoLib;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using Norvivex.Creator.Views;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Config;
using Norvivex.Creator.Net;
using Northwoods.Go;
using Norvivex.Creator.Net.Dante;
using Norvivex.Creator.Net.UDP;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups.Views;
using Norvivex.Creator.PanelObjects.ParameterSetLists.Views;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.PanelObjects.RCGroups.Views;
using Norvivex.Creator.PanelObjects.Timers.Views;
using Norvivex.Creator.ExpansionCards;

using TabControl = Crownwood.DotNetMagic.Controls.TabControl;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;
using Content = Crownwood.DotNetMagic.Docking.Content;
#endregion

namespace Norvivex.Creator.General
{
   public partial class IDEForm : Form
   {

      #region Layout Methods


      /// <summary>
      /// Looks for a matching node in three steps. First it takes a node of deviceType whose label
      /// exactly equals the Dante device name. Failing that, it narrows the list to unassociated
      /// candidates and lets SmartNode.ResolveNameMatch choose one, returning null when that call
      /// reports failure. Failing that too, it creates a new node. For example, a Dante device
      /// "Stage-L" with an existing node labelled "Stage-L" gets only BindToDanteIpAddress and is
      /// returned at once, so none of the query and status steps further down run for it.
      /// </summary>
      public SmartNode GetEndpointDevice(DanteDevice danteDevice, int deviceType, string ipAddress)
      {
         string danteDeviceName = danteDevice.DeviceName;
         
         SmartNode endpointDevice = null;
         
         // get all Devices with the specified type
         List<SmartNode> devices = GetAbstractNodes<SmartNode>(deviceType);
         
         // string.Equals here is an exact, case-sensitive comparison, and FirstOrDefault takes the
         // first node when several share the label.
         SmartNode smartNode = devices.Where(x => x.LabelString.Equals(danteDeviceName)).FirstOrDefault();
         
         if (smartNode != null)
         {
            // This early path uses BindToDanteIpAddress rather than the SetDanteIpAddress call
            // made further down, and it skips the endpoint query, GPIO, domain and status updates.
            smartNode.BindToDanteIpAddress(ipAddress);
            return smartNode;
         }
         
         // get all Devices with the specified type and no IP address
         if (devices.Count > 0)
         {
            // The Count guard skips the network manager call when there are no candidates;
            // otherwise the list is replaced by the subset that GetUnassociatedSmartNodes returns.
            devices = DanteNetworkManager.Instance.GetUnassociatedSmartNodes(devices);
         }
         
         // associate a Dante device with an SmartNode
         if (devices.Count > 0)
         {
            // ResolveNameMatch may fill endpointDevice through the ref argument. A false result
            // aborts with null. A true result that leaves endpointDevice null falls through to
            // creating a new node.
            if (!SmartNode.ResolveNameMatch(devices, danteDevice, IsOnline, ref endpointDevice))
            {
               return null;
            }
         }
         
         if (endpointDevice == null)
         {
            // we didn't find the device, so create a new SmartNode
            NodeInfo nodeInfo;
                
            // Receives the type name bound to the Dante product type; it is then used as the key
            // for the node info lookup.
            string epInfo;
            // If the product type has a binding, its node info is used. Otherwise the generic
            // NorvivexEndpoint node info is used.
            if (EndpointBindingAttribute.Get(danteDevice.DeviceProductType, out epInfo))
            {
               nodeInfo = Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(epInfo, deviceType);
            }
            else
            {
               // Fallback key: the full type name of NorvivexEndpoint, looked up with the same
               // deviceType.
               nodeInfo = Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(NorvivexEndpoint).FullName, deviceType);
            }
    
            // The cast requires the resolved node info to produce a SmartNode; any other node type
            // throws InvalidCastException here.
            endpointDevice = (SmartNode)AbstractNode.CreateInstance(nodeInfo, null);
            endpointDevice.LabelString = danteDeviceName;
               
            // the Endpoint belongs to the original document
            endpointDevice.Location = ScanInfoController.EndpointNextLocation;
            // EndpointNextLocation is a layout cursor shared by every node created here. Each new
            // endpoint is placed at the cursor, and then the cursor moves right by the node's
            // width plus 30. Example: with the cursor at X = 100 and a node 80 wide, the next
            // endpoint is placed at X = 210.
            ScanInfoController.EndpointNextLocation.X += endpointDevice.Width + 30f;
            // The node is added to the project document before the association and visibility
            // calls, so both of those run on a node that is already in the document.
            ProjectView.Document.Add(endpointDevice);
            endpointDevice.CreateAutomaticAssociation();
            VerifyEndpointVisibleStatus(endpointDevice);
         }
         
         // Reached both by nodes chosen through ResolveNameMatch and by newly created ones, so
         // both get the IP address before they are queried.
         endpointDevice.SetDanteIpAddress(ipAddress);
         
         if (endpointDevice is NorvivexEndpoint)
         {
            // Returns straight away, because the query runs on a separate thread; the values that
            // DeserializeQuery fills in arrive after GetEndpointDevice has returned.
            SendQueryToEp(ipAddress, endpointDevice as NorvivexEndpoint);
         }
         else if (endpointDevice is DanteMic)
         {
            // The device is addressed by the node's current label. For a node picked by
            // ResolveNameMatch, that label may still differ from danteDeviceName, because the
            // relabel happens just below.
            DanteNetworkController.DanteSetGpioValue(endpointDevice.LabelString, 1, 1);
         }

         // Brings the node's label into line with the Dante device name, so the next call finds
         // this node through the exact-match path above.
         if (!endpointDevice.LabelString.Equals(danteDeviceName))
         {
            endpointDevice.LabelString = danteDeviceName;
         }
         endpointDevice.SetCurrentDdmDomain();
         endpointDevice.UpdateBottomStatus();

         return endpointDevice;
      }

         

      /// <summary>
      /// Sends "VERSION\r" up to 10 times and returns the first space-separated token after the
      /// "ACK VERSION " prefix. It returns null for a null address and an empty string when no
      /// attempt gets an ACK. Example: the reply "ACK VERSION 2.1.4 build7\r\n" yields "2.1.4".
      /// Attempts are 200 ms apart, and a reply without the ACK prefix adds a further 1000 ms
      /// before the next attempt.
      /// </summary>
      public string GetFirmwareString(string ipAddress){

         if (ipAddress == null)
            return null;
            
         string version = string.Empty;
            
         int retryCount = 0;
            
         do
         {
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "VERSION\r", -1, "", 100, 49494);
                  
               if (response != null) 
               {
                  // \r is removed only in the logged text, so the reply shows on one log line; the
                  // response value itself is unchanged.
                  ApplicationLog.Debug("GoalLine", "COMMAND: Reply from : \"" + response.Replace("\r", string.Empty) + "\"");
                        
                  if (response.StartsWith("ACK VERSION "))
                  {
                     // Replace removes every occurrence of each substring, not only the leading
                     // prefix, and the trailing \n, \r and \0 characters are removed the same way.
                     response = response.Replace("ACK VERSION ", "");
                     response = response.Replace("\n", "");
                     response = response.Replace("\r", "");
                     response = response.Replace("\0", "");
                           
                     string[] versionSplit = response.Trim().Split(' ');
                        
                     // For an empty remainder, Split returns a single empty token, so the returned
                     // version is an empty string.
                     if (versionSplit.Length > 0)
                     {
                        version = versionSplit[0];
                     }
                           
                     return version;
                  }
                  else
                  {
                     // A reply without the ACK prefix waits here and then also waits the 200 ms
                     // below, giving 1.2 s between those attempts.
                     Thread.Sleep(1000);
                  } 
               }
            }
            catch (SocketException e)
            {
               ApplicationLog.Error(e);
            }

            // Attempts that threw a SocketException count toward the limit of 10, the same as
            // attempts that got no reply.
            if (retryCount >= 10)
            {
               break;
            }

            Thread.Sleep(200);
         }
         while (true);

         return version;
      }


      /// <summary>
      /// Starts a new thread with default settings, which makes it a foreground thread, and does
      /// not keep a reference to it or join it. The caller therefore does not wait through the
      /// retry sleeps, and every endpoint update in SendQueryToEndpoint happens on that thread.
      /// </summary>
      public void SendQueryToEp(string ipAddress, NorvivexEndpoint endPoint)
      {
         Thread queryThread = new Thread(delegate()
         {
            SendQueryToEndpoint(ipAddress, endPoint);
         });
         queryThread.Start();
      }


      /// <summary>
      /// Runs three phases in order, and each phase runs even if the one before it got no reply.
      /// QUERY is tried up to 10 times and stops at any non-null reply. VERSION is tried up to 10
      /// times and stops only on an "ACK VERSION " reply. For endpoints with TypeNumber 6 or 8, the
      /// GPI and GPO queries follow. A null endpoint or address returns before anything is sent.
      /// </summary>
      public void SendQueryToEndpoint(string ipAddress, NorvivexEndpoint endPoint)
      {
         if (endPoint == null || ipAddress == null)
            return;
            
         int retryCount = 0;
         ApplicationLog.Debug("GoalLine", "COMMAND: Querying " + endPoint.LabelString + " for info.");
            
         do
         {            
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "QUERY\r", -1, "", 100, 49494);
                  
               if (response != null) 
               {
                  ApplicationLog.Debug("GoalLine", "COMMAND: Reply from " + endPoint.LabelString + ": \"" + response.Replace("\r", string.Empty) + "\"");
                        
                  if (response.StartsWith("ACK QUERY "))
                  {
                     response = response.Replace("ACK QUERY ", "");
                     endPoint.DeserializeQuery(response);
                  }

                  // Any non-null reply ends this loop. A reply without the "ACK QUERY " prefix is
                  // logged but not parsed, and it is not retried.
                  break;
               }
            }
            catch (SocketException e)
            {
               ApplicationLog.Error(e);
            }

            if (retryCount >= 10)
            {
               break;
            }

            Thread.Sleep(200);
         }
         while (true);
            
         // Resets the counter so the VERSION phase gets its own budget of 10 attempts.
         retryCount = 0;

         do
         {            
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "VERSION\r", -1, "", 100, 49494);
                  
               if (response != null) 
               {
                  ApplicationLog.Debug("GoalLine", "COMMAND: Reply from " + endPoint.LabelString + ": \"" + response.Replace("\r", string.Empty) + "\"");
                        
                  if (response.StartsWith("ACK VERSION "))
                  {
                     response = response.Replace("ACK VERSION ", "");
                     // Unlike GetFirmwareString, this passes the whole remainder, line endings
                     // included, to DeserializeFwQuery.
                     endPoint.DeserializeFwQuery(response);
                     
                     break;
                  }
                  else
                  {
                     // A reply without the ACK prefix waits here and then also waits the 200 ms
                     // below before the next attempt.
                     Thread.Sleep(1000);
                  } 
               }
            }
            catch (SocketException e)
            {
               ApplicationLog.Error(e);
            }

            if (retryCount >= 10)
            {
               break;
            }

            Thread.Sleep(200);
         }
         while (true);

         // HD6/8's can have GPIs and GPOs that need to be reported so we query them here.
         if (endPoint.TypeNumber == 6 ||
            endPoint.TypeNumber == 8)
         {
            // Both methods check DanteConnected and return without sending when it is false. The
            // GPI query makes a single attempt, while the GPO query retries up to 5 times.
            QueryEndpointGpi(ipAddress, endPoint);
            QueryEndpointGpo(ipAddress, endPoint);
         }
      }


      private static void QueryEndpointGpi(string ipAddress, NorvivexEndpoint endPoint)
      {
         if (endPoint.DanteConnected == false)
         {
            return;
         }

         try
         {
            string response = UdpCommunicator.Instance.SendMessage(ipAddress, "RLI 0\r", -1, "", 100, 49494);

            // An empty reply is treated like a missing one, whereas the QUERY and VERSION loops
            // only test for null.
            if (!String.IsNullOrEmpty(response))
            {
               // Split into the separate messages
               string[] strResponses = response.Split('\r');

               for (int i = 1; i <= endPoint.ChannelCount; ++i)
               {
                  // Lines beyond the end of the split reply are skipped, so a short reply updates
                  // only the channels it contains.
                  if (strResponses.Length > i)
                  {
                     string gpiString = "ACK RLI " + i;
                     if (strResponses[i].StartsWith(gpiString))
                     {
                        // Removes "ACK " wherever it appears in the line, leaving the command name
                        // and its fields for the parser.
                        response = strResponses[i].Replace("ACK ", "");

                        endPoint.ParseRliMessage(response);
                     }
                  }
               }
            }
         }
         catch (SocketException)
         {
         }
      }

      public void QueryEndpointGpo(string ipAddress, NorvivexEndpoint endPoint)
      {
         if (endPoint.DanteConnected == false)
         {
            return;
         }

         int retryCount = 0;
         ApplicationLog.Debug("GoalLine", "COMMAND: Querying " + endPoint.LabelString + " for info.");

         do
         {
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "RLO 0\r", -1, "", 100, 49494);

               if (!String.IsNullOrEmpty(response))
               {
                  // Split into the separate messages
                  string[] strResponses = response.Split('\r');

                  for (int i = 1; i <= endPoint.ChannelCount * 2; ++i)
                  {
                     if (strResponses.Length > i)
                     {
                        string gpoString = "ACK RLO " + i;
                        if (strResponses[i].StartsWith(gpoString))
                        {
                           response = strResponses[i].Replace("ACK ", "");
                           endPoint.ParseRloMessage(response);
                        }
                     }
                  }

                  // Reached after the first non-empty reply, even if no line in it matched, so a
                  // reply without matching lines is not retried.
                  break;
               }
            }
            catch (SocketException)
            {
            }

            if (retryCount >= 5)
            {
               break;
            }

            Thread.Sleep(50);
         }
         while (true);
      }

      /// <summary>
      /// The same QUERY exchange as the first phase of SendQueryToEndpoint, but it runs on the
      /// caller's thread. It also requires DanteConnected, makes up to 5 attempts 50 ms apart, does
      /// not log socket errors, and sends no VERSION or GPIO queries afterwards.
      /// </summary>
      public void SendSettingQueryToEndpoint(string ipAddress, NorvivexEndpoint endPoint)
      {
         if (endPoint == null || ipAddress == null)
            return;

         if (endPoint.DanteConnected == false)
         {
            return;
         }

         int retryCount = 0;
         ApplicationLog.Debug("GoalLine", "COMMAND: Querying " + endPoint.LabelString + " for info.");

         do
         {
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "QUERY\r", -1, "", 100, 49494);

               if (response != null)
               {
                  ApplicationLog.Debug("GoalLine", "COMMAND: Reply from " + endPoint.LabelString + ": \"" + response.Replace("\r", string.Empty) + "\"");

                  if (response.StartsWith("ACK QUERY "))
                  {
                     response = response.Replace("ACK QUERY ", "");
                     endPoint.DeserializeQuery(response);
                  }

                  break;
               }
            }
            catch (SocketException)
            {
            }

            if (retryCount >= 5)
            {
               break;
            }

            Thread.Sleep(50);
         }
         while (true);
      }

      /// <summary>
      /// Sends "RSL\r" up to 10 times, 200 ms apart, and stops at the first non-null reply; only a
      /// reply starting "ACK RSL " is passed to DeserializeSignalQuery. There is no null or
      /// DanteConnected check here, and the log line reads endPoint.LabelString, so the caller must
      /// supply a non-null endpoint.
      /// </summary>
      public void SendSignalQueryToEndpoint(string ipAddress, NorvivexEndpoint endPoint)
      {
         int retryCount = 0;

         do
         {
            retryCount++;

            try
            {
               string response = UdpCommunicator.Instance.SendMessage(ipAddress, "RSL\r", -1, "", 100, 49494);

               if (response != null)
               {
                  ApplicationLog.Debug("GoalLine", "COMMAND: Reply from " + endPoint.LabelString + ": \"" + response.Replace("\r", string.Empty) + "\"");

                  if (response.StartsWith("ACK RSL "))
                  {
                     response = response.Replace("ACK RSL ", "");
                     endPoint.DeserializeSignalQuery(response);
                  }

                  break;
               }
            }
            catch (SocketException)
            {
            }

            if (retryCount >= 10)
            {
               break;
            }

            Thread.Sleep(200);
         }
         while (true);
      }

      /// <summary>
      /// Passes the streams to the expansion card manager of every network node except those in
      /// exclusionList. Nodes with no manager are skipped by the null-conditional call. The
      /// exclusion test uses List.Contains, which scans the list once per node.
      /// </summary>
      public void HealCompositeIOBlocks(List<CardStream> streamsInTransition, List<NetworkNode> exclusionList)
      {
         List<NetworkNode> nodes = GetAbstractNodes<NetworkNode>(-1);
         foreach (NetworkNode csNode in nodes)
         {
            if (exclusionList.Contains(csNode))
            {
               continue;
            }
            csNode.expansionCardManager?.HealCompositeIoBlocks(streamsInTransition);
         }
      }

      /// <summary>
      /// Same as the overload above, with no nodes excluded.
      /// </summary>
      public void HealCompositeIOBlocks(List<CardStream> streamsInTransition)
      {
         List<NetworkNode> nodes = GetAbstractNodes<NetworkNode>(-1);
         foreach (NetworkNode csNode in nodes)
         {
            csNode.expansionCardManager?.HealCompositeIoBlocks(streamsInTransition);
         }
      }

      /// <summary>
      /// Does nothing for a null node or for a node that is already connected, so an existing
      /// connection is left alone. Otherwise it connects indirectly and sends the reboot only if
      /// that connection succeeded. The finally block always disconnects, even when ConnectIndirect
      /// throws, and errors are logged rather than rethrown.
      /// </summary>
      public void RebootDevice(NetworkNode dsp)
      {
         if (dsp == null)
         {
            return;
         }

         if (dsp.IsConnected)
         {
            // Someone else is already working with us. Not good.
            return;
         }
         try
         {
             dsp.ConnectIndirect();
             if (dsp.IsConnected)
             {
                dsp.SendRebootMsg(-1);
             }
         }
         catch (Exception e)
         {
             ApplicationLog.Error(e);
         }
         finally
         {
             dsp.Disconnect();
         }
      }

      private void ActivateThisForm()
      {
          // Setting TopMost on and then off brings the form to the front without leaving it pinned
          // above other windows.
          TopMost = true;
          TopMost = false;
      }

   
      /// <summary>
      /// Detaches the GotFocus handler that CreateTabPage attached. If the page's Tag is a
      /// GraphView with a document, it removes that document's nodes and disposes the view. The
      /// page is disposed in every case.
      /// </summary>
      private void RemovedTabPage(int index, Object o)
      {
         TabPage tabPage = o as TabPage;

         if (tabPage != null)
         {
            tabPage.GotFocus -= GotFocusTabPage;
            GraphView ownerView = tabPage.Tag as GraphView;

            if (ownerView != null && ownerView.GraphDoc != null)
            {
               foreach (AbstractNode node in ownerView.GraphDoc.GetNodes())
               {
                  ownerView.GraphDoc.Remove(node);
               }

               ownerView.Dispose();
            }
            tabPage.Dispose();
         }
      }

      private void GotFocusTabPage(object sender, EventArgs args)
      {
         // Forwards focus from the tab page to the current view, so keyboard input reaches the
         // view rather than the page.
         CurrentView.Focus();
      }

      public void SetProjectTabState(Boolean val)
      {
         projectTabOpen = val;
      }

      /// <summary>
      /// Returns the flag set by SetProjectTabState, which ChangedSelectTabPage updates each time
      /// the selected tab changes.
      /// </summary>
      public Boolean ProjectTabOpen()
      {
         try
         {
            return projectTabOpen;
         }
         catch (Exception e)
         {
            ApplicationLog.Error(e);
            return false;
         }
      }

      /// <summary>
      /// A page's Tag holds either a CompositeView, which belongs to a network node, or another
      /// GraphView, which is treated as the project tab. When the selection changes, the old page's
      /// state is cleared and the new page's state is set. The new page's view then becomes current
      /// and is focused, and the status bar is refreshed. A null new page returns before any state
      /// changes.
      /// </summary>
      private void ChangedSelectTabPage(TabControl tabControl, TabPage oldTabPage, TabPage newTabPage)
      {

         if (newTabPage == null)
         {
            return;
         }

         if (oldTabPage != null)
         {
            CompositeView oldCompView = oldTabPage.Tag as CompositeView;

            if (oldCompView != null)
            {
               NetworkNode csNode = oldCompView.CompositeNode;

               if (csNode != null)
               {
                  csNode.SetTabState(false);
               }
            }
            else
            {
               // Any page whose Tag is not a CompositeView counts as the project tab here.
               SetProjectTabState(false);
            }
         }

         CompositeView newCompView = newTabPage.Tag as CompositeView;

         if (newCompView != null)
         {
            NetworkNode compositeNode = newCompView.CompositeNode;

            if (compositeNode != null)
            {
               compositeNode.SetTabState(true);
            }
         }
         else
         {
            SetProjectTabState(true);
         }

         // The view switch comes after both tab-state flags are updated, so the status bar refresh
         // below reads the new state.
         ChangeCurrentView(newTabPage.Tag as GraphView);
         CurrentView.Focus();
         UpdateStatusBarOfDSPInfo();

      }

      /// <summary>
      /// Compares each page's Tag with the view by reference and returns the first match. It
      /// returns null for a null view or when no page matches.
      /// </summary>
      private TabPage FindTabPage(GraphView ownerView)
      {
         if (ownerView == null)
         {
            return null;
         }

         foreach (TabPage page in tabControlMain.TabPages)
         {
            if (page.Tag as GraphView == ownerView)
            {
               return page;
            }
         }

         return null;
      }

      public void SelectProjectViewTab()
      {
         ChangeCurrentView(ProjectView);
      }




    /// <summary>
    /// These two values are needed to determine how large the TabPages are, 
    /// which are docked by the _dockingManager.
    /// </summary>
    /// <param name="x">Inner X</param>
    /// <param name="y">Inner Y</param>
   public void GetInnerControlLocation(out int x, out int y)
   {
      // Control.Location is relative to the parent container, so these coordinates are in the
      // space of tabControlMain's parent.
      x = tabControlMain.Location.X;
      y = tabControlMain.Location.Y;
   }

      /// <summary>
      /// The node must be a NetworkNode; the view switched to is that node's CompositeView.
      /// </summary>
      public void SelectDSPTab(AbstractNode node)
      {
         NetworkNode csNode = node as NetworkNode;
         ChangeCurrentView(csNode.CompositeView);
      }

      /// <summary>
      /// Matches on the CompositeNode of each page's CompositeView, and returns null for a null
      /// node or when no page matches.
      /// </summary>
      private TabPage FindDSPTabPage(NetworkNode compositeNode)
      {
         if (compositeNode == null)
         {
            return null;
         }

         foreach (TabPage page in tabControlMain.TabPages)
         {
            CompositeView compView = page.Tag as CompositeView;

            if (compView != null && compView.CompositeNode == compositeNode)
            {
               return page;
            }
         }

         return null;
      }

      // Page creation/deletion
      private TabPage CreateTabPage()
      {
         // These text colors are only starting values; UpdateMyWindow overwrites SelectTextColor
         // and InactiveTextColor on every page when the active window changes. The GotFocus
         // handler attached here is detached in RemovedTabPage.
         TabPage tabPage;
         tabPage = new TabPage();
         tabPage.InactiveBackColor = Color.Empty;
         tabPage.InactiveTextBackColor = Color.Empty;
         tabPage.InactiveTextColor = Color.Gainsboro;
         tabPage.SelectBackColor = Color.Empty;
         tabPage.SelectTextBackColor = Color.Empty;
         tabPage.SelectTextColor = Color.Black;
         tabPage.GotFocus += GotFocusTabPage;
         return tabPage;
      }

      #endregion Layout Methods

      #region Window Communication Methods

      /// <summary>
      /// Decides the highlight by testing, by reference, whether this form is the active window. In
      /// the active state the tab control is drawn dark with blue selected text; otherwise it uses
      /// the inactive colors. The same flag is then pushed to the current view, and the view, edit
      /// and tools command states are refreshed.
      /// </summary>
      private void UpdateMyWindow()
      {
         bool isMe = ActiveWindow == this;

         if (tabControlMain != null)
         {
            if (isMe)
            {
               tabControlMain.BackColor = SystemColors.ControlDarkDark;
            }
            else
            {
               tabControlMain.BackColor = SystemColors.InactiveBorder;
            }

            // Update the tab colors
            foreach (TabPage tabPage in tabControlMain.TabPages)
            {
               if (isMe)
               {
                  tabPage.SelectTextColor = Color.Blue;
                  tabPage.InactiveTextColor = Color.Gainsboro;
               }
               else
               {
                  tabPage.SelectTextColor = Color.Black;
                  tabPage.InactiveTextColor = Color.Black;
               }
            }
         }

         if (CurrentView != null)
         {
            CurrentView.IsActive = isMe;
         }

         UpdateViewCommandState();
         UpdateEditCommandState();
         UpdateToolsCommandState();
      }


      /// <summary>
      /// InitDockingWindow replaces the panel objects behind these properties, so a reference taken
      /// before a later call may point to a disposed panel.
      /// </summary>
      public PropertyPanel PropertyPanel
      {
         get
         {
            return _propertyPanel;
         }
      }

      public DanteDomainOverviewPanel DdoPanel
      {
         get
         {
            return _ddoPanel;
         }
      }

      public DeviceStatusPanel DeviceStatusPanel
      {
         get
         {
            return _deviceStatusPanel;
         }
      }


      public NodeListPanel NodeListPanel
      {
         get
         {
            return _nodeListPanel;
         }
      }

      // Sets up docking window
      private void InitDockingWindow()
      {
         // Safe to call more than once. It disposes any existing panels that are not yet disposed,
         // creates fresh panels, and creates the docking manager only on the first call. Each
         // Content is created and registered the first time; after that, only its Control is
         // swapped to the new panel, so the registered content and its sizes are kept. Every
         // content uses a 200 × 500 display size and floating size.
         if (_nodeListPanel != null && !_nodeListPanel.IsDisposed)
         {
            _nodeListPanel.Dispose();
         }

         if (_propertyPanel != null && !_propertyPanel.IsDisposed)
         {
            _propertyPanel.Dispose();
         }

         if (_projectDirectoryPanel != null && !_projectDirectoryPanel.IsDisposed)
         {
            _projectDirectoryPanel.Dispose();
         }

         if (_parameterSetPanel != null && !_parameterSetPanel.IsDisposed)
         {
            _parameterSetPanel.Dispose();
         }

         if (_groupPanel != null && !_groupPanel.IsDisposed)
         {
            _groupPanel.Dispose();
         }

         if (_rcGroupPanel != null && !_rcGroupPanel.IsDisposed)
         {
            _rcGroupPanel.Dispose();
         }

         if (_panelListPanel != null && !_panelListPanel.IsDisposed)
         {
            _panelListPanel.Dispose();
         }

         if (_timerPanel != null && !_timerPanel.IsDisposed)
         {
            _timerPanel.Dispose();
         }

         if (_ddoPanel != null && !_ddoPanel.IsDisposed)
         {
            _ddoPanel.Dispose();
         }

         if (_deviceStatusPanel != null && !_deviceStatusPanel.IsDisposed)
         {
            _deviceStatusPanel.Dispose();
         }

         if (_scanPanel != null && !_scanPanel.IsDisposed)
         {
            _scanPanel.Dispose();
         }


         _nodeListPanel = new NodeListPanel();
         // The debug buttons are shown only when the application runs in debug mode.
         _propertyPanel = new PropertyPanel { DoOldObjectPruning = true, ShowDebugButtons = AppMain.DebugMode };
         _projectDirectoryPanel = new ProjectDirectoryPanel();
         _parameterSetPanel = new ParameterSetPanel();
         _panelListPanel = new PanelListPanel();
         _groupPanel = new GroupPanel();
         _rcGroupPanel = new RCGroupPanel();
         _timerPanel = new TimerPanel();
         _ddoPanel = new DanteDomainOverviewPanel();
         _deviceStatusPanel = new DeviceStatusPanel();
         _scanPanel = new ScanPanel();

         // Sets the DockingManager that will manage
         // the docking behavior and the control the
         // docking manager will dock other controls in relation to
         if (_dockingManager == null)
         {
            // Because the manager is created only once, its four event handlers are subscribed
            // only once, however many times the panels are rebuilt.
            _dockingManager = new DockingManager(this, VisualStyle.Plain);
            _dockingManager.ActiveColor = SystemColors.ControlDarkDark;
            _dockingManager.InnerControl = tabControlMain;
            _dockingManager.OuterControl = _commandReBar;
            _dockingManager.ContentShown += new DockingManager.ContentHandler(this.OnContentShown);
            _dockingManager.ContentHidden += new DockingManager.ContentHandler(this.OnContentHidden);
            _dockingManager.WindowActivated += new DockingManager.WindowHandler(this.OnWindowActivated);
            _dockingManager.WindowDeactivated += new DockingManager.WindowHandler(this.OnWindowDeactivated);
         }

         // Network tree view content
         if (_nodeListPanelContent == null)
         {
            _nodeListPanelContent = new Content(_dockingManager, _nodeListPanel, _nodeListPanel.Text);
            _nodeListPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _nodeListPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            // This content takes its full title from the panel's Title; the other contents use
            // Text.
            _nodeListPanelContent.FullTitle = _nodeListPanel.Title;
            _dockingManager.Contents.Add(_nodeListPanelContent);
         }
         else
         {
            // Points the existing content at the new panel instance instead of registering a
            // second content.
            _nodeListPanelContent.Control = _nodeListPanel;
         }

         // Virtual directory content
         if (_projectDirectoryPanelContent == null)
         {
            _projectDirectoryPanelContent = new Content(_dockingManager, _projectDirectoryPanel, _projectDirectoryPanel.Text);
            _projectDirectoryPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _projectDirectoryPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _projectDirectoryPanelContent.FullTitle = _projectDirectoryPanel.Text;
            _dockingManager.Contents.Add(_projectDirectoryPanelContent);
         }
         else
         {
            _projectDirectoryPanelContent.Control = _projectDirectoryPanel;
         }

         // Property content
         if (_propertyPanelContent == null)
         {
            _propertyPanelContent = new Content(_dockingManager, _propertyPanel, _propertyPanel.Text, _propertyPanel.Icon);
            _propertyPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _propertyPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _propertyPanelContent.FullTitle = _propertyPanel.Text;
            _dockingManager.Contents.Add(_propertyPanelContent);
         }
         else
         {
            _propertyPanelContent.Control = _propertyPanel;
         }

         // Parameter Set List Panel content
         if (_parameterSetPanelContent == null)
         {
            _parameterSetPanelContent = new Content(_dockingManager, _parameterSetPanel, _parameterSetPanel.Text, _parameterSetPanel.Icon);
            _parameterSetPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _parameterSetPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _parameterSetPanelContent.FullTitle = _parameterSetPanel.Text;
            _dockingManager.Contents.Add(_parameterSetPanelContent);
         }
         else
         {
            _parameterSetPanelContent.Control = _parameterSetPanel;
         }

         // Group Panel content
         if (_groupPanelContent == null)
         {
            _groupPanelContent = new Content(_dockingManager, _groupPanel, _groupPanel.Text, _groupPanel.Icon);
            _groupPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _groupPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _groupPanelContent.FullTitle = _groupPanel.Text;
            _dockingManager.Contents.Add(_groupPanelContent);
         }
         else
         {
            _groupPanelContent.Control = _groupPanel;
         }

         // RCGroup Panel content
         if (_rcGroupPanelContent == null)
         {
            _rcGroupPanelContent = new Content(_dockingManager, _rcGroupPanel, _rcGroupPanel.Text, _rcGroupPanel.Icon);
            _rcGroupPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _rcGroupPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _rcGroupPanelContent.FullTitle = _rcGroupPanel.Text;
            _dockingManager.Contents.Add(_rcGroupPanelContent);
         }
         else
         {
            _rcGroupPanelContent.Control = _rcGroupPanel;
         }

         // Timer Panel content
         if (_timerPanelContent == null)
         {
            _timerPanelContent = new Content(_dockingManager, _timerPanel, _timerPanel.Text, _timerPanel.Icon);
            _timerPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _timerPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _timerPanelContent.FullTitle = _timerPanel.Text;
            _dockingManager.Contents.Add(_timerPanelContent);
         }
         else
         {
            _timerPanelContent.Control = _timerPanel;
         }

         if (_danteDomainOverviewContent == null)
         {
            _danteDomainOverviewContent = new Content(_dockingManager, _ddoPanel, _ddoPanel.Text, _ddoPanel.Icon);
            _danteDomainOverviewContent.DisplaySize = new System.Drawing.Size(200, 500);
            _danteDomainOverviewContent.FloatingSize = new System.Drawing.Size(200, 500);
            _danteDomainOverviewContent.FullTitle = _ddoPanel.Text;
            _dockingManager.Contents.Add(_danteDomainOverviewContent);
         }
         else
         {
            _danteDomainOverviewContent.Control = _ddoPanel;
         }

         if (_deviceStatusContent == null)
         {
            _deviceStatusContent = new Content(_dockingManager, _deviceStatusPanel, _deviceStatusPanel.Text, _deviceStatusPanel.Icon);
            _deviceStatusContent.DisplaySize = new System.Drawing.Size(200, 500);
            _deviceStatusContent.FloatingSize = new System.Drawing.Size(200, 500);
            _deviceStatusContent.FullTitle = _deviceStatusPanel.Text;
            _dockingManager.Contents.Add(_deviceStatusContent);
         }
         else
         {
            _deviceStatusContent.Control = _deviceStatusPanel;
         }

         if (_panelListPanelContent == null)
         {
            _panelListPanelContent = new Content(_dockingManager, _panelListPanel, _panelListPanel.Text, _panelListPanel.Icon);
            _panelListPanelContent.DisplaySize = new System.Drawing.Size(200, 500);
            _panelListPanelContent.FloatingSize = new System.Drawing.Size(200, 500);
            _panelListPanelContent.FullTitle = _panelListPanel.Text;
            _dockingManager.Contents.Add(_panelListPanelContent);
         }
         else
         {
            _panelListPanelContent.Control = _panelListPanel;
         }



      }

      #endregion Methods

      #region Containing Dock Window Methods
      public void SetTreeUpdateEnable(bool enable)
      {
         // Needs InitDockingWindow to have run first, because the panel field is assigned there.
         _projectDirectoryPanel.SetTreeUpdateEnable(enable);
      }
      #endregion


      #region Recall Parameter Sets

      /// <summary>
      /// channel_index is 1-based, so channel 1 recalls ProjectParamSets[0]. pSetInRecall refers to
      /// the set only while DoRecall runs and is reset to null in finally, even when the recall
      /// throws.
      /// </summary>
      public void RecallParameterSet(int channel_index, bool fromDsp)
      {
         pSetInRecall = ProjectParamSets[channel_index - 1];
         try
         {
            pSetInRecall.DoRecall(fromDsp);
         }
         finally
         {
            pSetInRecall = null;
         }
      }

      #endregion //Recall Parameter Sets

      #region Win32 Window Messages
      /* Window Message responses */

      // Called when the window becomes the active window
      private void OnWindowActivated(DockingManager manager, Window window)
      {
         // Only a tabbed window whose current content hosts a Form gives a non-null ActiveWindow;
         // any other window, or a control that is not a Form, clears it.
         WindowContentTabbed tabWindow = window as WindowContentTabbed;

         if (tabWindow != null &&
            tabWindow.CurrentContent != null &&
            tabWindow.CurrentContent.Control != null)
         {
            ActiveWindow = tabWindow.CurrentContent.Control as Form;
         }
         else
         {
            ActiveWindow = null;
         }
      }

      // Called when the window loss activation
      private void OnWindowDeactivated(DockingManager manager, Window window)
      {
      }

      /// <summary>
      /// The setter compares by reference and calls UpdateMyWindow only when the value actually
      /// changes, so repeated activation of the same window does not recolor the tabs again.
      /// </summary>
      public Form ActiveWindow
      {
         get
         {
            return _activeWindow;
         }
         set
         {
            if (_activeWindow != value)
            {
               // The field is assigned before UpdateMyWindow runs, because that method reads
               // ActiveWindow to choose the active or inactive colors.
               _activeWindow = value;
               UpdateMyWindow();
            }
         }
      }

      #endregion

   }
}
