namespace pellabexFiles
{
	using System;
	using System.IO;
	using Agilix.Ink.Scribble;
	using PdfSharp.Drawing;
	using PdfSharp.Pdf;
	using PenInkEditor;

	/// <summary>
	/// Exports a document to a PDF file: each page as a picture on a PDF page of the page's size.
	/// </summary>
	public class FileExportPDF
	{
		private Document m_document;
		private string m_fileName;

		public Document document
		{
			get { return m_document; }
			set { m_document = value; }
		}

		public string fileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		/// <summary>
		/// Writes the PDF, showing how far it has got in a progress window titled with label.
		/// </summary>
		public void Export(string label)
		{
			Progress progress = new Progress();
			progress.Text = label;
			progress.Show();
			try
			{
				// The file is written only after every page has been added. On failure nothing is
				// saved, and the progress window still closes.
				using (PdfDocument pdf = new PdfDocument())
				{
					for (int i = 0; i < m_document.Pages.Count; i++)
					{
						MemoryStream image = new MemoryStream();
						Agilix.Ink.Converters.Image.ExportPage(m_document, i, image);
						PdfPage page = pdf.AddPage();
						// ink units are hundredths of a millimetre; PDF points are 1/72 inch
						page.Width = XUnit.FromMillimeter(m_document.Pages[i].Size.Width / 100.0);
						page.Height = XUnit.FromMillimeter(m_document.Pages[i].Size.Height / 100.0);
						using (XGraphics graphics = XGraphics.FromPdfPage(page))
						using (XImage picture = XImage.FromStream(image))
						{
							// The picture is stretched over the whole page, so its pixel size
							// never changes the page size. A page 21000 units wide is 210 mm,
							// about 595 points.
							graphics.DrawImage(picture, 0, 0, page.Width.Point, page.Height.Point);
						}
						// Whole percent: after page 1 of 3 it shows 33.
						progress.Complete = 100 * (i + 1) / m_document.Pages.Count;
					}
					pdf.Save(m_fileName);
				}
			}
			finally
			{
				progress.Close();
			}
		}
	}
}
