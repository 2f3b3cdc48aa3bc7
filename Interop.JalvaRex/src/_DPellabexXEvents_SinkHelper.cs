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

		public	int m_dwCookie;
		

		public	void DeviceTimeOut(int a)
		{
			if (m_DeviceTimeOutDelegate != null)
			{
				m_DeviceTimeOutDelegate(a);
				return;
			}
		}
		

		public	void EnumDevice(int a)
		{
			if (m_EnumDeviceDelegate != null)
			{
				m_EnumDeviceDelegate(a);
				return;
			}
		}
		

		public	void DeviceRemoveComplete(int a)
		{
			if (m_DeviceRemoveCompleteDelegate != null)
			{
				m_DeviceRemoveCompleteDelegate(a);
				return;
			}
		}
		

		public	void DeviceArrival(int a)
		{
			if (m_DeviceArrivalDelegate != null)
			{
				m_DeviceArrivalDelegate(a);
				return;
			}
		}
		

		public	void ReceivePoint(int a, int b, short c, short d, short e, short f, short g, short h, short i)
		{
			if (m_ReceivePointDelegate != null)
			{
				m_ReceivePointDelegate(a, b, c, d, e, f, g, h, i);
				return;
			}
		}
		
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
