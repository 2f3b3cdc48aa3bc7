/*
 * Receives calls on the outgoing event interface and forwards each one to its matching delegate
 * field, if that field is set; otherwise the call returns without doing anything. The event
 * provider creates one instance per subscription and sets only one of the five delegate fields.
 */
using System.Runtime.InteropServices;

namespace JalvaRex
{
	[ClassInterface(ClassInterfaceType.None)]
	public	sealed class _DPellabexXEvents_SinkHelper : _DPellabexXEvents 
	{
		public	_DPellabexXEvents_DeviceTimeOutEventHandler m_DeviceTimeOutDelegate;

		public	_DPellabexXEvents_EnumDeviceEventHandler m_EnumDeviceDelegate;

		public	_DPellabexXEvents_DeviceRemoveCompleteEventHandler m_DeviceRemoveCompleteDelegate;

		public	_DPellabexXEvents_DeviceArrivalEventHandler m_DeviceArrivalDelegate;

		public	_DPellabexXEvents_ReceivePointEventHandler m_ReceivePointDelegate;

		/// <summary>
		/// This is the cookie returned by Advise, which the provider passes to Unadvise to
		/// disconnect this sink.
		/// </summary>
		public	int m_dwCookie;
		

		public	void DeviceTimeOut(int BaseID)
		{
			if (m_DeviceTimeOutDelegate != null)
			{
				m_DeviceTimeOutDelegate(BaseID);
				return;
			}
		}
		

		public	void EnumDevice(int BaseID)
		{
			if (m_EnumDeviceDelegate != null)
			{
				m_EnumDeviceDelegate(BaseID);
				return;
			}
		}
		

		public	void DeviceRemoveComplete(int BaseID)
		{
			if (m_DeviceRemoveCompleteDelegate != null)
			{
				m_DeviceRemoveCompleteDelegate(BaseID);
				return;
			}
		}
		

		public	void DeviceArrival(int BaseID)
		{
			if (m_DeviceArrivalDelegate != null)
			{
				m_DeviceArrivalDelegate(BaseID);
				return;
			}
		}
		

		/// <summary>
		/// All nine arguments, including the 16-bit X, Y, Z, P, Type, Resolution and Extended
		/// values, are passed on unchanged.
		/// </summary>
		public	void ReceivePoint(int BaseID, int TerminalID, short X, short Y, short Z, short P, short Type, short Resolution, short Extended)
		{
			if (m_ReceivePointDelegate != null)
			{
				m_ReceivePointDelegate(BaseID, TerminalID, X, Y, Z, P, Type, Resolution, Extended);
				return;
			}
		}
		
		/// <summary>
		/// The constructor is internal, so only code in this assembly creates sinks, and every sink
		/// starts with a zero cookie and no delegates.
		/// </summary>
		internal	_DPellabexXEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_DeviceTimeOutDelegate = null;
			this.m_EnumDeviceDelegate = null;
			this.m_DeviceRemoveCompleteDelegate = null;
			this.m_DeviceArrivalDelegate = null;
			this.m_ReceivePointDelegate = null;
		}
	}
}
