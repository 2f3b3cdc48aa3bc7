using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace JalvaRex
{
	internal	sealed partial class _DPellabexXEvents_EventProvider : _DPellabexXEvents_Event, System.IDisposable
	{
		private	UCOMIConnectionPointContainer m_ConnectionPointContainer;

		private	ArrayList m_aEventSinkHelpers;

		private	UCOMIConnectionPoint m_ConnectionPoint;
		

		private	void Init()
		{
			UCOMIConnectionPoint uCOMIConnectionPoint = null;
			Guid guid = new Guid("d00380a3-9f36-4d18-83db-ef7c82777a98");
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out uCOMIConnectionPoint);
			this.m_ConnectionPoint = (UCOMIConnectionPoint)uCOMIConnectionPoint;
			this.m_aEventSinkHelpers = new ArrayList();
		}
		

		public	void add_DeviceTimeOut(_DPellabexXEvents_DeviceTimeOutEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = new _DPellabexXEvents_SinkHelper();
				int num = 0;
				m_ConnectionPoint.Advise(_DPellabexXEvents_SinkHelper, out num);
				_DPellabexXEvents_SinkHelper.m_dwCookie = num;
				_DPellabexXEvents_SinkHelper.m_DeviceTimeOutDelegate = (_DPellabexXEvents_DeviceTimeOutEventHandler)Delegate.Combine((Delegate)(_DPellabexXEvents_SinkHelper.m_DeviceTimeOutDelegate), (Delegate)eventHandler);
				m_aEventSinkHelpers.Add(_DPellabexXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void remove_DeviceTimeOut(_DPellabexXEvents_DeviceTimeOutEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int num = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[num];
						if (_DPellabexXEvents_SinkHelper.m_DeviceTimeOutDelegate != null && _DPellabexXEvents_SinkHelper.m_DeviceTimeOutDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(num);
							m_ConnectionPoint.Unadvise(_DPellabexXEvents_SinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						num++;
						if (num>=count)
						{
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void add_EnumDevice(_DPellabexXEvents_EnumDeviceEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = new _DPellabexXEvents_SinkHelper();
				int num = 0;
				m_ConnectionPoint.Advise(_DPellabexXEvents_SinkHelper, out num);
				_DPellabexXEvents_SinkHelper.m_dwCookie = num;
				_DPellabexXEvents_SinkHelper.m_EnumDeviceDelegate = (_DPellabexXEvents_EnumDeviceEventHandler)Delegate.Combine((Delegate)(_DPellabexXEvents_SinkHelper.m_EnumDeviceDelegate), (Delegate)eventHandler);
				m_aEventSinkHelpers.Add(_DPellabexXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void remove_EnumDevice(_DPellabexXEvents_EnumDeviceEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int num = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[num];
						if (_DPellabexXEvents_SinkHelper.m_EnumDeviceDelegate != null && _DPellabexXEvents_SinkHelper.m_EnumDeviceDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(num);
							m_ConnectionPoint.Unadvise(_DPellabexXEvents_SinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						num++;
						if (num>=count)
						{
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void add_DeviceRemoveComplete(_DPellabexXEvents_DeviceRemoveCompleteEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = new _DPellabexXEvents_SinkHelper();
				int num = 0;
				m_ConnectionPoint.Advise(_DPellabexXEvents_SinkHelper, out num);
				_DPellabexXEvents_SinkHelper.m_dwCookie = num;
				_DPellabexXEvents_SinkHelper.m_DeviceRemoveCompleteDelegate = (_DPellabexXEvents_DeviceRemoveCompleteEventHandler)Delegate.Combine((Delegate)(_DPellabexXEvents_SinkHelper.m_DeviceRemoveCompleteDelegate), (Delegate)eventHandler);
				m_aEventSinkHelpers.Add(_DPellabexXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void remove_DeviceRemoveComplete(_DPellabexXEvents_DeviceRemoveCompleteEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int num = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[num];
						if (_DPellabexXEvents_SinkHelper.m_DeviceRemoveCompleteDelegate != null && _DPellabexXEvents_SinkHelper.m_DeviceRemoveCompleteDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(num);
							m_ConnectionPoint.Unadvise(_DPellabexXEvents_SinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						num++;
						if (num>=count)
						{
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void add_DeviceArrival(_DPellabexXEvents_DeviceArrivalEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = new _DPellabexXEvents_SinkHelper();
				int num = 0;
				m_ConnectionPoint.Advise(_DPellabexXEvents_SinkHelper, out num);
				_DPellabexXEvents_SinkHelper.m_dwCookie = num;
				_DPellabexXEvents_SinkHelper.m_DeviceArrivalDelegate = (_DPellabexXEvents_DeviceArrivalEventHandler)Delegate.Combine((Delegate)(_DPellabexXEvents_SinkHelper.m_DeviceArrivalDelegate), (Delegate)eventHandler);
				m_aEventSinkHelpers.Add(_DPellabexXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void remove_DeviceArrival(_DPellabexXEvents_DeviceArrivalEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int num = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[num];
						if (_DPellabexXEvents_SinkHelper.m_DeviceArrivalDelegate != null && _DPellabexXEvents_SinkHelper.m_DeviceArrivalDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(num);
							m_ConnectionPoint.Unadvise(_DPellabexXEvents_SinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						num++;
						if (num>=count)
						{
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void add_ReceivePoint(_DPellabexXEvents_ReceivePointEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = new _DPellabexXEvents_SinkHelper();
				int num = 0;
				m_ConnectionPoint.Advise(_DPellabexXEvents_SinkHelper, out num);
				_DPellabexXEvents_SinkHelper.m_dwCookie = num;
				_DPellabexXEvents_SinkHelper.m_ReceivePointDelegate = (_DPellabexXEvents_ReceivePointEventHandler)Delegate.Combine((Delegate)(_DPellabexXEvents_SinkHelper.m_ReceivePointDelegate), (Delegate)eventHandler);
				m_aEventSinkHelpers.Add(_DPellabexXEvents_SinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	void remove_ReceivePoint(_DPellabexXEvents_ReceivePointEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int num = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper _DPellabexXEvents_SinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[num];
						if (_DPellabexXEvents_SinkHelper.m_ReceivePointDelegate != null && _DPellabexXEvents_SinkHelper.m_ReceivePointDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(num);
							m_ConnectionPoint.Unadvise(_DPellabexXEvents_SinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						num++;
						if (num>=count)
						{
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		public	_DPellabexXEvents_EventProvider(object container)
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
		}
		

		public	void Dispose()
		{
			ReleaseConnectionPoint();
			System.GC.SuppressFinalize(this);
		}
	}
}
