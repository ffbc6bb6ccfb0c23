using System.Drawing;
using Telroria.Windows.UI;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Robot Feedback (Breaker Panel): the bit fields that frames 1 to 3 share, as LEDs.
	/// </summary>
	public class DashboardRC_Breakers : DashboardView
	{
		private static readonly string[] names = { "PWM1_Forward", "PWM1_Reverse", "PWM2_Forward", "PWM2_Reverse",
			"RLY1_Forward", "RLY1_Reverse", "RLY2_Forward", "RLY2_Reverse", "Switch1", "Switch2", "Switch3",
			"Dead_Main_Battery", "Low_Main_Battery", "Low_Backup_Battery", "Valid_RX_Robot", "Code_Violation" };

		private LEDControl[] leds = new LEDControl[names.Length];

		public DashboardRC_Breakers()
		{
			for (int i = 0; i < leds.Length; i++)
				leds[i] = (LEDControl)ViewLayout.Add(this, new LEDControl(), names[i], 8 + (i / 8) * 200, 8 + (i % 8) * 24, 16, 18);
			Size = new Size(400, 200);
		}

		public override void ShowDataFrame1(DataFrame1 data) { ShowBits(data); }
		public override void ShowDataFrame2(DataFrame2 data) { ShowBits(data); }
		public override void ShowDataFrame3(DataFrame3 data) { ShowBits(data); }

		private void ShowBits(DataFrameBase data)
		{
			int[] bits = { data.PWM1_Forward, data.PWM1_Reverse, data.PWM2_Forward, data.PWM2_Reverse,
				data.RLY1_Forward, data.RLY1_Reverse, data.RLY2_Forward, data.RLY2_Reverse, data.Switch1, data.Switch2, data.Switch3,
				data.Dead_Main_Battery, data.Low_Main_Battery, data.Low_Backup_Battery, data.Valid_RX_Robot, data.Code_Violation };
			for (int i = 0; i < bits.Length; i++)
				leds[i].Value = bits[i];
		}
	}
}
