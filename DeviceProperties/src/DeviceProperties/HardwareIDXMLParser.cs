using System.Xml;
using System.Collections;
using System.IO;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// Initial functionality to parse the Driver Installer XML file to get the 
	/// HardwareIDs the device supports.
	/// </summary>
	public class HardwareIDXMLParser
	{
		/// <summary>
		///  First time parsing the XML.
		/// </summary>
		public HardwareIDXMLParser(FileStream xmlFile)
		{
			hardwareID = new ArrayList();
			Load(xmlFile);
		}

		/// <summary>
		///  Load the Stream XML.
		/// </summary>
		private void Load(FileStream stream)
		{
			XmlTextReader xml = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xml.XmlResolver = null;

			xml.MoveToContent();
			Load(xml);
			xml.Close();
		}

		/// <summary>
		///  Main Logic to parse the XML to get the HardwareIDs for the file. This is baisc and
		///  simple logic there is much more specific logic related to installation, Custom Installation
		///  and about what all Installations this Driver Supports.
		/// </summary>
		private void Load(XmlReader xml)
		{	
			// Each child element of the root contributes its first attribute's value; an empty
			// root gives an empty list.
			xml.MoveToElement();

			if (!xml.IsEmptyElement)
			{
				xml.Read();
				while (xml.NodeType != XmlNodeType.EndElement)
				{
					// For the HID element read to get HardwareID for that Driver
					if (xml.NodeType == XmlNodeType.Element) 
					{
						// Without an attribute the reader stays on the element, whose Value is
						// empty, so "" is added.
						xml.MoveToNextAttribute(); // Otherwise would point to <HID>
						hardwareID.Add(xml.Value);
					}
					xml.Read();
				}
			}
		}

		/// <summary>
		/// Property to get the Hardware ID.
		/// </summary>
		public ArrayList HardwareIDList
		{
			get
			{
				return hardwareID;
			}
		}

		/// <summary>
		/// List of the Hardware IDs read from the XML file.
		/// </summary>
		private ArrayList hardwareID;
	}
}
