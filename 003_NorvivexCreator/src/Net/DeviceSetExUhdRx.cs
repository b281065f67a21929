/*
 * Specialises the device set for the single EXUHDRX type, creating devices through IDEForm. Its
 * per-device scan check runs the device's own network scan. When that scan throws, the user is
 * asked whether to abort, retry or ignore, and the answer becomes the result ScanNetwork acts on.
 * No case of this check returns RemoveDevice, so every device checked here stays in New.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Net
{
    [SuppressMessage( "ReSharper", "EmptyGeneralCatchClause" )]
    public class DeviceSetExUhdRx : DeviceSet<AVDecoder>
    {
        private static readonly Define.DeviceTypes[] _supported = { Define.DeviceTypes.EXUHDRX };
        protected override AVDecoder CreateConfigSWDevice( ScanResult newHardware, int projectMask, out bool bContinue )
        {
            bContinue = false;
            AVDecoder exUhdRx = IDEForm.Instance.CreateExUhdRx();
            if( exUhdRx != null )
            {
                // A failed device setup returns null, and bContinue is whatever that setup
                // reported.
                if ( !exUhdRx.CreateConfigSWDevice( newHardware, projectMask, out bContinue ) )
                {
                    return null;
                }
                return exUhdRx;
            }
            bContinue = false;
            return exUhdRx;
        }
        protected override AVDecoder CreateInstance( ScanResult newHardware )
        {
            return IDEForm.Instance.CreateExUhdRx();
        }
        protected override Define.DeviceTypes[] DeviceTypes
        {
            get { return _supported; }
        }
        protected override ScanNetworkDeviceResult ScanNetworkDevice( AVDecoder device, ScanInfo scanInfo, Action<string> logMessage )
        {
            // A duplicated address is reported OK without scanning the device.
            if ( scanInfo.IsDuplicatedAddress( device.IPAddress ) )
            {
                return ScanNetworkDeviceResult.OK;
            }
            // On failure, a value above 1 is decremented and retried without asking, exactly 1
            // cancels, and 0, its starting value, shows the dialog.
            int numTries = 0;
            while( true )
            {
                DialogResult response = DialogResult.None;
                try
                {
                    // A false return from the device's scan cancels the whole network scan.
                    if ( !device.InternalDeviceScanNetwork( scanInfo ) )
                    {
                        return ScanNetworkDeviceResult.Cancel;
                    }
                }
                catch ( Exception e )
                {
                    ApplicationLog.Debug( e.ToString() );
                    logMessage( e.ToString() );
                    // The connection is closed before any retry or prompt.
                    device.Disconnect();

                    if ( numTries > 1 )
                    {
                        numTries--;
                        IDEForm.Instance.Refresh();
                        continue;

                    }
                    if ( numTries == 1 )
                    {
                        IDEForm.Instance.Refresh();
                        return ScanNetworkDeviceResult.Cancel;
                    }
                    if ( numTries == 0 )
                    {
                        string r =
                            IDEForm.Instance.ShowDeviceCommunicationErrorDlg(
                                device.LabelString,
                                String.Format( "A communication error occurred while gathering device scan information from '{0}' (Type '{1}', IP Address {2}).",
                                device.LabelString, device.TitleString, device.IPAddress ),
                                "Choose Abort to stop the scan process.\n" +
                                "Choose Retry to try again with this device.\n" +
                                "Choose Ignore to continue with other devices. If you choose Ignore some device information may not be available.",
                                "Abort",
                                "Ignore",
                                true,
                                "Retry" );

                        // Any answer other than Ignore or Retry, including an unexpected string,
                        // is treated as Abort.
                        if ( r == "Ignore" )
                        {
                            response = DialogResult.Ignore;
                        }
                        else if ( r == "Retry" )
                        {
                            response = DialogResult.Retry;
                        }
                        else
                        {
                            response = DialogResult.Abort;
                        }
                    }
                    IDEForm.Instance.Refresh();
                    // Retry repeats the device scan and Abort cancels; Ignore falls through to
                    // break and reports OK, keeping the device in New.
                    if ( response == DialogResult.Retry )
                    {
                        continue;
                    }
                    if ( response == DialogResult.Abort )
                    {
                        return ScanNetworkDeviceResult.Cancel;
                    }
                }//End Catch
                break;
            }
            return ScanNetworkDeviceResult.OK;
        }

        public DeviceSetExUhdRx( float x, float y )
            : base( x, y )
        {
        }
    }
}
