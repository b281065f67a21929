/*
 * Placeholder for an object known only by its refid during loading; when the serializer finds the
 * object, FireEvent passes it to the Solver handlers, and the string keys hold extra caller data.
 */
using System.Collections;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// OBJREF の概要の説明です。
	/// </summary>
	public class OBJREF
	{
		public event SOLVER Solver;
		Hashtable param = new Hashtable();
		int refid;

		public OBJREF(string refid)
		{
			this.refid = System.Xml.XmlConvert.ToInt32(refid);
		}

		public OBJREF(int refid)
		{
			this.refid = refid;
		}
		
		public int ID
		{
			get { return refid;}
			set { refid = value;}
		}

		public object this[string key] {
			get { return param[key]; }
			set { param[key] = value; }
		}

		public void FireEvent(object val)
		{
			Solver(this, val);
		}
	}
}
