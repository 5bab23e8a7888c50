namespace Acquisition
{
    partial class AcquisitionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlJobs = new System.Windows.Forms.FlowLayoutPanel();
            this.btnInitialize = new System.Windows.Forms.Button();
            this.btnDevices = new System.Windows.Forms.Button();
            this.txtDevice = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnReady = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStartAcquisition = new System.Windows.Forms.Button();
            this.btnStopAcquisition = new System.Windows.Forms.Button();
            this.btnImageInfo = new System.Windows.Forms.Button();
            this.btnCommit = new System.Windows.Forms.Button();
            this.btnStartCarousel = new System.Windows.Forms.Button();
            this.btnStopCarousel = new System.Windows.Forms.Button();
            this.txtScanArea = new System.Windows.Forms.TextBox();
            this.btnScanArea = new System.Windows.Forms.Button();
            this.btnGetScanRes = new System.Windows.Forms.Button();
            this.txtScanRes = new System.Windows.Forms.TextBox();
            this.btnSetScanRes = new System.Windows.Forms.Button();
            this.btnGetAutoStart = new System.Windows.Forms.Button();
            this.txtAutoStart = new System.Windows.Forms.TextBox();
            this.btnSetAutoStart = new System.Windows.Forms.Button();
            this.btnProperties = new System.Windows.Forms.Button();
            this.btnState = new System.Windows.Forms.Button();
            this.btnError = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblState = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.pnlJobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            this.pnlJobs.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnInitialize,
            this.btnDevices,
            this.txtDevice,
            this.btnSelect,
            this.btnReady,
            this.btnStop,
            this.btnStartAcquisition,
            this.btnStopAcquisition,
            this.btnImageInfo,
            this.btnCommit,
            this.btnStartCarousel,
            this.btnStopCarousel,
            this.txtScanArea,
            this.btnScanArea,
            this.btnGetScanRes,
            this.txtScanRes,
            this.btnSetScanRes,
            this.btnGetAutoStart,
            this.txtAutoStart,
            this.btnSetAutoStart,
            this.btnProperties,
            this.btnState,
            this.btnError,
            this.btnClose,
            this.lblState});
            this.pnlJobs.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlJobs.Name = "pnlJobs";
            this.pnlJobs.Size = new System.Drawing.Size(1000, 100);
            this.btnInitialize.Name = "btnInitialize";
            this.btnInitialize.Text = "Initialize";
            this.btnInitialize.AutoSize = true;
            this.btnInitialize.Click += new System.EventHandler(this.btnInitialize_Click);
            this.btnDevices.Name = "btnDevices";
            this.btnDevices.Text = "Devices";
            this.btnDevices.AutoSize = true;
            this.btnDevices.Click += new System.EventHandler(this.btnDevices_Click);
            this.txtDevice.Name = "txtDevice";
            this.txtDevice.Text = "10";
            this.txtDevice.Width = 50;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Text = "Select";
            this.btnSelect.AutoSize = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this.btnReady.Name = "btnReady";
            this.btnReady.Text = "Ready";
            this.btnReady.AutoSize = true;
            this.btnReady.Click += new System.EventHandler(this.btnReady_Click);
            this.btnStop.Name = "btnStop";
            this.btnStop.Text = "Stop";
            this.btnStop.AutoSize = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnStartAcquisition.Name = "btnStartAcquisition";
            this.btnStartAcquisition.Text = "Start acquisition";
            this.btnStartAcquisition.AutoSize = true;
            this.btnStartAcquisition.Click += new System.EventHandler(this.btnStartAcquisition_Click);
            this.btnStopAcquisition.Name = "btnStopAcquisition";
            this.btnStopAcquisition.Text = "Stop acquisition";
            this.btnStopAcquisition.AutoSize = true;
            this.btnStopAcquisition.Click += new System.EventHandler(this.btnStopAcquisition_Click);
            this.btnImageInfo.Name = "btnImageInfo";
            this.btnImageInfo.Text = "Image info";
            this.btnImageInfo.AutoSize = true;
            this.btnImageInfo.Click += new System.EventHandler(this.btnImageInfo_Click);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Text = "Commit";
            this.btnCommit.AutoSize = true;
            this.btnCommit.Click += new System.EventHandler(this.btnCommit_Click);
            this.btnStartCarousel.Name = "btnStartCarousel";
            this.btnStartCarousel.Text = "Start carousel";
            this.btnStartCarousel.AutoSize = true;
            this.btnStartCarousel.Click += new System.EventHandler(this.btnStartCarousel_Click);
            this.btnStopCarousel.Name = "btnStopCarousel";
            this.btnStopCarousel.Text = "Stop carousel";
            this.btnStopCarousel.AutoSize = true;
            this.btnStopCarousel.Click += new System.EventHandler(this.btnStopCarousel_Click);
            this.txtScanArea.Name = "txtScanArea";
            this.txtScanArea.Text = "1,0";
            this.txtScanArea.Width = 50;
            this.btnScanArea.Name = "btnScanArea";
            this.btnScanArea.Text = "Set scan area";
            this.btnScanArea.AutoSize = true;
            this.btnScanArea.Click += new System.EventHandler(this.btnScanArea_Click);
            this.btnGetScanRes.Name = "btnGetScanRes";
            this.btnGetScanRes.Text = "Get scan res";
            this.btnGetScanRes.AutoSize = true;
            this.btnGetScanRes.Click += new System.EventHandler(this.btnGetScanRes_Click);
            this.txtScanRes.Name = "txtScanRes";
            this.txtScanRes.Text = "300";
            this.txtScanRes.Width = 50;
            this.btnSetScanRes.Name = "btnSetScanRes";
            this.btnSetScanRes.Text = "Set scan res";
            this.btnSetScanRes.AutoSize = true;
            this.btnSetScanRes.Click += new System.EventHandler(this.btnSetScanRes_Click);
            this.btnGetAutoStart.Name = "btnGetAutoStart";
            this.btnGetAutoStart.Text = "Get auto start";
            this.btnGetAutoStart.AutoSize = true;
            this.btnGetAutoStart.Click += new System.EventHandler(this.btnGetAutoStart_Click);
            this.txtAutoStart.Name = "txtAutoStart";
            this.txtAutoStart.Text = "1";
            this.txtAutoStart.Width = 50;
            this.btnSetAutoStart.Name = "btnSetAutoStart";
            this.btnSetAutoStart.Text = "Set auto start";
            this.btnSetAutoStart.AutoSize = true;
            this.btnSetAutoStart.Click += new System.EventHandler(this.btnSetAutoStart_Click);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Text = "Properties";
            this.btnProperties.AutoSize = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            this.btnState.Name = "btnState";
            this.btnState.Text = "State";
            this.btnState.AutoSize = true;
            this.btnState.Click += new System.EventHandler(this.btnState_Click);
            this.btnError.Name = "btnError";
            this.btnError.Text = "Error";
            this.btnError.AutoSize = true;
            this.btnError.Click += new System.EventHandler(this.btnError_Click);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.AutoSize = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.lblState.Name = "lblState";
            this.lblState.Text = "State: -";
            this.lblState.AutoSize = true;
            this.picImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(360, 500);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.lstLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLog.HorizontalScrollbar = true;
            this.lstLog.Name = "lstLog";
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.pnlJobs);
            this.Name = "AcquisitionForm";
            this.Text = "Acquisition";
            this.pnlJobs.ResumeLayout(false);
            this.pnlJobs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel pnlJobs;
        private System.Windows.Forms.Button btnInitialize;
        private System.Windows.Forms.Button btnDevices;
        private System.Windows.Forms.TextBox txtDevice;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnReady;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStartAcquisition;
        private System.Windows.Forms.Button btnStopAcquisition;
        private System.Windows.Forms.Button btnImageInfo;
        private System.Windows.Forms.Button btnCommit;
        private System.Windows.Forms.Button btnStartCarousel;
        private System.Windows.Forms.Button btnStopCarousel;
        private System.Windows.Forms.TextBox txtScanArea;
        private System.Windows.Forms.Button btnScanArea;
        private System.Windows.Forms.Button btnGetScanRes;
        private System.Windows.Forms.TextBox txtScanRes;
        private System.Windows.Forms.Button btnSetScanRes;
        private System.Windows.Forms.Button btnGetAutoStart;
        private System.Windows.Forms.TextBox txtAutoStart;
        private System.Windows.Forms.Button btnSetAutoStart;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.Button btnState;
        private System.Windows.Forms.Button btnError;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.ListBox lstLog;
    }
}
