/*
 * Diagram editing view that holds a GraphDoc of device and processing blocks joined by GraphLink
 * wires, and turns mouse, keyboard, drag-and-drop, clipboard and menu actions into document
 * changes. Most edits end by asking the main form to record the state through PushNowData and by
 * raising the project change flag. Longer operations first lock that recording, then put the
 * earlier lock state back in a finally block, so a single snapshot is pushed at the end. Copy puts
 * offset node copies in the project clipboard and wire data in m_ArrayCopyLink, and paste rebuilds
 * both, remapping wire ends through CopyPartID. Document_Changed compares a snapshot of the
 * document with the previous one to react to new or rewired links. The setX methods store their
 * arguments in fields and run an OnX counterpart on the control's thread through Invoke.
 */
using System;
using Northwoods.Go;
using Northwoods.Go.Layout;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using Norvivex.Creator.Groups;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.View;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;
using GPIOCardType = Norvivex.Creator.Nodes.NetworkNode.GPIOCardType;
using NodePort = Norvivex.Creator.Nodes.Shared.NodePort;

namespace Norvivex.Creator.Views
{
	public partial class GraphView : GoView
	{
		/// <summary>
		/// Snapshot of the document taken at the last Document_Changed, one CheckValueObject per
		/// top-level object. The next change compares against it to find new, rewired and removed
		/// links.
		/// </summary>
		protected System.Collections.ArrayList m_ArrayDocumentBack;
		//-------------------------------------------------- 2005.09.27 DSP Addition
		protected System.Collections.ArrayList m_ArrayCopyLink;
		//------------------------------------------- Addition to Link Type Menu
		private bool bLinkFront				= false;
		/// <summary>
		/// Decides which node kinds this view accepts: NodeList_Node blocks only when true,
		/// SpToolKit_Node blocks only when false. It is checked on paste, on scan inserts and on
		/// SubTreeNode drops.
		/// </summary>
		public bool fProject				= true;
		public double total_cpu_power		= 0;	// DSP 総パワー使用量
		public int samples					= 0;
		/// <summary>
		/// Set by SetFixView and SetOnlineFixView. SubTreeNode drops and OnAddPuiFromScan refuse
		/// inserts while it is true, and fixOnline decides whether a message is shown first.
		/// </summary>
		private bool fix					= false;
		private bool fixOnline				= false;
		/// <summary>
		/// Background colours saved before the fixed and online modes tint the view, so that
		/// leaving each mode restores the colour that was there.
		/// </summary>
		private Color oldBackColor          = Color.FromArgb(255,255,255);
		private Color onlineOldBackColor    = Color.FromArgb(255,255,255);
		/// <summary>
		/// Tint used in online mode. SetSystemMuteView also returns to it when mute ends, whatever
		/// colour was shown before.
		/// </summary>
		private Color onlineBackColor       = Color.FromArgb(191,223,255);
		private Color muteBackColor         = Color.FromArgb(220,220,220);
		public bool changeWire              = false;
		//--------------------------------------------------

		public GraphDoc			 myGroup							= null;
		private bool			 myOriginalScale					= true; //Why is this here?  Isn't this belong in the subclasses?
		private PointF			 myOriginalDocPosition				= new PointF();
		private float			 myOriginalDocScale					= 0.8f;
		/// <summary>
		/// Only stored and returned by SetLastScale and GetLastScale; nothing here applies it to
		/// DocScale.
		/// </summary>
		private float			 m_fLastScale						= 100;
		/// <summary>
		/// Arguments for OnAddPuiFromScan, filled by AddPuiFromScan because a MethodInvoker passed
		/// to Invoke takes no parameters.
		/// </summary>
		public AddPuiParameter	 _AddPuiParm;
		/// <summary>
		/// Like _AddPuiParm, these fields carry the arguments of the setX methods below into their
		/// OnX counterparts, which run through Invoke on the view's thread.
		/// </summary>
		public ESP				 updateEsp;
		public ESP				 targetEsp;
		public string			 strVersion;
		public DSPType			 dspType;
		public IOCardType[]		 m_Slot;
		public GPIOCardType[]	 m_GpSlot;
		public AbstractNode		 m_DeviceTree_node;
		public string			 m_DeviceTree_propName;
		public Group			 m_setGroup;
		public string			 m_setGroupPropName;
		public object			 m_setGroupValue;
		/// <summary>
		/// Button released last, set on mouse up by ChangeMouseButtonState. OnObjectGotSelection
		/// keeps a multi-selection together when it is Right.
		/// </summary>
		public MouseButtons		 m_LastClicked_MouseButton			= 0;
		public bool				 m_bPress_MouseLeftButton			= false;
		public bool				 m_bPress_MouseRightButton			= false;
		public bool				 m_bPress_MouseMiddleButton			= false;
		/// <summary>
		/// Holds the parameters taken from one node by CopyParameter until PasteParameter applies
		/// them to the selection.
		/// </summary>
		public ParameterCopyData m_ParameterCopyData				= new ParameterCopyData();
		public AbstractNode      target								= null;

		/// <summary>
		/// Location of each document object, recorded by BackUp_ObjectLocationData. The align
		/// commands use it through IsChangedLocationData to tell whether anything moved before they
		/// push an undo state.
		/// </summary>
		private Hashtable		 m_MapObjecttoLocation				= new Hashtable();
		/// <summary>
		/// While true, Document_Changed ignores changes to anything but links.
		/// </summary>
		private bool			 m_bLockDocChangeMessage			= false;
		/// <summary>
		/// Last primary selection seen, so that the toolbar buttons and the properties panel are
		/// refreshed only when the primary object actually changes.
		/// </summary>
		private GoObject		 myPrimarySelection					= null;

		/// <summary>
		/// Sets only the flag. SetFixView and SetOnlineFixView are the calls that also change what
		/// the view allows.
		/// </summary>
		public bool Fix
		{
			get {return fix;}
			set {fix = value;}
		}

		public bool FixOnline
		{
			get {return fixOnline;}
			set {fixOnline = value;}
		}

		/// <summary>
		/// Counts as active when it was set so (the main window while it is the active window, a
		/// logic view while it has focus), when this view has focus or when any AbstractForm is the
		/// active form.
		/// Otherwise focus moves to palettes and dialogs while editing would paint the selection as
		/// inactive.
		/// </summary>
		public bool IsActive
		{
		get
		{
			// 何か動かすときにフォーカスが当たらなくなっている。そこで同じアプリケーション内ならＯＫとすることにした。
			// パレットへの当りなどよくわからないが移行アプリへの表示なので、詳細な動作チェックはまた別が必要。
			bool b;
			if(Focused == false)
			{
				if(Form.ActiveForm is AbstractForm)
				{
					b = true;
				}else{
					b = false;
				}
			}else if(Focused == true){
				b = Focused;
			}else{
				b = false;
			}
			// The flag stored through the setter keeps the view active even without focus, so a
			// view that its window marked active paints its selection as active.
			return b || isActive;
		}
		// Invalidate repaints, so the selection colour follows the new state at once.
		set
		{
			isActive = value;
			Invalidate();
		}
		}
		/// <summary>
		/// Passes IsActive in place of GoView's own view-active flag, which decides how selection
		/// handles are drawn. It also tells the main form on every paint that the active state may
		/// have changed.
		/// </summary>
		protected override void PaintObjects(bool doc, bool view, Graphics g, RectangleF clipRect)
		{
			view = IsActive;
			IDEForm.App.OnCurrentViewActivateChanged();
			base.PaintObjects(doc, view, g, clipRect);
		}
		/// <summary>
		/// Repaints on focus changes because IsActive, and with it the look of the selection,
		/// depends on Focused.
		/// </summary>
		protected override void OnLostFocus (EventArgs e) 
		{
			base.OnLostFocus (e);
			Invalidate();
		}

		protected override void OnGotFocus (EventArgs e) 
		{
			base.OnGotFocus (e);
			Invalidate();
		}
		/// <summary>
		/// Objects to keep selected together during a right-click. OnMouseUp fills it with the
		/// selection just before base handling and clears it afterwards; OnPasteCommand fills it
		/// with the pasted objects.
		/// </summary>
		private System.Collections.ArrayList m_ArrayGoObject = new System.Collections.ArrayList();
		/// <summary>
		/// Node locations captured by OnKeyDown on each key press and compared by KeyCheck when an
		/// arrow key is released, to decide whether nudging moved anything.
		/// </summary>
		private System.Collections.Hashtable m_MapCheckLocation = new System.Collections.Hashtable();

