using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Telroria.Dashboard.UI;
using Telroria.Windows.UI;
using Xunit;

namespace Telroria.Dashboard.Tests
{
	/// <summary>
	/// A view that notes each frame it is handed.
	/// </summary>
	public class RecordingView : DashboardView
	{
		public string Calls = "";
		public override void ShowDataFrameOI(DataFrameOI data) { Calls += "OI:" + data.P1_X + " "; }
		public override void ShowDataFrame1(DataFrame1 data) { Calls += "1:" + data.PWM1 + " "; }
		public override void ShowDataFrame2(DataFrame2 data) { Calls += "2:" + data.PWM15 + " "; }
		public override void ShowDataFrame3(DataFrame3 data) { Calls += "3:" + data.RC_Version_Number + " "; }
	}

	public class DashboardTests
	{
		private static readonly string[] defaultViews = { "Operator Interface", "Robot Feedback", "Robot Feedback (Enhanced)",
			"Robot Feedback (Breaker Panel)", "Robot Feedback (CMUCam)" };

		[Fact]
		public void FirstStartWritesAndShowsTheFiveDefaultViews()
		{
			string dir = Program.NewFolder();
			using (DashboardUI form = new DashboardUI())
			{
				Assert.Equal(new[] { "&Port", "&UDP Setup", "&Views", "About" }, form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
				Assert.Equal(defaultViews, Program.Tabs(form).TabPages.Cast<TabPage>().Select(p => p.Text));
				DashboardTabs saved = Program.SavedTabs(dir);
				Assert.Equal(defaultViews, Enumerable.Range(0, saved.Count).Select(i => saved[i].Name));
				string log = File.ReadAllText(dir + "Dashboard.log");
				Assert.DoesNotContain("ERROR", log);
				for (int i = 0; i < saved.Count; i++)
					Assert.Contains("Class: " + saved[i].ClassName, log);
			}
		}

		[Fact]
		public void SerialPortReadsBackToBackPacketsAndDropsOneWithAWrongTrailer()
		{
			string dir = Program.NewFolder();
			byte[] dropped = Program.Packet(2, 1), second = Program.Packet(2, 2), third = Program.Packet(2, 3);
			MemoryStream line = new MemoryStream();
			line.Write(dropped, 0, 26);
			line.Write(new byte[] { 0xFF, 0x00 }, 0, 2);
			line.Write(second, 0, 26);
			line.Write(third, 0, 26);
			line.Write(new byte[] { 0xFF, 0xFF }, 0, 2);
			File.WriteAllBytes(dir + "COM3", line.ToArray());

			SerialPort port = Dashboard.dashboardPort;
			Assert.Equal(new[] { "COM3" }, port.GetComPorts());
			List<byte[]> packets = new List<byte[]>();
			port.OnPacketReceived += delegate(object sender, SerialPort.PacketReceivedEventArgs e) { lock (packets) packets.Add(e.Packet); };
			port.Open("COM3");
			Assert.True(port.IsOpen());
			for (int i = 0; i < 100 && packets.Count < 2; i++)
				Thread.Sleep(50);
			port.Close();
			Assert.False(port.IsOpen());
			Assert.Equal(new[] { second, third }, packets);

			// The port's settings are saved and read back.
			port.SaveSettings();
			Assert.True(port.LoadSettings());
		}

		[Fact]
		public void UpdatePacketHandsEachFrameTypeToTheCurrentViewAndCountsIt()
		{
			string dir = Program.NewFolder();
			DashboardTabs tabs = new DashboardTabs();
			tabs.Add("Recording", "Dashboard.Tests", typeof(RecordingView).FullName, "true");
			tabs.SaveAsXML(File.Create(dir + "DashboardTabs.xml"));
			using (DashboardUI form = new DashboardUI())
			{
				RecordingView view = (RecordingView)Program.Tabs(form).TabPages[0].Controls[0];
				view.Calls = "";
				form.UpdatePacket(Program.Packet(11, 0x80, 4, 10));
				form.UpdatePacket(Program.Packet(2, 20));
				form.UpdatePacket(Program.Packet(7, 0x10, 2, 30));
				form.UpdatePacket(Program.Packet(7, 0x10, 11, 0x80, 6, 40));
				form.UpdatePacket(Program.Packet(2, 21));

				Assert.Equal("OI:10 1:20 2:30 3:40 1:21 ", view.Calls);
				StatusBar status = form.Controls.OfType<StatusBar>().Single();
				Assert.Equal(new[] { "OI Frame", "1", "Frame 1", "2", "Frame 2", "1", "Frame 3", "1" },
					status.Panels.Cast<StatusBarPanel>().Skip(2).Select(p => p.Text));
			}
		}

		[Fact]
		public void ClickingATabMakesItsViewGetTheData()
		{
			Program.NewFolder();
			using (DashboardUI form = new DashboardUI())
			{
				TabControl tabs = Program.Tabs(form);
				tabs.SelectedIndex = 1;
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tabs, new object[] { EventArgs.Empty });
				form.UpdatePacket(Program.Packet(2, 77));
				Assert.Equal(77, Program.Find<BarGraphControl>(tabs.TabPages[1], "PWM1").Value);
			}
		}

