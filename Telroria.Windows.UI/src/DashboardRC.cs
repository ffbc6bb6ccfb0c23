using System.Drawing;
using Telroria.Windows.UI;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Robot Feedback: the sixteen PWM outputs, 1 to 14 from frame 1 and 15 and 16 from frame 2.
	/// </summary>
	public class DashboardRC : DashboardView
	{
		private BarGraphControl[] pwm = new BarGraphControl[16];

		public DashboardRC()
		{
			for (int i = 0; i < pwm.Length; i++)
				pwm[i] = (BarGraphControl)ViewLayout.Add(this, new BarGraphControl(), "PWM" + (i + 1), 8 + (i / 8) * 336, 8 + (i % 8) * 24, 160, 20);
			Size = new Size(672, 200);
		}

		public override void ShowDataFrame1(DataFrame1 data)
		{
			int[] values = { data.PWM1, data.PWM2, data.PWM3, data.PWM4, data.PWM5, data.PWM6, data.PWM7,
				data.PWM8, data.PWM9, data.PWM10, data.PWM11, data.PWM12, data.PWM13, data.PWM14 };
			for (int i = 0; i < values.Length; i++)
				pwm[i].Value = values[i];
		}

		public override void ShowDataFrame2(DataFrame2 data)
		{
			pwm[14].Value = data.PWM15;
			pwm[15].Value = data.PWM16;
		}
	}
}
