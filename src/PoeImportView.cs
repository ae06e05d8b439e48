/*
 * Shows an import model in its progress dialog and acts as the dialog's data context. It turns the
 * model's state, archive name and current file into localized button text, title and progress
 * message. One command both asks a running import to cancel and closes the dialog once the import
 * is over. Overwrite questions from the model are answered with a yes/no message box, and the
 * choice goes back through the event arguments.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.IO;

using Braveren.AppFramework;
using Braveren.AppFramework.WPF;

namespace PoeImport
{
	public class PoeImportView : View, INotifyPropertyChanged
	{
        public string ButtonState 
        { 
            get { return _ButtonState; }
            set { _ButtonState = value; OnPropertyChanged("ButtonState"); }
        }
        public string Title 
        { 
            get { return _Title; }
            set { _Title = value; OnPropertyChanged("Title"); }
        }
        public string ProcessInfo 
        { 
            get { return _ProcessInfo; }
            set { _ProcessInfo = value; OnPropertyChanged("ProcessInfo"); }
        }

        /// <summary>
        /// Reads and writes the model's static flag, so the value is shared by all imports, not
        /// tied to this view's model.
        /// </summary>
        public bool OpenInEditor
        {
            get { return PoeImportModel.OpenInEditor; }
            set { PoeImportModel.OpenInEditor = value; }
        }

		public PoeImportView()
		{
			_theDialog = new PoeImportDialog();
			_MyStrings = new ResourceDictionary();
			_MyStrings.Source = new Uri("pack://application:,,,/X_PoeImport;Component/PoeImportString.xaml");

			_statechange = new ModelCommand(new ModelCommandExecute(StateChangeExecute), new ModelCommandCanExecute(CanStateChangeExecute));
		}

		public override void Initialize(MVCInfo info)
		{
			base.Initialize(info);

			PoeImportModel model = Model as PoeImportModel;
			if (model != null)
			{
				// When called from ImportPoeFile, the worker thread has not started yet. The state
				// is therefore idle and the button shows the OK text until running arrives.
				ButtonState = (model.State == PoeImportState.running) ? (_MyStrings["PoeImport_String_Cancel"] as string) : (_MyStrings["PoeImport_String_Ok"] as string);
                // For example, the archive "C:\data\demo.axmp" gives the importing text followed
                // by "demo".
                Title = (_MyStrings["PoeImport_String_Importing"] as string) + " " + Path.GetFileNameWithoutExtension(model.PoeArchiveName);
				model.PoeImportOverWriteRequest += OnOverwriteRequest;
			}
			_theDialog.DataContext = this;
			// Re-evaluates whether the button is enabled now that the model is attached.
			_statechange.OnCanExecuteChanged();
		}

		public override void Shutdown()
		{
			base.Shutdown();
			PoeImportModel model = Model as PoeImportModel;
			if (model != null)
			{
				model.PoeImportOverWriteRequest -= OnOverwriteRequest;
			}
		}

		public override void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnModelPropertyChanged(sender, e);
			PoeImportModel model = sender as PoeImportModel;
			if (model == null)
			{
				return;
			}

			if (e.PropertyName == "State")
			{
				ButtonState = (model.State == PoeImportState.running) ? (_MyStrings["PoeImport_String_Cancel"] as string) : (_MyStrings["PoeImport_String_Ok"] as string);
				if (model.State == PoeImportState.finished || model.State == PoeImportState.finished_failed)
				{
					// The key is built from the result: ResultID "SUCCESS" looks up
					// "PoeImport_Error_SUCCESS".
					ProcessInfo = _MyStrings["PoeImport_Error_" + model.ResultID] as string;
				}
                if (model.State == PoeImportState.finished_failed)
                {
                    Title = _MyStrings["PoeImport_String_ImportFailed"] as string;
				}
				// After a cancel request the state is running_cancelqueried. The button then shows
				// the OK text and stays disabled until a final state arrives.
				_statechange.OnCanExecuteChanged();
			}
			if (e.PropertyName == "PoeArchiveName")
			{
				Title = (_MyStrings["PoeImport_String_Importing"] as string) + " " + Path.GetFileNameWithoutExtension(model.PoeArchiveName);
			}

			if (e.PropertyName == "ProgressFile")
			{
				// Only the file name is shown, so "C:\tmp\b.png" appears as "b.png".
				ProcessInfo = (_MyStrings["PoeImport_String_ProcessingFile"] as string) + " " + Path.GetFileName(model.ProgressFile);
			}
		}

        private void OnOverwriteRequest(object sender, PoeImportOverWriteRequestEventArgs e)
        {
            // Runs on the UI thread because the model raises the event through its dispatcher. No
            // is the default button.
            MessageBoxResult r = BraverenMessageBox.Show(Application.Current.MainWindow,
                _MyStrings["PoeImport_String_OverWriteText"] as string,
                (_MyStrings["PoeImport_String_OverWriteTitle"] as string) + " " + Path.GetFileName(e.FileName) + " ?",
                MessageBoxButton.YesNo, MessageBoxResult.No);
            e.OverWrite = (r == MessageBoxResult.Yes);
        }

		//////// the view interface
		//
		public override System.Windows.FrameworkElement UIElement
		{
			get { return _theDialog; }
		}

		public override string ViewName
		{
			get { return "PoeImportView"; }
		}

		public ModelCommand StateChangeCommand
		{
			get { return _statechange; }
		}
		//////// private declarations
		//
		private ModelCommand _statechange;

		private PoeImportDialog _theDialog;
		private ResourceDictionary _MyStrings;

		private String _ButtonState = "";
		private String _Title = "";
		private String _ProcessInfo = "";

		/// <summary>
		/// A running import is only asked to cancel here, and the dialog stays open. Once Execute
		/// reports a final state, a further press closes it.
		/// </summary>
		private void StateChangeExecute(object Parameter)
		{
			PoeImportModel model = Model as PoeImportModel;
			if (model == null)
			{
				return;
			}

			if (model.State == PoeImportState.running)
			{
				model.State = PoeImportState.running_cancelqueried;
			}

			if (model.State == PoeImportState.finished || model.State == PoeImportState.finished_failed)
			{
				if (_theDialog != null)
				{
					_theDialog.Close();
				}
			}
		}

		private bool CanStateChangeExecute(object Parameter)
		{
			PoeImportModel model = Model as PoeImportModel;
			if (model == null)
			{
				return false;
			}

			// Idle, running_cancelqueried and running_failed all disable the button.
			return (model.State == PoeImportState.running) || (model.State == PoeImportState.finished) || (model.State == PoeImportState.finished_failed);
		}


	}
}
