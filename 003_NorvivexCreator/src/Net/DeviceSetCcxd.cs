/*
 * Specialises the device set for the CC1D, CC2D and CC3D family. New devices are created through
 * IDEForm in ControlSpace mode. The per-device scan check reads gateway information from the
 * hardware and drops devices whose gateway mask differs from the project's. Out-of-date devices in
 * Betacon mode are added to the error count and produce go-online error messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Net
{
    [SuppressMessage( "ReSharper", "EmptyGeneralCatchClause" )]
    public class DeviceSetCcxd : DeviceSet<Ccxd>
    {
        /// <summary>
        /// Out-of-date devices running in Betacon mode; both GetErrorCount and OtherErrorMessages
        /// use this list.
        /// </summary>
        private IEnumerable<Ccxd> CantGoOnlineDevices
        {
            get { return OutOfDate.Values.Where( x => x.BetaconMode == BetaconMode.Betacon ); }
        }

        private static readonly Define.DeviceTypes[] _supported =
            {
                Define.DeviceTypes.CC1D,
                Define.DeviceTypes.CC2D,
                Define.DeviceTypes.CC3D,
            };
        /// <summary>
        /// Maps CC1D, CC2D and CC3D to 0, 1 and 2 for CreateCcxd; any other type gives -1.
        /// </summary>
        private static int CcxdTypeNumber( Define.DeviceTypes deviceType )
        {
            switch ( deviceType )
            {
                case Define.DeviceTypes.CC1D: return 0;
                case Define.DeviceTypes.CC2D: return 1;
                case Define.DeviceTypes.CC3D: return 2;
                default: return -1;
            }
        }
        protected override Ccxd CreateConfigSWDevice( ScanResult newHardware, int projectMask, out bool bContinue )
        {
            int ccxdType = CcxdTypeNumber( newHardware.DeviceType );
            bContinue = false;
            Ccxd ccxd = IDEForm.Instance.CreateCcxd( ccxdType, BetaconMode.ControlSpace);
            if ( ccxd != null )
            {
                // A false result from the device's own setup yields null, with bContinue as that
                // setup left it.
                if ( !ccxd.CreateConfigSWDevice( newHardware, projectMask, out bContinue ) )
                {
                    return null;
                }
                return ccxd;
            }
            bContinue = false;
            return ccxd;
        }
        protected override Ccxd CreateInstance( ScanResult newHardware )
        {
            return IDEForm.Instance.CreateCcxd( CcxdTypeNumber( newHardware.DeviceType ), BetaconMode.ControlSpace );
        }
        protected override Define.DeviceTypes[] DeviceTypes { get { return _supported; } }
        protected override ScanNetworkDeviceResult ScanNetworkDevice( Ccxd device, ScanInfo scanInfo, Action<string> logMessage )
        {
            // A duplicated address stays in New without the device being contacted.
            if ( scanInfo.IsDuplicatedAddress( device.IPAddress ) )
            {
                return ScanNetworkDeviceResult.OK;
            }

            // Only firmware at 1.119 or above is queried for gateway info; older devices are
            // judged on the mask they already hold.
            if ( Utility.GetFwVersionFromString( device.FirmVersion ) >= 1.119 )
            {
                try
                {
                    device.ConnectIndirect();
                    device.ReceiveGatewayInfo();
                }
                catch ( Exception e )
                {
                    logMessage( e.ToString() );
                }
                finally
                {
                    // Disconnect runs whether or not the query failed, and a failure is only
                    // logged, so the mask check below still runs.
                    device.Disconnect();
                }
            }
            // A mismatched mask makes ScanNetwork remove the device from New.
            if ( device.GatewayMask != IDEForm.Instance.ProjectGatewayMask )
            {
                return ScanNetworkDeviceResult.RemoveDevice;
            }
            
            return ScanNetworkDeviceResult.OK;
        }

        public DeviceSetCcxd( float x, float y )
            : base( x, y )
        {
        }
        public override int GetErrorCount( bool fromGoOnline )
        {
            return base.GetErrorCount( fromGoOnline ) + CantGoOnlineDevices.Count();
        }
        public static bool IsCcxdType( Define.DeviceTypes type )
        {
            return _supported.Contains( type );
        }
        public override void OtherErrorMessages( List<string> output, ref int warningCount )
        {
            foreach ( Ccxd ccxd in CantGoOnlineDevices )
            {
                ccxd.GetGoOnlineError( null, output, ref warningCount );
            }
        }
    }
}
