using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telroria.Windows.UI
{
	/// <summary>
	/// This user control displays a simple bar graph in a box within a control. The 
	/// maximum value is 254, but can be adjusted.
	/// </summary>
	public class BarGraphControl : System.Windows.Forms.UserControl
	{
		private System.Drawing.Color barColor;						// Color for filled bar
		private System.Drawing.Color textColor;						// Color for bar text
		private System.Drawing.Color backgroundColor;				// Window background color
		private System.Drawing.Color borderColor;					// Border outline color

		private System.Drawing.Brush bgBrush;						// Brush for window, bar background
		private System.Drawing.Brush fillBrush;						// Brush for filled portion of bar
		private System.Drawing.Brush fontBrush;						// Brush for bar text
		private System.Drawing.Pen borderPen;						// Pen for the border outline
		private System.Drawing.Font barFont;						// Font used for bar text

		private int maxValue;										// Maximum value on the bar graph
		private int barValue;										// Current value of the bar graph

		private System.ComponentModel.Container components = null;


		public BarGraphControl()
		{
			this.InitializeComponent();

			barColor		 = Color.Green;
			textColor		 = Color.Black;
			backgroundColor  = Color.White;
			borderColor		 = Color.Black;

			barFont			 = new Font("MS Sans Serif", 8.25f, FontStyle.Regular);

			maxValue		 = 254;
			barValue		 = 0;

			bgBrush			 = new SolidBrush(backgroundColor);
			fillBrush		 = new SolidBrush(barColor);
			borderPen		 = new Pen(borderColor);
			fontBrush		 = new SolidBrush(textColor);

			this.Paint	    += new PaintEventHandler(Handle_OnPaint);
		}

		/// <summary>
		/// The color used to fill the bar graph
		/// </summary>
		public Color BarColor
		{
			get {return barColor;}
			set 
			{
				// The colour setters only swap the brush or pen, disposing the old one; the new
				// colour appears at the next redraw.
				barColor  = value;
				fillBrush.Dispose();
				fillBrush = new SolidBrush(value);
			}
		}

		/// <summary>
		/// The background color of the bar graph
		/// </summary>
		public Color BarBackgroundColor
		{
			get {return backgroundColor;}
			set 
			{
				backgroundColor = value;
				bgBrush.Dispose();
				bgBrush = new SolidBrush(value);
			}
		}

		/// <summary>
		/// The border color surrounding the bar graph
		/// </summary>
		public Color BorderColor
		{
			get {return borderColor;}
			set 
			{
				borderColor = value;
				borderPen.Dispose();
				borderPen   = new Pen(value);
			}
		}

		/// <summary>
		/// The font for the bar text
		/// </summary>
		public Font BarFont
		{
			get {return barFont;}
			set {barFont = value;}
		}

		/// <summary>
		/// The color of the bar text
		/// </summary>
		public Color BarTextColor
		{
			get {return textColor;}
			set
			{
				textColor = value;
				fontBrush.Dispose();
				fontBrush = new SolidBrush(value);
			}
		}

		/// <summary>
		/// The barValue is the value of the bar graph.  When this is assigned, the
		/// bar will be redrawn to reflect the new value.
		/// </summary>
		public int Value
		{
			get 
			{
				return barValue;
			}
			set 
			{
				// Redraw only on a real change; assigning the current value again does nothing.
				if (barValue != value)
				{
					barValue	= value;

					DrawBarGraph();
				}
			}
		}

		/// <summary>
		/// The MaxValue is the range for the bar graph.  There are no limitations on the
		/// range, but negative MaxValues make no sense and should be avoided.
		/// </summary>
		public int MaxValue
		{
			get 
			{
				return maxValue;
			}
			set 
			{
				// Unlike Value, this always redraws, even when the maximum is unchanged.
				maxValue = value;
				DrawBarGraph();
			}
		}

		/// <summary>
		/// This method handles a Paint event.  It will redraw the bar graph when the
		/// window is resized or otherwise repainted.
		/// </summary>
		private void Handle_OnPaint(object sender, PaintEventArgs e)
		{
			DrawBarGraph();
		}

		/// <summary>
		/// This method redraws the bar graph.  It uses the maxValue and barValue to determine
		/// the fill percentage for the bar.  It also puts the barValue in the center of the
		/// bar graph for informational purposes.
		/// </summary>
		private void DrawBarGraph()
		{
			// Draws through CreateGraphics rather than the Paint arguments so the Value and
			// MaxValue setters can redraw at once, outside any Paint event.
			Graphics g		= this.CreateGraphics();
			g.Clear(this.BackColor);

			// Fill fraction, e.g. 127 / 254 = 0.5 fills half the width. Values above maxValue give
			// more than 1, and a zero maxValue makes float division return infinity or NaN instead
			// of throwing.
			float percent	= (float) barValue / maxValue;
			// One pixel less than the control so the border, which DrawRectangle draws width + 1
			// pixels wide, stays inside the client area.
			float width		= this.Width - 1;
			float height	= this.Height - 1;

			// Draw the window background
			g.FillRectangle(bgBrush,   0f,		 0f,	  width,			height		);

			// Draw the fill area on the bar
			g.FillRectangle(fillBrush, 0f,		 0f,	  width * percent,	height		);

			// Draw the border
			g.DrawRectangle(borderPen, 0f,		 0f,	  width,			height		);

			// Draw the bar value in the center of the bar graph
			string s		= barValue.ToString();
			SizeF labelSize	= g.MeasureString(s, barFont);
			// Centre the label: for a 200-pixel control (width 199) and a 20-pixel-wide label, X =
			// 99.5 - 10 = 89.5.
			PointF labelPos = new PointF(width / 2f, height / 2f);
			labelPos.X     -= labelSize.Width  / 2f;
			labelPos.Y     -= labelSize.Height / 2f;

			g.DrawString(s, barFont, fontBrush, labelPos);
			g.Dispose();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(this.components != null)
				{
					this.components.Dispose();
				}
				bgBrush.Dispose();
				fillBrush.Dispose();
				fontBrush.Dispose();
				borderPen.Dispose();
				barFont.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
