/*
 * Keeps an ordered list of dashboard views, each with a display name, an assembly name, a class
 * name and a visible flag, and reads and writes it as a small XML file of tab elements.
 * LoadFromXML passes each parsed entry to Add. GetControl later loads the named assembly and
 * creates the class as a view control.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Security;

using Telroria.Dashboard.UI;

namespace Telroria.Dashboard
{
	public class DashboardTabs
	{
		private ArrayList data;

		public int Count
		{
			get { return data.Count; }
		}

		public DashboardTab this[int index]
		{
			get { return (DashboardTab)data[index]; }
		}

		public DashboardTabs() {
			data = new ArrayList();
		}

		public DashboardTabs(Stream s)
		{
			data = new ArrayList();
			LoadFromXML(s);
		}

		public void Clear() { data.Clear(); }
	
		public void Add(DashboardTab tab) { data.Add(tab); }

		public void Add(string name, string assemblyName, string className, string visible)
		{
			data.Add(new DashboardTab(name, assemblyName, className, visible));
		}

		public void SaveAsXML(Stream s)
		{
			DashboardTab t;
			StreamWriter w = new StreamWriter(s);
			w.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			w.WriteLine("<tabs>");

			for (int i = 0; i < Count; i++) {
				t = this[i];
				w.WriteLine("\t<tab visible=\"{0}\">", t.Visible);
				w.WriteLine("\t\t<name>{0}</name>", SecurityElement.Escape(t.Name));
				w.WriteLine("\t\t<assembly>{0}</assembly>", t.AssemblyName);
				w.WriteLine("\t\t<class>{0}</class>", t.ClassName);
				w.WriteLine("\t</tab>");
			}

			w.WriteLine("</tabs>");
			// Closing the writer also closes the stream passed in.
			w.Close();
		}

		public void LoadFromXML(Stream s)
		{
			XmlTextReader r = new XmlTextReader(s);
			// With no resolver, the reader fetches no external entities or DTDs.
			r.XmlResolver = null;

			string node;
			string tabName = string.Empty;
			string tabAssemblyName = string.Empty;
			string tabClassName = string.Empty;
			string tabVisible = string.Empty;

			int count = 0;

			// A case that reads a whole element leaves the reader on the node after it, so the
			// loop reads on only after the other nodes.
			r.Read();
			while(!r.EOF)
			{
				node = r.Name.ToUpper();

				switch(node)
				{
					// The opening and closing tags both report the name TAB, so count toggles
					// between them. The opening tag resets the fields and takes the visible
					// attribute, and the closing tag adds the entry built from the name, assembly
					// and class read in between.
					case "TAB":
						if (count == 0)
						{
							tabName = tabAssemblyName = tabClassName = string.Empty;
							// Only a lone attribute is read, whatever its name; with none or
							// several the tab defaults to visible.
							tabVisible = (r.AttributeCount == 1) ? r.GetAttribute(0) : "true";
							count = 1;
						}
						else
						{
							Add(tabName, tabAssemblyName, tabClassName, tabVisible);
							count = 0;
						}
						break;

					case "NAME":
						// ReadElementString moves the reader past the element, onto the next node.
						tabName = r.ReadElementString();
						continue;

					case "ASSEMBLY":
						tabAssemblyName = r.ReadElementString();
						continue;

					case "CLASS":
						tabClassName = r.ReadElementString();
						continue;
				}
				r.Read();
			}

			r.Close();
		}
	}

	public class DashboardTab
	{
		private string _name;
		private string _assemblyName;
		private string _className;
		private string _visible;

		public DashboardTab() {}

		public DashboardTab(string name, string assemblyName, string className)
		{
			_name = name;
			_assemblyName = assemblyName;
			_className = className;
			_visible = "true";
		}

		public DashboardTab(string name, string assemblyName, string className, string visible)
		{
			_name = name;
			_assemblyName = assemblyName;
			_className = className;
			// Visible is kept lower-case so the comparisons with "true" ignore the case used in
			// the file.
			_visible = visible.ToLower();
		}

		public string Name { get { return _name; } set { _name = value; } }
		public string AssemblyName { get { return _assemblyName; } set { _assemblyName = value; } }
		public string ClassName { get { return _className; } set { _className = value; } }
		public string Visible { get { return _visible; } set { _visible = value.ToLower(); } }

		public DashboardView GetControl()
		{
			// If the class is not found, CreateInstance returns null and the cast passes that null
			// on.
			Assembly asm = Assembly.Load(_assemblyName);
			return (DashboardView)asm.CreateInstance(_className);
		}
	}
}
