using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telroria.Windows.UI
{
	/// <summary>
	/// This Control displays the output from a CMUCam.  It shows the centroid of a range of
	/// colors detected by the CMUCam, as well as the bounding box defining the limits for
	/// that range of colors.  There is an area of 239 x 159 in which the output is defined.
	/// Anything outside that range is not visible.
	/// </summary>
	public class CMUCamControl : System.Windows.Forms.UserControl
	{
		private int x, y;								// Location of the Centroid point
		private int x1, y1;								// first bounding box point
		private int x2, y2;								// second bounding box point

		/// <summary>
		/// The camera area sits BORDER pixels in from each edge, so the full control is WIDTH + 2 *
		/// BORDER by HEIGHT + 2 * BORDER.
		/// </summary>
		private const int BORDER	= 25;				// Used to define the boundaries of the camera image
		private const int WIDTH		= 239;				// width of the camera image area
		private const int HEIGHT	= 159;				// height of the camera image area

		private System.Drawing.Font	labelFont;			// font for the labels

		private System.ComponentModel.Container components = null;

		// This enum is used to control label placement for the points in the display
		private enum LabelLocation {Top, Bottom, Left, Right};

		public CMUCamControl()
		{
			this.InitializeComponent();

			x = y		= 0;
			x1 = y1		= 0;
			x2 = y2		= 0;

			labelFont = new Font("MS Sans Serif", 8);

			this.Width	= (WIDTH  + BORDER) + BORDER;
			this.Height	= (HEIGHT + BORDER) + BORDER;

			PaintControl();

			this.Paint	   += new PaintEventHandler(this.Handle_OnPaint);
			this.Resize	   +=new EventHandler(this.Handle_OnResize);
		}

		/// <summary>
		/// This method should be called by the Client to update the display with the
		/// latest data sent from the CMUCam.  The method checks to see if the values
		/// have changed, and only repaints the control if they have.
		/// </summary>
		public void UpdateCameraOutput(int X, int Y, int X1, int Y1, int X2, int Y2)
		{
			// Any single changed value triggers a full repaint; identical data is skipped.
			if ((x != X) || (y != Y) || (x1 != X1) || (y1 != Y1) || (x2 != X2) || (y2 != Y2))
			{
				x  = X;
				y  = Y;
				x1 = X1;
				y1 = Y1;
				x2 = X2;
				y2 = Y2;

				PaintControl();
			}
		}

		/// <summary>
		/// This methods handles the Paint event, and redraws the display.
		/// </summary>
		private void Handle_OnPaint(object sender, PaintEventArgs e)
		{
			PaintControl();
		}
		
		private void Handle_OnResize(object sender, System.EventArgs e)
		{
			// Any resize is undone: the control is pinned to 289 x 209, the camera area plus the
			// border on both sides.
			this.Width	= (WIDTH  + BORDER) + BORDER;
			this.Height = (HEIGHT + BORDER) + BORDER;
		}
		/// <summary>
		/// This method does the actual redrawing of the display.
		/// </summary>
		private void PaintControl()
		{
			// Minus one so the one-pixel outline, drawn width + 1 pixels wide, fits the 289-pixel
			// control: 239 + 50 - 1 = 288.
			int outerWidth	= (WIDTH + (BORDER * 2)) - 1;
			int outerHeight	= (HEIGHT + (BORDER * 2)) - 1;

			Graphics g = this.CreateGraphics();

			// Clear the whole control and draw the outer boundary
			g.Clear(Color.White);
			g.DrawRectangle(Pens.Black, 0, 0, outerWidth, outerHeight);
			g.DrawRectangle(Pens.DarkGray, BORDER, BORDER, WIDTH, HEIGHT);

			// Draw the points
			DrawPoint(1, 1,				Color.Black,	g, LabelLocation.Bottom);
			DrawPoint(WIDTH - 1, HEIGHT,Color.Black,	g, LabelLocation.Top);

			// Draw the centroid and bounding box (if it is visible)
			if ((x == 0) && (y == 0))
			{
				System.Drawing.Drawing2D.HatchBrush  hBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.LightGray, Color.White);
				g.FillRectangle(hBrush, BORDER + 5, BORDER + 5, WIDTH - 10, HEIGHT - 10);
				hBrush.Dispose();
				DrawString("TARGET NOT VISIBLE!", WIDTH / 2, HEIGHT / 2, g, LabelLocation.Top);
			}
			else
			{
				DrawBoundingBox(g);

				DrawPoint(x1, y1, Color.Blue, g, LabelLocation.Left);
				DrawPoint(x2, y2, Color.Blue, g, LabelLocation.Right);
				DrawPoint(x, y,	  Color.Red,  g, LabelLocation.Bottom);
			}

			g.Dispose();
		}

		/// <summary>
		/// This method blends the CMUCam coordinates points to the display coordinates,
		/// and then calls the DrawString method to actually draw the string in the
		/// Graphics passed in at that point.
		/// </summary>
		private void DrawPoint(int x, int y, Color c, Graphics g, LabelLocation loc)
		{
			Point p	= TransformPoint(x, y);

			using (SolidBrush brush = new SolidBrush(c))
				g.FillRectangle(brush, p.X-3, p.Y-3, 6, 6);
			// The label gets camera coordinates, not p, because DrawString applies TransformPoint
			// itself.
			DrawString(x + "," + y, x, y, g, loc);
		}

		/// <summary>
		/// This method draws the bounding box around the centroid (if it is visible in
		/// the current CMUCam view)
		/// </summary>
		private void DrawBoundingBox(Graphics g)
		{
			Point p1 = TransformPoint(x1, y1);
			Point p2 = TransformPoint(x2, y2);

			System.Drawing.Drawing2D.HatchBrush  hBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Color.LightBlue, Color.White);

			// Both axes are mirrored, so the camera's larger corner is the top left on screen. The box
			// spans the two corners in whichever order the camera sends them.
			Rectangle box = Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
			g.FillRectangle (hBrush, 			box);
			g.DrawRectangle (Pens.Blue,			box);
			hBrush.Dispose();
		}

		/// <summary>
		/// This method blends the points to screen coordinates.  There are two sets of
		/// coordinates used in this control: the CMUCam coordinates and the screen
		/// coordinates.  This method blends those points together so that they are
		/// drawn in their proper coordinates
		/// </summary>
		private Point TransformPoint(int x, int y)
		{
			Point p = new Point();
			// Camera to screen: both axes are mirrored and offset by the border, e.g. camera (0,
			// 0) maps to (264, 184), the bottom-right of the camera area, and (239, 159) to (25,
			// 25).
			p.X    = (WIDTH + BORDER) - x;
			p.Y    = (HEIGHT + BORDER) - y;

			return p;
		}

		/// <summary>
		/// This method draws text in the display.  Text can be drawn at predefined
		/// locations only (LabelLocation enum).
		/// </summary>
		private void DrawString(string s, int x, int y, Graphics g, LabelLocation loc)
		{
			SizeF size					= g.MeasureString(s, labelFont);
			Point p						= TransformPoint(x, y);
			PointF point				= new PointF(p.X, p.Y);

			// The 6-pixel gaps keep each label clear of the 6 x 6 marker, which extends 3 pixels
			// from the point.
			switch(loc)
			{
				case LabelLocation.Top:
					point.X				-= (size.Width / 2);
					point.Y				-= (size.Height + 6);
					break;

				case LabelLocation.Bottom:
					point.X				-= (size.Width / 2);
					point.Y				+= 6;
					break;

				case LabelLocation.Right:
					point.X				+= 6;
					point.Y				-= (size.Height / 2);
					break;

				case LabelLocation.Left:
					point.X				-= (size.Width + 6);
					point.Y				-= (size.Height / 2);
					break;
				
					
			}

			g.DrawString(s, labelFont, Brushes.Black,	point);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			// 
			// CMUCamControl
			// 
			this.Name = "CMUCamControl";
			this.Size = new System.Drawing.Size(344, 272);
		}
	}
}
