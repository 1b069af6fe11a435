/*
 * A form that docks an EldeniaBrowser control over its whole client area, points it at a blank
 * page during construction, and navigates it to the Url property when the form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvoTix
{
    public class FormEldeniaBrowser : Form
    {
        #region Private Instance Variable
        private IContainer components;
        /// <summary>
        /// Created in InitializeComponent, which both constructors call before they use this field.
        /// </summary>
        public EldeniaBrowser EldeniaBrowser;
        #endregion

        #region Properties
        public string Url { get; set; }
        public bool ShowInIframe { get; set; }
        #endregion

        #region Constructor
        public FormEldeniaBrowser()
        {
            InitializeComponent();
            // Shows a blank page until Load. Url is assigned only after this, and callers can
            // still change it before the form is shown.
            EldeniaBrowser.Navigate("about:blank");
            Url = string.Empty;
        }

        public FormEldeniaBrowser(string url)
        {
            InitializeComponent();
            EldeniaBrowser.Navigate("about:blank");
            Url = url;
        }
        #endregion

        #region Event handlers

        private void FormEldeniaBrowser_Load(object sender, EventArgs e)
        {
            Logger.Default.InfoFormat("FormEldeniaBrowser: Navigate {0}", Url);
            // Url is read at load time, so the value in place when the form is shown is the one
            // navigated to. After the parameterless constructor it is the empty string unless
            // reassigned.
            EldeniaBrowser.Navigate(Url);
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.EldeniaBrowser = new EldeniaBrowser();
            this.SuspendLayout();
            // 
            // EldeniaBrowser
            // 
            this.EldeniaBrowser.Dock = DockStyle.Fill;
            this.EldeniaBrowser.Location = new Point(0, 0);
            this.EldeniaBrowser.MinimumSize = new Size(20, 20);
            this.EldeniaBrowser.Name = "EldeniaBrowser";
            this.EldeniaBrowser.ScriptErrorsSuppressed = true;
            this.EldeniaBrowser.Size = new Size(656, 445);
            this.EldeniaBrowser.TabIndex = 0;
            // 
            // FormEldeniaBrowser
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(656, 445);
            this.Controls.Add(this.EldeniaBrowser);
            this.Icon = Resources.velmerex;
            this.Name = "FormEldeniaBrowser";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FormEldeniaBrowser_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
