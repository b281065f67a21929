namespace Norvivex.Creator.Net
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Norvivex.LegoLib;
    
    /// <summary>
    /// This class represents the response object for level monitor query.
    /// </summary>
    public class LevelMonitorResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LevelMonitorResponse" /> class.
        /// </summary>
        private LevelMonitorResponse(int inputLength, int outputLength)
        {
            // Starts empty so that a response returned early (negative count) still has a non-null
            // Modules array.
            this.Modules = new ModuleLevelInfo[0];
            this.OutputPinInfo = new byte[64];
            this.InputPinInfo = new byte[64];

            // Buffer sizes follow the caller's pin lengths, with 64 as the default. A negative
            // length throws when the array is allocated.
            if (inputLength != 64)
            {
                this.InputPinInfo = new byte[inputLength];
            }

            if (outputLength != 64)
            {
                this.OutputPinInfo = new byte[outputLength];
            }
        }

        public enum ResponseType
        {
            Normal = 100
        }
        
        /// <summary>
        /// Gets the type of the packet.
        /// </summary>
        /// <value>
        /// The type of the packet.
        /// </value>
        public int PacketType { get; private set; }
        
        /// <summary>
        /// Gets the input pin info.
        /// </summary>
        /// <value>
        /// The input pin info.
        /// </value>
        public byte[] InputPinInfo { get; private set; }
        
        /// <summary>
        /// Gets the output pin info.
        /// </summary>
        /// <value>
        /// The output pin info.
        /// </value>
        public byte[] OutputPinInfo { get; private set; }
        
        /// <summary>
        /// Gets the module count.
        /// </summary>
        /// <value>
        /// The module count.
        /// </value>
        public int ModuleCount { get; private set; }
        
        /// <summary>
        /// Gets the module level info.
        /// </summary>
        /// <value>
        /// The module level info.
        /// </value>
        public ModuleLevelInfo[] Modules { get; private set; }
        
        /// <summary>
        /// Deserializes the specified data and make a LevelMonitorResponse object composed of that data.
        /// </summary>
        /// <param name="resData">The data.</param>
        /// <returns>
        /// a LevelMonitorResponse object
        /// </returns>
        public static LevelMonitorResponse Deserialize(byte[] resData, int inputLength, int outputLength)
        {
            if (resData == null)
            {
                return null;
            }

            // Wire layout: int32 type, input pin bytes, output pin bytes, int32 module count, then
            // the module records.
            var res = new LevelMonitorResponse(inputLength, outputLength);
            using (var stream = new MemoryStream(resData))
            {
                // Marshal.SizeOf of an int is 4.
                var binaryElementSize = Marshal.SizeOf(res.PacketType);
                var data = new byte[binaryElementSize];
                // If the data runs short, Read fills fewer bytes and the rest of the
                // zero-initialised buffer stays zero.
                stream.Read(data, 0, binaryElementSize);
                res.PacketType = BitConverter.ToInt32(data, 0);

                // Only type 100 (Normal) or 256 is parsed. Any other type yields null rather than
                // an exception.
                if (res.PacketType != (int)ResponseType.Normal 
                    && res.PacketType != 256)
                {
                    return null;
                }

                binaryElementSize = res.InputPinInfo.Length;
                data = new byte[binaryElementSize];
                stream.Read(data, 0, binaryElementSize);
                Array.Copy(data, 0, res.InputPinInfo, 0, binaryElementSize);

                binaryElementSize = res.OutputPinInfo.Length;
                data = new byte[binaryElementSize];
                stream.Read(data, 0, binaryElementSize);
                Array.Copy(data, 0, res.OutputPinInfo, 0, binaryElementSize);

                binaryElementSize = Marshal.SizeOf(res.ModuleCount);
                data = new byte[binaryElementSize];
                stream.Read(data, 0, binaryElementSize);
                res.ModuleCount = BitConverter.ToInt32(data, 0);

                var moduleCount = res.ModuleCount;
                // A count of zero falls through and also ends with an empty Modules array.
                if (moduleCount < 0)
                {
                    // There is no modules. Does NOT throw exception, but simply return.
                    return res;
                }

                // Each module takes at least 4 bytes (level type, level count and module id),
                // so the count cannot exceed what the remaining data is able to hold.
                var maxModuleCount = (stream.Length - stream.Position) / 4;
                // Example: 40 bytes remain and the count says 1000, so at most 10 records are
                // read.
                if (moduleCount > maxModuleCount)
                {
                    moduleCount = (int)maxModuleCount;
                }

                res.Modules = new ModuleLevelInfo[moduleCount];

                for (int i = 0 /* module count */; i < moduleCount; i++)
                {
                    var moduleLevelInfo = new ModuleLevelInfo();
                    // Marshal.SizeOf of a byte is 1, so level type and level count take one byte
                    // each.
                    binaryElementSize = Marshal.SizeOf(moduleLevelInfo.LevelType);
                    data = new byte[binaryElementSize];
                    stream.Read(data, 0, binaryElementSize);
                    moduleLevelInfo.LevelType = data[0];

                    binaryElementSize = Marshal.SizeOf(moduleLevelInfo.LevelCount);
                    data = new byte[binaryElementSize];
                    stream.Read(data, 0, binaryElementSize);
                    moduleLevelInfo.LevelCount = data[0];

                    // module id 2 byte ushort
                    binaryElementSize = 2;
                    data = new byte[binaryElementSize];
                    stream.Read(data, 0, binaryElementSize);
                    // Unsigned 16-bit, so module IDs range from 0 to 65535.
                    moduleLevelInfo.ModuleId = int.Parse(BitConverter.ToUInt16(data, 0).ToString());

                    // LevelCount is a byte, so there are at most 255 four-byte floats. A record is
                    // 4 + 4 × LevelCount bytes.
                    var levelCount = moduleLevelInfo.LevelCount;
                    moduleLevelInfo.LevelValues = new float[levelCount];
                    for (int j = 0 /* level count */; j < levelCount; j++)
                    {
                        binaryElementSize = Marshal.SizeOf(moduleLevelInfo.LevelValues[j]);
                        data = new byte[binaryElementSize];
                        stream.Read(data, 0, binaryElementSize);
                        moduleLevelInfo.LevelValues[j] = BitConverter.ToSingle(data, 0);
                    }

                    res.Modules[i] = moduleLevelInfo;
                }
                
                return res;
            }
        }
    }
}
