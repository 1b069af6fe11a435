/*
 * Builds a form region's controls. InitalizeControls turns off the user form's scroll bars and
 * then calls InitializeKryptonNavigator, which adds an Outlook text box with fixed text, lets it
 * size itself and moves it to (20, 20).
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Vbe.Interop.Forms;

namespace CalriRel
{
    class EldeniaAdjFormRegionWrapper : BaseFormRegionWrapper
    {
        string[] HeaderStrings;

        private OlkTextBox MyTxtBox;

        void InitalizeControls()
        {
            UserForm.ScrollBars = fmScrollBars.fmScrollBarsNone;

            InitializeKryptonNavigator();
        }

        private void InitializeKryptonNavigator()
        {
            MyTxtBox = UserForm.Controls.Add("Outlook.OlkTextBox", "MyTxtBox", true) as OlkTextBox;
            MyTxtBox.Text = "MyTxtBox Test";
            MyTxtBox.AutoSize = true;
            ((Microsoft.Vbe.Interop.Forms.Control)(object)MyTxtBox).Move(20, 20);
        }
    }
}
