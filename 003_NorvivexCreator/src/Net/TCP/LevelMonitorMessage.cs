/*
 * Decodes a level-monitor byte buffer into 64 input levels, 64 output levels and a list of
 * modules, each with an ID, a level type and a float array. Assigning Data, directly or through
 * the three-argument constructor, clears every parsed field and parses again at once, so the
 * getters always reflect the last buffer. The lookup methods then search the module arrays by ID.
 */
namespace Norvivex.Creator.Net.TCP
{
	/// <summary>
	/// Level monitor data received from the device.
	/// </summary>
	public class LevelMonitorMessage
	{
		/// <summary>
		/// Index tables set only by the three-argument constructor; they are assigned before Data
		/// because parsing reads them.
		/// </summary>
		int[] InPutVectorData = null;
		int[] OutPutVectorData = null;

		public int[] InData
		{
			get
			{
				return inData;
			}
		}

		public int[] OutData
		{
			get
			{
				return outData;
			}
		}

		public int ModulesCount
		{
			get
			{
				return modulesCount;
			}
		}

		public int[] ModulesLevelType
		{
			get
			{
				return modulesLevelType;
			}
		}

		public int[] ModulesIDs
		{
			get
			{
				return modulesIDs;
			}
		}

		public float[][] ModulesLevels
		{
			get
			{
				return modulesLevels;
			}
		}

		public byte[] Data
		{
			get
			{
				return data;
			}

			set
			{
				ClearData();
				data = value;

				DeserializeData();
			}
		}

		private byte[] data = null;

		private int[] inData = null;
		private int[] outData = null;

		/// <summary>
		/// A value of -1 means no module block was parsed, while 0 means a valid block with no
		/// modules.
		/// </summary>
		private int modulesCount = -1;
		private int[] modulesLevelType = null;
		private int[] modulesIDs  = null;
		
		private float[][] modulesLevels = null;

		public LevelMonitorMessage()
		{
		}

		/// <summary>
		/// invec and outvec must hold at least 64 entries each; every entry is a byte index into
		/// data, and an entry outside data leaves that level at 0. Without them (the default
		/// constructor) every level stays 0 and only the module block is read.
		/// </summary>
		public LevelMonitorMessage(byte[] data, int[] invec, int[] outvec)
		{
			InPutVectorData = invec;
			OutPutVectorData = outvec;

			Data = data;
		}

		public float[] GetModuleLevels(int moduleID)
		{
			if(ModulesLevels == null)
			{
				return null;
			}

			// The search is linear, so with duplicate IDs the first match wins; an unknown ID or
			// an unparsed block gives null.
			for(int i = 0; i < ModulesIDs.Length; ++i)
			{
				if(ModulesIDs[i] == moduleID)
				{
					return ModulesLevels[i];
				}
			}

			return null;
		}

		public int GetModulesLevelType(int moduleID)
		{
			if(ModulesLevelType == null)
			{
				return -1;
			}

			// Same search as GetModuleLevels; -1 stands for both an unparsed block and an unknown
			// ID.
			for(int i = 0; i < ModulesIDs.Length; ++i)
			{
				if(ModulesIDs[i] == moduleID)
				{
					return ModulesLevelType[i];
				}
			}

			return -1;
		}

		public void ClearData()
		{
			data = null;

			inData = null;
			outData = null;

			modulesCount = -1;
			modulesLevelType = null;
			modulesIDs = null;
			modulesLevels = null;
		}

		private void DeserializeData()
		{
			if(Data == null)
			{
				return;
			}

			byte[] temp = Data;
			int offset = 0;

			inData = new int[64];
			for(int i = 0; i < inData.Length; ++i)
			{
				// The offset advances one byte per entry whatever the vector holds, so after both
				// loops the module block always starts at byte 128.
				++offset;

				if(InPutVectorData != null && InPutVectorData[i] >= 0 && InPutVectorData[i] < temp.Length)
				{
					inData[i] = temp[InPutVectorData[i]];
				}
            }

			outData = new int[64];
			for(int i = 0; i < outData.Length; ++i)
			{
				++offset;

				if(OutPutVectorData != null && OutPutVectorData[i] >= 0 && OutPutVectorData[i] < temp.Length)
				{
					outData[i] = temp[OutPutVectorData[i]];
				}
			}

			// A buffer shorter than 132 bytes keeps the in and out levels but has no modules.
			if(temp.Length - offset < 4)
			{
				ResetModules();
				return;
			}

			uint moduleCountValue = System.BitConverter.ToUInt32(temp, offset);
			offset += 4;

			// Each module carries at least a 4-byte header.
			if(moduleCountValue > (uint)((temp.Length - offset) / 4))
			{
				ResetModules();
				return;
			}

			// For example, with 20 bytes left after the count, at most 5 modules pass the check
			// above.
			modulesCount = (int)moduleCountValue;

			int[] count = new int[modulesCount];
			modulesIDs  = new int[modulesCount];
			modulesLevels  = new float[modulesCount][];
			count = new int[modulesCount];
			modulesLevelType  = new int[modulesCount];

			for (int i = 0; i < modulesCount; ++i)
			{
				if(temp.Length - offset < 4)
				{
					ResetModules();
					return;
				}

				// The 16-bit header holds the level count in its high byte and the type in its low
				// byte; on a little-endian machine, bytes 0x02 0x03 give 0x0302, which is type 2
				// with 3 levels. A header with its top bit set is negative, so its count fails the
				// check below.
				int countType = System.BitConverter.ToInt16(temp, offset);
				int tmp = int.Parse(""+countType);
				int count0 = tmp >> 8;
				int type0 = tmp & 0xff;
				modulesLevelType[i] = type0;
				count[i] = count0;
				offset += 2;

				modulesIDs[i] = int.Parse(""+System.BitConverter.ToUInt16(temp, offset));
				offset += 2;

				// A truncated module discards the whole module set, including modules already
				// read, while inData and outData stay filled.
				if(count[i] < 0 || count[i] > (temp.Length - offset) / 4)
				{
					ResetModules();
					return;
				}

				modulesLevels[i] = new float[count[i]];
				for(int j = 0; j < modulesLevels[i].Length; ++j)
				{
					modulesLevels[i][j] = System.BitConverter.ToSingle(temp, offset);
					offset += 4;
				}
			}
		}

		private void ResetModules()
		{
			modulesCount = -1;
			modulesLevelType = null;
			modulesIDs = null;
			modulesLevels = null;
		}

		public void DebugDumpStream(byte[] bytes)
		{
			int j = 0;
			for (int i = 0; i < bytes.Length; ++i)
			{
				++j;

				if (j % 16 == 0)
				{
				}
			}
		}

		public void DebugDumpStream(byte[] bytes, int current)
		{
			int j = 0;
			for (int i = current; i < bytes.Length; ++i)
			{
				++j;

				if (j % 16 == 0)
				{
				}
			}
		}

		public void DebugDumpByte(byte[] bytes, int current)
		{
		}
	}
}
