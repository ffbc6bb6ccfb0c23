/*
 * Checks that frames decoded from packets fill the dashboard views and that the frames unpack
 * their bit fields. Each case builds a 26-byte packet with Program.Packet, whose bytes stay zero
 * except the header and the given index and value pairs, and decodes it through Load. The first
 * test passes frames to each view's Show methods and reads named controls back. The second reads
 * the frames' fields directly. The camera view's private state and drawing are reached by
 * reflection.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Telroria.Dashboard.UI;
using Telroria.Windows.UI;
using Xunit;

namespace Telroria.Dashboard.Tests
{
	public class ViewTests
	{
		/// <summary>
		/// The new() constraint lets this one helper build any frame type before loading the packet
		/// into it.
		/// </summary>
		private static T Load<T>(byte[] packet) where T : DataFrameBase, new()
		{
			T frame = new T();
			frame.Load(packet);
			return frame;
		}

		[Fact]
		public void DefaultViewsShowTheFieldsOfTheirFrames()
		{
			DashboardOI oi = new DashboardOI();
			// Byte 3 = 0x10 sets only the lowest bit of the high nibble, so P3_SW_TRIG reads 1
			// while P1_SW_TRIG, in the low nibble, reads 0.
			oi.ShowDataFrameOI(Load<DataFrameOI>(Program.Packet(4, 100, 3, 0x10, 24, 33)));
			Assert.Equal(100, Program.Find<BarGraphControl>(oi, "P1_X").Value);
			Assert.Equal(33, Program.Find<BarGraphControl>(oi, "P4_AUX").Value);
			Assert.Equal(1, Program.Find<LEDControl>(oi, "P3_SW_TRIG").Value);
			Assert.Equal(0, Program.Find<LEDControl>(oi, "P1_SW_TRIG").Value);

			DashboardRC_Enhanced rc = new DashboardRC_Enhanced();
			rc.ShowDataFrame1(Load<DataFrame1>(Program.Packet(24, 14)));
			rc.ShowDataFrame2(Load<DataFrame2>(Program.Packet(4, 16)));
			// The low nibble 3 of 0x13, placed above 0x2C, gives 0x32C = 812 for Team_Number.
			rc.ShowDataFrame3(Load<DataFrame3>(Program.Packet(7, 0x13, 10, 0x2C, 13, 9, 16, 120)));
			Assert.Equal(14, Program.Find<BarGraphControl>(rc, "PWM14").Value);
			Assert.Equal(16, Program.Find<BarGraphControl>(rc, "PWM16").Value);
			Assert.Equal("120", Program.Find<Label>(rc, "Main_Battery_Voltage").Text);
			Assert.Equal("812", Program.Find<Label>(rc, "Team_Number").Text);
			Assert.Equal("9", Program.Find<Label>(rc, "Packet_Number").Text);

			DashboardRC_Breakers breakers = new DashboardRC_Breakers();
			breakers.ShowDataFrame3(Load<DataFrame3>(Program.Packet(19, 0x40, 25, 0x80)));
			Assert.Equal(1, Program.Find<LEDControl>(breakers, "RLY2_Forward").Value);
			Assert.Equal(1, Program.Find<LEDControl>(breakers, "Low_Backup_Battery").Value);
			Assert.Equal(0, Program.Find<LEDControl>(breakers, "RLY2_Reverse").Value);

			DashboardRC_Camera camera = new DashboardRC_Camera();
			// The centroid (50, 60) in a bounding box from (20, 30) to (80, 100).
			camera.ShowDataFrame2(Load<DataFrame2>(Program.Packet(16, 50, 5, 60, 8, 20, 10, 30, 12, 80, 14, 100)));
			CMUCamControl cam = Program.Find<CMUCamControl>(camera, "Camera");
			FieldInfo x = typeof(CMUCamControl).GetField("x", BindingFlags.NonPublic | BindingFlags.Instance);
			FieldInfo y = typeof(CMUCamControl).GetField("y", BindingFlags.NonPublic | BindingFlags.Instance);
			// The field values come back boxed, so they match only if they are ints equal to 50
			// and 60.
			Assert.Equal(new object[] { 50, 60 }, new object[] { x.GetValue(cam), y.GetValue(cam) });
			// The box is drawn: the screen is mirrored, so its left edge is at x = 264 - 80 = 184, from
			// y = 184 - 100 = 84 down to 184 - 30 = 154.
			using (Bitmap image = new Bitmap(cam.Width, cam.Height))
			using (Graphics g = Graphics.FromImage(image))
			{
				typeof(CMUCamControl).GetMethod("DrawBoundingBox", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cam, new object[] { g });
				// Row 119 lies between 84 and 154, so this pixel is on the box's left edge and
				// must be blue.
				Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(184, 119).ToArgb());
			}
		}

		[Fact]
		public void DataFramesDecodeTheirFields()
		{
			DataFrame1 frame = Load<DataFrame1>(Program.Packet(7, 0xF3, 10, 0x2C, 11, 0xC5, 19, 0x0A, 3, 0x05, 25, 0x26));
			// Team_Number: the low nibble of CTRL_A above CTRL_B; Channel_Number: CTRL_C's six low bits.
			Assert.Equal(0x32C, frame.Team_Number);
			// 0xC5 is 1100 0101, and its six low bits 000101 give 5.
			Assert.Equal(5, frame.Channel_Number);
			// Bit fields by mask.
			Assert.Equal(new[] { 0, 1, 0, 1 }, new[] { frame.PWM1_Forward, frame.PWM1_Reverse, frame.PWM2_Forward, frame.PWM2_Reverse });
			Assert.Equal(new[] { 1, 0, 1 }, new[] { frame.Switch1, frame.Switch2, frame.Switch3 });
			Assert.Equal(new[] { 1, 1, 0, 1, 0 }, new[] { frame.Dead_Main_Battery, frame.Valid_RX_Robot, frame.Low_Main_Battery, frame.Code_Violation, frame.Low_Backup_Battery });

			// The OI frame's switch bytes: P1 in the low nibble, P3 in the high one.
			DataFrameOI oi = Load<DataFrameOI>(Program.Packet(3, 0x82, 5, 0x41));
			// 0x82 sets bit 1 of the low nibble and bit 3 of the high one, so P1_SW_TOP and
			// P3_SW_AUX2 are the only 1s.
			Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 1 }, new[] { oi.P1_SW_TRIG, oi.P1_SW_TOP, oi.P1_SW_AUX1, oi.P1_SW_AUX2, oi.P3_SW_TRIG, oi.P3_SW_TOP, oi.P3_SW_AUX1, oi.P3_SW_AUX2 });
			// 0x41 in byte 5 gives P2_SW_TRIG from the low nibble and P4_SW_AUX1 from bit 2 of the
			// high nibble.
			Assert.Equal(new[] { 1, 0, 0, 1 }, new[] { oi.P2_SW_TRIG, oi.P2_SW_AUX2, oi.P4_SW_TRIG, oi.P4_SW_AUX1 });
		}
	}
}
