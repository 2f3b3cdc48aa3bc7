// Stand-in for AxTPDFilterLib's AxTPDFilter, the ActiveX reader of the pen's raw .eli files (see README.md).
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxTPDFilterLib
{
	/// <summary>
	/// Reads an .eli file: records of three little-endian 16-bit values (x, y, point type). After
	/// ReadRawFile returns, the records are raised as TPDPoint events on the UI thread, followed by
	/// one event of type DATA_SEND_END, the end of the data.
	/// </summary>
	public class AxTPDFilter : Control, ISupportInitialize
	{
		public const int DATA_SEND_END = 3;
		const int RESOLUTION = 100;
		const int RECORDS_PER_TICK = 200;

		private short[] m_records = new short[0];
		private int m_next;
		private Timer m_timer;

		public event _DTPDFilterEvents_TPDPointEventHandler TPDPoint;

		public AxHost.State OcxState { get; set; }

		public AxTPDFilter()
		{
			m_timer = new Timer();
			m_timer.Interval = 10;
			m_timer.Tick += new EventHandler(OnTick);
		}

		/// <summary>Reads the file; answers its size in bytes (6 a point), 0 when it has no points.</summary>
		public long ReadRawFile(ref string fileName, int flags)
		{
			byte[] bytes = File.ReadAllBytes(fileName);
			m_records = new short[bytes.Length / 6 * 3];
			Buffer.BlockCopy(bytes, 0, m_records, 0, m_records.Length * 2);
			m_next = 0;
			if (m_records.Length > 0)
			{
				m_timer.Start();
			}
			return m_records.Length * 2;
		}

		private void OnTick(object sender, EventArgs e)
		{
			for (int i = 0; i < RECORDS_PER_TICK && m_next < m_records.Length; i++, m_next += 3)
			{
				Raise(m_records[m_next], m_records[m_next + 1], m_records[m_next + 2]);
			}
			if (m_next >= m_records.Length)
			{
				m_timer.Stop();
				Raise(0, 0, DATA_SEND_END);
			}
		}

		private void Raise(int x, int y, int type)
		{
			if (TPDPoint != null)
			{
				TPDPoint(this, new _DTPDFilterEvents_TPDPointEvent(x, y, type, RESOLUTION));
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class _DTPDFilterEvents_TPDPointEvent
	{
		public int lngX;
		public int lngY;
		public int lngType;
		public int lngResolution;

		public _DTPDFilterEvents_TPDPointEvent(int x, int y, int type, int resolution)
		{
			lngX = x;
			lngY = y;
			lngType = type;
			lngResolution = resolution;
		}
	}

	public delegate void _DTPDFilterEvents_TPDPointEventHandler(object sender, _DTPDFilterEvents_TPDPointEvent e);
}
