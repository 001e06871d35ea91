// Stand-in for the host program, which can't be had here. It loads a collection file into the
// API stand-in, registers the plug-in as regasm would, finds it by the plug-in component
// category, loads it and sends it the clicks on its menu items.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Invelos.DVDProfilerPlugin;
using Invelos.DVDProfilerPlugin.CategoryRegistrar;

namespace Host
{
	static class Program
	{
		/// <summary>
		/// The component category the host finds its plug-ins by.
		/// </summary>
		private static readonly Guid PluginCategory = new Guid("833F4274-5632-41DB-8FC5-BF3041CEA3F1");

		[STAThread]
		static void Main(string[] args)
		{
			string exeFolder = AppDomain.CurrentDomain.BaseDirectory;
			string collectionFile = args.Length > 0 ? args[0] : Path.Combine(exeFolder, "Collection.xml");
			Assembly pluginAssembly = Assembly.LoadFrom(Path.Combine(exeFolder, "CSVExport.dll"));

			Application.EnableVisualStyles();
			CallRegisterFunctions(pluginAssembly, typeof(ComRegisterFunctionAttribute));
			List<Tuple<IDVDProfilerPlugin, CollectionFileAPI>> plugins = new List<Tuple<IDVDProfilerPlugin, CollectionFileAPI>>();
			foreach (Guid clsid in StdComponentCategoriesMgr.GetClassesOfCategory(PluginCategory))
			{
				Type type = pluginAssembly.GetTypes().FirstOrDefault(t => t.GUID == clsid && typeof(IDVDProfilerPlugin).IsAssignableFrom(t));
				if (type != null)
					plugins.Add(Tuple.Create((IDVDProfilerPlugin)Activator.CreateInstance(type), new CollectionFileAPI(collectionFile)));
			}

			Form window = new Form { Text = "Host - " + Path.GetFileName(collectionFile), ClientSize = new Size(520, 300) };
			MenuStrip menuBar = new MenuStrip();
			TextBox info = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
			window.Controls.Add(info);
			window.Controls.Add(menuBar);
			window.MainMenuStrip = menuBar;
			foreach (Tuple<IDVDProfilerPlugin, CollectionFileAPI> plugin in plugins)
			{
				plugin.Item2.MenuItemsChanged += delegate { ShowMenuItems(menuBar, plugins); };
				plugin.Item1.Load(plugin.Item2);
				IDVDProfilerPluginInfo pluginInfo = plugin.Item1 as IDVDProfilerPluginInfo;
				if (pluginInfo != null)
					info.AppendText(string.Format("{0} {1}.{2}\r\n{3}\r\nAuthor: {4}\r\nWebsite: {5}\r\nPlug-in API version: {6}\r\n\r\n",
						pluginInfo.GetName(), pluginInfo.GetVersionMajor(), pluginInfo.GetVersionMinor(), pluginInfo.GetDescription(),
						pluginInfo.GetAuthorName(), pluginInfo.GetAuthorWebsite(), pluginInfo.GetPluginAPIVersion()));
			}
			window.FormClosed += delegate
			{
				foreach (Tuple<IDVDProfilerPlugin, CollectionFileAPI> plugin in plugins)
					plugin.Item1.Unload();
				CallRegisterFunctions(pluginAssembly, typeof(ComUnregisterFunctionAttribute));
			};
			Application.Run(window);
		}

		/// <summary>
		/// Calls each static method of the assembly's types that carries the attribute, with its
		/// type, as regasm does with [ComRegisterFunction] and [ComUnregisterFunction].
		/// </summary>
		private static void CallRegisterFunctions(Assembly assembly, Type attribute)
		{
			foreach (Type type in assembly.GetTypes())
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (method.IsDefined(attribute, false))
						method.Invoke(null, new object[] { type });
		}

		/// <summary>
		/// Rebuilds the menu bar from the items the plug-ins registered; a click goes to the
		/// plug-in that registered the item, through its API.
		/// </summary>
		private static void ShowMenuItems(MenuStrip menuBar, List<Tuple<IDVDProfilerPlugin, CollectionFileAPI>> plugins)
		{
			menuBar.Items.Clear();
			foreach (Tuple<IDVDProfilerPlugin, CollectionFileAPI> plugin in plugins)
			{
				foreach (RegisteredMenuItem item in plugin.Item2.MenuItems)
				{
					ToolStripMenuItem menu = menuBar.Items.OfType<ToolStripMenuItem>().FirstOrDefault(m => m.Text == item.MenuName);
					if (menu == null)
						menuBar.Items.Add(menu = new ToolStripMenuItem(item.MenuName));
					menu.DropDownItems.Add(item.Caption, null, delegate { plugin.Item2.ClickMenuItem(plugin.Item1, item); });
				}
			}
		}
	}
}
