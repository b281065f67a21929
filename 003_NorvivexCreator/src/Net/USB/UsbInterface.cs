/*
 * Owns a native USB session created through UsbDll.dll and dispatches its notifications. The
 * native side calls LocalCallback with a code: connect and disconnect update the connected flag,
 * and reply or data codes make it fetch the next packet and hand it to the UsbClient registered
 * for that packet's port. The optional public callback is then given the code as well. The
 * expected order is to construct, call StartUSB to register the callback, wait for the connected
 * notification, create clients with PortObjectFactory, and finally call Close, which the finalizer
 * also calls.
 */
namespace Norvivex.Creator.Net.USB
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using LegoLib;

    /// <summary>
    /// Handles USB message passing for the creator tool
    /// </summary>
    public class UsbInterface
    {
        #region Imports

        /// <summary>
        /// Each import takes the native handle from CreateUSB as its first argument and uses the C
        /// calling convention.
        /// </summary>
        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CreateUSB();

        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int DestroyUSB(uint pThis);

        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int SetCallback(uint pThis, CallbackDef callback);

        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetNextRxPacket(uint pThis, ref uint seqID, ref uint port, ref uint opcode, ref uint error, byte[] data, ref uint len);

        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int GetNextFinishedPacket(uint pThis, ref uint seqID, ref uint port, ref uint opcode, ref uint error, byte[] data, ref uint len);

        [DllImport("UsbDll.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int StartTransaction(uint pThis, uint opcode, uint port, byte[] data, uint len, uint timeout);

        #endregion // Imports

        #region Constants

        /// <summary>
        /// Negative results returned by the wrappers below without calling the native side.
        /// UsbClient.Write treats any negative value as a failure.
        /// </summary>
        public const int ENoInstance = -1;
        public const int ENotConnected = -2;
        public const int EAborted = -2;
        public const int ENoSuchPort = -3;

        /// <summary>
        /// Notification codes the native side passes to LocalCallback.
        /// </summary>
        public const uint USB_NOTIFY_CONNECTED = 0x01000000;
        public const uint USB_NOTIFY_DISCONNECTED = 0x02000000;
        public const uint USB_REPLY_PACKET = 0x03000000;
        public const uint USB_DATA_PACKET = 0x04000000;

        public const uint OP_NOOP = 0x00000000;
        public const uint OP_COMMAND = 0x00000001;
        public const uint OP_BULK_SEND = 0x00000002;
        public const uint OP_READ_COMPLETE = 0x00000003;
        public const uint OP_ERROR = 0x00000099;

        /// <summary>
        /// Transaction opcodes chosen by UsbClient.Write according to chunk size.
        /// </summary>
        public const uint PKT_OP_SIMPLE_SEND = 0x80;
        public const uint PKT_OP_BULK_SEND = 0x81;

        public const int EPKT_BULK_SEND_FAILED = 1;
        public const int EPKT_CMD_SEND_FAILED = 2;
        public const int EPKT_ACK_TIMEOUT = 3;

        #endregion // Constants

        #region Locals

        /// <summary>
        /// Native session handle. A value of 0 means none was created or Close has run, and every
        /// wrapper checks it first.
        /// </summary>
        private uint m_pThis;
        private bool m_connected;
        /// <summary>
        /// Holding the delegate in a field keeps it reachable for as long as the native side may
        /// call it; a delegate passed only as an argument could be collected by the garbage
        /// collector.
        /// </summary>
        private CallbackDef m_pLocalCallback;
        private PublicCallbackDef m_pCallback;

        /// <summary>
        /// Maps port numbers to their clients, one client per port as enforced by
        /// PortObjectFactory.
        /// </summary>
        private Dictionary<ushort, UsbClient> mPortMap;

        #endregion // Locals

        #region Callback

        public delegate void CallbackDef(uint code);

        private void LocalCallback(uint code)
        {
            switch (code)
            {
                case USB_NOTIFY_CONNECTED:
                    this.m_connected = true;
                    break;

                case USB_NOTIFY_DISCONNECTED:
                    this.m_connected = false;
                    // Each client receives the disconnect, so any Write waiting on a reply is
                    // released.
                    foreach (var pair in this.mPortMap)
                    {
                        pair.Value.Callback(USB_NOTIFY_DISCONNECTED, 0, null, 0);
                    }

                    break;

                case USB_REPLY_PACKET:
                {
                    uint seqID = 0;
                    uint port = 0;
                    uint opcode = 0;
                    uint error = 0;
                    byte[] data = new byte[4096];
                    uint len = 4096;

                    // A positive return means a packet was found; 0 means none was pending, and a
                    // negative value is an error such as ENotConnected. The 4096-byte buffer and
                    // len are passed for the native call to fill.
                    int errCode = this.GetNextFinishedPacket(ref seqID, ref port, ref opcode, ref error, data, ref len);
                    if (errCode == 0)
                    {
                        ApplicationLog.Debug("Callback: USB_REPLY_PACKET - no packet found");
                    }
                    else if (errCode < 0)
                    {
                        ApplicationLog.Debug("Callback: USB_REPLY_PACKET - GetNextFinishedPacket failed with " + errCode);
                    }
                    else
                    {
                        UsbClient port_obj = null;
                        if (this.mPortMap.TryGetValue((ushort)port, out port_obj))
                        {
                            // A nonzero native error gets its sign bit set so the client sees a
                            // negative code. For example, error 3 becomes 0x80000003, a negative
                            // int, which UsbClient.Write returns as a failure.
                            port_obj.Callback(USB_REPLY_PACKET, ((error != 0) ? (int)error | unchecked((int)0x80000000) : 0), data, len);
                        }
                        else
                        {
                            ApplicationLog.Debug("Callback: USB_REPLY_PACKET - no item for port " + port);
                        }
                    }
                    // The public callback is invoked even when no packet was found.
                    if (this.m_pCallback != null)
                    {
                        this.m_pCallback(code, seqID, port, opcode, error, data, len);
                    }
                }
                // Returning here keeps the generic notification at the end from firing a second
                // time for this code.
                return;

                case USB_DATA_PACKET:
                {
                    // extract the next available packet.
                    uint seqID = 0;
                    uint port = 0;
                    uint opcode = 0;
                    uint error = 0;
                    byte[] data = new byte[4096];
                    uint len = 4096;

                    int errCode = this.GetNextRxPacket(ref seqID, ref port, ref opcode, ref error, data, ref len);
                    if (errCode == 0)
                    {
                        ApplicationLog.Debug("Callback: USB_DATA_PACKET - no packet found");
                    }
                    else if (errCode < 0)
                    {
                        ApplicationLog.Debug("Callback: USB_DATA_PACKET - GetNextFinishedPacket failed with " + errCode);
                    }
                    else
                    {
                        UsbClient port_obj = null;
                        if (this.mPortMap.TryGetValue((ushort)port, out port_obj))
                        {
                            port_obj.Callback(USB_DATA_PACKET, ((error != 0) ? (int)error | unchecked((int)0x80000000) : 0), data, len);
                        }
                        else
                        {
                            // Data no client claims is logged as ASCII text of its first len
                            // bytes.
                            var dataString = System.Text.Encoding.ASCII.GetString(data).Substring(0, (int)len);
                            try
                            {
                                ApplicationLog.Debug("Callback: USB_DATA_PACKET - no item for port " + port);
                                ApplicationLog.Debug("  Data: <" + dataString + ">");
                            }
                            catch (Exception ex)
                            {
                                ApplicationLog.Error(ex);
                            }
                        }
                    }
                    if (this.m_pCallback != null)
                    {
                        this.m_pCallback(code, seqID, port, opcode, error, data, len);
                    }
                }
                return;
            }

            // Connect, disconnect and any other codes reach the public callback with no packet
            // data.
            if (this.m_pCallback != null)
            {
                this.m_pCallback(code, 0, 0, 0, 0, null, 0);
            }
        }

        public delegate void PublicCallbackDef(uint code, uint seqID, uint port, uint opcode, uint error, byte[] data, uint len);

        #endregion // Callback

        #region Methods

        /// <summary>
        /// Constructor;
        /// m_pThis is the interface the USB dll will be calling
        /// </summary>
        /// <param name="callback">Callbacks methods for when message recieved</param>
        public UsbInterface(PublicCallbackDef callback)
        {
            // The native session is created here, but no callback is registered until StartUSB, so
            // no connect notification arrives before then.
            this.m_pCallback = callback;
            this.m_pLocalCallback = this.LocalCallback;
            this.mPortMap = new Dictionary<ushort, UsbClient>();
            this.m_pThis = CreateUSB();
        }

        public void StartUSB()
        {
            if (this.m_pThis != 0)
            {
                SetCallback(this.m_pThis, this.m_pLocalCallback);
            }
        }

        /// <summary>
        /// Returns null when the port already has a client, so callers must check the result.
        /// </summary>
        public UsbClient PortObjectFactory(ushort port)
        {
            UsbClient ret = null;
            if (this.mPortMap.TryGetValue(port, out ret))
            {
                ApplicationLog.Debug("PortObjectFactory: already has object for port " + port);
                return null;
            }

            ret = new UsbClient(port, this);
            this.mPortMap.Add(port, ret);
            return ret;
        }

        /// <summary>
        /// Only unregisters the client and does not wake a waiting Write; UsbClient.Close releases
        /// the waiter before calling this.
        /// </summary>
        public int DestroyPortObject(ushort port)
        {
            UsbClient ret = null;
            if (!this.mPortMap.TryGetValue(port, out ret))
            {
                ApplicationLog.Debug("PortObjectFactory: no object for port " + port);
                return ENoSuchPort;
            }

            this.mPortMap.Remove(port);
            return 0;
        }

        public void Close()
        {
            // Zeroing the handle makes repeated calls, including the one from the finalizer, do
            // nothing.
            if (this.m_pThis != 0)
            {
                DestroyUSB(this.m_pThis);
                this.m_pThis = 0;
                this.m_pCallback = null;
                this.m_pLocalCallback = null;
            }
        }

        ~UsbInterface()
        {
            this.Close();
        }

        public bool IsConnected()
        {
            return this.m_connected;
        }

        /// <summary>
        /// Each wrapper returns ENoInstance without a session, and ENotConnected before the
        /// connected notification or after a disconnect. Otherwise it returns the native result.
        /// </summary>
        public int StartTransaction(uint opcode, uint port, byte[] data, uint len, uint timeout)
        {
            if (this.m_pThis == 0)
            {
                return ENoInstance;
            }

            if (!this.m_connected)
            {
                return ENotConnected;
            }

            return StartTransaction(this.m_pThis, opcode, port, data, len, timeout);
        }

        public int GetNextRxPacket(ref uint seqID, ref uint port, ref uint opcode, ref uint error, byte[] data, ref uint len)
        {
            if (this.m_pThis == 0)
            {
                return ENoInstance;
            }

            if (!this.m_connected)
            {
                return ENotConnected;
            }

            return GetNextRxPacket(this.m_pThis, ref seqID, ref port, ref opcode, ref error, data, ref len);
        }

        public int GetNextFinishedPacket(ref uint seqID, ref uint port, ref uint opcode, ref uint error, byte[] data, ref uint len)
        {
            if (this.m_pThis == 0)
            {
                return ENoInstance;
            }

            if (!this.m_connected)
            {
                return ENotConnected;
            }

            return GetNextFinishedPacket(this.m_pThis, ref seqID, ref port, ref opcode, ref error, data, ref len);
        }

        #endregion // Methods
    }
}
