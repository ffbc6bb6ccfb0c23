using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Telroria.Dashboard
{
	/// <summary>
	/// Receives packets over UDP, one packet a datagram, and forwards packets to a target.
	/// </summary>
	public class UDPPort
	{
		private int listenPort = 1140;
		private string forwardHost = string.Empty;
		private int forwardPort = 1140;

		private UdpClient listener;
		private UdpClient sender = new UdpClient();

		public event SerialPort.PacketHandler OnPacketReceived;

		public int ListenPort { get { return listenPort; } set { listenPort = value; } }

		/// <summary>
		/// No packet is forwarded while the host is empty.
		/// </summary>
		public string ForwardHost { get { return forwardHost; } set { forwardHost = value; } }
		public int ForwardPort { get { return forwardPort; } set { forwardPort = value; } }

		public void Open()
		{
			Close();
			UdpClient client = new UdpClient(listenPort);
			listener = client;
			Thread thread = new Thread(delegate() { Receive(client); });
			thread.IsBackground = true;
			thread.Start();
		}

		public void Close()
		{
			if(listener != null)
			{
				listener.Close();
				listener = null;
			}
		}

		public void ForwardPacket(byte[] packet)
		{
			if(forwardHost.Length == 0)
				return;
			try
			{
				sender.Send(packet, packet.Length, forwardHost, forwardPort);
			}
			catch(SocketException)
			{
				// A target that can't be reached must not stop the packets coming in.
			}
		}

		private void Receive(UdpClient client)
		{
			IPEndPoint from = null;
			try
			{
				while(true)
				{
					byte[] packet = client.Receive(ref from);
					if(OnPacketReceived != null)
						OnPacketReceived(this, new SerialPort.PacketReceivedEventArgs(packet));
				}
			}
			catch(SocketException)
			{
				// Close ends the receive.
			}
			catch(ObjectDisposedException)
			{
			}
		}
	}
}
