namespace SetupCustomAction
{
    partial class FormKillProcs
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
            this.listProcs = new System.Windows.Forms.ListBox();
            this.btnKill = new System.Windows.Forms.Button();
            this.btnRetry = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.Location = new System.Drawing.Point(12, 9);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(360, 32);
            this.labelInfo.TabIndex = 0;
            this.labelInfo.Text = "The following programs must be closed before setup can continue. Close them and click Retry, or click Close Programs.";
            // 
            // listProcs
            // 
            this.listProcs.Location = new System.Drawing.Point(12, 44);
            this.listProcs.Name = "listProcs";
            this.listProcs.Size = new System.Drawing.Size(360, 82);
            this.listProcs.TabIndex = 1;
            // 
            // btnKill
            // 
            this.btnKill.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnKill.Location = new System.Drawing.Point(12, 136);
            this.btnKill.Name = "btnKill";
            this.btnKill.Size = new System.Drawing.Size(110, 23);
            this.btnKill.TabIndex = 2;
            this.btnKill.Text = "Close Programs";
            this.btnKill.Click += new System.EventHandler(this.btnKill_Click);
            // 
            // btnRetry
            // 
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.Location = new System.Drawing.Point(216, 136);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(75, 23);
            this.btnRetry.TabIndex = 3;
            this.btnRetry.Text = "Retry";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 136);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // FormKillProcs
            // 
            this.AcceptButton = this.btnRetry;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 171);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.listProcs);
            this.Controls.Add(this.btnKill);
            this.Controls.Add(this.btnRetry);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormKillProcs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Velmerex Setup";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelInfo;
        private System.Windows.Forms.ListBox listProcs;
        private System.Windows.Forms.Button btnKill;
        private System.Windows.Forms.Button btnRetry;
        private System.Windows.Forms.Button btnCancel;
    }
}
