/*
 * Exposes the five device events through the provider's add_ and remove_ methods, and tears down
 * its event connection. Each event is implemented explicitly, so it is reached only through
 * _DPellabexXEvents_Event, and ReleaseConnectionPoint undoes the subscriptions recorded in the
 * sink helpers.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace JalvaRex
{
	internal	sealed partial class _DPellabexXEvents_EventProvider
	{
		event _DPellabexXEvents_ReceivePointEventHandler _DPellabexXEvents_Event.ReceivePoint
		{
			add { add_ReceivePoint(value); }
			remove { remove_ReceivePoint(value); }
		}

		event _DPellabexXEvents_DeviceArrivalEventHandler _DPellabexXEvents_Event.DeviceArrival
		{
			add { add_DeviceArrival(value); }
			remove { remove_DeviceArrival(value); }
		}

		event _DPellabexXEvents_DeviceRemoveCompleteEventHandler _DPellabexXEvents_Event.DeviceRemoveComplete
		{
			add { add_DeviceRemoveComplete(value); }
			remove { remove_DeviceRemoveComplete(value); }
		}

		event _DPellabexXEvents_EnumDeviceEventHandler _DPellabexXEvents_Event.EnumDevice
		{
			add { add_EnumDevice(value); }
			remove { remove_EnumDevice(value); }
		}

		event _DPellabexXEvents_DeviceTimeOutEventHandler _DPellabexXEvents_Event.DeviceTimeOut
		{
			add { add_DeviceTimeOut(value); }
			remove { remove_DeviceTimeOut(value); }
		}

		/// <summary>
		/// Unadvises every sink helper and releases the connection point (what Dispose calls).
		/// </summary>
		private	void ReleaseConnectionPoint()
		{
			// Locks on the provider object itself, so the teardown cannot interleave with other
			// code that locks on the same object.
			Monitor.Enter(this);
			try
			{
				// The field is null once released, so a second call does nothing.
				if (m_ConnectionPoint != null)
				{
					foreach (_DPellabexXEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					{
						// Each sink helper's cookie ends that helper's subscription, so the source
						// stops calling into it.
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
