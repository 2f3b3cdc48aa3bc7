/*
 * Declares the COM-facing types of the PellabexX device control. PellabexX joins the dispatch
 * interface with the event interface, and through CoClass `new PellabexX()` creates a
 * PellabexXClass.
 */
using System.Runtime.InteropServices;

namespace JalvaRex
{
	[ComImport, Guid("5B6CEE3F-995B-4598-BD35-06FF77AA5C5F"), CoClass(typeof(PellabexXClass))]
	public interface PellabexX : _DPellabexX, _DPellabexXEvents_Event
	{
	}

	/// <summary>
	/// ComEventInterface sends every add and remove of these five events to
	/// _DPellabexXEvents_EventProvider, which hooks them to the control's _DPellabexXEvents source.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(_DPellabexXEvents), typeof(_DPellabexXEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface _DPellabexXEvents_Event
	{
		event _DPellabexXEvents_ReceivePointEventHandler ReceivePoint;

		event _DPellabexXEvents_DeviceArrivalEventHandler DeviceArrival;

		event _DPellabexXEvents_DeviceRemoveCompleteEventHandler DeviceRemoveComplete;

		event _DPellabexXEvents_EnumDeviceEventHandler EnumDevice;

		event _DPellabexXEvents_DeviceTimeOutEventHandler DeviceTimeOut;
	}
}
