using System;
using System.Collections;
using System.Drawing;


namespace Telroria.Windows.UI
{
	/// <summary>
	/// The RobotSprite objects define the robot icon, and contain all the logic to
	/// display the robot as it moves around the field.  This object takes care of the
	/// vertex arithmetic required to properly scale an icon to the propper index
	/// until the heading is rotated.
	/// </summary>
	public class RobotSprite
	{
		private const double PIOVER2 = Math.PI/2;		// used to center the heading

		public Point    Location;
		public int		Heading;
		private int		width;							// width of the image
		private int		height;							// height of the image
		private Point	imageP;							// center of the image
		private Point[]	vertices;						// un-rotated vertices of the icon

		/// <summary>
		/// RobotSprite constructor.
		/// </summary>
		public RobotSprite(int x, int y, int heading, int w, int h)
		{
			width							= w;
			height							= h;
			vertices						= new Point[3];
			Heading							= heading;
			UpdatePosition(x, y, heading);
		}

		/// <summary>
		/// Shortcut method to grab the current X coordinate of the sprite.
		/// </summary>
		public int X
		{
			get {return Location.X;}
		}

		/// <summary>
		/// Shortcut method to grab the current Y coordinate of the sprite.
		/// </summary>
		public int Y
		{
			get {return Location.Y;}
		}

		/// <summary>
		/// This method sets the position of the sprite.
		/// </summary>
		public void UpdatePosition(int x, int y, int heading)
		{
			Location.X						= x;
			Location.Y						= y;
			Heading							= heading;

			// Vertices are in display pixels, centred on the transformed car position.
			imageP							= Field.TransformPoint(x, y);

			UpdateVertices();
		}

		/// <summary>
		/// This method is called to draw the image onto the screen.
		/// </summary>
		public void Render(Graphics g, Bitmap r)
		{
			// GDI+ reads the three points as the image's upper-left, upper-right and lower-left
			// corners and infers the fourth.
			g.DrawImage(r, vertices);
		}

		/// <summary>
		/// This is where the vertex arithmetic occurs.
		/// </summary>
		private void UpdateVertices()
		{
			// h2 and h3 point 90 degrees either side of the heading; screen Y grows downward,
			// hence the subtracted sine terms. For a 40 x 20 icon at (100, 100), heading 0 gives
			// (80, 90), (120, 90) and (80, 110), an unrotated image.
			double h1						= Heading * Math.PI / 180;	// convert to radians
			double h2						= h1  + PIOVER2;
			double h3						= h1  - PIOVER2;
			double imageH					= height / 2.0;
			double imageW					= width  / 2.0;

			// Each term is cast to int on its own, so corners can be off by a pixel.
			vertices[0].X					= imageP.X + (int) (imageH * Math.Cos(h2)) + (int) (imageW * Math.Cos(Math.PI - h1));
			vertices[0].Y					= imageP.Y - (int) (imageH * Math.Sin(h2)) + (int) (imageW * Math.Sin(Math.PI - h1));

			vertices[1].X					= imageP.X + (int) (imageH * Math.Cos(h2)) + (int) (imageW * Math.Cos(h1));
			vertices[1].Y					= imageP.Y - (int) (imageH * Math.Sin(h2)) - (int) (imageW * Math.Sin(h1));

			vertices[2].X					= imageP.X + (int) (imageH * Math.Cos(h3)) + (int) (imageW * Math.Cos(Math.PI + h1));
			vertices[2].Y					= imageP.Y - (int) (imageH * Math.Sin(h3)) - (int) (imageW * Math.Sin(Math.PI + h1));
		}
	}

	/// <summary>
	/// This collection class is used to permit future work using multiple sprite objects.
	/// </summary>
	public class RobotSprites
	{
		private ArrayList      content;

		public RobotSprites()
		{
			content				 = new ArrayList();
		}

		public int Count
		{
			get	{return content.Count;}
		}

		public int UBound
		{
			// -1 when the collection is empty.
			get {return content.Count - 1;}
		}

		public RobotSprite this[int i]
		{
			get
			{
				return (RobotSprite) content[i];
			}
		}

		public void Add(RobotSprite r)
		{
			content.Add(r);
		}

		public void Remove(int i)
		{
			content.RemoveAt(i);
		}

		public void Clear()
		{
			content.Clear();
		}

		/// <summary>
		/// Returns the first sprite within 10 units, inclusive, or -1 if none matches or the
		/// collection is empty.
		/// </summary>
		public int Find(Point p)
		{
			for (int i =0; i < content.Count; i++)
			{
				if (CalcDistance(p, this[i].Location) <= 10)
					return i;
			}
			return -1;
		}

		public static int CalcDistance(Point p1, Point p2)
		{
			// Truncated, e.g. (0, 0) to (3, 4) gives 5, and a true distance of 10.9 becomes 10 and
			// still matches in Find.
			return (int) (Math.Sqrt(Math.Pow(p2.X - p1.X, 2) + Math.Pow(p2.Y - p1.Y, 2)));
		}
	}
}
