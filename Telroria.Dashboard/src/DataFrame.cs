/*
 * Decodes fixed-layout 26-byte packets into named integer fields. A caller copies a raw packet
 * into an instance with Load. After that, every accessor reads straight from the shared data
 * buffer with no caching, so reading after a later Load gives the new packet's values. The base
 * class holds the control, status and LED fields that every frame type inherits. Each derived
 * class maps its own byte offsets for PWM outputs, user bytes, diagnostics or operator-interface
 * joystick and switch values. Single-bit flags come back as 0 or 1 through BitVal.
 */
using System;

namespace Telroria.Dashboard
{
	/// <summary>
	/// The base class of all DataFrame classes.  
	/// Includes most common fields.
	/// </summary>
	public abstract class DataFrameBase
	{
		#region Public Accessors

		/// <summary>
		/// Whole-byte accessors widen the byte to int, so they return 0 to 255.
		/// </summary>
		public int CTRL_A { get { return data[iCTRL_A]; } }

		public int CTRL_B { get { return data[iCTRL_B]; } }

		public int CTRL_C { get { return data[iCTRL_C]; } }

		public int Packet_Number { get { return data[iPACKETNO]; } }

		public int AUX_BYTE { get { return data[iAUX_BYTE]; } }

		public int LED_BYTE1 { get { return data[iLED_BYTE1]; } }

		public int LED_BYTE2 { get { return data[iLED_BYTE2]; } }

		#region Bitfields in LED_BYTE1

		/// <summary>
		/// Each LED_BYTE1 bit from B0 to B7 is read as a 0 or 1 flag, in forward/reverse pairs.
		/// </summary>
		public int PWM1_Forward { get { return BitVal(data[iLED_BYTE1],B0); } }

		public int PWM1_Reverse { get { return BitVal(data[iLED_BYTE1], B1); } }

		public int PWM2_Forward { get { return BitVal(data[iLED_BYTE1], B2); } }

		public int PWM2_Reverse { get { return BitVal(data[iLED_BYTE1], B3); } }

		public int RLY1_Forward { get { return BitVal(data[iLED_BYTE1], B4); } }

		public int RLY1_Reverse { get { return BitVal(data[iLED_BYTE1], B5); } }

		public int RLY2_Forward { get { return BitVal(data[iLED_BYTE1], B6); } }

		public int RLY2_Reverse { get { return BitVal(data[iLED_BYTE1], B7); } }

		#endregion
		#region Bitfields in LED_BYTE2

		public int Switch1 { get { return BitVal(data[iLED_BYTE2], B0); } }

		public int Switch2 { get { return BitVal(data[iLED_BYTE2], B1); } }

		public int Switch3 { get { return BitVal(data[iLED_BYTE2], B2); } }

		#endregion
		#region Bitfields in CTRL_A, CTRL_B

		/// <summary>
		/// The low nibble of CTRL_A becomes bits 8 to 11, and CTRL_B fills bits 0 to 7, giving 0 to
		/// 4095. For example, CTRL_A 0x13 and CTRL_B 0x2C give (0x03 &lt;&lt; 8) | 0x2C = 0x32C =
		/// 812. The shift binds tighter than the OR, so the mask and shift happen first.
		/// </summary>
		public int Team_Number { get { return ((data[iCTRL_A] & 0x0F) << 8 | data[iCTRL_B]); } }

		#endregion
		#region Bitfields in CTRL_C

		/// <summary>
		/// Keeps only the low six bits, so the range is 0 to 63. For example, 0xC5 gives 5.
		/// </summary>
		public int Channel_Number { get { return data[iCTRL_C] & 0x3F; } }

		#endregion
		#region Bitfields in AUX_BYTE

		/// <summary>
		/// AUX_BYTE bits B0, B3 and B6 have no accessor here.
		/// </summary>
		public int Dead_Main_Battery { get { return BitVal(data[iAUX_BYTE], B1); } }

		public int Valid_RX_Robot { get { return BitVal(data[iAUX_BYTE], B2); } }

		public int Low_Main_Battery { get { return BitVal(data[iAUX_BYTE], B4); } }

		public int Code_Violation { get { return BitVal(data[iAUX_BYTE], B5); } }

		public int Low_Backup_Battery { get { return BitVal(data[iAUX_BYTE], B7); } }

		#endregion

		#endregion
		#region Methods

		/// <summary>
		/// Overwrites data from index 0. CopyTo throws if the packet is longer than 26 bytes. A
		/// shorter packet leaves the tail bytes from the previous Load in place, and a null packet
		/// throws NullReferenceException.
		/// </summary>
		public void Load(byte[] packet) { packet.CopyTo(data, 0); }

