using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// The layout of the add-in's dialogs: the product name as caption, the body filling the window
	/// above a row of buttons at the bottom right (the first button rightmost).
	/// </summary>
	internal static class DialogLayout
	{
		internal static void Apply(Form form, Size clientSize, Control body, params Button[] buttons)
		{
			form.Text = TravelEngine.RSI_PRODUCT_NAME;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ClientSize = clientSize;
			body.Dock = DockStyle.Fill;
			FlowLayoutPanel row = new FlowLayoutPanel();
			row.FlowDirection = FlowDirection.RightToLeft;
			row.Dock = DockStyle.Bottom;
			row.Height = 40;
			row.Padding = new Padding(6);
			row.Controls.AddRange(buttons);
			form.Controls.Add(body);
			form.Controls.Add(row);
		}

		internal static Label Message(string text)
		{
			Label label = new Label();
			label.Name = "lblMessage";
			label.Text = text;
			label.Padding = new Padding(12);
			return label;
		}

		internal static Button Button(string text, DialogResult result)
		{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.DialogResult = result;
			return button;
		}
	}
}