		/// <summary>
		/// Group points at a separate GraphDoc used by GroupSelection; the view's own document
		/// comes from CreateDocument.
		/// </summary>
		public GraphView()
		{
			Group = new GraphDoc();
			this.Document.UserFlags = -1;
			// Links the user draws are created as GraphLink, the type that CheckValueObject and
			// the paste code look for.
			this.NewLinkClass = typeof(GraphLink);
			// Selections take the colour a block window's frame shows while it is active.
			NoFocusSelectionColor	= Color.RoyalBlue;
			PrimarySelectionColor	= Color.RoyalBlue;
			SecondarySelectionColor	= Color.RoyalBlue;
			this.KeyDown+=new KeyEventHandler(this.OnKeyDown);
			CornerControl = new ScrollableControl();
			GotFocus += new EventHandler(OnGotFocus);
			LostFocus += new EventHandler(OnLostFocus);
			// SelectionCopied runs OnSelectionCopied and SelectionDeleting runs
			// OnSelectionDeleting, which EditDelete also calls for the Delete command.
			SelectionCopied +=new EventHandler(this.OnSelectionCopied);
			SelectionDeleting += new System.ComponentModel.CancelEventHandler(this.OnSelectionDeleting);
			if(!(this is ESPView))
			{
				Doc.Changed +=new GoChangedEventHandler(this.Document_Changed);	// ESPViewはGopa側でChangedイベントフラグを取れないのでallパターンでは取らない
			}
			m_ArrayDocumentBack = new System.Collections.ArrayList();
			//--------------------------------------------  2005.09.27 DSP Addition
			m_ArrayCopyLink		= new System.Collections.ArrayList();
			// Starts at 0.8, the same scale that ZoomToDefault returns to through
			// myOriginalDocScale.
			DocScale = 0.8f;
		}
		/// <summary>
		/// Records every node's location before base.OnKeyDown raises KeyDown. The snapshot
		/// therefore holds the positions from before the private KeyDown handler moves the
		/// selection with the arrow keys.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			m_MapCheckLocation.Clear();
			object DataData;
			foreach(object Data in this.Doc.GetEnumerator())
			{
				DataData = Data;
				if(DataData is AbstractNode)
				{
					m_MapCheckLocation.Add((AbstractNode)DataData, ((AbstractNode)DataData).Location);
				}
			}
			// Enter opens the module dialog through the main form, and the key is then still
			// passed on to base handling.
			if (e.KeyCode == Keys.Enter)
			{
				AppMain.GetMainForm().OnModuleDialogCall(null, null);
			}
			base.OnKeyDown(e);
		}
		/// <summary>
		/// Pushes an undo state when at least one node moved since the last key-down snapshot. It
		/// returns without pushing when a node is missing from the snapshot or the node count
		/// differs, which means the key changed the set of nodes.
		/// </summary>
		public void KeyCheck()
		{
			int CheckCount = m_MapCheckLocation.Count;
			if(CheckCount > 0)
			{
				int ChangeCountLocation = 0;
				int CheckLocation = 0;
				object LocationData;
				foreach(object Location in this.Doc.GetEnumerator())
				{
					LocationData = Location;
					if(LocationData is AbstractNode)
					{
						CheckLocation++;
						if(m_MapCheckLocation.Contains(LocationData))
						{	
							if((PointF)m_MapCheckLocation[LocationData] == ((AbstractNode)LocationData).Location)
							{
								ChangeCountLocation++;
							}else if((PointF)m_MapCheckLocation[LocationData] == ((AbstractNode)LocationData).Location)
							{
								ChangeCountLocation++;
							}else{
								// A moved node gets its new location stored, so a second check
								// without a new key press sees no move.
								m_MapCheckLocation[LocationData] = ((AbstractNode)LocationData).Location;
							}
						}else{
							return;
						}
					}
				}
				if (CheckCount!= CheckLocation)
				{
					return;
				}
				// Each node that did not move counts once. With three nodes and one nudged,
				// ChangeCountLocation is 2 against CheckCount 3, so the state is pushed; with
				// nothing moved both are 3 and nothing is pushed.
				if (ChangeCountLocation != CheckCount)
				{
					AppMain.GetMainForm().PushNowData();
				}
			}
		}
		/// <summary>
		/// Only arrow-key releases check for moves, because the arrow keys are the ones the KeyDown
		/// handler uses to nudge the selection.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			bool bResult;
			switch(e.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					bResult = true;
					break;
				default:
					bResult = false ;
					break;
			}
			if(bResult)
			{
				KeyCheck();
			}
			base.OnKeyUp(e);
		}
		/// <summary>
		/// Returns the live list, not a copy, so OnPasteCommand in another view copies the entries
		/// into its own list before using them.
		/// </summary>
		public ArrayList GetArrayCopyLink()
		{
			return m_ArrayCopyLink;
		}
		public void ClearArrayCopyLink()
		{
			m_ArrayCopyLink.Clear();
		}

		/// <summary>
		/// Lets base set the effect first, then refuses every drop while the application is online.
		/// </summary>
		protected override void OnDragOver(DragEventArgs e) 
		{
			base.OnDragOver(e);
            if (IDEForm.App.m_OnlineMode)
            {
                e.Effect = DragDropEffects.None;
            }
		}
		/// <summary>
		/// Lock and unlock are paired around edits whose non-link changes Document_Changed should
		/// not turn into undo steps.
		/// </summary>
		public void LockDocChangeMessage()
		{
			m_bLockDocChangeMessage = true;
		}
		public void UnLockDocChangeMessage()
		{
			m_bLockDocChangeMessage = false;
		}
		public bool IsLockDocChangeMessage()
		{
			return m_bLockDocChangeMessage;
		}
		/// <summary>
		/// Searches every object in the project, not only this document, for the link whose ends
		/// are these exact port instances. The first match wins, and null means there is none.
		/// </summary>
		public GraphLink GetMatchedLink(NodePort FromPort, NodePort ToPort)
		{
			object[] ObjectList;  
			GraphLink Result = null;
			ObjectList = AbstractNode.GetProjectAllObject();
			GraphLink LinkTarget;
			foreach(var AnItem in ObjectList)
			{
				if(AnItem is GraphLink)
				{
					LinkTarget = (GraphLink)AnItem;
					if(object.ReferenceEquals(LinkTarget.FromPort,FromPort) && object.ReferenceEquals(LinkTarget.ToPort,ToPort))
					{
						Result = LinkTarget;
						break;
					}
				}
			}
			return Result;
		}
		/// <summary>
		/// Reacts to each document change by rebuilding the snapshot in m_ArrayDocumentBack and
		/// comparing it with the previous one. New or rewired links go to NoneConnection, and old
		/// entries with no match go to EditConnection. A new link between an ESP and a Technic is
		/// then kept or removed, and an undo state is pushed when a link was made or rewired.
		/// </summary>
		private void Document_Changed(object sender, GoChangedEventArgs e)
		{
			// Under LockDocChangeMessage only link changes go on; other objects leave the snapshot
			// untouched until the next change.
			if(IsLockDocChangeMessage() == true)
			{
				if(!((e.Object is GraphLink) || (e.Object is GoLink)))
				{
					return;
				}
			}
			// 履歴機能用の記憶デ－タ初期化
			IDEForm Mine = AppMain.GetMainForm();
			// While the main form has pushing locked, as during a paste or a drop, the snapshot is
			// not refreshed either. The next unlocked change therefore compares against the state
			// from before that operation.
			if(Mine != null && Mine.IsLockedPushData() == true)
			{
				return;
			}
			ArrayList ArrayOld;
			ArrayList EditConnection;
			ArrayList NoneConnection;
			ArrayList UnUseExistOld;
			bool FindTheSame;
			bool bIsChangedConnection = false;
			bool bIsChangedLocation = false;
			ArrayOld = new ArrayList();
			EditConnection = new ArrayList();
			NoneConnection = new ArrayList();
			UnUseExistOld = new ArrayList();
			// Copies the previous snapshot out before clearing, because the same list is refilled
			// with the current state below.
			foreach(CheckValueObject ValueOldList in this.m_ArrayDocumentBack)
			{
				ArrayOld.Add(ValueOldList);
			}
			m_ArrayDocumentBack.Clear();
			object DocumentData;
			CheckValueObject CheckValueObjectData;
			// One entry per top-level object: a link keeps its ends and PartID, an AbstractNode
			// its PartID, and other objects only empty values.
			foreach(GoObject DocumentList in Doc.GetEnumerator())
			{
				DocumentData = DocumentList;
				CheckValueObjectData = new CheckValueObject();
				CheckValueObjectData.Initialize(DocumentData);
				m_ArrayDocumentBack.Add(CheckValueObjectData);
			}
			// An entry counts as unchanged when an old entry of the same type and PartID exists.
			// For links, that old entry must also have the same ends, unless the new link still
			// has PartID -1.
			foreach(CheckValueObject NowBackUp in this.m_ArrayDocumentBack)
			{
				FindTheSame = false;
				foreach(CheckValueObject OldBackUp in ArrayOld)
				{
					if(OldBackUp.IsMatch(NowBackUp))
					{
						if(NowBackUp.GetMyDataType() != typeof(GraphLink) && OldBackUp.GetMyDataType() != typeof(GraphLink))
						{
							UnUseExistOld.Add(OldBackUp);
							FindTheSame = true;
							break;
						}else if(NowBackUp.GetMyDataType() == typeof(GraphLink) && OldBackUp.GetMyDataType() == typeof(GraphLink))
						{
							UnUseExistOld.Add(OldBackUp);
							FindTheSame = true;
							// A link whose PartID is still -1 matches any old link that also has
							// -1, and is taken as unchanged without its ends being compared.
							if(NowBackUp.GetPartID() == -1)
							{
								break;
							}
							// One end kept and the other moved means a rewiring, so the link goes
							// to NoneConnection even though its old entry was matched.
							if(NowBackUp.IsChangeLink(OldBackUp))
							{
								FindTheSame = false;
							}
							break;
						}
					}
				}
				if(FindTheSame == false)
				{
					NoneConnection.Add(NowBackUp);
				}
			}
			// Matched old entries are removed, so what is left in ArrayOld is what disappeared
			// from the document or changed its PartID.
			foreach(CheckValueObject ThisIsUseExistOld in UnUseExistOld)
			{
				ArrayOld.Remove(ThisIsUseExistOld);
			}
			foreach(CheckValueObject ThisIsRemoveOld in ArrayOld)
			{
				EditConnection.Add(ThisIsRemoveOld);
			}
			if(NoneConnection.Count > 0)
			{
				foreach(CheckValueObject NowBackup2 in NoneConnection)
				{
					// Only links with a known from node and from port qualify.
					// bIsChangedConnection ends up with the value from the last such link, which
					// is true when that link also has a to node.
					if(NowBackup2.GetMyDataType() == typeof(GraphLink) && NowBackup2.GetFromNode() != null && NowBackup2.GetFromPort() != null)
					{
						AbstractNode FromNode = NowBackup2.GetFromNode();
						bIsChangedConnection = (NowBackup2.GetToNode() != null && NowBackup2.GetFromNode() != null);
						// 特殊対応 -- S
						{
							AbstractNode FromSelectNode = NowBackup2.GetFromNode();
							AbstractNode ToSelectNode = NowBackup2.GetToNode();
							// The link works in either direction. When the ESP has no free Technic
							// ID, the link is removed again. When it has one, the Technic
							// records the ESP as its parent.
							if((FromSelectNode is ESP) == true && (ToSelectNode is Technic) == true)
							{
								if((((ESP)FromSelectNode).GetUsableTechnicID() == -1))
								{
									// The snapshot holds the live link's port instances, so a
									// search by those ports finds the link that was just drawn.
									GraphLink LinkTarget = GetMatchedLink(NowBackup2.GetFromPort(), NowBackup2.GetToPort());
									if(LinkTarget != null)
									{
										Doc.Remove(LinkTarget);
									}
								}else{
									ToSelectNode.ParentESP   = (ESP)FromSelectNode;
								}
							}else if((FromSelectNode is Technic) == true && (ToSelectNode is ESP) == true)
							{
								if((((ESP)ToSelectNode).GetUsableTechnicID() == -1))
								{
									GraphLink LinkTarget = GetMatchedLink(NowBackup2.GetFromPort(), NowBackup2.GetToPort());
									if(LinkTarget != null)
									{
										Doc.Remove(LinkTarget);
									}
								}else{
									FromSelectNode.ParentESP   = (ESP)ToSelectNode;
								}
							}
						}
						// 特殊対応 -- E
					}
				}
			}
			// Any vanished link that had a to node and a to port marks the change as the move of
			// an existing connection rather than a new one.
			if(EditConnection.Count > 0)
			{
				foreach(CheckValueObject OLD_EditConnection in EditConnection)
				{
					if(OLD_EditConnection.GetMyDataType() == typeof(GraphLink) && OLD_EditConnection.GetToNode() != null && OLD_EditConnection.GetToPort() != null)
					{
						AbstractNode FromNode = OLD_EditConnection.GetToNode();
						bIsChangedLocation = true;
					}
				}
			}
			// For a rewired or replaced link, PopBack_UndoList runs before PushNowData. For a link
			// that is only new, the state is pushed and then CheckLastPushDataIsUnique is called.
			if(bIsChangedConnection == true)
			{
				if(bIsChangedLocation == true)
				{
					// POPしちゃって良いと思われる
					AppMain.GetMainForm().PopBack_UndoList();
					AppMain.GetMainForm().PushNowData();
				}else{
					AppMain.GetMainForm().PushNowData();
					AppMain.GetMainForm().CheckLastPushDataIsUnique();
				}
			}
			// The 901/1000 hint pair leaves the change and position flags alone, as
			// OnDocumentChanged also does for it.
			if(e.Hint == 901 && e.SubHint == 1000)
			{
				return;
			}
			IDEForm.SetChangeFlag(true);
			IDEForm.SetPositionFlag(true);
		}

		
		/// <summary>
		/// Each new document gets a back reference to this view in m_MyView.
		/// </summary>
		public override GoDocument CreateDocument()
		{
			GoDocument Result = new GraphDoc();
			((GraphDoc)Result).m_MyView = this;			
			return Result;
		}

		/// <summary>
		/// Typed access to Document; it is null when the document is not a GraphDoc.
		/// </summary>
		public virtual GraphDoc Doc
		{
			get {return Document as GraphDoc;}
			set {Document = value;}
		}

		public virtual GraphDoc Group
		{
			get {return myGroup;}
			set {myGroup = value;}
		}

		/// <summary>
		/// Refreshes the window title, the zoom display, the properties panel and the edit toolbar
		/// buttons after an edit.
		/// </summary>
		public virtual void UpdateFormInfo(object document)
		{
			UpdateTitle();
			IDEForm.App.ChangeZoomIndications();
			IDEForm.App.SetPropertiesView(this);
			IDEForm.App.EnableToolBarEditButtons(this);
		}

		/// <summary>
		/// Percentage of the owning ESP's DSP power used by the blocks in document. It is 0 outside
		/// an ESPView and for an unknown DSP type.
		/// </summary>
		public double getDspPowor (object document)
		{
			return CalcPower(document);
		}
		/// <summary>
		/// Percentage of delay memory used by the Delay blocks in document, with the same 0 cases
		/// as getDspPowor.
		/// </summary>
		public double getDeleyMemory (object document)
		{
			return CalcDelay(document);
		}
		// Delay使用率計算(ここから)
		protected double CalcDelay(object document)
		{
			// The capacity comes from the DSP type of the ESP that owns this view: 2^24 for DSPe
			// and 2^26 for DSPx4. Other DSP types, and views that are not ESPViews, return 0
			// before the document is read.
			double total_delay;
			// ESPタイプを取得
			// DSP出力受け渡し範囲出力 esp - espView 間
			if (this is ESPView)
			{
				ESP esp = Owner;
				DSPType dsp = (DSPType)esp[NetworkNode.PROP_DSPTYPE];
				// DSPは内部ウィンド数が異なるため条件分岐させる
				if (dsp == DSPType.DSPe)
				{
					total_delay = Math.Pow(2.0, 24.0);
				}
				else if (dsp == DSPType.DSPx4)
				{
					total_delay = Math.Pow(2.0, 26.0);
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
			// A document that is not a GraphDoc becomes null here; the loop then throws and the
			// catch returns 0.
			GoDocument doc = document as GraphDoc;
			double calc_Delay = 0.0;
			try
			{
				// 指定したドキュメントのオブジェクト数分ループ
				foreach (GoObject item in doc.GetEnumerator())
				{
					if (item is Delay)
					{
						Delay delayNode = item as Delay;
						calc_Delay += delayNode.GetDelayBufferUsageSize();
					}
				}
				// 終了処理
				calc_Delay = calc_Delay / total_delay * 100.0;
				return calc_Delay;
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
				return 0.0;
			}
		}

		// DSP使用率計算
		protected double CalcPower(object document)
		{
			// Follows the same pattern as CalcDelay, but sums every AbstractNode's cpu_power
			// against a fixed total for each DSP type.
			double total_power;
			// ESPタイプを取得
			if (this is ESPView)
			{
				ESP esp = Owner;
				DSPType dsp = (DSPType)esp[NetworkNode.PROP_DSPTYPE];
				// DSPは使用可能パワーが異なるため条件分岐させる
				if (dsp == DSPType.DSPe)
				{
					total_power = 15133.0;
				}
				else if (dsp == DSPType.DSPx4)
				{
					total_power = 61132.0;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
			GoDocument doc = document as GraphDoc;
			double calc_Power = 0.0;
			try
			{
				// 指定したドキュメントのオブジェクト数分ループ
				foreach (GoObject item in doc.GetEnumerator())
				{
					// 通常のモジュールであった場合は消費パワーを計算
					if (item is AbstractNode)
					{
						// 消費パワーを小計に与える
						calc_Power += ((AbstractNode)item).cpu_power;
					}
				}
				// 終了処理
				calc_Power = calc_Power / total_power * 100.0;
				return calc_Power;
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.ToString());
				return 0.0;
			}
		}

		/// <summary>
		/// Only a view hosted directly in a Form sets a title. A read-only, modified document named
		/// Main shows as Main [Read Only]*.
		/// </summary>
		public virtual void UpdateTitle() 
		{
			// forms title
			Form parent = Parent as Form;
			if (parent != null) 
			{
			    string title = Document.Name;
				if (Doc.IsReadOnly)
				{
					title += " [Read Only]";
				}
				if (Doc.IsModified) 
				{
					title += "*";
				}
				parent.Text = title;
			}
		}

		/// <summary>
		/// Wraps the selected top-level objects in a new GoNode inside one transaction and makes
		/// the members unselectable, so the node is handled as one piece, then selects it.
		/// </summary>
		public void SetGroupSelection() 
		{
			// add a container group around the selected nodes
			StartTransaction();

			GoSelection sel = this.Selection;
			GoNode g = new GoNode();
			GoDocument doc = this.Document;
			doc.Add(g);

			foreach (GoObject obj in sel.CopyArray())
			{
				GoObject tmp = obj.TopLevelObject;
				if (tmp.Document == doc)
				{       // avoid trying to move Links, which would fail
					doc.Remove(tmp);
					g.Add(tmp);			
					// make non-selectable as if in a foreign group that doesn't allow direct selection of members
					tmp.Selectable = false;
					if (tmp is GoPort)
					{       // and also disconnect the ports
						((GoPort)tmp).PortObject = g;
					}
				}
			}

			sel.Select(g);

			FinishTransaction("Group");
		}

		/// <summary>
		/// Reverses SetGroupSelection for a top-level GoGroup that is the primary selection. Each
		/// child goes back to the group's layer, becomes selectable and is selected, and the empty
		/// group is then removed.
		/// </summary>
		public void UngroupSelection() 
		{
			StartTransaction();

			GoSelection sel = this.Selection;
			GoObject obj = sel.Primary;
			// A primary selection that is not a top-level group leaves the document as it is,
			// though the transaction still opens and closes.
			if (obj != null && obj is GoGroup && obj.IsTopLevel)
			{
				GoGroup g = (GoGroup)obj;
				// make a copy of the topmost layer, because we're going to
				// remove that from the document
				GoLayer layer = g.Layer;
				// select the group's members at the end of this method
				sel.Clear();

				// move all of the children out of the group to the containing layer
				// assume all used to be selectable
				foreach (GoObject child in g.CopyArray())	// CopyArray because we're modifying
				{
					g.Remove(child);
					layer.Add(child);
					child.Selectable = true;
					sel.Add(child);
				}

				// remove the empty group from the group's containing layer
				layer.Remove(g);
			}

			FinishTransaction("Ungroup");
		}


		// informative updates when the Document changes or is replaced

		protected override void OnDocumentChanged(object sender, GoChangedEventArgs evt)
		{
			// These hints refresh the title and the view. Any change except the 901/1000 pair
			// marks node positions as changed for the main form.
			base.OnDocumentChanged(sender, evt);

			if (evt.Hint == 201 ||
				evt.Hint == 100 ||
				evt.Hint == 1501) 
			{
				// may need to update the title
				UpdateTitle();
				UpdateView();
			}
			// 追加。自分自身へのドロップ時、位置保存フラグのみ保持
			if(evt.Hint == 901 && evt.SubHint == 1000)
			{
				return;
			}
			IDEForm.SetPositionFlag(true);
		}

		/// <summary>
		/// Keeps the title in step when the document is replaced, and the zoom display when the
		/// scale changes.
		/// </summary>
		protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs evt)
		{
			base.OnPropertyChanged(evt);
			if (evt.PropertyName == "Document")
			{
				UpdateTitle();
			}
			else if (evt.PropertyName ==  "DocScale")
			{
				IDEForm.App.ChangeZoomIndications();
			}
		}

		/// <summary>
		/// Feeds the main form's ESP info. An ESPView reports its own composite node; any other
		/// view reports the ESP nodes in its selection, a list that may be empty.
		/// </summary>
		public void ChangeSelectESP()
		{
            IDEForm mainForm = AppMain.GetMainForm();
            if (mainForm == null)
                return;

			if(this is ESPView)
			{
				if(((ESPView)this).CompositeNode != null)
				{
					mainForm.SetESPInfoSingle(((ESPView)this).CompositeNode);
				}
			}else{
				GoCollectionEnumerator iter = Selection.GetEnumerator();
				ArrayList SelectESPs = new ArrayList();
				foreach (GoObject obj in iter)
				{
					if(obj is ESP == true)
					{
						SelectESPs.Add(obj);
					}
				}
				mainForm.DSPPowerEnableControl(SelectESPs);
				mainForm.SetESPInfo(SelectESPs);
			}
		}

		//現在選択されたノードが有ればtrueを、無ければfalse
		public bool IsSelectedObject(AbstractNode ANode)
		{
			// Compares by reference, so an equal but separate copy of the node does not count as
			// selected.
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			bool bResult = false;
			foreach (GoObject Object in iter)
			{
				if(object.ReferenceEquals(ANode, Object))
				{
					bResult = true;
					break;
				}
			}
			return bResult;
		}

        /// <summary>
        /// After a right-click on an object from the remembered group in m_ArrayGoObject, the whole
        /// group is added back so the context menu acts on the full multi-selection. A right-click
        /// elsewhere starts the group over with that object alone. m_LastClicked_MouseButton is set
        /// on release and set back to Left by OnMouseMove, so this holds for selection changes made
        /// before the pointer moves.
        /// </summary>
        protected override void OnObjectGotSelection(GoSelectionEventArgs evt)
        {
            if (m_LastClicked_MouseButton == MouseButtons.Right)
            {
                if (m_ArrayGoObject.Contains(evt.GoObject))
                {
                    foreach (GoObject ObjectData in m_ArrayGoObject)
                    {
                        if (!Selection.Contains(ObjectData))
                        {
                            Selection.Add(ObjectData);
                        }
                    }
                }
                else
                {
                    m_ArrayGoObject.Clear();
                    if (!Selection.Contains(evt.GoObject))
                    {
                        Selection.Add(evt.GoObject);
                    }
                    m_ArrayGoObject.Add(evt.GoObject);
                }
            }

            base.OnObjectGotSelection(evt);

            // ManagedObject nodes get their own selection callback after base handling.
            if (evt.GoObject is ManagedObject)
            {
                ((ManagedObject)evt.GoObject).OnObjectSelect(this, null);
            }
            // Compares with the stored primary, so the toolbar is updated only when the primary
            // object changes.
            if (myPrimarySelection != Selection.Primary)
            {
                myPrimarySelection = Selection.Primary;
                IDEForm.App.EnableToolBarEditButtons(this);
            }
			ChangeSelectESP();
        }

        /// <summary>
        /// The properties panel hears of the lost selection only when the primary object changed.
        /// The ESP info is then refreshed, as it is when an object gains selection.
        /// </summary>
        protected override void OnObjectLostSelection(GoSelectionEventArgs evt)
		{
			base.OnObjectLostSelection(evt);
            if (myPrimarySelection != Selection.Primary)
			{
				IDEForm.App.PropertiesPanel.NodeLostSelection(this, evt);
				myPrimarySelection = Selection.Primary;
				IDEForm.App.EnableToolBarEditButtons(this);
			}
			ChangeSelectESP();
		}

		// commands

		public override bool CanUndo() {return false;}
		public override bool CanRedo() {return false;}
		public override void Undo()
		{
			if (!CanUndo()) return;
			if(IDEForm.App.GetUndoListCurrentIndex() > 0)
			{
				IDEForm mine = AppMain.GetMainForm();
				mine.Undo();
				UpdateView();
			}
		}

		public override void Redo()
		{
			if (!CanRedo()) return;
			if(IDEForm.App.GetUndoListCurrentIndex() + 1 < IDEForm.App.GetUndoListCount())
			{
				IDEForm mine = AppMain.GetMainForm();
				mine.Redo();
				UpdateView();
			}
		}

		public override GoSelection CreateSelection()
		{
			return base.CreateSelection();
		}

		public override void DeleteSelection(GoSelection sel) 
		{
			base.DeleteSelection (sel);
		}

		/// <summary>
		/// Delete runs the same removal as the SelectionDeleting event instead of GoView's own
		/// delete. The handler reads neither argument, so the nulls do no harm.
		/// </summary>
		public override void EditDelete()
		{
			OnSelectionDeleting(null, null);
		}
		/// <summary>
		/// The clipboard is cleared first, so copying a selection with no nodes leaves it empty,
		/// because OnCopyCommand only sets it when a node is selected.
		/// </summary>
		public override void EditCopy() 
		{
			AppProject.Instance.ClipBoard = null;
			OnCopyCommand(this, EventArgs.Empty);

			IDEForm.App.EnableToolBarEditButtons(this);
		}

		/// <summary>
		/// Treating the arrow keys as input keys stops Windows Forms from using them to move focus,
		/// so they reach the key handlers that nudge the selection.
		/// </summary>
		protected override bool IsInputKey(Keys k) 
		{
			if (k == Keys.Down ||
				k == Keys.Up ||
				k == Keys.Left || 
				k == Keys.Right) 
			{
				return true;
			}
			return base.IsInputKey(k);
		}
		/// <summary>
		/// Only an AbstractNode as primary selection starts editing; links and an empty selection
		/// do nothing.
		/// </summary>
		public override void EditEdit() 
		{
			if (Selection.Primary is AbstractNode)
			{
				AbstractNode ANode = Selection.Primary as AbstractNode;
				ANode.DoBeginEdit(this);
			}
		}
		/// <summary>
		/// Fixed mode greys the background and turns off linking, dropping, deleting, dragging out,
		/// editing and moving. The previous colour is saved so that switching back restores it.
		/// </summary>
		public void SetFixView(bool bFix)
		{
			Fix = bFix;
		
			if(bFix == true)
			{
				oldBackColor = BackColor;
				BackColor = Color.FromArgb(230,230,230);
				AllowLink = false;
				AllowDrop = false;
				AllowDelete = false;
				AllowDragOut = false;
				AllowEdit = false;
				AllowMove = false;
				Doc.AllowMove = false;
			}else{
				BackColor = oldBackColor;
				AllowLink = true;
				AllowDrop = true;
				AllowDelete = true;
				AllowDragOut = true;
				AllowEdit = true;
				AllowMove = true;
				Doc.AllowMove = true;
			}
		}
	
		/// <summary>
		/// Online fixing also sets Fix and turns off keys and copying, but leaves AllowDrop as it
		/// is. The colour it saves is kept apart from SetFixView's, so each mode restores its own.
		/// </summary>
		public void SetOnlineFixView(bool bFix)
		{
			FixOnline = bFix;
			if(bFix == true)
			{
				this.Fix = true;
				onlineOldBackColor = BackColor;
				BackColor = onlineBackColor;
				AllowKey = false;
				AllowLink = false;
				AllowDelete = false;
				AllowDragOut = false;
				AllowEdit = false;
				AllowMove = false;
				AllowCopy = false;
				Doc.AllowMove = false;
			}else{
				this.Fix = false;
				BackColor = onlineOldBackColor;
				AllowKey = true;
				AllowLink = true;
				AllowDelete = true;
				AllowDragOut = true;
				AllowEdit = true;
				AllowMove = true;
				AllowCopy = true;
				Doc.AllowMove = true;
			}
		}

		/// <summary>
		/// Switching mute off sets the online tint, not a saved colour.
		/// </summary>
		public void SetSystemMuteView(bool bMute)
		{
			if(bMute == true)
			{
				BackColor = muteBackColor;
			}else{
				BackColor = onlineBackColor;
			}
		}

		/// <summary>
		/// While an in-place editor control has focus, returning false lets that control handle
		/// command keys instead of the view.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message m, Keys keyData) 
		{
			GoControl EdtCtrl = EditControl;
			if (EdtCtrl != null) 
			{
				Control ctrl = EdtCtrl.GetControl(this);
				if (ctrl != null && ctrl.Focused == true) 
				{
					// the editing Control will be told to process key commands instead
					return false;
				}
			}
			return base.ProcessCmdKey (ref m, keyData);
		}

		/// <summary>
		/// Paste is enabled only when the clipboard holds at least one node this kind of view
		/// accepts. An ESPView takes processing blocks but not ESPs, Duplo, Technic, device nodes
		/// or the I/O blocks; other views take only ESP, Duplo, Technic and DeviceNode. Online mode
		/// disables paste in any case.
		/// </summary>
		protected override void OnBackgroundContextClicked(GoInputEventArgs evt)
		{
			// Some specializations of GraphView might have different context menus
			base.OnBackgroundContextClicked(evt);
			GoContextMenu mnu = new GoContextMenu(this);
			// just support copy/paste
			if (this.CanInsertObjects())
			{
				int CopyCount;
				if(AppProject.Instance.ClipBoard != null)
				{
					GoCollectionEnumerator iter = AppProject.Instance.ClipBoard.GetEnumerator();
					CopyCount = 0;
					foreach (GoObject CopyData in iter)
					{
						if(CopyData != null)
						{
							if(this is ESPView)
							{
								if((CopyData is AbstractNode) &&
									!(CopyData is ESP) &&
									!(CopyData is Duplo) &&
									!(CopyData is Technic) &&
									!(CopyData is DeviceNode) &&
									!(CopyData is Input) &&
									!(CopyData is Output) &&
									!(CopyData is GPI)    && 
									!(CopyData is GPO) &&	
									!(CopyData is Serialin) &&	
									!(CopyData is Serialout) 
								)
								{
									CopyCount++;
								}
							}else{
								if((CopyData is ESP) || (CopyData is Duplo) || (CopyData is Technic) || (CopyData is DeviceNode))
								{
									CopyCount++;
								}
							}
						}
					}
				}
				else
				{
					CopyCount = 0;
				}
			
				MenuItem pasteItem = new MenuItem("Paste", new EventHandler(this.OnPasteCommand));
				pasteItem.Enabled = (CopyCount > 0);
				mnu.MenuItems.Add(pasteItem);
                if (IDEForm.App.m_OnlineMode)
                {
                    pasteItem.Enabled = false;
                }
			}

            // The separator is added only when the menu already holds an item, so it never leads
            // the menu.
            if (mnu.MenuItems.Count > 0)
            {
                mnu.MenuItems.Add(new MenuItem("-"));
            }

            // The caption offers the opposite of the current layer order.
            if (bLinkFront)
            {
                MenuItem fLayer = new MenuItem("Send wires behind mudules", new System.EventHandler(this.OnChangeLinkLayer));
                mnu.MenuItems.Add(fLayer);
            }
            else
            {
                MenuItem fLayer = new MenuItem("Bring wires in front of modules", new System.EventHandler(this.OnChangeLinkLayer));
                mnu.MenuItems.Add(fLayer);
            }

            mnu.Show(this, evt.ViewPoint);
		}

		// 2005.09.27 DSP Addition Start
		public virtual void OnPasteCommand(object sender, EventArgs e)
		{
            // The main form's push lock state is read before locking, so the finally block can put
            // it back. The undo state is then pushed once at the end instead of once for each
            // added object.
            Boolean mainESPLocked = AppMain.GetMainForm().IsLockedPushData();
            ArrayList NewObjectList = new ArrayList();

            try
            {
                AppMain.GetMainForm().LockPushData(); // 少なくともここではPUSHしない。最後に動作前の状態でPushDataを行う。

                ArrayList ArrayLink;
                ArrayList ArrayNode;
                GraphDoc TargetDoc;
                PointF Point;
                bool MultiESPPaste = false; // No parentESP paste, but copylink exist.
                GraphView AnotherView = null;
                ArrayLink = new ArrayList();
                // The paste position is the last input point, but a point within 40 units of the
                // top or left edge is replaced by (200, 200).
                Point = this.LastInput.DocPoint;
                if (Point.X < 40 || Point.Y < 40)
                {
                    Point = new PointF(200, 200);
                }
                StartTransaction();
                Selection.Clear();
                GoSelection ClipBoard = AppProject.Instance.ClipBoard;
                // With an empty clipboard the method leaves through the finally block, which
                // restores the lock, and PushNowData is not reached.
                if (ClipBoard == null || ClipBoard.Count == 0)
                {
                    AppProject.Instance.ClipBoard = null;
                    return;
                }
                GoCollectionEnumerator CE = ClipBoard.GetEnumerator();
                AbstractNode EditNode = null;
                ArrayNode = new ArrayList();
                TargetDoc = null;
                object CopyDataCE;
                while (CE.MoveNext())
                {
                    CopyDataCE = CE.Current;
                    if (CopyDataCE is AbstractNode)
                    {
                        // Each clipboard node is copied again, so the clipboard stays intact for
                        // later pastes. Nodes whose kind does not suit this view (see fProject)
                        // are skipped.
                        EditNode = ((AbstractNode)CopyDataCE).GetCopy();
                        if (((EditNode.Kind & NodeKind.NodeList_Node) == 0 || fProject == true) &&
                            ((EditNode.Kind & NodeKind.SpToolKit_Node) == 0 || fProject == false)
                        )
                        {   
                            EditNode.Location = ((AbstractNode)CopyDataCE).Location;
                            // An ESP is rebuilt in depth: its inner document is emptied and filled
                            // with copies of the source ESP's inner nodes, then its inner links
                            // are recreated by index.
                            if (EditNode is ESP)
                            {
                                foreach (AbstractNode IN in ((ESP)EditNode).Doc.Nodes)
                                {
                                    ((ESP)EditNode).Doc.Remove(IN);
                                }
                                ((ESP)EditNode).ClearInputsList();
                                ((ESP)EditNode).ClearOutputsList();
                                foreach (var NodeData in ((ESP)CopyDataCE).Doc.Nodes)
                                {
                                    if (NodeData is AbstractNode)
                                    {
                                        AbstractNode NodeDataBackUp;
                                        // General-purpose and serial I/O blocks are pasted with
                                        // default property values, while other inner nodes keep
                                        // theirs. Card type, slot and pin index are carried over
                                        // for each node.
                                        if (NodeData is GPI || NodeData is GPO || NodeData is Serialin || NodeData is Serialout)
                                        {
                                            NodeDataBackUp = NodeData.GetCopy();
                                            NodeDataBackUp.ClearPropertyUseToDefault();
                                        }
                                        else
                                        {
                                            NodeDataBackUp = NodeData.GetCopy();
                                        }
                                        NodeDataBackUp.Location = NodeData.Location;
                                        NodeDataBackUp.cardType = NodeData.cardType;
                                        NodeDataBackUp.slotNumber = NodeData.slotNumber;
                                        NodeDataBackUp.slotPinIndex = NodeData.slotPinIndex;
                                        if (NodeDataBackUp is Input)
                                        {
                                            ((ESP)EditNode).AddInputsList(NodeDataBackUp as Input);
                                        }
                                        if (NodeDataBackUp is Output)
                                        {
                                            ((ESP)EditNode).AddOutputsList(NodeDataBackUp as Output);
                                        }
                                        ((ESP)EditNode).Doc.Add(NodeDataBackUp);
                                        NodeDataBackUp.ParentESP = (ESP)EditNode;
                                    }
                                }
                                GoLayerCollectionObjectEnumerator Link_Search = ((ESP)((ESP)CopyDataCE)).Doc.GetEnumerator();
                                while (Link_Search.MoveNext())
                                {
                                    GoObject LinkData = Link_Search.Current;
                                    if (LinkData is GraphLink)
                                    {
                                        GraphLink LinkDataBackUp = (GraphLink)LinkData;
                                        // Link ends are found by position: a node's index in the
                                        // source's Nodes array and a port's index in its Ports
                                        // pick the node and port at the same positions in the
                                        // copy. This needs the copy's Nodes to follow the order in
                                        // which they were added above. An end that is not found
                                        // becomes null.
                                        int FromNameIndex = IndexofAbstractNodes(((ESP)CopyDataCE).Doc.Nodes, (AbstractNode)LinkDataBackUp.FromNode);
                                        NodePort CopyFromPort;
                                        if (FromNameIndex >= 0)
                                        {
                                            int FromPortIndex = IndexofAbstractNodePorts(((ESP)CopyDataCE).Doc.Nodes[FromNameIndex], (NodePort)LinkDataBackUp.FromPort);
                                            if (FromPortIndex >= 0)
                                            {
                                                CopyFromPort = AbstractNodePortfromIndex(((ESP)EditNode).Doc.Nodes[FromNameIndex], FromPortIndex);
                                            }
                                            else
                                            {
                                                CopyFromPort = null;
                                            }
                                        }
                                        else
                                        {
                                            CopyFromPort = null;
                                        }
                                        int ToNameIndex = IndexofAbstractNodes(((ESP)CopyDataCE).Doc.Nodes, (AbstractNode)LinkDataBackUp.ToNode);
                                        NodePort CopyToPort;
                                        if (ToNameIndex >= 0)
                                        {
                                            int ToPortIndex = IndexofAbstractNodePorts(((ESP)CopyDataCE).Doc.Nodes[ToNameIndex], (NodePort)LinkDataBackUp.ToPort);
                                            if (ToPortIndex >= 0)
                                            {
                                                CopyToPort = AbstractNodePortfromIndex(((ESP)EditNode).Doc.Nodes[ToNameIndex], ToPortIndex);
                                            }
                                            else
                                            {
                                                CopyToPort = null;
                                            }
                                        }
                                        else
                                        {
                                            CopyToPort = null;
                                        }
                                        GraphLink MyLink = new GraphLink();
                                        MyLink.SetConnection(CopyFromPort, CopyToPort);
										((ESP)EditNode).Doc.Add(MyLink);	// Node依存な部分はbindingしない。ラインのみ。

                                        // After each link, every inner node refreshes its ports
                                        // for each property of its active bank, so the port sets
                                        // follow the properties.
                                        foreach (AbstractNode Nodelist in ((ESP)EditNode).Doc.Nodes)
                                        {
                                            if (Nodelist != null)
                                            {
                                                foreach (string PropName in Nodelist.PropertyNames)
                                                {
                                                    Nodelist.UpdatePortOnPropChange(Nodelist.ActiveBank.Name, PropName);
                                                }
                                            }
                                        }
                                    }
                                }
                                UniqueNameNumber(EditNode);
                                ((ESP)EditNode).UpdateSLOTtoESP();
                                ((ESP)EditNode).UpdateIOCard();
                                Doc.Add(EditNode);

                                // Each part in the pasted ESP's inner document gets a new PartID
                                // from the main form, so it does not share IDs with the source. A
                                // part that is not an IGoIdentifiablePart throws out of the paste.
                                GoLayerCollectionObjectEnumerator WhereClearNewIDSearch = ((ESP)EditNode).Doc.GetEnumerator();
                                while (WhereClearNewIDSearch.MoveNext())
                                {
                                    IGoIdentifiablePart part = (IGoIdentifiablePart)WhereClearNewIDSearch.Current;
                                    try
                                    {
                                        part.PartID = IDEForm.GetUsableUniqPartID(part);
                                    }
                                    catch (Exception e2)
                                    {
                                        throw e2;
                                    }
                                }
                                TargetDoc = Doc;
                                NewObjectList.Add(EditNode);
                                // The main window made the ESP's view when Doc.Add raised NodeAdded.
                                EditNode.InvalidateViews();
                                // Clipboard locations are offsets from the top-left of the copied
                                // group, so adding the paste point places the group there: an
                                // offset of (80, 0) pasted at (300, 300) lands at (380, 300).
                                float OffsetX = Point.X + EditNode.Location.X;
                                float OffsetY = Point.Y + EditNode.Location.Y;
                                EditNode.Location = new PointF(OffsetX, OffsetY);
                                foreach (string PropName in EditNode.PropertyNames)
                                {
                                    EditNode.UpdatePortOnPropChange(EditNode.ActiveBank.Name, PropName);
                                }
                                // Inner node names are restored from the source. The k-th node of
                                // a type in the copy takes from the k-th node of that type in the
                                // source: all properties for Input and Output, only Name for the
                                // rest. CopyNameOld counts how many nodes of each type have been
                                // handled.
                                Hashtable CopyNameOld = new Hashtable();
                                foreach (var NodeData in ((ESP)EditNode).Doc.Nodes)
                                {
                                    if (NodeData is AbstractNode)
                                    {
                                        string TypeString = NodeData.GetType().FullName;
                                        if (!CopyNameOld.ContainsKey(TypeString))
                                        {
                                            CopyNameOld[TypeString] = 0;
                                        }
                                        int iData = (int)CopyNameOld[TypeString];
                                        AbstractNode NodeDataBackUp = NodeData;
                                        AbstractNode NodeDataCopy = AbstractNodefromSameTypeIndex(((ESP)CopyDataCE).Doc.Nodes, NodeData.GetType(), iData);
                                        iData++;
                                        CopyNameOld[TypeString] = iData;
                                        if (NodeDataBackUp != null && NodeDataCopy != null)
                                        {
                                            if (NodeData is Input || NodeData is Output)
                                            {
                                                foreach (string PropName in NodeDataBackUp.PropertyNames)
                                                {
                                                    NodeDataBackUp[PropName] = NodeDataCopy[PropName];
                                                }
                                            }
                                            else
                                            {
                                                NodeDataBackUp["Name"] = NodeDataCopy["Name"];
                                                CopyNameOld[TypeString] = iData++;
                                            }
                                        }
                                    }
                                }
								AppProject.Instance.ChangeModuleData();
								IDEForm.SetChangeFlag(true);
                            }
                            else
                            {
                                TargetDoc = Doc;
                                // I/O blocks copied on their own are not pasted, and a null is
                                // recorded in their place.
                                if (CopyDataCE is GPI || CopyDataCE is GPO || CopyDataCE is Serialin || CopyDataCE is Serialout || CopyDataCE is Input || CopyDataCE is Output)
                                {
                                    NewObjectList.Add(null);
                                }
                                else
                                {
                                    // CC-16用
                                    if (EditNode is Duplo || EditNode is Technic)
                                    {
                                        EditNode.ClearPropertyUseToDefault();
                                    }

                                    // The first node that came from a different ESP marks the
                                    // paste as coming from that ESP's view. That view's copied
                                    // wire list is then used below, because this view's own list
                                    // belongs to another copy.
                                    if (MultiESPPaste == false && !object.ReferenceEquals(EditNode.ParentESP, Owner))
                                    {
                                        MultiESPPaste = true;
                                        AnotherView = EditNode.ParentESP.CompositeView;
                                    }
                                    EditNode.ParentESP = this.Owner;
                                    UniqueNameNumber(EditNode);
                                    Doc.Add(EditNode);
                                    NewObjectList.Add(EditNode);
                                    // The visible text chosen for the copy becomes its Name
                                    // property.
                                    EditNode["Name"] = EditNode.Text;
                                    float OffsetX = Point.X + EditNode.Location.X;
                                    float OffsetY = Point.Y + EditNode.Location.Y;
                                    EditNode.Location = new PointF(OffsetX, OffsetY);
                                    foreach (string PropName in EditNode.PropertyNames)
                                    {
                                        EditNode.UpdatePortOnPropChange(EditNode.ActiveBank.Name, PropName);
                                    }
									AppProject.Instance.ChangeModuleData();
									IDEForm.SetChangeFlag(true);
                                }
                            }
                        }
                    }
                    else if (CopyDataCE is GraphLink)
                    {
                        GraphLink TargetLink = CopyDataCE as GraphLink;
                        ArrayLink.Add(TargetLink);
						IDEForm.SetChangeFlag(true);
                    }
                }
                if (MultiESPPaste == true)
                {
                    if (AnotherView != null)
                    {
                        ArrayList TempCopyLink = AnotherView.GetArrayCopyLink();
                        m_ArrayCopyLink.Clear();
                        foreach (object MYLink in TempCopyLink)
                        {
                            m_ArrayCopyLink.Add(MYLink);
                        }
                    }
                }
                // Each stored wire names its end nodes by copy ID. That ID is swapped for the
                // PartID of the pasted node with the same CopyPartID, the link is built from the
                // bottle, and the copy IDs are written back so the bottle works again on the next
                // paste. A wire with an end that has no pasted node is skipped. When no node was
                // pasted, TargetDoc is null, the lookup throws, and the catch skips the wire too.
                foreach (AppProject.StoreHouse.StorageBottle DataBottle in m_ArrayCopyLink)
                {
                    ArrayList firstList = new ArrayList();
                    ArrayList secondList = new ArrayList();
                    int iHashFrom = (int)DataBottle.GetArrayData("FromNode");
                    int iHashTo = (int)DataBottle.GetArrayData("ToNode");
                    if (iHashFrom >= 0)
                    {
                        try
                        {
                            AbstractNode FromNode = GetNodeInArrayFromCopyPartsID(iHashFrom,TargetDoc.Nodes);
							if(FromNode != null)
							{
	                            DataBottle.SetArrayData("FromNode", FromNode.PartID);
							}else{
								continue;
							}
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                    if (iHashTo >= 0)
                    {
                        try
                        {
                            AbstractNode ToNode = GetNodeInArrayFromCopyPartsID(iHashTo,TargetDoc.Nodes);
							if(ToNode != null)
							{
	                            DataBottle.SetArrayData("ToNode", ToNode.PartID);
							}else{
								continue;
							}
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                    GraphLink TargetLink = new GraphLink();
                    DataBottle.CopyStorageAllDataToObject(TargetLink, ref firstList, ref secondList);
                    if (TargetDoc != null)
                    {
                        TargetLink.ParentESP = this.Owner;
                        TargetDoc.Add(TargetLink);
                        NewObjectList.Add(TargetLink);
                    }
                    DataBottle.SetArrayData("FromNode", iHashFrom);
                    DataBottle.SetArrayData("ToNode", iHashTo);
                }
                // CopyPartID is reset on every node, so a later paste cannot match these nodes
                // against old copy IDs.
                if (TargetDoc != null)
                {
                    foreach (AbstractNode AnItem in TargetDoc.Nodes)
                    {
                        AnItem.CopyPartID = -1;
                    }
                }
                UpdateFormInfo(this.Document);
                FinishTransaction("Context Paste");
                Selection.Clear();
            }// end try
            finally
            {
                if (mainESPLocked == true)
                {
                    // もともとMAINESPがLOCKされていた場合はそのままにしておく。該当する場合はCopyCommand -> paste -> valueChangedとのパスなので
                    AppMain.GetMainForm().LockPushData();
                }
                else
                {
                    // 上記以外の場合はここでアンロックする。
                    AppMain.GetMainForm().UnLockPushData();
                }
            }
            // One undo state covers the whole paste. The new nodes are then selected, followed by
            // the new links, and all are remembered in m_ArrayGoObject.
            AppMain.GetMainForm().PushNowData();
            // ---------------------ペースト直後の状態を保存 
            foreach (object ANewObject in NewObjectList)
            {
                if (ANewObject is AbstractNode)
                {
                    m_ArrayGoObject.Add((GoObject)(ANewObject));
                    Selection.Add((GoObject)(ANewObject));
                }
            }
            foreach (object ANewObject in NewObjectList)
            {
                if (ANewObject is GraphLink)
                {
                    m_ArrayGoObject.Add((GoObject)(ANewObject));
                    Selection.Add((GoObject)(ANewObject));
                }
            }
			// ---------------------ペースト直後の状態を保存 
		}
		// 2005.09.27 DSP Addition End

		public AbstractNode GetNodeInArrayFromCopyPartsID(int iPartsID, AbstractNode[] ArrayNodes)
		{	
			// Returns the first node in ArrayNodes whose CopyPartID equals iPartsID, skipping null
			// entries, or null when none matches.
			AbstractNode ResultNode = null;
			foreach(AbstractNode AnyNode in ArrayNodes)
			{
				if(AnyNode != null && AnyNode.CopyPartID == iPartsID)
				{
					ResultNode = AnyNode;
					break;
				}
			}
			return ResultNode;
		}

		/// <summary>
		/// Position of Target in Nodes by reference, counting null entries as well; -1 when it is
		/// absent.
		/// </summary>
		public static int IndexofAbstractNodes(AbstractNode[] Nodes, AbstractNode Target)
		{
			int iCount = 0;
			foreach(AbstractNode AnyNode in Nodes)
			{
				if(object.ReferenceEquals(AnyNode,Target))
				{
					return iCount;
				}
				iCount++;
			}
			return -1;
		}
		/// <summary>
		/// Index of Target among the nodes of its exact type, with nulls skipped: in [GainA, Delay,
		/// GainB], GainB gives 1. A null or absent Target gives -1.
		/// </summary>
		public static int SameTypeIndexofAbstractNodes(AbstractNode[] Nodes, AbstractNode Target)
		{
			if(Target == null)
			{
				return -1;
			}
			int iCount = 0;
			foreach(AbstractNode AnyNode in Nodes)
			{
				if(AnyNode != null)
				{
					if(object.ReferenceEquals(AnyNode,Target))
					{
						return iCount;
					}else if(Target.GetType() == AnyNode.GetType()){
						iCount++;
					}
				}
			}
			return -1;
		}
		/// <summary>
		/// Position of TargetPort among Node's ports by reference; -1 when it is absent.
		/// </summary>
		public static int IndexofAbstractNodePorts(AbstractNode Node, NodePort TargetPort)
		{
			int iCount = 0;
			foreach(NodePort AnyObject in Node.Ports)
			{
				if(object.ReferenceEquals(AnyObject,TargetPort))
				{
					return iCount;
				}
				iCount++;
			}
			return -1;
		}
		/// <summary>
		/// Returns the iIndex-th node of exactly SameNodeType, counting from 0, or null when there
		/// are fewer. Entries must not be null, because GetType is called on each one.
		/// </summary>
		public static AbstractNode AbstractNodefromSameTypeIndex(AbstractNode[] Nodes, Type SameNodeType, int iIndex)
		{
			int iCount = 0;
			foreach(AbstractNode AnyNode in Nodes)
			{
				if(AnyNode.GetType() == SameNodeType)
				{
					if(iCount == iIndex)
					{
						return AnyNode;
					}
					iCount++;
				}
			}
			return null;
		}
		/// <summary>
		/// Port at position iIndex in Node's enumeration, or null past the end; the counterpart of
		/// IndexofAbstractNodePorts.
		/// </summary>
		public static NodePort AbstractNodePortfromIndex(AbstractNode Node, int iIndex)
		{
			int iCount = 0;
			foreach(NodePort AnyPort in Node.Ports)
			{
				if(iCount == iIndex)
				{
					return AnyPort;
				}
				iCount++;
			}
			return null;
		}
		/// <summary>
		/// Finds the smallest positive PartID not yet in use. For a node with a parent ESP the
		/// search covers every node of that ESP; otherwise it covers the ESPs of this document.
		/// With IDs 1, 2 and 5 taken, 1 and 2 are found and removed, 3 is not found, so 3 is
		/// returned.
		/// </summary>
		public int UniquePartsID(AbstractNode ANode)
		{
			ArrayList HashList;
			int iResult = -1;
			int i;

			HashList = new ArrayList();
			if (ANode.ParentESP != null)
			{
				foreach (GoObject ObjectData in ANode.ParentESP.Doc.Nodes)
				{
					if (ObjectData != null && ObjectData is AbstractNode)
					{
						AbstractNode Search = (AbstractNode)ObjectData;
						HashList.Add(Search.PartID);
						if (iResult < Search.PartID)
						{
							iResult = Search.PartID;
						}
					}
				}
				iResult = iResult + 1;
				// -1 marks a part without an ID. Removing it keeps it out of the search, which
				// starts at 1.
				HashList.Remove(-1);
				bool bHit;
				for (i=1; i < int.MaxValue; i++)
				{
					bHit = false;
					if (HashList.Count > 0)
					{
						foreach (int A in HashList)
						{
							if (A == i)
							{
								bHit = true;
								HashList.Remove(A);
								break;
							}
							else
							{
								bHit = false;
							}
						}
					}
					if (bHit == false)
					{
						iResult = i;
						break;
					}
				}
			}
			else
			{
				foreach (GoObject ObjectData in Doc.Nodes)
				{
					if (ObjectData != null && ObjectData is ESP)
					{
						HashList.Add(((GoNode)ObjectData).PartID);
						if (iResult < ((GoNode)ObjectData).PartID)
						{
							iResult = ((GoNode)ObjectData).PartID;
						}
					}
				}
				iResult = iResult + 1;
				HashList.Remove(-1);
				bool bHit;
				for (i=1; i < int.MaxValue; i++)
				{
					bHit = false;
					if (HashList.Count > 0)
					{
						foreach (int A in HashList)
						{
							if (A == i)
							{
								bHit = true;
								HashList.Remove(A);
								break;
							}
							else
							{
								bHit = false;
							}
						}
					}
					if (bHit == false)
					{
						iResult = i;
						break;
					}
				}
			}

			return iResult;
		}

		/// <summary>
		/// Picks the smallest positive number not yet used in the names of nodes of the same type.
		/// Inside an ESP (except for Duplo and Technic) the number is the label text with the
		/// node's Title removed. At the top level it is the Name property with the Title removed,
		/// and a device node only counts others with the same type_number.
		/// </summary>
		public int UniqueNameNumber(AbstractNode ANode)
		{
			ArrayList HashList;
			int iResult = -1;
			int i;
			
			HashList = new ArrayList();
			//for guiNodes only
			if (ANode.ParentESP != null && ((ANode is Duplo)==false)&&((ANode is Technic)==false))
			{
				foreach(GoObject ObjectData in ANode.ParentESP.Doc.Nodes)
				{
					if (ObjectData != null && ObjectData is AbstractNode)
					{
						AbstractNode Search = (AbstractNode)ObjectData;
						if (ANode.GetType() == Search.GetType())
						{
							int iData;
							try
							{
								// A label that does not reduce to a number counts as -1 and is
								// ignored. Gain1, Gain2 and Gain4 with title Gain give 1, 2 and 4,
								// so 3 is returned.
								iData = int.Parse(Search.Label.Text.Replace(Search.Title.ToString(), ""));
							}
							catch (Exception)
							{
								iData = -1;
							}
							HashList.Add(iData);
							if (iResult < iData)
							{
								iResult = iData;
							}
						}
					}
				}
				iResult = iResult + 1;
				HashList.Remove(-1);
				bool bHit;
				for (i=1; i < int.MaxValue; i++)
				{
					bHit = false;
					if (HashList.Count > 0)
					{
						foreach (int A in HashList)
						{
							if (A == i)
							{
								bHit = true;
								HashList.Remove(A);
								break;
							}
							else
							{
								bHit = false;
							}
						}
					}
					if (bHit == false)
					{
						iResult = i;
						break;
					}
				}
			}
			else
			{
				foreach(AbstractNode ObjectData in Doc.Nodes)
				{
					if (ObjectData != null)
					{
						// ESP nodes pass this test whatever ANode is, and every node passes it
						// when ANode is a Duplo, Technic or DeviceNode. The type check below then
						// keeps only nodes of ANode's type.
						if(ObjectData is ESP || ANode is Duplo || ANode is Technic ||ANode is DeviceNode)
						{
							if (ANode.GetType() == ObjectData.GetType())	//GUIのみ関係有る(multidataターゲットは使用あり)
							{
								if (!(ANode is DeviceNode) || (ANode.type_number == ObjectData.type_number))	//DeviceNodeのみ関係有る(MTRXのみ全てが重複しても良い条件がある)
								{
									int iData;
									try
									{
										string strPropName = (string)ObjectData["Name"];
										iData = int.Parse(strPropName.Replace(ObjectData.Title.ToString(),""));
									}
									catch (Exception)
									{
										iData = -1;
									}
									HashList.Add(iData);
									if (iResult < iData)
									{
										iResult = iData;
									}
								}
							}
						}
					}
				}
				iResult = iResult + 1;
				HashList.Remove(-1);
				bool bHit;
				for (i=1; i < int.MaxValue; i++)
				{
					bHit = false;
					if (HashList.Count > 0)
					{
						foreach (int A in HashList)
						{
							if (A == i)
							{
								bHit = true;
								HashList.Remove(A);
								break;
							}
							else
							{
								bHit = false;
							}
						}
					}
					if (bHit == false)
					{
						iResult = i;
						break;
					}
				}
			}
			return iResult;
		}

		
		public void CopyCommand(object sender, EventArgs e)
		{
			OnCopyCommand(sender, e);
		}
		//-----------------------------------貼り付け、コピー---------------
		public void PasteParameter(AbstractNode ANode)
		{
			// Applies the parameters held in m_ParameterCopyData to each selected AbstractNode;
			// links and other objects are skipped.
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					AbstractNode PNode = (AbstractNode)obj;
					m_ParameterCopyData.SetTo(ref PNode);
				}
			}			
		}
		
		/// <summary>
		/// Takes ANode's parameters into m_ParameterCopyData, replacing whatever an earlier copy
		/// left there.
		/// </summary>
		public void CopyParameter(AbstractNode ANode)
		{
			m_ParameterCopyData.Getfrom(ref ANode);
		}

		/// <summary>
		/// Position, counted among the enumeration's AbstractNodes only, of the first node with
		/// iPartsID, or -1. GetAbstractNodeInEnumeratorFromIndex reads the node at such a position
		/// back.
		/// </summary>
		private int GetAbstractNodeIndexInEnumerator(GoCollectionEnumerator TargetEnumerator, int iPartsID)
		{
			int iCount = 0;
			foreach(GoObject ObjectData in TargetEnumerator)
			{
				if(ObjectData is AbstractNode)
				{
					if(((AbstractNode)ObjectData).PartID == iPartsID)
					{
						return iCount;
					}
					iCount++;
				}
			}
			return -1;
		}

		private AbstractNode GetAbstractNodeInEnumeratorFromIndex(GoCollectionEnumerator TargetEnumerator, int iIndex)
		{
			int iCount = 0;
			foreach(GoObject ObjectData in TargetEnumerator)
			{
				if(ObjectData is AbstractNode)
				{
					if(iCount == iIndex)
					{
						return (AbstractNode)ObjectData;
					}
					iCount++;
				}
			}
			return null;
		}

		/// <summary>
		/// Copies the selected nodes into a new clipboard selection, with locations relative to
		/// their common top-left corner, and the selected links into m_ArrayCopyLink. Nodes at
		/// (120, 80) and (200, 50) give the corner (120, 50) and the offsets (0, 30) and (80, 0).
		/// </summary>
		public void OnCopyCommand(object sender, EventArgs e)
		{
			ArrayList ANode_list = new ArrayList();
			ArrayList offsetList = new ArrayList();
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			// The wire list is replaced even when no node is selected, though the clipboard is
			// then left as it was.
			m_ArrayCopyLink = new ArrayList();	//---2005.09.27 DSP Addition
			GoSelection ClpBd;
			int i;
			PointF nMin=new PointF(float.MaxValue,float.MaxValue);

            foreach (GoObject obj in iter)
            {
                if (obj is AbstractNode)
                {
                    ANode_list.Add(obj);
                    offsetList.Add(obj.Location);
                    nMin.X = Math.Min(obj.Location.X, nMin.X);
                    nMin.Y = Math.Min(obj.Location.Y, nMin.Y);
                }
				//--------------------------------------------------------------------- 2005.09.27 DSP Addition
                else if (obj is GraphLink)
                {
					AppProject.StoreHouse.StorageBottle DataBottle = new AppProject.StoreHouse.StorageBottle();
                    DataBottle.Initialize((GraphLink)obj);
					m_ArrayCopyLink.Add(DataBottle);
                }
            }
			if(ANode_list.Count == 0)
			{
				return;
			}
			// The clipboard selection belongs to the first node's view, and each node's CopyData
			// adds its copy with the given offset.
			ClpBd = new GoSelection(((AbstractNode)ANode_list[0]).View);
			i=0;
			foreach (AbstractNode Node in ANode_list)
			{
				Node.CopyData(ref ClpBd,((PointF)offsetList[i]).X-nMin.X,((PointF)offsetList[i]).Y-nMin.Y);
				i++;
			}
			AppProject.Instance.ClipBoard = ClpBd;
		}

		/// <summary>
		/// Cut copies first, then runs the cut handler of each selected node. The I/O blocks are
		/// copied but not cut.
		/// </summary>
		public void OnCutCommand(object sender, EventArgs e)
		{
			OnCopyCommand(sender, e);
			ArrayList DeleteNode_list = new ArrayList();
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode
					&& !(obj is GPI)    && !(obj is GPO) &&	!(obj is Serialin) &&	!(obj is Serialout) && !(obj is Input) &&	!(obj is Output)
					)
				{
					DeleteNode_list.Add(obj);
				}
			}
			foreach (GoObject obj in DeleteNode_list)
			{
				if(obj is AbstractNode)
				{
					((AbstractNode)obj).OnCutMenu(null, null);
				}
			}
			// The change flags are raised only when something was cut.
			if(DeleteNode_list.Count != 0)
			{
				IDEForm.SetChangeFlag(true);
				AppProject.Instance.ChangeModuleData();
			}
			Selection.Clear();
			AppMain.GetMainForm().FormalizeFromNowProjectNode();
		}

	/// <summary>
	/// Reorders the document layers: links go behind nodes when they were in front, and in front of
	/// nodes when they were behind.
	/// </summary>
	private void OnChangeLinkLayer(object sender, System.EventArgs e)
	{
		if(bLinkFront)
		{
			Document.Layers.MoveBefore(Document.DefaultLayer, Document.LinksLayer);
		}
		else
		{
			Document.Layers.MoveBefore(Document.LinksLayer, Document.DefaultLayer);
		}
		bLinkFront = !bLinkFront;
	}

        /// <summary>
        /// Adds a copy of the primary node, at its location, to the Group document. A primary that
        /// is not a node adds nothing, though the transaction still runs.
        /// </summary>
        public void GroupSelection()
        {
            StartTransaction();
            GoObject primary = Selection.Primary;
            if (primary is AbstractNode)
            {
                this.Group.AddCopy(primary, primary.Location);
                System.Diagnostics.Trace.WriteLine("Added Object to Group:" + primary);
            }
            FinishTransaction("Group");
        }

		/// <summary>
		/// Shared message for the align commands when the selection holds no node.
		/// </summary>
		public void CallAlignmentFailure_MessageBox()
		{
			MessageBox.Show("Alignment failure: Primary Selection is empty or a link instead of a node."
				,AppMain.GetMainForm().Text
				);
		}

        /// <summary>
        /// Replaces the saved location map with the current location of every top-level object.
        /// </summary>
        public void BackUp_ObjectLocationData()
        {
            m_MapObjecttoLocation.Clear();
            foreach(object ObjData in this.Doc.GetEnumerator())
			{
				if(ObjData is GoObject)
				{
					m_MapObjecttoLocation.Add(ObjData, ((GoObject)ObjData).Location);
				}           
            }
        }
        /// <summary>
        /// True as soon as any object found in the saved map is somewhere else; objects added since
        /// the backup are ignored.
        /// </summary>
        public bool IsChangedLocationData()
        {
            bool bResult = false;
            foreach(object ObjData in this.Doc.GetEnumerator())
			{
				if(ObjData is GoObject)
				{
					if(m_MapObjecttoLocation.ContainsKey(ObjData))
					{
						PointF TargetPosition = ((GoObject)ObjData).Location;
						if((PointF)m_MapObjecttoLocation[ObjData] != TargetPosition)
						{
							bResult = true;
							break;
						}
					}
				}           
            }
            return bResult;
        }
		/// <summary>
		/// The reference is the first AbstractNode met in the selection, not the primary selection,
		/// and every selected node's selection object takes its left edge: a reference Left of 100
		/// moves a node whose Left is 140 by -40. An undo state is pushed only when a location
		/// actually changed. With no node selected, a message box is shown.
		/// </summary>
		public virtual void AlignLeftSides()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float l = pri.SelectionObject.Left;
				iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Left = l;
						}
					}
				}
				FinishTransaction("Align Left Sides");
                if (this.IsChangedLocationData() == true)
                {
                    AppMain.GetMainForm().PushNowData();
                }
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// Same pattern as AlignLeftSides, using the reference's centre X; each node keeps its own
		/// centre Y.
		/// </summary>
		public virtual void AlignHorizontalCenters()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float x = (pri.SelectionObject.Center).X;
                iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Center = new PointF(x, other.Center.Y);
						}
					}
				}
				FinishTransaction("Align Horizontal Centers");
                if (this.IsChangedLocationData() == true)
                {
                    AppMain.GetMainForm().PushNowData();
                }
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// Right edges take the reference's right edge. The backup before and the comparison after
		/// decide whether an undo state is pushed.
		/// </summary>
		public virtual void AlignRightSides()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float r = pri.SelectionObject.Right;
                iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Right = r;
						}
					}
				}
				FinishTransaction("Align Right Sides");
				if(this.IsChangedLocationData() == true)
				{
					AppMain.GetMainForm().PushNowData();
				}
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// Tops take the reference's top, as in AlignLeftSides.
		/// </summary>
		public virtual void AlignTops()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float t = pri.SelectionObject.Top;
                iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Top = t;
						}
					}
				}
				FinishTransaction("Align Tops");
                if (this.IsChangedLocationData() == true)
                {
                    AppMain.GetMainForm().PushNowData();
                }
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// Centres take the reference's centre Y and keep their own X.
		/// </summary>
		public virtual void AlignVerticalCenters()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float y = (pri.SelectionObject.Center).Y;
                iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{ 
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Center = new PointF((other.Center).X, y);
						}
					}
				}
				FinishTransaction("Align Vertical Centers");
                if (this.IsChangedLocationData() == true)
                {
                    AppMain.GetMainForm().PushNowData();
                }
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// Bottoms take the reference's bottom, with the same backup and push logic as the other
		/// align commands.
		/// </summary>
		public virtual void AlignBottoms()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
                BackUp_ObjectLocationData();
				StartTransaction();
				float b = pri.SelectionObject.Bottom;
                iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					if(obj is AbstractNode)
					{
						GoObject other = obj.SelectionObject;
						if (!(other is IGoLink))
						{
							other.Bottom = b;
						}
					}
				}
				FinishTransaction("Align Bottoms");
				if (this.IsChangedLocationData() == true)
				{
					AppMain.GetMainForm().PushNowData();
				}
			}
			else
			{
				CallAlignmentFailure_MessageBox();
			}
		}

		/// <summary>
		/// The width comes from the first selected node, but every selected object that is not a
		/// link is resized, whether it is a node or not. No undo state is pushed here.
		/// </summary>
		public virtual void MakeWidthsSame()
		{
			GoObject pri = null;
			GoCollectionEnumerator iter = Selection.GetEnumerator();
			foreach (GoObject obj in iter)
			{
				if(obj is AbstractNode)
				{
					pri = obj;
					break;
				}
			}
			if (pri != null && !(pri is IGoLink))
			{
				StartTransaction();
				float w = pri.SelectionObject.Width;
				iter = Selection.GetEnumerator();
				foreach (GoObject obj in iter)
				{
					GoObject other = obj.SelectionObject;
					if (!(other is IGoLink))
					{
						other.Width = w;
					}
				}
				FinishTransaction("Same Widths");
			}
			else
			{
				MessageBox.Show("Sizing failure: Primary Selection is empty or a link instead of a node.");
			}
		}

		/// <summary>
		/// Unlike MakeWidthsSame, the reference is Selection.Primary itself, and the heights of all
		/// selected objects that are not links follow it.
		/// </summary>
		public virtual void MakeHeightsSame()
		{
			GoObject pri = Selection.Primary;
			if (pri != null && !(pri is IGoLink))
			{
				StartTransaction();
				float h = pri.SelectionObject.Height;
				foreach (GoObject obj in Selection)
				{
					GoObject other = obj.SelectionObject;
					if (!(other is IGoLink))
					{
						other.Height = h;
					}
				}
				FinishTransaction("Same Heights");
			}
			else
			{
				MessageBox.Show("Sizing failure: Primary Selection is empty or a link instead of a node.");
			}
		}

		/// <summary>
		/// Width and height both follow the primary selection, for every selected object that is
		/// not a link, without an undo push.
		/// </summary>
		public virtual void MakeSizesSame()
		{
			GoObject pri = Selection.Primary;
			if (pri != null && !(pri is IGoLink))
			{
				StartTransaction();
				SizeF s=pri.SelectionObject.Size;
				foreach (GoObject obj in Selection)
				{
					GoObject other = obj.SelectionObject;
					if (!(other is IGoLink))
					{
						other.Size = s;
					}
				}
				FinishTransaction("Same Sizes");
			}
			else
			{
				MessageBox.Show("Sizing failure: Primary Selection is empty or a link instead of a node.");
			}
		}
		public void SetLastScale(float fLastScale)
		{
			m_fLastScale = fLastScale;
		}
		public float GetLastScale()
		{
			return m_fLastScale;
		}
		/// <summary>
		/// After rescaling to fit, the zoom shown is the scale minus a margin of 4 / Width times
		/// itself, rounded to hundredths and multiplied by 125. Width 400 and DocScale 0.8 give 0.8
		/// - 0.008 = 0.792, then 79.7 truncated to 79, so 0.79, and 98.75 in the status bar.
		/// </summary>
		public virtual void ZoomToFit()
		{
			RescaleToFit();
			float ls;
			float cs = (4.0f/Width);
			ls = DocScale;
			cs = cs * ls;
			ls = ls - cs;
			cs = ls*100;
			cs = cs + 0.5f;
			
			int si = (int)cs;
			ls = si;
			ls = ls / 100;
			AppMain.GetMainForm().SetStatusZoom((ls * 125));
		}

		/// <summary>
		/// Returns to 0.8, the scale the constructor sets.
		/// </summary>
		public virtual void ZoomToDefault()
		{
			DocScale = myOriginalDocScale;    
		}
        



		/// <summary>
		/// This base returns null. The ESP-dependent code here (power, delay, parent of pasted
		/// nodes, owner of new nodes) uses whatever an override returns.
		/// </summary>
		public virtual ESP Owner
		{
			get {return null;}
		}

		/// <summary>
		/// Offset that FormalizeDocumentPosition adds to a snapped position. X is 4.9. Y is 4.9 for
		/// device nodes; otherwise it depends on the larger port count of the two sides: more than
		/// 3 gives 4.9, exactly 3 gives 2.6, exactly 2 gives -0.8, and fewer gives 2.45.
		/// </summary>
		public PointF DifferentialOffset(AbstractNode TargetNode)
		{
			PointF OffsetData = new PointF(0, 0);
			OffsetData.X = 4.9f;
			if(TargetNode is DeviceNode)
			{
				OffsetData.Y = 4.9f;
				return OffsetData;
			}
			if(TargetNode.PortCount[0] > 3 || TargetNode.PortCount[1] > 3)
			{
				OffsetData.Y = 4.9f;
			}else if(TargetNode.PortCount[0] == 3 || TargetNode.PortCount[1] == 3){
				OffsetData.Y = 2.6f;
			}else if(TargetNode.PortCount[0] == 2 || TargetNode.PortCount[1] == 2){
				OffsetData.Y = -0.8f;
			}else{
				OffsetData.Y = 2.45f;
			}
			return OffsetData;
		}
		/// <summary>
		/// Snaps m_PreLocation to the nearest multiple of 10 and adds DifferentialOffset. With a 10
		/// by 10 grid, X 37 becomes 37 + 5 = 42, then 40 through integer division and
		/// multiplication, then 44.9.
		/// </summary>
		public void FormalizeDocumentPosition(AbstractNode TargetNode)
		{
			if(TargetNode == null)
			{
				return;
			}
			int TargetPositionX;
			int TargetPositionY;
			PointF TargetOffset = this.DifferentialOffset(TargetNode);
			TargetPositionX = (int)(TargetNode.m_PreLocation.X + this.GridCellSize.Width / 2);
			TargetPositionY = (int)(TargetNode.m_PreLocation.Y + this.GridCellSize.Height / 2);
			TargetPositionX /= 10;
			TargetPositionY /= 10;
			TargetPositionX *= 10;
			TargetPositionY *= 10;
			TargetNode.m_PreLocation.X = TargetPositionX;
			TargetNode.m_PreLocation.Y = TargetPositionY;
			TargetNode.m_PreLocation.X = TargetNode.m_PreLocation.X +  TargetOffset.X;
			TargetNode.m_PreLocation.Y = TargetNode.m_PreLocation.Y +  TargetOffset.Y;
		}
		//------------------------------
		protected override void DoInternalDrop(DragEventArgs evt)
		{
			// A drop with bit 8 of KeyState set is ignored. Otherwise base moves the selection and
			// one undo state is pushed afterwards.
			if ((evt.KeyState & 8) != 0)
			{
				return; 
			}
			Hashtable SelectValueTable = new Hashtable();
			AbstractNode MainSelect = null;
			PointF MainLocation = new PointF(0, 0);
			foreach(object IN in Selection)
			{
				if(IN is AbstractNode)
				{
					if(MainSelect == null)
					{
						SelectValueTable.Add(IN, new PointF(0, 0));
						MainLocation = new PointF(((AbstractNode)IN).Location.X, ((AbstractNode)IN).Location.Y);
					}else{
						SelectValueTable.Add(IN, new PointF(MainLocation.X - ((AbstractNode)IN).Location.X, MainLocation.Y - ((AbstractNode)IN).Location.Y));
					}
				}
			}
			base.DoInternalDrop(evt);
			if(MainSelect != null)
			{
				MainLocation = new PointF(MainSelect.Location.X, MainSelect.Location.Y);
				foreach(object NINE in SelectValueTable.Keys)
				{
					PointF OldOffsetLocation = (PointF)SelectValueTable[NINE];
					((AbstractNode)NINE).Location = new PointF(MainLocation.X + OldOffsetLocation.X, MainLocation.Y + OldOffsetLocation.Y);
				}
			}
			AppMain.GetMainForm().PushNowData();

		}
		/// <summary>
		/// The same key bit that DoInternalDrop ignores shows a no-drop cursor here.
		/// </summary>
		protected override void DoInternalDrag(DragEventArgs evt)
		{
			base.DoInternalDrag(evt);
			if ((evt.KeyState & 8) != 0)
			{
				evt.Effect = DragDropEffects.None; 
			}
		}
		/// <summary>
		/// Only file drops and SubTreeNode items are offered as droppable; any other data gets no
		/// effect.
		/// </summary>
		protected override void DoExternalDrag(DragEventArgs evt)
		{
			base.DoExternalDrag(evt);
			if ( !evt.Data.GetDataPresent(DataFormats.FileDrop) && !evt.Data.GetDataPresent(typeof(SubTreeNode)) )
				evt.Effect = DragDropEffects.None;
		}
		/// <summary>
		/// Handles three drop sources. Files open through the main form, a SubTreeNode inserts one
		/// node at the grid point under the pointer, and tree items carrying a TreeNodeInfo each
		/// become a block at that point. Anything else returns null.
		/// </summary>
		protected override IGoCollection DoExternalDrop(DragEventArgs evt)
		{
			if (evt.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] paths = (string[])evt.Data.GetData(DataFormats.FileDrop);
				if (paths.Length > 0)
				{
					// only open the first file being dropped
					IDEForm.App.DoFileOpen(paths[0]);
				}
			}
			else if (evt.Data.GetDataPresent(typeof(SubTreeNode)))
			{
				// The drop point goes from screen to client to document coordinates and is snapped
				// with PointToGrid. A tree node with no ready node in its Tag gets a new instance
				// for this view's Owner.
				SubTreeNode nd = (SubTreeNode)evt.Data.GetData(typeof(SubTreeNode));
				Point vp = new Point(evt.X, evt.Y);
				Point cp = this.PointToClient(vp);
				PointF dp = this.ConvertViewToDoc(cp);
				PointF pt = this.PointToGrid(dp);
				AbstractNode obj = nd.Tag as AbstractNode;
				if (obj == null)
				{
					int TargetTypeNumber = nd.TypeNumber;
					obj = AbstractNode.CreateInstance(nd.ImplClass,TargetTypeNumber, this.Owner);
					pt = obj.ComputeMove(pt, pt);
					if(obj is Crossover)
					{
						((Crossover)(obj)).InitializePropertyValue();
					}
				}
				if (obj != null)
				{
					GoCollection coll = new GoCollection();
                    // Pushing stays locked during the insert, and the old lock state comes back in
                    // finally. A node refused by kind or by fixed mode also leaves through
                    // finally, so the PushNowData below runs only for an inserted node.
                    bool mainESPLocked = AppMain.GetMainForm().IsLockedPushData();
                    try
                    {
                        AppMain.GetMainForm().LockPushData();
                        if (((obj.Kind & NodeKind.NodeList_Node) != 0) && fProject == false)
                        {
                            return coll;
                        }
                        if ((obj.Kind & NodeKind.SpToolKit_Node) != 0 && fProject == true)
                        {
                            return coll;
                        }

						if(Fix == true)
						{
							if(FixOnline == false)
							{
								MessageBox.Show("Please release [Fix Items] button.","ControlSpace Designer");
							}
							return coll;
						}
						StartTransaction();
						obj.Position = pt;
						int myID = UniqueNameNumber(obj);
						ESP[] MainESPFindRef;
						if (obj is ESP)
						{
							// The first ESP dropped into a document that has no main ESP becomes
							// the main one.
							MainESPFindRef = this.Doc.FindMainESP();
							if(MainESPFindRef.Length == 0)
							{
								((ESP)obj).IsMainESP = true;
							}
						}
						try
						{
							// A failed add removes the node again before rethrowing, so the
							// document is not left holding half an insert.
							this.Doc.Add(obj);
							obj.Location = new PointF(obj.Location.X, obj.Location.Y);
						}
						catch (Exception p)
						{
							Doc.Remove(obj);
							throw p;
						}
						// A device node without a label gets its Title, a space and the number
						// from UniqueNameNumber as both its text and its Name.
						if ((obj is DeviceNode)==true && (((DeviceNode)obj).Label == null))
						{
							((DeviceNode)obj).Text =  obj.Title + " " + myID.ToString();
							obj["Name"] = obj.Title + " " + myID.ToString();
						}
						FinishTransaction("Insert from TreeView");
						UpdateFormInfo(Document);
						// The main window makes an ESP's view when the ESP enters the document (NodeAdded).
						Document.UpdateViews();
						IDEForm.SetChangeFlag(true);
						AppProject.Instance.ChangeModuleData();
						Document.UpdateViews();
					}
					finally
					{
						if (mainESPLocked == true)
						{
							AppMain.GetMainForm().LockPushData();
						}
						else
						{
							AppMain.GetMainForm().UnLockPushData();
						}
					}
					AppMain.GetMainForm().PushNowData();
					return coll;
				}
			}
			else if (GetDragSourceObjectFrom(evt) != null)
			{
				// Items of the device and signal processing lists carry their TreeNodeInfo: the
				// view makes each block whose type it takes at the drop point, snapped to the grid.
				GoCollection added = new GoCollection();
				foreach (object item in GetDragSourceObjectFrom(evt))
				{
					// Items without a TreeNodeInfo, without configured node info, with a class the
					// runtime cannot find, or refused by CanAdd are skipped.
					Config.TreeNodeInfo info = (item as TreeNode)?.Tag as Config.TreeNodeInfo;
					Config.NodeInfo nodeInfo = info == null ? null : IDEForm.Instance.ProjectConfiguration.NodesInfo.GetNodeInfo(info.NodeClassName, info.TypeNumber);
					Type type = nodeInfo == null ? null : Type.GetType(nodeInfo.ClassName);
					if (type == null || !CanAdd(type))
						continue;
					AbstractNode node = CreateAbstractNode(nodeInfo);
					// Each block is centred on the snapped drop point, so several blocks dropped
					// together land on the same spot.
					node.Center = PointToGrid(ConvertViewToDoc(PointToClient(new Point(evt.X, evt.Y))));
					StartTransaction();
					Document.Add(node);
					FinishTransaction("Insert from TreeView");
					// A new amplifier is brought up as a scan brings up a new one (ScanInfoController).
					(node as Gonzo)?.DoPostReadInitialization(true);
					node.CreateAutomaticAssociation();
					added.Add(node);
				}
				return added;
			}
			return null;
		}

		/// <summary>
		/// Records button state: the pressed flag follows bState, and a release also sets
		/// m_LastClicked_MouseButton. Other buttons are ignored.
		/// </summary>
		public void ChangeMouseButtonState(System.Windows.Forms.MouseEventArgs EventData, bool bState)
		{
			switch(EventData.Button)
			{
				case MouseButtons.Left :
					m_bPress_MouseLeftButton   = bState;
					if(bState == false)
					{
						m_LastClicked_MouseButton = MouseButtons.Left;
					}
					break;
				case MouseButtons.Right :
					m_bPress_MouseRightButton  = bState;
					if(bState == false)
					{
						m_LastClicked_MouseButton = MouseButtons.Right;
					}
					break;
				case MouseButtons.Middle :
					m_bPress_MouseMiddleButton = bState;
					if(bState == false)
					{
						m_LastClicked_MouseButton = MouseButtons.Middle;
					}
					break;
				default:
					break;
			}
		}
		
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			this.ChangeMouseButtonState(e, true);
			base.OnMouseDown (e);
		}
		/// <summary>
		/// The selection from before the release is held in m_ArrayGoObject only while base
		/// handling runs, where OnObjectGotSelection may use it, and is cleared afterwards.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			this.ChangeMouseButtonState(e, false);
            m_ArrayGoObject.Clear();
            foreach (GoObject ObjectData in Selection)
            {
                m_ArrayGoObject.Add(ObjectData);
            }
			base.OnMouseUp (e);
            m_ArrayGoObject.Clear();
		}
		/// <summary>
		/// Each move passes three Left events with bState false, which clears the left-button
		/// pressed flag and sets m_LastClicked_MouseButton back to Left.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.MouseEventArgs EventDataLeft = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);
			System.Windows.Forms.MouseEventArgs EventDataRight = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);
			System.Windows.Forms.MouseEventArgs EventDataMiddle = new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0);
			this.ChangeMouseButtonState(EventDataLeft, false);
			this.ChangeMouseButtonState(EventDataRight, false);
			this.ChangeMouseButtonState(EventDataMiddle, false);
			base.OnMouseMove (e);
		}


		protected override void OnClick(EventArgs e)
		{
			// The main window shows the view in a tab page, which has no window to activate.
			GraphViewWindow GW = (this.Parent as GraphViewWindow);
			// A parent that is not a GraphViewWindow makes the click do nothing.
			GW?.Activate();
		}

		/// <summary>
		/// Rounds to the nearest grid line, with a remainder of exactly half a cell rounding down.
		/// With 10-unit cells, X 27 becomes 30 and X 25 becomes 20. For negative values % keeps the
		/// sign, so -7 gives 0.
		/// </summary>
		public PointF PointToGrid(PointF point)
		{
			float ModX = point.X % this.GridCellSize.Width;
			float ModY = point.Y % this.GridCellSize.Height;
			point.X = point.X - ModX;
			point.Y = point.Y - ModY;
			if (ModX > this.GridCellSize.Width/2)
			{
				point.X = point.X + this.GridCellSize.Width;
			}
			if (ModY > this.GridCellSize.Height/2)
			{
				point.Y = point.Y + this.GridCellSize.Height;
			}
			return point;
		}
		/// <summary>
		/// KeyDown event handler: unmodified arrow keys move the selection one grid cell in their
		/// direction, and other keys do nothing here.
		/// </summary>
		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			bool bMode = false;
			float iX = 0, iY = 0;
			if(e.KeyData == Keys.Shift)
			{
				iX = 1; iY = 1;
				bMode = false;
			}else{
				iX = this.GridCellSize.Width;
				iY = this.GridCellSize.Height;
				bMode = true;
			}
			switch (e.KeyData)
			{
				case Keys.Left :
					MoveSelection(Selection, new SizeF(-iX,0),bMode);
					break;
				case Keys.Right :
					MoveSelection(Selection, new SizeF(iX,0),bMode);
					break;
				case Keys.Up :
					MoveSelection(Selection, new SizeF(0,-iY),bMode);
					break;
				case Keys.Down :
					MoveSelection(Selection, new SizeF(0,iY),bMode);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Fixed rectangle, in page units, where PrintDecoration writes the document name on each
		/// printed page.
		/// </summary>
		private static int PRINTLABEL_OFFSET_X = 100;
		private static int PRINTLABEL_OFFSET_Y = 80;
		private static int PRINTLABEL_WIDTH = 400;
		private static int PRINTLABEL_HEIGHT = 30;
		/// <summary>
		/// Draws the document name in 10-point Arial in the fixed rectangle, then lets base add its
		/// own decoration.
		/// </summary>
		protected override void PrintDecoration(Graphics g, System.Drawing.Printing.PrintPageEventArgs e, 
			int hpnum, int hpmax, int vpnum, int vpmax)
		{
			Brush brush1 = Brushes.Black;
			StringFormat stringFormat1 = StringFormat.GenericDefault;
			string DocName = Document.Name;
			g.DrawString(DocName, new Font("Arial",10), brush1, 
				new RectangleF(PRINTLABEL_OFFSET_X,
				PRINTLABEL_OFFSET_Y,
				PRINTLABEL_WIDTH,
				PRINTLABEL_HEIGHT),
				stringFormat1);

			base.PrintDecoration(g, e, hpnum, hpmax, vpnum, vpmax);
		}
		private void OnGotFocus(object sender, EventArgs e)
		{
		}
		private void OnLostFocus(object sender, EventArgs e)
		{
		}



		/// <summary>
		/// Pastes only the ESP copies from the clipboard, all at the last input point, or at (200,
		/// 200) near the top-left edge. Nothing happens while the main form reports the main ESP
		/// connected; an exception from that check is ignored and pasting goes on.
		/// </summary>
		private void OnSelectionCopied(object sender, EventArgs e)
		{
			try
			{
				if(AppMain.GetMainForm().CheckMainESPConnectedState() == true)
				{
					return;
				}
			}catch(Exception)
			{
			}
			PointF Point = this.LastInput.DocPoint;
			if (Point.X < 40 || Point.Y < 40)
			{
				Point = new PointF(200,200);
			}
			StartTransaction();
			Selection.Clear();
			GoSelection ClipBoard = AppProject.Instance.ClipBoard;
			if (ClipBoard == null || ClipBoard.Count == 0)
			{
				AppProject.Instance.ClipBoard = null;
				return;
			}
			GoCollectionEnumerator CE = ClipBoard.GetEnumerator();
			AbstractNode EditNode = null;
			ArrayList NewObjectList = new ArrayList();
			while(CE.MoveNext())
			{
				if(CE.Current is AbstractNode)
				{
					EditNode = ((AbstractNode)CE.Current).GetCopy();
					if (((EditNode.Kind & NodeKind.NodeList_Node) == 0 || fProject == true) &&
						((EditNode.Kind & NodeKind.SpToolKit_Node) == 0 || fProject == false)
					)
					{
						if(EditNode is ESP)
						{
							this.Doc.Add(EditNode);
							EditNode.Location = Point;
						}
					}
				}
			}
			FinishTransaction("Context Paste");
		}
		//-------------------------
		protected virtual void OnSelectionDeleting(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Removes the selection in two passes: ESPs first, each after the main form drops its
			// view, then the other objects. I/O blocks are never removed here. The change flags
			// are raised only when something was removed, and the project node is refreshed
			// whenever deleting is allowed.
			int TargetCount;
			if (!AllowDelete) return;
			GoSelection ffsel = this.Selection;
			var ESPList = new ArrayList();
			var OtherList = new ArrayList();
			foreach (GoObject ObjectData in ffsel)
			{
				if (ObjectData is ESP)
				{
					ESPList.Add(ObjectData);
				}else if(!(ObjectData is GPI || ObjectData is GPO || ObjectData is Serialin || ObjectData is Serialout || ObjectData is Input || ObjectData is Output))
				{
					OtherList.Add(ObjectData);
				}
			}
			TargetCount = ESPList.Count;
			for (int i = 0; i < TargetCount; i++)
			{
				IDEForm.App.OnDeleteESPView((ESP)ESPList[i]);
				((ESP)ESPList[i]).Doc.NodeRemoved += new GraphDocEventHandler(OnNodeRemoved);
				Doc.Remove((ESP)ESPList[i]);
			}
			TargetCount = OtherList.Count;
			for (int i = 0; i < TargetCount; i++)
			{
				Doc.Remove((GoObject)OtherList[i]);
			}
			UpdateFormInfo(this.Document);
			if (ESPList.Count > 0 || OtherList.Count > 0)
			{
				IDEForm.SetChangeFlag(true);
				AppProject.Instance.ChangeModuleData();	//1個削除するだけでもESPから高速演算定義ファイルを作成しなくてはならないキーオブジェクトが消去されるので動作。
			}
			AppMain.GetMainForm().FormalizeFromNowProjectNode();
		}
		private void OnNodeRemoved(object sender, GraphDocEventArgs args)
		{
		}
		//-------------------

		// Printing
		public void PrinterSetting()
		{
			// Uses the shared PrintDocument, so page settings chosen here apply to later prints.
			PrintDocument TargetDocument = GetPrintDocument();
			TargetDocument.DocumentName = this.Document.Name;
			this.PrinterSettingShowDialog(TargetDocument);
			return;
		}
		/// <summary>
		/// Runs on the view's thread through AddPuiFromScan and places the scanned node at the
		/// stored point, refusing it for the wrong view kind or while the view is fixed. A Technic
		/// gets its ID as Address and in its name, and is wired by an unselectable link to the
		/// first ESP listed by the project panel that has the same IP address.
		/// </summary>
		public virtual void OnAddPuiFromScan()
		{
			AbstractNode ANode = AbstractNode.CreateInstance(
				this._AddPuiParm.className, 0, this.Owner);
			Point p = new Point(this._AddPuiParm.x, _AddPuiParm.y);
			GoCollection coll = new GoCollection();
			if (ANode.Kind == NodeKind.NodeList_Node && fProject == false)
			{
				return;
			}
			if (ANode.Kind == NodeKind.SpToolKit_Node && fProject == true)
			{
				return;
			}
			if(Fix == true)
			{
				if(FixOnline == false)
				{
					MessageBox.Show("Please release [Fix Items] button.","ControlSpace Designer");
				}
				return;
			}
			StartTransaction();
			ANode.Location = p;
			try
			{
				this.Doc.Add(ANode);
			}
			catch (Exception p2)
			{
				throw p2;
			}
			FinishTransaction("Insert from TreeView");
			if (ANode is Technic)
			{
				ANode["Address"] = this._AddPuiParm.myID.ToString();
				ANode["Name"] = "CC-16 " + this._AddPuiParm.myID.ToString();

				ANode.Text	  = "CC-16 " + this._AddPuiParm.myID.ToString();
				foreach(AbstractNode anode in IDEForm.App.ProjectPanel.GetDevicesList(typeof(ESP)))
				{
					ESP esp = (ESP)anode;
					if(esp.IPAddress == _AddPuiParm.IPAddress)
					{
						GraphLink tolink = new GraphLink();
						tolink.Selectable = false;
						tolink.createConnection(((Technic)ANode).BottomPort,esp.TopPort);
						try
						{
							this.Document.Add(tolink);
						}
						catch (Exception p3)
						{
							throw p3;
						}
						break;
					}
				}
			}
			UpdateFormInfo(this.Document);
			// The main window makes an ESP's view when the ESP enters the document (NodeAdded).
			if (ANode is Duplo || ANode is Technic)
			{
				AppProject.Instance.RefreshPresets();
			}
			return;
		}
		/// <summary>
		/// For callers on other threads: the arguments go into _AddPuiParm, and Invoke runs
		/// OnAddPuiFromScan on the view's thread, blocking until it returns.
		/// </summary>
		public virtual void AddPuiFromScan(string className, int x, int y, string ipAddress, int myID)
		{
			this._AddPuiParm = new AddPuiParameter();
			this._AddPuiParm.x = x;
			this._AddPuiParm.y = y;
			this._AddPuiParm.className = className;
			this._AddPuiParm.IPAddress = ipAddress;
			this._AddPuiParm.myID = myID;
			MethodInvoker method = new MethodInvoker(OnAddPuiFromScan);
			this.Invoke(method);
		}

		/// <summary>
		/// Any exception from the slot update is dropped.
		/// </summary>
		public void OnUpdateEspIoSlot()
		{
			try
			{
				updateEsp.UpdateSLOTtoESP();
				updateEsp.UpdateIOCard();
			}
			catch (Exception)
			{
				return;
			}
			return;
		}

		/// <summary>
		/// Stores the ESP for OnUpdateEspIoSlot and runs it on the view's thread, blocking until it
		/// returns.
		/// </summary>
		public void UpdateEspIoSlot(ESP esp)
		{
			updateEsp = esp;
			MethodInvoker method = new MethodInvoker(OnUpdateEspIoSlot);
			this.Invoke(method);
			return;
		}

		public void OnSetBuildVersion()
		{
			targetEsp["BuildVersion"] = strVersion;
			return;
		}

		/// <summary>
		/// Stores the ESP and version for OnSetBuildVersion and runs it on the view's thread.
		/// </summary>
		public void setBuildVersion(ESP esp, string ver)
		{
			targetEsp = esp;
			strVersion = ver;
			MethodInvoker method = new MethodInvoker(OnSetBuildVersion);
			this.Invoke(method);
			return;
		}
		
		public void OnSetDSPType()
		{
			targetEsp[NetworkNode.PROP_DSPTYPE] = dspType;
			return;
		}

		/// <summary>
		/// Stores the ESP and type for OnSetDSPType and runs it on the view's thread.
		/// </summary>
		public void setDSPType(ESP esp, DSPType Type)
		{
			targetEsp = esp;
			dspType = Type;
			MethodInvoker method = new MethodInvoker(OnSetDSPType);
			this.Invoke(method);
			return;
		}

		/// <summary>
		/// Slots are numbered 1 to 8 and read from the same array indices, so the array needs at
		/// least 9 entries; entry 0 is not read.
		/// </summary>
		public void OnSetIoSlot()
		{
			for (int i = 1; i <= 8; i++)
			{
				targetEsp["SLOT"+i] = m_Slot[i];
			}
			
			return;
		}

		/// <summary>
		/// Stores the ESP and slot array for OnSetIoSlot and runs it on the view's thread.
		/// </summary>
		public void setIoSlot(ESP esp, IOCardType[] slot)
		{
			targetEsp = esp;
			m_Slot = slot;
			MethodInvoker method = new MethodInvoker(OnSetIoSlot);
			this.Invoke(method);
			return;
		}


		/// <summary>
		/// GP slots 1 and 2 read indices 1 and 2, so the array needs at least 3 entries.
		/// </summary>
		public void OnSetGpIoSlot()
		{
			for (int i = 1; i <= 2; i++)
			{
				targetEsp["GPSLOT"+i] = m_GpSlot[i];
			}
			return;
		}

		/// <summary>
		/// Stores the ESP and GP slot array for OnSetGpIoSlot and runs it on the view's thread.
		/// </summary>
		public void setGpIoSlot(ESP esp, GPIOCardType[] slot)
		{
			targetEsp = esp;
			m_GpSlot = slot;
			MethodInvoker method = new MethodInvoker(OnSetGpIoSlot);
			this.Invoke(method);
			return;
		}

		public void OnupdatePropertiesPanel()
		{
			if (IDEForm.App.PropertiesPanel != null)
			{
				IDEForm.App.PropertiesPanel.Grid.Refresh();
			}
			return;
		}

		public void updatePropertiesPanel()
		{
			MethodInvoker method = new MethodInvoker(OnupdatePropertiesPanel);
			this.Invoke(method);
		}

		/// <summary>
		/// Level takes the value as a double, and any other property name sets Mute from a bool, so
		/// a value of the wrong type throws InvalidCastException.
		/// </summary>
		public void OnsetGroupValue()
		{
			if (m_setGroupPropName == "Level")
			{
				m_setGroup.Level = (double)m_setGroupValue;
			}
			else
			{
				m_setGroup.Mute = (bool)m_setGroupValue;
			}
			return;
		}

		/// <summary>
		/// Stores the group, property name and value for OnsetGroupValue and runs it on the view's
		/// thread.
		/// </summary>
		public void setGroupValue(Group myGroup ,string myProp , object val)
		{
			m_setGroup = myGroup;
			m_setGroupPropName = myProp;
			m_setGroupValue = val;
			MethodInvoker method = new MethodInvoker(OnsetGroupValue);
			this.Invoke(method);
			return;

		}
		//-----------------------------------------------
		private PrintDocument printDocument = null;
		/// <summary>
		/// Made on first use and reused afterwards, so PrintDocumentPage is attached only once.
		/// </summary>
		public PrintDocument GetPrintDocument()
		{
			if(printDocument == null)
			{
				printDocument = new PrintDocument();
				printDocument.PrintPage +=new PrintPageEventHandler(this.PrintDocumentPage);
			}
			return printDocument;
		}
		/// <summary>
		/// Prints after the dialog unless it was cancelled. Exceptions from the dialog or from
		/// printing are swallowed.
		/// </summary>
		public override void Print()
		{
			try
			{
				PrintDocument TargetDocument = GetPrintDocument();
				TargetDocument.DocumentName = this.Document.Name;
				DialogResult result = this.PrintShowDialog(TargetDocument);
				if(result != DialogResult.Cancel)
				{
					TargetDocument.Print();
				}
			}
			catch(Exception)
			{
			}
			return;
		}
		//--
		protected DialogResult PrinterSettingShowDialog(PrintDocument pd)
		{
			// In a metric region the margins are multiplied by 2.54 before the dialog and divided
			// back when the dialog is not confirmed: a margin of 100 shows as 254 and returns to
			// 100 on cancel.
			PageSetupDialog psd = new PageSetupDialog();
			psd.Document = pd;
			if(RegionInfo.CurrentRegion.IsMetric)
			{
				psd.PageSettings.Margins.Top    = (int)Math.Round(psd.PageSettings.Margins.Top    * 2.54);
				psd.PageSettings.Margins.Bottom = (int)Math.Round(psd.PageSettings.Margins.Bottom * 2.54);
				psd.PageSettings.Margins.Left   = (int)Math.Round(psd.PageSettings.Margins.Left   * 2.54);
				psd.PageSettings.Margins.Right  = (int)Math.Round(psd.PageSettings.Margins.Right  * 2.54);
			}
			DialogResult retval =psd.ShowDialog();
			if(retval != DialogResult.OK)
			{
				if(RegionInfo.CurrentRegion.IsMetric)
				{
					psd.PageSettings.Margins.Top    = (int)Math.Round(psd.PageSettings.Margins.Top    / 2.54);
					psd.PageSettings.Margins.Bottom = (int)Math.Round(psd.PageSettings.Margins.Bottom / 2.54);
					psd.PageSettings.Margins.Left   = (int)Math.Round(psd.PageSettings.Margins.Left   / 2.54);
					psd.PageSettings.Margins.Right  = (int)Math.Round(psd.PageSettings.Margins.Right  / 2.54);
				}
			}
			return retval;
		}
		/// <summary>
		/// Exceptions from the preview are swallowed, as in Print.
		/// </summary>
		public override void PrintPreview()
		{
			try
			{
				PrintDocument TargetDocument = GetPrintDocument();
				TargetDocument.DocumentName = this.Document.Name;
				this.PrintPreviewShowDialog(TargetDocument);
			}
			catch(Exception)
			{
			}
			return;
		}
		//--
		//-------- for drop check
		public class CheckValueObject
		{
			/// <summary>
			/// Snapshot entry used by Document_Changed: the object's type and PartID, and for a
			/// link also its end nodes and ports as they were when the snapshot was taken.
			/// </summary>
			private int m_iPartID = -1;
			private Type m_MyDataType;

			private AbstractNode	m_FromNode = null;
			private NodePort m_FromPort = null;
			private AbstractNode	m_ToNode = null;
			private NodePort m_ToPort = null;
			public CheckValueObject()
			{
				m_iPartID = -1;
				m_FromPort = null;
				m_FromNode = null;
				m_ToPort = null;
				m_ToNode = null;
				m_MyDataType = null;
			}
			/// <summary>
			/// A link fills in only the ends that are present. For an object that is neither a
			/// GraphLink nor an AbstractNode, the type stays null and PartID stays -1.
			/// </summary>
			public void Initialize(object ObjectData)
			{
				if(ObjectData is GraphLink)
				{
					GraphLink LinkData = (GraphLink)ObjectData;
					m_MyDataType = ObjectData.GetType();
					m_iPartID = ((GraphLink)ObjectData).PartID;
					if(LinkData.FromNode != null)
					{
						m_FromNode = (AbstractNode)LinkData.FromNode;
					}
					if(LinkData.FromPort != null && LinkData.FromPort is NodePort)
					{
						m_FromPort = (NodePort)LinkData.FromPort;
					}
					if(LinkData.ToNode != null)
					{
						m_ToNode = (AbstractNode)LinkData.ToNode;
					}
					if(LinkData.ToPort != null && LinkData.ToPort is NodePort)
					{
						m_ToPort = (NodePort)LinkData.ToPort;
					}
				}else if(ObjectData is AbstractNode){
					m_MyDataType = ObjectData.GetType();
					m_iPartID = ((AbstractNode)ObjectData).PartID;
				}
			}
			/// <summary>
			/// True when the types match and exactly one end port differs by reference from
			/// ObjectData's. The same from port with a new to port gives true; both ports new, or
			/// both unchanged, gives false.
			/// </summary>
			public bool IsChangeLink(CheckValueObject ObjectData)
			{
				bool bResult = false;
				if(m_MyDataType == ObjectData.GetMyDataType())
				{
					if(ObjectData.GetMyDataType() == typeof(GraphLink))
					{
						bResult = (object.ReferenceEquals(m_FromPort, ObjectData.GetFromPort()) && !object.ReferenceEquals(m_ToPort, ObjectData.GetToPort()));
						bResult |= (!object.ReferenceEquals(m_FromPort, ObjectData.GetFromPort()) && object.ReferenceEquals(m_ToPort, ObjectData.GetToPort()) == true);
					}
				}
				return bResult;
			}
			/// <summary>
			/// Same exact type and same PartID; the ends are left to IsChangeLink.
			/// </summary>
			public bool IsMatch(CheckValueObject ObjectData)
			{
				bool bResult = false;
				if(m_MyDataType == ObjectData.GetMyDataType())
				{
					if(ObjectData.GetMyDataType() == typeof(GraphLink))
					{
						bResult = (m_iPartID == ObjectData.GetPartID());
					}else{
						bResult = (m_iPartID == ObjectData.GetPartID());
					}
				}
				return bResult;
			}
			public AbstractNode GetFromNode()
			{
				return m_FromNode;
			}
			public NodePort GetFromPort()
			{
				return m_FromPort;
			}
			public AbstractNode GetToNode()
			{
				return m_ToNode;
			}
			public NodePort GetToPort()
			{
				return m_ToPort;
			}
			public Type GetMyDataType()
			{
				return m_MyDataType;
			}
			public int GetPartID()
			{
				return m_iPartID;
			}
		}
	}

}
