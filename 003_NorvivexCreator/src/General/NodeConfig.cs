/*
 * Holds the fixed settings for one kind of node: its class and type number, icon, label, editor
 * form, port counts, CPU cost, normal and highlight colours, region, and netlist command and type.
 * The constructor sets every value and the properties expose them read-only; NodeConfigCollection
 * groups instances by Class and then by Type.
 */
using System;
using System.Drawing;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General
{
	/// <summary>
	/// NodeConfig の概要の説明です。
	/// </summary>
	public class NodeConfig
	{
		string className;
		string icon;
		string label;
		string formClassName;
		string region;
		int    typeNumber;
		int    inPorts;
		int    outPorts;
		Color  labelColor;
		Color  textColor;
		Color  frameColor;
		Color  labelColorHighlight;
		Color  textColorHighlight;
		Color  frameColorHighlight;
		double cpuPower;
		string netListCommand;
		string netListType;

		/// <summary>
		/// Argument order differs from field order: cpuPower comes before the six colours, and
		/// region, netListCommand and netListType come last, so positional callers must follow this
		/// signature.
		/// </summary>
		public NodeConfig(string className,
						  string icon,
						  string label,
						  string formClassName,
						  int    typeNumber,
						  int    inPorts,
						  int    outPorts,
						  double  cpuPower,
						  Color  labelColor,
						  Color  textColor,
						  Color  frameColor,
						  Color  labelColorHighlight,
						  Color  textColorHighlight,
						  Color  frameColorHighlight,
						  string region, string netListCommand, string netListType)
		{
			this.className = className;
			this.icon      = icon;
			this.label     = label;
			this.formClassName = formClassName;
			this.typeNumber = typeNumber;
			this.inPorts    = inPorts;
			this.outPorts   = outPorts;
			this.cpuPower   = cpuPower;
			this.labelColor = labelColor;
			this.textColor  = textColor;
			this.frameColor = frameColor;
			this.labelColorHighlight = labelColorHighlight;
			this.textColorHighlight  = textColorHighlight;
			this.frameColorHighlight = frameColorHighlight;
			this.region              = region;
			this.netListCommand      = netListCommand;
			this.netListType      = netListType;
		}

		/// <summary>
		/// Class and Type together form the lookup key in NodeConfigCollection, so two configs that
		/// share both cannot be loaded together.
		/// </summary>
		public string Class{
			get{ return className;}
		}

		public string Icon{
			get{ return icon;}
		}

		public string Label{
			get{ return label;}
		}

		public string FormClass{
			get{ return formClassName;}
		}

		public int Type{
			get{ return typeNumber;}
		}
		
		public int InPorts{
			get{ return inPorts;}
		}

		public int OutPorts{
			get{ return outPorts;}
		}

		public double CPUPower{
			get{ return cpuPower;}
		}

		public Color LabelColor{
			get { return labelColor;}
		}

		public Color TextColor{
			get { return textColor;}
		}

		public Color FrameColor{
			get { return frameColor;}
		}

		public Color LabelColorHighlight{
			get { return labelColorHighlight;}
		}

		public Color TextColorHighlight{
			get { return textColorHighlight;}
		}

		public Color FrameColorHighlight{
			get { return frameColorHighlight;}
		}

		public string Region{
			get { return region;}
		}

		public string NetListCommand{
			get{ return netListCommand;}
		}

		public string NetListType{
			get{ return netListType;}
		}

	}	
}
