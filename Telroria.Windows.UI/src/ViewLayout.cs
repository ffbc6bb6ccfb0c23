using System.Drawing;
using System.Windows.Forms;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Lays out the default views: each control is named after the field it shows and has a
	/// label before it.
	/// </summary>
	internal class ViewLayout
	{
		public static Control Add(Control view, Control c, string name, int x, int y, int width, int height)
		{
			Label label = new Label();
			label.Text = name.Replace('_', ' ');
			label.Location = new Point(x, y + 2);
			label.Size = new Size(136, 16);
			c.Name = name;
			c.Location = new Point(x + 136, y);
			c.Size = new Size(width, height);
			view.Controls.Add(label);
			view.Controls.Add(c);
			return c;
		}
	}
}
