/*
 * Handles the Tools and System menu commands of the IDE form. Changing the wire style walks every
 * node's right, top and bottom ports and restyles each link through ApplyOrthogonalWireStyle or
 * ApplyFreeWireStyle, both of which read the shared wireStyle field. Tool windows such as
 * Overview, FIR Manager, Temperature and Password are each kept in a field and reused until they
 * are closed or disposed. Several commands pick their target device the same way: the one selected
 * network node in a project view, or the composite view's node. Connecting first rejects a link
 * with two or more Master AMMs, then goes online, and routes firmware or EQ preset mismatches to
 * their update forms.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Net;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;
using encoding = System.Text.Encoding;
using GraphLink = Norvivex.Creator.Views.GraphLink;
using Northwoods.Go;
using Norvivex.Creator.Net.Dante;
using System.Security.Cryptography;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Security;
#pragma warning disable 108

namespace Norvivex.Creator.General
{
    public partial class IDEForm
    {
        public bool IsShuttingDown { get; set; }

        /// <summary>
        /// Restyles every link in the current views to the chosen wire style. Logic nodes also get
        /// the style for their own wiring before their links are handled.
        /// </summary>
        private void DoViewWireStyle(WireStyleType wireType)
        {
            // The field is set first because IsOrthogonalWireStyle, ApplyOrthogonalWireStyle and
            // ApplyFreeWireStyle all read wireStyle rather than the argument.
            wireStyle = wireType;
            ChangeWireStyleState(wireType);
            AbstractNode[] nodes = GetAbstractNodes();
            // A link joins two ports, so the same link is reached once from each node it connects.
            // Links recorded here are skipped on later visits.
            List<GraphLink> updatedLinks = new List<GraphLink>();
            foreach (AbstractNode node in nodes)
            {
                if (node is LogicNode)
                {
                    ((LogicNode)node).UpdateWireStyle(wireType);
                }
                // Right-port links are recorded in either mode, so each one is restyled and
                // rerouted once.
                foreach (GraphLink link in node.GetRightPorts().SelectMany(nodePort => nodePort.Links.Cast<GraphLink>()))
                {
                    if (updatedLinks.Contains(link))
                    {
                        continue;
                    }
                    updatedLinks.Add(link);
                    if (IsOrthogonalWireStyle())
                    {
                        ApplyOrthogonalWireStyle(link);
                    }
                    else
                    {
                        ApplyFreeWireStyle(link);
                    }
                    link.UpdateRoute();
                }
                foreach (GraphLink link in node.GetTopPorts().SelectMany(nodePort => nodePort.Links.Cast<GraphLink>()))
                {
                    // Top and bottom links are recorded only in orthogonal mode. In the other
                    // modes each visit restyles and reroutes the link again.
                    if (IsOrthogonalWireStyle())
                    {
                        if (updatedLinks.Contains(link))
                        {
                            continue;
                        }
                        updatedLinks.Add(link);
                        ApplyOrthogonalWireStyle(link);
                    }
                    else
                    {
                        ApplyFreeWireStyle(link);
                    }
                    link.UpdateRoute();
                }
                foreach (GraphLink link in node.GetBottomPorts().SelectMany(nodePort => nodePort.Links.Cast<GraphLink>()))
                {
                    if (IsOrthogonalWireStyle())
                    {
                        if (updatedLinks.Contains(link))
                        {
                            continue;
                        }
                        updatedLinks.Add(link);
                        ApplyOrthogonalWireStyle(link);
                    }
                    else
                    {
                        ApplyFreeWireStyle(link);
                    }
                    link.UpdateRoute();
                }
            }
        }

        /// <summary>
        /// Three style values count as orthogonal. Every other value, Bezier included, takes the
        /// free path.
        /// </summary>
        private bool IsOrthogonalWireStyle()
        {
            return wireStyle == WireStyleType.OrthogonalRoundedLineWithJumpOvers
                || wireStyle == WireStyleType.OrthogonalRoundedLine
                || wireStyle == WireStyleType.OrthogonalLine;
        }

        /// <summary>
        /// Sets Orthogonal and then maps the style to the matching stroke style. The switch has no
        /// default, so a non-orthogonal value would leave Style as it was; callers reach this only
        /// after IsOrthogonalWireStyle returns true.
        /// </summary>
        private void ApplyOrthogonalWireStyle(GraphLink link)
        {
            link.Orthogonal = true;
            switch (wireStyle)
            {
                case WireStyleType.OrthogonalRoundedLineWithJumpOvers:
                    link.Style = GoStrokeStyle.RoundedLineWithJumpOvers;
                    break;
                case WireStyleType.OrthogonalRoundedLine:
                    link.Style = GoStrokeStyle.RoundedLine;
                    break;
                case WireStyleType.OrthogonalLine:
                    link.Style = GoStrokeStyle.Line;
                    break;
            }
        }

        private void ApplyFreeWireStyle(GraphLink link)
        {
            link.Orthogonal = false;
            // Bezier maps to a Bezier stroke. Every other non-orthogonal style maps to a straight
            // line.
            link.Style = wireStyle == WireStyleType.Bezier ? GoStrokeStyle.Bezier : GoStrokeStyle.Line;
            // Any exception while rebuilding the points is swallowed. The Orthogonal and Style
            // values set above stay in place either way.
            try
            {
                GoStroke stroke = link.RealLink;
                // The stroke is rebuilt from four points only, the two arrow ends and their
                // anchors. Any bend points left over from an orthogonal route are dropped. For
                // example, a route with six points becomes from-end, from-anchor, to-anchor,
                // to-end.
                PointF[] points = new PointF[] { stroke.FromArrowEndPoint, stroke.FromArrowAnchorPoint, stroke.ToArrowAnchorPoint, stroke.ToArrowEndPoint };
                stroke.ClearPoints();
                stroke.SetPoints(points);
            }
            catch (Exception)
            {
            }
        }

        public void OnViewWireColors(object sender, EventArgs args) { DoViewWireColors(); }

        /// <summary>
        /// Opens the wire color editor, a WPF window, as a modeless window over the WinForms main
        /// form.
        /// </summary>
        private static void DoViewWireColors()
        {
            Views.WireColorWindow wcw = new Views.WireColorWindow(new ViewModels.WireColorViewModel(Instance));
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(wcw);
            // Making the main form the owner keeps the WPF window above it and ties the window to
            // the main form's lifetime.
            wih.Owner = Instance.Handle;
            // Without this, keyboard input would not reach a modeless WPF window that runs under
            // the WinForms message loop.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(wcw);
            wcw.Show();
        }

        public void OnViewOverview(object sender, EventArgs args)
        {
            DoViewOverview();
        }
        /// <summary>
        /// Builds the overview window on first use only. Later calls reuse it and just point it at
        /// the current view.
        /// </summary>
        private void DoViewOverview()
        {
            if (_overViewForm == null)
            {
                _overView = new GoOverview();
                // The background color is copied from the view that is current when the window is
                // built, and is not updated later.
                _overView.BackColor = CurrentView.BackColor;
                _overView.Dock = DockStyle.Fill;
                _overViewForm = new Form();
                _overViewForm.Text = "Overview";
                _overViewForm.Controls.Add(_overView);
                _overViewForm.Size = new Size(200, 200);
                _overViewForm.ShowInTaskbar = false;
                _overViewForm.Owner = this;
                // The Closed handler clears both fields, so the next call builds a fresh window.
                _overViewForm.Closed += OnOverviewClosed;
            }
            _overView.Observed = CurrentView;
            _overViewForm.Show();
        }
        /// <summary>
        /// Re-points an open overview at the current view. It does nothing when the window was
        /// never opened or has been disposed.
        /// </summary>
        private void ReloadOverview()
        {
            if (_overViewForm != null && !_overViewForm.IsDisposed)
            {
                _overView.Observed = CurrentView;
            }
        }
        private void OnOverviewClosed(Object sender, EventArgs evt)
        {
            // The sender check limits the reset to the window held in _overViewForm.
            if (sender == _overViewForm)
            {
                _overViewForm = null;
                _overView = null;
            }
        }
        public void OnMenuFIRManager(object sender, EventArgs args)
        {
            // One FIR Manager form is reused until it is disposed. It is owned by the main form.
            if (_FIRManagerForm == null || _FIRManagerForm.IsDisposed)
            {
                _FIRManagerForm = new FIRManagerForm();
                _FIRManagerForm.Owner = Instance;
            }
            _FIRManagerForm.Show();
            // When the reused form reports IsMinimum, Maximum is called so the form comes back
            // into view.
            if (_FIRManagerForm.IsMinimum)
            {
                _FIRManagerForm.Maximum();
            }
        }
        public void OnToolsSetTemperature(object sender, EventArgs args)
        {
            if (_temperatureForm == null || _temperatureForm.IsDisposed)
            {
                // The temperature and unit values are passed only when the form is built. A reused
                // form keeps the values it was built with.
                _temperatureForm = new TemperatureForm(Temperature, SelectedTemperatureUnits, SelectedSpeedUnits);
                _temperatureForm.Owner = Instance;
            }
            _temperatureForm.Show();
            if (_temperatureForm.IsMinimum)
            {
                _temperatureForm.Maximum();
            }
        }
        public void OnToolsSetMainESP(object sender, EventArgs args)
        {
            ShowSetMainESPDialog();
        }
        public void OnToolsToggleStandby(object sender, EventArgs args)
        {
            NetworkNode gonzo = null;
            // Picks the target device. In a project view it is the one selected network node, and
            // only when exactly one is selected. In a composite view it is the node that the view
            // shows. Otherwise the target stays null.
            if (CurrentView is ProjectView)
            {
                if (CurrentView.Selection.Count == 1 && CurrentView.Selection.Primary is NetworkNode)
                {
                    gonzo = (NetworkNode)CurrentView.Selection.Primary;
                }
            }
            else if (CurrentView is CompositeView)
            {
                gonzo = ((CompositeView)CurrentView).CompositeNode;
            }
            // Only a Gonzo can toggle standby. For any other node, or no node, nothing happens.
            if (gonzo is Gonzo)
            {
                ((gonzo as Gonzo)).ToggleStandby();
            }
        }
        public void OnToolsDSPResources(object sender, EventArgs args)
        {
            // Netlist IDs are pushed before the target is checked, so this runs even when no ESP
            // is selected.
            GatewayManager.Instance.PushNetlistIDs();
            NetworkNode networkNode = null;
            if (CurrentView is ProjectView)
            {
                if (CurrentView.Selection.Count == 1 && CurrentView.Selection.Primary is NetworkNode)
                {
                    networkNode = (NetworkNode)CurrentView.Selection.Primary;
                }
            }
            else if (CurrentView is CompositeView)
            {
                networkNode = ((CompositeView)CurrentView).CompositeNode;
            }

            if (networkNode is ESP)
            {
                var esp = (networkNode as ESP);
                // An ESP that has neither input nor output cards is reported and skipped. One kind
                // of card is enough to continue.
                if (!esp.HasInputNodes() && !esp.HasOutputNodes())
                {
                    MessageBox.Show(esp.GetDeviceTypeString() + " [" + esp.LabelString + "] has no input or output cards.",
                                     "No Inputs or Outputs", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                int status = esp.ExcecuteCalcEspResources(true);
                // Only a status of -1 is passed on to CheckCodeOfCalcESPResources. Any other
                // status is not acted on here.
                if(status == -1)
                {
                   CheckCodeOfCalcESPResources(status, esp);
                }


            }
        }
        public void OnToolsCPUResources(object sender, EventArgs args)
        {
            NetworkNode gonzo = null;
            if (CurrentView is ProjectView)
            {
                if (CurrentView.Selection.Count == 1 && CurrentView.Selection.Primary is NetworkNode)
                {
                    gonzo = (NetworkNode)CurrentView.Selection.Primary;
                }
            }
            else if (CurrentView is CompositeView)
            {
                gonzo = ((CompositeView)CurrentView).CompositeNode;
            }
            // The CPU meter opens only for an ESP and is modal. The target is chosen the same way
            // as for standby.
            if (gonzo is ESP)
            {
                var form = new CPUResourcesMeterDialog(gonzo)
                {
                    Text = string.Format("[{0}] {1}", gonzo.LabelString, "CPU Resources")
                };
                form.ShowDialog(Instance);
            }
        }
        public void OnToolsRunPSXProxy(object sender, EventArgs args)
        {
            // Toggles between PCProxyOnly and Both. Any value other than PCProxyOnly, not just
            // Both, switches to PCProxyOnly.
            if (PsxProxy != PSXProxyType.PCProxyOnly)
            {
                PsxProxy = PSXProxyType.PCProxyOnly;
            }
            else
            {
                PsxProxy = PSXProxyType.Both;
            }
            UpdateToolsCommandState();
        }

        public void OnToolsRunWithoutPSXProxy(object sender, EventArgs args)
        {
            IsPSXProxyAutoRunMode = !IsPSXProxyAutoRunMode;
            UpdateToolsCommandState();
        }
        public void OnToolsNetworkAddress(object sender, EventArgs args)
        {
            var setNetworkAddressDialog = new SetNetworkAddressDialog();
            // The session's use-as-default flag goes into the modal dialog and is read back
            // afterwards, whatever the dialog result.
            setNetworkAddressDialog.SetUseAsDefault(sessionSaveProjectSettings);
            setNetworkAddressDialog.ShowDialog();
            sessionSaveProjectSettings = setNetworkAddressDialog.GetUseAsDefault();
        }
        public void OnToolsFilePassword(object sender, EventArgs args)
        {
            if (_setPasswdDialog == null || _setPasswdDialog.IsDisposed)
            {
                // The old password is asked for only when a password is set and it differs from
                // the fixed value compared here. Cancelling that prompt returns without opening
                // the set-password dialog.
                if (ProjectInformation.Password.Length > 0 && !ProjectInformation.Password.Equals("d4703f297aedf447c7dd85db46a3d075"))
                {
                    var oldPasswdDialog = new LoginDialog("Enter Old Password");
                    if (oldPasswdDialog.ShowDialog(Instance) != DialogResult.OK)
                    {
                        return;
                    }
                }
                _setPasswdDialog = new SetPasswordDialog();
                _setPasswdDialog.Owner = Instance;
            }
            _setPasswdDialog.Show();
        }
        public void OnToolsConnect(object sender, EventArgs args)
        {
            // Acts as a connect/disconnect toggle that is keyed on IsOnline.
            if (IsOnline)
            {
                GoOffline(true);
                if (AutoReconnectForm != null)
                {
                    // CanClose is set before Close so the auto-reconnect form is allowed to close.
                    AutoReconnectForm.CanClose = true;
                    AutoReconnectForm.Close();
                }
            }
            else
            {
                // In monitor mode, connecting means finding a download instead of going online.
                // The tabs are hidden when the callback runs.
                if (IsMonitorMode)
                {
                    FindDownload((b, info) =>
                    {
                        HideTabs();
                    });
                    return;
                }
                try
                {
                   var twoOrMoreOfMasterAmmGated =  GetTwoOrMoreOfMasterAmmGated();
                   var twoOrMoreOfMasterAmm = GetTwoOrMoreOfMasterAmm();
                    // Gated Master AMMs are checked before gain-sharing ones, and only the first
                    // offending link is reported. Either duplicate stops the connection before
                    // GoOnline.
                    if (twoOrMoreOfMasterAmmGated.Item1)
                    {
                        MessageBox.Show($"There are two or more 'Master' Gated AMM in Link '{twoOrMoreOfMasterAmmGated.Item2}'.", "Error", MessageBoxButtons.OK);
                        return;
                    }
                    if (twoOrMoreOfMasterAmm.Item1)
                    {
                        MessageBox.Show($"There are two or more 'Master' Gain Sharing AMM in Link '{twoOrMoreOfMasterAmm.Item2}'.", "Error", MessageBoxButtons.OK);
                        return;
                    }
                    GoOnline();
                }
                catch (FirmwareOutOfDateException e)
                {
                    // Each mismatch is tagged in the exception data and logged, then the matching
                    // update form is opened instead of connecting.
                    e.Data.Add("Exception Filter", "FirmwareOutOfDateException");
                    ApplicationLog.Error(e);
                    ShowCSUpdateForm();
                }
                catch (EqPresetOutOfDateException e)
                {
                    e.Data.Add("Exception Filter", "EQPresetOutOfDateException");
                    ApplicationLog.Error(e);
                    ShowEQPresetForm();
                }

            }
        }

        /// <summary>
        /// Looks for a link that holds two or more Master gated AMMs. Master AMMs are grouped by
        /// their string LinkId and only groups larger than one are kept; each group's first item
        /// gives the link, which is parsed with int.Parse. For example, Master LinkIds "3", "3" and
        /// "5" give (true, 3). With no duplicates the result is (false, 0).
        /// </summary>
        private Tuple<bool, int> GetTwoOrMoreOfMasterAmmGated()
        {
            List<AMMGated> ammGateds = Instance.GetAbstractNodes<AMMGated>().Where(ammGated => ammGated.LinkType == AMMGated.AmmLinkType.Master).ToList();
            if (ammGateds.Count > 0)
            {
                // GroupBy keeps the order in which each key first appears, so the duplicated link
                // met first is the one returned. A LinkId that is not numeric makes int.Parse
                // throw a FormatException.
                List<int> linkIds = (ammGateds.GroupBy(ammGated => ammGated.LinkId).Where(g => g.Count() > 1).Select(g => g.FirstOrDefault()).ToList().Select(ammGated => int.Parse(ammGated.LinkId)).ToList());
                if (0 < linkIds.Count)
                {
                    return new Tuple<bool, int>(true, linkIds[0]);
                }
            }
            return new Tuple<bool, int>(false, 0);
        }

        /// <summary>
        /// Same check as GetTwoOrMoreOfMasterAmmGated, applied to gain-sharing AMMs.
        /// </summary>
        private Tuple<bool, int> GetTwoOrMoreOfMasterAmm()
        {
            List<AMM> ammGas = Instance.GetAbstractNodes<AMM>().Where(amm => amm.LinkType == AMM.AmmLinkType.Master).ToList();
            if (ammGas.Count > 0)
            {
                List<int> linkIds = (ammGas.GroupBy(amm => amm.LinkId).Where(g => g.Count() > 1).Select(g => g.FirstOrDefault()).ToList().Select(amm => int.Parse(amm.LinkId)).ToList());
                if (0 < linkIds.Count)
                {
                    return new Tuple<bool, int>(true, linkIds[0]);
                }
            }
            return new Tuple<bool, int>(false, 0);
        }
        public void OnToolsScan(object sender, EventArgs args)
        {
            // The undo history is cleared before scanning.
            ClearUndoManager();
            Scan();
        }

        public void OnToolsMute(object sender, EventArgs args)
        {
           SystemMute(!IsSystemMute);
        }

        private void ShowSetMainESPDialog()
        {
            // ESPs take priority, and they are passed in the order GetAbstractNodes returns them.
            // Gonzos are used only when the project has no ESP.
            List<ESP> espList = GetAbstractNodes<ESP>();
            if (espList.Count > 0)
            {
                NetworkNode[] espArray = espList.ToArray();
                ShowSetMainESPDialog(espArray);
                return;
            }
            // Only networked Gonzos are offered, sorted by node number.
            List<Gonzo> gonzos = GetAbstractNodes<Gonzo>().Where(t => t.IsNetworked).ToList();
            gonzos.Sort(Comparators.NodeNumber);
            var gonzoArray = gonzos.ToArray();
            ShowSetMainESPDialog(gonzoArray);
        }
        public void ShowSetMainESPDialog(NetworkNode[] dspArray)
        {
            // Does nothing while online or when there is no candidate to offer.
            if (IsOnline || dspArray == null || dspArray.Length < 1)
            {
                return;
            }

            var goanzos = GetAbstractNodes<Gonzo>();
            // The filtering applies only when a PowerShareX is among the candidates or anywhere in
            // the project.
            if (dspArray.Any(gnz => gnz.IsPowerShareX) || (goanzos != null && goanzos.Any(gnz => gnz.IsPowerShareX)))
            {
                if (dspArray.Any(gnz => gnz.IsSummitD))
                {
                    dspArray = (from gnz in dspArray
                                where gnz.IsSummitD == false
                                select gnz).ToArray();
                }
                // First SummitD units are removed, then, if any PowerMatch remains, only
                // PowerMatch units are kept. For example, [PowerMatch A, SummitD B, other C]
                // becomes [A, C] and then [A]. The dialog opens with whatever is left.
                if (dspArray.Any(gnz => gnz.IsPowerMatch))
                {
                    dspArray = (from gnz in dspArray
                                where gnz.IsPowerMatch == true
                                select gnz).ToArray();
                }
            }

            var dialog = new MainESPSettingDialog(dspArray);
            dialog.ShowDialog(this);
        }

        public void OnSystemUpdateFirmware(object sender, EventArgs args)
        {
            // Over USB, either in USB mode or with a USB connection present, the CS update form is
            // used instead of the firmware updater.
            if (m_bUSBMode || m_bUSBConnectionPresent)
            {
                ShowCSUpdateForm();
                return;
            }
            ExecuteFirmUpdater();
        }

        public void OnSystemUpdateEQFile(object sender, EventArgs args)
        {
            ShowEQPresetForm();
        }

        public void OnSystemNetworkSetup(object sender, EventArgs args)
        {
            ShowNetworkSetupForm();
        }

        public void OnSystemHostNicSetup(object sender, EventArgs args)
        {
            ShowHostNicInterfaceForm();
        }

        public void OnSystemRemoteNetworkConnection(object sender, EventArgs args)
        {
            // The populated form is chosen when at least one networked device exists. Otherwise
            // the unpopulated form is chosen.
            var n = GetNetworkedDeviceCount();
            if (n > 0)
            {
                ShowRemoteNetworkConnectionPopulatedForm();
            }
            else
            {
                ShowRemoteNetworkConnectionUnpopulatedForm();
            }
        }
        public void OnSystemAdvancedNetworkingMode(object sender, EventArgs args)
        {
            IsAdvancedNetworkingMode = !IsAdvancedNetworkingMode;
            UpdateSystemCommandState();
            // Leaving advanced mode falls back to a fixed prefix length of 24, which also becomes
            // the project gateway mask. Entering advanced mode keeps the current mask.
            string prefixLength = IsAdvancedNetworkingMode ? null : "24";
            if (!IsAdvancedNetworkingMode)
            {
                ProjectGatewayMask = int.Parse(prefixLength);
            }

            // In advanced mode the network and gateway addresses are saved as null. Otherwise the
            // project's own prefix and gateway are saved.
            string networkAddress = IsAdvancedNetworkingMode ? null : GetProjectNetworkAddressPrefix();
            string gatewayAddress = IsAdvancedNetworkingMode ? null : ProjectGatewayAddress;
            // The file is saved on every toggle, after the command states have been refreshed.
            BroadcastAddressFileManager.Instance.Save(networkAddress, prefixLength, null, gatewayAddress);
        }
        public void OnSystemToggleRemoteMode(object sender, EventArgs args)
        {
            // The flag is true only while OnFileNew runs. The project is reset before the mode
            // flips, and the command states are refreshed after; unsaved changes are asked for
            // here, so a cancel leaves both the project and the mode.
            if (ShowSaveCheckDialog() == DialogResult.Cancel)
            {
                return;
            }
            this.inRemoteTransition = true;
            this.OnFileNew(null, null);
            this.inRemoteTransition = false;
            IsRemoteConnectionMode = !IsRemoteConnectionMode;
            UpdateToolsCommandState();
            UpdateSystemCommandState();
        }
        public void OnAddEndpoints(object sender, EventArgs args)
        {
            DanteNetworkMngr.RefillDanteQueue();
        }

        public void OnSystemStoreDanteSubscriptions(object sender, EventArgs args)
        {
            // While the network ignore flag is set, the stored message is shown and no
            // subscriptions are transferred.
            if (isNetworkIgnoreMode)
            {
                ErrorMessageFactory.Instance.ShowMessage(this, "IgnoreFlagSet", "ControlSpace Designer",
                    MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            TransferDanteSubscriptions();
        }
    }
}
