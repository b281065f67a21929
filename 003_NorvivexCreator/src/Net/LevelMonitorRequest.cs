namespace Norvivex.Creator.Net
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Norvivex.LegoLib;
    
    /// <summary>
    /// This class represents a request object sent to AVB core for metering levels.
    /// </summary>
    public class LevelMonitorRequest
    {
        /// <summary>
        /// Max metering interval.
        /// </summary>
        public const int MaxMeteringInterval = 800;
        
        /// <summary>
        /// Normal metering interval.
        /// </summary>
        public const int NormalMeteringInterval = 100;
        
        /// <summary>
        /// IDs are serialized in list order. AddModuleID skips duplicates, but IDs passed to the
        /// constructor are kept as given.
        /// </summary>
        private readonly List<int> moduleIdList;
        
        private int interval;
        
        public LevelMonitorRequest()
            : this(new int[0])
        {
        }
        
        public LevelMonitorRequest(IEnumerable<int> moduleIDs)
        {
            this.interval = NormalMeteringInterval;
            // The sequence is copied, so later changes to the caller's collection do not affect
            // this request. A null sequence throws.
            this.moduleIdList = new List<int>(moduleIDs);
        }
        
        /// <summary>
        /// Gets or sets the interval in milliseconds used by AVB core to capture metering levels.
        /// </summary>
        /// <value>
        /// The interval in milliseconds.
        /// </value>
        public int Interval
        {
            get
            {
                return interval;
            }

            set
            {
                // If value is greater than MaxMeteringInterval, set Interval to MaxMeteringInterval.
                interval = value <= MaxMeteringInterval ? value : MaxMeteringInterval;
            }
        }
        
        /// <summary>
        /// Gets an array containing all module IDs.
        /// </summary>
        /// <value>
        /// The module ids.
        /// </value>
        public int[] ModuleIDs
        {
            // Returns a copy, so changing the array does not change the request.
            get { return this.moduleIdList.ToArray(); }
        }
        
        /// <summary>
        /// Gets the type of the packe.
        /// </summary>
        /// <value>
        /// The type of the packe.
        /// </value>
        public int PackeType { get; private set; }
        
        /// <summary>
        /// Add modules in array.
        /// </summary>
        /// <param name="moduleIDs">The module ids.</param>
        public void AddModuleID(int[] moduleIDs)
        {
            // Each element goes through the single-ID overload, so IDs repeated in the array or
            // already queued are skipped. A null array throws.
            foreach (var m in moduleIDs)
            {
                this.AddModuleID(m);
            }
        }
        
        /// <summary>
        /// Add module.
        /// </summary>
        /// <param name="moduleID">The module id.</param>
        public void AddModuleID(int moduleID)
        {
            if (this.moduleIdList.Contains(moduleID))
            {
                // The same module ID has already been added to queue.
                // Do nothing.
                return;
            }

            this.moduleIdList.Add(moduleID);
            ApplicationLog.Debug("LevelMonitorReqPacket.AddModuleID: Number of modules = " + this.moduleIdList.Count + "; Interval: " + this.interval + " (msec.)");
        }
        
        /// <summary>
        /// Determines whether [contains any i ds].
        /// </summary>
        /// <returns><c>true</c> if [contains any i ds] [the specified module id]; otherwise, <c>false</c>.</returns>
        public bool ContainsAnyIDs()
        {
            return this.moduleIdList.Count > 0;
        }
        
        /// <summary>
        /// Determines whether [contains i d] [the specified module id].
        /// </summary>
        /// <param name="moduleID">The module id.</param>
        /// <returns><c>true</c> if [contains i d] [the specified module id]; otherwise, <c>false</c>.</returns>
        public bool ContainsID(int moduleID)
        {
            return this.moduleIdList.Contains(moduleID);
        }
        
        /// <summary>
        /// Remove module id.
        /// </summary>
        /// <param name="moduleID">The module id.</param>
        public void RemoveModuleID(int moduleID)
        {
            if (!this.moduleIdList.Contains(moduleID))
            {
                // The module ID does not exist in queue.
                // Do nothing.
                return;
            }

            this.moduleIdList.Remove(moduleID);
            ApplicationLog.Debug("LevelMonitorReqPacket.RemoveModuleID: Number of modules = " + this.moduleIdList.Count + "; Interval: " + this.interval + " (msec.)");
        }
        
        /// <summary>
        /// Serializes the specified request type.
        /// </summary>
        /// <param name="requestType">Type of the request.</param>
        /// <returns>the serialized data</returns>
        public byte[] Serialize(RequestType requestType)
        {
            // Side effect: the last serialized type stays readable through PackeType.
            this.PackeType = (int)requestType;

            using (var stream = new MemoryStream())
            {
                // BitConverter writes in host byte order, which is little-endian on x86 and x64
                // Windows.
                var data = BitConverter.GetBytes(this.PackeType); // four bytes
                stream.Write(data, 0, data.Length);
                // Only Start carries count, interval and IDs. End is the type field alone.
                if (RequestType.Start == requestType)
                {
                    data = BitConverter.GetBytes(this.moduleIdList.Count); // four bytes
                    stream.Write(data, 0, data.Length);
                    data = BitConverter.GetBytes(this.interval); // four bytes
                    stream.Write(data, 0, data.Length);

                    foreach (int moduleId in this.moduleIdList)
                    {
                        data = BitConverter.GetBytes(moduleId);
                        stream.Write(data, 0, data.Length);
                    }
                }

                var buffList = new List<byte>(stream.ToArray());

                
                // The length prefix counts its own four bytes. Start with 2 modules: payload
                // 4+4+4+8 = 20, prefix value 24, packet 24 bytes. End: prefix value 8.
                data = BitConverter.GetBytes(buffList.Count + sizeof(int));
                buffList.InsertRange(0, data);

                return buffList.ToArray();
            }
        }

        /// <summary>
        /// These numeric values are written as the leading type field.
        /// </summary>
        public enum RequestType
        {
            Start = 0,
            End = 1
        }
    }
}
