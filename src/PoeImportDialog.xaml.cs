using System.Windows;

namespace PoeImport
{
	/// <summary>
	/// Interaction logic for PoeImportDialog.xaml
	/// </summary>
	public partial class PoeImportDialog : Braveren.AppFramework.WPF.BraverenWindow
	{
		/// <summary>
		/// The window only hosts the layout; its DataContext is set by PoeImportView, which
		/// supplies all displayed state.
		/// </summary>
		public PoeImportDialog()
		{
			this.InitializeComponent();
		}
	}
}
