/*
 * Connects managed event handlers to the COM object's outgoing event interface. The constructor
 * stores the object's connection point container. The first add_ call after construction, or after
 * the list was emptied, runs Init to find the connection point and create the sink list. Each add_
 * then creates a new sink helper, advises it on the connection point and records it. Each remove_
 * finds the first sink holding an equal delegate, unadvises it, and releases the connection point
 * when that sink was the last one. All add_ and remove_ methods lock the provider instance, so
 * they run one at a time.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace JalvaRex
{
	internal	sealed partial class _DPellabexXEvents_EventProvider : _DPellabexXEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set only by the constructor, where the cast throws InvalidCastException if the given
		/// object does not implement UCOMIConnectionPointContainer.
		/// </summary>
		private	UCOMIConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one sink helper per subscription, in the order the subscriptions were added. It is
		/// null before the first subscription and again after the last removal.
		/// </summary>
		private	ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means no connection point is held, and every add_ method tests exactly this to
		/// decide whether Init must run first.
		/// </summary>
		private	UCOMIConnectionPoint m_ConnectionPoint;
		

		/// <summary>
		/// Looks up the connection point for the event interface ID and creates an empty sink list.
		/// Because both fields are reset to null after the last removal, a later subscription runs
		/// Init again.
		/// </summary>
		private	void Init()
		{
			Guid guid = new Guid("d00380a3-9f36-4d18-83db-ef7c82777a98");
			this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out this.m_ConnectionPoint);
			this.m_aEventSinkHelpers = new ArrayList();
		}
		

		public	void add_DeviceTimeOut(_DPellabexXEvents_DeviceTimeOutEventHandler eventHandler)
		{
			// Locks the provider itself, so this method and every other add_ and remove_ method
			// run one at a time.
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper sinkHelper = new _DPellabexXEvents_SinkHelper();
				// Advise fills the sink's cookie, which remove_ later hands to Unadvise. The sink
				// is advised before its delegate is set, so an event that arrives in between finds
				// the field null and the sink ignores it.
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				// Combining a null field with the handler yields the handler itself, so the sink
				// holds exactly this one delegate, which is what the Equals test in remove_
				// compares against.
				sinkHelper.m_DeviceTimeOutDelegate = (_DPellabexXEvents_DeviceTimeOutEventHandler)Delegate.Combine(sinkHelper.m_DeviceTimeOutDelegate, eventHandler);
				// Every subscription gets its own sink and its own Advise call. For example, two
				// handlers subscribed to DeviceTimeOut give two sinks, two cookies and a list
				// count of 2.
				m_aEventSinkHelpers.Add(sinkHelper);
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
				// The count is read before anything is removed, so the count>1 test below sees the
				// size the list had before this removal.
				int count = m_aEventSinkHelpers.Count;
				int index = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper sinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Only sinks whose DeviceTimeOut delegate is set can match. The first
						// equal one is removed and the loop stops at once, so the index shift
						// caused by RemoveAt does not matter. A handler that was never added
						// matches nothing and the method does nothing.
						if (sinkHelper.m_DeviceTimeOutDelegate != null && sinkHelper.m_DeviceTimeOutDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							// If other sinks remain, the connection point is kept. For example,
							// with a count of 2 this breaks, while with a count of 1 the list is
							// now empty, so the connection point is released and both fields are
							// nulled.
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						index++;
						if (index>=count)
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
		

		/// <summary>
		/// This method follows the same steps as add_DeviceTimeOut but sets only the EnumDevice
		/// delegate. A sink therefore forwards only the event it was created for and ignores the
		/// other four.
		/// </summary>
		public	void add_EnumDevice(_DPellabexXEvents_EnumDeviceEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper sinkHelper = new _DPellabexXEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_EnumDeviceDelegate = (_DPellabexXEvents_EnumDeviceEventHandler)Delegate.Combine(sinkHelper.m_EnumDeviceDelegate, eventHandler);
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		/// <summary>
		/// This method matches on the EnumDevice delegate, so a handler equal to one held for a
		/// different event is not removed here.
		/// </summary>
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
				int index = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper sinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (sinkHelper.m_EnumDeviceDelegate != null && sinkHelper.m_EnumDeviceDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						index++;
						if (index>=count)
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
				_DPellabexXEvents_SinkHelper sinkHelper = new _DPellabexXEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_DeviceRemoveCompleteDelegate = (_DPellabexXEvents_DeviceRemoveCompleteEventHandler)Delegate.Combine(sinkHelper.m_DeviceRemoveCompleteDelegate, eventHandler);
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
		

		/// <summary>
		/// The final-removal rule counts sinks of all five events together, so the connection point
		/// stays held while any event still has a subscriber.
		/// </summary>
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
				int index = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper sinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (sinkHelper.m_DeviceRemoveCompleteDelegate != null && sinkHelper.m_DeviceRemoveCompleteDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						index++;
						if (index>=count)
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
				_DPellabexXEvents_SinkHelper sinkHelper = new _DPellabexXEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_DeviceArrivalDelegate = (_DPellabexXEvents_DeviceArrivalEventHandler)Delegate.Combine(sinkHelper.m_DeviceArrivalDelegate, eventHandler);
				m_aEventSinkHelpers.Add(sinkHelper);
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
				int index = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper sinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (sinkHelper.m_DeviceArrivalDelegate != null && sinkHelper.m_DeviceArrivalDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						index++;
						if (index>=count)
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
		

		/// <summary>
		/// ReceivePoint subscriptions get their own sinks in the same shared list and through the
		/// same connection point as the other four events.
		/// </summary>
		public	void add_ReceivePoint(_DPellabexXEvents_ReceivePointEventHandler eventHandler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_DPellabexXEvents_SinkHelper sinkHelper = new _DPellabexXEvents_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_ReceivePointDelegate = (_DPellabexXEvents_ReceivePointEventHandler)Delegate.Combine(sinkHelper.m_ReceivePointDelegate, eventHandler);
				m_aEventSinkHelpers.Add(sinkHelper);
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
				int index = 0;
				if (0<count)
				{
					while (true)
					{
						_DPellabexXEvents_SinkHelper sinkHelper = (_DPellabexXEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (sinkHelper.m_ReceivePointDelegate != null && sinkHelper.m_ReceivePointDelegate.Equals(eventHandler))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
							if (count>1)
							{
								break;
							}
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
							break;
						}
						index++;
						if (index>=count)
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
		

		/// <summary>
		/// The constructor only stores the container. No connection point is looked up until the
		/// first add_ call.
		/// </summary>
		public	_DPellabexXEvents_EventProvider(object container)
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)container;
		}
		

		/// <summary>
		/// Calls ReleaseConnectionPoint and then tells the garbage collector to skip finalization
		/// of this instance.
		/// </summary>
		public	void Dispose()
		{
			ReleaseConnectionPoint();
			System.GC.SuppressFinalize(this);
		}
	}
}
