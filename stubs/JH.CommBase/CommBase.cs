// Stand-in for the JH.CommBase serial-port library, which no package registry serves. It has only
// the members Telroria.Dashboard.SerialPort uses. A port such as "COM3" or "COM3:" is the file of
// that name, less the colon, in the working folder: a socat pseudo-terminal link, or a plain file
// of bytes.
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace JH.CommBase
{
	public enum Parity { none }

	public enum StopBits { one }

	public enum PortStatus { unavailable, available }

	public abstract class CommBase : IDisposable
	{
		public class CommBaseSettings
		{
			public string port;
			public int baudRate;
			public Parity parity;
			public int dataBits;
			public StopBits stopBits;
			public bool txFlowCTS;
			public bool txFlowDSR;
			public bool txFlowX;
			public bool rxFlowX;
			public bool rxGateDSR;
			public int rxLowWater;
			public int rxHighWater;
			public int rxQueue;
			public int txQueue;
			public bool autoReopen;

			public static CommBaseSettings LoadFromXML(Stream s)
			{
				return (CommBaseSettings)new XmlSerializer(typeof(CommBaseSettings)).Deserialize(s);
			}

			public void SaveAsXML(Stream s)
			{
				new XmlSerializer(typeof(CommBaseSettings)).Serialize(s, this);
			}
		}

		private FileStream stream;
		private Thread rxThread;

		protected virtual CommBaseSettings CommSettings() { return new CommBaseSettings(); }

		protected virtual void OnRxChar(byte ch) { }

		public bool Online
		{
			get { return stream != null; }
		}

		public PortStatus IsPortAvailable(string port)
		{
			try
			{
				new FileStream(FileName(port), FileMode.Open, FileAccess.Read, FileShare.ReadWrite).Close();
				return PortStatus.available;
			}
			catch
			{
				return PortStatus.unavailable;
			}
		}

		/// <summary>
		/// Opens the port that CommSettings names and hands each byte read to OnRxChar on a thread
		/// of its own. At the end of a plain file it waits for more bytes, as a line does.
		/// </summary>
		public void Open()
		{
			Close();
			FileStream s = new FileStream(FileName(CommSettings().port), FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
			stream = s;
			rxThread = new Thread(delegate() { Receive(s); });
			rxThread.IsBackground = true;
			rxThread.Start();
		}

		public void Close()
		{
			FileStream s = stream;
			stream = null;
			if (s != null)
				s.Close();
		}

		public void Dispose()
		{
			Close();
		}

		private void Receive(FileStream s)
		{
			byte[] buffer = new byte[256];
			try
			{
				while (stream == s)
				{
					int n = s.Read(buffer, 0, buffer.Length);
					if (n == 0)
						Thread.Sleep(20);
					for (int i = 0; i < n && stream == s; i++)
						OnRxChar(buffer[i]);
				}
			}
			catch (IOException)
			{
				// The port was closed under the read: the thread ends.
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private static string FileName(string port)
		{
			return port.TrimEnd(':');
		}
	}
}
