namespace SelvoTix
{
	partial class CarDispCtrl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			KNavCar = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
			KPageCarOverview = new ComponentFactory.Krypton.Navigator.KryptonPage();
			webBrowserShared = new EldeniaBrowser();
			KPageCarCost = new ComponentFactory.Krypton.Navigator.KryptonPage();
			KPageCarPolicies = new ComponentFactory.Krypton.Navigator.KryptonPage();
			tsCar = new System.Windows.Forms.ToolStrip();
			tsLabelRecLoc = new System.Windows.Forms.ToolStripLabel();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			tsLabelTripRecLoc = new System.Windows.Forms.ToolStripLabel();
			tsLabelTotalCost = new System.Windows.Forms.ToolStripLabel();
			toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			tsLabelCost = new System.Windows.Forms.ToolStripLabel();
			tableCar = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)KNavCar).BeginInit();
			KNavCar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)KPageCarOverview).BeginInit();
			KPageCarOverview.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)KPageCarCost).BeginInit();
			((System.ComponentModel.ISupportInitialize)KPageCarPolicies).BeginInit();
			tsCar.SuspendLayout();
			tableCar.SuspendLayout();
			SuspendLayout();
			// 
			// KNavCar
			// 
			KNavCar.Bar.BarFirstItemInset = 5;
			KNavCar.Bar.BarOrientation = ComponentFactory.Krypton.Toolkit.VisualOrientation.Right;
			KNavCar.Bar.ItemOrientation = ComponentFactory.Krypton.Toolkit.ButtonOrientation.FixedTop;
			KNavCar.Bar.TabStyle = ComponentFactory.Krypton.Toolkit.TabStyle.OneNote;
			KNavCar.Button.ButtonDisplayLogic = ComponentFactory.Krypton.Navigator.ButtonDisplayLogic.None;
			KNavCar.Button.CloseButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
			KNavCar.Button.CloseButton.ExtraText = "";
			KNavCar.Button.CloseButton.Image = null;
			KNavCar.Button.CloseButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
			KNavCar.Button.CloseButton.Text = "";
			KNavCar.Button.CloseButton.UniqueName = "1C26CAEAEFD3488B1C26CAEAEFD3488B";
			KNavCar.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
			KNavCar.Button.ContextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
			KNavCar.Button.ContextButton.ExtraText = "";
			KNavCar.Button.ContextButton.Image = null;
			KNavCar.Button.ContextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
			KNavCar.Button.ContextButton.Text = "";
			KNavCar.Button.ContextButton.UniqueName = "AAA6ECA61B90410DAAA6ECA61B90410D";
			KNavCar.Button.NextButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
			KNavCar.Button.NextButton.ExtraText = "";
			KNavCar.Button.NextButton.Image = null;
			KNavCar.Button.NextButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
			KNavCar.Button.NextButton.Text = "";
			KNavCar.Button.NextButton.UniqueName = "9BAD67388DD74B5D9BAD67388DD74B5D";
			KNavCar.Button.PreviousButton.Edge = ComponentFactory.Krypton.Toolkit.PaletteRelativeEdgeAlign.Inherit;
			KNavCar.Button.PreviousButton.ExtraText = "";
			KNavCar.Button.PreviousButton.Image = null;
			KNavCar.Button.PreviousButton.Orientation = ComponentFactory.Krypton.Toolkit.PaletteButtonOrientation.Inherit;
			KNavCar.Button.PreviousButton.Text = "";
			KNavCar.Button.PreviousButton.UniqueName = "521355BFB64C49D8521355BFB64C49D8";
			KNavCar.Dock = System.Windows.Forms.DockStyle.Fill;
			KNavCar.Header.HeaderValuesPrimary.Description = "";
			KNavCar.Header.HeaderValuesPrimary.Heading = "(Empty)";
			KNavCar.Header.HeaderValuesPrimary.Image = null;
			KNavCar.Header.HeaderValuesSecondary.Description = "";
			KNavCar.Header.HeaderValuesSecondary.Heading = " ";
			KNavCar.Header.HeaderValuesSecondary.Image = null;
			KNavCar.Location = new System.Drawing.Point(0, 25);
			KNavCar.Margin = new System.Windows.Forms.Padding(0);
			KNavCar.Name = "KNavCar";
			KNavCar.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.BarCheckButtonGroupOutside;
			KNavCar.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] { KPageCarOverview, KPageCarCost, KPageCarPolicies });
			KNavCar.PaletteMode = ComponentFactory.Krypton.Toolkit.PaletteMode.Global;
			KNavCar.SelectedIndex = 0;
			KNavCar.Size = new System.Drawing.Size(783, 238);
			KNavCar.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
			KNavCar.StateCommon.Tab.Content.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
			KNavCar.StateCommon.Tab.Content.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Near;
			KNavCar.StateTracking.Tab.Back.Color1 = System.Drawing.Color.FromArgb(255, 239, 177);
			KNavCar.StateTracking.Tab.Back.Color2 = System.Drawing.Color.FromArgb(255, 213, 77);
			KNavCar.TabIndex = 13;
			KNavCar.Text = "kryptonNavigator1";
			KNavCar.Selected += KNavCar_Selected;
			// 
			// KPageCarOverview
			// 
			KPageCarOverview.AccessibleDescription = "";
			KPageCarOverview.AutoScroll = true;
			KPageCarOverview.Controls.Add(webBrowserShared);
			KPageCarOverview.LastVisibleSet = true;
			KPageCarOverview.MinimumSize = new System.Drawing.Size(50, 50);
			KPageCarOverview.Name = "KPageCarOverview";
			KPageCarOverview.Size = new System.Drawing.Size(694, 236);
			KPageCarOverview.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
			KPageCarOverview.Text = "Overview";
			KPageCarOverview.ToolTipTitle = "Page ToolTip";
			KPageCarOverview.UniqueName = "623C467C2FE14C54623C467C2FE14C54";
			// 
			// webBrowserShared
			// 
			webBrowserShared.Dock = System.Windows.Forms.DockStyle.Fill;
			webBrowserShared.Location = new System.Drawing.Point(0, 0);
			webBrowserShared.Margin = new System.Windows.Forms.Padding(0);
			webBrowserShared.MinimumSize = new System.Drawing.Size(20, 20);
			webBrowserShared.Name = "webBrowserShared";
			webBrowserShared.ScriptErrorsSuppressed = true;
			webBrowserShared.Size = new System.Drawing.Size(694, 236);
			webBrowserShared.TabIndex = 2;
			// 
			// KPageCarCost
			// 
			KPageCarCost.LastVisibleSet = true;
			KPageCarCost.MinimumSize = new System.Drawing.Size(50, 50);
			KPageCarCost.Name = "KPageCarCost";
			KPageCarCost.Size = new System.Drawing.Size(687, 215);
			KPageCarCost.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
			KPageCarCost.Text = "Detailed Cost";
			KPageCarCost.ToolTipTitle = "Page ToolTip";
			KPageCarCost.UniqueName = "E762683EF6FE4FE4E762683EF6FE4FE4";
			// 
			// KPageCarPolicies
			// 
			KPageCarPolicies.AutoScroll = true;
			KPageCarPolicies.LastVisibleSet = true;
			KPageCarPolicies.MinimumSize = new System.Drawing.Size(50, 50);
			KPageCarPolicies.Name = "KPageCarPolicies";
			KPageCarPolicies.Size = new System.Drawing.Size(691, 215);
			KPageCarPolicies.StateCommon.Metrics.PageButtonSpecPadding = new System.Windows.Forms.Padding(-1);
			KPageCarPolicies.Text = "Policies";
			KPageCarPolicies.ToolTipTitle = "Page ToolTip";
			KPageCarPolicies.UniqueName = "A587ABBE97D3459DA587ABBE97D3459D";
			// 
			// tsCar
			// 
			tsCar.BackColor = System.Drawing.Color.FromArgb(214, 232, 255);
			tsCar.Dock = System.Windows.Forms.DockStyle.Fill;
			tsCar.Font = new System.Drawing.Font("Segoe UI", 9F);
			tsCar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			tsCar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsLabelRecLoc, toolStripSeparator1, tsLabelTripRecLoc, tsLabelTotalCost, toolStripSeparator2, tsLabelCost });
			tsCar.Location = new System.Drawing.Point(0, 0);
			tsCar.Name = "tsCar";
			tsCar.Padding = new System.Windows.Forms.Padding(0);
			tsCar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			tsCar.Size = new System.Drawing.Size(783, 25);
			tsCar.Stretch = true;
			tsCar.TabIndex = 14;
			// 
			// tsLabelRecLoc
			// 
			tsLabelRecLoc.ForeColor = System.Drawing.Color.Navy;
			tsLabelRecLoc.Margin = new System.Windows.Forms.Padding(4, 1, 0, 2);
			tsLabelRecLoc.Name = "tsLabelRecLoc";
			tsLabelRecLoc.Size = new System.Drawing.Size(45, 22);
			tsLabelRecLoc.Text = "RecLoc";
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// tsLabelTripRecLoc
			// 
			tsLabelTripRecLoc.ForeColor = System.Drawing.Color.Maroon;
			tsLabelTripRecLoc.Name = "tsLabelTripRecLoc";
			tsLabelTripRecLoc.Size = new System.Drawing.Size(91, 22);
			tsLabelTripRecLoc.Text = "VelmerexRecLoc";
			// 
			// tsLabelTotalCost
			// 
			tsLabelTotalCost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			tsLabelTotalCost.ForeColor = System.Drawing.Color.Maroon;
			tsLabelTotalCost.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			tsLabelTotalCost.Name = "tsLabelTotalCost";
			tsLabelTotalCost.Size = new System.Drawing.Size(58, 22);
			tsLabelTotalCost.Text = "TotalCost";
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// tsLabelCost
			// 
			tsLabelCost.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			tsLabelCost.ForeColor = System.Drawing.Color.Navy;
			tsLabelCost.Name = "tsLabelCost";
			tsLabelCost.Size = new System.Drawing.Size(31, 22);
			tsLabelCost.Text = "Cost";
			// 
			// tableCar
			// 
			tableCar.ColumnCount = 1;
			tableCar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableCar.Controls.Add(tsCar, 0, 0);
			tableCar.Controls.Add(KNavCar, 0, 1);
			tableCar.Dock = System.Windows.Forms.DockStyle.Fill;
			tableCar.Location = new System.Drawing.Point(0, 0);
			tableCar.Name = "tableCar";
			tableCar.RowCount = 2;
			tableCar.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableCar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableCar.Size = new System.Drawing.Size(783, 263);
			tableCar.TabIndex = 15;
			// 
			// CarDispCtrl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tableCar);
			Name = "CarDispCtrl";
			Size = new System.Drawing.Size(783, 263);
			((System.ComponentModel.ISupportInitialize)KNavCar).EndInit();
			KNavCar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)KPageCarOverview).EndInit();
			KPageCarOverview.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)KPageCarCost).EndInit();
			((System.ComponentModel.ISupportInitialize)KPageCarPolicies).EndInit();
			tsCar.ResumeLayout(false);
			tsCar.PerformLayout();
			tableCar.ResumeLayout(false);
			tableCar.PerformLayout();
			ResumeLayout(false);
		}

		#endregion

		private ComponentFactory.Krypton.Navigator.KryptonNavigator KNavCar;
		private ComponentFactory.Krypton.Navigator.KryptonPage KPageCarOverview;
		private ComponentFactory.Krypton.Navigator.KryptonPage KPageCarCost;
		private ComponentFactory.Krypton.Navigator.KryptonPage KPageCarPolicies;
		private EldeniaBrowser webBrowserShared;
		private System.Windows.Forms.ToolStrip tsCar;
		private System.Windows.Forms.ToolStripLabel tsLabelRecLoc;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel tsLabelTripRecLoc;
		private System.Windows.Forms.ToolStripLabel tsLabelTotalCost;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripLabel tsLabelCost;
		private System.Windows.Forms.TableLayoutPanel tableCar;
	}
}
