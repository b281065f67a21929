/*
 * Switches the editor between online and offline work with the ESP devices, and forwards menu and
 * toolbar commands to window panes, dialogs and selected nodes. OnConnectButton flips m_OnlineMode
 * first, then runs the download, upload or monitor steps chosen by m_OnlineActiveMode, and ends
 * with modeToOnline or modeToOffline. Those two methods connect or disconnect the sockets, notify
 * cz, and switch the toolbar, menus, status bar and graph views. Project data moves through two
 * temp files. MakeDownloadXML stores the document to XmlTempFile and compresses it into
 * CabTempFile. LoadDownLoadXML extracts CabTempFile and reopens the XML as the project view.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Diagnostics;
using style.net.lib;
using IDE.Menus;
using IDE.CommandBars;

using Northwoods.Go;

using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Common;

using Norvivex.Creator.Resources;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.DynamicLin;
using Norvivex.Creator.Upgrade;
using Norvivex.Creator.Net.ICMP;
using Norvivex.Creator.Nodes.IO;
using Norvivex.Creator.Nodes.XML;

namespace Norvivex.Creator.View
{
	public partial class IDEForm : Form
	{
		/// <summary>
		/// Toggles online and offline mode, but only when the project holds at least one ESP node.
		/// With no ESP nodes it does nothing beyond focusing the view.
		/// </summary>
		public void OnConnectButton(Object sender,EventArgs evt)
		{
			SetFocusCurrentView(true);		//Focus MainWindow

			AbstractNode[] espNodes = App.ProjectPanel.GetDevicesList(typeof(ESP));
			if( espNodes.Length > 0 )
			{
				// The mode is flipped before any work, so everything below reads the target mode.
				// Each abort path must flip it back.
				m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode change
				
				// Remembers whether the change flag was already locked, so that the finally block
				// restores that state instead of always unlocking.
				bool location_change = IsLockedChangeFlag();
				try{
					LockChangeFlag();

					if( m_OnlineMode == true ){
						//*********** OnLine ************
						if( !CheckCompatibility() )
						{
							// Throwing here lands in the outer catch, which flips m_OnlineMode
							// back to offline.
							throw new Exception("CheckCompatibility");
						}
						// Each ESP flagged for download is connected briefly just to receive the
						// current time. Errors from one device are ignored so the loop continues.
						// The finally disconnects any ESP left connected, including one that was
						// already connected before this loop.
						foreach( AbstractNode eNode in espNodes )
						{
							ESP esp = (ESP)eNode;
							try{
								if( !esp.IsConnectedToDevice )
								{
									if( esp.DownLoadCheckFlag )
									{
										esp.ConnectToDevice();
									}
								}
								esp.SendCurrentTime();
							}catch( Exception ){
								//nop
							}finally{
								if( esp.IsConnectedToDevice ){
									esp.DisconnectFromDevice();
								}
							}
						}

						// A result of -1 aborts. A result of 1 opens the online settings dialog
						// and runs the mode read afterwards. Any other value skips straight to
						// modeToOnline with m_OnlineActiveMode unchanged.
						int sgi_result = EspGuidIntegrityCheck();
						if( sgi_result == -1 )
						{
							throw new Exception("EspGuidIntegrityCheck");
						}else if( sgi_result == 1 )
						{
							//use Online Setting
							ToOnLineSettingDialog();
							// Per the case labels, 1 means download, 2 upload, 4 monitor and 0
							// cancel. Any other value leaves the switch and goes online without a
							// transfer.
							switch( m_OnlineActiveMode )
							{
							case 1:	//active : DownLoadOn
								//ESPnum>1 DownLoad Speed Dlg
								if( 1 < espNodes.Length )
								{
									DownloadESPForm ui = null;
									ui = new DownloadESPForm();
									DialogResult result = ui.ShowDialog( App );
									ui = null;
									if( result == DialogResult.Cancel )
									{
										throw new Exception("Cancel");
									}
								}

								//Before Actoion
								if( 0 != beforCheckOnline() )
								{
									// beforCheckOnline must return 0. Any other value aborts
									// before the download data is built.
									throw new Exception("beforCheckOnline");
								}

								//Make Download XML
								if( !MakeDownloadXML() )
								{
									// The temp XML and cab files are built once, before any device
									// download starts.
									MessageBox.Show("Make Error is DownLoad Data!!", "DownLoad", MessageBoxButtons.OK, MessageBoxIcon.Error);
									throw new Exception("MakeDownloadXML");
								}

								//Start DownLoad
								foreach( AbstractNode eNode in espNodes )
								{
									ESP esp = (ESP)eNode;
									if( esp.DownLoadCheckFlag )
									{
										if( !esp.Download() )
										{
											throw new Exception("Download");
										}
									}
								}

								//Delete Temp File
								ClearTempFile();
								break;
							case 2:	//active : UpLoadOn
							case 4:	//active : MonitorOn
								//SessionESP(MainESP) Find
								bool serchFlag = false;
								foreach( AbstractNode eNode in espNodes )
								{
									ESP esp = (ESP)eNode;
									if( esp.IsMainESP() )
									{
										//Start UpLoad
										if( !esp.Upload() )
										{
											throw new Exception("Upload");
										}

										serchFlag = true;
										break;
									}
								}
								if( serchFlag == false )
								{
									throw new Exception("(Upload)Not MianESP");
								}
								//Import Download Zip
								if( !LoadDownLoadXML() )
								{
									// LoadDownLoadXML replaces the open project view with the
									// uploaded data, so the device lists must be read again after
									// it.
									MessageBox.Show("Error is UpLoad Data!!", "UpLoad", MessageBoxButtons.OK, MessageBoxIcon.Error);
									throw new Exception("LoadDownLoadXML");
								}

								//SubSession Procesing
								AbstractNode[] duploNodes = App.ProjectPanel.GetDevicesList(typeof(Duplo));
								CreatorIcmpClient ic = CreatorIcmpClient.Instance;
								string[] returnVal = ic.Scan();
								if( returnVal != null )
								{
									foreach( Duplo duplo in duploNodes )
									{
										for( int i=0 ; i<returnVal.Length ; i++ )
										{
											string airp = ic.samplingIpAddress(returnVal[i]);
											if( airp.Equals((string)duplo["IPAddress"]) )
											{
												duplo[AbstractNode.DefaultBankName, "BuildVersion"] = ic.samplingBuildVersion( returnVal[i] );
											}
										}
									}
								}

								//MainSession RE-Search
								espNodes = App.ProjectPanel.GetDevicesList(typeof(ESP));
								foreach( ESP esp in espNodes )
								{
									// Each ESP of the reloaded document runs its firmware update
									// step.
									esp.TechnicFirmwareUpdate();
								}

								//Location change Off
								m_ProjectView.Doc.Location = "";

								//UpLoad
								if( m_OnlineActiveMode == 4 )
								{//Monitoring
									// Monitoring pulls live state in a fixed order: the preset
									// number and Duplo UI from the main ESP, Technic UI from each
									// ESP, groups from the main ESP, then SP modules from each
									// ESP. This loop has no break, so the last main ESP found is
									// used. With none, only the per-ESP steps run.
									ESP mainEsp = null;
									foreach( ESP eNode in espNodes )
									{
										if( eNode.IsMainESP() )
										{
											mainEsp = eNode;
										}
									}
									
									if( mainEsp != null )
									{
										if( !mainEsp.ReciveCurrentPresetNumber() )
										{
											throw new Exception("ReciveCurrentPresetNumber");
										}
									}

									//2. UI Get!
									if( mainEsp != null )
									{
										// The lock state is saved before locking. The lock is
										// released only if it was not already held, so an outer
										// lock survives.
										bool lock_ = mainEsp.IsLockSendMessage();
										try{
											mainEsp.LockSendMessage();
											if( !mainEsp.ReciveCurrentDataForPUI("DUPLO") )
											{
												throw new Exception("ReciveCurrentDataForPUI (DUPLO)");
											}
										}
										finally{
											if( !lock_ )
											{
												mainEsp.UnLockSendMessage();
											}
										}
									}

									foreach( ESP esp in espNodes )
									{
										bool lock_ = esp.IsLockSendMessage();
										try{
											esp.LockSendMessage();
											if( !esp.ReciveCurrentDataForPUI("TECHNIC") )
											{
												throw new Exception("ReciveCurrentDataForPUI (TECHNIC)");
											}
										}
										finally{
											if( !lock_ )
											{
												esp.UnLockSendMessage();
											}
										}
									}

									//3. Group Get!
									if( mainEsp != null )
									{
										if( !mainEsp.ReciveCurrentDataForGroups() )
										{
											throw new Exception("ReciveCurrentDataForGroups");
										}
									}

									//4. SPModules Get!
									foreach( ESP esp in espNodes )
									{
										bool lock_ = esp.IsLockSendMessage();
										try{
											esp.LockSendMessage();
											if( !esp.ReciveCurrentDataForSPModules() )
											{
												throw new Exception("ReciveCurrentDataForSPModules");
											}
										}
										finally{
											if( !lock_ )
											{
												esp.UnLockSendMessage();
											}
										}
									}
								}else
								{//Online:BOPS
									// In the non-monitor upload path, the main ESP is only sent
									// its power-on state.
									ESP mainEsp = null;
									foreach( ESP eNode in espNodes )
									{
										if( eNode.IsMainESP() )
										{
											mainEsp = eNode;
										}
									}
									if( mainEsp != null )
									{
										mainEsp.SendPowerOnState();
									}
								}
								break;

							// Cancel flips the mode back and returns. The finally block still runs
							// and restores the change flag. Because the mode is offline again,
							// undo data is kept.
							case 0:	//active : Cancel
								m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
								return;
							}
						}

						//Online Process
						if( !modeToOnline() )
						{
							// Every online path that did not cancel reaches here, including a guid
							// check result other than -1 or 1.
							throw new Exception("modeToOnline");
						}

						//Online LockFlag Send
						if( m_OnlineActiveMode == 1 )		//DownLoadOn
						{
							//Duplo
							AbstractNode[] NodeArray = App.ProjectPanel.GetDevicesList(typeof(Duplo));
							// After a download, each Duplo is sent its own Lock value from the
							// default bank. Technic nodes send their lock with no argument.
							foreach( Duplo node in NodeArray )
							{
								bool flgLock = (bool)node[AbstractNode.DefaultBankName, "Lock"];
								node.sendLockPUI( flgLock );
							}

							//Technic
							AbstractNode[] NodeArray2 = App.ProjectPanel.GetDevicesList(typeof(Technic));
							foreach( Technic node in NodeArray2 )
							{
								bool flgLock = (bool)node[AbstractNode.DefaultBankName, "Lock"];
								node.sendLockPUI();
							}
						}

						//MutueCheck (OnLine Only)
						if( m_OnlineMode )
						{
							// Syncs mute with the main ESP's answer: rc 1 expects SystemMute true,
							// and rc 0 expects it false. A mismatch calls OnSystemMute. Any other
							// rc changes nothing.
							ESP mainEsp = ProjectPanel.GetMainESP();
							if( mainEsp != null )
							{
								int rc = mainEsp.OnQuirySystemMute();
								if( rc == 1 )
								{
									if( mainEsp.SystemMute == false )
									{
										OnSystemMute(null , null);	//Change SystemMute
									}
								}
								else
								if( rc == 0 )
								{
									if( mainEsp.SystemMute == true )
									{
										OnSystemMute(null , null);	//Change SystemMute
									}
								}
							}
						}
					}else{
						//*********** OffLine ************
						ToOffLineSettingDialog();
						// Going offline reads m_OnlineActiveMode after the offline dialog: 1
						// download, 3 change data, 0 cancel. Other values leave the mode flipped
						// without calling modeToOffline.
						switch( m_OnlineActiveMode )
						{
						// Unlike the online download, this disconnects first and then builds and
						// downloads the data. ClearTempFile is not called on this path.
						case 1:	//active : DownLoadOn
							//Change OffLine
							if( !modeToOffline() )
							{
								m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
								throw new Exception("modeToOfline");
							}

							//Make Download XML
							if( !MakeDownloadXML() )
							{
								MessageBox.Show("Make Error is DownLoad Data!!", "DownLoad", MessageBoxButtons.OK, MessageBoxIcon.Error);
								m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
								throw new Exception("MakeDownloadXML");
							}

							//Start DownLoad
							foreach( AbstractNode eNode in espNodes )
							{
								ESP esp = (ESP)eNode;
								if( esp.DownLoadCheckFlag )
								{
									if( !esp.Download() )
									{
										m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
										throw new Exception("Download");
									}
								}
							}
							break;
						case 3:	//active : ChangeDataOn
							if( !modeToOffline() )
							{
								m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
								throw new Exception("modeToOfline");
							}
							break;

						case 0:	//active : Cancel
							m_OnlineMode = !m_OnlineMode;		// Online/Offline Mode Roll Back
							return;
						}
					}
				}catch( Exception ){
					// Catches every exception thrown above, including the deliberate ones used as
					// aborts, and flips the mode back.
					m_OnlineMode = !m_OnlineMode;	// Online/Offline Mode Roll Back
				}finally{
					//UndoData All Clear
					if( m_OnlineMode )
					{
						// Undo history is discarded only when the form ends up online.
						App.ClearUndoData();
					}
					if( location_change == true )
					{
						LockChangeFlag();
					}else{
						UnLockChangeFlag();
					}
				}

			}
		}

		/// <summary>
		/// Connects each ESP that is not yet connected, starting level monitoring once its socket
		/// reports connected. In download mode, ESPs without DownLoadCheckFlag are skipped. It then
		/// switches the UI to online and returns true.
		/// </summary>
		private bool modeToOnline()
		{
			AbstractNode[] espNodes = App.ProjectPanel.GetDevicesList(typeof(ESP));
			try{
				foreach( AbstractNode eNode in espNodes )
				{
					ESP esp = (ESP)eNode;
					if( m_OnlineActiveMode == 1 )		//DownLoadOn
					{
						if( !esp.DownLoadCheckFlag )
						{
							continue;
						}
					}
					if( !esp.IsConnectedToDevice )
					{
						if( !esp.OnConnect( this,new EventArgs() ) )
						{
							// A failed connect aborts the whole loop. The catch then disconnects
							// every connected ESP, including ones connected before this call.
							throw new Exception("OnConnect");
						}
						if( esp.SOCKET != null && esp.SOCKET.IsConnected == true )
						{
							esp.OnStartLevelMonitoring( this,new EventArgs() );
						}
					}
				}
				//連動コントロール:Delegate起動
				if( cz != null )
				{
					// Subscribers to cz are told the form is now online.
					cz.Invoke(this, new ConnectChangedEventArgs(ConnectEventType.ONLINE));
				}
				changeOnlineToolBar(true);
				changeOnlineMenu(true);
				sbEx.SetStatusConnect(true);			
				connect.Image = myImageList.Images[ID_MENU_ALIGN_BOTTOMS];
				connect.ToolTip = "Go off-line";


				// Each tab's control is cast to GraphViewWindow. An exception here is also caught,
				// which disconnects the devices and returns false.
				for(int i=0; i < tbc.TabPages.Count; i++)
				{
					if(!((GraphViewWindow)tbc.TabPages[i].Control).View.FixOnline)
					{
						((GraphViewWindow)tbc.TabPages[i].Control).View.SetOnlineFixView(true);
					}
					((GraphViewWindow)tbc.TabPages[i].Control).View.SetSystemMuteView(m_ProjectView.fSystemMute);
				}

				// オンラインになったときもデータ変更したものにしておく
				m_bOnlineChangeData = false;

				return true;
			}catch( Exception ){
				foreach( AbstractNode eNode in espNodes )
				{
					ESP esp = (ESP)eNode;
					if( esp.IsConnectedToDevice && esp.SOCKET != null )
					{
						if( esp.SOCKET.IsConnected == true )
						{
							esp.OnStopLevelMonitoring( this,new EventArgs() );
						}
						esp.OnDisconnect( this,new EventArgs() );
					}
				}
				// False tells OnConnectButton to abort and roll the mode back.
				return false;
			}
		}

		/// <summary>
		/// Disconnects every connected ESP, stopping level monitoring first when its socket is
		/// still connected. A failed disconnect sets rc to false, but the loop and the UI switch to
		/// offline still complete.
		/// </summary>
		private bool modeToOffline()
		{
			bool rc = true;

			AbstractNode[] espNodes = App.ProjectPanel.GetDevicesList(typeof(ESP));
			foreach( AbstractNode eNode in espNodes )
			{
				ESP esp = (ESP)eNode;
				if( esp.IsConnectedToDevice && esp.SOCKET != null )
				{
					if( esp.SOCKET.IsConnected == true )
					{
						esp.OnStopLevelMonitoring( this,new EventArgs() );
					}
					if( !esp.OnDisconnect( this,new EventArgs() ) )
					{
						rc = false;
					}
				}
			}
			//連動コントロール:Delegate起動
			if( cz != null )
			{
				cz.Invoke(this, new ConnectChangedEventArgs(ConnectEventType.OFFLINE));
			}
			changeOnlineToolBar(false);
			changeOnlineMenu(false);
			sbEx.SetStatusConnect(false);			
			connect.Image = myImageList.Images[ID_MENU_ALIGN_VERTICALCENTER];
			connect.ToolTip = "Go on-line";

			for(int i=0; i < tbc.TabPages.Count; i++)
			{
				// Only views currently fixed for online are released. Already-free views are left
				// alone.
				if(((GraphViewWindow)tbc.TabPages[i].Control).View.FixOnline)
				{
					((GraphViewWindow)tbc.TabPages[i].Control).View.SetOnlineFixView(false);
				}
			}

			return rc;
		}

		protected void disConnectESP( ESP esp, object sender,EventArgs evt )
		{
			// Thin wrapper so callers pass the ESP together with the event arguments.
			esp.OnDisconnect( sender , evt );
		}
		protected bool connectESP( ESP esp, object sender,EventArgs evt )
		{
			return esp.OnConnect( sender , evt );
		}

		/** 
		 * Delete Temp File.
		 */
		public void ClearTempFile()
		{
			// Removes both temp files used to move project data. FileInfo.Delete raises no error
			// when a file is already absent.
			FileInfo fi;
			fi = new FileInfo(XmlTempFile);
			fi.Delete();
			fi = new FileInfo(CabTempFile);
			fi.Delete();
		}

		/**
		 * Get XmlTempFile Data.
		 */
		public string GetXmlTempFileString()
		{
            // Returns the whole XmlTempFile text, or an empty string when reading fails. Errors
            // are only written to the console.
            StreamReader st = null;
            string line = "";
			try
			{
				// Read back the file
				st = new StreamReader(XmlTempFile);
				line = st.ReadToEnd();
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR GetXmlTempFileString");
				Console.WriteLine( e.StackTrace );
			} 
			finally 
			{
				if( st != null )
				{
					st.Close();
				}
			}
			return line;
		}

		/**
		 * Get CabTempFile Data.
		 */
		public byte[] GetCabTempFileData()
		{
            // Returns the cab bytes sized to the file length, or null when the file cannot be
            // opened or read.
            FileStream fs = null;
            byte[] returnVal = null;
			try
			{
				fs = new FileStream(CabTempFile , FileMode.Open , FileAccess.Read);
				returnVal = new byte[fs.Length];
				fs.Read( returnVal , 0 , returnVal.Length );
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR GetCabFileData");
				Console.WriteLine( e.StackTrace );
			} 
			finally 
			{
				if( fs != null )
				{
					fs.Close();
				}
			}
			return returnVal;
		}

		/**
		 * Set CabTempFile Data.
		 */
		public bool SetCabTempFileData( byte[] CabData )
		{
            // FileMode.Create overwrites any previous cab. On an exception, false is returned
            // after the finally block has run.
            FileStream fs = null;
			try
			{
				fs = new FileStream(CabTempFile , FileMode.Create , FileAccess.Write);
				fs.Write( CabData , 0 , CabData.Length );
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR SetCabFileData");
				Console.WriteLine( e.StackTrace );
				return false;
			} 
			finally 
			{
				fs.Close();
			}
			return true;
		}

		/**
		 * Save XmlTempFile Data.
		 */
		public bool SaveXmlTempFileString( string str )
		{
            // The true result is decided before the finally block runs. Close in the finally
            // flushes the text to disk.
            StreamWriter sw = null;
			try
			{
				// Save!!
				sw = new StreamWriter(XmlTempFile);
				sw.Write( str );
				return true;
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR GetXmlTempFileString");
				Console.WriteLine( e.StackTrace );
				return false;
			} 
			finally 
			{
				sw.Close();
			}
		}
		/**
		 * Document Save(ESPData)
		 */
		protected bool MakeDownloadXML()
		{
			// Without a project view, nothing is written and false is returned.
			if( m_ProjectView != null )
			{
                FileStream fs = null;

                // Store is given the temp file name. The finally block puts Location back to this
                // saved value, so the temp save leaves the project's own location as it was.
                string doc_location = m_ProjectView.Doc.Location;

				string filename = XmlTempFile;

				//ProjectPanel(Tab)
				try
				{
					fs = File.Open(filename, FileMode.Create);
					m_ProjectView.Doc.Store(fs , filename);
					if( fs != null ){
						fs.Close();
					}
					fs = null;

					//Temp File Make
					Archiver tmpArc = new Archiver();
					// A nonzero result from CompressArchive counts as failure. The XML temp file
					// stays in place.
					int result_Make_Cab = tmpArc.CompressArchive( CabTempFile , XmlTempFile );
					if( result_Make_Cab != 0 )
					{
						return false;
					}
					return true;
				}
				catch (Exception e)
				{
					Console.WriteLine("ERROR MakeDownloadXML");
					Console.WriteLine( e.StackTrace );
					return false;
				}
				finally 
				{
					if( fs != null ){
						fs.Close();
					}
					m_ProjectView.Doc.Location = doc_location;
				}
			}
			return false;
		}

		/**
		 * Load DownLoad XML 
		 */
		public bool LoadDownLoadXML()
		{
			//Cab -> XML
			Archiver extracter;
			// The cab is extracted into the system temp folder. The load below then opens
			// XmlTempFile.
			int result_ExtractArchive;
			try
			{
				extracter = new Archiver();
				result_ExtractArchive = extracter.ExtractArchive( CabTempFile , Path.GetTempPath() );
				if( result_ExtractArchive != 0 )
				{
					return false;
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR ExtractArchive Exception");
				Console.WriteLine( e.StackTrace );
				return false;
			}

			// Both the change flag lock and the push-data lock are saved, so the finally block can
			// restore each one exactly.
			bool location_change = IsLockedChangeFlag();
			bool location_push = AppMain.GetMainForm().IsLockedPushData();
			try
			{
				//Start Lock
				LockChangeFlag();
				LockPushData();

				//IO Start
				GraphViewWindow v = ProjectViewWindow.OpenExec(this, XmlTempFile);
				if (v == null)
				{
					// The finally block still runs on this early return. It restores both locks
					// and closes the progress dialog, even though the dialog was never shown.
					return false;
				}
				LoadingProgressDialog.Instance.ShowProgressDialog();
				// The old tabs are cleared and the loaded view takes tab 0. The project panel is
				// then rebuilt from the new document.
				ClearTabPage();
				this.m_ProjectView = v;
				this.tbc.TabPages[0].Control = this.m_ProjectView;
				this.m_ProjectView.Show();
				InitializeProjectPanel();
				UpdateProjectPanel();

				//Delegate make ESP GraphViews
				foreach( AbstractNode node in m_ProjectView.View.Doc.Nodes )
				{
					if( node is ESP )
					{
						((ESP)node).MakeESPView();
					}
				}
				m_ProjectView.View.UpdateFormInfo(m_ProjectView.Doc);

				AdjustEspPortShape();
				
				AppProject.Instance.ReCallFailedAddremoteEvent();
                RegistPreset();
				SetStatusZoom(100f);
				SetFocusCurrentView();
			}finally{
				//Back Lock
				if( location_push == true )
				{
					AppMain.GetMainForm().LockPushData();
				}else{
					AppMain.GetMainForm().UnLockPushData();
				}

				if( location_change == true )
				{
					LockChangeFlag();
				}else{
					UnLockChangeFlag();
				}
				LoadingProgressDialog.Instance.Close();
			}

			return true;
		}

		protected void changeOnlineToolBar(bool sw)
		{
			// Online, editing and file tools are disabled and only mute is enabled. Offline
			// reverses each of these settings.
			if(sw == true)
			{
				copy.Enabled = false;
				newFile.Enabled = false;
				openFile.Enabled = false;
				cut.Enabled = false;
				paste.Enabled = false;
				scan.Enabled = false;
				fixitem.Enabled = false;
				mute.Enabled = true;
			}
			else
			{
				copy.Enabled = true;
				newFile.Enabled = true;
				openFile.Enabled = true;
				cut.Enabled = true;
				paste.Enabled = true;
				scan.Enabled = true;
				fixitem.Enabled = true;
				mute.Enabled = false;
			}
		}
		
		protected void changeOnlineMenu(bool sw)
		{
			// Menu texts are compared with the & mnemonic removed. The View and Window menus are
			// skipped. A child item whose text matches an entry in disableMenu is disabled when sw
			// is true. Only one level below the root menus is checked.
			foreach( MenuItem rootMenu in App.Menu.MenuItems )
			{
				string rootMenuText = rootMenu.Text.Replace("&","");
				if( rootMenuText == "View" ||
					rootMenuText == "Window" )
				{
					continue;
				}
				foreach( MenuItem childMenu in rootMenu.MenuItems )
				{
					string childMenuText = childMenu.Text.Replace("&","");
					for( int i = 0 ; i < disableMenu.Length ; i++ )
					{
						if( childMenuText == disableMenu[i] )
						{
							childMenu.Enabled = !sw;
							break;
						}
					}
				}
			}
		}

		public void TcpAbort()
		{
			// Resets the status bar, connect button and graph views to their offline look. It does
			// not change m_OnlineMode, the sockets, or the toolbar and menu enabling.
			sbEx.SetStatusConnect(false);
			connect.Image = myImageList.Images[ID_MENU_ALIGN_VERTICALCENTER];
			connect.ToolTip = "Go on-line";
			for( int i = 0 ; i < tbc.TabPages.Count ; i++ )
			{
				((GraphViewWindow)tbc.TabPages[i].Control).View.SetOnlineFixView( false );
			}
			this.Refresh();
		}

		public void OnMonitorConnect( EventArgs evt )
		{
			// isFixed and the fixed state of all views follow the monitor connection, along with
			// the status bar.
			isFixed = true;
			FixedObjectAllView(true);
			sbEx.SetStatusConnect(true);
		}

		public void OnMonitorDisconnect( EventArgs evt )
		{
			isFixed = false;
			FixedObjectAllView(false);
			sbEx.SetStatusConnect(false);
		}

		public void OnTestButton(Object sender,EventArgs evt)
		{
			// Groups the current selection and then ungroups it again.
			GraphView v = GetCurrentGraphView();
			if( v != null )
			{
				v.SetGroupSelection();
				v.UngroupSelection();
			}
		}

		public void OnSystemMute( Object sender , EventArgs evt )
		{
			// Works only while online with a project view. The icon is chosen from fSystemMute
			// before it is toggled.
			if( m_OnlineMode )
			{
				if( m_ProjectView == null )
				{
					return;
				}

				if( m_ProjectView.fSystemMute )
				{
					mute.Image = myImageList.Images[ID_MENU_ALIGN_RIGHT];
				}else{
					mute.Image = myImageList.Images[ID_MENU_ALIGN_TOPS];
				}

				// ESPオブジェクトすべてに対してmute機能のon/offをおこなう
				AbstractNode[] espNodes = App.ProjectPanel.GetDevicesList(typeof(ESP));
				// query stays true only if every ESP's OnSystemMute returns true. Example: with
				// three ESPs and the second returning false, no toggle happens and all three are
				// called a second time.
				bool query = true;
				foreach( AbstractNode node in espNodes )
				{
					ESP esp = (ESP)node;

					// 確認
					if( !esp.OnSystemMute() )
					{
						query = false;
					}
				}
				// 返答が1つでも来ていない場合はコマンドだけ送る
				if( query == true )
				{
					// コントロールと連動させたVBのオン/オフを行なう
					m_ProjectView.fSystemMute = !m_ProjectView.fSystemMute;
				}else{
					// 全部送る
					foreach( AbstractNode node in espNodes )
					{
						ESP esp = (ESP)node;
						esp.OnSystemMute();
					}
				}


				// Every tab view is redrawn with the resulting mute flag.
				for(int i=0; i < tbc.TabPages.Count; i++)
				{
					((GraphViewWindow)tbc.TabPages[i].Control).View.SetSystemMuteView(m_ProjectView.fSystemMute);
				}
				
			}
		}

		public void OnPropertyDialogCall( Object Sender , EventArgs Event )
		{
			// Opens the property dialog of the first selected ESP, Duplo or Technic and stops
			// there. Other selected objects are passed over.
			GraphView v = GetCurrentGraphView();
			if( v == null )
			{
				return;
			}
			//グラフビューが持つ選択オブジェクトのプロパティダイアログを開く
			foreach( GoObject eobject in v.Selection )
			{
				if( eobject != null )
				{
					if( eobject is AbstractNode ){
						if( eobject is ESP )
						{
							((ESP)eobject).OnESPPropertyDialog(null , null);
							break;
						}
						if( eobject is Duplo )
						{
							((Duplo)eobject).OnPropertyDialog(null , null);
							break;
						}
						if( eobject is Technic )
						{
							((Technic)eobject).OnPropertyDialog(null , null);
							break;
						}
					}
				}
			}
		}

		public bool IsLabelEditing()
		{
			// True only while the current view has an open label edit control.
			GraphView v = GetCurrentGraphView();
			if( v == null )
			{
				return false;
			}
			if( v.EditControl == null )
			{
				return false;
			}
			return true;
		}

		public bool IsCurrentViewIsActive()
		{
			// An inactive view counts as not active when the toolbar is running a shortcut action,
			// or when the form itself is not focused.
			GraphView v = GetCurrentGraphView();
			if( v == null )
			{
				return false;
			}
			if( !v.IsActive() && this.standardToolBar.IsShortCutAction )
			{
				return false;
			}

			if( !v.IsActive() && !this.Focused )
			{
				return false;
			}

			return true;
		}

		public void OnModuleDialogCall( Object Sender , EventArgs Event )
		{
			// Acts only when the view has focus or a label edit is open.
			GraphView v = GetCurrentGraphView();
			if( v == null )
			{
				return;
			}
			if( !v.Focused && v.EditControl == null )
			{
				return;
			}

			if( v.EditControl != null )
			{
				// エディットコントロールが立ち上がっている場合
				// グループ名を編集しているかもしれない
				// コントロールを閉じて内容を反映させる
				try
				{
					// A pending label edit is copied into the parent node's Name before the edit
					// is closed. Errors while copying are ignored, and the edit still ends.
					string new_name = v.EditControl.GetControl( v ).Text;
					if( v.EditControl.EditedObject.Parent is AbstractNode )	
					{
						((AbstractNode)v.EditControl.EditedObject.Parent)["Name"] = new_name;
					}
				}catch(Exception){
				}
				v.EditControl.DoEndEdit( v );
				return;
			}else
			{
				// 選択オブジェクトのフォームを立ち上げる
				foreach( GoObject eobject in v.Selection )
				{
					if( eobject != null )
					{
						// Device nodes are skipped. An ESP brings its own tab to the front. Any
						// other node shows its dialog, restoring it from the minimized state if
						// needed.
						if( eobject is AbstractNode && !(eobject is DeviceNode) )
						{
							if( eobject is ESP )
							{
								tbc.SelectedTab = ((ESP)eobject).GetMyTabPage();
								break;
							}else
							{
								AbstractNode anode = (AbstractNode)eobject;
								if( anode.absForm != null )
								{
									if( !anode.absForm.Visible )
									{
										anode.ShowNodeDialog();
									}else{
										if( anode.absForm.IsWindowIconic() )
										{
											anode.absForm.Normalize();
											anode.absForm.Activate();
										}
										else
										{
											anode.absForm.Activate();
										}
									}
								}else{
									anode.ShowNodeDialog();
								}
							}
						}
					}
				}
			}
		}
		
		//ESPが含む温度を表示するダイアログ
		public void OnTemperature( Object sender, EventArgs evt )
		{
			// Each of these forwards to the matching menu handler, with a null sender.
			OnMenuTemperature(null, evt);
		}
		//MainESPのセッティング
		public void OnSetMainESP( Object sender, EventArgs evt )
		{
			OnMenuSetMainESP(null, evt);
		}
		//[Turn DSP Power On/Off]メニュー
		public void OnDSPPower( Object sender, EventArgs evt )
		{
			OnMenuDSPPower(null, evt);
		}


		/// <summary>
		/// The window-pane commands forward to their content handlers and swallow every exception.
		/// </summary>
		public void OnWindowDevices( Object sender, EventArgs evt ){ try{
			OnWindowContentsC1(null, evt);
		}catch{} }
		public void OnWindowProjects( Object sender, EventArgs evt ){ try{
			OnWindowContentsC2(null, evt);
		}catch{} }
		public void OnWindowPresets( Object sender, EventArgs evt ){ try{
			OnWindowContentsC4(null, evt);
		}catch{} }
		public void OnWindowParamsets( Object sender, EventArgs evt ){ try{
			OnWindowContentsC5(null, evt);
		}catch{} }
		public void OnWindowGroups( Object sender, EventArgs evt ){ try{
			OnWindowContentsC6(null, evt);
		}catch{} }
		public void OnWindowTimers( Object sender, EventArgs evt ){ try{
			OnWindowContentsC7(null, evt);
		}catch{} }
		public void OnWindowScan( Object sender, EventArgs evt ){ try{
			OnWindowContentsC8(null, evt);
		}catch{} }

		protected void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
            // A toolbar button runs the EventHandler stored in its Tag. Buttons whose Tag holds no
            // EventHandler do nothing.
            EventHandler handler = e.Button.Tag as EventHandler;
			if( handler != null )
			{
				handler( sender , e );
			}
		}

		public void OnToolbarButtonClicked(object sender, EventArgs e)
		{
            // Shows the clicked item's Text, or its ToolTip when Text is empty. Menu items show
            // their own text.
            if( typeof(ToolBarItem).IsInstanceOfType(sender) )
			{
				ToolBarItem toolBar = (ToolBarItem)sender;
				string strMessage = "Clicked Event: ";
				if( toolBar.Text != String.Empty && toolBar.Text != "" && toolBar.Text != null )
				{
					strMessage += toolBar.Text;
				}
                else if (toolBar.ToolTip != string.Empty)
				{
					strMessage += toolBar.ToolTip;
				}
				MessageBox.Show( strMessage );
			}
            else if( typeof(MenuItemEx).IsInstanceOfType(sender) )
			{
				MenuItemEx menu = (MenuItemEx)sender;
				string strMessage = menu.Text;
				MessageBox.Show( strMessage );
			}
		}

		/* ツールバーの画像ボタンの状態を更新する */
		public void EnableToolBarEditButtons( GoView view )
		{
			// Cut, copy and paste are updated only offline, with a view that has a document and a
			// selection. Otherwise the buttons are left as they are. Paste is also enabled when
			// the application clipboard holds data.
			if ( ( view != null )
				&& ( view.Document != null )
				&& ( view.Selection != null )
				&& ( !m_OnlineMode ) )
			{
				this.cut.Enabled = view.CanEditCut();

				this.copy.Enabled = view.CanEditCopy();
				this.paste.Enabled = ( view.CanEditPaste() || ( AppProject.Instance.ClipBoard != null ) );

				return;
			}
		}
	}
}
