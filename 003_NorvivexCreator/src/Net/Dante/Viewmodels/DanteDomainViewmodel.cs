/*
 * Backs the Dante domain configuration window. On construction it registers itself with the
 * DanteNetworkController singleton, and CloseWindow unregisters it. It also loads the controller's
 * stored domain info into its fields and builds the server list, sorted by name with a "Manual"
 * entry appended last. UpdateDdmList swaps in a new server list and keeps the current selection
 * when an item with the same display value is still listed. The public SetDanteDomainInfo turns
 * the chosen mode into a server entry and writes it, with the credentials, back to the controller.
 * It then requests a login when the user is active. Because the selected-item setter refuses items
 * missing from ServerItems, ServerItems has to be replaced before a selection from the new list is
 * set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Net.Dante.Viewmodels
{
    public class DanteDomainViewmodel : General.ViewModels.BaseViewModel
    {
        bool isAutoDiscovery;
        bool isUserActive;
        bool showPassword;
        DdmServerInfo serverComboboxSelectedItem;
        ObservableCollection<DdmServerInfo> ddmServerItems;
        ObservableCollection<DdmServerInfo> serverItem = new ObservableCollection<DdmServerInfo>();
        string manualServerName;
        string username;
        string password;

        DanteDomainInfo ddmInfo;
        /// <summary>
        /// Placeholder entry appended at the end of every server list built here; manual mode
        /// selects it in the combobox.
        /// </summary>
        DdmServerInfo manualServerInfo = new DdmServerInfo("Manual", "", "");
        /// <summary>
        /// Port given only to entries built from the manually typed name or address; discovered
        /// entries keep their own values.
        /// </summary>
        const string PortNumber = "8443";

        public DanteDomainViewmodel()
        {
            // Lets the controller hold the open window's view model; CloseWindow clears this
            // reference again.
            DanteNetworkController.Instance.danteDomainViewmodel = this;
            ObservableCollection<DdmServerInfo> ddmList = DanteNetworkController.Instance.DdmList;
            if (ddmList == null)
            {
                ddmList = new ObservableCollection<DdmServerInfo> { };
            }
            else
            {
                // A sorted copy, so appending the Manual entry below leaves the controller's own
                // collection untouched.
                ddmList = new ObservableCollection<DdmServerInfo>(DanteNetworkController.Instance.DdmList.OrderBy(i => i.ServerName));
            }

            ddmList.Add(manualServerInfo);
            ddmServerItems = ddmList;
            // Order matters: ddmInfo must be loaded before UpdateDanteInfo reads it, and
            // UpdateDanteInfo sets the mode flag that UpdateAutoDiscoveryCombobox reads.
            ddmInfo = GetDanteDomainInfo();
            UpdateDanteInfo();
            UpdateAutoDiscoveryCombobox();
        }

        /// <summary>
        /// Clears both the controller's and IDEForm's reference to this window; the view model's
        /// own fields are left as they are.
        /// </summary>
        public void CloseWindow()
        {
            DanteNetworkController.Instance.danteDomainViewmodel = null;
            IDEForm.Instance.DanteDomainConfigurationWindow = null;
            
        }

        void UpdateDanteInfo()
        {
            // With no stored domain info, the window opens in auto-discovery mode with empty
            // credentials.
            if (ddmInfo == null)
            {
                isAutoDiscovery = true;
                return;
            }

            isAutoDiscovery = ddmInfo.IsAutoDiscovery;
            isUserActive = ddmInfo.IsUserActive;
            username = ddmInfo.UserName;
            // Unlike the other fields, this is set through the property, so a change notification
            // is raised.
            Password = ddmInfo.Password;
            if (!IsAutoDiscovery )
            {
                // The manual text box shows the stored server name, or its IP address when the
                // name is empty.
                manualServerName = string.IsNullOrEmpty(ddmInfo.DmmServerInfo.ServerName) ? ddmInfo.DmmServerInfo.IpAddress : ddmInfo.DmmServerInfo.ServerName;
            }
            
        }
        /// <summary>
        /// Publishes the server list and picks the selection. Manual mode selects Manual. Otherwise
        /// an existing selection is kept if its display value is still listed. With no selection
        /// yet, the server stored in ddmInfo is chosen, falling back to the first item.
        /// </summary>
        public void UpdateAutoDiscoveryCombobox()
        {
            bool isAuto = IsAutoDiscovery;

            // This must happen before any selection change, because the ServerComboboxSelectedItem
            // setter ignores items that are not in ServerItems.
            ServerItems = ddmServerItems;
            if (!isAuto)
            {
                ServerComboboxSelectedItem = manualServerInfo;
                return;
            }

            if (ServerItems != null && ServerItems.Count > 0)
            {
                
               if (ServerComboboxSelectedItem == null)
                {
                    //for showing the last selected auto discovery server name
                    if (ddmInfo != null && ServerItems.Any(item => item.DisplayValue.Equals(ddmInfo.DmmServerInfo.DisplayValue)))
                    {
                        // Takes the list's own instance that matches the stored server, so the
                        // combobox selects an object it actually contains.
                        ServerComboboxSelectedItem = ServerItems.FirstOrDefault(item => item.DisplayValue.Equals(ddmInfo.DmmServerInfo.DisplayValue));
                     }
                    else
                    {
                        // The first item is the alphabetically first server, or Manual when
                        // nothing was discovered.
                        ServerComboboxSelectedItem = ServerItems.First();
                    }
                    
                }
                else
                {
                    if (ServerItems.Any(item => item.DisplayValue.Equals(ServerComboboxSelectedItem.DisplayValue)))
                    {
                        // Swaps the old selection for the matching instance in the current list,
                        // so the bound item belongs to the collection shown.
                        ServerComboboxSelectedItem = ServerItems.FirstOrDefault(item => item.DisplayValue.Equals(ServerComboboxSelectedItem.DisplayValue));
                    }
                    else
                    {
                        ServerComboboxSelectedItem = ServerItems.First();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Replaces the server list with a sorted copy of ddmList plus Manual. When the old or the
        /// new list holds only Manual, the first item is selected. Otherwise the previous selection
        /// is kept if its display value is still listed, else the first item is chosen. Example:
        /// old [A, Manual] with A selected and new [B, C, Manual] gives B.
        /// </summary>
        public void UpdateDdmList(ObservableCollection<DdmServerInfo> ddmList )
        {
            if (ddmList == null)
            {
                ddmList = new ObservableCollection<DdmServerInfo> { };
            }
            else
            {
                ddmList = new ObservableCollection<DdmServerInfo>(ddmList.OrderBy(item => item.ServerName));
            }
            ddmList.Add(manualServerInfo);
            // Counted before the list is replaced; a count of 1 means the old list held only the
            // Manual entry.
            int prevCount = ServerItems.Count();
            ServerItems = ddmList;
            if (prevCount == 1 || ddmList.Count == 1)
            {
                ServerComboboxSelectedItem = ServerItems.First();
            }
            else
            {
                if (ServerComboboxSelectedItem != null && ServerItems.Any(item => item.DisplayValue.Equals(ServerComboboxSelectedItem.DisplayValue)))
                {
                    ServerComboboxSelectedItem = ServerItems.FirstOrDefault(item => item.DisplayValue.Equals(ServerComboboxSelectedItem.DisplayValue));
                }
                else
                {
                    ServerComboboxSelectedItem = ServerItems.First();
                }
            }
            
        }

        

        DanteDomainInfo GetDanteDomainInfo()
        {
            return DanteNetworkController.Instance.DanteDomainInfo;
        }

        void SetDanteDomainInfo(DanteDomainInfo info)
        {
            DanteNetworkController.Instance.DanteDomainInfo = info;
        }

		public bool IsAutoDiscovery
        {
            get
            {
                return isAutoDiscovery;
            }
            set
            {
                isAutoDiscovery = value;
                NotifyPropertyChanged("IsAutoDiscovery");
            }
        }
        
        public bool IsUserActive
        {
            get
            {
                return isUserActive;
            }
            set
            {
                isUserActive = value;
                NotifyPropertyChanged("IsUserActive");
            }
        }

        /// <summary>
        /// Only flips the flag; a login is requested only when SetDanteDomainInfo later runs with
        /// the flag true.
        /// </summary>
        public void LoggedStatusChanged()
        {
            IsUserActive = !isUserActive;
        }

        public bool ShowPassword
        {
            get
            {
                return showPassword;
            }
            set
            {
                showPassword = value;
                NotifyPropertyChanged("ShowPassword");
            }
        }

        public ObservableCollection<DdmServerInfo> ServerItems
        {
            get
            {
                return serverItem;
            }
            set
            {
                serverItem = value;
                NotifyPropertyChanged("ServerItems");
            }
        }

        public DdmServerInfo ServerComboboxSelectedItem
        {
            get
            {
                return serverComboboxSelectedItem;
            }
            set
            {
                // Null, or an item whose display value is not in ServerItems, is ignored: the old
                // selection stays and no notification is raised.
                if (value == null || 
                    !ServerItems.Any(item => item.DisplayValue.Equals(value.DisplayValue)))
                {
                    return;
                }

                serverComboboxSelectedItem = value;
                NotifyPropertyChanged("ServerComboboxSelectedItem");
            }
        }

        public string ManualServerName
        {
            get
            {
                return manualServerName;
            }
            set
            {
                manualServerName = value;
                NotifyPropertyChanged("ManualServerName");
            }
        }
        public string UserName
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
                NotifyPropertyChanged("UserName");
            }
        }
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Builds the server info from the current mode and stores it, together with the
        /// credentials, in the controller's domain info (the window's OK); an active user is then
        /// logged in.
        /// </summary>
        public void SetDanteDomainInfo()
        {

            DdmServerInfo ddmSeverInfoToUse = null;
            // Auto mode uses the combobox selection. Manual mode builds an entry on the fixed
            // port, putting the text in the IP field when it parses as an address and in the name
            // field otherwise.
            if(IsAutoDiscovery)
            {
                ddmSeverInfoToUse = ServerComboboxSelectedItem;
            }
            else if (Utility.IsValidIpAddressFormat(manualServerName))
            {
                ddmSeverInfoToUse = new DdmServerInfo("", manualServerName, PortNumber);
            }
            else
            { 
                ddmSeverInfoToUse = new DdmServerInfo(manualServerName, "", PortNumber) ;
            }

            // Only auto mode with nothing selected gets here, and then nothing is stored.
            if (ddmSeverInfoToUse == null)
            {
                return;
            }

            
            // The first save creates the info; later saves update the object loaded from the
            // controller in place, and either way it is stored back below.
            if (ddmInfo == null)
            {
                ddmInfo = new DanteDomainInfo(ddmSeverInfoToUse, UserName, Password, IsUserActive, IsAutoDiscovery);
            }
            else
            {
                ddmInfo.DmmServerInfo = ddmSeverInfoToUse;
                ddmInfo.UserName = UserName;
                ddmInfo.Password = Password;
                ddmInfo.IsUserActive = IsUserActive;
                ddmInfo.IsAutoDiscovery = IsAutoDiscovery;
            }
          
            SetDanteDomainInfo(ddmInfo);
            // The login request comes only after the new server and credentials have been stored
            // on the controller.
            if (IsUserActive)
            {
                DanteListenerThread.RequestDDMLogin();
            }
        }
      
    }
}
