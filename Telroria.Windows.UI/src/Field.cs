using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telroria.Windows.UI
{
	public class Field : System.Windows.Forms.UserControl
	{
		private const float XOFFSET = 22f;		// offset from the left edge of the field image
		private const float YOFFSET = 40f;		// offset from the bottom edge of the field image
		private const float YMAX    = 470f;		// total number of vertical pixels
		private const float SCALE   = 1.1959877f; // pixel to inches scale factor
		private const double PIOVER2 = Math.PI/2;   // this is used to center the robot icon
		private const int FIELDWIDTH = 648;         // size of the field
		private const int FIELDHEIGHT = 324;        // size of the field
		
		private System.Drawing.Image fieldImage;	// field image from resource
		private string              robotImagePath; // path to the robot image to display
		private System.Drawing.Bitmap robotImage;    // robot icon from resource
		private System.Drawing.Graphics fieldG;		// drawing object for the field

		private RobotSprite robot;					// primary sprite object
		private System.Drawing.Font labelFont;		// font used to draw the text
		private System.Drawing.Brush labelBrush;	// text brush
		private System.Drawing.Brush labelBackground;// text background brush
		private System.Drawing.Pen linePen;			// pen used to draw lines

		private System.Drawing.Brush pointBackground; // background brush for points
		private System.Drawing.Pen pointBorder;       // point border
		private System.Drawing.Font pointFont;        // font used to draw point
		private System.Drawing.Brush pointColor;      // color of point number

		private System.Drawing.Drawing2D.GraphicsState blankState; // blank field template

		/// <summary>
		/// Transforms a car coordinate to the display coordinate.
		/// </summary>
		public static Point TransformPoint(int X, int Y)
		{
			// Car to display, e.g. car (100, 100) gives x = 22 + 119.6 = 141.6 and y = 470 - (40 +
			// 119.6) = 310.4, truncated to (141, 310). Y is flipped so car Y grows upward on
			// screen.
			float x		= XOFFSET + (X * SCALE);
			float y		= YMAX - (YOFFSET + (Y * SCALE));

			return new Point((int) x, (int) y);
		}

		private System.ComponentModel.Container components = null;

		public Field()
		{
			this.InitializeComponent();

			LoadImages();
			// LoadImages must run first: the sprite's vertices depend on the robot icon's size.
			robot = new RobotSprite(0, 0, 0, robotImage.Width, robotImage.Height);

			labelFont		= new Font("MS Sans Serif", 8);
			labelBrush		= new SolidBrush(Color.Black);
			labelBackground	= new SolidBrush(Color.White);
			linePen			= new Pen(Color.Lime);

			pointBackground	= new SolidBrush(Color.Green);
			pointBorder		= new Pen(Color.Black, 1);
			pointFont		= new Font("MS Sans Serif", 7);
			pointColor		= new SolidBrush(Color.White);

			// Any path Bitmap cannot load falls back to the embedded robot.png in LoadImages.
			robotImagePath	= "default";

			// Two extra pixels leave room for the one-pixel outline ClearField draws around the
			// image at offset (1, 1).
			this.Width	= fieldImage.Width  + 2;
			this.Height = fieldImage.Height + 2;		
			// This Graphics is created once and kept; all later drawing goes through it, not
			// through Paint arguments.
			fieldG		= this.CreateGraphics();
			fieldG.DrawImageUnscaled(fieldImage, 0, 0);
			blankState	= fieldG.Save();

			this.Paint += new PaintEventHandler(Handle_OnPaint);
		}

		/// <summary>
		/// This method allows the path to the robot icon to be changed by the Client.
		/// Note: the client should pass in the fully qualified path to the image desired.
		/// </summary>
		public string RobotImagePath
		{
			get 
			{
				return robotImagePath;
			}
			set 
			{
				robotImagePath = value;
				LoadImages();
				// Rebuilt because the vertices depend on the icon size; position and heading carry
				// over.
				robot = new RobotSprite(robot.X, robot.Y, robot.Heading, robotImage.Width, robotImage.Height);
			}
		}
		/// <summary>
		/// This is a simple wrapper around PaintField that is called when a Paint event
		/// occurs.
		/// </summary>
		private void Handle_OnPaint(object sender, PaintEventArgs e)
		{
			PaintField();
		}

		/// <summary>
		/// This method loads the field and robot icon images from the resource compiled into
		/// the control assembly. Images from a resource are copied, as an image read from a stream
		/// needs the stream open for as long as it is drawn.
		/// </summary>
		private void LoadImages()
		{
			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();

			System.IO.Stream myStream			  = myAssembly.GetManifestResourceStream("DashboardControls.field.bmp");
			using (System.Drawing.Image image = System.Drawing.Image.FromStream(myStream))
				fieldImage						  = new System.Drawing.Bitmap(image);
			myStream.Close();
			try
			{
				robotImage = new System.Drawing.Bitmap(robotImagePath);
			}
			catch
			{
				myStream								= myAssembly.GetManifestResourceStream("DashboardControls.robot.png");
				using (System.Drawing.Image image = System.Drawing.Image.FromStream(myStream))
					robotImage							= new System.Drawing.Bitmap(image);
			}
			// The colour of the top-left pixel is treated as the icon background and made
			// transparent.
			robotImage.MakeTransparent(robotImage.GetPixel(0,0)); 
			myStream.Close();

		}
		/// <summary>
		/// These methods map the mouse coordinates to the field coordinates by calling the
		/// MapPoint method.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Subscribers receive field coordinates, not pixels, in the mouse event arguments.
			Point p = MapPoint(e.X, e.Y);
			LoadImages();
			base.OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point p = MapPoint(e.X, e.Y);

			base.OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			Point p = MapPoint(e.X, e.Y);
			
			base.OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
		}
		/// <summary>
		/// This method maps the mouse (display) coordinates to the field (car) coordinates.
		/// The field and display coordinates are equivalent to the size of the field image.
		/// </summary>
		private Point MapPoint(int x, int y)
		{
			float _x, _y;

			// Inverse of TransformPoint, truncated and clamped to 0..648 by 0..324. Pixel (141,
			// 310) maps to (99, 100), so a round trip from car (100, 100) can lose a unit.
			_x	  = (x	 - XOFFSET);
			_y	  = ((YMAX - y) - YOFFSET);
			_x   /= SCALE;
			_y   /= SCALE;

			Point _p = new Point((int) _x, (int) _y);
			
			if (_p.X < 0)
				_p.X = 0;
			if (_p.X > FIELDWIDTH)
				_p.X = FIELDWIDTH;
			if (_p.Y < 0)
				_p.Y = 0;
			if (_p.Y > FIELDHEIGHT)
				_p.Y = FIELDHEIGHT;

			return _p;
		}

		/// <summary>
		/// This method actually paints the screen.  Paints the map, the robot, and any lines
		/// that are currently being displayed.
		/// </summary>
		public void PaintField()
		{
			// Any exception raised while drawing is discarded, so a failed redraw never leaves
			// this method.
			try
			{
				// Order matters: the field image erases earlier drawing, the heading line goes
				// under the robot icon, and the label goes on top.
				ClearField();
				DrawHeading();
				robot.Render(fieldG, robotImage);
				DrawLabel();
			}
			catch
			{
			}
		}

		/// <summary>
		/// This method clears the field, erasing lines and the robot icon.
		/// </summary>
		public void ClearField()
		{
			fieldG.DrawRectangle(Pens.Black, 0, 0, fieldImage.Width + 1, fieldImage.Height + 1);
			fieldG.DrawImageUnscaled(fieldImage, 1, 1);
		}

		/// <summary>
		/// This method draws a line on the field between the two points specified, in the specified
		/// width and color.
		/// </summary>
		public void DrawLine(Color c, float width, Point p1, Point p2)
		{
			p1  = TransformPoint(p1.X, p1.Y);
			p2  = TransformPoint(p2.X, p2.Y);
		
			using (Pen pen = new Pen(c, width))
				fieldG.DrawLine(pen, p1, p2);
		}

		/// <summary>
		/// This method draws the "heading" line that extends from the center of the robot
		/// icon.  This is purely cosmetic - it helps to give the user a visual reference for
		/// where the robot is really pointing.
		/// </summary>
		private void DrawHeading()
		{
			int x 	 = robot.X;
			int y 	 = robot.Y;
			int h 	 = robot.Heading;
			// Degrees to radians. Heading 0 points along car +X (right); 90 points along +Y, which
			// is up on screen since TransformPoint flips Y.
			double h2= h * Math.PI / 180;

			// 1000 units is longer than the field's diagonal, so the line always runs past the
			// edge, e.g. heading 0 from (100, 100) ends at (1100, 100).
			double x2= x + 1000 * Math.Cos(h2);
			double y2= y + 1000 * Math.Sin(h2);

			DrawLine(Color.Lime, 1, new Point(x, y),  new Point((int) x2, (int) y2));
		}

		/// <summary>
		/// This method draws a label underneath the robot icon, displaying the robots current
		/// coordinates and heading.
		/// </summary>
		private void DrawLabel()
		{
			int x		= robot.X;
			int y		= robot.Y;
			int h		= robot.Heading;
			string s	= String.Format("({0},{1}) {2}°", x, y, h);
			Point p		= TransformPoint(x, y);
			
			SizeF size	= fieldG.MeasureString(s, labelFont);
			p.X		   -= (int) (size.Width / 2);
			p.Y		   += 25;

			fieldG.FillRectangle(labelBackground, p.X, p.Y - 1, (int) size.Width, (int) size.Height + 2);
			fieldG.DrawString(s, labelFont, labelBrush, p.X, p.Y);

			p.X = 2;
			p.Y = 2;

			s   = String.Format("X = {0}, Y = {1}, Heading = {2}°", x, y, h);
			fieldG.DrawString(s, labelFont, labelBrush, p.X, p.Y);
		}

		/// <summary>
		/// This method draws a green point with a number inside it at the specified coordinates.
		/// It is typically used for point-to-point robot movement.
		/// </summary>
		public void DrawPoint(int x, int y, int index)
		{
			string s	= index.ToString();
			Point p		= TransformPoint(x, y);

			SizeF size	= fieldG.MeasureString(s, pointFont);
			p.X		   -= (int) (size.Width / 2);
			p.Y		   -= (int) (size.Height / 2);

			fieldG.FillEllipse(pointBackground, p.X, p.Y, size.Width, size.Height);
			fieldG.DrawEllipse(pointBorder,     p.X, p.Y, size.Width, size.Height);
			fieldG.DrawString(s, pointFont, pointColor, p.X, p.Y);
		}

		/// <summary>
		/// This method lets the client control the movement of the robot icon, and then
		/// redraws the field.  This method accepts inputs of the Car X & Y coordinate, as
		/// well as the Heading. (0 - 359 degrees)
		/// </summary>
		public void DrawRobot(int x, int y, int heading)
		{
			// PaintField redraws the field image, so lines and points drawn earlier with DrawLine
			// or DrawPoint are erased.
			robot.UpdatePosition(x, y, heading);
			PaintField();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			// 
			// Field
			// 
			this.Name = "Field";
			this.Size = new System.Drawing.Size(816, 472);
		}
	}
}
