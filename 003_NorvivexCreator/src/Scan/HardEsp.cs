/*
 * Holds the hardware description of one ESP unit, filled in from text sent by the device. SetID
 * takes the unit's ID from its IP address. DeserializeSlots, DeserializeTechnic and
 * DeserializeCreator each parse a semicolon-separated string into a different part of the state:
 * card types per slot, present technic IDs with their build versions, and the label and main flag.
 * Fields are public and read directly by other classes, such as the scan result tree.
 */
using System;
using System.Collections.Generic;

namespace Norvivex.Creator.Scan
{
    public class HardEsp
	{
		private static string SLOT = "SLOT";
		private static string GPSLOT = "GPSLOT";

		public int m_ID;
		public Norvivex.Creator.Nodes.DSPType m_DspType;
		public Norvivex.Creator.Nodes.NetworkNode.IOCardType[] m_Slot;
		public Norvivex.Creator.Nodes.NetworkNode.GPIOCardType[] m_GpSlot;
		public bool[] m_Technic;
		public string[] m_TecBuildVersion;
		public string m_strBuildVersion;
		public string m_strEspLable;
		public bool m_mainESP;

		public HardEsp()
		{
			// Slot arrays have one spare entry so the index equals the slot number: audio slots
			// 1–8 and GP slots 1–2, with index 0 unused. m_Technic and m_TecBuildVersion
			// take IDs 0–32.
			this.m_Slot = new Norvivex.Creator.Nodes.NetworkNode.IOCardType[9];
			this.m_GpSlot = new Norvivex.Creator.Nodes.NetworkNode.GPIOCardType[3];
			this.m_Technic = new bool[33];
			this.m_strEspLable = "";
			m_TecBuildVersion = new string[this.m_Technic.Length];
			m_mainESP = false;
		}		

		public virtual void SetID(string IpAddress)
		{
			string[] arrTmp;
			string arrIP;
			arrIP = IpAddress;
			arrTmp = arrIP.Split('.');
			this.m_ID = Convert.ToInt32(arrTmp[3]);
		}

		/// <summary>
		/// Reads "SLOT1=" to "SLOT8=" and then "GPSLOT1=" and "GPSLOT2=". Each value runs up to the
		/// next ';', e.g. "SLOT3=abc;" passes "abc" to the card-type parser. The input is expected
		/// to hold every key, each followed by ';'.
		/// </summary>
		public virtual void DeserializeSlots(string input)
		{
			int i;
			for( i = 1; i < 9; i++)
			{
				int sInx = input.IndexOf(SLOT + i, 0);

				sInx += ((SLOT + i) + "=").Length;
				int eInx = input.IndexOf(";", sInx);

				string slotstr = input.Substring(sInx, eInx - sInx);
				m_Slot[i] = Norvivex.Creator.Nodes.ESP.DeserializeIOCardType(slotstr);
			}

			for (i = 1; i < 3; i++)
			{
				int sInx = input.IndexOf(GPSLOT + i, 0);

				sInx += ((GPSLOT + i) + "=").Length;
				int eInx = input.IndexOf(";", sInx);

				string slotstr = input.Substring(sInx, eInx - sInx);
				m_GpSlot[i] = Norvivex.Creator.Nodes.ESP.DeserializeGPIOCardType(slotstr);
			}
		}

		/// <summary>
		/// All flags are cleared first, so IDs missing from the input, or null input, end up false.
		/// Only the text before '=' in each entry is used. Its one or two characters before '{' are
		/// the ID, and the text between the braces, without quotes, is the build version. For
		/// example, 12{"3.4"}=… sets flag 12 and version 3.4. Entries with '{' anywhere else are
		/// skipped.
		/// </summary>
		public virtual void DeserializeTechnic(string technic)
		{
			int i;
			for( i = 0; i < m_Technic.Length; i++)
				this.m_Technic[i] = false;

			if(technic == null)
				return;
			string input = technic;
			char[] spliter = {';'};
			string[] splitstr = input.Split(spliter);
			for(i = 0; i < splitstr.Length; i++)
			{
				if((splitstr[i]).Length > 0)
				{
					splitstr[i] = splitstr[i].Substring(0, splitstr[i].IndexOf("="));
					int indOpen = splitstr[i].IndexOf("{");
					if(indOpen == 1 || indOpen == 2)   // if id is single digit or double digit ex) ID=1 or ID=10
					{
						string id = splitstr[i].Substring(0, indOpen);
						this.m_Technic[Convert.ToInt32(id)] = true;
						int indClose= splitstr[i].IndexOf("}");
						string strtemp = splitstr[i].Substring(indOpen + 1, indClose - (indOpen + 1));
						strtemp = strtemp.Replace("\"", "");
						m_TecBuildVersion[Convert.ToInt32(id)] = strtemp;
					}					
				}
			}
		}

		/// <summary>
		/// ESPNAME keeps the text between the first and second '=', strips one leading and one
		/// trailing quote, and turns \" into ". For example, "Hall \"A\"" becomes Hall "A". MAIN is
		/// true only when its value starts with YES. Other entries are ignored, and a repeated key
		/// keeps its last value.
		/// </summary>
		public virtual void DeserializeCreator(string creator)
		{
			string input = creator;
			char[] spliter = {';'};
			string[] splitstr = input.Split(spliter);
			for(int i = 0; i < splitstr.Length;i++)
			{
				if(splitstr[i].StartsWith("ESPNAME="))
				{
					string[] strDate = splitstr[i].Split("=".ToCharArray());
					string labelName = strDate[1];

					// remove the surrounding quotes and escape sequences "
					if (labelName != null && labelName.Length > 0)
					{            
						if (labelName[0] == '\"')
							labelName = labelName.Remove(0, 1);

						if (labelName[labelName.Length-1] == '\"')
							labelName = labelName.Remove(labelName.Length-1, 1);

					  labelName = labelName.Replace("\\\"", "\"");
					}

					this.m_strEspLable = labelName;
				}

				if(splitstr[i].StartsWith("MAIN="))
				{
					string date = splitstr[i].Replace("MAIN=", "");
					if(date.StartsWith("YES"))
						m_mainESP = true;
					else
						m_mainESP = false;
				}
			}
		}
    }
}
