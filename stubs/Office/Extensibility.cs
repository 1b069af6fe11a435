// Stand-in for the add-in connection interface (Extensibility.IDTExtensibility2), through which Office
// connects a COM add-in and tells it of start-up and shutdown, and for the OLE picture type
// (stdole.IPictureDisp) of the ribbon's images, which the project's code only passes along.
using System;

namespace Extensibility
{
	public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1 }
	public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1 }

	public interface IDTExtensibility2
	{
		void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
		void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
		void OnAddInsUpdate(ref Array custom);
		void OnStartupComplete(ref Array custom);
		void OnBeginShutdown(ref Array custom);
	}
}

namespace stdole
{
	public interface IPictureDisp
	{
	}
}
