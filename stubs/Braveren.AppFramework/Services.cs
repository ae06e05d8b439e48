// Stand-in for the host application's service interfaces, which can't be had:
// only the members that the plug-in uses.
using System.Xml;

namespace Braveren.NGStudio.Api
{
	public interface IDesktop
	{
		void OpenNewEditor(string fileName, string kind, bool option);
	}

	public interface IFolderSettingsInspectorControlPanelModel
	{
		string RestoreProjectFolder { get; }
	}
}

namespace Braveren.ElrenoServices
{
	public interface IPoeImport
	{
		/// <summary>
		/// Extracts the archive: project files under projectFolder, the others under mediaFolder.
		/// </summary>
		void Import(string archive, string projectFolder, string mediaFolder, IPoeImportProgress progress);

		/// <summary>
		/// A File element for each extracted file, its full path as text.
		/// </summary>
		XmlDocument Result { get; }
	}

	public interface IPoeImportProgress
	{
		bool QueryOverwrite(string filename);

		void ProgressStart();

		/// <summary>
		/// False asks the importer to stop.
		/// </summary>
		bool ProgressInfo(string filename, double percent);

		void ProgressEnd();

		void Failed(string errorID);
	}
}
