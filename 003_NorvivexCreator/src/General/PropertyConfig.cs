/*
 * Describes one editable property of a node class: its name, bank, category, value range and
 * display format as strings, the type numbers it applies to, and the port and netlist positions it
 * maps to. The constructor fixes every value except IsBrowsable. The three Get...Index methods
 * share one rule for picking a per-type entry from a list, and PropertyConfigCollection filters
 * instances by NodeClass and Types.
 */
using System;
using System.Collections;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// PropertyConfig の概要の説明です。
	/// </summary>
	/// 
	public class PropertyConfig
	{
		int index = -1;
		string name;
		string className;
		string nodeClassName;
		string defaultValue;
		string minValue;
		string maxValue;
		string valueStep;
		string viewMinValue;
		string viewMaxValue;
		string valueKind;
		string valueFormat;
		string valueCurve;
		string category;
		string comment;
		/// <summary>
		/// Type numbers this property applies to; PropertyConfigCollection treats null as every
		/// type and matches with Contains, so entries must be boxed ints.
		/// </summary>
		ArrayList types        = null;
		bool  isReadOnly;
		bool  isBrowsable;
		int   inPortLink       = -1;
		/// <summary>
		/// The constructor replaces these initial lists with its arguments, which may be null; the
		/// index getters check for that.
		/// </summary>
		ArrayList outPortLink  = new ArrayList();
		ArrayList netListIndexes = new ArrayList();
		ArrayList netListSubIndexes = new ArrayList();

		string        bankName    = null;
		bool          isLinkable     = false;
		Hashtable     linkTargets    = null;
		Hashtable     linkLabels     = null;
		bool          treeBrowsable  = true;
		public PropertyConfig(int      index,
							  string   name,
							  string   className,
							  string   nodeClassName,
							  string   defaultValue,
							  string   minValue,
							  string   maxValue,
							  string   valueStep,
							  string   viewMinValue,
							  string   viewMaxValue,
							  string   valueKind,
							  string   valueFormat,
							  string   valueCurve,
							  string   category,
							  string   comment,
							  ArrayList types,
							  bool     isReadOnly,
							  bool     isBrowsable,
							  int      inPortLink,
							  ArrayList     outPortLink,
							  ArrayList     netListIndexes,
							  ArrayList     netListSubIndexes,
							  string   bankName,
							  bool     isLinkable,
							  Hashtable     linkTargets,
							  Hashtable     linkLabels,
							  bool     treeBrowsable)
		{
			this.index      = index;
			this.name       = name;
			this.className  = className;
			this.nodeClassName  = nodeClassName;
			this.defaultValue  = defaultValue;
			this.minValue   = minValue;
			this.maxValue   = maxValue;
			this.valueStep   = valueStep;
			this.viewMinValue= viewMinValue;
			this.viewMaxValue= viewMaxValue;
			this.valueKind = valueKind;
			this.valueFormat = valueFormat;
			this.valueCurve = valueCurve;
			this.category   = category;
			this.comment    = comment;
			this.types      = types;
			this.isReadOnly = isReadOnly;
			this.isBrowsable= isBrowsable;
			this.inPortLink = inPortLink;
			this.outPortLink = outPortLink;
			this.netListIndexes = netListIndexes;
			this.netListSubIndexes = netListSubIndexes;
			this.bankName     = bankName;
			this.isLinkable   = isLinkable;
			this.linkTargets  = linkTargets;
			this.linkLabels   = linkLabels;
			this.treeBrowsable = treeBrowsable;
		}

		public int Index{
			get{ return index;}
		}

		public string Name{
			get{ return name;}
		}

		public string Category{
			get{ return category;}
		}

		public string Comment{
			get{ return comment;}
		}

		public string Class{
			get{ return className;}
		}

		public string NodeClass{
			get{ return nodeClassName;}
		}

		public string DefaultValue{
			get{ return defaultValue;}
		}

		public string MinValue{
			get{ return minValue;}
		}

		public string MaxValue{
			get{ return maxValue;}
		}
		public string ValueStep{
			get{ return valueStep;}
		}
		public string ViewMinValue{
			get{ return viewMinValue;}
		}
		public string ViewMaxValue{
			get{ return viewMaxValue;}
		}
		public string ValueKind{
			get{ return valueKind;}
		}
		public string ValueFormat{
			get{ return valueFormat;}
		}
		public string ValueCurve{
			get{ return valueCurve;}
		}


		public ArrayList Types{
			get{ return types;}
		}

		public bool IsReadOnly{
			get{ return isReadOnly;}
		}

		public bool IsBrowsable{
			get{ return isBrowsable;}
			// The only setter in this class, so visibility can change after construction while
			// every other value stays as given.
			set{ isBrowsable = value;}
		}
		public int InPortLink{
			get{ return inPortLink;}
		}

		/// <summary>
		/// A null or empty list gives -1, and a single entry applies to every type number;
		/// otherwise the entry at position typeNumber is used. For example, with entries 3 and 5,
		/// typeNumber 1 returns 5 and typeNumber 2 is out of range and throws.
		/// </summary>
		public int GetOutportLinkIndex(int typeNumber)
		{
			if(outPortLink == null || outPortLink.Count == 0)
				return -1;
			if(outPortLink.Count == 1)
				return Int32.Parse("" + outPortLink[0]);
			// Entries may be ints or strings, because concatenating with an empty string turns
			// either into text for Int32.Parse.
			string str = "" + outPortLink[typeNumber];
			int l = Int32.Parse(str);
			return l;
		}

		public string BankName{
			get{ return bankName;}
		}
		public bool IsLinkable{
			get{ return isLinkable;}
		}
		public Hashtable LinkTargets{
			get{ return linkTargets;}
		}
		public Hashtable LinkLabels{
			get{ return linkLabels;}
		}

		public bool TreeBrowsable{
			get{ return treeBrowsable;}
		}

		/// <summary>
		/// Same selection rule as GetOutportLinkIndex, applied to the netlist indexes.
		/// </summary>
		public int GetNetListIndex(int typeNumber)
		{
			if(netListIndexes == null || netListIndexes.Count == 0)
				return -1;
			if(netListIndexes.Count == 1)
				return Int32.Parse("" + netListIndexes[0]);
			string str = "" + netListIndexes[typeNumber];
			int l = Int32.Parse(str);
			return l;
		}

		/// <summary>
		/// Same rule again for the netlist sub-indexes, each list indexed by the same typeNumber on
		/// its own.
		/// </summary>
		public int GetNetListSubIndex(int typeNumber)
		{
			if(netListSubIndexes == null || netListSubIndexes.Count == 0)
				return -1;
			if(netListSubIndexes.Count == 1)
				return Int32.Parse("" + netListSubIndexes[0]);
			string str = "" + netListSubIndexes[typeNumber];
			int l = Int32.Parse(str);
			return l;
		}
	}
}
