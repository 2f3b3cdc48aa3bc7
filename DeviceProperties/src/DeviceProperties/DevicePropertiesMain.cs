using System;
using System.Windows.Forms;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// Starts DeviceProperties.exe: the pen clock (PELLABEX_SAProp), or with the argument
	/// /devicemanager the digital pen device manager (PELLABEXPropNew).
	/// </summary>
	public class DevicePropertiesMain
	{
		[STAThread]
		static void Main(string[] args)
		{
			// The switch is matched exactly and case-sensitively; any other first argument opens
			// the pen clock.
			if (args.Length > 0 && args[0].Equals("/devicemanager"))
				Application.Run(PELLABEXPropNew.instance());
			else
				Application.Run(PELLABEX_SAProp.instance());
		}
	}
}
