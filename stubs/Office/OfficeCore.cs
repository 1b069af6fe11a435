// Stand-in for the Office core object model (Microsoft.Office.Core) as an add-in meets it: the ribbon
// interfaces (customUI XML from IRibbonExtensibility, the ribbon and its controls, implemented by the
// program that draws the ribbon), the custom task pane and its factory, the add-in object, and the
// command bar of a context menu with its buttons. A task pane holds the control created for it and
// raises VisibleChanged when shown or hidden; Delete hides it and disposes the control. A button's
// Execute raises its Click, as a click on it in Office does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	public interface IRibbonExtensibility
	{
		string GetCustomUI(string RibbonID);
	}

	public interface IRibbonUI
	{
		void InvalidateControl(string ControlID);
	}

	public interface IRibbonControl
	{
		string Id { get; }
		string Tag { get; }
		/// <summary>The window of the ribbon: the inspector or explorer.</summary>
		object Context { get; }
	}

	public interface ICustomTaskPaneConsumer
	{
		void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
	}

	public interface ICTPFactory
	{
		/// <summary>A hidden pane holding a new control of the ProgID, in the given window.</summary>
		CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow);
	}

	public delegate void _CustomTaskPaneEvents_VisibleChangedEventHandler(CustomTaskPane CustomTaskPaneInst);

	public class CustomTaskPane
	{
		bool visible;

		public CustomTaskPane(string title, object window, object contentControl)
		{
			Title = title;
			Window = window;
			ContentControl = contentControl;
		}

		public string Title { get; private set; }
		public object Window { get; private set; }
		public object ContentControl { get; private set; }

		public event _CustomTaskPaneEvents_VisibleChangedEventHandler VisibleChanged;

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible == value)
					return;
				visible = value;
				if (VisibleChanged != null)
					VisibleChanged(this);
			}
		}

		public void Delete()
		{
			Visible = false;
			IDisposable control = ContentControl as IDisposable;
			if (control != null)
				control.Dispose();
		}
	}

	/// <summary>The add-in as Office lists it.</summary>
	public class COMAddIn
	{
	}

	public enum MsoControlType { msoControlButton = 1 }

	public class CommandBar
	{
		public CommandBar()
		{
			Controls = new CommandBarControls();
		}

		public CommandBarControls Controls { get; private set; }
	}

	public class CommandBarControls : IEnumerable
	{
		readonly List<CommandBarControl> controls = new List<CommandBarControl>();

		/// <summary>Adds a button (the one control type used) at the end of the bar.</summary>
		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarButton button = new CommandBarButton();
			controls.Add(button);
			return button;
		}

		public IEnumerator GetEnumerator()
		{
			return controls.GetEnumerator();
		}
	}

	public class CommandBarControl
	{
		public string Caption { get; set; }
	}

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBarButton : CommandBarControl
	{
		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public void Execute()
		{
			bool cancelDefault = false;
			if (Click != null)
				Click(this, ref cancelDefault);
		}
	}
}
