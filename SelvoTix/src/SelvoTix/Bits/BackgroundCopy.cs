/*
 * Declares the COM interop surface for the Background Intelligent Transfer Service: enums
 * mirroring the native constants, IUnknown-based interfaces and the coclass. Creating a
 * BackgroundCopyManager instance and casting it to IBackgroundCopyManager gives access to jobs; a
 * job gets files, is resumed to start, and is completed after transfer to make the files usable.
 * Progress comes either by polling GetState or through an object implementing
 * IBackgroundCopyCallback registered on the job.
 */
using System;
using System.Runtime.InteropServices;

namespace SelvoTix.Bits {
	////////////////////////////////////////////////////////////////////////////////
	// COM declarations of the Background Intelligent Transfer Service (bits.h) that AutoUpdater
	// uses. Interface methods are declared in vtable order up to the last one called.

	public enum BG_JOB_TYPE {
		BG_JOB_TYPE_DOWNLOAD = 0,
		BG_JOB_TYPE_UPLOAD = 1,
		BG_JOB_TYPE_UPLOAD_REPLY = 2
	}

	public enum BG_JOB_PRIORITY {
		BG_JOB_PRIORITY_FOREGROUND = 0,
		BG_JOB_PRIORITY_HIGH = 1,
		BG_JOB_PRIORITY_NORMAL = 2,
		BG_JOB_PRIORITY_LOW = 3
	}

	/// <summary>
	/// A job in TRANSFERRED has its data but the files appear only after Complete, which moves it
	/// to ACKNOWLEDGED.
	/// </summary>
	public enum BG_JOB_STATE {
		BG_JOB_STATE_QUEUED = 0,
		BG_JOB_STATE_CONNECTING = 1,
		BG_JOB_STATE_TRANSFERRING = 2,
		BG_JOB_STATE_SUSPENDED = 3,
		BG_JOB_STATE_ERROR = 4,
		BG_JOB_STATE_TRANSIENT_ERROR = 5,
		BG_JOB_STATE_TRANSFERRED = 6,
		BG_JOB_STATE_ACKNOWLEDGED = 7,
		BG_JOB_STATE_CANCELLED = 8
	}

	/// <summary>
	/// Flags combine with OR and go to SetNotifyFlags as a uint; for example TRANSFERRED | ERROR is
	/// 0x0003.
	/// </summary>
	[Flags]
	public enum BG_NOTIFY : uint {
		BG_NOTIFY_JOB_TRANSFERRED = 0x0001,
		BG_NOTIFY_JOB_ERROR = 0x0002,
		BG_NOTIFY_DISABLE = 0x0004,
		BG_NOTIFY_JOB_MODIFICATION = 0x0008
	}

	[ComImport, Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyError {
		/// <summary>
		/// With default interop each void method turns a failing HRESULT into a COMException
		/// instead of returning it.
		/// </summary>
		void GetError(out int pContext, out int pCode);
		/// <summary>
		/// Pointers to structures and interfaces not modelled in C# are returned as raw IntPtr
		/// values.
		/// </summary>
		void GetFile(out IntPtr pVal);
		void GetErrorDescription(uint LanguageId, [MarshalAs(UnmanagedType.LPWStr)] out string pErrorDescription);
	}

	[ComImport, Guid("37668D37-507E-4160-9316-26306D150B12"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyJob {
		/// <summary>
		/// Every member keeps its slot even if never called, because calls go by position; removing
		/// or reordering one sends later calls to the wrong native method.
		/// </summary>
		void AddFileSet(uint cFileCount, IntPtr pFileSet);
		void AddFile([MarshalAs(UnmanagedType.LPWStr)] string RemoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string LocalName);
		void EnumFiles(out IntPtr pEnum);
		void Suspend();
		void Resume();
		void Cancel();
		void Complete();
		void GetId(out Guid pVal);
		void GetType(out BG_JOB_TYPE pVal);
		void GetProgress(out IntPtr pVal);
		void GetTimes(out IntPtr pVal);
		void GetState(out BG_JOB_STATE pVal);
		/// <summary>
		/// Fails with a COMException when the job holds no error.
		/// </summary>
		void GetError(out IBackgroundCopyError ppError);
		void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string Val);
		void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string Val);
		void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string pVal);
		void SetPriority(BG_JOB_PRIORITY Val);
		void GetPriority(out BG_JOB_PRIORITY pVal);
		/// <summary>
		/// Takes BG_NOTIFY values cast to uint.
		/// </summary>
		void SetNotifyFlags(uint Val);
		void GetNotifyFlags(out uint pVal);
		/// <summary>
		/// Expects an object that implements IBackgroundCopyCallback, passed as IUnknown.
		/// </summary>
		void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object Val);
	}

	[ComImport, Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyCallback {
		void JobTransferred([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob);
		void JobError([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, [MarshalAs(UnmanagedType.Interface)] IBackgroundCopyError pError);
		void JobModification([MarshalAs(UnmanagedType.Interface)] IBackgroundCopyJob pJob, uint dwReserved);
	}

	[ComImport, Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBackgroundCopyManager {
		/// <summary>
		/// A new job starts suspended and transfers nothing until Resume is called.
		/// </summary>
		void CreateJob([MarshalAs(UnmanagedType.LPWStr)] string DisplayName, BG_JOB_TYPE Type, out Guid pJobId, out IBackgroundCopyJob ppJob);
		/// <summary>
		/// Passed by ref because the native method takes a reference to the GUID; fails when the
		/// user has no job with that id.
		/// </summary>
		void GetJob(ref Guid jobID, out IBackgroundCopyJob ppJob);
	}

	/// <summary>
	/// Creating this class instantiates the COM object by its CLSID; casting it to
	/// IBackgroundCopyManager performs the QueryInterface.
	/// </summary>
	[ComImport, Guid("4991D34B-80A1-4291-83B6-3328366B9097"), ClassInterface(ClassInterfaceType.None)]
	public class BackgroundCopyManager {
	}
}
