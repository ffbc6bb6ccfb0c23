using System.IO;
using System.Linq;
using System.Windows.Forms;
using CSharpViewer;
using Telroria.Windows.UI;
using Xunit;

namespace Telroria.Dashboard.Tests
{
	public class PluginTests
	{
		[Fact]
		public void ShowTestPacketSetsThePWMBarsAndLEDs()
		{
			using (Form form = new Form())
			{
				CustomView view = new CustomView();
				form.Controls.Add(view);
				form.Show();
				Program.Find<LEDControl>(view, "B3").Value = 1;
				Program.Find<Button>(view, "TestButton").PerformClick();
				for (int i = 1; i <= 4; i++)
					Assert.Equal(0, Program.Find<BarGraphControl>(view, "PWM" + i).Value);
				for (int i = 0; i < 8; i++)
					Assert.Equal(0, Program.Find<LEDControl>(view, "B" + i).Value);
			}
		}

		[Fact]
		public void ReplayCaptureWritesRunReplayOfTheCheckedOutputs()
		{
			string dir = Program.NewFolder();
			using (Form form = new Form())
			{
				ReplayRC.ReplayRC view = new ReplayRC.ReplayRC();
				form.Controls.Add(view);
				form.Show();
				Button startStop = Program.Find<Button>(view, "ButtonStartStop");
				Program.Find<TextBox>(view, "CaptureTitle").Text = "Run";

				Capture(view, startStop);
				string nl = System.Environment.NewLine;
				string text = File.ReadAllText(dir + "Captures/Run.txt");
				Assert.Equal(Program.Find<TextBox>(view, "FunctionText").Text, text);
				Assert.Contains("\tif (counter >= (uint16)4)", text);
				Assert.EndsWith("\tswitch (counter)" + nl + "\t{" + nl +
					"\t\tcase (uint16)1:" + nl + "\t\t\tpwm01=100;" + nl + "\t\t\tpwm05=50;" + nl + "\t\t\tbreak;" + nl +
					"\t\tcase (uint16)4:" + nl + "\t\t\tpwm01=90;" + nl + "\t\t\tbreak;" + nl +
					"\t\tdefault:" + nl + "\t\t\tbreak;" + nl + "\t}" + nl + "}", text);

				// The same title again gets a new name, unless Overwrite is checked.
				Capture(view, startStop);
				Assert.Equal("Run0", Program.Find<TextBox>(view, "CaptureTitle").Text);
				Program.Find<TextBox>(view, "CaptureTitle").Text = "Run";
				Program.Find<CheckBox>(view, "Overwrite").Checked = true;
				Capture(view, startStop);
				Assert.Equal(new[] { "Run.txt", "Run0.txt" }, Directory.GetFiles(dir + "Captures").Select(Path.GetFileName).OrderBy(f => f));
			}
		}

		/// <summary>
		/// Start, three frames in which PWM 1 and 5 (checked) and PWM 6 (unchecked) change, Stop.
		/// </summary>
		private static void Capture(ReplayRC.ReplayRC view, Button startStop)
		{
			view.ShowDataFrame1(Frame(0, 0, 0, 0));
			startStop.PerformClick();
			view.ShowDataFrame1(Frame(1, 100, 50, 7));
			view.ShowDataFrame1(Frame(2, 100, 50, 8));
			view.ShowDataFrame1(Frame(4, 90, 50, 8));
			startStop.PerformClick();
		}

		private static DataFrame1 Frame(int packetNumber, int pwm1, int pwm5, int pwm6)
		{
			DataFrame1 frame = new DataFrame1();
			frame.Load(Program.Packet(13, packetNumber, 2, pwm1, 10, pwm5, 12, pwm6));
			return frame;
		}
	}
}
