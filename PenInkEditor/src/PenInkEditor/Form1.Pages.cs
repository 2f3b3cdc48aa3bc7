/*
 * Keeps the page-thumbnail strip in dockableWindow1 in step with the pages of m_scribble's
 * document, and handles page selection and deletion. Each page gets an outer Panel whose Text is
 * its 1-based number, an inner thumb-box Panel with Text "p" plus the number, and a Label with the
 * number. Handlers find pages by parsing those Text values. The selection state lives in
 * currentPanel, currentLabelPage, currentThumbBox and m_scribble.PageIndex. The same part of the
 * form also holds the color and width menu handlers, single-page image export, the preferences
 * dialog and the receiver dead-zone test.
 */
namespace PenInkEditor
{
	using System.Diagnostics;
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Collections;
	using System.Security.Permissions;
	using System.Security.Principal;
	using System.Text;
	using System.Windows.Forms;
	using System.Resources;
	using Microsoft.Ink;
	using Microsoft.Win32;
	using TD.SandBar;
	using TD.SandDock;
	using Agilix.Ink.Scribble;
    using welleZa;

	using System.Security;
	using Agilix.Ink;

	public partial class Form1 : System.Windows.Forms.Form , IMessageFilter
	{
    /// <summary>
    /// Handles MouseUp on any of the three thumbnail controls: it works out the page number from
    /// the sender's Text, selects that page, and on a right click opens the page context menu.
    /// </summary>
    private void page_Click(object sender, MouseEventArgs e) 
    {
      
      // -1 marks "no page found" and takes the undo/redo branch at the end.
      short ThumbIndex = -1;
      if (sender.GetType().ToString() == "System.Windows.Forms.Panel")
      {
        Panel CurrentPanel = (Panel)sender;
        // A "p" prefix means the inner thumb box, e.g. "p3" gives page 3; the outer panel's Text
        // is the bare number.
        if (CurrentPanel.Text.StartsWith("p"))
        {
          ThumbIndex = Convert.ToInt16(CurrentPanel.Text.Substring(1, CurrentPanel.Text.Length -1));
          this.currentThumbBox = CurrentPanel;
        }
        else
          ThumbIndex = Convert.ToInt16(CurrentPanel.Text);
      }
      else
        if (sender.GetType().ToString() == "System.Windows.Forms.Label")
        {
          Label CurrentLabel = (Label)sender;
          ThumbIndex = Convert.ToInt16(CurrentLabel.Text);
        }
      // Selecting the page also sets currentThumbBox to that page's thumb box, so the context menu
      // below is anchored there even when the label or outer panel was clicked.
      if (ThumbIndex > -1)
      {
        this.changeSelectedPage(ThumbIndex, false, true);
        if (e.Button == MouseButtons.Right)
        {
          // The delete entries are enabled only with two or more pages, matching removePage's
          // refusal to delete the last page.
          if (PageCount > 1)
          {
            this.menuButtonItemDeletePageContext.Enabled = true;
            this.buttonItemRemovePage.Enabled = true;
            this.menuButtonItemDeletePage.Enabled = true;
          }
          else
          {
            this.menuButtonItemDeletePageContext.Enabled = false;
            this.buttonItemRemovePage.Enabled = false;
            this.menuButtonItemDeletePage.Enabled = false;
          }
          this.contextMenuBarItem1.Show(this.currentThumbBox, new Point(e.X, e.Y));
        }
      }
      else
      {
        // Reached only when the sender is neither a Panel nor a Label.
        this.updateUndoRedoSave(true);
      }
    }

    /// <summary>
    /// Paints one thumbnail by rendering its page of the shared document into the thumb box, scaled
    /// down from ink units to the thumbnail's pixel size.
    /// </summary>
    private void ThumbNail_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      // No thumbnails are painted while m_bImport is set.
      if (!m_bImport)
      {
        // Holds the form's monitor while rendering, excluding any other code that locks the form
        // instance.
        lock (this)
        {
          double zoomFactor = (this.zoom) / 400d;
          // The offset comes from the zoom level divided by 400 and the editor's horizontal
          // scroll, converted to ink space. The same value is used as both the X and the Y
          // translation below.
          int xStart = this.m_scribble.PixelToInkSpaceX(Convert.ToInt32((zoomFactor) * (this.m_scribble.ScrollPosition.X) / 6.6));

          // Maps the full page size (pageWidthAgilix by pageHeightAgilix) onto the thumbnail size
          // fPageSize.
          e.Graphics.ScaleTransform(fPageSize.Width / pageWidthAgilix, fPageSize.Height  / pageHeightAgilix);
          e.Graphics.TranslateTransform(xStart, xStart);
          
          Agilix.Ink.Scribble.Renderer r = new Agilix.Ink.Scribble.Renderer(m_scribble.Document);
          Panel CurrentPanel = (Panel)sender;
          // The sender is the inner thumb box, so "p3" is parsed to 3 and then made the 0-based
          // page index 2.
          int ThumbIndex = Convert.ToInt16(CurrentPanel.Text.Substring(1, CurrentPanel.Text.Length -1)) - 1;
          r.Draw(e.Graphics, ThumbIndex, new Rectangle(0, 0, (int)pageWidthAgilix, (int)pageHeightAgilix), new Size((int)pageWidthAgilix, (int)pageHeightAgilix));
        }
      }
    }

