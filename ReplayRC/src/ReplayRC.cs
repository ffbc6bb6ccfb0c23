/*
 * Shows twelve live PWM outputs as bars and, while a capture runs, turns changes in them into C
 * source for a replay routine that runs on the robot. Incoming frames reach ShowDataFrame1, which
 * refreshes pwm, tracks wrapping packet numbers and, while running, appends one switch case per
 * frame that has changes to fnSwitch. The start/stop button toggles running: starting resets
 * counter, copies the checkbox choices into log and writes the fixed header and helper functions
 * into fnMain. Stopping closes the switch, adds an end guard, joins both builders into
 * FunctionText and saves the result. Frames only write to counter, step, pwm_out and the builders
 * while running is true, and only the start branch sets it.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Telroria.Dashboard;
using Telroria.Dashboard.UI;
using Telroria.Windows.UI;

using System.IO;

namespace ReplayRC
{
	/// <summary>
	/// A dashboard view whose data arrives through the ShowDataFrame1 override and whose capture is
	/// driven by the start/stop button.
	/// </summary>
	public class ReplayRC : Telroria.Dashboard.UI.DashboardView
        {
            /// <summary>
            /// Latest value of each output from the most recent frame; it is written on every
            /// frame, whether capturing or not.
            /// </summary>
            private int[] pwm;
            /// <summary>
            /// Values as of the previous frame seen while capturing; an output is emitted only when
            /// its current value differs from this.
            /// </summary>
            private int[] pwm_out;
            /// <summary>
            /// Which outputs are recorded, copied from the checkboxes once when capture starts.
            /// </summary>
            private bool[] log;
            /// <summary>
            /// True between start and stop; frames only add to the capture while it is set.
            /// </summary>
            private bool running = false;
            /// <summary>
            /// Packets elapsed since capture start; it supplies each case label and, at stop, the
            /// end threshold written into the guard.
            /// </summary>
            private int counter = 0;
            /// <summary>
            /// Raw packet number of the previous frame, updated even when not capturing, so the
            /// first difference after start counts from the last frame seen before start.
            /// </summary>
            private int lastPacket = 0;
            /// <summary>
            /// Line separator used for every generated line, including those inside FunctionText.
            /// </summary>
            private string nl;

            private System.Windows.Forms.GroupBox OutputGroup;
            /// <summary>
            /// Checkboxes that choose which outputs are recorded; the designer starts PWM1 to PWM5
            /// checked and the rest unchecked.
            /// </summary>
            private System.Windows.Forms.CheckBox PWM1;
            private System.Windows.Forms.CheckBox PWM2;
            private System.Windows.Forms.CheckBox PWM3;
            private System.Windows.Forms.CheckBox PWM4;
            private System.Windows.Forms.CheckBox PWM5;
            private System.Windows.Forms.CheckBox PWM6;
            private System.Windows.Forms.CheckBox PWM7;
            private System.Windows.Forms.CheckBox PWM8;
            private System.Windows.Forms.CheckBox PWM9;
            private System.Windows.Forms.CheckBox PWM10;
            private System.Windows.Forms.CheckBox PWM11;
            private System.Windows.Forms.CheckBox PWM12;
            /// <summary>
            /// Starts and stops capture; its text switches between the two captions to show the
            /// current state.
            /// </summary>
            private System.Windows.Forms.Button ButtonStartStop;
            /// <summary>
            /// Shows the complete generated C source once capture stops; it is cleared at start.
            /// </summary>
            private System.Windows.Forms.TextBox FunctionText;
            /// <summary>
            /// Bars with MaxValue 254 that mirror the live outputs, one per output in the same
            /// order as the checkboxes.
            /// </summary>
            private Telroria.Windows.UI.BarGraphControl P1;
            private Telroria.Windows.UI.BarGraphControl P2;
            private Telroria.Windows.UI.BarGraphControl P3;
            private Telroria.Windows.UI.BarGraphControl P4;
            private Telroria.Windows.UI.BarGraphControl P5;
            private Telroria.Windows.UI.BarGraphControl P6;
            private Telroria.Windows.UI.BarGraphControl P7;
            private Telroria.Windows.UI.BarGraphControl P8;
            private Telroria.Windows.UI.BarGraphControl P9;
            private Telroria.Windows.UI.BarGraphControl P10;
            private Telroria.Windows.UI.BarGraphControl P11;
            private Telroria.Windows.UI.BarGraphControl P12;
            private System.Windows.Forms.Label label2;
            /// <summary>
            /// Supplies the file name and the title line in the generated header; SaveFile may
            /// rewrite it to the name actually saved.
            /// </summary>
            private System.Windows.Forms.TextBox CaptureTitle;
            /// <summary>
            /// When unchecked, SaveFile picks a numbered name instead of replacing an existing
            /// file.
            /// </summary>
            private System.Windows.Forms.CheckBox Overwrite;
            private System.Windows.Forms.Label label1;
            /// <summary>
            /// Shows counter as it advances during capture.
            /// </summary>
            private System.Windows.Forms.TextBox PacketCount;
            /// <summary>
            /// Decides the header's define once at start, and whether each new case gets a printf
            /// block at the time it is written.
            /// </summary>
            private System.Windows.Forms.CheckBox PrintStep;
            


            /// <summary>
            /// Designer container, released in Dispose.
            /// </summary>
            private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Controls are built first, then the three arrays are sized to the twelve outputs.
		/// </summary>
		public ReplayRC()
		{
			InitializeComponent();
			
                        nl = System.Environment.NewLine;
                        // One slot per output; index 0 is PWM 1.
                        pwm = new int[12];
                        pwm_out = new int[12];
                        log = new bool[12];
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.OutputGroup = new System.Windows.Forms.GroupBox();
            this.P12 = new Telroria.Windows.UI.BarGraphControl();
            this.P11 = new Telroria.Windows.UI.BarGraphControl();
            this.P10 = new Telroria.Windows.UI.BarGraphControl();
            this.P9 = new Telroria.Windows.UI.BarGraphControl();
            this.P8 = new Telroria.Windows.UI.BarGraphControl();
            this.P7 = new Telroria.Windows.UI.BarGraphControl();
            this.P6 = new Telroria.Windows.UI.BarGraphControl();
            this.P5 = new Telroria.Windows.UI.BarGraphControl();
            this.P4 = new Telroria.Windows.UI.BarGraphControl();
            this.P3 = new Telroria.Windows.UI.BarGraphControl();
            this.P2 = new Telroria.Windows.UI.BarGraphControl();
            this.P1 = new Telroria.Windows.UI.BarGraphControl();
            this.PWM12 = new System.Windows.Forms.CheckBox();
            this.PWM11 = new System.Windows.Forms.CheckBox();
            this.PWM10 = new System.Windows.Forms.CheckBox();
            this.PWM9 = new System.Windows.Forms.CheckBox();
            this.PWM8 = new System.Windows.Forms.CheckBox();
            this.PWM7 = new System.Windows.Forms.CheckBox();
            this.PWM6 = new System.Windows.Forms.CheckBox();
            this.PWM5 = new System.Windows.Forms.CheckBox();
            this.PWM4 = new System.Windows.Forms.CheckBox();
            this.PWM3 = new System.Windows.Forms.CheckBox();
            this.PWM2 = new System.Windows.Forms.CheckBox();
            this.PWM1 = new System.Windows.Forms.CheckBox();
            this.ButtonStartStop = new System.Windows.Forms.Button();
            this.FunctionText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CaptureTitle = new System.Windows.Forms.TextBox();
            this.Overwrite = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PacketCount = new System.Windows.Forms.TextBox();
            this.PrintStep = new System.Windows.Forms.CheckBox();
            this.OutputGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // OutputGroup
            // 
            this.OutputGroup.Controls.Add(this.P12);
            this.OutputGroup.Controls.Add(this.P11);
            this.OutputGroup.Controls.Add(this.P10);
            this.OutputGroup.Controls.Add(this.P9);
            this.OutputGroup.Controls.Add(this.P8);
            this.OutputGroup.Controls.Add(this.P7);
            this.OutputGroup.Controls.Add(this.P6);
            this.OutputGroup.Controls.Add(this.P5);
            this.OutputGroup.Controls.Add(this.P4);
            this.OutputGroup.Controls.Add(this.P3);
            this.OutputGroup.Controls.Add(this.P2);
            this.OutputGroup.Controls.Add(this.P1);
            this.OutputGroup.Controls.Add(this.PWM12);
            this.OutputGroup.Controls.Add(this.PWM11);
            this.OutputGroup.Controls.Add(this.PWM10);
            this.OutputGroup.Controls.Add(this.PWM9);
            this.OutputGroup.Controls.Add(this.PWM8);
            this.OutputGroup.Controls.Add(this.PWM7);
            this.OutputGroup.Controls.Add(this.PWM6);
            this.OutputGroup.Controls.Add(this.PWM5);
            this.OutputGroup.Controls.Add(this.PWM4);
            this.OutputGroup.Controls.Add(this.PWM3);
            this.OutputGroup.Controls.Add(this.PWM2);
            this.OutputGroup.Controls.Add(this.PWM1);
            this.OutputGroup.Location = new System.Drawing.Point(8, 8);
            this.OutputGroup.Name = "OutputGroup";
            this.OutputGroup.Size = new System.Drawing.Size(256, 416);
            this.OutputGroup.TabIndex = 0;
            this.OutputGroup.TabStop = false;
            this.OutputGroup.Text = "PWM Outputs";
            // 
            // P12
            // 
            this.P12.BarBackgroundColor = System.Drawing.Color.White;
            this.P12.BarColor = System.Drawing.Color.Lime;
            this.P12.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P12.BarTextColor = System.Drawing.Color.Black;
            this.P12.BorderColor = System.Drawing.Color.Black;
            this.P12.Location = new System.Drawing.Point(88, 376);
            this.P12.MaxValue = 254;
            this.P12.Name = "P12";
            this.P12.Size = new System.Drawing.Size(152, 24);
            this.P12.TabIndex = 27;
            this.P12.Value = 0;
            // 
            // P11
            // 
            this.P11.BarBackgroundColor = System.Drawing.Color.White;
            this.P11.BarColor = System.Drawing.Color.Lime;
            this.P11.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P11.BarTextColor = System.Drawing.Color.Black;
            this.P11.BorderColor = System.Drawing.Color.Black;
            this.P11.Location = new System.Drawing.Point(88, 344);
            this.P11.MaxValue = 254;
            this.P11.Name = "P11";
            this.P11.Size = new System.Drawing.Size(152, 24);
            this.P11.TabIndex = 26;
            this.P11.Value = 0;
            // 
            // P10
            // 
            this.P10.BarBackgroundColor = System.Drawing.Color.White;
            this.P10.BarColor = System.Drawing.Color.Lime;
            this.P10.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P10.BarTextColor = System.Drawing.Color.Black;
            this.P10.BorderColor = System.Drawing.Color.Black;
            this.P10.Location = new System.Drawing.Point(88, 312);
            this.P10.MaxValue = 254;
            this.P10.Name = "P10";
            this.P10.Size = new System.Drawing.Size(152, 24);
            this.P10.TabIndex = 25;
            this.P10.Value = 0;
            // 
            // P9
            // 
            this.P9.BarBackgroundColor = System.Drawing.Color.White;
            this.P9.BarColor = System.Drawing.Color.Lime;
            this.P9.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P9.BarTextColor = System.Drawing.Color.Black;
            this.P9.BorderColor = System.Drawing.Color.Black;
            this.P9.Location = new System.Drawing.Point(88, 280);
            this.P9.MaxValue = 254;
            this.P9.Name = "P9";
            this.P9.Size = new System.Drawing.Size(152, 24);
            this.P9.TabIndex = 24;
            this.P9.Value = 0;
            // 
            // P8
            // 
            this.P8.BarBackgroundColor = System.Drawing.Color.White;
            this.P8.BarColor = System.Drawing.Color.Lime;
            this.P8.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P8.BarTextColor = System.Drawing.Color.Black;
            this.P8.BorderColor = System.Drawing.Color.Black;
            this.P8.Location = new System.Drawing.Point(88, 248);
            this.P8.MaxValue = 254;
            this.P8.Name = "P8";
            this.P8.Size = new System.Drawing.Size(152, 24);
            this.P8.TabIndex = 23;
            this.P8.Value = 0;
            // 
            // P7
            // 
            this.P7.BarBackgroundColor = System.Drawing.Color.White;
            this.P7.BarColor = System.Drawing.Color.Lime;
            this.P7.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P7.BarTextColor = System.Drawing.Color.Black;
            this.P7.BorderColor = System.Drawing.Color.Black;
            this.P7.Location = new System.Drawing.Point(88, 216);
            this.P7.MaxValue = 254;
            this.P7.Name = "P7";
            this.P7.Size = new System.Drawing.Size(152, 24);
            this.P7.TabIndex = 22;
            this.P7.Value = 0;
            // 
            // P6
            // 
            this.P6.BarBackgroundColor = System.Drawing.Color.White;
            this.P6.BarColor = System.Drawing.Color.Lime;
            this.P6.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P6.BarTextColor = System.Drawing.Color.Black;
            this.P6.BorderColor = System.Drawing.Color.Black;
            this.P6.Location = new System.Drawing.Point(88, 184);
            this.P6.MaxValue = 254;
            this.P6.Name = "P6";
            this.P6.Size = new System.Drawing.Size(152, 24);
            this.P6.TabIndex = 21;
            this.P6.Value = 0;
            // 
            // P5
            // 
            this.P5.BarBackgroundColor = System.Drawing.Color.White;
            this.P5.BarColor = System.Drawing.Color.Lime;
            this.P5.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P5.BarTextColor = System.Drawing.Color.Black;
            this.P5.BorderColor = System.Drawing.Color.Black;
            this.P5.Location = new System.Drawing.Point(88, 152);
            this.P5.MaxValue = 254;
            this.P5.Name = "P5";
            this.P5.Size = new System.Drawing.Size(152, 24);
            this.P5.TabIndex = 20;
            this.P5.Value = 0;
            // 
            // P4
            // 
            this.P4.BarBackgroundColor = System.Drawing.Color.White;
            this.P4.BarColor = System.Drawing.Color.Lime;
            this.P4.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P4.BarTextColor = System.Drawing.Color.Black;
            this.P4.BorderColor = System.Drawing.Color.Black;
            this.P4.Location = new System.Drawing.Point(88, 120);
            this.P4.MaxValue = 254;
            this.P4.Name = "P4";
            this.P4.Size = new System.Drawing.Size(152, 24);
            this.P4.TabIndex = 19;
            this.P4.Value = 0;
            // 
            // P3
            // 
            this.P3.BarBackgroundColor = System.Drawing.Color.White;
            this.P3.BarColor = System.Drawing.Color.Lime;
            this.P3.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P3.BarTextColor = System.Drawing.Color.Black;
            this.P3.BorderColor = System.Drawing.Color.Black;
            this.P3.Location = new System.Drawing.Point(88, 88);
            this.P3.MaxValue = 254;
            this.P3.Name = "P3";
            this.P3.Size = new System.Drawing.Size(152, 24);
            this.P3.TabIndex = 18;
            this.P3.Value = 0;
            // 
            // P2
            // 
            this.P2.BarBackgroundColor = System.Drawing.Color.White;
            this.P2.BarColor = System.Drawing.Color.Lime;
            this.P2.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P2.BarTextColor = System.Drawing.Color.Black;
            this.P2.BorderColor = System.Drawing.Color.Black;
            this.P2.Location = new System.Drawing.Point(88, 56);
            this.P2.MaxValue = 254;
            this.P2.Name = "P2";
            this.P2.Size = new System.Drawing.Size(152, 24);
            this.P2.TabIndex = 17;
            this.P2.Value = 0;
            // 
            // P1
            // 
            this.P1.BarBackgroundColor = System.Drawing.Color.White;
            this.P1.BarColor = System.Drawing.Color.Lime;
            this.P1.BarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.P1.BarTextColor = System.Drawing.Color.Black;
            this.P1.BorderColor = System.Drawing.Color.Black;
            this.P1.Location = new System.Drawing.Point(88, 24);
            this.P1.MaxValue = 254;
            this.P1.Name = "P1";
            this.P1.Size = new System.Drawing.Size(152, 24);
            this.P1.TabIndex = 16;
            this.P1.Value = 0;
            // 
            // PWM12
            // 
            this.PWM12.Location = new System.Drawing.Point(16, 376);
            this.PWM12.Name = "PWM12";
            this.PWM12.Size = new System.Drawing.Size(72, 24);
            this.PWM12.TabIndex = 11;
            this.PWM12.Text = "PWM 12";
            // 
            // PWM11
            // 
            this.PWM11.Location = new System.Drawing.Point(16, 344);
            this.PWM11.Name = "PWM11";
            this.PWM11.Size = new System.Drawing.Size(72, 24);
            this.PWM11.TabIndex = 10;
            this.PWM11.Text = "PWM 11";
            // 
            // PWM10
            // 
            this.PWM10.Location = new System.Drawing.Point(16, 312);
            this.PWM10.Name = "PWM10";
            this.PWM10.Size = new System.Drawing.Size(72, 24);
            this.PWM10.TabIndex = 9;
            this.PWM10.Text = "PWM 10";
            // 
            // PWM9
            // 
            this.PWM9.Location = new System.Drawing.Point(16, 280);
            this.PWM9.Name = "PWM9";
            this.PWM9.Size = new System.Drawing.Size(72, 24);
            this.PWM9.TabIndex = 8;
            this.PWM9.Text = "PWM 9";
            // 
            // PWM8
            // 
            this.PWM8.Location = new System.Drawing.Point(16, 248);
            this.PWM8.Name = "PWM8";
            this.PWM8.Size = new System.Drawing.Size(72, 24);
            this.PWM8.TabIndex = 7;
            this.PWM8.Text = "PWM 8";
            // 
            // PWM7
            // 
            this.PWM7.Location = new System.Drawing.Point(16, 216);
            this.PWM7.Name = "PWM7";
            this.PWM7.Size = new System.Drawing.Size(72, 24);
            this.PWM7.TabIndex = 6;
            this.PWM7.Text = "PWM 7";
            // 
            // PWM6
            // 
            this.PWM6.Location = new System.Drawing.Point(16, 184);
            this.PWM6.Name = "PWM6";
            this.PWM6.Size = new System.Drawing.Size(72, 24);
            this.PWM6.TabIndex = 5;
            this.PWM6.Text = "PWM 6";
            // 
            // PWM5
            // 
            this.PWM5.Checked = true;
            this.PWM5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PWM5.Location = new System.Drawing.Point(16, 152);
            this.PWM5.Name = "PWM5";
            this.PWM5.Size = new System.Drawing.Size(72, 24);
            this.PWM5.TabIndex = 4;
            this.PWM5.Text = "PWM 5";
            // 
            // PWM4
            // 
            this.PWM4.Checked = true;
            this.PWM4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PWM4.Location = new System.Drawing.Point(16, 120);
            this.PWM4.Name = "PWM4";
            this.PWM4.Size = new System.Drawing.Size(72, 24);
            this.PWM4.TabIndex = 3;
            this.PWM4.Text = "PWM 4";
            // 
            // PWM3
            // 
            this.PWM3.Checked = true;
            this.PWM3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PWM3.Location = new System.Drawing.Point(16, 88);
            this.PWM3.Name = "PWM3";
            this.PWM3.Size = new System.Drawing.Size(72, 24);
            this.PWM3.TabIndex = 2;
            this.PWM3.Text = "PWM 3";
            // 
            // PWM2
            // 
            this.PWM2.Checked = true;
            this.PWM2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PWM2.Location = new System.Drawing.Point(16, 56);
            this.PWM2.Name = "PWM2";
            this.PWM2.Size = new System.Drawing.Size(72, 24);
            this.PWM2.TabIndex = 1;
            this.PWM2.Text = "PWM 2";
            // 
            // PWM1
            // 
            this.PWM1.Checked = true;
            this.PWM1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.PWM1.Location = new System.Drawing.Point(16, 24);
            this.PWM1.Name = "PWM1";
            this.PWM1.Size = new System.Drawing.Size(72, 24);
            this.PWM1.TabIndex = 0;
            this.PWM1.Text = "PWM 1";
            // 
            // ButtonStartStop
            // 
            this.ButtonStartStop.Location = new System.Drawing.Point(272, 56);
            this.ButtonStartStop.Name = "ButtonStartStop";
            this.ButtonStartStop.Size = new System.Drawing.Size(552, 32);
            this.ButtonStartStop.TabIndex = 1;
            this.ButtonStartStop.Text = "Start Data Capture";
            this.ButtonStartStop.Click += new System.EventHandler(this.ButtonStartStop_Click);
            // 
            // FunctionText
            // 
            this.FunctionText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FunctionText.Location = new System.Drawing.Point(272, 96);
            this.FunctionText.Multiline = true;
            this.FunctionText.Name = "FunctionText";
            this.FunctionText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.FunctionText.Size = new System.Drawing.Size(552, 400);
            this.FunctionText.TabIndex = 3;
            this.FunctionText.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(272, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Capture Title:";
            // 
            // CaptureTitle
            // 
            this.CaptureTitle.Location = new System.Drawing.Point(352, 16);
            this.CaptureTitle.Name = "CaptureTitle";
            this.CaptureTitle.Size = new System.Drawing.Size(376, 20);
            this.CaptureTitle.TabIndex = 5;
            this.CaptureTitle.Text = "Autonomous Routine";
            // 
            // Overwrite
            // 
            this.Overwrite.Location = new System.Drawing.Point(744, 16);
            this.Overwrite.Name = "Overwrite";
            this.Overwrite.Size = new System.Drawing.Size(80, 16);
            this.Overwrite.TabIndex = 6;
            this.Overwrite.Text = "Overwrite";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 440);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Packet Counter";
            // 
            // PacketCount
            // 
            this.PacketCount.Location = new System.Drawing.Point(104, 438);
            this.PacketCount.Name = "PacketCount";
            this.PacketCount.Size = new System.Drawing.Size(112, 20);
            this.PacketCount.TabIndex = 8;
            this.PacketCount.Text = "";
            // 
            // PrintStep
            // 
            this.PrintStep.Location = new System.Drawing.Point(744, 32);
            this.PrintStep.Name = "PrintStep";
            this.PrintStep.Size = new System.Drawing.Size(80, 16);
            this.PrintStep.TabIndex = 9;
            this.PrintStep.Text = "Print Step";
            // 
            // ReplayRC
            // 
            this.Controls.Add(this.PrintStep);
            this.Controls.Add(this.PacketCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Overwrite);
            this.Controls.Add(this.CaptureTitle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FunctionText);
            this.Controls.Add(this.ButtonStartStop);
            this.Controls.Add(this.OutputGroup);
            this.Name = "ReplayRC";
            this.Size = new System.Drawing.Size(840, 504);
            this.OutputGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        public override void ShowDataFrame1(DataFrame1 data)
        {
            // Each value goes both to its bar and to pwm, which is the array the capture compares.
            pwm[0] = P1.Value = data.PWM1;
            pwm[1] = P2.Value = data.PWM2;
            pwm[2] = P3.Value = data.PWM3;
            pwm[3] = P4.Value = data.PWM4;
            pwm[4] = P5.Value = data.PWM5;
            pwm[5] = P6.Value = data.PWM6;
            pwm[6] = P7.Value = data.PWM7;
            pwm[7] = P8.Value = data.PWM8;
            pwm[8] = P9.Value = data.PWM9;
            pwm[9] = P10.Value = data.PWM10;
            pwm[10] = P11.Value = data.PWM11;
            pwm[11] = P12.Value = data.PWM12;

            int currentPacket = data.Packet_Number;
            // Packet numbers wrap past 255 back to 0, so a smaller number means one wrap. Example:
            // last 250, now 3, gives 259 - 250 = 9 packets elapsed.
            if (currentPacket < lastPacket)
                currentPacket += 256;
            
            int diff = currentPacket - lastPacket;
            // Keep the raw number, not the +256 value, so the next comparison is again against
            // 0..255.
            lastPacket = data.Packet_Number;

            // Stays true until this frame's case label has been written, which also tells the code
            // below whether to close the case.
            bool first = true;

            if (running)
            {
                // The counter advances by packets elapsed, not frames received, so dropped packets
                // still move time forward. The case labels use the same count that
                // UpdateReplayCounter rebuilds on the robot.
                counter += diff;
                // Shows counter as it advances during capture.
                PacketCount.Text = counter.ToString();

                for (int i = 0; i < log.Length; i++)
                {
                    // Only checked outputs are recorded, and only when they differ from the last
                    // recorded snapshot, so each case holds just the outputs that changed.
                    if (log[i] && pwm[i] != pwm_out[i])
                    {
                        // Open one case label per frame, before the first changed output only.
                        if (first)
                        {
                            // The label is counter after this frame's diff. Example: last packet 9
                            // before start, then frames 10, 11 and 13 give labels 1, 2 and 4.
                            fnSwitch.AppendFormat("\t\tcase (uint16){0}:{1}", counter, nl);
                            if (PrintStep.Checked)
                            {
                                fnSwitch.AppendFormat("\t\t\t#ifdef _REPLAY_PRINT_STEP_{0}", nl);
                                // The backslash-n is passed as an argument so the generated C gets
                                // the escape sequence and not a real line break. The step number
                                // rises once per emitted case.
                                fnSwitch.AppendFormat("\t\t\tprintf(\"Replay Step: %d{0}\", (uint16){1});{2}", "\\n", step++, nl);
                                fnSwitch.AppendFormat("\t\t\t#endif{0}",nl);
                            }
                            first = false;
                        }
                        // Output numbers are padded to two digits, so index 0 with value 200
                        // writes pwm01=200;
                        fnSwitch.AppendFormat("\t\t\tpwm{0:00}={1};{2}",i+1, pwm[i],nl);
                    }
                }

                // Close the case only if one was opened. Frames with no change add nothing to the
                // switch.
                if (!first)
                    fnSwitch.AppendFormat("\t\t\tbreak;{0}",nl);
                
                // Every output is copied, logged or not, so the next frame compares against this
                // frame.
                pwm.CopyTo(pwm_out, 0);
            }
        }

        /// <summary>
        /// Compares names case-insensitively. On each match it tries Title0, Title1 and so on, and
        /// rescans the whole list, because a new candidate can collide with a file already passed.
        /// Example: with Run.txt and Run0.txt present, the result is Run1.txt.
        /// </summary>
        private string UniqueFilename(string path)
        {
            // The bare title is tried first; numbered names are tried only after a collision.
            string test = CaptureTitle.Text + ".txt";
            DirectoryInfo dir = new DirectoryInfo(path);
            // Only files in the folder are compared, not subfolders.
            FileInfo[] files = dir.GetFiles();
            
            bool not_unique = true;
            int i = 0;
            while(not_unique)
            {
                not_unique = false;
                for (int j = 0; j < files.Length; j++)
                {
                    if (files[j].Name.ToLower() == test.ToLower())
                    {
                        // i counts collisions, so the first collision yields the title followed by
                        // 0.
                        test = CaptureTitle.Text + i.ToString() + ".txt";
                        i++;
                        not_unique = true;
                    }
                }
            }
            return test ;
        }

        /// <summary>
        /// Writes FunctionText into the Captures folder under the title, or under a numbered
        /// variant when Overwrite is unchecked.
        /// </summary>
        private void SaveFile()
        {
            // Relative to the process working directory. The folder is created on first save.
            string path = System.Environment.CurrentDirectory + @"\Captures\";
            string filename = CaptureTitle.Text + ".txt";
            DirectoryInfo dir = new DirectoryInfo(path);
            if(!dir.Exists)
                dir.Create();
            if (!Overwrite.Checked)
                filename = UniqueFilename(path);
            // Shows the name actually saved, without the extension.
            CaptureTitle.Text = filename.Replace(".txt", "");               
            // false truncates an existing file, which is how Overwrite takes effect.
            StreamWriter writer = new StreamWriter(path + filename, false);
            writer.Write(FunctionText.Text);
            writer.Close();            
        }

        /// <summary>
        /// Toggles capture. Start writes the fixed part of the C file, frames add cases while
        /// running, and stop finishes the function, displays it and saves it.
        /// </summary>
        private void ButtonStartStop_Click(object sender, System.EventArgs e)
        {
            if (running)
            {
                ButtonStartStop.Text = "Start Data Capture";
                running = false;

                // The checkboxes stay locked while capturing because log was copied from them at
                // start and is not reread.
                EnableDisableCheckboxes(true);

                // The switch body built frame by frame is closed here and appended after the stop
                // guard to finish RunReplay.
                fnSwitch.AppendFormat("\t\tdefault:{0}\t\t\tbreak;{0}", nl);

                fnSwitch.Append("\t}");
                fnSwitch.Append(nl);

                // On the robot, once counter reaches the final captured count, all twelve outputs
                // are set to 127 and the switch is skipped. Until then the counter advances before
                // the switch runs.
                fnMain.AppendFormat("\tif (counter >= (uint16){0}){1}",counter, nl);
                fnMain.Append("\t{"); fnMain.Append(nl);
                // All twelve outputs are forced to 127 here, whether or not they were logged.
                fnMain.AppendFormat("\t\tpwm01=pwm02=pwm03=pwm04=127;{0}", nl);
                fnMain.AppendFormat("\t\tpwm05=pwm06=pwm07=pwm08=127;{0}", nl);
                fnMain.AppendFormat("\t\tpwm09=pwm10=pwm11=pwm12=127;{0}", nl);
                fnMain.AppendFormat("\t\treturn;{0}", nl);
                fnMain.Append("\t}"); fnMain.Append(nl); fnMain.Append("\telse");
                fnMain.Append(nl); fnMain.Append("\t{"); fnMain.Append(nl);
                fnMain.AppendFormat("\t\tUpdateReplayCounter();{0}", nl); fnMain.Append("\t}"); fnMain.Append(nl);
                fnMain.Append(nl);
                // The switch follows the guard inside RunReplay's body, which was opened at start;
                // the brace after it closes RunReplay.
                fnMain.Append(fnSwitch.ToString());
                fnMain.Append("}");

                // Filled before saving, so the generated code stays in view even if the save
                // throws.
                FunctionText.Text = fnMain.ToString();

                // May change CaptureTitle to the numbered name that was written.
                SaveFile();

            }
            else
            {
                ButtonStartStop.Text = "Stop Data Capture";
                running = true;
                // Case labels count from this start, so a second capture numbers its cases from
                // zero again.
                counter = 0;

                // Seed the baseline with the values at start, so the first case lists only outputs
                // that have changed since then.
                pwm.CopyTo(pwm_out,0);

                // Read once here; an unchecked output never appears in a case, even if it changes.
                log[0] = PWM1.Checked;
                log[1] = PWM2.Checked;
                log[2] = PWM3.Checked;
                log[3] = PWM4.Checked;
                log[4] = PWM5.Checked;
                log[5] = PWM6.Checked;
                log[6] = PWM7.Checked;
                log[7] = PWM8.Checked;
                log[8] = PWM9.Checked;
                log[9] = PWM10.Checked;
                log[10] = PWM11.Checked;
                log[11] = PWM12.Checked;

                EnableDisableCheckboxes(false);

                // Two builders are used. fnMain holds the header, the helpers and the opening of
                // RunReplay. fnSwitch collects cases during capture. They are joined only when
                // capture stops.
                fnMain = new StringBuilder();
                // The generated file includes these headers, which define the uint16 type, the pwm
                // outputs, txdata and printf.
                fnMain.AppendFormat("#include \"replay.h\"{0}", nl);
                fnMain.AppendFormat("#include \"typelib.h\"{0}", nl);
                fnMain.AppendFormat("#include \"ifi_aliases.h\"{0}", nl);
                fnMain.AppendFormat("#include \"ifi_default.h\"{0}", nl);
                fnMain.AppendFormat("#include \"printf_lib.h\"{0}{0}", nl);
                fnMain.AppendFormat("//Controls whether printfs are included{0}", nl);
                // The define is chosen once at start, while the #ifdef blocks in each case follow
                // the checkbox at the time the frame arrives.
                if (PrintStep.Checked)
                    fnMain.AppendFormat("#define _REPLAY_PRINT_STEP_{0}{0}", nl);
                else
                    fnMain.AppendFormat("//#define _REPLAY_PRINT_STEP_{0}{0}", nl);
                fnMain.AppendFormat("//LOCAL VARIABLES{0}", nl);
                // These globals belong to the generated C file; its counter is rebuilt from packet
                // numbers the same way the C# counter is.
                fnMain.AppendFormat("uint16 counter = 0;{0}", nl);
                fnMain.AppendFormat("uint16 packet = 0;{0}", nl);
                fnMain.AppendFormat("uint16 prevPacket = 0;{0}{0}", nl);
                fnMain.AppendFormat("//FUNCTION PROTOTYPE{0}", nl);
                fnMain.AppendFormat("void UpdateReplayCounter(void);{0}", nl);
                fnMain.Append(nl); 
                fnMain.AppendFormat("/*******************************************************************{0}", nl);
                fnMain.AppendFormat("* ResetReplayCounter(){0}", nl);
                fnMain.AppendFormat("*******************************************************************/{0}", nl);
                fnMain.AppendFormat("void ResetReplayCounter(void){0}", nl);
                fnMain.Append("{"); fnMain.Append(nl);
                fnMain.AppendFormat("\tcounter = 0;{0}", nl);
                // Syncing prevPacket to the current packet makes the first UpdateReplayCounter add
                // zero.
                fnMain.AppendFormat("\tpacket = prevPacket = (uint16)txdata.packetnum;{0}", nl);
                fnMain.Append("}"); fnMain.Append(nl); fnMain.Append(nl);

                fnMain.AppendFormat("/*******************************************************************{0}", nl);
                fnMain.AppendFormat("* UpdateReplayCounter(){0}", nl);
                fnMain.AppendFormat("*******************************************************************/{0}", nl);
                // The generated function repeats the wrap rule from ShowDataFrame1 on the robot,
                // so counter advances by packets elapsed rather than by calls.
                fnMain.AppendFormat("void UpdateReplayCounter(void){0}", nl);
                fnMain.Append("{"); fnMain.Append(nl);
                fnMain.AppendFormat("\tpacket = (uint16)txdata.packetnum;{0}", nl);
                fnMain.AppendFormat("\tif (packet < prevPacket) packet += 256;{0}", nl);
                fnMain.AppendFormat("\tcounter = counter + packet - prevPacket;{0}", nl);
                fnMain.AppendFormat("\tprevPacket = (uint16)txdata.packetnum;{0}", nl);
                fnMain.Append("}"); fnMain.Append(nl); fnMain.Append(nl);

                fnMain.AppendFormat("/*******************************************************************{0}", nl);
                fnMain.AppendFormat("* REPLAY FUNCTION{0}", nl);
                // The title is copied into the comment block as typed.
                fnMain.AppendFormat("* TITLE: {0}{1}",CaptureTitle.Text, nl);
                // Stamps local generation time as month/day/year with a 12-hour clock.
                fnMain.AppendFormat("* GENERATED {0:MM/dd/yyyy hh:mm:ss}{1}",DateTime.Now, nl);
                fnMain.AppendFormat("*******************************************************************/{0}", nl);
                fnMain.AppendFormat("void RunReplay(void){0}", nl);
                fnMain.Append("{"); fnMain.Append(nl);

                // Clears the previous capture's output so the box stays empty until stop.
                FunctionText.Text = string.Empty;

                fnSwitch = new StringBuilder();
                // Cases are keyed on the generated counter, matching the labels ShowDataFrame1
                // writes.
                fnSwitch.AppendFormat("\tswitch (counter){0}", nl);
                fnSwitch.Append("\t{"); fnSwitch.Append(nl);
                
                // Restarts the printed step numbers at 0 for each capture; they rise only when a
                // case is written with PrintStep checked.
                step = 0;

            }

        }

        /// <summary>
        /// Sets Enabled on all twelve output checkboxes together, so none can be toggled during a
        /// capture.
        /// </summary>
        private void EnableDisableCheckboxes(bool enabled)
        {
            PWM1.Enabled = enabled;
            PWM2.Enabled = enabled;
            PWM3.Enabled = enabled;
            PWM4.Enabled = enabled;
            PWM5.Enabled = enabled;
            PWM6.Enabled = enabled;
            PWM7.Enabled = enabled;
            PWM8.Enabled = enabled;
            PWM9.Enabled = enabled;
            PWM10.Enabled = enabled;
            PWM11.Enabled = enabled;
            PWM12.Enabled = enabled;
        }

        /// <summary>
        /// Header, helper functions and the opening of RunReplay; the guard and switch are appended
        /// to it at stop.
        /// </summary>
        private StringBuilder fnMain;
        /// <summary>
        /// The switch statement, built one case per changed frame during capture.
        /// </summary>
        private StringBuilder fnSwitch;
        /// <summary>
        /// Next number printed by a case's printf block; it is reset at each start.
        /// </summary>
        private int step;
    }
}
