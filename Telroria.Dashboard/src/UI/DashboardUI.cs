/*
 * Main window with one tab per visible view, a Port menu listing COM ports plus UDP, a Views menu
 * that toggles views, and a status bar counting each frame type. Each packet is moved to the
 * form's thread, classified by two control bits, loaded into one of four reused frame objects and
 * shown on the current view. Views come from the XML tab file beside the executable; toggling one
 * rewrites the file and reloads every tab. Both menus keep three fixed items first, and the
 * dynamic items are indexed from three.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telroria.Dashboard.UI
{
	public class DashboardUI : System.Windows.Forms.Form
	{
		private const string TABFILE = "DashboardTabs.xml";
		private const string LOGFILE = "Dashboard.log";
		/// <summary>
		/// Byte offsets within a packet of the two control bytes that FrameType reads.
		/// </summary>
		private const int CTRL_A = 7;
		private const int CTRL_C = 11;

		/// <summary>
		/// Indexed by the type FrameType returns: 0 counts the OI frames, 1 to 3 the robot's frames.
		/// </summary>
		private int[] frameCounts = new int[4];
		private int lastFrame = 0;

		/// <summary>
		/// One instance per frame type, created once and loaded again for every matching packet.
		/// </summary>
		private DataFrameOI frameOI;
		private DataFrame1 frame1;
		private DataFrame2 frame2;
		private DataFrame3 frame3;

		/// <summary>
		/// View that receives new frames; it is set from the first tab on load and on tab clicks,
		/// and stays null when no tab loads.
		/// </summary>
		private DashboardView currentView;

		private System.Windows.Forms.StatusBar ctlStatus;
		private System.Windows.Forms.StatusBarPanel ctlPanelStatus;
		private System.Windows.Forms.StatusBarPanel ctlPanelPort;
		private System.Windows.Forms.MainMenu ctlMenu;
		private System.Windows.Forms.MenuItem mnuPort;
		private System.Windows.Forms.StatusBarPanel ctlPanelF1;
		private System.Windows.Forms.StatusBarPanel ctlPanelF2;
		private System.Windows.Forms.StatusBarPanel ctlPanelF3;
		private System.Windows.Forms.MenuItem mnuPortSeparator;
		private System.Windows.Forms.MenuItem mnuPortClose;
		private System.Windows.Forms.MenuItem mnuPortRefresh;
		private System.Windows.Forms.TabControl ctlTabs;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuReload;
		private System.Windows.Forms.StatusBarPanel ctlPanelF0Label;
		private System.Windows.Forms.StatusBarPanel ctlPanelF0;
		private System.Windows.Forms.StatusBarPanel ctlPanelF1Label;
		private System.Windows.Forms.StatusBarPanel ctlPanelF2Label;
		private System.Windows.Forms.StatusBarPanel ctlPanelF3Label;
		private System.Windows.Forms.MenuItem mnuViewSeparator;
		private System.Windows.Forms.MenuItem mnuUDPSetup;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.MenuItem mnuImport;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The counts are shown before any packet so the panels start at 0. A failure while listing
		/// ports disposes the form, while a failure loading views only warns.
		/// </summary>
		public DashboardUI()
		{
			InitializeComponent();

			frameOI = new DataFrameOI();
			frame1 = new DataFrame1();
			frame2 = new DataFrame2();
			frame3 = new DataFrame3();

			UpdateFrameCounts();

			try
			{
				LoadPortMenu();
			}
			catch(Exception ex)
			{
				MessageBox.Show("An exception occurred while loading tab definitions: " + ex.Message);
				Dispose();
			}

			try
			{
				LoadTabs();				
			}
			catch(Exception ex)
			{
				MessageBox.Show("An exception occurred while loading tab controls: " + ex.Message);
			}
		
			ctlTabs.Click += new EventHandler(Tabs_OnClick);
		}

		private void PortMenu_OnClick(object sender, System.EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// Menu text carries an & for the access key, so it is stripped to get the port name:
			// COM&1 becomes COM1 and &UDP becomes UDP.
			string port = item.Text.Replace("&", "");

			if(!Dashboard.dashboardPort.IsOpen())
				OpenPort(port);
		}

		#region Port Utilities
		/// <summary>
		/// Counts and the Port menu are reset before closing, so they reset even if a close throws;
		/// the error only shows in the status panel.
		/// </summary>
		private void ClosePort()
		{
			ClearFrameCounts();
			ClearPortMenu();
			ctlPanelPort.Text = string.Empty;
			try
			{
				Dashboard.dashboardPort.Close();
				Dashboard.udpPort.Close();
				ctlPanelStatus.Text = "The port has been closed";
			}
			catch(Exception e)
			{
				ctlPanelStatus.Text = "Error closing port: " + e.Message;
			}
		}

		/// <summary>
		/// Both ports are closed first so only one source is open. UDP is renamed &amp;UDP so
		/// UpdatePortMenu matches its menu text, and a COM name gets its &amp; added there.
		/// </summary>
		private void OpenPort(string port)
		{
			ClearPortMenu();
			ClosePort();
			try
			{
				if(port == "UDP")
				{
					Dashboard.udpPort.Open();
					port = "&UDP";
				}
				else
					Dashboard.dashboardPort.Open(port);
				
				UpdatePortMenu(port);
				ctlPanelPort.Text = port.Replace("&", "");
				ctlPanelStatus.Text = "Waiting for data from Operator Interface...";
			}
			catch(Exception e)
			{
				ctlPanelPort.Text = string.Empty;
				ctlPanelStatus.Text = "Error opening port: " + e.Message;
			}
		}

		/// <summary>
		/// After the three fixed items, appends one item per COM port name, with &amp; after COM so
		/// the next character is the access key, then a UDP item last; all share PortMenu_OnClick.
		/// </summary>
		private void LoadPortMenu()
		{
			MenuItem port;
			foreach(string p in Dashboard.dashboardPort.GetComPorts())
			{
				port = new MenuItem(p.Replace("COM", "COM&"));
				port.Click += new EventHandler(PortMenu_OnClick);
				mnuPort.MenuItems.Add(port);
			}

			port = new MenuItem("&UDP");
			port.Click += new EventHandler(PortMenu_OnClick);
			mnuPort.MenuItems.Add(port);
		}

		private void ClearPortMenu()
		{
			for(int i = 3; i < mnuPort.MenuItems.Count; i++)
			{
				mnuPort.MenuItems[i].Checked = false;
				mnuPort.MenuItems[i].Enabled = true;
			}
		}

		private void UpdatePortMenu(string port)
		{
			string p = port.Replace("COM", "COM&");
			for(int i = 3; i < mnuPort.MenuItems.Count; i++)
			{
				// Only the opened port's item is checked, and every port item stays disabled until
				// ClosePort re-enables it.
				mnuPort.MenuItems[i].Checked = (mnuPort.MenuItems[i].Text == p);
				mnuPort.MenuItems[i].Enabled = false;
			}
		}
		#endregion

		/// <summary>
		/// Packets arrive on the port's own thread, so the work is done on the form's thread.
		/// </summary>
		public void UpdatePacket(byte[] packet)
		{
			// Invoke blocks the port's thread until this same method has run again on the UI
			// thread.
			if(InvokeRequired)
			{
				Invoke(new Action<byte[]>(UpdatePacket), packet);
				return;
			}

			lastFrame = FrameType(packet[CTRL_A], packet[CTRL_C]);
			frameCounts[lastFrame]++;

			switch(lastFrame)
			{
				case 0:
					frameOI.Load(packet);
					if(currentView != null)
						currentView.ShowDataFrameOI(frameOI);
					break;
				case 1:
					frame1.Load(packet);
					if(currentView != null)
						currentView.ShowDataFrame1(frame1);
					break;
				case 2:
					frame2.Load(packet);
					if(currentView != null)
						currentView.ShowDataFrame2(frame2);
					break;
				case 3:
					frame3.Load(packet);
					if(currentView != null)
						currentView.ShowDataFrame3(frame3);
					break;
			}

			UpdateFrameCounts();
		}

		#region Frame Counts Helper Methods
		/// <summary>
		/// Reads bit 0x10 of byte A and bit 0x80 of byte C, and the four combinations map
		/// one-to-one onto types 0 to 3. For example, A set with C clear gives 2, and C set with A
		/// clear gives the OI type 0.
		/// </summary>
		private int FrameType(byte ctrlA, byte ctrlC)
		{
			bool isCtrlC, isCtrlA;
			isCtrlA = ((ctrlA & 0x10) == 0x10);
			isCtrlC = ((ctrlC & 0x80) == 0x80);

			// test for Frame1 - data frame
			if(!isCtrlA && !isCtrlC)
				return 1;

			// test for Frame2 - heartbeat
			if(isCtrlA && !isCtrlC)
				return 2;

			// test for Frame3 - out-going robot status
			if(isCtrlA && isCtrlC)
				return 3;

			// OI frame
			return 0;
		}

		private void ClearFrameCounts()
		{
			for(int i = 0; i < frameCounts.Length; i++)
				frameCounts[i] = 0;
			UpdateFrameCounts();
		}

		/// <summary>
		/// Counts are displayed before the wrap check, so a counter shows 10001 once and then
		/// restarts from 1 on the next frame.
		/// </summary>
		private void UpdateFrameCounts()
		{
			ctlPanelF0.Text = frameCounts[0].ToString();
			ctlPanelF1.Text = frameCounts[1].ToString();
			ctlPanelF2.Text = frameCounts[2].ToString();
			ctlPanelF3.Text = frameCounts[3].ToString();

			//reset count to 0 once we pass the 10,000 mark
			for (int i = 0; i < frameCounts.Length; i++)
				if (frameCounts[i] > 10000)
					frameCounts[i] = 0;
		}
		#endregion

		#region DashboardTab Methods
		/// <summary>
		/// Rereads the tab list from the file beside the executable, so a change starts from what
		/// is on disk rather than from the loaded tabs.
		/// </summary>
		internal DashboardTabs GetTabs() {
			// open the xml file and process it with the XML reader
			string path = Dashboard.appPath + TABFILE;
			return new DashboardTabs(new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read));
		}

		/// <summary>
		/// FileMode.Create truncates any existing file, so the whole list is rewritten.
		/// </summary>
		internal void SaveTabs(DashboardTabs tabs) {
			// save tabs as XML
			string path = Dashboard.appPath + TABFILE;
			tabs.SaveAsXML(new FileStream(path, FileMode.Create, FileAccess.Write));
		}

		/// <summary>
		/// Rebuilds the tabs and the Views menu from the tab file and writes a fresh log each time.
		/// A missing file is first filled with five default views and saved. Each failing entry is
		/// logged and skipped, and one message box reports any errors at the end.
		/// </summary>
		public void LoadTabs()
		{
			ctlTabs.Focus();
			ctlTabs.TabPages.Clear();

			string path = Dashboard.appPath + TABFILE;
			StreamWriter log = new StreamWriter(Dashboard.appPath + LOGFILE, false);
			bool hasError = false;

			DashboardTabs tabs = new DashboardTabs(); // default empty set of tabs to check

			log.WriteLine("Date: {0:MM/dd/yyyy hh:mm:ss}", DateTime.Now);
			log.WriteLine("Loading tab definitions from: {0}", path);

			if (!File.Exists(path)) {
				// if the file doesn't exist, create a default list and save as the new file
				tabs.Add(new DashboardTab("Operator Interface", "DashboardControls,Version=1.0.0,Culture=neutral", "Telroria.Dashboard.UI.DashboardOI", "true"));
				tabs.Add(new DashboardTab("Robot Feedback", "DashboardControls,Version=1.0.0,Culture=neutral", "Telroria.Dashboard.UI.DashboardRC", "true"));
				tabs.Add(new DashboardTab("Robot Feedback (Enhanced)", "DashboardControls,Version=1.0.0,Culture=neutral", "Telroria.Dashboard.UI.DashboardRC_Enhanced", "true"));
				tabs.Add(new DashboardTab("Robot Feedback (Breaker Panel)", "DashboardControls,Version=1.0.0,Culture=neutral", "Telroria.Dashboard.UI.DashboardRC_Breakers", "true"));
				tabs.Add(new DashboardTab("Robot Feedback (CMUCam)", "DashboardControls,Version=1.0.0,Culture=neutral", "Telroria.Dashboard.UI.DashboardRC_Camera", "true"));

				tabs.SaveAsXML(new FileStream(path, FileMode.Create, FileAccess.Write));
			}
			else {
				try {
					// If parsing throws, tabs keeps the empty default list, so no views appear.
					tabs = new DashboardTabs(new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read));
				}
				catch (Exception e) { 
					hasError = true;
					log.WriteLine(">>> ERROR: {0}", e.Message);
				}
			}

			// Removes the view items from the last load, keeping Import View, Reload Views and the
			// separator.
			while (mnuView.MenuItems.Count > 3)
				mnuView.MenuItems.RemoveAt(3);

			MenuItem item;
			for (int i = 0; i < tabs.Count; i++) {
				try {
					log.WriteLine("Date: {0:MM/dd/yyyy hh:mm:ss}, Event: Load Tab Control, Tab: {1}, Assembly: {2}, Class: {3}, Visible: {4}",
									DateTime.Now,
									tabs[i].Name,
									tabs[i].AssemblyName,
									tabs[i].ClassName,
									tabs[i].Visible);
					// Hidden views still get a menu item, left unchecked, so the user can switch
					// them back on. The item comes before the control, so a view that fails to
					// load keeps its place and the menu stays in file order.
					item = new MenuItem(tabs[i].Name);
					item.Checked = tabs[i].Visible == "true";
					item.Click += new EventHandler(TabMenu_Click);
					mnuView.MenuItems.Add(item);
					if (tabs[i].Visible == "true")
						AddTab(tabs[i].Name, tabs[i].GetControl());
				}
				catch (Exception ex) {
					hasError = true;
					log.WriteLine(">>> ERROR: {0}", ex.Message);
				}
			}

			log.Close();

			// set the current tab view
			if (ctlTabs.TabPages.Count > 0) {
				// The first tab becomes the current view and is given newly constructed robot
				// frames; no OI frame is sent here.
				currentView = (DashboardView)ctlTabs.TabPages[0].Controls[0];
				currentView.ShowDataFrame1(new DataFrame1());
				currentView.ShowDataFrame2(new DataFrame2());
				currentView.ShowDataFrame3(new DataFrame3());
			}

			if (hasError)
				MessageBox.Show("One or more errors occured while loading views. Please check the log file for details.");
		}

		private void TabMenu_Click(object sender, EventArgs a) {
			MenuItem item = (MenuItem)sender;
			int index = item.Index;

			// The flag is saved to disk before the reload because LoadTabs rebuilds everything
			// from the file.
			DashboardTabs tabs = GetTabs();

			item.Checked = !item.Checked;
			// The menu index minus the three fixed items gives the entry's position in the file.
			// LoadTabs adds an item for every entry, so menu order matches file order.
			tabs[index - 3].Visible = item.Checked ? "true" : "false";

			SaveTabs(tabs);
			
			// Cleared so no frame reaches a control that is being removed; LoadTabs sets it again
			// if any tab loads.
			currentView = null;
			LoadTabs();
		}

		/// <summary>
		/// The page is sized to the tab control before centering, so CenterControl works from that
		/// size.
		/// </summary>
		private void AddTab(string text, DashboardView dbc)
		{
			TabPage tabPage = new TabPage(text);
			tabPage.Controls.Add(dbc);
			tabPage.Width = ctlTabs.Width;
			tabPage.Height = ctlTabs.Height;
			tabPage.AutoScroll = true;
			tabPage.BackColor = dbc.BackColor;
			CenterControl(tabPage, dbc);
			ctlTabs.TabPages.Add(tabPage);
		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ctlTabs.Left = 0;
			ctlTabs.Width = this.Width - 5;
			// Leaves 75 pixels below the tabs; for example, a 700-high form with tabs at top 0
			// gives tabs 625 high.
			ctlTabs.Height = this.Height - 75 - ctlTabs.Top;

			foreach(TabPage tabPage in ctlTabs.TabPages)
			{
				tabPage.Width = ctlTabs.Width;
				tabPage.Height = ctlTabs.Height;
				CenterControl(tabPage, tabPage.Controls[0]);
			}
		}

		/// <summary>
		/// Offsets are clamped at 0, so a view larger than its page sits at the top-left. For
		/// example, a 600-wide view on a 400-wide page gets x = -100, which is clamped to 0.
		/// </summary>
		private void CenterControl(Control parent, Control child)
		{
			int x = (parent.Width - child.Width)/2;
			int y = (parent.Height - child.Height)/2;
			child.Left = ((x > 0) ? x : 0);
			child.Top = ((y > 0) ? y : 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				// Close errors are swallowed so Dashboard.Dispose still runs and saves the serial
				// port settings.
				try
				{
					Dashboard.udpPort.Close();
					Dashboard.dashboardPort.Close();
				}
				catch {}

				Dashboard.Dispose();

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ctlStatus = new System.Windows.Forms.StatusBar();
			this.ctlPanelStatus = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelPort = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF0Label = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF0 = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF1Label = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF1 = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF2Label = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF2 = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF3Label = new System.Windows.Forms.StatusBarPanel();
			this.ctlPanelF3 = new System.Windows.Forms.StatusBarPanel();
			this.ctlMenu = new System.Windows.Forms.MainMenu();
			this.mnuPort = new System.Windows.Forms.MenuItem();
			this.mnuPortClose = new System.Windows.Forms.MenuItem();
			this.mnuPortRefresh = new System.Windows.Forms.MenuItem();
			this.mnuPortSeparator = new System.Windows.Forms.MenuItem();
			this.mnuUDPSetup = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuReload = new System.Windows.Forms.MenuItem();
			this.mnuViewSeparator = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.ctlTabs = new System.Windows.Forms.TabControl();
			this.mnuImport = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF0Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF1Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF2Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF3Label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF3)).BeginInit();
			this.SuspendLayout();
			// 
			// ctlStatus
			// 
			this.ctlStatus.Location = new System.Drawing.Point(0, 643);
			this.ctlStatus.Name = "ctlStatus";
			this.ctlStatus.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.ctlPanelStatus,
																						 this.ctlPanelPort,
																						 this.ctlPanelF0Label,
																						 this.ctlPanelF0,
																						 this.ctlPanelF1Label,
																						 this.ctlPanelF1,
																						 this.ctlPanelF2Label,
																						 this.ctlPanelF2,
																						 this.ctlPanelF3Label,
																						 this.ctlPanelF3});
			this.ctlStatus.ShowPanels = true;
			this.ctlStatus.Size = new System.Drawing.Size(992, 22);
			this.ctlStatus.TabIndex = 0;
			// 
			// ctlPanelStatus
			// 
			this.ctlPanelStatus.Width = 400;
			// 
			// ctlPanelPort
			// 
			this.ctlPanelPort.Width = 50;
			// 
			// ctlPanelF0Label
			// 
			this.ctlPanelF0Label.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.ctlPanelF0Label.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.ctlPanelF0Label.Text = "OI Frame";
			this.ctlPanelF0Label.Width = 120;
			// 
			// ctlPanelF0
			// 
			this.ctlPanelF0.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.ctlPanelF0.Width = 50;
			// 
			// ctlPanelF1Label
			// 
			this.ctlPanelF1Label.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.ctlPanelF1Label.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.ctlPanelF1Label.Text = "Frame 1";
			this.ctlPanelF1Label.Width = 50;
			// 
			// ctlPanelF1
			// 
			this.ctlPanelF1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.ctlPanelF1.Width = 50;
			// 
			// ctlPanelF2Label
			// 
			this.ctlPanelF2Label.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.ctlPanelF2Label.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.ctlPanelF2Label.Text = "Frame 2";
			this.ctlPanelF2Label.Width = 50;
			// 
			// ctlPanelF2
			// 
			this.ctlPanelF2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.ctlPanelF2.Width = 50;
			// 
			// ctlPanelF3Label
			// 
			this.ctlPanelF3Label.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.ctlPanelF3Label.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.ctlPanelF3Label.Text = "Frame 3";
			this.ctlPanelF3Label.Width = 50;
			// 
			// ctlPanelF3
			// 
			this.ctlPanelF3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.ctlPanelF3.Width = 50;
			// 
			// ctlMenu
			// 
			this.ctlMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuPort,
																					this.mnuUDPSetup,
																					this.mnuView,
																					this.mnuAbout});
			// 
			// mnuPort
			// 
			this.mnuPort.Index = 0;
			this.mnuPort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuPortClose,
																					this.mnuPortRefresh,
																					this.mnuPortSeparator});
			this.mnuPort.Text = "&Port";
			// 
			// mnuPortClose
			// 
			this.mnuPortClose.Index = 0;
			this.mnuPortClose.Text = "&Close";
			this.mnuPortClose.Click += new System.EventHandler(this.mnuPortClose_Click);
			// 
			// mnuPortRefresh
			// 
			this.mnuPortRefresh.Index = 1;
			this.mnuPortRefresh.Text = "&Refresh List";
			this.mnuPortRefresh.Click += new System.EventHandler(this.mnuPortRefresh_Click);
			// 
			// mnuPortSeparator
			// 
			this.mnuPortSeparator.Index = 2;
			this.mnuPortSeparator.Text = "-";
			// 
			// mnuUDPSetup
			// 
			this.mnuUDPSetup.Index = 1;
			this.mnuUDPSetup.Text = "&UDP Setup";
			this.mnuUDPSetup.Click += new System.EventHandler(this.mnuUDPSetup_Click);
			// 
			// mnuView
			// 
			this.mnuView.Index = 2;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuImport,
																					this.mnuReload,
																					this.mnuViewSeparator});
			this.mnuView.Text = "&Views";
			// 
			// mnuReload
			// 
			this.mnuReload.Index = 1;
			this.mnuReload.Text = "&Reload Views";
			this.mnuReload.Click += new System.EventHandler(this.mnuReload_Click);
			// 
			// mnuViewSeparator
			// 
			this.mnuViewSeparator.Index = 2;
			this.mnuViewSeparator.Text = "-";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 3;
			this.mnuAbout.Text = "About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// ctlTabs
			// 
			this.ctlTabs.Location = new System.Drawing.Point(16, 0);
			this.ctlTabs.Name = "ctlTabs";
			this.ctlTabs.SelectedIndex = 0;
			this.ctlTabs.Size = new System.Drawing.Size(672, 312);
			this.ctlTabs.TabIndex = 1;
			// 
			// mnuImport
			// 
			this.mnuImport.Index = 0;
			this.mnuImport.Text = "&Import View";
			this.mnuImport.Click += new System.EventHandler(this.mnuImport_Click);
			// 
			// DashboardUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(992, 665);
			this.Controls.Add(this.ctlTabs);
			this.Controls.Add(this.ctlStatus);
			this.Menu = this.ctlMenu;
			this.Name = "DashboardUI";
			this.Text = "FRC Dashboard Viewer";
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF0Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF1Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF2Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF3Label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ctlPanelF3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void mnuPortClose_Click(object sender, EventArgs e)
		{
			ClosePort();
		}

		/// <summary>
		/// Closes the port before dropping the port items, then relists the COM ports after the
		/// three fixed items.
		/// </summary>
		private void mnuPortRefresh_Click(object sender, EventArgs e)
		{
			ClosePort();
			while(mnuPort.MenuItems.Count > 3)
				mnuPort.MenuItems.RemoveAt(3);

			LoadPortMenu();
		}

		/// <summary>
		/// Clicking a tab header makes its view the one that receives frames; AddTab puts each view
		/// at control 0 of its page.
		/// </summary>
		private void Tabs_OnClick(object sender, EventArgs e)
		{
			currentView = (DashboardView)ctlTabs.SelectedTab.Controls[0];
		}

		private void mnuReload_Click(object sender, EventArgs e)
		{
			if(Dashboard.dashboardPort.IsOpen())
			{
				MessageBox.Show("Please close the serial port before reloading the tabs.");
				return;
			}

			LoadTabs();
		}

		private void mnuUDPSetup_Click(object sender, System.EventArgs e)
		{
			UDPSetup setup = new UDPSetup();
			setup.ShowDialog();
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("15 February 2005\nJane Doe\njane.doe@mail.example", "About");
		}

		private void mnuImport_Click(object sender, System.EventArgs e)
		{
			if(Dashboard.dashboardPort.IsOpen())
			{
				MessageBox.Show("Please close the serial port before importing new views.");
				return;
			}

			AssemblyBrowser browser = new AssemblyBrowser();
			browser.ShowDialog(this);
		}
	}
}
