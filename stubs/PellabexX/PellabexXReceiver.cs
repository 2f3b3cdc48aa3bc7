// Stand-in for the Pellabex pen receiver device and its ActiveX control PellabexX (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace JalvaRex
{
	/// <summary>
	/// One receiver (base ID 1) that is there while the connection is open, unless the setting PELLABEX_PEN_POINTS
	/// names a file that is not there (no receiver plugged in). The pen's points are read from
	/// the text file that the setting PELLABEX_PEN_POINTS names (one "x y type" a line, bit 0 of type set while
	/// the pen is near: 1 hovering, 3 writing) and are raised as ReceivePoint on the UI thread while connected and not paused.
	/// </summary>
	public class PellabexXReceiver : _DPellabexX
	{
		public const int BaseID = 1;
		const int POINTS_PER_TICK = 20;

		private _DPellabexXEvents m_events;
		private Timer m_timer;
		private Queue<short[]> m_points = new Queue<short[]>();
		private Queue<Action> m_deviceEvents = new Queue<Action>();
		private bool m_connected;
		private bool m_paused;
		private short m_deviceMode;

		public PellabexXReceiver(_DPellabexXEvents events)
		{
			m_events = events;
			m_timer = new Timer();
			m_timer.Interval = 10;
			m_timer.Tick += new EventHandler(OnTick);
		}

		public void StartConnection()
		{
			m_points.Clear();
			string file = Environment.GetEnvironmentVariable("PELLABEX_PEN_POINTS");
			// a points file named but not there: no receiver is plugged in
			m_connected = string.IsNullOrEmpty(file) || File.Exists(file);
			if (!m_connected)
			{
				return;
			}
			if (!string.IsNullOrEmpty(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] fields = line.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length >= 3)
					{
						m_points.Enqueue(new short[] { short.Parse(fields[0]), short.Parse(fields[1]), short.Parse(fields[2]) });
					}
				}
			}
			m_deviceEvents.Enqueue(delegate { m_events.DeviceArrival(BaseID); });
			m_timer.Start();
		}

		public void StopConnection()
		{
			m_connected = false;
			m_timer.Stop();
			m_points.Clear();
			m_deviceEvents.Clear();
		}

		public void EnumDevices()
		{
			if (m_connected)
			{
				m_deviceEvents.Enqueue(delegate { m_events.EnumDevice(BaseID); });
			}
		}

		public int GetDeviceCount()
		{
			return m_connected ? 1 : 0;
		}

		public void PauseConnection(short Active)
		{
			m_paused = Active != 0;
		}

		public short SetPageSize(short PageWidth, short PageHeight)
		{
			return 0;
		}

		public void SetDeviceMode(int DeviceID, short PenMode)
		{
			m_deviceMode = PenMode;
		}

		public short GetDeviceMode(int DeviceID)
		{
			return m_deviceMode;
		}

		private void OnTick(object sender, EventArgs e)
		{
			while (m_connected && m_deviceEvents.Count > 0)
			{
				m_deviceEvents.Dequeue()();
			}
			for (int i = 0; i < POINTS_PER_TICK && m_connected && !m_paused && m_points.Count > 0; i++)
			{
				short[] point = m_points.Dequeue();
				m_events.ReceivePoint(BaseID, 0, point[0], point[1], 0, 0, point[2], 0, 0);
			}
		}

		// The rest of the control's interface: calls that the suite does not make.
		public void DelSource(short BaseID, short TerminalID) { }
		public void CaptureExclusiveSource(short BaseID, short TerminalID) { }
		public void IgnoreSource(short BaseID, short TerminalID) { }
		public void ScanNewDevices() { }
		public void debugStartDSP() { }
		public void debugSetDSPMethod(int DeviceID, short MethodID) { }
		public short debugGetDSPMethod(int DeviceID) { return 0; }
		public void debugSetKey(short nKey) { }
		public int debugGetDSPMethodName(short MethodID) { return 0; }
		public int GetVersion() { return 0; }
		public void SetExclusiveMode(short Active) { }
		public void SendMeOnlyMode(short Active) { }
		public short GetBaseStationType(int DeviceID) { return 0; }
		public int GetBaseStationMemory(int DeviceID) { return 0; }
		public void EraseBaseStationMemory(int DeviceID) { }
		public void SetBaseStationIndicationLed(int DeviceID, short Active) { }
		public void StopBaseStationMemory(int DeviceID) { }
		public void debugSetDSPTestMethod(int DeviceID, short TestMethod) { }
		public void AboutBox() { }
	}
}
