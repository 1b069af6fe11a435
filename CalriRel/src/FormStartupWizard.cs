using System;
using System.Drawing;
using System.Windows.Forms;
using SelvoTix;

namespace CalriRel
{
	/// <summary>
	/// The first launch: the user signs in with the account of the travel service, and the traveler
	/// profile is made from it through the engine (the account's preferences are fetched into a new
	/// traveler row). OK means that a traveler profile now exists.
	/// </summary>
	public class FormStartupWizard : Form
	{
		TextBox txtUser;
		TextBox txtPassword;
		Label lblError;

		public FormStartupWizard()
		{
			TableLayoutPanel body = new TableLayoutPanel();
			body.ColumnCount = 2;
			body.Padding = new Padding(12);
			Label lblWelcome = new Label();
			lblWelcome.Text = "Welcome to " + TravelEngine.RSI_PRODUCT_NAME + ". Please sign in with your travel account.";
			lblWelcome.AutoSize = true;
			body.Controls.Add(lblWelcome);
			body.SetColumnSpan(lblWelcome, 2);
			txtUser = AddField(body, "txtUser", "E-mail:");
			txtPassword = AddField(body, "txtPassword", "Password:");
			txtPassword.UseSystemPasswordChar = true;
			lblError = new Label();
			lblError.Name = "lblError";
			lblError.ForeColor = Color.Red;
			lblError.AutoSize = true;
			body.Controls.Add(lblError);
			body.SetColumnSpan(lblError, 2);

			Button btnSignIn = DialogLayout.Button("Sign in", DialogResult.None);
			btnSignIn.Click += CbkSignInClick;
			Button btnCancel = DialogLayout.Button("Cancel", DialogResult.Cancel);
			DialogLayout.Apply(this, new Size(400, 200), body, btnCancel, btnSignIn);
			StartPosition = FormStartPosition.CenterScreen;
			AcceptButton = btnSignIn;
			CancelButton = btnCancel;
		}

		static TextBox AddField(TableLayoutPanel body, string name, string label)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.AutoSize = true;
			TextBox txt = new TextBox();
			txt.Name = name;
			txt.Width = 240;
			body.Controls.Add(lbl);
			body.Controls.Add(txt);
			return txt;
		}

		void CbkSignInClick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			string userName = txtUser.Text.Trim();
			string err = TravelEngine.BE.AuthenticateUser(userName, txtPassword.Text);
			if (err.Length == 0)
			{
				err = CreateTraveler(userName, txtPassword.Text);
			}
			lblError.Text = err;
			if (err.Length == 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>The new traveler row with the account's preferences; an error text if they cannot be had.</summary>
		static string CreateTraveler(string userName, string password)
		{
			TravelDB.TravelerRow trav = TravelEngine.DB.Traveler.NewTravelerRow();
			trav.UserName = userName;
			trav.Password = password;
			TravelEngine.DB.Traveler.AddTravelerRow(trav);
			if (TravelEngine.BE.SynchronizeSubscriberSync(30) == 0)
			{
				TravelEngine.DB.Save(true);
				return String.Empty;
			}
			trav.Delete();
			return "Your traveler profile could not be loaded. Please try again later.";
		}
	}
}
