/*
 * Starts the dashboard: it creates the serial and UDP ports as shared statics and sends packets
 * from both through one handler to the form and out over UDP. It then runs the form until the form
 * closes.
 */
using System;
using System.Runtime;
using System.Windows.Forms;

using Telroria.Dashboard.UI;

namespace Telroria.Dashboard
{
	public class Dashboard
	{
		public static DashboardUI dashboardForm;
		public static SerialPort dashboardPort;
		public static UDPPort udpPort;
		
		public static string appPath;

		
		[STAThread()]
		private static int Main()
		{
			appPath = ApplicationPath();
			dashboardPort = new SerialPort();
			udpPort = new UDPPort();

			dashboardPort.OnPacketReceived += new SerialPort.PacketHandler(PacketHandler);
			udpPort.OnPacketReceived += new SerialPort.PacketHandler(PacketHandler);
			dashboardForm = new DashboardUI();
			Application.Run(dashboardForm);

			return 0;
		}

		/// <summary>
		/// Joins every backslash-separated segment of the executable path except the last, so
		/// C:\App\Dash.exe gives C:\App\ with its trailing backslash.
		/// </summary>
		private static string ApplicationPath()
		{
			string[] path = Application.ExecutablePath.Split(new char[] { '\\' });
			string appPath = string.Empty;
			for(int i = 0; i < path.Length - 1; i++)
			{
				appPath += path[i] + "\\";
			}

			return appPath;
		}

		private static void PacketHandler(object sender, SerialPort.PacketReceivedEventArgs e)
		{
			dashboardForm.UpdatePacket(e.Packet);
			udpPort.ForwardPacket(e.Packet);
		}

		public static void Dispose()
		{
			dashboardPort.SaveSettings();
			dashboardPort.Dispose();
		}
	}
}
