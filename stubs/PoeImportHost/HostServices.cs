// Stand-in for the host application's desktop and folder settings, which can't be had.
using System.IO;
using System.Windows.Controls;
using Braveren.NGStudio.Api;

namespace PoeImportHost
{
	/// <summary>
	/// Has no editor: shows the path of the file it was asked to open in the main window.
	/// </summary>
	class Desktop : IDesktop
	{
		public Desktop(TextBlock editor)
		{
			_editor = editor;
		}

		public void OpenNewEditor(string fileName, string kind, bool option)
		{
			_editor.Text = fileName;
		}

		private TextBlock _editor;
	}

	class FolderSettings : IFolderSettingsInspectorControlPanelModel
	{
		public string RestoreProjectFolder
		{
			get { return Directory.GetCurrentDirectory(); }
		}
	}
}