    /// <summary>
    /// Rejects only negative values. Any other value repaints whichever thumb box is current, not
    /// the page passed in.
    /// </summary>
    public void InvalidateThumbnailPage(int page)
    {
      if (page < 0)
        return;

      currentThumbBox.Refresh();
    }

    /// <summary>
    /// Makes pageNo (1-based) the current page: it resets scrolling if asked, moves the highlight
    /// to the page's panel and label, points the editor at the page, and refreshes the status bar
    /// and buttons. For example, pageNo 3 highlights panel "3" and label "3" and sets PageIndex to
    /// 2.
    /// </summary>
    private void changeSelectedPage(int pageNo, bool bAfterRemovePage, bool changeScrollers)
    {
      try
      {
        m_scribble.SelectNone();
        int noOfIterations = 0;
        // The scroll reset happens before the pageNo check, so it runs even when pageNo is below
        // 1.
        if (changeScrollers)
        {
          m_lastHorizontalScroll = 0;
          m_lastVerticalScroll = 0;
          m_scribble.ScrollPosition = new Point(m_lastHorizontalScroll, m_lastVerticalScroll);
          this.updateScrollersPosition();
        }

        if (pageNo < 1)
          return;

        // Removes the highlight from the previous selection. currentLabelPage is assumed set
        // whenever currentPanel is.
        if (currentPanel != null)
        {
          currentPanel.BackColor = System.Drawing.Color.White;
          currentLabelPage.BackColor = System.Drawing.Color.White;
        }

        // Only outer panels and labels are direct children here; thumb boxes sit inside their
        // outer panels.
        foreach (Control ctrl in dockableWindow1.Controls)
        {
          // Stops once both the matching panel and label have been found.
          if (noOfIterations >= 2)
          {
            break;
          }
          switch (ctrl.GetType().ToString())
          {
              #region Panel
              case "System.Windows.Forms.Panel":
              Panel CurrentPanel = (Panel)ctrl;
              if (pageNo == Convert.ToInt16(CurrentPanel.Text))
              {
                this.currentPanel = CurrentPanel;
                this.currentPanel.BackColor = Color.FromArgb(122, 150 ,223);

                // An outer panel's first child is its thumb box, added in AddThumbnail.
                IEnumerator enumerator = CurrentPanel.Controls.GetEnumerator();      
                enumerator.MoveNext();
                this.currentThumbBox = (Panel)enumerator.Current;
                ++noOfIterations;
              }
              break;
              #endregion
              #region Label
              case "System.Windows.Forms.Label":
              Label CurrentLabel = (Label)ctrl;
              if (pageNo == Convert.ToInt16(CurrentLabel.Text))
              {
                this.currentLabelPage = CurrentLabel;
                this.currentLabelPage.BackColor = Color.FromArgb(122, 150 ,223);
                ++noOfIterations;
              }  
                break;
          }
          #endregion
        }

        // Converts the 1-based thumbnail number to the 0-based page index.
        this.m_scribble.PageIndex = pageNo - 1;
        refreshPage();
        updatePagesStatusBar();
        
        updateUndoRedoSave(false);
        setPreviosNextButtons();
        m_scribble.Focus();
      }
      catch (System.Exception Ex) 
      {
        // Any exception, such as a FormatException from a non-numeric Text, is written to the
        // console and the rest of the selection steps are skipped.
        Console.WriteLine(Ex.ToString());
        return;
      }

    }

    private void updatePagesStatusBar()
    {
      // For example, PageIndex 1 with PageCount 4 shows strPages followed by "2/4".
      this.statusBarItemPages.Text = this.strPages + (m_scribble.PageIndex + 1).ToString() + "/" + PageCount.ToString();
    }

    private void updateZoomStatusBar()
    {
			try 
			{
				string ComboZoom = this.comboBoxZoom.ComboBox.SelectedItem.ToString();

        // In right-to-left layout the zoom value comes before the label text.
        if (!IsRightToLeft)
          this.statusBarItemZoom.Text = " " + this.strZoom + " " + ComboZoom + " ";
        else
          this.statusBarItemZoom.Text = " " + ComboZoom + " " + this.strZoom + " ";
			}
			catch (Exception e) 
			{
        // Covers the case of no selected zoom item, where ToString on null throws.
        System.Diagnostics.Trace.WriteLine(e.Message);
			}
    }

