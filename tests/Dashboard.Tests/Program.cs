using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telroria.Dashboard.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telroria.Dashboard.Tests
{
	/// <summary>
	/// Sets the program up as its Main does, in a fresh folder, and finds its parts.
	/// </summary>
	internal static class Program
	{
		public static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			Dashboard.appPath = dir;
			Dashboard.dashboardPort = new SerialPort();
			Dashboard.udpPort = new UDPPort();
			return dir;
		}

		/// <summary>
		/// A 26-byte packet, header included, with the bytes given as index and value pairs.
		/// </summary>
		public static byte[] Packet(params int[] indexValue)
		{
			byte[] packet = new byte[26];
			packet[0] = packet[1] = 0xFF;
			for (int i = 0; i < indexValue.Length; i += 2)
				packet[indexValue[i]] = (byte)indexValue[i + 1];
			return packet;
		}

		/// <summary>
		/// Runs the action and closes each message box it shows, as a user would with OK.
		/// </summary>
		public static void ClosingMessageBoxes(Action action)
		{
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						box.Close();
				};
				timer.Start();
				action();
			}
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public static TabControl Tabs(DashboardUI form)
		{
			return form.Controls.OfType<TabControl>().Single();
		}

		public static DashboardTabs SavedTabs(string dir)
		{
			return new DashboardTabs(File.OpenRead(dir + "DashboardTabs.xml"));
		}
	}
}
