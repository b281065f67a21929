using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;

using Norvivex.Chimera.Desktop.Common;
using Norvivex.Chimera.Desktop.Protocol.Device;
using Norvivex.Chimera.Desktop.Protocol;
using Norvivex.Chimera.General;
using Norvivex.Creator.General;
using Norvivex.Creator.IO;
using Norvivex.Creator.Models;
using Norvivex.Creator.Nodes.Accessories;
using Norvivex.Creator.Nodes.Amplifiers;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.DSP;
using Norvivex.Creator.Nodes.Inputs;
using Norvivex.Creator.Nodes.PSTN;
using Norvivex.Creator.Nodes.Sounds;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using Norvivex.Creator.Whiz;
using Norvivex.Creator.iPhoneControlApp;
using Norvivex.Server.Database.Protobuf;
using Norvivex.Server.Database;
using Norvivex.Storage.Protobuf.System;
using Northwoods.Go;
using Newtonsoft.Json;
using Norvivex.Wiz.Model.Settings;

namespace Norvivex.Creator.Views
{
    /// <summary>
    /// Cdecl must match the calling convention of the native code that calls back into this
    /// delegate; a managed instance handed to native code has to stay referenced for as long as
    /// native code may call it, or it can be collected.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int ProgressDelegate(uint dev, int stage, int percent);
}