    /// <summary>
    /// Deletes the current page after a Yes/No confirmation, then rebuilds the thumbnail strip and
    /// reselects a valid page. It does nothing when only one page exists.
    /// </summary>
    private void removePage()
    {

      if (PageCount == 1) //Cannot delete last page
        return;

      DialogResult result = MessageBox.Show(this, this.messageboxDeletePage, appName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      switch (result)
      {
        case DialogResult.No:
          return;
        case DialogResult.Yes:
          {
            break;
          }
      }
      // PageCount is decremented before the loop, so the label test below compares against the new
      // count.
      PageCount --;
      m_scribble.DeletePage(m_scribble.PageIndex);
      // Each matching panel overwrites currentPanel, so the one removed is the last panel in
      // control order numbered at or above the deleted page. Its thumb boxes are repainted,
      // because painting reads the page by index.
      foreach (Control ctrl in dockableWindow1.Controls)
      {
        switch (ctrl.GetType().ToString())
        {
            #region Panel
            case "System.Windows.Forms.Panel":
            Panel CurrentPanel = (Panel)ctrl;
            if (m_scribble.PageIndex +1 <= Convert.ToInt16(CurrentPanel.Text))
            {
              this.currentPanel = CurrentPanel;

              IEnumerator enumerator = CurrentPanel.Controls.GetEnumerator();      
              enumerator.MoveNext();
              this.currentThumbBox = (Panel)enumerator.Current;
              if (Convert.ToInt16(CurrentPanel.Text) >= m_scribble.PageIndex +1)
              {
                this.currentThumbBox.Refresh();
              }
            }
            break;
            #endregion
            #region Label
            case "System.Windows.Forms.Label":
            Label CurrentLabel = (Label)ctrl;
            // Picks a label numbered above the new page count, which is the surplus trailing
            // label.
            if (Convert.ToInt16(CurrentLabel.Text) > PageCount)
            {
              this.currentLabelPage = CurrentLabel;
            }  
          break;
          #endregion
        }
      }
      this.dockableWindow1.Controls.Remove(this.currentPanel);
      this.dockableWindow1.Controls.Remove(this.currentLabelPage);

      // Clamps the index after deleting the last page. For example, with 3 pages, deleting index 2
      // leaves PageCount 2, so the index becomes 1.
      if (m_scribble.PageIndex + 1 > PageCount)
        m_scribble.PageIndex = PageCount - 1;

      if (m_scribble.PageIndex + 1 > 0)
        changeSelectedPage(m_scribble.PageIndex + 1, true, true);
      else
        m_scribble.Document.Pages.Clear();
      updatePagesStatusBar();
      updateUndoRedoSave(true);
      setPreviosNextButtons();
      // Rebuilds every thumbnail from the document, so numbering and layout are consistent again
      // whatever the removal loop left behind.
      updateAllThumbnails(true);
      changeSelectedPage(m_scribble.PageIndex + 1, false, true);
    }

    /// <summary>
    /// With removeOldThumbs set, it resyncs PageCount with the document and recreates one thumbnail
    /// per page. Otherwise it only re-centres the existing controls. In both cases it enforces the
    /// strip's minimum width and reselects the current page.
    /// </summary>
    public void updateAllThumbnails(bool removeOldThumbs)
    {
      if (removeOldThumbs)
      {
        PageCount = m_scribble.Document.Pages.Count;
        dockableWindow1.Controls.Clear();
        // i runs 1..PageCount, and CreateNewThumbnail takes the 0-based index i - 1.
        for (int i = 1; i < PageCount + 1; i++)
        {
          CreateNewThumbnail(i - 1);
        }
      }
      else
      {
        foreach (Control ctrl in dockableWindow1.Controls)
        {
          // Centres horizontally. For example, a 200-pixel window and a 120-pixel control give
          // Left 40.
          ctrl.Left = (this.dockableWindow1.Width - ctrl.Width) / 2;
        }
      }
      // The minimum width is the thumbnail width plus 6 pixels, so a thumbnail fits without
      // clipping.
      this.dockableWindow1.MinimumSize = new Size(fPageSize.Width + 6, 0);
      if (this.dockableWindow1.Width < this.dockableWindow1.MinimumSize.Width)
      {
        this.dockableWindow1.Width = this.dockableWindow1.MinimumSize.Width;
      }
      this.changeSelectedPage(m_scribble.PageIndex + 1, false, true);
    }

    /// <summary>
    /// Takes a 0-based index and sets currentPanel, currentThumbBox and currentLabelPage to that
    /// page's controls. Unlike changeSelectedPage, it changes no highlight, scroll or page index.
    /// </summary>
    public void getThumbnailByIndex(int index)
    {
      index++;
      IEnumerator enumerator = dockableWindow1.Controls.GetEnumerator();
      int noOfIterations = 0;
      // The loop ends after two matches (panel and label) or at the end of the controls.
      while (enumerator.MoveNext() && noOfIterations <= 1)
      {
        Control ctrl = (Control)enumerator.Current;
        switch (ctrl.GetType().ToString())
        {
            case "System.Windows.Forms.Panel":
            Panel CurrentPanel = (Panel)ctrl;
            if (index == Convert.ToInt16(CurrentPanel.Text))
            {
              this.currentPanel = CurrentPanel;

              IEnumerator enumerator2 = CurrentPanel.Controls.GetEnumerator();      
              enumerator2.MoveNext();
              this.currentThumbBox = (Panel)enumerator2.Current;
              ++noOfIterations;
            }
            break;
            case "System.Windows.Forms.Label":
            Label CurrentLabel = (Label)ctrl;
            if (index == Convert.ToInt16(CurrentLabel.Text))
            {
              this.currentLabelPage = CurrentLabel;
              ++noOfIterations;
            }  
            break;
        }
      }
    }

    /// <summary>
    /// Creates, wires and paints the thumbnail for 0-based index, which it turns into the 1-based
    /// number used in control Text.
    /// </summary>
    private void CreateNewThumbnail(int index)
    {
      index++;
      Panel newPnl;
      Panel newThumbBox;
      Label newPicLabel;
      AddThumbnail((short)index, out newPnl, out newThumbBox, out newPicLabel);

      int thumbWidthPoints = (int)this.pageWidthAgilix;
      int thumbHeightPoints = (int)this.pageHeightAgilix;                                                     
      
      // Every call resets the size of every page, not only the new one.
      for (int i = 0; i < m_scribble.Document.Pages.Count; i++)
        m_scribble.Document.Pages[i].Size = new Size(thumbWidthPoints, thumbHeightPoints);
      // The page's stationery is replaced with the result of StationeryUtils.getStationery, based
      // on the grid, margin, real-time flag and receiver place.
      m_scribble.Document.Pages[index - 1].Stationery = StationeryUtils.getStationery
          (m_scribble.Document.Pages[index - 1], grid, margin, this.m_bRealTime, this.receiverPlace, this, this.pageWidthAgilix, marginFactor);
      
      addLabelItem(newPicLabel);
      addPanelItem(newPnl);
      // All three controls route MouseUp to page_Click, which tells them apart by type and Text
      // prefix.
      newPnl.MouseUp += new MouseEventHandler(page_Click);
      newThumbBox.MouseUp += new MouseEventHandler(page_Click);
      newPicLabel.MouseUp += new MouseEventHandler(page_Click);
      newThumbBox.Paint += new System.Windows.Forms.PaintEventHandler(ThumbNail_Paint);
     
      // Paints the thumbnail at once and makes it current, so after a full rebuild currentThumbBox
      // is the last page's box until a selection changes it.
      newThumbBox.Refresh();
      currentThumbBox = newThumbBox;
    }

    /// <summary>
    /// Builds an unparented outer panel with its child thumb box, plus a number label. The caller
    /// adds the panel and label to the strip.
    /// </summary>
    private void AddThumbnail(short Index, out Panel newPicPanel, out Panel newThumbBox, out Label newPicLabel)
    {

      newPicPanel = new System.Windows.Forms.Panel();
      newThumbBox = new System.Windows.Forms.Panel();
      newPicLabel = new System.Windows.Forms.Label();
      thumbnailHeight = fPageSize.Height;
      thumbnailWidth = fPageSize.Width;
      newPicPanel.BackColor = System.Drawing.Color.White;
      // Each page takes a slot of thumbnailHeight + 30 pixels, starting 8 pixels down. For
      // example, with thumbnailHeight 100 and Index 3, the panel top is 8 + 130 * 2 = 268.
      newPicPanel.Location = new System.Drawing.Point((int)(dockableWindow1.Width / 2f - thumbnailWidth / 2f), 8 + (thumbnailHeight + 30) * (Index - 1));
      newPicPanel.Name = Index.ToString();
      newPicPanel.Text = Index.ToString();
      // The 4 extra pixels leave a 2-pixel frame around the thumb box, placed at (2,2), which
      // shows the selection highlight.
      newPicPanel.Size = new System.Drawing.Size(thumbnailWidth + 4, thumbnailHeight + 4);
      // 
      // newThumbBox
      // 
      newPicPanel.Controls.Add(newThumbBox);
      newThumbBox.BackColor = System.Drawing.Color.White;

      newThumbBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      newThumbBox.Location = new System.Drawing.Point(2, 2);
      newThumbBox.Name = "Page " + Index.ToString();
      // The "p" prefix is what lets page_Click and ThumbNail_Paint tell the thumb box from the
      // outer panel.
      newThumbBox.Text = "p" + Index.ToString();
      newThumbBox.Size = fPageSize;
      newThumbBox.TabIndex = 0;
      newThumbBox.TabStop = false;
      // 
      //newPicLabel
      // 
      newPicLabel.BackColor = System.Drawing.Color.White;
      newPicLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      newPicLabel.Size = new System.Drawing.Size(30, 16);
      // The label sits just below the panel in the same slot. For example, with thumbnailHeight
      // 100 and Index 3, its top is 111 + 260 = 371.
      newPicLabel.Location = new System.Drawing.Point((int)(dockableWindow1.Width / 2f - newPicLabel.Size.Width / 2f), thumbnailHeight + 11 + (thumbnailHeight + 30) * (Index - 1)); 
		  newPicLabel.Name = "labelPage" + Index.ToString();
      newPicLabel.TabIndex = 1;
      newPicLabel.Text = Index.ToString();
      newPicLabel.TextAlign = ContentAlignment.MiddleCenter;
    }

    /// <summary>
    /// Applies the clicked color to the selection, and updates the pen or marker color for the
    /// active tool.
    /// </summary>
    private void colorChoose(object sender, System.EventArgs e)
    {
      Selection selection = m_scribble.Selection;
      Color color = ((ColorMenuItem)sender).Color;
      // Only with nothing selected does the clicked item become colorMenuItem. With a selection,
      // the tool color below is taken from the previously chosen item, so only the selected ink is
      // recoloured.
      if (selection.IsEmpty)
      {
        if (colorMenuItem != null)
        {
          colorMenuItem.Checked = false;
        }
        colorMenuItem = (ColorMenuItem)sender;
      }
      if ((currentTool == TOOL.PEN) || (currentTool == TOOL.ERASER))
      {
        inkColor = colorMenuItem.Color;
        penColorMenuItem = colorMenuItem;
        if (m_scribble.StylusState.StylusMode is WritingInstrumentMode)
        {
          (m_scribble.StylusState.StylusMode as WritingInstrumentMode).Attributes.Color = penColorMenuItem.Color;
        }
        // Moves the check mark to the item of the active tool and makes that item colorMenuItem.
        colorMenuSelectedColor();
      }
      else if (currentTool == TOOL.MARKER)
      {
        markerColor = colorMenuItem.Color;
        markerColorMenuItem = colorMenuItem;
        if (m_scribble.StylusState.StylusMode is WritingInstrumentMode)
        {
          (m_scribble.StylusState.StylusMode as WritingInstrumentMode).Attributes.Color = markerColorMenuItem.Color;
        }
        colorMenuSelectedColor();
      }
      // The format is applied between a temporary PenMode and LassoMode, so the overlay is always
      // left in LassoMode.
      m_scribble.Overlay.CurrentMode = new PenMode();
      Format format = new Format();
      format.Color = color;
      m_scribble.Format(format);
      m_scribble.Overlay.CurrentMode = new LassoMode();
			m_scribble.Refresh();
			m_LastRefresh = DateTime.Now;
    }

    /// <summary>
    /// Sets the text color for the selection through an undoable FormatCommand. It also becomes the
    /// default font color when nothing is selected.
    /// </summary>
    private void textColorChoose(object sender, System.EventArgs e)
    {
      Selection selection = m_scribble.Selection;
      // textColor is updated even when a selection exists, but m_fontColor only when nothing is
      // selected.
      textColor = ((ColorMenuItem)sender).Color;
      if (selection.IsEmpty)
      {
        m_fontColor = textColor;
        if (textColorMenuItem != null)
        {
          textColorMenuItem.Checked = false;
        }
        textColorMenuItem = (ColorMenuItem)sender;
        textColorMenuSelectedColor();
      }
      FormatCommand formatCmd = new FormatCommand();

      // set the format command color								
      formatCmd.State.Color = textColor;			

      m_scribble.ExecuteCommand(formatCmd);
      updateUndoRedoSave(true);
    }

    /// <summary>
    /// Keeps the pen and marker color items mutually exclusive, with colorMenuItem following the
    /// active tool. Eraser counts as pen.
    /// </summary>
    private void colorMenuSelectedColor() 
    {
      if ((currentTool == TOOL.PEN) || (currentTool == TOOL.ERASER))
      {
        penColorMenuItem.Checked = true;
        markerColorMenuItem.Checked = false;
        colorMenuItem = penColorMenuItem;
      }
      else
      {
        markerColorMenuItem.Checked = true;
        penColorMenuItem.Checked = false;
        colorMenuItem = markerColorMenuItem;
      }
    }

    private void textColorMenuSelectedColor() 
    {
      textColorMenuItem.Checked = true;
    }

    /// <summary>
    /// Radio-style width selection: it unchecks the previous item, checks the sender, stores its
    /// width and reapplies the pen. The marker and eraser handlers below follow the same pattern.
    /// </summary>
    private void penWidthChoose(object sender, System.EventArgs e) 
    {
      if (widthMenuItem != null)
        widthMenuItem.Checked = false;

      widthMenuItem = (WidthMenuItem)sender;
      widthMenuItem.Checked = true;
      inkWidth = Convert.ToInt16(widthMenuItem.Width);
      choosePen(true);
			m_scribble.Refresh();
			m_LastRefresh = DateTime.Now;
      updateUndoRedoSave(true);
    }

    private void markerWidthChoose(object sender, System.EventArgs e) 
    {
      if (markerWidthMenuItem != null)
        markerWidthMenuItem.Checked = false;

      markerWidthMenuItem = (WidthMenuItem)sender;
      markerWidthMenuItem.Checked = true;
      markerWidth = Convert.ToInt16(markerWidthMenuItem.Width);
      chooseMarker(true);
			m_scribble.Refresh();
			m_LastRefresh = DateTime.Now;
      updateUndoRedoSave(true);
    }

    private void eraserWidthChoose(object sender, System.EventArgs e) 
    {
      if (eraserWidthMenuItem != null)
        eraserWidthMenuItem.Checked = false;

      eraserWidthMenuItem = (WidthMenuItem)sender;
      eraserWidthMenuItem.Checked = true;
      eraserWidth = Convert.ToInt16(eraserWidthMenuItem.Width);
      // Unlike the pen and marker handlers, this one does not refresh the editor.
      chooseEraser(true);
      updateUndoRedoSave(true);
    }

    /// <summary>
    /// With no current file name, the string "Temp" is passed to SendEmail instead.
    /// </summary>
    private void sendEmail()
    {
      String extension = Path.GetExtension(CurFileName).ToLower();
      if (!(CurFileName.Equals("")))
      {
        m_graphicsUtils.SendEmail(CurFileName);
      }
      else
        m_graphicsUtils.SendEmail("Temp");
    }

    private void insertPicture()
    {
      m_scribble.InsertPicture();
    }

    /// <summary>
    /// Saves at JPEG quality 100, using the last codec in the list whose MIME type is image/jpeg.
    /// </summary>
    private void SaveAsJpeg(Image imgToSave, string strFileName)
    {

      // Encoder parameter for image quality

      // JPEG image codec

      System.Drawing.Imaging.ImageCodecInfo ImageCodec = null;
      System.Drawing.Imaging.EncoderParameters eParams = new System.Drawing.Imaging.EncoderParameters(1);
      eParams.Param[0] = new System.Drawing.Imaging.EncoderParameter
        (System.Drawing.Imaging.Encoder.Quality, 100L);
      System.Drawing.Imaging.ImageCodecInfo[] Codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
      foreach (System.Drawing.Imaging.ImageCodecInfo codec in Codecs)
      {
        if (codec.MimeType == "image/jpeg")
          ImageCodec = codec;
      }

      imgToSave.Save(strFileName, ImageCodec, eParams);
    }

    /// <summary>
    /// Exports the current page as an image in the format chosen by the dialog's filter index. The
    /// matching extension is appended when the typed name lacks it.
    /// </summary>
    private void savePageAs()
    {
      String extension = Path.GetExtension(CurFileName).ToLower();
      savePageAsFileDialog = new SaveFileDialog();

      savePageAsFileDialog.Filter = "JPEG File Interchange Format(*.jpeg)|*.jpeg|Graphics Interchange Format(*.gif)|*.gif|Portable Network Graphics(*.png)|*.png|Windows Bitmap(*.bmp)|*.bmp";
      savePageAsFileDialog.Title = "Save an Image File";
      savePageAsFileDialog.FilterIndex = 1;
      savePageAsFileDialog.RestoreDirectory = true;

      if (savePageAsFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        string CurFilePageAsName = savePageAsFileDialog.FileName;
        try
        {
          // In real-time mode, every page's background image transparency is set to 0 for the
          // export and back to 1 afterwards, including on failure.
          if (m_bRealTime)
          {
            this.RemoveDeadZone();
          }
          // GDI+ needs the source stream to stay open for the life of an image from FromStream, so
          // the image is disposed before the stream is closed.
          MemoryStream ms = new MemoryStream();
          Agilix.Ink.Converters.Image.ExportPage(this.m_scribble.Document, this.m_scribble.PageIndex, ms);
          Image MyBitmap = System.Drawing.Image.FromStream(ms);

          string ImageFilter = CurFilePageAsName.ToLower();
          // Filter indexes 1 to 4 follow the order of the Filter string: jpeg, gif, png, bmp. The
          // check is case-insensitive, so "notes.PNG" is kept and "notes" becomes "notes.png".
          switch (savePageAsFileDialog.FilterIndex)
          {
            case 1:
              if (!ImageFilter.EndsWith(".jpeg"))
              {
                CurFilePageAsName += ".jpeg";
              }
              SaveAsJpeg(MyBitmap, CurFilePageAsName);
              break;
            case 2:
              if (!ImageFilter.EndsWith(".gif"))
              {
                CurFilePageAsName += ".gif";
              }
              MyBitmap.Save(CurFilePageAsName, System.Drawing.Imaging.ImageFormat.Gif);
              break;
            case 3:
              if (!ImageFilter.EndsWith(".png"))
              {
                CurFilePageAsName += ".png";
              }
              MyBitmap.Save(CurFilePageAsName, System.Drawing.Imaging.ImageFormat.Png);
              break;
            case 4:
              if (!ImageFilter.EndsWith(".bmp"))
              {
                CurFilePageAsName += ".bmp";
              }
              MyBitmap.Save(CurFilePageAsName, System.Drawing.Imaging.ImageFormat.Bmp);
              break;
          }
          MyBitmap.Dispose();
          ms.Close();

          if (m_bRealTime)
          {
            this.RestoreDeadZone();
          }
        }
        catch (Exception e)
        {
          // Logs the exception, restores the background transparency and shows the error with the
          // target file name.
          Console.WriteLine("agilix falls sometimes on this operation " + e.ToString());
          if (m_bRealTime)
          {
            this.RestoreDeadZone();
          }
          MessageBox.Show(this, messageboxUnableToSaveFile + " " + CurFilePageAsName + "\n" + e.Message, messageboxErrorSavingFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      // Runs whether or not the dialog was confirmed.
      updateUndoRedoSave(true);
    }

    /// <summary>
    /// Shows the page setup dialog modally and, if applied, saves each changed setting under the
    /// ProductInfo.EPOSKEY registry key. When the format changes, it resizes the pages, rebuilds
    /// the thumbnails and reselects the current page.
    /// </summary>
    private void openPreferences(string currentTab)
    {
      bool formatChanged = false;
      bool pageColorChanged = false;
      
      // pageSetupForm.instance() supplies the dialog, and it is refilled with current values
      // before each showing.
      pageSetupForm1 = pageSetupForm.instance();
      pageSetupForm1.loadLangauge(m_languageFile);
      pageSetupForm1.setCurrentValues(PageWidth, PageHeight, isInches, pageColor, MaxPageHeight, MaxPageWidth, MinPageHeight, MinPageWidth);
      pageSetupForm1.Icon = this.Icon;
      pageSetupForm1.ShowDialog(this);
      if (pageSetupForm1.IsApply)
      {
        if (pageSetupForm1.PageColor != pageColor)
        {
          // The real document and its Modified flag are set aside while the stationery color is
          // changed on a blank Document, then put back, so the color change does not alter the
          // user's document state.
          Document tmpDoc = m_scribble.Document;
          bool isModified = m_scribble.Modified;

          m_scribble.Document = new Document();
          pageColor = pageSetupForm1.PageColor;
          m_scribble.Stationery.BackgroundColor = pageColor;
          m_scribble.Stationery.BackgroundColorStyle = StationeryColorStyle.Custom;
          m_scribble.Refresh();
          pageColorChanged = true;
          
          m_scribble.Document = tmpDoc;
          m_scribble.Modified = isModified;

          reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Page_Color", pageColor.Name);
          formatChanged = true;
        }
        if (pageSetupForm1.PageWidth != pageWidth)
        {
          pageWidth = pageSetupForm1.PageWidth;
          readReceiverPlace();
          axPellabexX1.SetPageSize((short)pageWidth, (short)pageHeight);
          // Dimensions are stored as tenths in a DWORD. For example, 21.0 is stored as 210.
          reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PageWidth", Convert.ToInt16(pageSetupForm1.PageWidth * 10));
          // A width change also sets pageColorChanged, which later triggers
          // saveAllStationerySettings. A height change does not.
          pageColorChanged = true;
          formatChanged=true;
        }
        if (pageSetupForm1.PageHeight != pageHeight)
        {
          pageHeight = pageSetupForm1.PageHeight;
          readReceiverPlace();
          axPellabexX1.SetPageSize((short)pageWidth, (short)pageHeight);
          reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PageHeight", Convert.ToInt16(pageSetupForm1.PageHeight * 10));
          formatChanged = true;
        }
        if (pageSetupForm1.IsInches != isInches)
        {
          isInches = pageSetupForm1.IsInches;
          reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Units", isInches ? 1 : 0);
        }
        if (pageSetupForm1.PrintQuality != printQuality)
        {
          printQuality = pageSetupForm1.PrintQuality;
          reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PrintQuality", printQuality);
        }
        // Dividing by 0.1 multiplies by 10. For example, 21 becomes 210, which is compared with
        // the stored millimetre values and later passed to changePageSize divided by 10 again.
        float newWidth =((float)pageSetupForm1.numericUpDownWidth.Value/ 0.1f);
        float newHeight =((float)pageSetupForm1.numericUpDownHeight.Value/ 0.1f);
        if (pageSetupForm1.IsInches)
        {
          newHeight = (float)pageSetupForm.InchToMillimeter(newHeight);
          newWidth = (float)pageSetupForm.InchToMillimeter(newWidth);
        }
        if ((m_A4Height_mm != newHeight) || (m_A4Width_mm != newWidth))
        {
          formatChanged = true;
        }
        if (formatChanged)
        {
          changePageSize(newWidth / 10, newHeight / 10);
          refreshPage();

          // The right margin line is moved only when the page width in ink units differs from its
          // initial value.
          if (pageWidthAgilix != InitilalpageWidthAgilix)
          {
            m_scribble.Stationery.RightMarginLineSpacing = (int)pageWidthAgilix - marginFactor;
          }
          if (pageColorChanged)
          {
            this.saveAllStationerySettings();
          }
          updateAllThumbnails(true);
          if (pageSetupForm1.IsApply)
          {
            changeSelectedPage(m_scribble.PageIndex + 1, false, true);
          }
          else
          {
            changeSelectedPage(m_scribble.PageIndex + 1, false, false);
          }
        }
        
        // Every page is resized to the current ink-unit page size whenever the dialog was applied,
        // even without a format change.
        for (int i = 0; i < m_scribble.Document.Pages.Count; i++)
        {
          m_scribble.Document.Pages[i].Size = new Size((int)pageWidthAgilix, (int)pageHeightAgilix);
        }

      }
		}

    /// <summary>
    /// Returns true when ink point (X,Y) lies in the region reserved near the receiver. Straight
    /// sides test a strip against the page edge, scaled by 10. Corner placements cut off a triangle
    /// with a 45-degree line, such as X + Y below a fixed distance for the upper-left corner. An
    /// unrecognised placement returns false.
    /// </summary>
    private bool DeadZone(int X, int Y)
    {
      switch (this.receiverPlace)
      {
        case U_RECEIVER_PLACE_UP:
          if (Y < STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE + CLIPS_DISTANCE)
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_UP_RIGHT:
          // Upper-right corner: X - Y grows towards that corner, so larger values lie inside the
          // cut.
          if (X - Y > (pageWidth * 10 )- 601.03925)
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_RIGHT:
          if (X > (pageWidth * 10) - (DEAD_ZONE_DISTANCE + CLIPS_DISTANCE + 24))
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_DOWN_RIGHT:
          if (X + Y > (pageHeight* 10) + (pageWidth * 10) - 601.03925)
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_DOWN:
          if (Y > (pageHeight * 10) - (STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE + CLIPS_DISTANCE))
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_DOWN_LEFT:
          if (Y - X > (pageHeight * 10) - 601.03925)
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_LEFT:
          if (X < DEAD_ZONE_DISTANCE + CLIPS_DISTANCE + 24)
          {
            return true;
          }
          break;
        case U_RECEIVER_PLACE_UP_LEFT:
          if (X + Y < 601.03925)
          {
            return true;
          }
          break;
      }
      // No case matched, or the point is outside the placement's zone.
      return false;
    }

    /// <summary>
    /// Rebuilds all thumbnails when the receiver placement differs from old_receiverPlace, or when
    /// forced.
    /// </summary>
    private void UpdateDeadZone(bool bForceUpdate)
    {
      if (this.receiverPlace != this.old_receiverPlace  || bForceUpdate)
      {
        updateAllThumbnails(true);
      }
    }
    /// <summary>
    /// Sets background image transparency to 0 on every page, resyncing PageCount first. savePageAs
    /// pairs it with RestoreDeadZone.
    /// </summary>
    public void RemoveDeadZone()
    {
      PageCount = m_scribble.Document.Pages.Count;
      for (int i = 1; i < PageCount + 1; i++)
      {
        m_scribble.Document.Pages[i - 1].Stationery.BackgroundImageTransparency = 0.0f;
      }
      m_scribble.Refresh();
      this.m_LastRefresh = DateTime.Now;
    }
    /// <summary>
    /// Sets every page's background image transparency back to 1 and refreshes the editor.
    /// </summary>
    public void RestoreDeadZone()
    {
      PageCount = m_scribble.Document.Pages.Count;
      for (int i = 1; i < PageCount + 1; i++)
      {
        m_scribble.Document.Pages[i - 1].Stationery.BackgroundImageTransparency = 1.0f;
      }
      m_scribble.Refresh();
      this.m_LastRefresh = DateTime.Now;
    }
  }
}
