using System.Drawing;
using System.Windows.Forms;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Robot Feedback (Enhanced): the PWM outputs, frame 3's versions, voltages and codes, and the
	/// team, channel and packet numbers of frames 1 to 3.
	/// </summary>
	public class DashboardRC_Enhanced : DashboardRC
	{
		private static readonly string[] names = { "RC_Version_Number", "Main_Battery_Voltage", "Backup_Battery_Voltage",
			"Master_Error_Code", "User_Error_Code", "User_Warning_Code", "Team_Number", "Channel_Number", "Packet_Number" };

		private Label[] values = new Label[names.Length];

		public DashboardRC_Enhanced()
		{
			for (int i = 0; i < values.Length; i++)
				values[i] = (Label)ViewLayout.Add(this, new Label(), names[i], 8 + (i / 6) * 336, 208 + (i % 6) * 24, 160, 16);
			Size = new Size(672, 352);
		}

		public override void ShowDataFrame1(DataFrame1 data)
		{
			base.ShowDataFrame1(data);
			ShowNumbers(data);
		}

		public override void ShowDataFrame2(DataFrame2 data)
		{
			base.ShowDataFrame2(data);
			ShowNumbers(data);
		}

		public override void ShowDataFrame3(DataFrame3 data)
		{
			int[] frame3 = { data.RC_Version_Number, data.Main_Battery_Voltage, data.Backup_Battery_Voltage,
				data.Master_Error_Code, data.User_Error_Code, data.User_Warning_Code };
			for (int i = 0; i < frame3.Length; i++)
				values[i].Text = frame3[i].ToString();
			ShowNumbers(data);
		}

		private void ShowNumbers(DataFrameBase data)
		{
			values[6].Text = data.Team_Number.ToString();
			values[7].Text = data.Channel_Number.ToString();
			values[8].Text = data.Packet_Number.ToString();
		}
	}
}
