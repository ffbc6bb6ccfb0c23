using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telroria.Windows.UI
{
	/// <summary>
	/// This control simulates an indicator light by drawing a circle with solid colors.  The onColor
	/// represents the ON state, and offColor represents the OFF state.  The LED is displayed on 
	/// the control, filling the control client area.
	/// </summary>
	public class LEDControl : System.Windows.Forms.UserControl
	{
		private System.Drawing.Brush offBrush;				
		private System.Drawing.Brush onBrush;
		private System.Drawing.Color onColor;
		private System.Drawing.Color offColor;
		private System.Drawing.Pen borderPen;
		private int ledStatus;

		private System.ComponentModel.Container components = null;

		public LEDControl()
		{
			this.InitializeComponent();

			onColor		 = Color.Red;
			// The off colour starts as the control's BackColor, so an inactive LED shows only its
			// black outline.
			offColor	 = this.BackColor;

			onBrush		 = new SolidBrush(onColor);
			offBrush	 = new SolidBrush(offColor);
			borderPen  = new Pen(Color.Black, 1);
			ledStatus	 = 0;

			this.Paint	+= new PaintEventHandler(Handle_OnPaint);
		}

		/// <summary>
		/// This is the ON color of the LED - the color that is drawn when the LED is
		/// active.
		/// </summary>
		public Color ActiveColor
		{
			get {return onColor;}
			set 
			{
				// Changing a colour does not redraw; it shows at the next paint or Value change.
				onColor = value;
				onBrush.Dispose();
				onBrush = new SolidBrush(onColor);
			}
		}

		/// <summary>
		/// This is the OFF color of the LED - the color that is drawn when the LED is 
		/// inactive.
		/// </summary>
		public Color InactiveColor
		{
			get {return offColor;}
			set
			{
				offColor = value;
				offBrush.Dispose();
				offBrush = new SolidBrush(offColor);
			}
		}

		/// <summary>
		/// This is the ON/OFF state of the LED.  this can be set to 0 (inactive) or any positive
		/// integer (active).  As soon as it is changed, the control will be redrawn.
		/// </summary>
		public int Value
		{
			get 
			{
				return ledStatus;
			}
			set 
			{
				// Redraws only on change. Any non-zero value, negative included, draws as on.
				if (value != ledStatus)
				{
					ledStatus = value;
					DrawLED();
				}
			}
		}

		/// <summary>
		/// This method handles a Paint event.
		/// </summary>
		private void Handle_OnPaint(object sender, PaintEventArgs e)
		{
			DrawLED();
		}

		/// <summary>
		/// This method draws the image (based on the current LED status).  I am sure that
		/// there is a more elegant way to do this, but I do not know it - yet! 
		/// </summary>
		private void DrawLED()
		{
			// CreateGraphics lets the Value setter redraw at once, outside a Paint event.
			Graphics g		= this.CreateGraphics();
			g.Clear(this.BackColor);

			// The circle is sized from Width alone, e.g. width 40 gives a 38-pixel circle; Height
			// is not used.
			float _w		= this.Width * .95f;		// leave a little room for the border

			if (ledStatus == 0)
			{
				g.FillEllipse(offBrush, 0f, 0f, _w, _w);
			}
			else
			{
				g.FillEllipse(onBrush,  0f, 0f, _w, _w);
			}

			g.DrawEllipse(borderPen,  0f, 0f, _w, _w);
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
				onBrush.Dispose();
				offBrush.Dispose();
				borderPen.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
