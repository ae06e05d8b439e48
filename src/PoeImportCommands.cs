/*
 * Runs an archive import, either from a command or for a given path. If no path is given, a file
 * picker asks for one first. The model's Execute runs on a separate thread while the progress
 * dialog is shown modally on the calling thread. Once the dialog closes, a successful import can
 * open the resulting project file in an editor.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;
using System.Threading;
using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Braveren.NGStudio.Api;


namespace PoeImport
{
	class PoeImportCommands
	{
		static private ModelCommand _importCmd = new ModelCommand(new ModelCommandExecute(ImportExec), null);

		static public ModelCommand Import
		{
			get { return _importCmd; }
		}

		//////// public methods
		//
		public static void ImportPoeFile(string filename)
		{
			PoeImportModel model = new PoeImportModel()
			{
				PoeArchiveName = filename
			};
			model.Initialize(new MVCInfo());
			PoeImportView view = new PoeImportView()
			{
				Model = model
			};
			view.Initialize(new MVCInfo());

			// The model must already exist on the UI thread, because it captured that thread's
			// dispatcher and sends its state updates back through it while Execute runs here.
			Thread thread = new Thread(model.Execute);
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();

			(view.UIElement as PoeImportDialog).Owner = System.Windows.Application.Current.MainWindow;
			(view.UIElement as PoeImportDialog).ShowDialog();

			// A cancelled or failed run ends as finished_failed and opens nothing. OpenInEditor is
			// static, so one choice applies to every import.
			if (model.State == PoeImportState.finished && PoeImportModel.OpenInEditor == true)
			{
				IDesktop desktop = PublicInterface.Get<IDesktop>();
				if (desktop != null)
				{
					desktop.OpenNewEditor(model.ImportedProjectFile, "File", false);     
				}
			}
		}
		//////// private methods
		//
		private static void ImportExec(object param)
		{
			string filename = param as string;
			if (string.IsNullOrEmpty(filename))
			{
                OpenFileDialog openDlg = new OpenFileDialog()
                {
                    Multiselect = false
                };

                ResourceDictionary rd = new ResourceDictionary()
                {
                    Source = new Uri("pack://application:,,,/X_PoeImport;Component/PoeImportString.xaml")
                };
                openDlg.Title = rd["PoeImport_String_OpenDlgTitle"] as string;
                openDlg.Filter = rd["PoeImport_String_OpenDlgFiles"] as string;

                // Focus is saved and restored around the WinForms dialog so that the WPF element
                // that had it gets it back.
                IInputElement focusedElem = Keyboard.FocusedElement;
                DialogResult result = openDlg.ShowDialog();
                Keyboard.Focus(focusedElem);
                // Any result other than OK ends the command without importing.
                if (result != DialogResult.OK)
                    return;

                filename = openDlg.FileName;
			}

			PoeImportCommands.ImportPoeFile(filename);
		}
	}
}
