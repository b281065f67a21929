/*
 * Defines a Cdecl callback type native code can call with an unsigned device value, a stage and a
 * percent, returning an int.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.PSTN;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using Northwoods.Go;
using Newtonsoft.Json;

namespace Norvivex.Creator.Views
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int ProgressDelegate(uint dev, int stage, int percent);
}
