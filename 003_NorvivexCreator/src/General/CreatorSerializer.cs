/*
 * Reads and writes a project's object graph as XML, or holds a plain string reader or writer for
 * the netlist form; the protocol flags decide which. On save, SerializeObject and WriteReference
 * write refid numbers obtained from AppProject. On load, LoadObject creates or finds an object,
 * DeserializeObject registers it under its refid, and ReadRef returns OBJREF placeholders for
 * references. A placeholder whose target is not yet registered waits in a pending list, and each
 * later registration reruns Solve, so forward references resolve once their target appears.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.ComponentModel;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// Summary description for CreatorSerializer.
	/// </summary>
	public class CreatorSerializer
	{
		/// <summary>
		/// Loaded objects keyed by refid; only the int indexer fills it, and Hashtable.Add makes a
		/// second object with the same refid throw.
		/// </summary>
		Hashtable orgmap = new Hashtable();
		/// <summary>
		/// OBJREF placeholders still waiting for their target; resolved entries stay here with ID
		/// set to -1 and are skipped afterwards.
		/// </summary>
		ArrayList reflist = new ArrayList();
		Stream stream = null;
		XmlTextReader reader = null;
		XmlTextWriter writer = null;

		StringReader sreader = null;
		StringWriter swriter = null;

		Nodes.AbstractNode esp;

		/// <summary>
		/// Bits combine, for example XML | XML_PROP set by the XmlTextWriter constructor; IsXML,
		/// IsLight, IsProp and IsNetList each test one bit.
		/// </summary>
		[Flags]
		public enum Protocol
		{
			XML = 0x01,
			NETLIST = 0x02,
			TALINK  = 0x04,
			XML_LIGHT = 0x08,
			XML_PROP = 0x10
		}
		Protocol protocol = Protocol.XML;

		[Flags]
		public enum RunModeforPreset
		{
			MODE_NONE = 0x00,
			MODE_PRESET_CALL = 0x01,
			MODE_PRESET_SERIALIZE = 0x02
		}
		/// <summary>
		/// The preset checks below compare for equality, so a combined value of 0x03 makes both
		/// IsTypePreset and IsTypePresetSerialize return false.
		/// </summary>
		RunModeforPreset m_TypePreset = RunModeforPreset.MODE_NONE;


		public CreatorSerializer(Stream stream, object helper, Protocol protocol)
		{
			this.stream = stream;
			// helper is kept only when it is an XmlTextReader or XmlTextWriter; any other object
			// leaves both reader and writer null.
			if(helper is XmlTextReader)
			{
				reader = (XmlTextReader)helper;
			}
			if(helper is XmlTextWriter)
			{
				writer = (XmlTextWriter)helper;
			}
			this.protocol = protocol;
		}

		public CreatorSerializer(XmlTextWriter writer)
		{
			this.writer = writer;
			protocol = Protocol.XML | Protocol.XML_PROP;
		}

		public CreatorSerializer(string reader, Protocol protocol)
		{
			this.protocol = protocol;
			// With the XML bit set the text is parsed as XML, so NETLIST alone gives a plain
			// StringReader.
			if(IsXML)
				this.reader = new XmlTextReader(new StringReader(reader));
			else
				this.sreader = new StringReader(reader);
		}

		public CreatorSerializer(StringWriter writer)
		{
			swriter = writer;
			protocol = Protocol.NETLIST;
		}

		// ファイルからのロード時のRef ->ObjectRefを取得する
		public OBJREF ReadRef()
		{
			// A missing refid attribute yields the default -1, which becomes a null result.
			int refid = (int)ReadValue(reader, "refid", typeof(int), -1);
			if(refid != -1)
				return new OBJREF(refid);
			else
				return null;
		}

		// ファイルからのロード時のRef ->ObjectRefを取得する
		public void ReadRef(OBJREF refpoint)
		{
			// If the target is already registered the callback fires at once and ID becomes -1, so
			// later Solve passes skip it; otherwise the placeholder is queued once.
			if(refpoint.ID != -1)
			{
				object obj = this[refpoint.ID];
				if(obj != null)
				{
					refpoint.FireEvent(obj);
					refpoint.ID = -1;
				}
				else
				{
					if(!reflist.Contains(refpoint))
						reflist.Add(refpoint);
				}
			}
		}

		public void DeserializeObject(object obj)
		{
			// Registration must come before Solve so pending placeholders that point at this refid
			// can find it.
			int refid = (int)ReadValue(reader, "refid", typeof(int), -1);
			if(refid != -1)
			{
				this[refid] = obj;
				Solve();
			}
		}

		public void SerializeObject(object obj)
		{
			// Writes onto the element already open on writer, so call it after WriteStartElement
			// and before any content; LoadObject reads the class attribute back.
			writer.WriteAttributeString("refid", XmlConvert.ToString(this[obj]));
			writer.WriteAttributeString("class", obj.GetType().FullName);
		}

		object this[int key] {
			get { return orgmap[key]; }
			// A key of -1 means no refid and is ignored.
			set { if(key != -1) orgmap.Add(key, value); }
		}

		public int this[object obj] {
			get { return GetRefarenceID(obj); }
		}

		public Nodes.AbstractNode ESP{
			get{ return esp;}
			set{ esp = value;}
		}

		// プリセットアナライザからのコール時、ロード/セーブのどちらのモードで実行しているか設定する
		public void SetTypePreset(RunModeforPreset NewRunMode)
		{
			m_TypePreset = NewRunMode;
		}

		// プリセットアナライザからのコールか判断する
		public bool IsTypePreset()
		{
			if(m_TypePreset == RunModeforPreset.MODE_PRESET_CALL){
				return true;
			}
			return false;
		}

		// プリセットアナライザから呼ばれ、Serializeしている最中か判断する
		public bool IsTypePresetSerialize()
		{
			if(m_TypePreset == RunModeforPreset.MODE_PRESET_SERIALIZE){
				return true;
			}
			return false;
		}




		public Protocol PROTOCOL{
			get { return protocol;}
			set { protocol = value;}
		}
		public bool IsXML{
			get { return (protocol & Protocol.XML) != 0;}
		}

		public bool IsLight{
			get {return (protocol & Protocol.XML_LIGHT) != 0;}
			set {
				if(value)
					protocol |= Protocol.XML_LIGHT;
				else
					protocol &= ~Protocol.XML_LIGHT;
			}
		}

		public bool IsProp
		{
			get {return (protocol & Protocol.XML_PROP) != 0;}
			set {
				if(value)
					protocol |= Protocol.XML_PROP;
				else
					protocol &= ~Protocol.XML_PROP;
			}
		}

		public bool IsNetList{
			get { return (protocol & Protocol.NETLIST) != 0;}
		}
			 
		public object Reader{
			// The XML reader takes precedence over the string reader; the result is null when
			// neither was set.
			get { return reader == null ? (sreader == null ? (object)null : sreader) : reader;}
		}
	
		public object Writer{
			get { return writer == null ? (swriter == null ? (object)null : swriter) : writer;}
		}

		// ファイルへの書きこみ前にRef-ObjectおRideを取得する
		public int GetRefarenceID(Object o)
		{
			return AppProject.Instance.GetRefarenceID(o);
		}

		public void Solve()
		{
			// ReadRef does not add entries already listed, so this loop never changes reflist.
			foreach(OBJREF refpoint in reflist)
			{
				ReadRef(refpoint);
			}
		}

		public void WriteObject(XmlTextWriter writer, string ename, object val)
		{
			if(val != null)
			{
				writer.WriteStartElement(ename);
				writer.WriteAttributeString("type", val.GetType().FullName);
				writer.WriteString(val.ToString());
				writer.WriteEndElement();
			}
		}

		public object ReadObject(XmlTextReader reader)
		{
			// Without a type attribute nothing is read and null is returned.
			string type = reader.GetAttribute("type");
			if(type == null)
				return null;
			// Moves to the text node written by WriteObject, whose Value holds the ToString text.
			reader.Read();
			// Type.GetType resolves only names it can find on its own, so each loaded assembly is
			// searched next.
			Type t = Type.GetType(type);
			if(t == null)
			{
				foreach(Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = asm.GetType(type);
					if(t != null)
						break;
				}
			}
			return TypeDescriptor.GetConverter(t).ConvertFromString(reader.Value);
		}

		public void WriteReference(XmlTextWriter writer, string ename, object reference)
		{
			if(reference != null)
			{
				writer.WriteStartElement(ename);
				writer.WriteAttributeString("refid", this[reference].ToString());
				writer.WriteEndElement();
			}
		}

		public object ReadValue(XmlTextReader reader, string attr, Type type, object val)
		{
			// For example, ReadValue(reader, "refid", typeof(int), -1) on an element without refid
			// returns the boxed -1 unchanged.
			String strval = reader.GetAttribute(attr);
			if(strval != null)
				return TypeDescriptor.GetConverter(type).ConvertFromString(strval);
			return val;
		}

		public void InvokeLoader(object target)
		{
			// Capitalises the current element name: an element named port invokes
			// LoadPort(CreatorSerializer) on target, and nothing happens if no such method exists.
			string name = reader.Name.Substring(0, 1).ToUpper() + reader.Name.Substring(1);
			Type type = target.GetType();
			MethodInfo method = type.GetMethod("Load" + name, new Type[]{this.GetType()});
			if(method != null)
				method.Invoke(target, new object[]{this});
		}

		public object LoadObject()
		{
			// With XML_PROP set, the object is not created but looked up by its pid attribute in
			// the ESP document; the result is null when pid or ESP is absent.
			if(IsProp)
			{
				Nodes.AbstractNode node = null;
				string pid = reader.GetAttribute("pid");
				if(pid != null)
				{
					int id = int.Parse(pid);
					if(esp != null)
						node = ((Nodes.ESP)esp).Doc.SearchAbstractNode(id);
				}
				return node;
			}
			else
			{
				string classname = reader.GetAttribute("class");
				if(classname != null)
				{
					// Only this assembly is searched, and the class needs a public parameterless
					// constructor.
					Type type = typeof(CreatorSerializer).Assembly.GetType(classname);
					ConstructorInfo ci = type.GetConstructor(new Type[]{});
					object obj = ci.Invoke(new object[]{});
					return obj;
				}
				return null;
			}
		}

		public bool IsEmpty{
			// True only for a self-closing element with no attributes and no value, such as <x/>.
			get { return !reader.HasAttributes && reader.IsEmptyElement && !reader.HasValue;}
		}
	}
}

namespace Norvivex.Creator.General {
	
	public class ManagedObjectEventArgs : System.EventArgs {
		private ManagedObjectEventType type;
		public ManagedObjectEventType Type { get { return type; } }

        /// <summary>
        /// Private so that every instance carries an event type.
        /// </summary>
        private ManagedObjectEventArgs () { }
		public ManagedObjectEventArgs (ManagedObjectEventType eventType) {
			type = eventType;
		}
	}

}
