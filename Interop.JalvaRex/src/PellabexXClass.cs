/*
 * Exposes a COM control as a managed class whose members have no managed bodies: each method is an
 * extern stub that the runtime forwards to the COM object by its DispId. The methods mirror the
 * _DPellabexX dispatch interface with the same DispIds. The five events are also extern, and the
 * class implements _DPellabexXEvents_Event, the same interface the event provider in this document
 * implements. A caller creates the class, calls its methods directly, and subscribes to its events
 * to receive callbacks from the control.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace JalvaRex
{
	/// <summary>
	/// The Guid is the class ID used to create the COM object, and the TypeLibType flags copy the
	/// type library's creatable, licensed and control attributes. ClassInterfaceType.None means no
	/// extra class interface is generated, so clients reach the object only through the interfaces
	/// listed after the colon. ComSourceInterfaces names the outgoing event interface in a string
	/// where each name ends with a null character and a double null ends the list.
	/// </summary>
	[ComImport, Guid("F319A269-DA20-4B02-8A31-5C90D6F155D8"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("JalvaRex._DPellabexXEvents\0\0")]
	public class PellabexXClass : _DPellabexX, PellabexX, _DPellabexXEvents_Event
	{
		/// <summary>
		/// Each member has InternalCall with MethodCodeType.Runtime and no body, so the runtime
		/// supplies the call. The DispId, 1 here, must equal the DispId of the same member in
		/// _DPellabexX, or the call reaches a different dispatch member.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
		public virtual extern void StartConnection();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
		public virtual extern void StopConnection();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
		public virtual extern void EnumDevices();

		/// <summary>
		/// BaseID and TerminalID are 16-bit here, while the events deliver BaseID and TerminalID as
		/// int. An ID received from an event can be passed back only if it fits in -32768..32767.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
		public virtual extern void DelSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
		public virtual extern void CaptureExclusiveSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
		public virtual extern void IgnoreSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
		public virtual extern int GetDeviceCount();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
		public virtual extern void ScanNewDevices();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
		public virtual extern void debugStartDSP();

		/// <summary>
		/// DeviceID is a 32-bit int in every method that takes it, unlike the short BaseID of the
		/// source methods above.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)]
		public virtual extern void debugSetDSPMethod([In] int DeviceID, [In] short MethodID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
		public virtual extern short debugGetDSPMethod([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)]
		public virtual extern void debugSetKey([In] short nKey);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)]
		public virtual extern int debugGetDSPMethodName([In] short MethodID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
		public virtual extern int GetVersion();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)]
		public virtual extern void SetExclusiveMode([In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)]
		public virtual extern void PauseConnection([In] short Active);

		/// <summary>
		/// Both page dimensions are 16-bit, so each one must lie in -32768..32767, and the result
		/// comes back as a short.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)]
		public virtual extern short SetPageSize([In] short PageWidth, [In] short PageHeight);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)]
		public virtual extern void SendMeOnlyMode([In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(19)]
		public virtual extern short GetBaseStationType([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20)]
		public virtual extern int GetBaseStationMemory([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(21)]
		public virtual extern void EraseBaseStationMemory([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(22)]
		public virtual extern void SetBaseStationIndicationLed([In] int DeviceID, [In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(23)]
		public virtual extern void StopBaseStationMemory([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(24)]
		public virtual extern void debugSetDSPTestMethod([In] int DeviceID, [In] short TestMethod);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(25)]
		public virtual extern void SetDeviceMode([In] int DeviceID, [In] short PenMode);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(26)]
		public virtual extern short GetDeviceMode([In] int DeviceID);

		/// <summary>
		/// -552 is the standard dispatch ID reserved for a control's AboutBox member, so this entry
		/// keeps that number and does not continue the 1..26 sequence.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552)]
		public virtual extern void AboutBox();

		/// <summary>
		/// None of the five events has a managed add or remove body, so subscription goes through
		/// the runtime. The event provider in this document has one add_/remove_ pair for each of
		/// the same five events.
		/// </summary>
		public virtual extern event _DPellabexXEvents_ReceivePointEventHandler ReceivePoint;

		public virtual extern event _DPellabexXEvents_DeviceArrivalEventHandler DeviceArrival;

		public virtual extern event _DPellabexXEvents_DeviceRemoveCompleteEventHandler DeviceRemoveComplete;

		public virtual extern event _DPellabexXEvents_EnumDeviceEventHandler EnumDevice;

		public virtual extern event _DPellabexXEvents_DeviceTimeOutEventHandler DeviceTimeOut;
	}
}
