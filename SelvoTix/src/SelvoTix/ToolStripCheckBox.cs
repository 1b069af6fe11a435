/*
 * Wraps a WinForms CheckBox so it can sit in a ToolStrip or StatusStrip, exposing its checked
 * state, text, size and back colour as item properties and re-raising its CheckedChanged with the
 * tool strip item as sender.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SelvoTix
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    class ToolStripCheckBox : ToolStripControlHost
    {
        public event EventHandler CheckedChanged;

        public ToolStripCheckBox() : base(new CheckBox())
        {
        }

        public CheckBox CheckBox
        {
            get
            {
                return Control as CheckBox;
            }
        }

        public bool Checked
        {
            get { return CheckBox.Checked; }
            set { CheckBox.Checked = value; }
        }

        public string CheckBoxText
        {
            get { return CheckBox.Text; }
            set { CheckBox.Text = value; }
        }
        public System.Drawing.Size CheckBoxSize
        {
            get { return CheckBox.Size; }
            set { CheckBox.Size = value; }
        }
        public System.Drawing.Color CheckBoxBackColor
        {
            get { return CheckBox.BackColor; }
            set { CheckBox.BackColor = value; }
        }

        /// <summary>
        /// The host calls this when the hosted control is attached, so forwarding is wired once per
        /// control; the matching unsubscribe removes the same handler because delegates to the same
        /// method and target compare equal.
        /// </summary>
        protected override void OnSubscribeControlEvents(Control c)
        {
            base.OnSubscribeControlEvents(c);

            CheckBox checkBox = (CheckBox)c;
            checkBox.CheckedChanged += new EventHandler(OnCheckChanged);
        }

        protected override void OnUnsubscribeControlEvents(Control c)
        {
            base.OnUnsubscribeControlEvents(c);
            CheckBox checkBox = (CheckBox)c;
            checkBox.CheckedChanged -= new EventHandler(OnCheckChanged);
        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }
}
