/*
 * Shows four players' operator-interface values: the constructor builds sixteen labelled bars and
 * sixteen LEDs, and ShowDataFrameOI copies each frame's axis and switch values into them by
 * matching index.
 */
using System.Drawing;
using Telroria.Windows.UI;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Operator Interface: the four players' axes as bars and their switches as LEDs.
	/// </summary>
	public class DashboardOI : DashboardView
	{
		private static readonly string[] axes = { "X", "Y", "WHEEL", "AUX" };
		private static readonly string[] switches = { "SW_TRIG", "SW_TOP", "SW_AUX1", "SW_AUX2" };

		private BarGraphControl[] bars = new BarGraphControl[16];
		private LEDControl[] leds = new LEDControl[16];

		public DashboardOI()
		{
			for (int i = 0; i < bars.Length; i++)
			{
				string player = "P" + (i / 4 + 1) + "_";
				// Each player has a block of four bar rows above four LED rows, two blocks a column.
				int x = 8 + (i / 4 % 2) * 336;
				// Example: i = 13 is player 4's Y axis at x = 8 + 1 * 336 = 344, y = 8 + 208 + 24
				// = 240; its LED sits 96 pixels lower, at y = 336.
				int y = 8 + (i / 8) * 208 + (i % 4) * 24;
				bars[i] = (BarGraphControl)ViewLayout.Add(this, new BarGraphControl(), player + axes[i % 4], x, y, 160, 20);
				leds[i] = (LEDControl)ViewLayout.Add(this, new LEDControl(), player + switches[i % 4], x, y + 96, 16, 18);
			}
			Size = new Size(672, 424);
		}

		public override void ShowDataFrameOI(DataFrameOI data)
		{
			// Both arrays are ordered player by player, four values each, so index i lines up with
			// the control named for player i / 4 + 1 and field i % 4.
			int[] axisValues = {
				data.P1_X, data.P1_Y, data.P1_WHEEL, data.P1_AUX, data.P2_X, data.P2_Y, data.P2_WHEEL, data.P2_AUX,
				data.P3_X, data.P3_Y, data.P3_WHEEL, data.P3_AUX, data.P4_X, data.P4_Y, data.P4_WHEEL, data.P4_AUX };
			int[] switchValues = {
				data.P1_SW_TRIG, data.P1_SW_TOP, data.P1_SW_AUX1, data.P1_SW_AUX2, data.P2_SW_TRIG, data.P2_SW_TOP, data.P2_SW_AUX1, data.P2_SW_AUX2,
				data.P3_SW_TRIG, data.P3_SW_TOP, data.P3_SW_AUX1, data.P3_SW_AUX2, data.P4_SW_TRIG, data.P4_SW_TOP, data.P4_SW_AUX1, data.P4_SW_AUX2 };
			for (int i = 0; i < bars.Length; i++)
			{
				bars[i].Value = axisValues[i];
				leds[i].Value = switchValues[i];
			}
		}
	}
}
