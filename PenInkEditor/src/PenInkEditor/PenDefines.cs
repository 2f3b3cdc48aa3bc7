namespace PenInkEditor
{
	/// <summary>
	/// The point types that the raw-file reader (TPDFilter) gives for the records of an .eli file.
	/// </summary>
	public enum HUD
	{
		/// <summary>
		/// Each value is the number the raw-file reader reports for a record, so the numbering must
		/// stay as it is.
		/// </summary>
		ELI_POINT = 0,
		ELI_DOWN = 1,
		ELI_STROKE_BEGIN = 2,
		ELI_DATA_SEND_END = 3
	}

	/// <summary>
	/// The modes of the pen device (SetDeviceMode): ink into the editor, or move the mouse.
	/// </summary>
	public enum TabletDevEvents
	{
		PEN_MODE = 0,
		MOUSE_MODE = 1
	}

	/// <summary>
	/// The point type that the receiver gives when the pen leaves its range.
	/// </summary>
	public enum epdk_PointType
	{
		/// <summary>
		/// Zero is the only value named here.
		/// </summary>
		epOutOfProximity = 0
	}
}
