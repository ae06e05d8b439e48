// Stand-in for the host application's framework (Braveren.AppFramework.WPF), which can't be had:
// only the members that the plug-in uses.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Braveren.AppFramework.WPF
{
	public delegate void ModelCommandExecute(object parameter);

	public delegate bool ModelCommandCanExecute(object parameter);

	public class ModelCommand : ICommand
	{
		public ModelCommand(ModelCommandExecute execute, ModelCommandCanExecute canExecute)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			_execute(parameter);
		}

		public void OnCanExecuteChanged()
		{
			CanExecuteChanged?.Invoke(this, EventArgs.Empty);
		}

		private ModelCommandExecute _execute;
		private ModelCommandCanExecute _canExecute;
	}

	public class BraverenWindow : Window
	{
	}

	public static class BraverenMessageBox
	{
		public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxResult defaultResult)
		{
			return MessageBox.Show(owner, text, caption, button, MessageBoxImage.None, defaultResult);
		}
	}

	/// <summary>
	/// A menu command: its Name, its menu Text, and the ModelCommand that CommandRegistry binds to it.
	/// </summary>
	public class ViewCommand
	{
		public string Name { get; set; }

		public string Text { get; set; }

		public ModelCommand Command { get; set; }
	}

	public class ViewCommandList : List<ViewCommand>
	{
	}
}
