/*
 * Turns captured pen points into ink strokes and draws a pen or marker cursor icon over the
 * scribble control, saving and restoring the 32×32 pixels under the icon through memory device
 * contexts. InitGraphics must run first: it loads the icons, builds the Graphics objects and
 * memory DCs, and calls createScribblerDC to take the raw HDCs that every BitBlt uses;
 * ReleaseGraphics hands them back. calcOffsets turns the control's scroll position into pixel
 * offsets, and every draw and clear adds them. The class also rotates ink on pages chosen from a
 * page-range string, recolors or resizes selected strokes, changes text color and mails the
 * document as a temporary PDF. Most shared state is reached through Form1.instance().
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Collections;
using Microsoft.Ink;
using Microsoft.Win32;
using Agilix.Ink;
using Agilix.Ink.Scribble;

namespace PenInkEditor
{
	public class GraphicsUtils
	{
		
		
		//stroke array to connect points
		public int		m_TmpArrCount			= 0;
		/// <summary>
		/// Captured points, filled by callers; putPoints reads entries 1 to m_pointsCnt-1 and skips
		/// index 0. Capacity is 4096 points.
		/// </summary>
		public Point[]		m_ptsArr				= new Point[4096];
		public PointF[]		m_TmpArr				= new PointF[4096];
		// brush for pen color (mary instead of draw with black color
		private Brush		myBrush;
		
		
		
		/// <summary>
		/// Created in InitGraphics; DrawIconPenDown sets its width to the UI width it is given.
		/// </summary>
		private Pen			myPen;
		
		//a flag to draw pen icon/make mary or not
		public bool			m_bHover				= false;
		public bool			m_bChanged				= false;

		//members for the icon to draw over the ink
		public Point		m_previousPoint			= new Point(0, 0);
		/// <summary>
		/// Point that putPoints passes to DrawIconHover so the background under the hover icon is
		/// saved again once a stroke ends.
		/// </summary>
		public Point		m_previousPointHover	= new Point(0, 0);
		

		public Bitmap		penIcon;
		public Bitmap		markerIcon;
		/// <summary>
		/// Switched between penIcon and markerIcon by the tool argument at the start of each draw
		/// method.
		/// </summary>
		public Bitmap		currentIcon;

		/// <summary>
		/// Raw HDCs taken in createScribblerDC: the control's screen DC and the memory DC holding
		/// pixels saved under the hover icon. IntPtr.Zero means not held.
		/// </summary>
		private IntPtr		m_hdc					= IntPtr.Zero;
		private IntPtr		m_hMemdc				= IntPtr.Zero;
		/// <summary>
		/// m_graphics paints icons straight onto the control; memDC wraps the hover memory DC;
		/// memDCHover wraps the memory DC that holds memBmpPenDown.
		/// </summary>
		private Graphics	m_graphics,memDC,memDCHover;
		private Bitmap		memBmp;
		/// <summary>
		/// Side in pixels of both saved areas. Icons sit with their bottom-left corner at the
		/// point: point (100,200) with zero offsets covers x 100–132, y 168–200.
		/// </summary>
		private int			m_dcSize				= 32;
		/// <summary>
		/// clientDC is first built in InitGraphics and then replaced in createScribblerDC.
		/// </summary>
		private Graphics	clientDC, clientDCHover;
		
		
		/// <summary>
		/// Pen-down counterparts of m_hdc and m_hMemdc, used by DrawIconPenDown and
		/// ClearPenDownIcon.
		/// </summary>
		private IntPtr		m_hdcPenDown			= IntPtr.Zero;
		private IntPtr		m_hMemdcPenDown			= IntPtr.Zero;
		private Bitmap		memBmpPenDown;

		private Color		m_Color;
		
		
		/// <summary>
		/// Segment geometry written by FixPoitns and read by DrawIconPenDown. lastNorm survives
		/// between calls, so each quad starts on the edge where the previous one ended.
		/// </summary>
		private float		length;
		private PointF[]	poly					= new PointF[4];
		private PointF		lineStart				= new PointF();
		private PointF		currMouseXY				= new PointF();
		private PointF		lineEnd					= new PointF();
		private PointF		norm					= new PointF();
		private PointF		dir						= new PointF(0,0);
		private PointF		lastDir					= new PointF(0,0);
		private PointF		lastNorm				= new PointF(0,0);

		/// <summary>
		/// Count of valid points in m_ptsArr; a stroke or segment polygon needs more than one.
		/// </summary>
		public		int		m_pointsCnt				= 0;
		/// <summary>
		/// True once an area has been saved, so a clear only blits back pixels that were saved.
		/// ReleaseDoubleBufferMemory sets both to false.
		/// </summary>
		public		bool	clearIconHover			= false;
		public		bool	clearIconPenDown		= false;
		/// <summary>
		/// Guards putPoints against building a second stroke while one is being built.
		/// </summary>
		public		bool	m_bAddingPoints			= false;
		/// <summary>
		/// Whole-pixel scroll offsets, the ceilings of FdeltaX and FdeltaY from calcOffsets.
		/// </summary>
		public		int		deltaX					= 0;
		public		int		deltaY					= 0;
		
		/// <summary>
		/// Stroke size in ink units that putPoints applies. FixPoitns sets it to UI width ×
		/// DEF_INK_SIZE or × DEF_MARK_SIZE; resetInkWidth sets it to penSizeFactor.
		/// </summary>
		private int	inkWidth                        = 30;
		private int	inkHeight                       = 30;


		public		double FdeltaX					= 0.001;
		public		double FdeltaY					= 0.001;
		/// <summary>
		/// RotatePagesToRecevier scales strokes only while this is 0.
		/// </summary>
		public		int	   Rotatecount				= 0;
		/// <summary>
		/// Transparency 175 marks a stroke as a marker stroke; the width-change methods compare
		/// against it to tell pen strokes from marker strokes.
		/// </summary>
		private     int    markerTransparencyFactor = 175;
		/// <summary>
		/// UI width multipliers used when resizing selected strokes, giving the same sizes
		/// FixPoitns gives new strokes.
		/// </summary>
		private     int    markerSizeFactor         = 75;
		private     int    penSizeFactor            = 30;
		

		public static int DEF_INK_SIZE = 30;
		public static int DEF_MARK_SIZE = 75;
		/// <summary>
		/// Last stroke built by putPoints, passed to OnOverlayStrokeAdded.
		/// </summary>
		private Stroke m_stroke;
		public int m_strokeCount;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// 
		public GraphicsUtils() 
		{
			m_Color				= Color.MediumBlue;
			m_pointsCnt			= 0;
		}
				
		/// <summary>
		/// Add points to the strokes array
		/// </summary>
		/// <param name="bShowHoverIcon">A flag to determine next stroke if the hover is shown</param>
		/// <param name="color">The ink color</param>
		/// <returns>True if the next stroke would have hover</returns>
		/// 
		public bool putPoints(bool bShowHoverIcon, Color color,Form1.TOOL tool)
		{
			// Stays false unless a stroke is built and the hover icon was requested.
			bool	bNextShowIcon = false;
			
			try
			{
				// Needs at least two points and no build already running; otherwise nothing
				// changes and false is returned.
				if ((m_pointsCnt > 1) && !m_bAddingPoints )
				{
					m_TmpArrCount = 0;
					m_bAddingPoints = true;
					{
						// Index 0 is dropped: with m_pointsCnt = 5, entries 1–4 are copied into a
						// 4-point array.
						Point[] pointsArray = new Point[m_pointsCnt - 1 ];
						Array.Copy(m_ptsArr, 1, pointsArray, 0, m_pointsCnt - 1);
						m_stroke = Form1.instance().m_scribble.Ink.CreateStroke(pointsArray);
					}
					// Alpha is forced to 255; marker translucency comes from Transparency below,
					// not from the color.
					Color drawColor = System.Drawing.Color.FromArgb(255,color);
					DrawingAttributes da = new DrawingAttributes();
					da.AntiAliased = true; 
					da.Color = drawColor;
					da.Width = inkWidth;
					da.Height = inkHeight;
					da.RasterOperation = RasterOperation.CopyPen;
					// Marker strokes get transparency 175 of 255, pen strokes 0 (opaque). The
					// width-change methods rely on this exact value.
					if (tool == Form1.TOOL.MARKER)
					{
                        da.Transparency = (byte)markerTransparencyFactor;
					}
					else
					{
						da.Transparency = 0;
					}
					m_stroke.DrawingAttributes = da;
                     
					// Count is cleared only after the stroke exists, so the next stroke starts
					// from an empty buffer.
					m_pointsCnt = 0;
					m_bAddingPoints = false;
					


					// Restores the background under the pen-down icon, then saves the area at the
					// hover point without drawing or clearing (both flags false).
					if (bShowHoverIcon) 
					{
						ClearPenDownIcon(m_previousPoint);
						DrawIconHover(m_previousPointHover, m_previousPointHover,false,false,tool);
						bNextShowIcon=true;
					}
					// send a signal that might change the dead-zone area (based on stroke)
					if ((Form1.instance().m_bRealTime) && (Form1.instance().m_scribble.StylusMode !=  new LassoMode()))
					{
						// switch to lasso in real-time mode
						Form1.instance().m_scribble.StylusMode = new LassoMode();
					}
					// Called after the drawing attributes are set, so the control gets the
					// finished stroke.
					Form1.instance().m_scribble.OnOverlayStrokeAdded(m_stroke);
				}
			}
			catch (System.Exception e)
			{
				// Any failure clears the count and the guard so the next input starts fresh; false
				// is returned.
				Console.WriteLine(e.ToString());
				m_pointsCnt = 0;
				m_bAddingPoints = false;
			}
			return bNextShowIcon;
		}
		
		public void InitGraphics()
		{
			// Only resets the two clear flags, so no stale saved area is blitted back after
			// reinitialising.
			ReleaseDoubleBufferMemory();
			//points(eraser) count
			m_pointsCnt	= 0;
			//mem bitmap for icon (we don't want to draw the icon for every point)
			//draw for hover

			myBrush = new SolidBrush(Color.Black);
			myPen = new Pen(Color.MediumBlue,10);
			// Each icon is read from a resource stream via Utility.getImage and copied into a new
			// Bitmap.
			penIcon = new Bitmap(Bitmap.FromStream(Utility.getImage("pen_corsur_new.ico")));
         
		    markerIcon = new Bitmap(Bitmap.FromStream(Utility.getImage("marker_corsur_new.ico")));
            
            
			currentIcon = penIcon;

			// m_graphics is the surface the icons are drawn on.
			m_graphics = Form1.instance().m_scribble.CreateGraphics();
			m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
			m_graphics.CompositingQuality = CompositingQuality.HighSpeed;
			// 32×32 bitmap backing the hover memory DC.
			memBmp = new Bitmap(m_dcSize, m_dcSize);
			clientDC = Form1.instance().m_scribble.CreateGraphics();
			clientDC.SmoothingMode = SmoothingMode.AntiAlias;
			clientDC.CompositingQuality = CompositingQuality.HighQuality;
			// The HDC is held only long enough to create a compatible memory DC, select the bitmap
			// into it and wrap it, then released; GDI+ calls on a Graphics fail while its HDC is
			// held.
			IntPtr hdc = clientDC.GetHdc();
			IntPtr hMemdc = Win32Support.CreateCompatibleDC(hdc);
			//Select a bitmap into the memory DC.
			Win32Support.SelectObject(hMemdc, memBmp.GetHbitmap());
			//Create a Graphics object wrapper for the Graphics object Handle we already have.
			memDC = Graphics.FromHdc(hMemdc);
			clientDC.ReleaseHdc(hdc);
			
			//draw for pen down
			memBmpPenDown = new Bitmap(m_dcSize, m_dcSize);
			// Same pattern for the pen-down buffer.
			Graphics tmpDC = Form1.instance().m_scribble.CreateGraphics();
			tmpDC.SmoothingMode = SmoothingMode.AntiAlias;
			tmpDC.CompositingQuality = CompositingQuality.HighQuality;
			IntPtr hdc2 = tmpDC.GetHdc();
			IntPtr hMemdc2 = Win32Support.CreateCompatibleDC(hdc2);
			//Select a bitmap into the memory DC.
			Win32Support.SelectObject(hMemdc2, memBmpPenDown.GetHbitmap());

			memDCHover = Graphics.FromHdc(hMemdc2);
			memDCHover.SmoothingMode = SmoothingMode.AntiAlias;
			memDCHover.CompositingQuality = CompositingQuality.HighQuality;
			tmpDC.ReleaseHdc(hdc2);

			// Leaves all four HDCs held until ReleaseGraphics.
			createScribblerDC();
		}
		
		public void createScribblerDC()
		{
			// Fresh Graphics objects for the control. While these HDCs are held, clientDC,
			// clientDCHover, memDC and memDCHover are used only through the raw handles;
			// m_graphics stays free for drawing icons.
			clientDC = Form1.instance().m_scribble.CreateGraphics();
			clientDCHover = Form1.instance().m_scribble.CreateGraphics();
			
			clientDC.SmoothingMode = SmoothingMode.AntiAlias;
			clientDC.CompositingQuality = CompositingQuality.HighSpeed;
			clientDCHover.SmoothingMode = SmoothingMode.AntiAlias;
			clientDCHover.CompositingQuality = CompositingQuality.HighSpeed;
			m_hdc = clientDC.GetHdc();
			m_hMemdc = memDC.GetHdc();
			m_hdcPenDown = clientDCHover.GetHdc();
			m_hMemdcPenDown = memDCHover.GetHdc();
		}

		/// <summary>
		/// Release graphics context
		/// </summary>
		public void ReleaseGraphics()
		{
			try
			{
				// Each handle is released only if held and is then zeroed, so a second call does
				// nothing. Errors are only logged.
				if (m_hdc != IntPtr.Zero)
				{
					clientDC.ReleaseHdc(m_hdc);
					m_hdc = IntPtr.Zero;
				}
				if (m_hMemdc != IntPtr.Zero)
				{
					memDC.ReleaseHdc(m_hMemdc);
					m_hMemdc = IntPtr.Zero;
				}
				if (m_hdcPenDown != IntPtr.Zero){
					clientDCHover.ReleaseHdc(m_hdcPenDown);
					m_hdcPenDown = IntPtr.Zero;
				}
				if (m_hMemdcPenDown != IntPtr.Zero){
					memDCHover.ReleaseHdc(m_hMemdcPenDown);
					m_hMemdcPenDown = IntPtr.Zero;
				}
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}
		
		public void ReleaseDoubleBufferMemory()
		{
			clearIconHover = false;
			clearIconPenDown = false;
		}



		
		/// <summary>
		/// Draw icons in hover mode
		/// </summary>
		public void DrawIconHover(Point currentPoint, Point previousPoint, bool bDrawIcon, bool bClear,Form1.TOOL tool)
		{
			// The icon follows the tool: marker for MARKER, pen for anything else.
			if (tool == Form1.TOOL.MARKER)
			{
				currentIcon = markerIcon;
			}
			else
			{
				currentIcon = penIcon;
			}
			// Offsets are refreshed before any blit so positions follow the current scroll. Order
			// matters: restore the old area at previousPoint, save the new area at currentPoint,
			// then draw; saving after drawing would capture the icon itself.
			calcOffsets();
			// clear an icon only if required (was grawn in hover mode)
			if (bClear && (clearIconHover) && (Form1.instance().m_bClearHover))
			{
				//clear icon in DC
				Win32Support.BitBlt(m_hdc,previousPoint.X+deltaX,previousPoint.Y -m_dcSize + deltaY ,m_dcSize,m_dcSize,m_hMemdc,0,0,Win32Support.TernaryRasterOperations.SRCCOPY);
			}
			// hold data under the icon
			Win32Support.BitBlt(m_hMemdc, 0,0, m_dcSize, m_dcSize, m_hdc,currentPoint.X+deltaX ,currentPoint.Y -m_dcSize+deltaY,Win32Support.TernaryRasterOperations.SRCCOPY);

			//if we don't need to draw the icon, continue
			if (bDrawIcon)
			{
				// Drawn through m_graphics after the background under it was saved.
				m_graphics.DrawImageUnscaled(currentIcon,currentPoint.X+deltaX,currentPoint.Y -m_dcSize + deltaY);
			}
			// Marks that an area is saved, so the next call may restore it.
			clearIconHover = true;
			Form1.instance().m_bClearHover = true;
		}

        /// <summary>
        /// Clear hover, only grabbing from offscreen dc.
        /// </summary>
        /// <param name="previousPoint"></param>
        public void ClearHoverIcon(Point previousPoint)
		{
            // Restores without checking any flag, unlike DrawIconHover.
            calcOffsets();
            Win32Support.BitBlt(m_hdc, previousPoint.X + deltaX, previousPoint.Y - m_dcSize + deltaY, m_dcSize, m_dcSize, m_hMemdc, 0, 0, Win32Support.TernaryRasterOperations.SRCCOPY);
		}
        /// <summary>
        /// Clear penDown.
        /// </summary>
        /// <param name="previousPoint"></param>
        public void ClearPenDownIcon(Point previousPoint)
		{
            // Puts back the pen-down saved area at previousPoint, also without checking flags.
            calcOffsets();
            Win32Support.BitBlt(m_hdcPenDown, previousPoint.X + deltaX, previousPoint.Y - m_dcSize + deltaY, m_dcSize, m_dcSize, m_hMemdcPenDown, 0, 0, Win32Support.TernaryRasterOperations.SRCCOPY);
		}
		
		/// <summary>
		/// Draw icon with polygon in pen down mode
		/// </summary>
		public void DrawIconPenDown(Point currentPoint, Point previousPoint, bool bDrawIcon, bool bClear, Color color,int inkWidth,short zoom,Form1.TOOL tool)
		{
			if (tool == Form1.TOOL.MARKER)
			{
				currentIcon = markerIcon;
			}
			else
			{
				currentIcon = penIcon;
			}
			// Same restore, save, draw order as DrawIconHover, using the pen-down DCs.
			calcOffsets();
			// clear an icon only if required (was grawn in hover mode)
			if (bClear && clearIconPenDown && Form1.instance().m_bClearHover)
			{
				Win32Support.BitBlt(m_hdcPenDown,previousPoint.X + deltaX ,previousPoint.Y - m_dcSize + deltaY ,m_dcSize,m_dcSize,m_hMemdcPenDown,0,0,Win32Support.TernaryRasterOperations.SRCCOPY);
			}
			// Segment geometry is computed only when at least two points exist.
			if (m_pointsCnt > 1) 
			{
				// Also updates lineStart, lineEnd, norm and the stroke size fields.
				float lineHeight = FixPoitns(ref currentPoint, ref previousPoint, inkWidth, zoom,tool);
                
				// Quad corners: the start edge uses the previous segment's normal and the end edge
				// the current one, so neighbouring quads share an edge. MakePolygon fixes the
				// corner order.
				poly = MakePolygon(new PointF(lineStart.X - lastNorm.X,lineStart.Y - lastNorm.Y),
					new PointF(lineStart.X + lastNorm.X,lineStart.Y + lastNorm.Y),
					new PointF(lineEnd.X + norm.X,    lineEnd.Y + norm.Y) ,
					new PointF(lineEnd.X - norm.X,    lineEnd.Y - norm.Y) );
				// Kept for the start edge of the next segment.
				lastNorm = norm;
				Color tmpColor;
				if (tool == Form1.TOOL.MARKER)
				{
					// Marker alpha 25 out of 255, pen fully opaque.
					tmpColor = System.Drawing.Color.FromArgb(25,color);
					
				}
				else
				{
					tmpColor = System.Drawing.Color.FromArgb(255,color);
				}
				// The previous brush is disposed before it is replaced on each segment.
				if (myBrush != null)
				{
					myBrush.Dispose();
				}
				myBrush = new SolidBrush(tmpColor);
				
				// Rectangle centred on the current point; Math.Max keeps the size argument from
				// going negative.
				RectangleF roundRect = Utility.RectFromCenter(currMouseXY,Math.Max(lineHeight, 0));
               
				m_graphics.SmoothingMode = SmoothingMode.AntiAlias;
				m_graphics.CompositingMode = CompositingMode.SourceOver;
				m_graphics.CompositingQuality = CompositingQuality.HighQuality;
				myPen.Width = inkWidth;
			}
			
			// Saved after the restore above, so the saved area holds the background, not the old
			// icon.
			Win32Support.BitBlt(m_hMemdcPenDown,0,0, m_dcSize, m_dcSize, m_hdcPenDown,currentPoint.X+deltaX ,currentPoint.Y-m_dcSize+deltaY, Win32Support.TernaryRasterOperations.SRCCOPY);
			
			//if we don't need to draw the icon
			if (bDrawIcon)
			{
				m_graphics.DrawImageUnscaled(currentIcon,currentPoint.X + deltaX,currentPoint.Y -m_dcSize + deltaY);
			}

			clearIconPenDown = true;
			Form1.instance().m_bClearHover = true;
		}

		public float FixPoitns(ref Point currentPoint, ref Point previousPoint, 
			int inkWidth, short zoom, Form1.TOOL tool)
		{
			// Both points are shifted by the scroll offsets into the same space as the icon.
			lineStart.X = previousPoint.X + deltaX;
			lineStart.Y = previousPoint.Y + deltaY;
			currMouseXY.X = currentPoint.X + deltaX;
			currMouseXY.Y = currentPoint.Y + deltaY;
			lineEnd.X = currentPoint.X + deltaX;
			lineEnd.Y = currentPoint.Y + deltaY;
			dir.X = lineEnd.X - lineStart.X;
			dir.Y = lineEnd.Y - lineStart.Y;
			
			float fLocalheight = 1;
			// now calculate the drawable area
			
			if (tool == Form1.TOOL.PEN)
			{
				// Pen half-width is UI width × zoom / 200: width 4 at zoom 100 gives 2.0. The
				// parameter shadows the field, so both stroke size fields become 4 × 30 = 120.
				fLocalheight  = (float)(inkWidth * (Convert.ToDouble(zoom) / 200.0));
				this.inkWidth	= inkWidth*DEF_INK_SIZE;
				inkHeight = inkWidth * DEF_INK_SIZE;
			}
			else if (tool == Form1.TOOL.MARKER)
			{
				// Marker uses zoom / 66: width 4 at zoom 100 gives about 6.06, and stroke size 4 ×
				// 75 = 300.
				fLocalheight  = (float)(inkWidth * (Convert.ToDouble(zoom) / 66.0));
				this.inkWidth = inkWidth * DEF_MARK_SIZE;
				inkHeight = inkWidth * DEF_MARK_SIZE;
                
			}
			// lastDir keeps the direction before normalising.
			lastDir = dir;
			// If both points are the same, length is 0 and both components become NaN (0/0 in
			// float arithmetic).
			length		 = Utility.Magnitude(dir);
			dir.X	/= length;
			dir.Y	/= length;
			// Normal is the direction turned a quarter turn, (dx,dy) → (dy,−dx), scaled to the
			// half-width: direction (1,0) with height h gives (0,−h).
			norm.X	 = dir.Y;
			norm.Y	 = -dir.X;
			norm.X	*= fLocalheight;
			norm.Y	*= fLocalheight;
			// Moves the start back a sixth of a pixel against the direction of travel.
			lineStart.X		-= dir.X * 0.1666f;
			lineStart.Y		-= dir.Y * 0.1666f;
			return fLocalheight;
		}
		
		/// <summary>
		/// Orders four corners so the outline does not cross. X = a−b and Y = c−d; a positive dot
		/// product means they point the same way, so c and d swap. Example: a(0,−1), b(0,1),
		/// c(5,−1), d(5,1) give dot 4, so the order is a, b, d, c.
		/// </summary>
		private PointF[] MakePolygon(PointF a,PointF b,PointF c,PointF d) 
		{
			PointF[] poly = new PointF[4];
			PointF X = new PointF(a.X - b.X , a.Y - b.Y);
			PointF Y = new PointF(c.X - d.X , c.Y - d.Y);
			if(X.X*Y.X + X.Y*Y.Y > 0)
			{
				poly[0] = a;
				poly[1] = b;
				poly[2] = d;
				poly[3] = c;
				return poly;
			}
			poly[0] = a;
			poly[1] = b;
			poly[2] = c;
			poly[3] = d;
			return poly;
		}
		
		public void RotateInkByAngleForReceiver(int angle)
		{
		   
			// Makes each page current in turn and rotates it, leaving the last page current.
			for ( int i = 0 ; i < Form1.instance().m_scribble.Document.Pages.Count ; i++)
			{
				Form1.instance().m_scribble.PageIndex = i;
				RotatePagesToRecevier(angle);
			}

		}
		

		public void calcOffsets()
		{
			// Offset = −client size × last scroll / scroll size: height 600, scroll 300, scroll
			// height 1200 gives −150. A zero or negative scroll size divides by 1.
			if (Form1.instance().m_scribble.ScrollSize.Height > 0)
			{
				FdeltaY =  -1 * ((float)Form1.instance().m_scribble.ClientSize.Height * Form1.instance().m_lastVerticalScroll / Form1.instance().m_scribble.ScrollSize.Height); 
			}
			else//put 1 st the denominator because it is impossible ,to be zero...
			{
				FdeltaY =  -1 * ((float)Form1.instance().m_scribble.ClientSize.Height * Form1.instance().m_lastVerticalScroll / 1);
			}
			if (Form1.instance().m_scribble.ScrollSize.Width > 0)
			{
				FdeltaX  = -1 * ((float)Form1.instance().m_scribble.ClientSize.Width * Form1.instance().m_lastHorizontalScroll / Form1.instance().m_scribble.ScrollSize.Width); 
			}
			else//put 1 st the denominator because it is impossible ,to be zero...
			{
				FdeltaX  = -1 * ((float)Form1.instance().m_scribble.ClientSize.Width * Form1.instance().m_lastHorizontalScroll / 1);
			}

			// Ceiling rounds toward positive infinity, so −150.4 becomes −150.
			deltaX = (int)Math.Ceiling(FdeltaX);
			deltaY = (int)Math.Ceiling(FdeltaY);
		}
		
		public void RotateInkByAngle(int angle ,RotateInk.DocumentRotation docRotation,string pageRange)
		{


			// Zero-based page indices to rotate.
			ArrayList rotatePagesArr = new ArrayList();
			
			try
			{
			   
				switch(docRotation)
				{
					case RotateInk.DocumentRotation.CURRENT:
						addPageToRotateArray(Form1.instance().m_scribble.PageIndex,ref rotatePagesArr);
						break;
					case RotateInk.DocumentRotation.ALL:
						for (int i = 0; i< Form1.instance().m_scribble.Document.Pages.Count;i++ ) {
							addPageToRotateArray(i,ref rotatePagesArr);
						}
						break;
					// Parses the range from its right end. "1,3-5,8": the last comma (5) is after
					// the last dash (3), so "8" adds page 7; "1,3-5" then has its dash after the
					// comma, so "3-5" adds pages 2–4; "1" has neither, so it adds page 0. An empty
					// string adds nothing.
					case RotateInk.DocumentRotation.RANGE:
						string remaining = pageRange;
						int toIndex = 0;
					                        
						
						int commaIndex = 0;
						while (remaining.Length > 0)
						{
							toIndex = remaining.LastIndexOf("-");
							commaIndex = remaining.LastIndexOf(",");
							
							if (commaIndex > toIndex)
							{
								string onepage = remaining.Substring(commaIndex + 1,remaining.Length - 1 - commaIndex);
								remaining = remaining.Substring(0,commaIndex);
								addPageToRotateArray(Convert.ToInt32(onepage)-1,ref rotatePagesArr);
							}
							else if (commaIndex < toIndex)
							{
								if (commaIndex == -1)
								{
                                    // With no comma left, the whole remainder is a single range.
                                    // Range pages skip the duplicate check that
                                    // addPageToRotateArray applies.
                                    rotatePagesArr.AddRange(getPageToRotateFromRange(remaining, toIndex));
									break;
								}
								else{
									string lastPages = remaining.Substring(commaIndex + 1,remaining.Length - 1 - commaIndex);
									remaining = remaining.Substring(0,commaIndex);
									rotatePagesArr.AddRange(getPageToRotateFromRange(lastPages,lastPages.LastIndexOf("-")));
								}
                                
							}
							else
							{
								//this index is lower
								addPageToRotateArray(Convert.ToInt32(remaining)-1,ref rotatePagesArr);
								break;
							}
						}
						break;
					   
				}
				// An empty list rotates nothing, but thumbnails are still refreshed and the
				// document is still marked modified.
				if (rotatePagesArr.Count > 0)
				{
					Form1.instance().m_scribble.RotateInk(angle,rotatePagesArr);
					Form1.instance().m_scribble.SelectNone();
				}
				Form1.instance().updateAllThumbnails(true);
				rotatePagesArr.Clear();
				Form1.instance().m_scribble.Modified = true;
				Form1.instance().m_scribble.Refresh();
				
			}
			catch (System.Exception)
			{
			}


		}

		private void addPageToRotateArray(int page,ref ArrayList rotateArr)
		{
			// Indices outside the document are ignored, as are duplicates.
			if (page < 0 || Form1.instance().m_scribble.Document.Pages.Count <= page)
			{
				return;
			}
			if (!rotateArr.Contains(page))
			{
				rotateArr.Add(page);
			}
		}

        private ArrayList getPageToRotateFromRange(string range, int dashIndex)
		{
			int cnt = Form1.instance().m_scribble.Document.Pages.Count;
			int commaIndex = range.LastIndexOf(",");
			// "from" is the text before the dash and "to" the text after it: "3-5" with dash index
			// 1 gives "3" and "5".
			string from = range.Substring(commaIndex + 1, dashIndex);
			string to = range.Substring(dashIndex + 1,range.Length - dashIndex -1);
			int start=0;
			int end = 0;
			ArrayList myArr = new ArrayList();

			try
			{
				end = Convert.ToInt32(to);
				start = Convert.ToInt32(from);
				// One-based numbers outside 1..page count are dropped and the rest become
				// zero-based; start greater than end gives an empty list. A parse failure returns
				// null, so AddRange then throws and the caller's catch stops the rotation.
				for (int i = start ; i <= end ; i++)
				{
					if (i > 0 && i <= cnt)
					{
						myArr.Add(i - 1);
					}
				}
				return myArr;
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return null;
			}

		}

		private bool RotatePagesToRecevier(int angle)
		{

			// Offsets below use the first page's stationery, whatever page is current.
			Agilix.Ink.Stationery station = Form1.instance().m_scribble.Document.Pages[0].Stationery;
            		
			Form1.WFR_POSITION ufdOnOpenPosition = (Form1.WFR_POSITION)UFDPosition.instance().ufdOnOpenPosition;
			
			Agilix.Ink.Scribble.Document doc = Form1.instance().m_scribble.Document;
			DrawElement[] els = new DrawElement[1];
            
            int cPage = Form1.instance().m_scribble.PageIndex;
            
			// The current page's draw elements are copied before Ink and Document are reassigned,
			// and added back afterwards.
			bool copyElements = false;
       
			if (doc.Pages[cPage].DrawElements.Count > 0) {
				els = new DrawElement[doc.Pages[cPage].DrawElements.Count];
				doc.Pages[cPage].DrawElements.CopyTo(els,0);
				copyElements = true;
			}
            
			Ink ink = Form1.instance().m_scribble.Ink;
			// Rotates every stroke in the control's Ink about the origin.
			ink.Strokes.Rotate(angle,new Point(0,0));
			
			// A translation is applied only when the current position differs from the position
			// stored at open; the amount depends on both positions.
			if (Form1.instance().m_WFRPosition != ufdOnOpenPosition)
			{   
				switch (Form1.instance().m_WFRPosition)
				{
                        
					case Form1.WFR_POSITION.TOP :
						if (ufdOnOpenPosition == Form1.WFR_POSITION.LEFT) 
						{
							ink.Strokes.Move(21600-75,0);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.BOTTOM) 
						{
							ink.Strokes.Move(station.MinWidth,station.MinHeight);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.RIGHT) 
						{
							ink.Strokes.Move(-2475,station.MinWidth);
						}
                            
						break;
					case Form1.WFR_POSITION.RIGHT :
						if (ufdOnOpenPosition == Form1.WFR_POSITION.TOP) 
						{
							ink.Strokes.Move(station.MinWidth,2475);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.LEFT) 
						{
							ink.Strokes.Move(station.MinWidth,station.MinHeight);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.BOTTOM) 
						{
							ink.Strokes.Move(-4950,21600-75);
						}
                            
						break;
					case Form1.WFR_POSITION.BOTTOM :
						if (ufdOnOpenPosition == Form1.WFR_POSITION.RIGHT) 
						{
							ink.Strokes.Move(21600-75,4950);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.TOP) 
						{
							ink.Strokes.Move(station.MinWidth,station.MinHeight);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.LEFT) 
						{
							ink.Strokes.Move(-2475,station.MinHeight);
						}
						break;
                            
					case Form1.WFR_POSITION.LEFT :
						if (ufdOnOpenPosition == Form1.WFR_POSITION.BOTTOM) 
						{
							ink.Strokes.Move(station.MinHeight,2475);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.RIGHT) 
						{
							ink.Strokes.Move(station.MinWidth,station.MinHeight);
						}
						if (ufdOnOpenPosition == Form1.WFR_POSITION.TOP) 
						{
							ink.Strokes.Move(0,21600-75);
						}
                            
						break;
                        
				}
                
			}
			// The 1.05 × 0.9 scale applies only while Rotatecount is 0, and this class only ever
			// increments it.
			if (Rotatecount == 0 )
			{
				ink.Strokes.Scale(1.05f, 0.9f);
				Rotatecount = Rotatecount + 1;
			}
			Form1.instance().m_scribble.Ink = ink;
			
			
			Form1.instance().m_scribble.Document = doc;
			if ( copyElements == true) {
				for (int i = 0 ; i < els.Length ; i++) {
					doc.Pages[cPage].DrawElements.Add(els[i]);
				}
			}
           
			// Returns true on every path that completes.
			return true;

		}
		public void SendEmail(string fileName)
		{
			string tmpFile = "";
			try
			{
				// If the temp path cannot be read, nothing is exported or sent.
				tmpFile = Path.GetTempPath();
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return;
			}
			if (Form1.instance().m_bRealTime)
			{
				// In real-time mode the dead zone is removed for the export and restored after
				// sending.
				Form1.instance().RemoveDeadZone();
			}
			// A fixed name in the temp folder, so each send overwrites the previous file.
			tmpFile = tmpFile + "p1.pdf";
			//create file to send
			pellabexFiles.FileExportPDF export = new pellabexFiles.FileExportPDF();
			export.document = Form1.instance().m_scribble.Document;
			export.fileName =tmpFile;
			export.Export(Form1.instance().exportlabel);
			// Subject is the given file name with its extension swapped for .pdf: "notes.ink"
			// becomes "notes.pdf".
			string emailsubject = Path.GetFileNameWithoutExtension(fileName) + ".pdf";
			Win32Support.MAPISendDocuments(IntPtr.Zero,"/",tmpFile,emailsubject,0);
			
			if (Form1.instance().m_bRealTime)
			{
				Form1.instance().RestoreDeadZone();
			}
			
			try
			{
				// The temp file is deleted after sending; a failure is only logged.
				File.Delete(tmpFile);
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
			}

		}

		public void changeStrokesSelectionColor(Selection sel,Color color)
		{
			// Acts only on non-empty selections of strokes, across every selected page.
			if (!sel.IsEmpty)
			{
				ElementSelection eSel = (ElementSelection)sel;
				if (eSel.SelectionTypes == SelectionTypes.Strokes)
				{
					foreach (ElementSelectionPage page in eSel.fPages)
					{
						Strokes strokes = page.GetStrokes();
						if (strokes != null && strokes.Count > 0)
						{
							for (int i = 0;i<strokes.Count;i++)
							{
								strokes[i].DrawingAttributes.Color = color;
							}
						}
						
					}
				}
			}
		}
		public void changePenStrokesSelectionWidth(Selection sel,short inkWidth)
		{
            if (!sel.IsEmpty)
            {
                ElementSelection eSel = (ElementSelection)sel;
                if (eSel.SelectionTypes == SelectionTypes.Strokes)
                {
                    foreach (ElementSelectionPage page in eSel.fPages)
                    {
                        Strokes strokes = page.GetStrokes();
                        if (strokes != null && strokes.Count > 0)
                        {
                            for (int i = 0; i < strokes.Count; i++)
                            {
                                // Any transparency other than 175 counts as a pen stroke. Size is
                                // UI width × 30: width 4 gives 120, matching what FixPoitns gives
                                // a new pen stroke.
                                if (strokes[i].DrawingAttributes.Transparency != markerTransparencyFactor)
                                {
                                    strokes[i].DrawingAttributes.Width = (inkWidth * penSizeFactor);
                                    strokes[i].DrawingAttributes.Height = (inkWidth * penSizeFactor);
                                }
                            }
                        }

                    }
                }
            }
        }

        public void changeMarkerStrokesSelectionWidth(Selection sel, short inkWidth)
        {
            if (!sel.IsEmpty)
            {
                ElementSelection eSel = (ElementSelection)sel;
                if (eSel.SelectionTypes == SelectionTypes.Strokes)
                {
                    foreach (ElementSelectionPage page in eSel.fPages)
                    {
                        Strokes strokes = page.GetStrokes();
                        if (strokes != null && strokes.Count > 0)
                        {
                            for (int i = 0; i < strokes.Count; i++)
                            {
                                // Only strokes with transparency 175 are resized: width 4 gives 4
                                // × 75 = 300.
                                if (strokes[i].DrawingAttributes.Transparency == markerTransparencyFactor)
                                {
                                    strokes[i].DrawingAttributes.Width = (inkWidth * markerSizeFactor);
                                    strokes[i].DrawingAttributes.Height = (inkWidth * markerSizeFactor);
                                }
                            }
                        }

                    }
                }
            }
        }
		public void changeTextColor(Color color)
		{
			try
			{
				// Sends the scribble control a Format carrying only the color, records that color
				// as the current font color and repaints; errors are only logged.
				Format format = new Format();
				format.Color = color;
				Form1.instance().m_scribble.Format(format);
				Form1.instance().m_fontColor = color;
				Form1.instance().m_scribble.Refresh();
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		
	  
		}
        public void resetInkWidth()
        {
            // Restores 30 ink units, the pen size for UI width 1.
            inkWidth = penSizeFactor;
            inkHeight = penSizeFactor;
        }
	}
}
