using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Telroria.Dashboard.UI
{
	/// <summary>
	/// Lists the public DashboardView classes of a chosen assembly and adds the picked ones to
	/// the owner's tabs.
	/// </summary>
	public class AssemblyBrowser : System.Windows.Forms.Form
	{
		private Assembly assembly;
		private string assemblyFile;

		private System.Windows.Forms.TextBox txtAssembly;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckedListBox lstViews;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnCancel;

		public AssemblyBrowser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Lists the assembly's views. A file that is no assembly, or holds no view, gives a
		/// message and lists nothing.
		/// </summary>
		public void ShowViews(string fileName)
		{
			lstViews.Items.Clear();
			assembly = null;
			txtAssembly.Text = fileName;
			try
			{
				Assembly asm = Assembly.LoadFrom(fileName);
				foreach(Type t in asm.GetExportedTypes())
				{
					if(t.IsSubclassOf(typeof(DashboardView)) && !t.IsAbstract)
						lstViews.Items.Add(t.FullName);
				}
				if(lstViews.Items.Count > 0)
				{
					assembly = asm;
					assemblyFile = fileName;
					return;
				}
			}
			catch(Exception)
			{
			}
			MessageBox.Show("The file holds no Dashboard views.");
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe";
			if(dialog.ShowDialog(this) == DialogResult.OK)
				ShowViews(dialog.FileName);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			if(assembly == null || lstViews.CheckedItems.Count == 0)
				return;

			// DashboardTab.GetControl loads the assembly by name from the application folder.
			string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(assemblyFile));
			if(!File.Exists(target))
				File.Copy(assemblyFile, target);

			DashboardUI owner = (DashboardUI)Owner;
			DashboardTabs tabs = owner.GetTabs();
			foreach(string className in lstViews.CheckedItems)
				tabs.Add(new DashboardTab(assembly.GetType(className).Name, assembly.GetName().Name, className, "true"));
			owner.SaveTabs(tabs);
			owner.LoadTabs();

			DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.txtAssembly = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lstViews = new System.Windows.Forms.CheckedListBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtAssembly
			// 
			this.txtAssembly.Location = new System.Drawing.Point(8, 8);
			this.txtAssembly.Name = "txtAssembly";
			this.txtAssembly.ReadOnly = true;
			this.txtAssembly.Size = new System.Drawing.Size(296, 20);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(312, 6);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.Text = "&Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lstViews
			// 
			this.lstViews.CheckOnClick = true;
			this.lstViews.Location = new System.Drawing.Point(8, 40);
			this.lstViews.Name = "lstViews";
			this.lstViews.Size = new System.Drawing.Size(379, 184);
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(231, 236);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(75, 23);
			this.btnImport.Text = "&Import";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(312, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			// 
			// AssemblyBrowser
			// 
			this.AcceptButton = this.btnImport;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(395, 267);
			this.Controls.Add(this.txtAssembly);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lstViews);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AssemblyBrowser";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import View";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
