using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	/// <summary>
	/// Outlook's part for a COM add-in: creates the add-in by its ProgID and connects it
	/// (OnConnection, CTPFactoryAvailable, OnStartupComplete; OnBeginShutdown, OnDisconnection),
	/// opens a window for each inspector that is displayed, builds the appointment ribbon from the
	/// add-in's GetCustomUI, and makes the task panes that the add-in asks for.
	/// </summary>
	public class Host : ICTPFactory
	{
		public const string AddInProgId = "CalriRel.VelmerexOlkAddin";
		public const string AppointmentRibbonId = "Microsoft.Outlook.Appointment";

		readonly Dictionary<Inspector, InspectorWindow> windows = new Dictionary<Inspector, InspectorWindow>();
		Ribbon ribbon;

		public Host(Microsoft.Office.Interop.Outlook.Application outlook)
		{
			Outlook = outlook;
			outlook.Inspectors.NewInspector += CbkNewInspector;
			Explorer = new ExplorerWindow(this);
			// Outlook's own windows follow the calendar's changes.
			Items calendar = outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar).Items;
			calendar.ItemAdd += delegate { Explorer.ShowCalendar(); };
			calendar.ItemRemove += delegate { Explorer.ShowCalendar(); };
			calendar.ItemChange += item =>
			{
				Explorer.ShowCalendar();
				foreach (InspectorWindow window in windows.Values)
					if (window.Inspector.CurrentItem == item)
						window.ShowItem();
			};
		}

		public Microsoft.Office.Interop.Outlook.Application Outlook { get; private set; }
		public ExplorerWindow Explorer { get; private set; }
		public object AddIn { get; private set; }

		public void Connect()
		{
			AddIn = Activator.CreateInstance(ComClass(AddInProgId));
			Array custom = new object[0];
			((IDTExtensibility2)AddIn).OnConnection(Outlook, ext_ConnectMode.ext_cm_Startup, new COMAddIn(), ref custom);
			ICustomTaskPaneConsumer consumer = AddIn as ICustomTaskPaneConsumer;
			if (consumer != null)
				consumer.CTPFactoryAvailable(this);
			((IDTExtensibility2)AddIn).OnStartupComplete(ref custom);
		}

		/// <summary>Closes the open inspectors, then disconnects the add-in, as Outlook does on exit.</summary>
		public void Disconnect()
		{
			foreach (Inspector inspector in Outlook.Inspectors)
				((_Inspector)inspector).Close(OlInspectorClose.olDiscard);
			Array custom = new object[0];
			((IDTExtensibility2)AddIn).OnBeginShutdown(ref custom);
			((IDTExtensibility2)AddIn).OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			AddIn = null;
		}

		/// <summary>The window of a displayed inspector, or null.</summary>
		public InspectorWindow WindowOf(Inspector inspector)
		{
			InspectorWindow window;
			return windows.TryGetValue(inspector, out window) ? window : null;
		}

		/// <summary>
		/// The class registered for a ProgID: the one with that ProgId attribute or, without one, of
		/// that full name (registration's default ProgID), in the assemblies beside the host.
		/// </summary>
		public static Type ComClass(string progId)
		{
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				Type[] types;
				try
				{
					types = Assembly.LoadFrom(file).GetExportedTypes();
				}
				catch (System.Exception)
				{
					continue;
				}
				foreach (Type type in types)
				{
					ProgIdAttribute attr = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
					if ((attr != null ? attr.Value : type.FullName) == progId)
						return type;
				}
			}
			throw new COMException("Class not registered: " + progId);
		}

		public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow)
		{
			Inspector inspector = (Inspector)CTPParentWindow;
			CustomTaskPane pane = new CustomTaskPane(CTPTitle, inspector, Activator.CreateInstance(ComClass(CTPAxID)));
			Window(inspector).AddPane(pane);
			return pane;
		}

		void CbkNewInspector(Inspector inspector)
		{
			inspector.Activate += delegate { Window(inspector).Show(); Window(inspector).Activate(); };
			inspector.Close += delegate { windows.Remove(inspector); };
		}

		/// <summary>The inspector's window, made at its first need with the ribbon of the add-in.</summary>
		InspectorWindow Window(Inspector inspector)
		{
			InspectorWindow window = WindowOf(inspector);
			if (window == null)
			{
				if (ribbon == null && AddIn is IRibbonExtensibility)
					ribbon = new Ribbon(AddIn, ((IRibbonExtensibility)AddIn).GetCustomUI(AppointmentRibbonId));
				window = new InspectorWindow(inspector, ribbon);
				windows.Add(inspector, window);
			}
			return window;
		}
	}
}
