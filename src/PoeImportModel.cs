/*
 * Holds the state and progress of one archive import and also drives it. Execute runs on a worker
 * thread and hands the archive to the IPoeImport service, passing itself as the progress callback.
 * It then takes the imported project file from the service's XML result. Progress, state and
 * overwrite questions reach the UI thread through the dispatcher captured at construction, so
 * views see the changes there. A cancel request moves State away from running, and ProgressInfo
 * then reports false to the importer; Failed does the same and also records an error code.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

using Braveren.AppFramework;
using Braveren.AppFramework.WPF;
using Braveren.ElrenoServices;
using Braveren.NGStudio.Api;
using System.Xml;

namespace PoeImport
{
	/// <summary>
	/// The running values are intermediate states, while finished and finished_failed are the final
	/// ones.
	/// </summary>
	public enum PoeImportState { idle, running, running_cancelqueried, running_failed, finished, finished_failed }
	//
	//
	public class PoeImportModel : Model, IPoeImportProgress
	{
        /// <summary>
        /// Static, so the choice carries over to every later import in the process.
        /// </summary>
        static public bool OpenInEditor = true;

		public PoeImportModel()
		{
			// Captures the constructing thread's dispatcher, which is why the model has to be
			// created on the UI thread.
			_Dispatcher = Dispatcher.CurrentDispatcher;
            IFolderSettingsInspectorControlPanelModel settingsModel=PublicInterface.Get<IFolderSettingsInspectorControlPanelModel>();
            if(settingsModel != null)
            {
                _projectCopyPath =settingsModel.RestoreProjectFolder;
                // Project and media go to the same restore folder. Without the settings service,
                // both paths stay null.
                _mediaCopyPath = settingsModel.RestoreProjectFolder;
            }
        }

		//////// some properties
		//
		public string PoeArchiveName
		{
			get { return _PoeArchiveName; }
			set { _PoeArchiveName = value; OnPropertyChanged("PoeArchiveName"); }
		}

		public string ProgressFile
		{
			get	{ return _ProgressFile; }
			set	{ _ProgressFile = value; OnPropertyChanged("ProgressFile");}
		}

		public double ProgressStep
		{
			get { return _ProgressStep; }
			set { _ProgressStep = value; OnPropertyChanged("ProgressStep"); }
		}

		public PoeImportState State
		{
			get { return _State; }
			set { _State = value; OnPropertyChanged("State"); }
		}

		public string ResultID
		{
			get { return _ResultID; }
		}

		/// <summary>
		/// State is set last so that a view reacting to it, for example with a final message,
		/// overrides what the ProgressFile change wrote.
		/// </summary>
		public void SetPoeImportModelStatus(PoeImportState state, string CurrentFile, double percent)
		{
			ProgressFile = CurrentFile;
			ProgressStep = percent;
			State = state;
		}

		public void SetPoeImportModelProgress(string CurrentFile, double percent)
		{
			ProgressFile = CurrentFile;
			ProgressStep = percent;
		}
		//////// IPoeImportProgress implementation
		//
		public void Execute()
		{
			_Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
			{
				SetPoeImportModelStatus(PoeImportState.running, "", 0.0);
			}));

			IPoeImport poeImport = PublicInterface.Get<IPoeImport>();
			if (poeImport != null)
			{
				_FailID = "";
				_ImportedProjectID = Guid.Empty;
				_ImportedProjectFile = "";
				poeImport.Import(_PoeArchiveName, _projectCopyPath, _mediaCopyPath, this);
				// A cancelled run without a Failed call also gets "SUCCESS" here, even though its
				// state ends as finished_failed.
				_ResultID = _FailID == "" ? "SUCCESS" : _FailID;
			}

			// The state is still running only if neither a cancel request nor Failed changed it
			// during Import.
			if (State == PoeImportState.running)
			{
				_ProgressStep = 100.0;
				_State = PoeImportState.finished;
                XmlDocument result = poeImport.Result;
                if (result != null)
                {
                    // The first File element whose text has the ".axp" extension is taken as the
                    // project file, and any later ones are ignored.
                    foreach (XmlNode n in result.DocumentElement.ChildNodes)
                    {
                        XmlElement ele = n as XmlElement;
                        if (ele != null && ele.Name == "File")
                        {
                            String file = ele.InnerText;
                            if (file != null && Path.GetExtension(file) == ".axp")
                            {
                                _ImportedProjectFile = file;
                                break;
                            }
                        }
                    }
				}
			}
			else
			{
                _ImportedProjectFile = "";
				_State = PoeImportState.finished_failed;
			}

            // The fields above were written directly, without notifications. Setting the same
            // values again on the UI thread raises the change events the view needs.
            _Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
            {
                SetPoeImportModelStatus(_State, "", _ProgressStep);
            }));
		}

		public Guid ImportedProjectID
		{
			get { return _ImportedProjectID; }
		}

		public string ImportedProjectFile
		{
			get { return _ImportedProjectFile; }
		}

		public event PoeImportOverWriteRequestEventHandler PoeImportOverWriteRequest;

		public bool QueryOverwrite(string filename)
		{
			if (PoeImportOverWriteRequest != null)
			{
				PoeImportOverWriteRequestEventArgs args = new PoeImportOverWriteRequestEventArgs(filename);
				_Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
				{
					this.PoeImportOverWriteRequest(this, args);
				}));
				// Invoke is synchronous, so the handler has already set OverWrite by the time it
				// is read here. With no handler the answer is false.
				return args.OverWrite;
			}
			return false;
		}

		public void ProgressStart()
		{
		}

		public bool ProgressInfo(string filename, double percent)
		{
			// For example, 33.3333 becomes 33.33.
			percent = Math.Round(percent, 2);
            _Dispatcher.Invoke(DispatcherPriority.Send, new Action(() =>
            {
                SetPoeImportModelProgress(filename, percent);
            }));
			// Returns false once the state has left running, for example after a cancel request or
			// a Failed call.
			return (State == PoeImportState.running);
		}

		public void ProgressEnd()
		{
		}

		public void Failed(String errorID)
		{
			_FailID = errorID;
			// Written straight to the field, with no notification; Execute reports it when Import
			// returns.
			_State = PoeImportState.running_failed;
		}
		//////// private decalarations
		//
		Dispatcher _Dispatcher;
        double _ProgressStep;
        PoeImportState _State;

        private String _PoeArchiveName = "";
        private String _ProgressFile = "";
        private String _ResultID = "";
        private String _FailID = "";
        private Guid _ImportedProjectID = Guid.Empty;
        private string _ImportedProjectFile="";
        private string _projectCopyPath;
        private string _mediaCopyPath;
	}
}
