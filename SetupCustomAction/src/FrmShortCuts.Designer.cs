namespace SetupCustomAction
{
    partial class FrmShortCuts
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInfo = new System.Windows.Forms.Label();
            this.flowChecks = new System.Windows.Forms.FlowLayoutPanel();
            this.chkOutbook = new System.Windows.Forms.CheckBox();
            this.chkTravelCenter = new System.Windows.Forms.CheckBox();
            this.chkPortfolio = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.flowChecks.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(260, 20);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "Create desktop shortcuts for:";
            // 
            // flowChecks
            // 
            this.flowChecks.Controls.Add(this.chkOutbook);
            this.flowChecks.Controls.Add(this.chkTravelCenter);
            this.flowChecks.Controls.Add(this.chkPortfolio);
            this.flowChecks.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowChecks.Location = new System.Drawing.Point(24, 32);
            this.flowChecks.Name = "flowChecks";
            this.flowChecks.Size = new System.Drawing.Size(248, 90);
            this.flowChecks.TabIndex = 1;
            this.flowChecks.WrapContents = false;
            // 
            // chkOutbook
            // 
            this.chkOutbook.Checked = true;
            this.chkOutbook.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOutbook.Name = "chkOutbook";
            this.chkOutbook.Size = new System.Drawing.Size(240, 24);
            this.chkOutbook.TabIndex = 0;
            this.chkOutbook.Text = "Velmerex OutBook";
            // 
            // chkTravelCenter
            // 
            this.chkTravelCenter.Checked = true;
            this.chkTravelCenter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTravelCenter.Name = "chkTravelCenter";
            this.chkTravelCenter.Size = new System.Drawing.Size(240, 24);
            this.chkTravelCenter.TabIndex = 1;
            this.chkTravelCenter.Text = "Velmerex Travel Center";
            // 
            // chkPortfolio
            // 
            this.chkPortfolio.Checked = true;
            this.chkPortfolio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPortfolio.Name = "chkPortfolio";
            this.chkPortfolio.Size = new System.Drawing.Size(240, 24);
            this.chkPortfolio.TabIndex = 2;
            this.chkPortfolio.Text = "Velmerex Portfolio";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(197, 126);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // FrmShortCuts
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(284, 161);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.flowChecks);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmShortCuts";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Velmerex Setup";
            this.TopMost = true;
            this.flowChecks.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.FlowLayoutPanel flowChecks;
        private System.Windows.Forms.CheckBox chkOutbook;
        private System.Windows.Forms.CheckBox chkTravelCenter;
        private System.Windows.Forms.CheckBox chkPortfolio;
        private System.Windows.Forms.Button btnOK;
    }
}