		/// <summary>
		/// pos is a bit mask, not a bit index, and the result is 1 only when every bit of the mask
		/// is set in b. For example, b 0x25 with B2 (0x04) gives 1, and with B1 (0x02) gives 0.
		/// </summary>
		protected int BitVal(byte b, int pos) { return ((b & pos) == pos) ? 1 : 0; }

		#endregion

		/// <summary>
		/// These single-bit masks are meant to be passed as BitVal's pos argument.
		/// </summary>
		protected const byte B0 = 0x01;
		protected const byte B1 = 0x02;
		protected const byte B2 = 0x04;
		protected const byte B3 = 0x08;
		protected const byte B4 = 0x10;
		protected const byte B5 = 0x20;
		protected const byte B6 = 0x40;
		protected const byte B7 = 0x80;

		/// <summary>
		/// Byte offsets of the shared fields within data. They are not in ascending order of field
		/// position.
		/// </summary>
		private const int iCTRL_A = 7;
		private const int iCTRL_B = 10;
		private const int iCTRL_C = 11;
		private const int iPACKETNO = 13;
		private const int iAUX_BYTE = 25;
		private const int iLED_BYTE1 = 19;
		private const int iLED_BYTE2 = 3;

		/// <summary>
		/// Every accessor in every frame class indexes this buffer, so each offset must stay within
		/// 0 to 25. It starts zero-filled, so accessors return 0 until Load is called.
		/// </summary>
		protected byte[] data = new byte[26];
	}

	/// <summary>
	/// Interprets the packet as fourteen PWM output bytes at the offsets listed below.
	/// </summary>
	public class DataFrame1 : DataFrameBase
	{
		#region Public Accessors

		public int PWM1 { get { return data[iPWM1]; } }

		public int PWM2 { get { return data[iPWM2]; } }

		public int PWM3 { get { return data[iPWM3]; } }

		public int PWM4 { get { return data[iPWM4]; } }

		public int PWM5 { get { return data[iPWM5]; } }

		public int PWM6 { get { return data[iPWM6]; } }

		public int PWM7 { get { return data[iPWM7]; } }

		public int PWM8 { get { return data[iPWM8]; } }

		public int PWM9 { get { return data[iPWM9]; } }

		public int PWM10 { get { return data[iPWM10]; } }

		public int PWM11 { get { return data[iPWM11]; } }

		public int PWM12 { get { return data[iPWM12]; } }

		public int PWM13 { get { return data[iPWM13]; } }

		public int PWM14 { get { return data[iPWM14]; } }

		#endregion

		private const int iPWM1 = 2;
		private const int iPWM2 = 4;
		private const int iUSER1 = 5;
		private const int iPWM3 = 6;
		private const int iPWM4 = 8;
		private const int iPWM5 = 10;
		private const int iPWM6 = 12;
		private const int iPWM7 = 14;
		private const int iPWM8 = 16;
		private const int iPWM9 = 18;
		private const int iPWM10 = 20;
		private const int iPWM11 = 21;
		private const int iPWM12 = 22;
		private const int iPWM13 = 23;
		private const int iPWM14 = 24;
	}

	/// <summary>
	/// Interprets the packet as two PWM bytes plus six user bytes. User_Byte1 sits at offset 16,
	/// after the others.
	/// </summary>
	public class DataFrame2 : DataFrameBase
	{
		#region Public Accessors

		public int PWM15 { get { return data[iPWM15]; } }

		public int PWM16 { get { return data[iPWM16]; } }

		public int User_Byte1 { get { return data[iUSER1]; } }

		public int User_Byte2 { get { return data[iUSER2]; } }

		public int User_Byte3 { get { return data[iUSER3]; } }

		public int User_Byte4 { get { return data[iUSER4]; } }

		public int User_Byte5 { get { return data[iUSER5]; } }

		public int User_Byte6 { get { return data[iUSER6]; } }

		#endregion

		private const int iPWM15 = 2;
		private const int iPWM16 = 4;
		private const int iUSER1 = 16;
		private const int iUSER2 = 5;
		private const int iUSER3 = 8;
		private const int iUSER4 = 10;
		private const int iUSER5 = 12;
		private const int iUSER6 = 14;
	}

	/// <summary>
	/// Interprets the packet as diagnostics. The version, battery voltages and error/warning codes
	/// are returned as raw bytes with no scaling.
	/// </summary>
	public class DataFrame3 : DataFrameBase
	{
		#region Public Accessors

		public int User_Byte2 { get { return data[iUSER2]; } }

		public int RC_Version_Number { get { return data[iRCVERSION]; } }

		public int Main_Battery_Voltage { get { return data[iMAINBATVOLTS]; } }

