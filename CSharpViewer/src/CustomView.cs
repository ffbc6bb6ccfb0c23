/*
 * Renders incoming data frames on dashboard controls. Frame 1 drives four bar graphs and unpacks
 * three values into a robot position drawn on the field. Frame 2 lights eight LEDs from the bits
 * of one byte and passes six bytes to the camera control. The OI and third-frame handlers do
 * nothing. A test button loads one 26-byte array into both frame types in turn and shows each one,
 * so the display can be checked without live data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telroria.Dashboard;
using Telroria.Dashboard.UI;
using Telroria.Windows.UI;

//This file contains the viewer form
//It it used to render the data frames sent by the Driver Station

namespace CSharpViewer
{
	public class CustomView : Telroria.Dashboard.UI.DashboardView
	{
		/// <summary>
		/// All these controls are created in InitializeComponent. The data handlers write only to
		/// PWM1-4, B0-B7, Camera and Field; the labels and group boxes are static.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private Telroria.Windows.UI.BarGraphControl PWM1;
		private Telroria.Windows.UI.BarGraphControl PWM2;
		private Telroria.Windows.UI.BarGraphControl PWM3;
		private Telroria.Windows.UI.BarGraphControl PWM4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label6;
		private Telroria.Windows.UI.LEDControl B0;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private Telroria.Windows.UI.LEDControl B1;
		private System.Windows.Forms.Label label9;
		private Telroria.Windows.UI.LEDControl B2;
		private System.Windows.Forms.Label label10;
		private Telroria.Windows.UI.LEDControl B3;
		private System.Windows.Forms.Label label11;
		private Telroria.Windows.UI.LEDControl B4;
		private System.Windows.Forms.Label label12;
		private Telroria.Windows.UI.LEDControl B5;
		private System.Windows.Forms.Label label13;
		private Telroria.Windows.UI.LEDControl B6;
		private System.Windows.Forms.Label label14;
		private Telroria.Windows.UI.LEDControl B7;
		private System.Windows.Forms.GroupBox groupBox3;
		private Telroria.Windows.UI.CMUCamControl Camera;
		private System.Windows.Forms.Label label15;
		private Telroria.Windows.UI.Field Field;
		private System.Windows.Forms.Button TestButton;
		private System.Windows.Forms.Label label16;
		/// <summary>
		/// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;		

		public override void ShowDataFrameOI(DataFrameOI data)
		{
			// Operator-interface frames update nothing on this view.
			return;
		}

		/// <summary>
		/// The bars are set up with MaxValue 254 and start at 127, so a raw PWM byte of 127 shows
		/// at mid scale.
		/// </summary>
		public override void ShowDataFrame1(DataFrame1 data)
		{
			//Show the servo output values
			PWM1.Value = data.PWM1;
			PWM2.Value = data.PWM2;
			PWM3.Value = data.PWM3;
			PWM4.Value = data.PWM4;

			//Combine the bytes PWM11, PWM12 and PWM13 with the high bits packed into PWM14

			int x = data.PWM11;
			int y = data.PWM12;
			int heading = data.PWM13;
			// PWM14 carries the high bits of all three values. Its bits 7-5 become bits 10-8 of
			// x, so x spans 0 to 2047. For example, PWM14 = 0xE0 and PWM11 = 5 give
			// x = 0x700 | 5 = 1797.
			int mask = (data.PWM14 & 0xE0) << 3;
			// The OR cannot disturb the low byte as long as PWM11 stays below 256, because the
			// shifted bits start at bit 8.
			x |= mask;

			// Bits 4-2 of PWM14 become bits 10-8 of y, so y also spans 0 to 2047.
			mask = (data.PWM14 & 0x1C) << 6;
			y |= mask;

			// Only two bits remain, bits 1-0, which become bits 9-8, so heading is limited to 0 to
			// 1023.
			mask = (data.PWM14 & 0x03) << 8;
			heading |= mask;

			//Show the robot's relative location
			Field.DrawRobot(x, y, heading);
		}


		public override void ShowDataFrame2(DataFrame2 data)
		{
			//Show each bit of LED byte 1, bit 0 is the low bit
            B0.Value = ((data.LED_BYTE1 & 0x01) == 0x01) ? 1 : 0;
			// Each LED gets 1 when its mask bit is set, otherwise 0. For example, LED_BYTE1 = 0x05
			// lights only B0 and B2.
			B1.Value = ((data.LED_BYTE1 & 0x02) == 0x02)? 1 : 0;
			B2.Value = ((data.LED_BYTE1 & 0x04) == 0x04)? 1 : 0;
			B3.Value = ((data.LED_BYTE1 & 0x08) == 0x08)? 1 : 0;
			B4.Value = ((data.LED_BYTE1 & 0x10) == 0x10)? 1 : 0;
			B5.Value = ((data.LED_BYTE1 & 0x20) == 0x20)? 1 : 0;
			B6.Value = ((data.LED_BYTE1 & 0x40) == 0x40)? 1 : 0;
			B7.Value = ((data.LED_BYTE1 & 0x80) == 0x80)? 1 : 0;

			//Update the Camera Control - passes in the bounding box coordinates and the centroid.
            Camera.UpdateCameraOutput(data.User_Byte1, data.User_Byte2, data.User_Byte3, 
                data.User_Byte4, data.User_Byte5, data.User_Byte6);
		}

		/// <summary>
		/// The third frame type is ignored, like the OI frame.
		/// </summary>
		public override void ShowDataFrame3(Telroria.Dashboard.DataFrame3 data)
		{
			return;
		}


		/// <summary>
		/// Every control field is null until InitializeComponent runs, and the Show handlers
		/// dereference them without checks.
		/// </summary>
		public CustomView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// The base class is disposed in both cases so it can release its own resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PWM4 = new Telroria.Windows.UI.BarGraphControl();
			this.PWM3 = new Telroria.Windows.UI.BarGraphControl();
			this.PWM2 = new Telroria.Windows.UI.BarGraphControl();
			this.PWM1 = new Telroria.Windows.UI.BarGraphControl();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.B7 = new Telroria.Windows.UI.LEDControl();
			this.label13 = new System.Windows.Forms.Label();
			this.B6 = new Telroria.Windows.UI.LEDControl();
			this.label12 = new System.Windows.Forms.Label();
			this.B5 = new Telroria.Windows.UI.LEDControl();
			this.label11 = new System.Windows.Forms.Label();
			this.B4 = new Telroria.Windows.UI.LEDControl();
			this.label10 = new System.Windows.Forms.Label();
			this.B3 = new Telroria.Windows.UI.LEDControl();
			this.label9 = new System.Windows.Forms.Label();
			this.B2 = new Telroria.Windows.UI.LEDControl();
			this.label8 = new System.Windows.Forms.Label();
			this.B1 = new Telroria.Windows.UI.LEDControl();
			this.label7 = new System.Windows.Forms.Label();
			this.B0 = new Telroria.Windows.UI.LEDControl();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.Camera = new Telroria.Windows.UI.CMUCamControl();
			this.Field = new Telroria.Windows.UI.Field();
			this.TestButton = new System.Windows.Forms.Button();
			this.label16 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.PWM4);
			this.groupBox1.Controls.Add(this.PWM3);
			this.groupBox1.Controls.Add(this.PWM2);
			this.groupBox1.Controls.Add(this.PWM1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 248);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "BarGraphControl";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 212);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "PWM 4";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 180);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "PWM 3";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 148);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "PWM 2";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 116);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "PWM 1";
			// 
			// PWM4
			// 
			this.PWM4.BarBackgroundColor = System.Drawing.Color.White;
			this.PWM4.BarColor = System.Drawing.Color.Yellow;
			this.PWM4.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.PWM4.BarTextColor = System.Drawing.Color.Black;
			this.PWM4.BorderColor = System.Drawing.Color.Black;
			this.PWM4.Location = new System.Drawing.Point(96, 208);
			this.PWM4.MaxValue = 254;
			this.PWM4.Name = "PWM4";
			this.PWM4.Size = new System.Drawing.Size(192, 24);
			this.PWM4.TabIndex = 4;
			this.PWM4.Value = 127;
			// 
			// PWM3
			// 
			this.PWM3.BarBackgroundColor = System.Drawing.Color.White;
			this.PWM3.BarColor = System.Drawing.Color.Red;
			this.PWM3.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.PWM3.BarTextColor = System.Drawing.Color.Black;
			this.PWM3.BorderColor = System.Drawing.Color.Black;
			this.PWM3.Location = new System.Drawing.Point(96, 176);
			this.PWM3.MaxValue = 254;
			this.PWM3.Name = "PWM3";
			this.PWM3.Size = new System.Drawing.Size(192, 24);
			this.PWM3.TabIndex = 3;
			this.PWM3.Value = 127;
			// 
			// PWM2
			// 
			this.PWM2.BarBackgroundColor = System.Drawing.Color.White;
			this.PWM2.BarColor = System.Drawing.Color.Lime;
			this.PWM2.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.PWM2.BarTextColor = System.Drawing.Color.Black;
			this.PWM2.BorderColor = System.Drawing.Color.Black;
			this.PWM2.Location = new System.Drawing.Point(96, 144);
			this.PWM2.MaxValue = 254;
			this.PWM2.Name = "PWM2";
			this.PWM2.Size = new System.Drawing.Size(192, 24);
			this.PWM2.TabIndex = 2;
			this.PWM2.Value = 127;
			// 
			// PWM1
			// 
			this.PWM1.BarBackgroundColor = System.Drawing.Color.White;
			this.PWM1.BarColor = System.Drawing.Color.Green;
			this.PWM1.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.PWM1.BarTextColor = System.Drawing.Color.Black;
			this.PWM1.BorderColor = System.Drawing.Color.Black;
			this.PWM1.Location = new System.Drawing.Point(96, 112);
			this.PWM1.MaxValue = 254;
			this.PWM1.Name = "PWM1";
			this.PWM1.Size = new System.Drawing.Size(192, 24);
			this.PWM1.TabIndex = 1;
			this.PWM1.Value = 127;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 80);
			this.label1.TabIndex = 0;
			this.label1.Text = "The BarGraphControl control is included in the assembly DashboardControls.dll Up" +
				"date the value by setting the Value property to an integer. The BarColor propert" +
				"y defines the color of the bar. The MaxValue property controls the range display" +
				"ed. Review the Property Page for more options.";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.B7);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.B6);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.B5);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.B4);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.B3);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.B2);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.B1);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.B0);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(328, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(304, 248);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "LEDControl";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(176, 192);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(88, 16);
			this.label14.TabIndex = 16;
			this.label14.Text = "LED Byte1.bit7";
			// 
			// B7
			// 
			this.B7.ActiveColor = System.Drawing.Color.Red;
			this.B7.InactiveColor = System.Drawing.SystemColors.Control;
			this.B7.Location = new System.Drawing.Point(264, 192);
			this.B7.Name = "B7";
			this.B7.Size = new System.Drawing.Size(16, 24);
			this.B7.TabIndex = 15;
			this.B7.Value = 0;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(176, 168);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(88, 16);
			this.label13.TabIndex = 14;
			this.label13.Text = "LED Byte1.bit6";
			// 
			// B6
			// 
			this.B6.ActiveColor = System.Drawing.Color.Red;
			this.B6.InactiveColor = System.Drawing.SystemColors.Control;
			this.B6.Location = new System.Drawing.Point(264, 168);
			this.B6.Name = "B6";
			this.B6.Size = new System.Drawing.Size(16, 24);
			this.B6.TabIndex = 13;
			this.B6.Value = 0;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(176, 144);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(88, 16);
			this.label12.TabIndex = 12;
			this.label12.Text = "LED Byte1.bit5";
			// 
			// B5
			// 
			this.B5.ActiveColor = System.Drawing.Color.Red;
			this.B5.InactiveColor = System.Drawing.SystemColors.Control;
			this.B5.Location = new System.Drawing.Point(264, 144);
			this.B5.Name = "B5";
			this.B5.Size = new System.Drawing.Size(16, 24);
			this.B5.TabIndex = 11;
			this.B5.Value = 0;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(176, 120);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(88, 16);
			this.label11.TabIndex = 10;
			this.label11.Text = "LED Byte1.bit4";
			// 
			// B4
			// 
			this.B4.ActiveColor = System.Drawing.Color.Red;
			this.B4.InactiveColor = System.Drawing.SystemColors.Control;
			this.B4.Location = new System.Drawing.Point(264, 120);
			this.B4.Name = "B4";
			this.B4.Size = new System.Drawing.Size(16, 24);
			this.B4.TabIndex = 9;
			this.B4.Value = 0;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 192);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(88, 16);
			this.label10.TabIndex = 8;
			this.label10.Text = "LED Byte1.bit3";
			// 
			// B3
			// 
			this.B3.ActiveColor = System.Drawing.Color.Red;
			this.B3.InactiveColor = System.Drawing.SystemColors.Control;
			this.B3.Location = new System.Drawing.Point(104, 192);
			this.B3.Name = "B3";
			this.B3.Size = new System.Drawing.Size(16, 24);
			this.B3.TabIndex = 7;
			this.B3.Value = 0;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 168);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 16);
			this.label9.TabIndex = 6;
			this.label9.Text = "LED Byte1.bit2";
			// 
			// B2
			// 
			this.B2.ActiveColor = System.Drawing.Color.Red;
			this.B2.InactiveColor = System.Drawing.SystemColors.Control;
			this.B2.Location = new System.Drawing.Point(104, 168);
			this.B2.Name = "B2";
			this.B2.Size = new System.Drawing.Size(16, 24);
			this.B2.TabIndex = 5;
			this.B2.Value = 0;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 144);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(88, 16);
			this.label8.TabIndex = 4;
			this.label8.Text = "LED Byte1.bit1";
			// 
			// B1
			// 
			this.B1.ActiveColor = System.Drawing.Color.Red;
			this.B1.InactiveColor = System.Drawing.SystemColors.Control;
			this.B1.Location = new System.Drawing.Point(104, 144);
			this.B1.Name = "B1";
			this.B1.Size = new System.Drawing.Size(16, 24);
			this.B1.TabIndex = 3;
			this.B1.Value = 0;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "LED Byte1.bit0";
			// 
			// B0
			// 
			this.B0.ActiveColor = System.Drawing.Color.Red;
			this.B0.InactiveColor = System.Drawing.SystemColors.Control;
			this.B0.Location = new System.Drawing.Point(104, 120);
			this.B0.Name = "B0";
			this.B0.Size = new System.Drawing.Size(16, 24);
			this.B0.TabIndex = 1;
			this.B0.Value = 0;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(280, 72);
			this.label6.TabIndex = 0;
			this.label6.Text = "The LEDControl control is included in the assembly DashboardControls.dll The con" +
				"trol has two states, set by the Value property. When Value is 1, the control is" +
				" rendered with the ActiveColor. When the value is 0 its rendered with the Inacti" +
				"veColor. ";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label15);
			this.groupBox3.Controls.Add(this.Camera);
			this.groupBox3.Location = new System.Drawing.Point(648, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320, 288);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "CMUCamControl";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 24);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(280, 32);
			this.label15.TabIndex = 1;
			this.label15.Text = "Call the UpdateCameraOutput() method to show the centroid and bounding box from " +
				"the CMU Cam.";
			// 
			// Camera
			// 
			this.Camera.Location = new System.Drawing.Point(16, 64);
			this.Camera.Name = "Camera";
			this.Camera.Size = new System.Drawing.Size(289, 209);
			this.Camera.TabIndex = 0;
			// 
			// Field
			// 
			this.Field.Location = new System.Drawing.Point(144, 320);
			this.Field.Name = "Field";
			this.Field.RobotImagePath = "c:\\program files\\FRC Dashboard Viewer\\robot.png";
			this.Field.Size = new System.Drawing.Size(823, 472);
			this.Field.TabIndex = 3;
			// 
			// TestButton
			// 
			this.TestButton.Location = new System.Drawing.Point(16, 320);
			this.TestButton.Name = "TestButton";
			this.TestButton.Size = new System.Drawing.Size(112, 32);
			this.TestButton.TabIndex = 4;
			this.TestButton.Text = "Show Test Packet";
			this.TestButton.Click += new System.EventHandler(this.TestButton_Click);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 264);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(640, 48);
			this.label16.TabIndex = 5;
			this.label16.Text = @"The Field control is included in DashboardControls.dll. You may use your own image for the robot by changing the RobotImagePath property. The scale is roughly 1.1 pixel per inch and the pixel in the upper left-hand corner will be the transparent color. To set the robot's location, call the ShowRobot() method.";
			// 
			// CustomView
			// 
			this.Controls.Add(this.label16);
			this.Controls.Add(this.TestButton);
			this.Controls.Add(this.Field);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "CustomView";
			this.Size = new System.Drawing.Size(984, 800);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Test Packet

		private void TestButton_Click(object sender, System.EventArgs e)
		{
			// A new array starts zero-filled, so every byte not set below reads as 0 in both
			// frames.
			byte[] Packet = new byte[26];
			Packet[21] = 140;
			Packet[22] = 9;
			Packet[23] = 44;
			Packet[24] = 5;
			// Load fills the frame from the array. ShowDataFrame1 then renders it through the same
			// path a received frame takes, so the field drawing is exercised as well.
			DataFrame1 Data1 = new DataFrame1();
			Data1.Load(Packet);
			ShowDataFrame1(Data1);

			// The same array is reused, so bytes 21 to 24 set for the first frame are still
			// present when DataFrame2 loads it.
			Packet[16] = 50;
			Packet[5] = 50;
			Packet[8] = 100;
			Packet[10] = 100;
			Packet[12] = 25;
			Packet[14] = 25;
			// DataFrame2 reads its own offsets from the same array, so any byte here can also
			// appear in a DataFrame2 field if its layout overlaps bytes 21 to 24.
			DataFrame2 Data2 = new DataFrame2();
			Data2.Load(Packet);
			ShowDataFrame2(Data2);
		}
#endregion

	}
}
