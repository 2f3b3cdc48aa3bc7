// Stand-in for OpenDlg's OpenDialogPlaces: an open file dialog whose places bar shows the places added (see README.md).
using System;
using System.Collections;
using System.Windows.Forms;

namespace OpenDlg
{
	/// <summary>The shell's special folders that can stand in the places bar (CSIDL values).</summary>
	public enum CSIDLPlace
	{
		Desktop = 0x0000,
		Personal = 0x0005,
		Recent = 0x0008,
		MyComputer = 0x0011,
		MyNetworkPlaces = 0x0013
	}

	public class PlacesCollection
	{
		internal ArrayList m_places = new ArrayList();

		public void Add(string path)
		{
			m_places.Add(path);
		}

		public void Add(CSIDLPlace place)
		{
			m_places.Add(place);
		}
	}

	public class OpenDialogPlaces
	{
		private PlacesCollection m_places = new PlacesCollection();
		private OpenFileDialog m_dialog = new OpenFileDialog();

		public PlacesCollection Places
		{
			get { return m_places; }
		}

		public OpenFileDialog OpenDialog
		{
			get { return m_dialog; }
		}

		/// <summary>Puts the places added into the dialog's places bar.</summary>
		public void Init()
		{
			m_dialog.CustomPlaces.Clear();
			foreach (object place in m_places.m_places)
			{
				string path = place is CSIDLPlace ? PathOf((CSIDLPlace)place) : (string)place;
				if (path.Length > 0)
				{
					m_dialog.CustomPlaces.Add(path);
				}
			}
		}

		/// <summary>Empties the places bar and the places, for the next use.</summary>
		public void Reset()
		{
			m_dialog.CustomPlaces.Clear();
			m_places.m_places.Clear();
		}

		private static string PathOf(CSIDLPlace place)
		{
			switch (place)
			{
				case CSIDLPlace.Desktop:
					return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				case CSIDLPlace.Personal:
					return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				case CSIDLPlace.Recent:
					return Environment.GetFolderPath(Environment.SpecialFolder.Recent);
				case CSIDLPlace.MyComputer:
					return Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
				default:
					return Environment.GetFolderPath(Environment.SpecialFolder.NetworkShortcuts);
			}
		}
	}
}
