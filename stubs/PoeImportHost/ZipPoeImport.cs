// Stand-in for the host application's importer, which can't be had: reads the archive as a zip file.
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using Braveren.ElrenoServices;

namespace PoeImportHost
{
	class ZipPoeImport : IPoeImport
	{
		public XmlDocument Result { get; private set; }

		/// <summary>
		/// Extracts each entry, keeping its path inside the archive: a project file (.axp) under
		/// projectFolder, any other under mediaFolder.
		/// </summary>
		public void Import(string archive, string projectFolder, string mediaFolder, IPoeImportProgress progress)
		{
			Result = new XmlDocument();
			XmlElement files = Result.CreateElement("Files");
			Result.AppendChild(files);
			try
			{
				using (ZipArchive zip = ZipFile.OpenRead(archive))
				{
					progress.ProgressStart();
					for (int i = 0; i < zip.Entries.Count; i++)
					{
						ZipArchiveEntry entry = zip.Entries[i];
						if (!progress.ProgressInfo(entry.FullName, 100.0 * i / zip.Entries.Count))
						{
							progress.Failed("CANCELLED");
							return;
						}
						// A folder entry has no name of its own and nothing to extract.
						if (entry.Name == "")
						{
							continue;
						}
						string folder = Path.GetExtension(entry.Name) == ".axp" ? projectFolder : mediaFolder;
						string target = Path.GetFullPath(Path.Combine(folder, entry.FullName));
						if (!File.Exists(target) || progress.QueryOverwrite(target))
						{
							Directory.CreateDirectory(Path.GetDirectoryName(target));
							entry.ExtractToFile(target, true);
						}
						files.AppendChild(Result.CreateElement("File")).InnerText = target;
					}
					progress.ProgressEnd();
				}
			}
			catch (Exception)
			{
				progress.Failed("INVALIDARCHIVE");
			}
		}
	}
}
