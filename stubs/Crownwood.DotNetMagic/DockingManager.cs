// Stand-in for the docking library's DockingManager (Crownwood.DotNetMagic.Docking.DockingManager)
// used by the designer's main window: it owns the panes (Content), docks them in zones along the
// sides of the form between the outer control (tool bar) and the inner control (graph view tabs),
// floats them in tool forms, shows and hides them with events, tells which docking window has the
// focus, and saves or loads the layout as XML.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
	public class DockingManager
	{
		public delegate void ContentHandler(Content c, EventArgs cea);

		public delegate void WindowHandler(DockingManager dm, Window wd);

		private static readonly State[] ZoneOrder = { State.DockLeft, State.DockRight, State.DockTop, State.DockBottom };

		private readonly ContainerControl _container;
		private readonly ContentCollection _contents;
		private readonly Dictionary<State, Zone> _zones = new Dictionary<State, Zone>();
		private readonly List<WindowContent> _floating = new List<WindowContent>();
		private Window _activeWindow;
		private readonly System.Threading.Thread _thread = System.Threading.Thread.CurrentThread;

		/// <summary>Docks panes in container (the main form); vs is the look, of which only the plain one exists.</summary>
		public DockingManager(ContainerControl container, VisualStyle vs)
		{
			_container = container;
			_contents = new ContentCollection(this);
			ActiveColor = SystemColors.ActiveCaption;
			// The focus is looked at whenever the application is idle (nested forms do not pass
			// Enter/Leave up reliably); the check stops with the form.
			Application.Idle += OnIdle;
			_container.Disposed += delegate { Application.Idle -= OnIdle; };
		}

		public event ContentHandler ContentShown;
		public event ContentHandler ContentHidden;
		public event WindowHandler WindowActivated;
		public event WindowHandler WindowDeactivated;

		/// <summary>All panes known to the manager, shown or hidden.</summary>
		public ContentCollection Contents
		{
			get { return _contents; }
		}

		/// <summary>The control that fills the middle of the form; zones are docked round it.</summary>
		public Control InnerControl { get; set; }

		/// <summary>The control that stays outside the zones (e.g. the tool bar).</summary>
		public Control OuterControl { get; set; }

		/// <summary>Caption color of the docking window that has the focus.</summary>
		public Color ActiveColor { get; set; }

		/// <summary>Caption text color of the docking window that has the focus.</summary>
		internal Color ActiveTextColor
		{
			get { return SystemColors.ActiveCaptionText; }
		}

		/// <summary>Caption text color of the other docking windows.</summary>
		internal Color InactiveTextColor
		{
			get { return SystemColors.ControlText; }
		}

		internal Window ActiveWindow
		{
			get { return _activeWindow; }
		}

		// ---- show and hide ----

		/// <summary>Shows a pane where it was last (or docked left the first time) and raises ContentShown.</summary>
		public void ShowContent(Content content)
		{
			if (content == null)
			{
				return;
			}
			if (!_contents.Contains(content))
			{
				_contents.Add(content);
			}
			if (content.Visible)
			{
				content.BringToFront();
				return;
			}
			WindowContent last = content.LastWindow;
			if (last != null && IsInUse(last))
			{
				Place(content, last, last.Contents.Count);
				Shown(content);
			}
			else
			{
				AddContentWithState(content, content.LastState);
			}
		}

		/// <summary>Hides a pane, keeping its place for the next ShowContent.</summary>
		public void HideContent(Content content)
		{
			HideContent(content, true, true);
		}

		/// <summary>Hides a pane. record keeps its window as the place to come back to; reorder shares
		/// the zone out evenly again among the remaining windows.</summary>
		internal void HideContent(Content content, bool record, bool reorder)
		{
			if (content == null || !content.Visible)
			{
				return;
			}
			WindowContent window = content.ParentWindowContent;
			content.LastState = window.State;
			content.LastWindow = record ? window : null;
			Detach(content, reorder);
			ContentHidden?.Invoke(content, EventArgs.Empty);
		}

		public void HideAllContents()
		{
			foreach (Content content in _contents.ToList())
			{
				HideContent(content);
			}
		}

		// ---- docking ----

		/// <summary>Shows a pane in a new docking window at the given side (or floating).</summary>
		internal WindowContent AddContentWithState(Content content, State state)
		{
			WindowContent window = new WindowContentTabbed(this, state);
			if (state == State.Floating)
			{
				FloatingForm form = new FloatingForm(window, _container as Form, content.FloatingSize, content.DisplayLocation);
				form.DockedState = content.LastState == State.Floating ? State.DockLeft : content.LastState;
				_floating.Add(window);
			}
			else
			{
				Zone zone = GetZone(state, content);
				window.ParentZone = zone;
				zone.Windows.Add(window);
			}
			return Move(content, window, 0);
		}

		/// <summary>Adds a pane as a further tab of an existing docking window.</summary>
		public WindowContent AddContentToWindowContent(Content content, WindowContent wc)
		{
			if (wc == null || !IsInUse(wc))
			{
				return AddContentWithState(content, content.LastState);
			}
			return Move(content, wc, wc.Contents.Count);
		}

		private WindowContent Move(Content content, WindowContent window, int index)
		{
			if (content.ParentWindowContent == window)
			{
				return window;
			}
			bool wasVisible = content.Visible;
			if (wasVisible)
			{
				Detach(content, false);
			}
			if (!_contents.Contains(content))
			{
				_contents.Add(content);
			}
			Place(content, window, index);
			if (!wasVisible)
			{
				Shown(content);
			}
			return window;
		}

		private void Shown(Content content)
		{
			ContentShown?.Invoke(content, EventArgs.Empty);
		}

		private void Place(Content content, WindowContent window, int index)
		{
			content.LastWindow = null;
			window.AddContent(content, index);
			if (window.ParentZone != null)
			{
				window.ParentZone.Relayout(false);
			}
			else if (window.FloatingForm != null)
			{
				window.FloatingForm.Text = window.FullTitle;
				if (!window.FloatingForm.Visible)
				{
					window.FloatingForm.Show();
				}
			}
		}

		private void Detach(Content content, bool reorder)
		{
			WindowContent window = content.ParentWindowContent;
			window.RemoveContent(content);
			if (window.Contents.Count == 0 && !_contents.Any(c => c.LastWindow == window))
			{
				// Nobody comes back to this window: it goes away.
				Forget(window);
			}
			if (window.ParentZone != null)
			{
				window.ParentZone.Relayout(reorder);
			}
			else if (window.FloatingForm != null && window.Contents.Count == 0)
			{
				window.FloatingForm.Hide();
			}
			if (_activeWindow == window && window.Contents.Count == 0)
			{
				_activeWindow = null;
			}
		}

		private void Forget(WindowContent window)
		{
			if (window.ParentZone != null)
			{
				window.ParentZone.Windows.Remove(window);
			}
			else if (window.FloatingForm != null)
			{
				_floating.Remove(window);
				FloatingForm form = window.FloatingForm;
				window.FloatingForm = null;
				form.Hide();
				// The form may be in the middle of its own event (closing, caption click).
				if (form.IsHandleCreated)
				{
					form.BeginInvoke((MethodInvoker)form.Dispose);
				}
				else
				{
					form.Dispose();
				}
			}
		}

		private bool IsInUse(WindowContent window)
		{
			return window.ParentZone != null ? window.ParentZone.Windows.Contains(window) : _floating.Contains(window);
		}

		/// <summary>Floats a docked window, or docks a floating one again at the side it came from.</summary>
		internal void ToggleFloating(WindowContent window)
		{
			List<Content> contents = window.Contents.ToList();
			if (contents.Count == 0)
			{
				return;
			}
			Content current = window is WindowContentTabbed ? ((WindowContentTabbed)window).CurrentContent : contents[0];
			WindowContent target;
			if (window.State == State.Floating)
			{
				State side = window.FloatingForm != null ? window.FloatingForm.DockedState : State.DockLeft;
				target = AddContentWithState(contents[0], side);
			}
			else
			{
				foreach (Content c in contents)
				{
					c.LastState = window.State;
				}
				target = AddContentWithState(contents[0], State.Floating);
			}
			foreach (Content c in contents.Skip(1))
			{
				Move(c, target, target.Contents.Count);
			}
			if (current != null)
			{
				target.SelectContent(current);
			}
		}

		private Zone GetZone(State state, Content first)
		{
			Zone zone;
			if (_zones.TryGetValue(state, out zone))
			{
				return zone;
			}
			zone = new Zone(state);
			if (state == State.DockLeft || state == State.DockRight)
			{
				zone.Width = first.DisplaySize.Width;
			}
			else
			{
				zone.Height = first.DisplaySize.Height;
			}
			_zones[state] = zone;
			// Controls later in the collection are docked first: the zone goes just after the inner
			// control (so it is docked before it) and before the outer control; its splitter sits
			// between the zone and the inner control.
			Control.ControlCollection controls = _container.Controls;
			int index = 0;
			if (InnerControl != null && InnerControl.Parent == _container)
			{
				index = controls.GetChildIndex(InnerControl) + 1;
			}
			else if (OuterControl != null && OuterControl.Parent == _container)
			{
				index = controls.GetChildIndex(OuterControl);
			}
			controls.Add(zone);
			controls.SetChildIndex(zone, index);
			controls.Add(zone.Splitter);
			controls.SetChildIndex(zone.Splitter, index);
			return zone;
		}

		// ---- focus ----

		private void OnIdle(object sender, EventArgs e)
		{
			// Mono raises Idle for the message loops of all threads (a splash screen's too); only
			// the loop of the form's own thread may look at its windows.
			if (System.Threading.Thread.CurrentThread != _thread)
			{
				return;
			}
			Window focused = null;
			foreach (Zone zone in _zones.Values)
			{
				foreach (WindowContent window in zone.Windows)
				{
					if (window.Contents.Count > 0 && window.ContainsFocus)
					{
						focused = window;
					}
				}
			}
			foreach (WindowContent window in _floating)
			{
				if (window.Contents.Count > 0 && window.ContainsFocus)
				{
					focused = window;
				}
			}
			if (focused == _activeWindow)
			{
				return;
			}
			Window old = _activeWindow;
			_activeWindow = focused;
			if (old != null)
			{
				old.ActiveChanged();
				WindowDeactivated?.Invoke(this, old);
			}
			if (focused != null)
			{
				focused.ActiveChanged();
				WindowActivated?.Invoke(this, focused);
			}
		}

		// ---- layout ----

		/// <summary>Writes the layout as a DockingConfig element: the zones with their windows and
		/// panes, the floating windows, and the hidden panes with the side they return to.</summary>
		public void SaveConfigToXml(XmlWriter writer)
		{
			writer.WriteStartElement("DockingConfig");
			foreach (State state in ZoneOrder)
			{
				Zone zone;
				if (!_zones.TryGetValue(state, out zone) || !zone.Windows.Any(w => w.Contents.Count > 0))
				{
					continue;
				}
				writer.WriteStartElement("Zone");
				writer.WriteAttributeString("State", state.ToString());
				bool vertical = state == State.DockLeft || state == State.DockRight;
				writer.WriteAttributeString("Size", Int(vertical ? zone.Width : zone.Height));
				foreach (WindowContent window in zone.Windows.Where(w => w.Contents.Count > 0))
				{
					WriteWindow(writer, window);
				}
				writer.WriteEndElement();
			}
			foreach (WindowContent window in _floating.Where(w => w.Contents.Count > 0))
			{
				Form form = window.FloatingForm;
				writer.WriteStartElement("Floating");
				writer.WriteAttributeString("Bounds", string.Join(",", Int(form.Left), Int(form.Top), Int(form.Width), Int(form.Height)));
				writer.WriteAttributeString("DockedState", window.FloatingForm.DockedState.ToString());
				WriteWindow(writer, window);
				writer.WriteEndElement();
			}
			foreach (Content content in _contents.Where(c => !c.Visible))
			{
				writer.WriteStartElement("Content");
				writer.WriteAttributeString("Name", content.Title);
				writer.WriteAttributeString("Visible", "False");
				writer.WriteAttributeString("State", content.LastState.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		private static void WriteWindow(XmlWriter writer, WindowContent window)
		{
			writer.WriteStartElement("Window");
			WindowContentTabbed tabbed = window as WindowContentTabbed;
			if (tabbed != null && tabbed.CurrentContent != null)
			{
				writer.WriteAttributeString("Current", tabbed.CurrentContent.Title);
			}
			bool vertical = window.State == State.DockLeft || window.State == State.DockRight;
			writer.WriteAttributeString("Size", Int(vertical ? window.Height : window.Width));
			foreach (Content content in window.Contents)
			{
				writer.WriteStartElement("Content");
				writer.WriteAttributeString("Name", content.Title);
				writer.WriteAttributeString("Visible", "True");
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>Reads a DockingConfig element written by SaveConfigToXml (the reader may be on it or
		/// before it) and lays the panes out that way; panes are matched by title, unknown ones are
		/// skipped. The reader is left on the end of the element.</summary>
		public void LoadConfigFromXml(XmlReader reader)
		{
			if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "DockingConfig")
			{
				if (!reader.ReadToFollowing("DockingConfig"))
				{
					return;
				}
			}
			XElement config;
			using (XmlReader subtree = reader.ReadSubtree())
			{
				config = XElement.Load(subtree);
			}
			ApplyConfig(config);
		}

		private void ApplyConfig(XElement config)
		{
			Dictionary<string, Content> byName = new Dictionary<string, Content>();
			foreach (Content content in _contents)
			{
				if (content.Title != null && !byName.ContainsKey(content.Title))
				{
					byName[content.Title] = content;
				}
			}
			// Start from nothing shown; every pane named in the layout is placed again below.
			foreach (Content content in _contents.Where(c => c.Visible).ToList())
			{
				HideContent(content, false, false);
			}
			foreach (XElement element in config.Elements())
			{
				if (element.Name == "Zone")
				{
					State state = ParseState((string)element.Attribute("State"), State.DockLeft);
					int size = ParseInt((string)element.Attribute("Size"), 0);
					foreach (XElement windowElement in element.Elements("Window"))
					{
						WindowContent window = LoadWindow(windowElement, state, byName);
						if (window != null && size > 0)
						{
							if (state == State.DockLeft || state == State.DockRight)
							{
								window.ParentZone.Width = size;
							}
							else
							{
								window.ParentZone.Height = size;
							}
						}
					}
				}
				else if (element.Name == "Floating")
				{
					XElement windowElement = element.Element("Window");
					string[] bounds = ((string)element.Attribute("Bounds") ?? string.Empty).Split(',');
					State docked = ParseState((string)element.Attribute("DockedState"), State.DockLeft);
					foreach (XElement contentElement in windowElement == null ? Enumerable.Empty<XElement>() : windowElement.Elements("Content"))
					{
						Content content;
						if (byName.TryGetValue((string)contentElement.Attribute("Name") ?? string.Empty, out content))
						{
							content.LastState = docked;
							if (bounds.Length == 4)
							{
								content.DisplayLocation = new Point(ParseInt(bounds[0], 0), ParseInt(bounds[1], 0));
								content.FloatingSize = new Size(ParseInt(bounds[2], 200), ParseInt(bounds[3], 200));
							}
						}
					}
					if (windowElement != null)
					{
						LoadWindow(windowElement, State.Floating, byName);
					}
				}
				else if (element.Name == "Content")
				{
					Content content;
					if (byName.TryGetValue((string)element.Attribute("Name") ?? string.Empty, out content))
					{
						content.LastState = ParseState((string)element.Attribute("State"), content.LastState);
						content.LastWindow = null;
					}
				}
			}
		}

		private WindowContent LoadWindow(XElement windowElement, State state, Dictionary<string, Content> byName)
		{
			WindowContent window = null;
			foreach (XElement contentElement in windowElement.Elements("Content"))
			{
				Content content;
				if (!byName.TryGetValue((string)contentElement.Attribute("Name") ?? string.Empty, out content) || content.Visible)
				{
					continue;
				}
				window = window == null ? AddContentWithState(content, state) : AddContentToWindowContent(content, window);
			}
			if (window == null)
			{
				return null;
			}
			Content current;
			if (byName.TryGetValue((string)windowElement.Attribute("Current") ?? string.Empty, out current) && current.ParentWindowContent == window)
			{
				window.SelectContent(current);
			}
			int size = ParseInt((string)windowElement.Attribute("Size"), 0);
			if (size > 0 && window.ParentZone != null)
			{
				window.RequestedSize = size;
				window.ParentZone.Relayout(false);
			}
			return window;
		}

		private static State ParseState(string text, State fallback)
		{
			State state;
			return Enum.TryParse(text, out state) ? state : fallback;
		}

		private static int ParseInt(string text, int fallback)
		{
			int value;
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
		}

		private static string Int(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
