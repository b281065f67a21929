/*
 * Extends the WinForms status bar with three panels: connection state, information about the
 * selected ESPs, and zoom. Callers push values in through SetStatusConnect, SetStatusESPInfo and
 * SetStatusZoom. OnResize lets the ESP information panel take whatever width the other two panels
 * leave.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Views
{
    public partial class StatusBarEx : System.Windows.Forms.StatusBar
    {
        private StatusBarPanel statusConnect;
        private StatusBarPanel statusESPInfo;
        private StatusBarPanel statusBarZoom;
        private bool ShowStatusDelay = false;
        private bool ShowStatusDSP = false;
        private bool ShowESPInfo = false;

        private System.ComponentModel.IContainer components = null;

        public StatusBarEx()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StatusBarEx));
            this.statusConnect = new System.Windows.Forms.StatusBarPanel();
            this.statusESPInfo = new System.Windows.Forms.StatusBarPanel();
            this.statusBarZoom = new System.Windows.Forms.StatusBarPanel();
            ((System.ComponentModel.ISupportInitialize)(this.statusConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusESPInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // statusConnect
            // 
            this.statusConnect.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.statusConnect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
            this.statusConnect.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusConnect.Width = 94;
            this.statusConnect.ToolTipText = "Connect Status";
            this.SetStatusConnect(false);
            // 
            // statusESPInfo
            // 
            this.statusESPInfo.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.statusESPInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
            this.statusESPInfo.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusESPInfo.Width = 200;
            this.statusESPInfo.ToolTipText = "ESP Information";
            // 
            // statusBarZoom
            // 
            this.statusBarZoom.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusBarZoom.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.None;
            this.statusBarZoom.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
            this.statusBarZoom.Text = "100%";
            this.statusBarZoom.ToolTipText = "Zoom";
            this.statusBarZoom.Width = 39;
            // 
            // StatusBarEx
            // 
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                this.statusConnect,
                                                                                this.statusESPInfo,
                                                                                this.statusBarZoom});
            this.ShowPanels = true;
            this.Size = new System.Drawing.Size(350, 22);
            ((System.ComponentModel.ISupportInitialize)(this.statusConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusESPInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarZoom)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        /// <summary>
        /// Builds the ESP panel text from the selection. With no selection it shows "none". With
        /// one ESP it shows its label and its DSP count, where DSPx1 counts 1, DSPx4 counts 4 and
        /// DSPe counts nothing; a selected DSPx4 named Stage gives "\"Stage\" : 4 of DSPs". With
        /// more than one it shows only how many are selected, such as "3 ESP(s) Selected  : ".
        /// </summary>
        public void SetStatusESPInfo(ArrayList ArrayCurrentESP)
        {
            string strText;
            AbstractNode[] anAbstractNode = AbstractNode.GetProjectNodes();

            int nDSPCount = 0;
            int nESPCount = 0;
            int nCurrentDSPCount = 0;
            int nTechnicCount = 0;
            int nDuploCount = 0;

            // Walks every project node and matches nodes against the selection by reference, so
            // only the same ESP instance adds to the current DSP count.
            foreach (AbstractNode node in anAbstractNode)
            {
                if (node is ESP)
                {
                    nESPCount++;
                    DSPType enType = (DSPType)node[NetworkNode.PROP_DSPTYPE];
                    switch (enType)
                    {
                        case DSPType.DSPx1:
                            nDSPCount++;
                            // With no selection, continue moves straight to the next node,
                            // skipping the selection match.
                            if (ArrayCurrentESP == null)
                                continue;
                            foreach (ESP esp in ArrayCurrentESP)
                            {
                                if (object.ReferenceEquals(esp, node))
                                    nCurrentDSPCount++;
                            }
                            break;
                        case DSPType.DSPx4:
                            nDSPCount += 4;
                            if (ArrayCurrentESP == null)
                                continue;
                            foreach (ESP esp in ArrayCurrentESP)
                            {
                                if (object.ReferenceEquals(esp, node))
                                    nCurrentDSPCount += 4;
                            }
                            break;
                    }
                }
                else if (node is Technic)
                {
                    nTechnicCount++;
                }
                else if (node is Duplo)
                {
                    nDuploCount++;
                }
            }

            if (ArrayCurrentESP == null)
            {
                strText = "\"none\" : ";
            }
            else if (ArrayCurrentESP.Count == 0)
            {
                strText = "\"none\" : ";
            }
            else if (ArrayCurrentESP.Count == 1)
            {
                // The label is read through the common label property and not through Label.Text.
                strText = "\"" + ((ESP)ArrayCurrentESP[0])[General.Global.PROP_COMMON_LABEL].ToString()
                        + "\" : " + nCurrentDSPCount.ToString() + " of DSPs";
            }
            else
            {
                int nSize = ArrayCurrentESP.Count;
                strText = nSize.ToString() + " ESP(s) Selected  : ";
            }
            this.statusESPInfo.Text = strText;
        }


        /// <summary>
        /// The rate is shown as given, with a percent sign appended; 150 becomes "150%", so callers
        /// pass a percentage and not a factor.
        /// </summary>
        public void SetStatusZoom(double dZoomRate)
        {
            string strZoomRate = dZoomRate.ToString();
            this.statusBarZoom.Text = strZoomRate + "%";
        }

        /// <summary>
        /// Also called from InitializeComponent, so the panel reads "Off Line" until a caller
        /// reports a connection.
        /// </summary>
        public void SetStatusConnect(bool bConnect)
        {
            if (bConnect)
            {
                this.statusConnect.Text = "  On Line";
            }
            else
            {
                this.statusConnect.Text = "  Off Line";
            }
        }

        /// <summary>
        /// Gives the ESP panel the width left after the fixed panels and a 16 pixel allowance, but
        /// never less than its MinWidth. At a width of 350 it gets 350 - (94 + 39 + 16) = 201.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int nOffset = 4 * 4;
            if (Size.Width > 0)
                statusESPInfo.Width
                    = Math.Max(statusESPInfo.MinWidth, Size.Width - (statusConnect.Width + statusBarZoom.Width + nOffset));
        }
    }
}
