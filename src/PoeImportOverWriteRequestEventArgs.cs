/*
 * Carries the file name for an overwrite question. OverWrite starts false, so a handler must set
 * it to true to allow overwriting.
 */
using System;
using Braveren.AppFramework.WPF;

namespace PoeImport
{
	public delegate void PoeImportOverWriteRequestEventHandler(object sender, PoeImportOverWriteRequestEventArgs e);

	public class PoeImportOverWriteRequestEventArgs : EventArgs
	{
		private string _filename;

		public PoeImportOverWriteRequestEventArgs(string filename)
		{
			_filename = filename;
			OverWrite = false;
		}

		public bool OverWrite { get; set; }

		public string FileName
		{
			get { return _filename; }
		}
	}
}
