/*
 * Tracks network devices of one family while scan results are reconciled with the project's nodes.
 * DeviceList<T> holds a list with no nulls or repeats. DeviceSet<T> keeps four of them: Unmatched
 * project devices not yet seen, New devices found or created from scan results, Matched devices
 * tied to hardware, and OutOfDate devices whose firmware is below the project's compatible
 * version. SetUnmatchedFromGlobalAbstract seeds Unmatched from the project. ResolveUnmatched and
 * the create and add methods then move devices between the lists and place new ones in the project
 * view. Subclasses supply device creation, the supported types and the per-device check that
 * ScanNetwork applies to New.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.LegoLib;

using Northwoods.Go;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// Keeps devices in insertion order with no nulls or repeats, as decided by the element type's
    /// equality; Values is exposed only as an IEnumerable while edits go through the backing List.
    /// </summary>
    public class DeviceList<T> where T : VersionedNetworkDevice
    {
        /// <summary>
        /// Casts back to the List that Values holds, since both the constructor and Set assign a
        /// List&lt;T&gt;.
        /// </summary>
        private List<T> ValuesList { get { return Values as List<T>; } }
        /// <summary>
        /// Null and already present values are ignored, so repeated adds from different scan paths
        /// leave one entry.
        /// </summary>
        public void Add( T value )
        {
            if ( value == null || Values.Contains( value ) ) { return; }
            ValuesList.Add( value );
        }
        public IEnumerable<VersionedNetworkDevice> BaseValues
        {
            get { return Values.Select( x => (VersionedNetworkDevice)x ); }
        }
        public bool Contains( T value )
        {
            return Values.Contains( value );
        }
        public void Remove( T value )
        {
            if ( value == null || !Values.Contains( value ) ) { return; }
            ValuesList.Remove( value );
        }
        public void RemoveAll()
        {
            ValuesList.Clear();
        }
        public int ValuesCount
        {
            get { return ValuesList.Count; }
        }
        public IEnumerable<T> Values { get; private set; }
        public DeviceList()
        {
            Values = new List<T>();
        }
        public void Set( IEnumerable<T> values )
        {
            // Replaces the contents with a copy of the sequence, so a lazy query such as
            // FilterUnmatched's Where is evaluated once here; null gives an empty list.
            Values = values == null ? new List<T>() : values.ToList();
        }
        public void SetFromGlobalAbstract()
        {
            // Reloads the list from the project nodes of type T that IDEForm returns.
            Set( IDEForm.Instance.GetAbstractNodes<T>() );
        }
    }


    public abstract class DeviceSet<T> : IDeviceSet where T : VersionedNetworkDevice
    {
        /// <summary>
        /// ScanNetwork's reaction to each subclass check: OK keeps the device, RemoveDevice drops
        /// it from New, Cancel stops the whole scan.
        /// </summary>
        protected enum ScanNetworkDeviceResult { Cancel, OK, RemoveDevice };
        /// <summary>
        /// bContinue set to true makes CreateConfigSwDevicesMatchingHWdevices skip the hardware and
        /// report success without registering a device.
        /// </summary>
        protected abstract T CreateConfigSWDevice( ScanResult newHardware, int projectMask, out bool bContinue );
        protected abstract T CreateInstance( ScanResult newHardware );
        protected abstract Define.DeviceTypes[] DeviceTypes { get; }
        protected abstract ScanNetworkDeviceResult ScanNetworkDevice( T device, ScanInfo scanInfo, Action<string> logMessage );

        /// <summary>
        /// Shared tail of the add paths: records the device as matched unless going online, then
        /// flags old firmware.
        /// </summary>
        private bool AddNetworkDevice( VersionedNetworkDevice device, bool fromGoOnline, string firmVersion )
        {
            T networkDevice = device as T;
            if ( networkDevice == null ) { return false; }

            if ( !fromGoOnline )
            {
                Matched.Add( networkDevice );
            }

            try
            {
                // Strips every 'v' before parsing, e.g. 'v1.25' gives 1.25; a blank version counts
                // as 0.0, so it is out of date whenever the compatible version is above zero.
                double curfirmVersion = string.IsNullOrWhiteSpace( firmVersion ) ? 0.0 : double.Parse( firmVersion.Replace( "v", "" ) );

                if ( curfirmVersion < IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Compatible<T>() )
                {
                    OutOfDate.Add( networkDevice );
                }
            }
            catch ( Exception e )
            {
                // An unparsable version is only logged; the device stays in Matched, is not
                // flagged out of date, and the method still returns true.
                ApplicationLog.Error( e );
            }
            return true;
        }
        private bool AddNetworkDevice( VersionedNetworkDevice device, bool fromGoOnline, ScanResult newHardware )
        {
            return AddNetworkDevice( device, fromGoOnline, newHardware.BuildVersion );
        }
        private void InitializeIpandMac( bool fromGoOnline, bool fullScan, ScanInfo scanInfo,
                                            ScanResult newHardware, NetworkDevice device )
        {
            if ( fullScan )
            {
                // Only a full scan records a changed IP; the MAC is copied from the hardware in
                // every case.
                if ( device.IPAddress != newHardware.IPAddress )
                    device.SetOutOfNetworkIP( newHardware.IPAddress );
            }
            device.MacAddress = newHardware.MacAddress;
        }
        private void MakeDeviceVisibleInProjectView( NetworkDevice device, bool fromGoOnline )
        {
            if ( !fromGoOnline )
            {
                // Lays devices out left to right: a device placed at (100, 50) with width 80 moves
                // the next location to (190, 50).
                device.Location = NextLocation.Value;
                NextLocation.Value = new PointF( NextLocation.Value.X + device.Width + 10, NextLocation.Value.Y );
                IDEForm.Instance.ProjectView.GraphDoc.Add( device );
                device.CreateAutomaticAssociation();
            }
        }
        /// <summary>
        /// With notNew false the device enters New first; if New already holds one with the same IP
        /// and MAC, true is returned at once, skipping placement and the matched and firmware steps
        /// so it is not added twice.
        /// </summary>
        public bool AddNetworkDevice( VersionedNetworkDevice device, bool fromGoOnline, bool notNew )
        {
            T networkDevice = device as T;
            if ( networkDevice == null ) { return false; }

            if ( !notNew )
            {
                if ( New.Values.FirstOrDefault( x => device.IPAddress == x.IPAddress && device.MacAddress == x.MacAddress ) != null )
                {
                    return true;
                }
                New.Add( networkDevice );
                MakeDeviceVisibleInProjectView( device, fromGoOnline );
            }
            return AddNetworkDevice( device, fromGoOnline, device.FirmVersion );
        }
        public IEnumerable<Define.DeviceTypes> AssociatedTypes
        {
            get { return DeviceTypes; }
        }
        public bool CanGoOnline
        {
            // All is true for an empty Unmatched list, so a set with no outstanding project
            // devices does not block going online.
            get { return Unmatched.Values.All( x => x.ReadyToGoOnline ); }
        }
        public bool CreateConfigSwDevicesMatchingHWdevices( bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask  )
        {
            return CreateConfigSwDevicesMatchingHWdevices( fromGoOnline, fullScan, scanInfo, newHardware, projectMask, false );
        }
        public bool CreateConfigSwDevicesMatchingHWdevices( bool fromGoOnline, bool fullScan, ScanInfo scanInfo, ScanResult newHardware, int projectMask, bool isReconnect )
        {
            bool shouldContinue;
            T device = default(T);
            if ( isReconnect )
            {
                // Reconnect reuses the project node whose MAC equals the scanned one instead of
                // creating a device; the cast gives null when that node is not a T or none is
                // found.
                device = IDEForm.Instance.GetAbstractNodes<NetworkNode>().FirstOrDefault( node => node.MacAddress != null && node.MacAddress.Equals( newHardware.MacAddress ) ) as T;
                shouldContinue = false;
            }
            else
            {
                device = CreateConfigSWDevice( newHardware, projectMask, out shouldContinue );
            }
            // The subclass asked to skip this hardware, which still counts as success.
            if ( shouldContinue )
            {
                return true;
            }
            New.Add( device );
            // A reused node keeps its own address and place in the view, so only newly created
            // devices get them.
            if ( !isReconnect )
            {
                InitializeIpandMac( fromGoOnline, fullScan, scanInfo, newHardware, device );
                MakeDeviceVisibleInProjectView( device, fromGoOnline );
            }
            
            return AddNetworkDevice( device, fromGoOnline, newHardware );
        }
        public DeviceSet( float x, float y )
        {
            Matched = new DeviceList<T>();
            New = new DeviceList<T>();
            NextLocation = new NextPoint( x, y );
            OutOfDate = new DeviceList<T>();
            Unmatched = new DeviceList<T>();
        }
        public void FilterUnmatched( IEnumerable<string> projectAddresses )
        {
            // Keeps only unmatched devices whose IP appears in projectAddresses.
            Unmatched.Set( Unmatched.Values.Where( x => projectAddresses.Contains( x.IPAddress ) ) );
        }
        public IEnumerable<VersionedNetworkDevice> GenericMatched { get { return Matched.BaseValues; } }
        public IEnumerable<VersionedNetworkDevice> GenericNew { get { return New.BaseValues; } }
        public IEnumerable<VersionedNetworkDevice> GenericUnmatched { get { return Unmatched.BaseValues; } }
        public virtual int GetErrorCount( bool fromGoOnline )
        {
            // Going online also counts every New device as an error, e.g. 2 unmatched and 3 new
            // give 5 when going online but 2 for a scan.
            return Unmatched.ValuesCount + (fromGoOnline ? New.ValuesCount : 0);
        }
        public bool HasMatched { get { return 0 < Matched.ValuesCount; } }
        public bool HasNew { get { return 0 < New.ValuesCount; } }
        /// <summary>
        /// Creates a device for the hardware and adds it to New, without placing it in the view or
        /// checking its firmware.
        /// </summary>
        public VersionedNetworkDevice MakeNew( ScanResult newHardware )
        {
            T device = CreateInstance( newHardware );
            New.Add( device );
            return device;
        }
        public DeviceList<T> Matched { get; private set; }
        public DeviceList<T> New { get; private set; }
        public NextPoint NextLocation { get; private set; }
        public void OnOverlayDownload()
        {
            // Offers to retarget unmatched project devices to scanned addresses; it runs only when
            // both lists have entries.
            if ( Unmatched.ValuesCount > 0 && New.ValuesCount > 0 )
            {

                foreach ( T scandevice in New.Values )
                {
                    // The snapshot is rebuilt for each scanned device, so a device moved to
                    // Matched earlier is not offered again and Remove does not disturb the loop
                    // over the array.
                    AbstractNode[] ordered = Unmatched.Values.ToArray();
                    ordered = IDEForm.GetOrderedDsPs( ordered );

                    for ( int i = 0; i < ordered.Length; i++ )
                    {
                        var device = (T)ordered[i];
                        if ( device == scandevice || !device.PossibleScanMatch( scandevice ) ) { continue; }
                        string title = "Scanned IP: " + scandevice.AddressIndex + " not found in project file.";
                        // Yes rewrites the project device's IP and moves it to Matched, then goes
                        // on to the next scanned device; No tries the next candidate.
                        if ( MessageBox.Show( "Change IP of " + device.LabelString + " in project file from " + device.AddressIndex + " to " + scandevice.AddressIndex + "? \n If No, online connection will not be established.", title, MessageBoxButtons.YesNo ) == DialogResult.Yes )
                        {
                            IDEForm.Instance.SetIPAddressFromIndex( device, scandevice.AddressIndex );
                            Unmatched.Remove( device );
                            Matched.Add( device );
                            break;
                        }
                    }
                }
            }
        }
        public virtual void OtherErrorMessages( List<string> output, ref int warningCount ) { }
        public DeviceList<T> OutOfDate { get; private set; }
        public void RemoveMatched( VersionedNetworkDevice device )
        {
            // A device that is not a T becomes null here, which Remove ignores.
            Matched.Remove( device as T );
        }
        public void RemoveUnmatched()
        {
            Unmatched.RemoveAll();
        }
        public bool ScanNetwork( ScanInfo scanInfo, Action<string> logMessage )
        {
            // Iterates a copy so that RemoveDevice results can edit New during the loop.
            foreach ( T newDevice in New.Values.ToArray() )
            {
                switch ( ScanNetworkDevice( newDevice, scanInfo, logMessage ) )
                {
                    case ScanNetworkDeviceResult.OK: break;//do nuthin
                    case ScanNetworkDeviceResult.Cancel: return false; //stop
                    case ScanNetworkDeviceResult.RemoveDevice:
                        New.Remove( newDevice );
                        break;
                    default: return false; //should not happen
                }
            }
            //Do not remove unmatched, as we expect them at GoOnline. For scan only we check again when done. 
            return true;
        }
        public void SetUnmatchedFromGlobalAbstract()
        {
            Unmatched.SetFromGlobalAbstract();
        }

        /// <summary>
        /// Matches on device type and IP only; the MAC is filled in only when the project device
        /// has none.
        /// </summary>
        public bool ResolveUnmatched( ScanResult result )
        {
            foreach ( T device in Unmatched.Values )
            {
                if ( device.DeviceType == result.DeviceType && device.IPAddress == result.IPAddress )
                {
                    device.FirmVersion = result.BuildVersion;
                    // Returning right after Remove ends the foreach, which would otherwise fail on
                    // a list changed during enumeration.
                    Unmatched.Remove( device );
                    Matched.Add( device );
                    if ( device.MacAddress == null ) { device.MacAddress = result.MacAddress; }
                    // A missing build version is treated as out of date; otherwise the same
                    // 'v'-stripped comparison as AddNetworkDevice applies.
                    if ( result.BuildVersion == null )
                    {
                        OutOfDate.Add( device );
                    }
                    else
                    {
                        try
                        {
                            if ( double.Parse( result.BuildVersion.Replace( "v", "" ) ) < IDEForm.Instance.ProjectConfiguration.ApplicationInfo.Compatible<T>() )
                            {
                                OutOfDate.Add( device );
                            }
                        }
                        catch ( Exception e )
                        {
                            ApplicationLog.Error( e );
                        }
                    }
                    return true;
                }
            }
            // With no unmatched hit, reports whether hardware with the same type, IP and MAC is
            // already matched.
            return Matched.Values.Any( x => DeviceSetHelper.TestForMatch( x, result ) );
        }

        public void TryOrphanUnmatchedDevices()
        {
            foreach ( T device in Unmatched.Values )
            {
                device.TryOrphanDevice();
            }
        }

        public DeviceList<T> Unmatched { get; private set; }
    }
}
