/*
 * Defines helper types nested in the hardware manager form, plus an abstract panel that builds and
 * searches tree views. A completion counter waits until every expected update thread has reported
 * back and then passes the form's results to a finalizer. Other nested types carry per-device
 * update state, merge update outcomes, find a device's card by MAC address, and turn progress
 * reports into status text in grid rows. The panel builds whole trees of CreatorTreeNode from
 * TreeNodeInfo by recursion, starts drags for tree nodes, and finds a node by its text with a
 * breadth-first search.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Norvivex.Creator.Config;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib.Util;
using Norvivex.Creator.Util;
using Norvivex.Creator.General;
using static Norvivex.Creator.Net.NetworkModel;

namespace Norvivex.Creator.Views
{
	public partial class HardwareManagerForm : Form, IAsyncIPUpdateTask
	{
		public delegate void DelegatePopulateRow(int rowIndex, NetworkDevice dsp);

		private delegate void FirmwareUpdatesDone(UpdateResults results);

		private delegate void LegacyUpdateDoneDelegate(int i, NetworkDevice nn);

		private enum UpdateGroup
		{
			BMWOnly,
			OtherSoloUpdates,
			AllTheRest
		}

		/// <summary>
		/// Fires the finalizer once the count of ended threads equals ThreadWaits. Both the setter
		/// and each thread callback check for this, because either can happen last. For example,
		/// with two callbacks already counted, setting ThreadWaits to 3 does nothing, and the third
		/// callback then finishes. If all three callbacks arrive first, setting ThreadWaits to 3
		/// finishes at once. Setting it to 0 before any callback finishes immediately.
		/// </summary>
		private class ResolveDoFirmwareUpdate : IDisposable
		{
			private readonly object _threadsCaughtLock = new object();

			private Action<UpdateResults> _finalize;

			private HardwareManagerForm _owner;

			private int _threadsCaught;

			private int _threadWaits;

			public ResolveDoFirmwareUpdate(Action<UpdateResults> finalizer, HardwareManagerForm owner)
			{
				_finalize = finalizer;
				_owner = owner;
				_threadsCaught = 0;
				_threadWaits = 0;
			}

			public int ThreadWaits
			{
				get
				{
					return _threadWaits;
				}
				set
				{
					// The check is made under the lock, but OnDone runs after the lock is
					// released, so the finalizer never runs while the lock is held.
					bool allCaught = false;
					lock (_threadsCaughtLock)
					{
						_threadWaits = value;
						if (_threadsCaught == _threadWaits)
						{
							allCaught = true;
						}
					}
					if (allCaught)
					{
						OnDone();
					}
				}
			}

			protected virtual void Dispose(bool managed)
			{
			}

			private void OnDone()
			{
				// Results are read from the owner form when the count completes, not from any
				// callback's argument.
				_finalize(_owner.GetUpdateResults());
				Dispose();
			}

			private void OnThreadEnded()
			{
				bool allCaught = false;
				lock (_threadsCaughtLock)
				{
					_threadsCaught++;
					if (_threadsCaught == _threadWaits)
					{
						allCaught = true;
					}
				}
				if (allCaught)
				{
					OnDone();
				}
			}

			/// <summary>
			/// The results argument is ignored here; each call only counts one ended thread.
			/// </summary>
			public void CallbacksDone(UpdateResults results)
			{
				OnThreadEnded();
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			public void LegacyDeviceUpdated(int i, NetworkDevice nn)
			{
				OnThreadEnded();
			}
		}

		/// <summary>
		/// Scans the devices in order and returns the card of the first one whose MAC equals either
		/// argument, or null if none matches. Gonzo devices with IsPowerShareX are skipped.
		/// </summary>
		private class FindCsnExhaustiveSearch : IFindCsnDeviceSearch
		{
			private IEnumerable<NetworkNode> _devices;

			public FindCsnExhaustiveSearch(IEnumerable<NetworkNode> devices)
			{
				_devices = devices;
			}

			public ExpansionCard Find(string macAddress1, string macAddress2)
			{
				foreach (NetworkNode device in _devices)
				{
					if (device is Gonzo gonzo && gonzo.IsPowerShareX)
					{
						continue;
					}
					// Card info is filled in lazily, only when it is missing or its MAC is blank.
					// The whole device collection is passed so the lookup can use other devices.
					if (device.DigitalCardInfo == null || string.IsNullOrWhiteSpace(device.DigitalCardInfo.MacAddress))
					{
						device.EnsureDigitalCardInfo(_devices);
					}
					if (device.DigitalCardInfo != null)
					{
						// The comparison is an exact, case-sensitive string match against either
						// address.
						if (macAddress1 == device.DigitalCardInfo.MacAddress || macAddress2 == device.DigitalCardInfo.MacAddress)
						{
							return device.GetDanteCard();
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Pairs the form with one UpdateContext so both can be passed as a single object.
		/// </summary>
		private class SelfUpdateContext
		{
			public SelfUpdateContext(HardwareManagerForm self, UpdateContext context)
			{
				Context = context;
				Self = self;
			}

			public UpdateContext Context
			{
				get;
				private set;
			}

			public HardwareManagerForm Self
			{
				get;
				private set;
			}
		}

		private class VersionInfo
		{
			public FileVersion CurrentVersion { get; set; }
			public FileVersion LatestVersion { get; set; }
			/// <summary>
			/// False when LatestVersion is null; otherwise true only if LatestVersion is newer than
			/// CurrentVersion.
			/// </summary>
			public bool IsOutOfDate => LatestVersion?.IsNewerThan(CurrentVersion) ?? false;
		}

		public class UpdateResults
		{
			/// <summary>
			/// The inputs are copied into arrays and sets, so later changes to the source sequences
			/// do not affect these results.
			/// </summary>
			public UpdateResults(IEnumerable<AbstractNode> selectedDevices, IEnumerable<AbstractNode> successfulDevices, IEnumerable<AbstractNode> devicesToReboot, IEnumerable<int> removeList)
			{
				DevicesToReboot = devicesToReboot.ToArray();
				RemoveList = removeList.ToArray();
				SelectedDevices = new HashSet<AbstractNode>(selectedDevices);
				SuccessfulDevices = new HashSet<AbstractNode>(successfulDevices);
			}

			public int Selected => SelectedDevices.Count;

			public int Successes => SuccessfulDevices.Count;

			public AbstractNode[] DevicesToReboot
			{
				get;
				private set;
			}

			public HashSet<AbstractNode> SelectedDevices
			{
				get;
				private set;
			}

			public int[] RemoveList
			{
				get;
				private set;
			}

			public HashSet<AbstractNode> SuccessfulDevices
			{
				get;
				private set;
			}

			/// <summary>
			/// Merges only when both results cover the same selected set; otherwise nothing
			/// changes. Duplicates are dropped, so RemoveList {1,2} merged with {2,3} holds 1, 2
			/// and 3 once each.
			/// </summary>
			public void Merge(UpdateResults other)
			{
				if (SelectedDevices.SetEquals(other.SelectedDevices))
				{
					DevicesToReboot = DevicesToReboot.Concat(other.DevicesToReboot).ToHashSet().ToArray();
					RemoveList = RemoveList.Concat(other.RemoveList).ToHashSet().ToArray();
					SuccessfulDevices.UnionWith(other.SuccessfulDevices);
				}
			}
		}

		/// <summary>
		/// Holds the state one legacy update thread needs for one device. DoBmwOnly is the only
		/// field callers can change after construction.
		/// </summary>
		private class UpdateContext
		{
			public bool DoBmwOnly;

			public UpdateContext(ThreadedUpdateSequencer threadManager, Thread thread, int i, NetworkDevice nn, string path, bool doBmwOnly, string targetVersion, LegacyUpdateDoneDelegate callback)
			{
				Callback = callback;
				DoBmwOnly = doBmwOnly;
				I = i;
				Nn = nn;
				Path = path;
				TargetVersion = targetVersion;
				Thread = thread;
				ThreadManager = threadManager;
			}

			public LegacyUpdateDoneDelegate Callback
			{
				get;
				private set;
			}

			public int I
			{
				get;
				private set;
			}

			public NetworkDevice Nn
			{
				get;
				private set;
			}

			public string Path
			{
				get;
				private set;
			}

			public string TargetVersion
			{
				get;
				private set;
			}

			public Thread Thread
			{
				get;
				private set;
			}

			public ThreadedUpdateSequencer ThreadManager
			{
				get;
				private set;
			}
		}

		/// <summary>
		/// Implements IProgress by writing percentage text into one grid row's status instead of
		/// driving a real bar. Members that would style a bar are no-ops.
		/// </summary>
		public class MultiProgressBarWrapper : IProgress
		{
			private readonly HardwareManagerForm _owner;

			private int targetRow;

			private string targetIpAddress;

			public MultiProgressBarWrapper(HardwareManagerForm owner, int row, string ipAddress)
			{
				_owner = owner;
				targetRow = row;
				targetIpAddress = ipAddress;
				ShowLabelUpdates = false;
				// Rows alternate background colours: row 4 gets White and row 5 gets #FFFFC0.
				_owner.UpdateRowStatus(targetRow, "Standing by for update", row % 2 == 0 ? Color.White : evenRowDefaultColor);
			}

			public bool ShowLabelUpdates
			{
				get;
				set;
			}

			public void Refresh()
			{
			}

			public void SetLabel(string label)
			{
				if (ShowLabelUpdates)
				{
					_owner.UpdateRowStatus(targetRow, label);
				}
			}

			public void SetTitle(string text)
			{
			}

			/// <summary>
			/// Values above 100 are clamped, but negative values pass through. When label updates
			/// are shown, a 0% report is skipped so it does not overwrite the label text. For
			/// example, 150 shows "100% complete".
			/// </summary>
			public void SetValue(int progress)
			{
				if (progress > 100)
				{
					progress = 100;
				}
				if (!ShowLabelUpdates || progress != 0)
				{
					string labelText = $"{progress}% complete";
					_owner.UpdateRowStatus(targetRow, labelText);
				}
			}

			public void SetValue(int progress, string msg)
			{
				if (progress > 100)
				{
					progress = 100;
				}
				if (!ShowLabelUpdates || progress != 0)
				{
					// msg is appended right after the text, so 40 with " (step 2)" gives "40%
					// completed (step 2)".
					string labelText = $"{progress}% completed" + msg;
					_owner.UpdateRowStatus(targetRow, labelText);
				}
			}

			public void SetProgressBarStyle(ProgressBarStyle style)
			{
			}

			public void Reset()
			{
			}

			/// <summary>
			/// The label is ignored and progress is not clamped.
			/// </summary>
			public void Set(string label, int progress)
			{
				string labelText = $"{progress}% complete";
				_owner.UpdateRowStatus(targetRow, labelText);
			}

			public void SetProgressBarMarqueeAnimationSpeed(int speed)
			{
			}

			public void SetWidth(int width)
			{
			}

			/// <summary>
			/// Finds the row whose third cell holds this device's IP, so status keeps reaching the
			/// right row if its index changes. If no row matches, the old row is kept.
			/// </summary>
			public void UpdateTargetRow()
			{
				foreach (DataGridViewRow row in _owner.dataGridView1.Rows)
				{
					DataGridViewCell ipCell = row.Cells[2];
					if (ipCell != null)
					{
						if (ipCell.Value.Equals(targetIpAddress))
						{
							targetRow = row.Index;
							break;
						}
					}
				}
			}
		}

		private class RecoveryQueryMemo
		{
			private long _status; // using int64 as a volatile int32

			public string DeviceName { get; private set; }
			public string DeviceType { get; private set; }
			public string DisplayIdentifier => $"{DeviceName} ({DeviceType})";
			public string Mode { get; private set; }
			public string IPAddress { get; private set; }

			public RecoveryQueryMemo(string deviceName, string deviceType, string mode, string ipAddress)
			{
				DeviceName = deviceName;
				DeviceType = deviceType;
				Mode = mode;
				IPAddress = ipAddress;
			}

			public DeviceUpManager.UpResult Status
			{
				get => (DeviceUpManager.UpResult)Interlocked.Read(ref _status);
				// The value is stored as an int cast widened into the long field.
				set => Interlocked.Exchange(ref _status, (int)value);
			}
		}

		/// <summary>
		/// Finished becomes true only through SetResult, which also records whether the operation
		/// succeeded.
		/// </summary>
		private class CCxD_Result
		{
			public uint Hdev { get; set; }
			public CCxD_Result(int row_idx)
			{
				RowIndex = row_idx;
				Finished = false;
				Succeeded = false;
			}

			public int RowIndex { get; private set; }
			public bool Finished { get; private set; }
			public bool Succeeded { get; private set; }
			public string IPAddress { get; set; }
			public string MacAddress { get; set; }
			public string Status { get; set; }

			public void SetResult(bool suc)
			{
				Succeeded = suc;
				Finished = true;
			}
		}

		private class DeviceAndIndex
		{
			public NetworkDevice Device { get; private set; }
			public int Index { get; private set; }
			public string IPAddress { get; set; }

			public DeviceAndIndex(NetworkDevice device, int index)
			{
				Device = device;
				Index = index;
				IPAddress = null;
			}

			/// <summary>
			/// Shared sentinel meaning "no device": it has a null device and index -1.
			/// </summary>
			public static readonly DeviceAndIndex Null = new DeviceAndIndex(null, -1);
		}

		private enum PortOrModeVisibility { Hidden, Mode, Port }

		private static readonly Color cngColor = Color.LightBlue;

		private static readonly Color evenRowDefaultColor = Color.FromArgb(255, 255, 192); //#FFFFC0
		private static readonly Color failedColor = Color.Orange;
		private static readonly Color gatewayMismatchedColor = Color.FromArgb(255, 255, 102);
		private static readonly Color outOfProjectColor = Color.Pink;
		private static readonly Color unavailableColor = Color.Yellow;
		private static readonly Color aecUpdateInProgressColor = Color.Yellow;
		private static readonly Color upToDateColor = Color.LightGreen;
		/// <summary>
		/// Same colour as evenRowDefaultColor.
		/// </summary>
		private static readonly Color alternateRowColor = Color.FromArgb(255, 255, 192); //#FFFFC0
		public static int LoadedHardwareManagerInstanceCount = 0;
	}

	/// <summary>
	/// Base panel whose components container is disposed along with the panel. It also provides
	/// static helpers that build CreatorTreeNode trees from TreeNodeInfo.
	/// </summary>
	public abstract class NodeTreePanel : Panel
	{
		protected readonly System.ComponentModel.IContainer components = new System.ComponentModel.Container();

		public string Title
		{
			get;
			protected set;
		}

		protected override void Dispose(bool disposing)
		{
			// Components are released only on the managed dispose path.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A drag starts only for a TreeNode whose Tag is a TreeNodeInfo with a non-null
		/// NodeClassName. The node is wrapped in a one-item ArrayList, so drop targets receive a
		/// list.
		/// </summary>
		protected void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (e == null || !(e.Item is TreeNode))
			{
				return;
			}
			TreeNode dragNode = (TreeNode)e.Item;
			if (!(dragNode.Tag is TreeNodeInfo) || ((TreeNodeInfo)dragNode.Tag).NodeClassName == null)
			{
				return;
			}
			ArrayList list = new ArrayList(1)
			{
				dragNode
			};
			DoDragDrop(list, DragDropEffects.All);
		}

		public static void AddTreeNode(TreeNodeCollection nodes, ImageList imageList, TreeNodeInfo info, bool expand)
		{
			Norvivex.Creator.Tree.CreatorTreeNode tmpNode = CreateTreeNode(nodes, imageList, info);
			nodes.Add(tmpNode);
			if (expand)
			{
				tmpNode.Expand();
			}
		}

		public static void AddTreeNode(TreeNodeCollection nodes, TreeNodeInfo info)
		{
			Norvivex.Creator.Tree.CreatorTreeNode tmpNode = CreateTreeNode(nodes, null, info);
			nodes.Add(tmpNode);
		}

		public static void AddChildTreeNodes(TreeNode parentNode, IEnumerable<TreeNodeInfo> children)
		{
			foreach (TreeNodeInfo kid in children)
			{
				AddTreeNode(parentNode.Nodes, kid);
			}
		}

		public static void AddChildTreeNodes(TreeNode parentNode, IEnumerable<TreeNodeInfo> children, ImageList imageList)
		{
			foreach (TreeNodeInfo kid in children)
			{
				AddTreeNode(parentNode.Nodes, imageList, kid);
			}
		}

		/// <summary>
		/// Creates the node with info as its Tag and, when both an image and an image list are
		/// given, adds the resource to the list. Each call appends a new image, even if another
		/// node uses the same one, and points the node at the last index.
		/// </summary>
		public static Norvivex.Creator.Tree.CreatorTreeNode CreateTreeNode(TreeNodeCollection nodes, ImageList imageList, TreeNodeInfo info, bool addChildren = true)
		{
			Norvivex.Creator.Tree.CreatorTreeNode node = new Norvivex.Creator.Tree.CreatorTreeNode(info.Text)
			{
				Tag = info
			};
			if (info.Image != null && imageList != null)
			{
				object tmpImage = ResourceUtil.GetImageObject(info.Image);
				if (tmpImage != null)
				{
					if (tmpImage is Icon)
					{
						imageList.Images.Add(tmpImage as Icon);
					}
					else if (tmpImage is Bitmap)
					{
						imageList.Images.Add(tmpImage as Bitmap);
					}
					node.ImageIndex = imageList.Images.Count - 1;
					node.SelectedImageIndex = imageList.Images.Count - 1;
				}
			}
			if (addChildren)
			{
				// Recurses through AddChildTreeNodes with the same image list, so the whole
				// TreeNodeInfo subtree is built unless addChildren is false.
				AddChildTreeNodes(node, info.Nodes, imageList);
			}
			if (info.StartsExpanded)
			{
				node.Expand();
			}
			return node;
		}

		public static void AddTreeNode(TreeNodeCollection nodes, ImageList imageList, TreeNodeInfo info)
		{
			nodes.Add(CreateTreeNode(nodes, imageList, info));
		}

		public static void PrependTreeNode(TreeNodeCollection nodes, ImageList imageList, TreeNodeInfo info, bool expand)
		{
			Norvivex.Creator.Tree.CreatorTreeNode tmpNode = CreateTreeNode(nodes, imageList, info);
			// Inserts at position 0, so the new node comes before all existing siblings.
			nodes.Insert(0, tmpNode);
			if (expand)
			{
				tmpNode.Expand();
			}
		}

		/// <summary>
		/// Searches breadth-first and returns the first node whose Text matches exactly, or null.
		/// With a root A whose child C and grandchild D both have the searched text, C is returned
		/// because it sits one level higher.
		/// </summary>
		public static TreeNode FindTreeNode(TreeView tree, string text)
		{
			TreeNode foundNode;
			Queue<TreeNode> searchQueue = new Queue<TreeNode>();
			
			Action<TreeNodeCollection> enqueueRootNodes = delegate(TreeNodeCollection nodes)
			{
				foreach (TreeNode node in nodes)
				{
					searchQueue.Enqueue(node);
				}
			};
			
			enqueueRootNodes(tree.Nodes);
			foundNode = null;
			while (searchQueue.Count > 0 && foundNode == null)
			{
				TreeNode node = searchQueue.Dequeue();
				// Children are queued before the match check. A match still ends the loop, because
				// the while condition tests foundNode.
				enqueueRootNodes(node.Nodes);
				if (node.Text.Equals(text))
				{
					foundNode = node;
				}
			}
			return foundNode;
		}
	}
}
