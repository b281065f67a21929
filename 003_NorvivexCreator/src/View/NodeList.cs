/*
 * Builds a drag-source tree that shows either a device catalogue or a signal-processing tool kit,
 * and rebuilds the same control to switch between them. InitializeWindow must run once first: it
 * hooks drag handling, loads both image lists from embedded resources and fills the device tree.
 * ChangeTree then clears the tree, refills it with the other catalogue and renames the control. It
 * also pushes the new name to IDEForm.App.m_Content_DeviceList.FullTitle. Each builder assigns its
 * own ImageList, and the numbers passed to SubTreeNode match positions in that list. A static flag
 * records which catalogue is showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using System.Reflection;
using System.Resources;
using IDE;

namespace Norvivex.Creator.View
{
	// Norvivex.Creator.View.NodeList
	public class NodeList : AbstractLeftTree
	{
		/// <summary>
		/// Static, yet reassigned by every constructor; it reads the resource set
		/// IDE.Resources.Images from the assembly of the runtime type, and both image-list builders
		/// draw from it.
		/// </summary>
		static ResourceManager rmImages;

		public NodeList()
			: base()
		{
			rmImages = new System.Resources.ResourceManager("IDE.Resources.Images", this.GetType().Assembly);
			// This matches the initial value of bNodeList (true), so ChangeTree(true) is a no-op
			// while that flag is still true.
			this.Name = "Device List";
		}
		/// <summary>
		/// Call once after construction: a second call adds another ItemDrag handler and a second
		/// set of root nodes, because InitializeNodeList only appends.
		/// </summary>
		public void InitializeWindow()
		{
			this.Dock = DockStyle.Top;
			this.ItemDrag += new ItemDragEventHandler(this.OnTreeViewItemDrag);
			// The image lists must exist before InitializeNodeList runs, since that method assigns
			// imageNodeList to the tree.
			this.InitializeImageList();
			this.InitializeNodeList();
		}

		/// <summary>
		/// Icons for the device tree; the last numeric argument of each SubTreeNode in
		/// InitializeNodeList matches a position in this list.
		/// </summary>
		ImageList imageNodeList = null;

		protected void InitializeImageList() {
			this.imageNodeList = new ImageList();
			// Set before any image is added; imageSPToolKit sets no ColorDepth and keeps the
			// ImageList default.
			this.imageNodeList.ColorDepth = ColorDepth.Depth24Bit;

			// Order matters because positions are referenced by number: esp.ico is 0, cc64.ico 1,
			// cc16.ico 2, Device.bmp 3 and speaker_fs8.ico 4.
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("esp.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("cc64.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("cc16.ico"));
			// This is the only Bitmap here and every other resource is cast to Icon, so each
			// resource must hold that type or the cast throws InvalidCastException.
			this.imageNodeList.Images.Add((Bitmap)rmImages.GetObject("Device.bmp"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs8.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs16.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs32.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs32se.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs102f.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs203.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_fs360p.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p302a.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p402.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p502a.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p502b.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p802.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_ma12.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_mb4.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_cannon_sm.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_mb24.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p3202.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p4402.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p9402.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p9702.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("amplifier_16001800.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("amplifier_m2150.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("input_gooseneck_mic.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("input_lavalier_mic.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("input_wireless_mic.ico"));

			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_adat.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_cassette.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_cd.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_dat.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_generic_mono.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_generic_stereo.ico"));
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("electronics_minidisc.ico"));

			// Appended after the electronics images, these take positions 36 and 37 and leave
			// every earlier position unchanged; LT9403 and LT6403 refer to them.
			this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p9403.ico"));
            this.imageNodeList.Images.Add((Icon)rmImages.GetObject("speaker_p9603.ico"));

			// Tool-kit images are referenced by position in the same way: Crossover.bmp is 0,
			// Router.bmp 5, SGenerator.bmp 12 and SSelector.bmp 18.
			this.imageSPToolKit = new ImageList();
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Crossover.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("GraphicEQ.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("ToneCEQ.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("ParametricEQ.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("SpeakerEQ.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Router.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Gain.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Delay.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("STDMixer.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("MatrixMixer.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("RCMixer.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Filter.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("SGenerator.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Meter.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Compressor.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Ducker.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("AGC.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("Gate.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("SSelector.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("GPI.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("GPO.bmp"));
			this.imageSPToolKit.Images.Add((Bitmap)rmImages.GetObject("AutoVolume.bmp"));
		}

		/// <summary>
		/// Null until InitializeImageList fills it.
		/// </summary>
		ImageList imageSPToolKit = null;
        
		/// <summary>
		/// Because this is static, every NodeList instance shares it; true means the device tree
		/// that InitializeWindow builds is showing.
		/// </summary>
		static bool bNodeList = true;
        
		/// <summary>
		/// True selects the device list and false the tool kit; asking for the catalogue already
		/// shown returns without touching the tree or the title.
		/// </summary>
		public void ChangeTree(bool bTree)
		{
			if ( bNodeList == bTree ) {
				return;
			}
			bNodeList = bTree;
			// BeginUpdate and EndUpdate hold off redrawing while the nodes are cleared and
			// rebuilt, so the tree repaints once.
			this.BeginUpdate();
			// Clearing is required because both builders only append root nodes.
			this.Nodes.Clear();
			if ( bNodeList ) {
				this.Name = "Device List";
				this.InitializeNodeList();
			} else {
				this.Name = "SP Tool Kit";
				this.InitializeSPToolKit();
			}
			this.EndUpdate();
			// Any exception while reaching the content window's title is swallowed, so the
			// catalogue switch above still stands.
			try {
				Norvivex.Creator.General.IDEForm.App.m_Content_DeviceList.FullTitle = this.Name;
			} catch (Exception) {

			}
		}
        
		/// <summary>
		/// This assigns its own ImageList first, so switching catalogues also switches icons; it
		/// never clears Nodes, so callers must clear beforehand.
		/// </summary>
		public void InitializeNodeList()
		{
			this.ImageList = this.imageNodeList;
			// ESP 
			TreeNode nodespESP;
			// The four-argument SubTreeNode form takes a fully qualified class name string, a
			// variant number, the label and an icon position; the two-argument form used for
			// groups takes only a label and an icon position.
			nodespESP = new SubTreeNode("Norvivex.Creator.Nodes.ESP", 0, "ESP-88", 0);
			this.Nodes.Add(nodespESP);
			// Duplo
			TreeNode nodespCC64;
			nodespCC64 = new SubTreeNode("Norvivex.Creator.Nodes.Duplo", 0, "CC-64", 1);
			this.Nodes.Add(nodespCC64);
			// Technic
			TreeNode nodespCC16;
			nodespCC16 = new SubTreeNode("Norvivex.Creator.Nodes.Technic", 0, "CC-16", 2);
			this.Nodes.Add(nodespCC16);

			// This is the fourth root node (index 3), and the Expand call at the end depends on
			// that position; ItemContain is turned off only on this group.
			SubTreeNode devices = new SubTreeNode("Devices", 3);
			devices.ItemContain = false;
			this.Nodes.Add(devices);

			SubTreeNode lds = new SubTreeNode("Loudspeakers", 3);
			devices.Nodes.Add(lds);

			// Across all four device groups the variant numbers run 0–38, and each value is used
			// once; loudspeakers use 0–20 plus 37 and 38.
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 0, "M8", 4));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 1, "M16", 5));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 2, "M32", 6));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 3, "M32SE", 7));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 4, "102F", 8));
            lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 5, "203", 9));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 6, "360P", 10));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 7, "302A", 11));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 8, "402II", 12));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 9, "502A", 13));
            lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 10, "502B", 14));
			// 502BEX reuses image 14 (speaker_p502b.ico) but has its own variant, 11.
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 11, "502BEX", 14));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 12, "802III", 15));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 13, "MA12", 16));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 14, "MB4", 17));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 15, "AWCS", 18));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 16, "MB24", 19));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 17, "LT3202", 20));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 18, "LT4402", 21));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 19, "LT9402", 22));
			// These appear before LT9702 even though their variants are 38 and 37, because display
			// order follows insertion. LT6403 shows image 37 (speaker_p9603.ico) and LT9403 shows
			// image 36 (speaker_p9403.ico).
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 38, "LT6403", 37));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 37, "LT9403", 36));
			lds.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 20, "LT9702", 23));

			// Amplifiers
			SubTreeNode amps = new SubTreeNode("Amplifiers", 3);
			devices.Nodes.Add(amps);

			// All four 1600/1800 entries share image 24 and differ only by variants 21–24.
			amps.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 21, "1600", 24));
			amps.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 22, "1800", 24));
			amps.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 23, "1600 bridged", 24));
			amps.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 24, "1800 bridged", 24));
			amps.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 25, "M2150", 25));
			// Inputs
			SubTreeNode ins = new SubTreeNode("Inputs", 3);
			devices.Nodes.Add(ins);

			// Line Input uses image 3, the same Device.bmp used by the group nodes.
			ins.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 26, "Line Input", 3));
			ins.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 27, "Gooseneck", 26));
			ins.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 28, "Lavalier", 27));
			ins.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 29, "Wireless", 28));

			// Electronics
			SubTreeNode electronics = new SubTreeNode("Electronics", 3);
			devices.Nodes.Add(electronics);
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 30, "adat", 29));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 31, "Cassette", 30));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 32, "CD", 31));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 33, "DAT", 32));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 34, "GenericMono", 33));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 35, "GenericStereo", 34));
			electronics.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.DeviceNode", 36, "MiniDisc", 35));

			// Index 3 is the Devices group; adding or reordering root nodes before it changes
			// which node expands.
			this.Nodes[3].Expand();
		}


		/// <summary>
		/// This expects an empty tree, as ChangeTree provides, and swaps in imageSPToolKit so the
		/// trailing numbers below refer to that list.
		/// </summary>
		public void InitializeSPToolKit()
		{
			this.ImageList = this.imageSPToolKit;
			TreeNode nodespESP = new TreeNode();
			// Families with several variants get a group node holding the leaves. Single-variant
			// blocks such as GraphicEQ, ToneCEQ, Gain and RCMixer sit directly at the root.
			SubTreeNode xo = new SubTreeNode("Crossover", 0);
			xo.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Crossover", 0, "2way", 0));
			xo.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Crossover", 1, "3way", 0));
			xo.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Crossover", 2, "4way", 0));
			this.Nodes.Add(xo);

			SubTreeNode geq = new SubTreeNode("Norvivex.Creator.Nodes.GraphicEQ", 0, "1/3 Oct. Graphic EQ", 1);
			this.Nodes.Add(geq);
			SubTreeNode tcq = new SubTreeNode("Norvivex.Creator.Nodes.ToneCEQ", 0, "Tone control EQ", 2);
			this.Nodes.Add(tcq);
			SubTreeNode peq = new SubTreeNode("ParametricEQ", 3);
			peq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.ParametricEQ", 0, "3 Band", 3));
			peq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.ParametricEQ", 1, "5 Band", 3));
			peq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.ParametricEQ", 2, "7 Band", 3));
			peq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.ParametricEQ", 3, "9 Band", 3));
			this.Nodes.Add(peq);

			SubTreeNode seq = new SubTreeNode("Speaker EQ", 4);
			seq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SpeakerEQ", 0, "Single Speaker", 4));
			seq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SpeakerEQ", 1, "Cross+Speaker", 4));
			seq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SpeakerEQ", 2, "2BassArray", 4));
			seq.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SpeakerEQ", 3, "4BassArray", 4));
			this.Nodes.Add(seq);

			SubTreeNode rtr = new SubTreeNode("Routers", 5);
			rtr.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Router", 0, " 4x 4", 5));
			rtr.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Router", 1, " 4x 8", 5));
			rtr.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Router", 2, " 8x 4", 5));
			rtr.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Router", 3, " 8x16", 5));
			rtr.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Router", 4, "16x 8", 5));
			this.Nodes.Add(rtr);

			SubTreeNode gain = new SubTreeNode("Norvivex.Creator.Nodes.Gain", 0, "Gain", 6);
			this.Nodes.Add(gain);
			SubTreeNode delay = new SubTreeNode("Delay", 7);
			delay.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Delay", 0, " 1 out", 7));
			delay.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Delay", 1, " 2 out", 7));
			delay.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Delay", 2, " 4 out", 7));
			delay.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Delay", 3, " 8 out", 7));
			this.Nodes.Add(delay);

			SubTreeNode sm = new SubTreeNode("Standard Mixer", 8);
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 0, " 2x 1", 8));
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 1, " 8x 8", 8));
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 2, "16x 8", 8));
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 3, "16x24", 8));
			// Variant numbers are passed as written and need not be contiguous: 24x16 passes 5,
			// right after 16x24 passes 3.
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 5, "24x16", 8));
			sm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.STDMixer", 6, "24x24", 8));
			this.Nodes.Add(sm);

			SubTreeNode mm = new SubTreeNode("Matrix Mixer", 9);
			mm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.MatrixMixer", 0, " 4x 4", 9));
			mm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.MatrixMixer", 1, " 8x 8", 9));
			mm.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.MatrixMixer", 2, "16x16", 9));
			this.Nodes.Add(mm);


			SubTreeNode rcm = new SubTreeNode("Norvivex.Creator.Nodes.RCMixer", 0, "Room Combine Mixer", 10);
			this.Nodes.Add(rcm);

			// The group node and its leaves all use image 12, SGenerator.bmp; the variants are 0,
			// 3 and 4.
			SubTreeNode sgen = new SubTreeNode("SGenerator", 12);
			sgen.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SGenerator", 0, "Sine Generator", 12));
			sgen.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SGenerator", 3, "Noise Generator", 12));
			sgen.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SGenerator", 4, "Sweep Generator", 12));
			this.Nodes.Add(sgen);

			SubTreeNode meter = new SubTreeNode("Meter", 13);
			meter.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Meter", 0, " 4", 13));
			meter.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Meter", 1, " 8", 13));
			meter.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Meter", 2, "16", 13));
			this.Nodes.Add(meter);

			SubTreeNode comp = new SubTreeNode("Compressor/Limiter", 14);
			comp.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Compressor", 0, " monaural", 14));
			comp.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Compressor", 1, " stereo", 14));
			this.Nodes.Add(comp);
			SubTreeNode duck = new SubTreeNode("Ducker", 15);
			duck.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Ducker", 0, " monaural", 15));
			duck.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Ducker", 1, " stereo", 15));
			this.Nodes.Add(duck);

			SubTreeNode agc = new SubTreeNode("AGC", 16);
			agc.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.AGC", 0, " monaural", 16));
			agc.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.AGC", 1, " stereo", 16));
			this.Nodes.Add(agc);
			SubTreeNode gate = new SubTreeNode("Gate", 17);
			gate.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Gate", 0, " monaural", 17));
			gate.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.Gate", 1, " stereo", 17));
			this.Nodes.Add(gate);

			// Monaural variants run 0–3 and stereo variants start at 5.
			SubTreeNode ss = new SubTreeNode("Source Selector", 18);
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 0, " monaural-2", 18));
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 1, " monaural-4", 18));
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 2, " monaural-8", 18));
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 3, " monaural-16", 18));
            ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 5, " stereo-4", 18));
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 6, " stereo-8", 18));
			ss.Nodes.Add(new SubTreeNode("Norvivex.Creator.Nodes.SSelector", 7, " stereo-16", 18));
			this.Nodes.Add(ss);
		}
	}
}
