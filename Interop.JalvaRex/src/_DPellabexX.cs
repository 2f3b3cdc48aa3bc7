/*
 * Declares the control's dispatch-only interface: one method for each DispId from 1 through 26,
 * plus AboutBox at -552. Because the interface is IDispatch-based, a call is bound by its DispId
 * through IDispatch::Invoke rather than by its position in a vtable. PellabexXClass implements
 * this interface with identical DispIds. Changing a DispId in one place without the other makes
 * the same method name reach different dispatch members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace JalvaRex
{
	/// <summary>
	/// The Guid is the interface ID. InterfaceIsIDispatch makes the runtime call through IDispatch,
	/// so the order of members here does not affect binding, but each DispId must match the
	/// component's type library. FHidden marks the interface as hidden in the type library, and
	/// FDispatchable marks it as reachable through IDispatch.
	/// </summary>
	[ComImport, Guid("5B6CEE3F-995B-4598-BD35-06FF77AA5C5F"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _DPellabexX
	{
		/// <summary>
		/// DispIds 1 to 26 are consecutive with no gaps. When editing, keep each number tied to its
		/// method, because the number is what is sent to Invoke.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
		void StartConnection();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
		void StopConnection();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
		void EnumDevices();

		/// <summary>
		/// The source methods take 16-bit BaseID and TerminalID values, narrower than the int IDs
		/// carried by the events.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(4)]
		void DelSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
		void CaptureExclusiveSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
		void IgnoreSource([In] short BaseID, [In] short TerminalID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
		int GetDeviceCount();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
		void ScanNewDevices();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
		void debugStartDSP();

		/// <summary>
		/// The debug methods address a device by a 32-bit DeviceID and choose a method by a 16-bit
		/// MethodID, matching the types that debugGetDSPMethod returns and debugGetDSPMethodName
		/// accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(10)]
		void debugSetDSPMethod([In] int DeviceID, [In] short MethodID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
		short debugGetDSPMethod([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(12)]
		void debugSetKey([In] short nKey);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)]
		int debugGetDSPMethodName([In] short MethodID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
		int GetVersion();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)]
		void SetExclusiveMode([In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)]
		void PauseConnection([In] short Active);

		/// <summary>
		/// Width and height each travel as a 16-bit value, and the result is a short.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)]
		short SetPageSize([In] short PageWidth, [In] short PageHeight);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)]
		void SendMeOnlyMode([In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(19)]
		short GetBaseStationType([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(20)]
		int GetBaseStationMemory([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(21)]
		void EraseBaseStationMemory([In] int DeviceID);

		/// <summary>
		/// The Active flags in this interface are passed as short rather than bool, so the caller
		/// chooses the numeric value sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(22)]
		void SetBaseStationIndicationLed([In] int DeviceID, [In] short Active);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(23)]
		void StopBaseStationMemory([In] int DeviceID);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(24)]
		void debugSetDSPTestMethod([In] int DeviceID, [In] short TestMethod);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(25)]
		void SetDeviceMode([In] int DeviceID, [In] short PenMode);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(26)]
		short GetDeviceMode([In] int DeviceID);

		/// <summary>
		/// AboutBox uses the standard reserved DispId -552 instead of the next number in the
		/// sequence.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552)]
		void AboutBox();
	}
}
