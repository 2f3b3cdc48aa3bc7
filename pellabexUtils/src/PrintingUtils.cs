using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Agilix.Ink.Scribble;

/// <summary>
/// Prints the pages of a Scribble's document, a page a sheet, scaled to the sheet's margins, after the
/// print dialog (printer, copies, page range). The editor and Snapshot print through it.
/// </summary>
public class PrintingUtils
{
	/// <summary>
	/// These fields carry the job's state from PrintPages into each PrintPage callback, so one
	/// instance runs one print job at a time.
	/// </summary>
	private Document m_document;
	private int m_page;
	private int m_lastPage;

	public void Print(Form owner, object printerSettings, Scribble scribble)
	{
		PrintPages(owner, scribble);
	}

	/// <summary>
	/// Has an event handler's shape; the dialog opens with no owner window.
	/// </summary>
	public void File_Print(object sender, object e, Scribble scribble)
	{
		PrintPages(null, scribble);
	}

	private void PrintPages(IWin32Window owner, Scribble scribble)
	{
		m_document = scribble.Document;
		PrintDocument printDocument = new PrintDocument();
		PrintDialog dialog = new PrintDialog();
		dialog.Document = printDocument;
		dialog.AllowSomePages = true;
		// The dialog shows 1-based page numbers, spanning the whole document.
		dialog.PrinterSettings.MinimumPage = 1;
		dialog.PrinterSettings.MaximumPage = m_document.Pages.Count;
		dialog.PrinterSettings.FromPage = 1;
		dialog.PrinterSettings.ToPage = m_document.Pages.Count;
		if (dialog.ShowDialog(owner) != DialogResult.OK)
		{
			return;
		}
		bool somePages = dialog.PrinterSettings.PrintRange == PrintRange.SomePages;
		// The dialog's 1-based range becomes 0-based indexes: pages 2 to 4 give m_page 1 and
		// m_lastPage 3.
		m_page = somePages ? dialog.PrinterSettings.FromPage - 1 : 0;
		m_lastPage = somePages ? dialog.PrinterSettings.ToPage - 1 : m_document.Pages.Count - 1;
		// The range must be set before Print, since PrintPage reads it from the first page on.
		printDocument.PrintPage += new PrintPageEventHandler(PrintPage);
		printDocument.Print();
	}

	private void PrintPage(object sender, PrintPageEventArgs e)
	{
		Size pageSize = m_document.Pages[m_page].Size;
		Rectangle margins = e.MarginBounds;
		// The smaller ratio fits the whole page inside the margins and keeps its proportions: a
		// 21000x29700 page in 650x900 margins scales by 900/29700 ≈ 0.0303 to 636x900.
		float scale = System.Math.Min(margins.Width / (float)pageSize.Width, margins.Height / (float)pageSize.Height);
		Rectangle dest = new Rectangle(margins.X, margins.Y, (int)(pageSize.Width * scale), (int)(pageSize.Height * scale));
		// Mono's printer Graphics places text and clipped images at another scale than lines: print the page as one picture
		using (Bitmap page = new Bitmap(dest.Width, dest.Height))
		{
			using (Graphics graphics = Graphics.FromImage(page))
			{
				// The bitmap already has the target size, so the page draws at its origin and is
				// placed at the margins only when drawn to the sheet.
				new Renderer(m_document).Draw(graphics, m_page, new Rectangle(Point.Empty, dest.Size), pageSize);
			}
			e.Graphics.DrawImage(page, dest);
		}
		m_page++;
		// Printing stops once the page past m_lastPage would come next.
		e.HasMorePages = m_page <= m_lastPage;
	}
}
