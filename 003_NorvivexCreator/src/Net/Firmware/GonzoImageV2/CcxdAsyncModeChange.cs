using System;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Net.Firmware.GonzoImageV2
{
    /// <summary>
    /// Switches one control panel (CC-xD, found by the handle that the scan gave it) to the
    /// Betacon or ControlSpace mode; the panel reboots after the change.
    /// </summary>
    public class CcxdAsyncModeChange : AsyncUpdate
    {
        /// <summary>
        /// How the change ended; ErrorMessage is null when it succeeded.
        /// </summary>
        public class CcxdResult : Result
        {
            public CcxdResult(Status status, string errorMessage) : base(status)
            {
                ErrorMessage = errorMessage;
            }

            public string ErrorMessage { get; private set; }
        }

        private readonly uint _hdev;
        private readonly BetaconMode _mode;

        public CcxdAsyncModeChange(uint hdev, BetaconMode mode)
        {
            _hdev = hdev;
            _mode = mode;
        }

        public override Result Update()
        {
            Ccxd panel = IDEForm.Instance.GetAbstractNodes<Ccxd>().FirstOrDefault(x => x.DeviceID == _hdev);
            if (panel == null)
            {
                return new CcxdResult(Status.Failed, "Mode change failed.  Device " + _hdev + " not found.");
            }

            try
            {
                string error = panel.ChangeDeviceBetaconMode(_mode).Result;
                return new CcxdResult(error == null ? Status.Succeeded : Status.Failed, error == null ? null : panel.LabelString + ": " + error);
            }
            catch (Exception ex)
            {
                return new CcxdResult(Status.Failed, panel.LabelString + ": " + ex.Message);
            }
        }
    }
}