		public int Backup_Battery_Voltage { get { return data[iBACKBATVOLTS]; } }

		public int Master_Error_Code { get { return data[iMASTERERR]; } }

		public int User_Error_Code { get { return data[iUSERERR]; } }

		public int User_Warning_Code { get { return data[iUSERWARN]; } }

		#endregion

		private const int iUSER2 = 5;
		private const int iRCVERSION = 6;
		private const int iMAINBATVOLTS = 16;
		private const int iBACKBATVOLTS = 18;
		private const int iMASTERERR = 22;
		private const int iUSERERR = 23;
		private const int iUSERWARN = 24;
	}

	/// <summary>
	/// Interprets the packet as four input ports, each with whole-byte X, Y, wheel and aux values.
	/// Switch bits are packed two ports per byte: ports 1 and 3 share iSWA, and ports 2 and 4 share
	/// iSWB.
	/// </summary>
	public class DataFrameOI : DataFrameBase
	{
		#region Constructor

		public DataFrameOI()
		{
		}

		#endregion

		#region Public Accessors

		public int P1_X { get { return data[iP1X]; } }

		public int P1_Y { get { return data[iP1Y]; } }

		public int P1_WHEEL { get { return data[iP1W]; } }

		public int P1_AUX { get { return data[iP1AUX]; } }

		/// <summary>
		/// Port 1 uses the low nibble of iSWA, in the order trigger, top, aux1, aux2.
		/// </summary>
		public int P1_SW_TRIG { get { return BitVal(data[iSWA], B0); } }

		public int P1_SW_TOP { get { return BitVal(data[iSWA], B1); } }

		public int P1_SW_AUX1 { get { return BitVal(data[iSWA], B2); } }

		public int P1_SW_AUX2 { get { return BitVal(data[iSWA], B3); } }

		public int P2_X { get { return data[iP2X]; } }

		public int P2_Y { get { return data[iP2Y]; } }

		public int P2_WHEEL { get { return data[iP2W]; } }

		public int P2_AUX { get { return data[iP2AUX]; } }

		/// <summary>
		/// Port 2 uses the low nibble of iSWB in the same bit order as port 1.
		/// </summary>
		public int P2_SW_TRIG { get { return BitVal(data[iSWB], B0); } }

		public int P2_SW_TOP { get { return BitVal(data[iSWB], B1); } }

		public int P2_SW_AUX1 { get { return BitVal(data[iSWB], B2); } }

		public int P2_SW_AUX2 { get { return BitVal(data[iSWB], B3); } }

		public int P3_X { get { return data[iP3X]; } }

		public int P3_Y { get { return data[iP3Y]; } }

		public int P3_WHEEL { get { return data[iP3W]; } }

		public int P3_AUX { get { return data[iP3AUX]; } }

		/// <summary>
		/// Port 3 uses the high nibble of the byte shared with port 1, B4 to B7.
		/// </summary>
		public int P3_SW_TRIG { get { return BitVal(data[iSWA], B4); } }

		public int P3_SW_TOP { get { return BitVal(data[iSWA], B5); } }

		public int P3_SW_AUX1 { get { return BitVal(data[iSWA], B6); } }

		public int P3_SW_AUX2 { get { return BitVal(data[iSWA], B7); } }


		public int P4_X { get { return data[iP4X]; } }

		public int P4_Y { get { return data[iP4Y]; } }

		public int P4_WHEEL { get { return data[iP4W]; } }

		public int P4_AUX { get { return data[iP4AUX]; } }

		/// <summary>
		/// Port 4 uses the high nibble of the byte shared with port 2.
		/// </summary>
		public int P4_SW_TRIG { get { return BitVal(data[iSWB], B4); } }

		public int P4_SW_TOP { get { return BitVal(data[iSWB], B5); } }

		public int P4_SW_AUX1 { get { return BitVal(data[iSWB], B6); } }

		public int P4_SW_AUX2 { get { return BitVal(data[iSWB], B7); } }

		#endregion

		/// <summary>
		/// The offsets interleave the ports, in the order port 2, 1, 4, 3 for each axis group.
		/// </summary>
		private const int iP2X = 2;
		private const int iSWA = 3;
		private const int iP1X = 4;
		private const int iSWB = 5;
		private const int iP4X = 6;
		private const int iP3X = 8;
		private const int iP2Y = 10;
		private const int iP1Y = 12;
		private const int iP4Y = 14;
		private const int iP3Y = 16;
		private const int iP2W = 18;
		private const int iP1W = 19;
		private const int iP4W = 20;
		private const int iP3W = 21;
		private const int iP2AUX = 22;
		private const int iP1AUX = 23;
		private const int iP4AUX = 24;
		private const int iP3AUX = 25;
	}
}
