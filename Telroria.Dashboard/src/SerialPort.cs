/*
 * Wraps a CommBase serial port, keeps its settings in an XML file under the application path, and
 * rebuilds fixed-size packets from the received byte stream. The constructor loads that file or
 * writes defaults. Open(port) swaps the port name before opening. The overrides hand the shared
 * settings to the base class and take each received byte. Parser state and buffer are static and
 * shared by every instance, and each complete packet is copied into event args and raised through
 * OnPacketReceived.
 */
using System;
using System.IO;
using JH.CommBase; 
using System.Runtime.CompilerServices;

namespace Telroria.Dashboard
{
    public class SerialPort: CommBase
    {
        /// <summary>
        /// Carries a private copy of the packet, because the receive buffer it is built from is
        /// reused for the next packet as bytes keep arriving.
        /// </summary>
        public class PacketReceivedEventArgs: EventArgs
        {
            byte[] data;    
                   
            public PacketReceivedEventArgs(byte[] packet)
            {
                data = new byte[packet.Length];
                packet.CopyTo(data, 0);
            }

            public byte[] Packet
            {
                get 
                { 
                    return data; 
                }
            }
        }

        public delegate void PacketHandler(object sender, PacketReceivedEventArgs e);
        
        private const string SETTINGS = "SerialPortSettings.xml";
        private static CommBase.CommBaseSettings portSettings;

        /// <summary>
        /// Parser position, buffer and state live in static fields, so all instances share one
        /// state machine.
        /// </summary>
        private static int rxBufferCount = 0;
        /// <summary>
        /// A packet is 26 bytes: the two 0xFF header bytes followed by 24 body bytes.
        /// </summary>
        private static byte[] rxBuffer = new byte[26];
        private static int rxPacketState = 0;
        
        private PacketHandler packetHandler;
        public event PacketHandler OnPacketReceived
        {
            // Synchronized accessors lock on the instance, serializing concurrent subscribe and
            // unsubscribe calls on it.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {packetHandler += value;}
            
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {packetHandler -= value;}
        }

        public SerialPort()
        {
            // When no settings file yields a non-null object, defaults are built and written back
            // so the next run loads them.
            if (!LoadSettings())
            {
                portSettings = new CommBase.CommBaseSettings();
                portSettings.autoReopen = false;
                portSettings.baudRate = 19200;
                portSettings.dataBits = 8;
                portSettings.parity = Parity.none;
                portSettings.port = "COM4:";
                portSettings.rxFlowX = false;
                portSettings.rxGateDSR = false;
                portSettings.rxHighWater = 0;
                portSettings.rxLowWater = 0;
                portSettings.rxQueue = 0;
                portSettings.stopBits = StopBits.one;
                portSettings.txFlowCTS = false;
                portSettings.txFlowDSR = false;
                portSettings.txFlowX = false;
                portSettings.txQueue = 0;

                SaveSettings();
            }
        }

        public void Open(String port)
        {
            // Writes into the shared static settings, so the new name applies to every instance;
            // it is not saved to the file here.
            portSettings.port = port;
            
            Open();
        }
     
        protected override CommBase.CommBaseSettings CommSettings()
        {
            return portSettings;
        }

        public bool IsOpen()
        {
            try
            {
                // Any exception from reading Online is reported as closed.
                return Online;
            }
            catch
            {
                return false;
            }
        }
     
        public string[] GetComPorts()
        {
            string[] tempPorts = new string[10];
            string tempPort;
            
            int indexOpen = 0;
         
            // Probes COM1 through COM9 only; the 10-slot scratch array holds all nine possible
            // hits, and the result is trimmed to the number found, or empty if none.
            for (int i = 1; i < 10; i++)
            {
                tempPort = "COM" + i.ToString();

                if (IsPortAvailable(tempPort) == PortStatus.available)
                {
                    tempPorts[indexOpen++] = tempPort;
                }
            }
         
            if (indexOpen > 0)
            {
                string[] ports = new string[indexOpen];

                for (int i = 0; i < indexOpen; i++)
                { 
                    ports[i] = tempPorts[i];
                }

                return ports;
            }

            return new string[] {};
        }
     
        /// <summary>
        /// State 0 waits for 0xFF and state 1 for a second one; state 2 stores that header plus the
        /// first body byte at index 2, and state 3 fills indexes 3 to 25. States 4 and 5 then
        /// require two trailing 0xFF bytes, and any other byte drops to state 0, discarding the
        /// packet.
        /// </summary>
        protected override void OnRxChar(byte ch)
        {
            switch (rxPacketState)
            {
                case 0:
                    rxBufferCount = 0;

                    if (ch == 0xFF)
                    {
                        rxPacketState = 1;
                    }
                    break;
                case 1:
                    if (ch == 0xFF)
                    {
                        rxPacketState = 2;
                    }
                    else
                    {
                        rxPacketState = 0;
                    }
                    
                    break;
                case 2:
                    rxBufferCount = 3;
               
                    rxBuffer[0] = rxBuffer[1] = 0xFF;
                    rxBuffer[2] = ch;

                    rxPacketState = 3;
               
                    break;
                case 3:
                    rxBuffer[rxBufferCount++] = ch;

                    if (rxBufferCount == rxBuffer.Length)
                    {
                        rxPacketState = 4;
                    }
                    break;
                case 4:
                    if (ch == 0xFF)
                    {
                        rxPacketState = 5;
                    }
                    else
                    {
                        rxPacketState = 0;
                    }

                    break;
                case 5:
                    if (ch == 0xFF)
                    {
                        // The trailer doubles as the next header, so FF FF, 24 bytes, FF FF, 24
                        // bytes, FF FF delivers two packets.
                        rxPacketState = 2;

                        packetHandler(this, new PacketReceivedEventArgs(rxBuffer));
                    }
                    else
                    {
                        rxPacketState = 0;
                    }
                 
                    break;
            }
        }

        public bool LoadSettings()
        {
            // Returns false for a missing file, any exception during load, or a null result; the
            // constructor then substitutes defaults.
            String fileName = Dashboard.appPath + SETTINGS;
            
            if (File.Exists(fileName))
            {
                try
                {
                    // The using block closes the file also when the XML load throws.
                    using (FileStream settingsFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        portSettings = CommBase.CommBaseSettings.LoadFromXML(settingsFile);
                
                        return (portSettings != null);
                    }
                }
                catch
                {
                }
            }
            
            return false;
        }
     
        public void SaveSettings()
        {
            String fileName = Dashboard.appPath + SETTINGS;
         
            try
            {
                // FileMode.Create replaces any existing file, and every exception is swallowed, so
                // a failed save goes unreported.
                FileStream settingsFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);
         
                portSettings.SaveAsXML(settingsFile);
         
                settingsFile.Close();
            }
            catch
            {
            }
        }
    }
}
