// Stand-in for the host application, which can't be had: it publishes the services that the
// plug-in takes, registers the plug-in as the host does and shows its commands in a menu.
using System;
using System.Windows;
using System.Windows.Controls;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Braveren.ElrenoServices;
using Braveren.NGStudio.Api;
using PoeImport;

namespace PoeImportHost
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application app = new Application();
			TextBlock editor = new TextBlock() { Margin = new Thickness(10) };
			PublicInterface.Publish<IPoeImport>(new ZipPoeImport());
			PublicInterface.Publish<IDesktop>(new Desktop(editor));
			PublicInterface.Publish<IFolderSettingsInspectorControlPanelModel>(new FolderSettings());

			PoeImportExtenderRegistration extender = new PoeImportExtenderRegistration();
			string[] depending, publishing;
			extender.GetDependencies(out depending, out publishing);
			extender.Init();

			Menu menu = new Menu();
			foreach (ViewCommand command in CommandRegistry.Commands)
			{
				menu.Items.Add(new MenuItem() { Header = command.Text, Command = command.Command });
			}
			DockPanel panel = new DockPanel();
			DockPanel.SetDock(menu, Dock.Top);
			panel.Children.Add(menu);
			panel.Children.Add(editor);
			// Shown before Run, so that the import dialog has an owner at Startup.
			app.MainWindow = new Window() { Title = "PoeImportHost", Width = 600, Height = 300, Content = panel };
			app.MainWindow.Show();

			// Startup hands the command line to the plug-in.
			app.Run();
			extender.ShutDown();
		}
	}
}
