/*
 * Adds an auto-volume node whose context menu opens a modal calibration dialog, and runs the
 * device calibration steps that the dialog drives over the document's shared TCP connection. Each
 * step runs on its own thread. It suspends level monitoring, sends an execute request whose
 * progress strings are forwarded to the dialog, fetches the result into the Calibration1 or
 * Calibration2 property, and resumes monitoring. CalibrationCancelFlg and m_CalibrationThread are
 * shared with CalibrationCancel, which cancels the pending send, waits for the running step to end
 * and then sends a suspend request.
 */
using System;
using Northwoods.Go;
using System.Windows.Forms;
using Norvivex.Creator.Properties;
using System.Threading;

using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.Net;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// This class materialize the Autovolume class
    /// </summary>
    public class AutoVolume : SPModuleNode
    {
        /// <summary>
        /// Limits captured by CalibrationProofreading for its worker thread to send.
        /// </summary>
        int maxLimit;
        int minLimit;
        /// <summary>
        /// Set by ShowSetupDialog; the progress callback writes to it, so the dialog must exist
        /// before a calibration step reports progress.
        /// </summary>
        Norvivex.Creator.Forms.Calibration m_CalibrationForm = null;
        /// <summary>
        /// Set true by each calibration thread on every ending path after its connection check, and
        /// reset to false by CalibrationCancel before it waits.
        /// </summary>
        bool CalibrationCancelFlg = false;
        /// <summary>
        /// Holds only the most recently started calibration thread, which is the one
        /// CalibrationCancel waits for.
        /// </summary>
        Thread m_CalibrationThread = null;
        int samples;

        public AutoVolume()
        {
            this.Kind = NodeKind.SpToolKit_Node;
            samples = 0;
        }

        protected override void InitProperties()
        {
            base.InitProperties();
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new AutoVolumeForm(this);
        }

        /// <summary>
        /// Stores the limits as strings in the default bank's minLevel and maxLevel properties,
        /// with no change source.
        /// </summary>
        public void SetLimitValue(string minLimit, string maxLimit)
        {
            this.SetPropertyValue(DefaultBankName, "minLevel", minLimit, null);
            this.SetPropertyValue(DefaultBankName, "maxLevel", maxLimit, null);
        }

        /// <summary>
        /// SetPropertyValue
        /// </summary>
        /// <param name="bankName">BankName</param>
        /// <param name="propName">PropertyName</param>
        /// <param name="value">Value</param>
        /// <param name="changeBy">Change By</param>
        protected override void SetPropertyValue(string bankName, string propName, object value, object changeBy)
        {
            base.SetPropertyValue(bankName, propName, value, changeBy);
        }

        /// <summary>
        /// Default node context menu for the auto volume node
        /// </summary>
        /// <param name="view">Go View</param>
        /// <returns>Context Menu </returns>
        public override ContextMenu CreateDefaultContextMenu(GoView view)
        {
            ContextMenu cMenu = base.CreateDefaultContextMenu(view);
            MenuItem menuItem;

            // Create auto volume MenuItem
            menuItem = new MenuItem("Auto Volume Setup",
                new EventHandler(OnAutoVolumeSetup));

            // The setup item is appended after the base menu's items.
            cMenu.MenuItems.Add(menuItem);
        
            return cMenu;
        }

        private void OnAutoVolumeSetup(object sender, EventArgs e)
        {
            // Calibration needs a live device link, so the dialog is not shown while offline.
            if (!GraphDoc.IsConnectedToDevice)
            {
                MessageBox.Show("Please Online Mode");
                return;
            }

            ShowSetupDialog();
        }

        public void ShowSetupDialog()
        {

            m_CalibrationForm = new Norvivex.Creator.Forms.Calibration(this);
            m_CalibrationForm.setAgcNode(this);

            // ShowDialog blocks until the dialog closes, so the two calls after it run only once
            // it has closed.
            m_CalibrationForm.ShowDialog();
            m_CalibrationForm.BringToFront();
            m_CalibrationForm.Activate();
        }

        /// <summary>
        /// IsCalibrated
        /// </summary>
        /// <param name="tcpConnection"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        public bool IsCalibrated(CreatorTcpClient tcpConnection, GraphDoc doc)
        {
            bool ret = false;

            // Send to Board.
            if (tcpConnection.Connected == false)
            {
                return ret;
            }

            Command command = Command.AutoVolumeInfoReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";

            ActionMessage actionMessage = tcpConnection.Send(command);

            if (actionMessage == null || actionMessage.Command.Parameters == null)
            {
                return ret;
            }

            // Only the presence of reply parameters is checked and their content is only logged,
            // so any reply with non-null parameters counts as calibrated.
            string bParameters = actionMessage.Command.Parameters;
            Console.WriteLine("AutoVolumeINFO: " + bParameters);

            ret = true;

            return ret;
        }

        public bool CalibrationPlayAnalyze()
        {
            // Returns at once; the result arrives later in the node's Calibration1 property, and
            // progress goes to the dialog.
            Thread newThread = new Thread(new ThreadStart(CalibrationPlayAnalyzeThread));
            newThread.Name = "CalibrationPlayAnalyzeThread";
            newThread.Start();
            m_CalibrationThread = newThread;
            return true;
        }

		private void CalibrationPlayAnalyzeThread()
        {
            // When this connection is down the step ends without setting the flag, and
            // CalibrationCancel then stops waiting once the thread is no longer alive.
            CreatorTcpClient tcpConnection = GraphDoc.SOCKET;

            // Send to Board.
            if (tcpConnection.Connected == false)
            {
                return;
            }

            // Level monitoring is suspended during calibration and resumed on every path that
            // ends it after this point.
            tcpConnection.SuspendMonitoring();

            // For a device name of AGC1 the request parameters become MODULE=AGC1;STEP=1;TIME=10;.
            Command command = Command.AutoVolumeExecReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";
            command.Parameters += "STEP=1;";
            command.Parameters += "TIME=10;";

            // Progress strings reported during this send go to CallBack_CalibrationPlayAnalyze,
            // which forwards them to the dialog.
            ActionMessage actionMessage = tcpConnection.Send(command, new SendEventHandler(CallBack_CalibrationPlayAnalyze));
            if (actionMessage == null || actionMessage.Command.Parameters == null)
            {
                tcpConnection.ResumeMonitoring();
                CalibrationCancelFlg = true;
                return;
            }

            string bParameters = actionMessage.Command.Parameters;
            Console.WriteLine("AutoVolumePlayAnalyze: " + bParameters);

            // A reply of exactly CANCEL ends the step without fetching a calibration result.
            if (actionMessage.Command.Parameters == "CANCEL")
            {
                tcpConnection.ResumeMonitoring();

                CalibrationCancelFlg = true;
                return;
            }

            command = Command.AutoVolumeGetCalibrationReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";
            command.Parameters += "STEP=1;";

            actionMessage = tcpConnection.Send(command);
            if (actionMessage == null || actionMessage.Command.Parameters == null)
            {
                tcpConnection.ResumeMonitoring();
                CalibrationCancelFlg = true;
                return;
            }

            bParameters = actionMessage.Command.Parameters;
            // The raw reply is stored unparsed as the node's Calibration1 property.
            this["Calibration1"] = bParameters;

            Console.WriteLine("AutoVolumePlayAnalyze CalibrationReq: " + bParameters);

            tcpConnection.ResumeMonitoring();

            // Setting the flag last lets a waiting CalibrationCancel continue.
            CalibrationCancelFlg = true;
        }

        /// <summary>
        /// Calibration progress call back.
        /// </summary>
        /// <param name="str"></param>
        public void CallBack_CalibrationPlayAnalyze(string str)
        {
            Console.WriteLine("CallBack_CalibrationPlayAnalyze:" + str);

            // This throws if no dialog has been created through ShowSetupDialog.
            m_CalibrationForm.updateCalibrationDialog(str);
        }


        public bool CalibrationProofreading(int iMax, int iMin)
        {
            // The limits are stored before the thread starts so that the thread reads these
            // values.
            maxLimit = iMax;
            minLimit = iMin;

            Thread newThread = new Thread(new ThreadStart(CalibrationProofreadingThread));
            newThread.Name = "CalibrationProofreadingThread";
            newThread.Start();
            m_CalibrationThread = newThread;

            return true;
        }

        public void CalibrationProofreadingThread()
        {
            CreatorTcpClient tcpConnection = GraphDoc.SOCKET;

            // Send to Board.
            if (tcpConnection.Connected == false)
            {
                return;
            }

            tcpConnection.SuspendMonitoring();

            Command command = Command.AutoVolumeExecReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";
            command.Parameters += "STEP=2;";
            // Integers are written in decimal, so iMax -10 and iMin -40 give MAX=-10;MIN=-40;.
            command.Parameters += "MAX=" + maxLimit + ";";
            command.Parameters += "MIN=" + minLimit + ";";

            ActionMessage actionMessage = tcpConnection.Send(command, new SendEventHandler(CallBack_CalibrationPlayAnalyze));
            if (actionMessage == null || actionMessage.Command.Parameters == null)
            {
                tcpConnection.ResumeMonitoring();
                CalibrationCancelFlg = true;
                return;
            }

            string bParameters = actionMessage.Command.Parameters;
            Console.WriteLine("Proofreading: " + bParameters);

            if (actionMessage.Command.Parameters == "CANCEL")
            {
                tcpConnection.ResumeMonitoring();

                CalibrationCancelFlg = true;
                return;
            }

            command = Command.AutoVolumeGetCalibrationReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";
            command.Parameters += "STEP=2;";

            actionMessage = tcpConnection.Send(command);
            if (actionMessage == null || actionMessage.Command.Parameters == null)
            {
                tcpConnection.ResumeMonitoring();
                CalibrationCancelFlg = true;
                return;
            }

            bParameters = actionMessage.Command.Parameters;
            // The second-step result is kept apart from the first, in Calibration2.
            this["Calibration2"] = bParameters;

            Console.WriteLine("Proofreading CalibrationReq: " + bParameters);

            tcpConnection.ResumeMonitoring();

            CalibrationCancelFlg = true;
        }

        public void CalibrationCancel()
        {
            // Cleared first so that the wait below lasts until the running step sets the flag
            // again on its way out.
            CalibrationCancelFlg = false;

            CreatorTcpClient tcpConnection = GraphDoc.SOCKET;
            if (tcpConnection.Connected == false)
            {
                return;
            }

            // Asks the connection to cancel the pending send before waiting for the running step.
            tcpConnection.OnSendEventCancel();

            // This waits with no timeout until the flag is set or the calibration thread has
            // ended.
            while (CalibrationCancelFlg == false && m_CalibrationThread != null && m_CalibrationThread.IsAlive)
            {
                Thread.Sleep(10);
            }

            // The finished step may already have resumed monitoring, so monitoring is suspended
            // again around the suspend request.
            tcpConnection.SuspendMonitoring();

            Command command = Command.AutoVolumeSuspendReq;
            command.Parameters = "MODULE=" + NameForDevice + ";";
  
            ActionMessage actionMessage = tcpConnection.Send(command, new SendEventHandler(CallBack_CalibrationPlayAnalyze));
            if (actionMessage == null)
            {
                return;
            }
            
            if (actionMessage.Command.Parameters == null)
            {
                return;
            }

            string bParameters = actionMessage.Command.Parameters;
            Console.WriteLine("AutoVolumePlayAnalyze: " + bParameters);

            tcpConnection.ResumeMonitoring();
        }
    }
}
