/*
 * A Krypton date-time picker that shows a check box and a calendar image, and keeps the check box
 * ticked. Each checked-state change instead finds the first date-time button view in its view tree
 * and sends it a simulated left mouse-down or mouse-up, alternating between them as tracked by
 * localCheck.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using ComponentFactory.Krypton.Navigator;

namespace SelvoTix
{
    public class EldeniaDateTimePicker : KryptonDateTimePicker
    {
        public EldeniaDateTimePicker()
        {
            this.ShowCheckBox = true;
            this.Images.Common = Resources.cal16;
        }
        public bool localCheck = false;
        private Boolean ignoreCheck = false;
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (ignoreCheck == true)
            {
                return;
            }
            // Forcing Checked to true raises this handler again, and the flag makes that nested
            // call return at once.
            ignoreCheck = true;
           base.Checked = true;
            ignoreCheck = false;

            ViewBase rootView = base.GetViewManager().Root;
            IEnumerator<ViewBase> dEnum = rootView.Recurse().GetEnumerator();
            while (dEnum.MoveNext())
            {
                ViewDrawDateTimeButton dButton;
                dButton = dEnum.Current as ViewDrawDateTimeButton;
                if (dButton != null)
                {
                    // localCheck records which half of the press was sent last: when false,
                    // mouse-down is sent and it becomes true; when true, mouse-up is sent and it
                    // resets.
                    if (this.localCheck == true)
                    {
                        dButton.MouseUp(new Point(2, 2), MouseButtons.Left);
                        this.localCheck = false;
                    }
                    else
                    {
                        dButton.MouseDown(new Point(2, 2), MouseButtons.Left);
                        this.localCheck = true;
                    }
                    // Only the first matching button is driven.
                    break;
                }
            }
        }
    }
}