		[Fact]
		public void ViewsMenuHidesAndShowsAViewAndSavesIt()
		{
			string dir = Program.NewFolder();
			using (DashboardUI form = new DashboardUI())
			{
				Menu.MenuItemCollection views = form.Menu.MenuItems[2].MenuItems;
				views[4].PerformClick();
				Assert.Equal("false", Program.SavedTabs(dir)[1].Visible);
				Assert.Equal(defaultViews.Where(v => v != "Robot Feedback"), Program.Tabs(form).TabPages.Cast<TabPage>().Select(p => p.Text));
				Assert.False(views[4].Checked);

				views[4].PerformClick();
				Assert.Equal("true", Program.SavedTabs(dir)[1].Visible);
				Assert.Equal(defaultViews, Program.Tabs(form).TabPages.Cast<TabPage>().Select(p => p.Text));
				Assert.True(views[4].Checked);
			}

			// A view that fails to load keeps its menu item, so the next item still toggles its own view.
			dir = Program.NewFolder();
			DashboardTabs tabs = new DashboardTabs();
			tabs.Add("Missing", "Missing", "Missing.View", "true");
			tabs.Add("Recording", "Dashboard.Tests", typeof(RecordingView).FullName, "true");
			tabs.SaveAsXML(File.Create(dir + "DashboardTabs.xml"));
			Program.ClosingMessageBoxes(delegate
			{
				using (DashboardUI form = new DashboardUI())
				{
					form.Menu.MenuItems[2].MenuItems[4].PerformClick();
					Assert.Equal(new[] { "true", "false" }, new[] { Program.SavedTabs(dir)[0].Visible, Program.SavedTabs(dir)[1].Visible });
				}
			});

			// With a control inside the last tab's view focused, the tabs are still rebuilt.
			dir = Program.NewFolder();
			tabs = new DashboardTabs();
			tabs.Add("Recording", "Dashboard.Tests", typeof(RecordingView).FullName, "true");
			tabs.Add("ReplayRC", "ReplayRC", typeof(ReplayRC.ReplayRC).FullName, "true");
			tabs.SaveAsXML(File.Create(dir + "DashboardTabs.xml"));
			using (DashboardUI form = new DashboardUI())
			{
				form.Show();
				Program.Tabs(form).SelectedIndex = 1;
				Assert.True(Program.Find<TextBox>(form, "CaptureTitle").Focus());
				form.Menu.MenuItems[2].MenuItems[3].PerformClick();
				Assert.Equal(new[] { "ReplayRC" }, Program.Tabs(form).TabPages.Cast<TabPage>().Select(p => p.Text));
			}
		}

		[Fact]
		public void ImportViewAddsTheAssemblysViewAsATab()
		{
			string dir = Program.NewFolder();
			using (DashboardUI form = new DashboardUI())
			using (AssemblyBrowser browser = new AssemblyBrowser())
			{
				browser.Owner = form;
				browser.Show();
				browser.ShowViews(typeof(ReplayRC.ReplayRC).Assembly.Location);
				CheckedListBox list = Program.Find<CheckedListBox>(browser, "lstViews");
				Assert.Equal(new[] { "ReplayRC.ReplayRC" }, list.Items.Cast<string>());
				list.SetItemChecked(0, true);
				Program.Find<Button>(browser, "btnImport").PerformClick();

				DashboardTab tab = Program.SavedTabs(dir)[5];
				Assert.Equal(new[] { "ReplayRC", "ReplayRC", "ReplayRC.ReplayRC", "true" }, new[] { tab.Name, tab.AssemblyName, tab.ClassName, tab.Visible });
				Assert.IsType<ReplayRC.ReplayRC>(Program.Tabs(form).TabPages[5].Controls[0]);
			}
		}

		[Fact]
		public void UDPPortRaisesEachDatagramAsAPacket()
		{
			UDPPort port = new UDPPort();
			port.ListenPort = FreePort();
			List<byte[]> packets = new List<byte[]>();
			port.OnPacketReceived += delegate(object sender, SerialPort.PacketReceivedEventArgs e) { lock (packets) packets.Add(e.Packet); };
			port.Open();
			byte[] packet = Program.Packet(2, 5);
			using (UdpClient client = new UdpClient())
				client.Send(packet, packet.Length, "localhost", port.ListenPort);
			for (int i = 0; i < 100 && packets.Count < 1; i++)
				Thread.Sleep(50);
			port.Close();
			Assert.Equal(new[] { packet }, packets);
		}

		[Fact]
		public void ForwardPacketSendsToTheTargetAndNothingWithoutOne()
		{
			using (UdpClient target = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
			{
				target.Client.ReceiveTimeout = 2000;
				UDPPort port = new UDPPort();
				byte[] packet = Program.Packet(2, 6);
				port.ForwardPacket(Program.Packet(2, 7));
				port.ForwardHost = "localhost";
				port.ForwardPort = ((IPEndPoint)target.Client.LocalEndPoint).Port;
				port.ForwardPacket(packet);
				IPEndPoint from = null;
				Assert.Equal(packet, target.Receive(ref from));
				Assert.Equal(0, target.Available);
			}
		}

		[Fact]
		public void UDPSetupAppliesThePortsAndTheTarget()
		{
			Program.NewFolder();
			using (UDPSetup setup = new UDPSetup())
			{
				setup.Show();
				Program.Find<TextBox>(setup, "txtListenPort").Text = "5100";
				Program.Find<TextBox>(setup, "txtForwardHost").Text = "localhost";
				Program.Find<TextBox>(setup, "txtForwardPort").Text = "5101";
				Program.Find<Button>(setup, "btnOK").PerformClick();
			}
			Assert.Equal(new object[] { 5100, "localhost", 5101 },
				new object[] { Dashboard.udpPort.ListenPort, Dashboard.udpPort.ForwardHost, Dashboard.udpPort.ForwardPort });
		}

		private static int FreePort()
		{
			using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
				return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
		}
	}
}
