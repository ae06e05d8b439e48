/*
 * Registers the import commands and listens once for application startup, so that an archive
 * passed on the command line is imported straight away. Dependencies are reported as two fixed
 * lists, and nothing is published.
 */
using System;
using System.Windows;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Braveren.NGStudio.Api;
using System.IO;

using WinApplication = System.Windows.Application;

namespace PoeImport
{
	public class PoeImportExtenderRegistration : ExtenderRegistration
	{
		public override ExtenderRegistration.Error GetDependencies(out string[] depending, out string[] publishing)
		{
			depending = dependon;
			publishing = publish;

			ResourceDictionary rd = new ResourceDictionary() 
                { Source = new Uri("pack://application:,,,/X_PoeImport;Component/PoeImportCommands.xaml") };            
			// The command list comes from a XAML resource and is registered against the
			// PoeImportCommands type.
			CommandRegistry.AddCommands(rd["PoeImportCommands"] as ViewCommandList, typeof(PoeImportCommands));
			return ExtenderRegistration.Error.Success;
		}

		public override ExtenderRegistration.Error Init()
		{
			// Without a WPF application there is no Startup event, so command-line archives are
			// not picked up.
			if (WinApplication.Current != null)
			{
                WinApplication.Current.Startup += OnAppStartup;
			}
			return ExtenderRegistration.Error.Success;
		}

		public override ExtenderRegistration.Error ShutDown()
		{
			return ExtenderRegistration.Error.Success;
		}

		private void OnAppStartup(object sender, StartupEventArgs e)
		{
			// Unsubscribing first makes this handler run only once.
			WinApplication.Current.Startup -= OnAppStartup;

			foreach (string param in e.Args)
			{
				// The comparison is case-sensitive, so "a.AXMP" does not match. The break means
				// only the first matching argument is imported.
				if (Path.GetExtension(param) == ".axmp")
				{
					PoeImportCommands.ImportPoeFile(param);
					break;
				}
			}
		}
		//////// private declarations
		//
		private static string[] dependon = new string[] { "IPoeImport", "IDesktop" };
		private static string[] publish = new string[] { };

	}
}
