// Stand-in for the host application's framework (Braveren.AppFramework), which can't be had:
// only the members that the plug-in uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Braveren.AppFramework.WPF;

namespace Braveren.AppFramework
{
	public class MVCInfo
	{
	}

	public class Model : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void Initialize(MVCInfo info)
		{
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}

	public abstract class View : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The view hears its model's changes through OnModelPropertyChanged.
		/// </summary>
		public Model Model
		{
			get { return _model; }
			set
			{
				if (_model != null)
				{
					_model.PropertyChanged -= OnModelPropertyChanged;
				}
				_model = value;
				if (_model != null)
				{
					_model.PropertyChanged += OnModelPropertyChanged;
				}
			}
		}

		public abstract FrameworkElement UIElement { get; }

		public abstract string ViewName { get; }

		public virtual void Initialize(MVCInfo info)
		{
		}

		public virtual void Shutdown()
		{
		}

		public virtual void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		private Model _model;
	}

	public abstract class ExtenderRegistration
	{
		public enum Error { Success }

		public abstract Error GetDependencies(out string[] depending, out string[] publishing);

		public abstract Error Init();

		public abstract Error ShutDown();
	}

	public static class PublicInterface
	{
		/// <summary>
		/// The instance published for T, else null.
		/// </summary>
		public static T Get<T>() where T : class
		{
			object instance;
			return _published.TryGetValue(typeof(T), out instance) ? instance as T : null;
		}

		public static void Publish<T>(T instance) where T : class
		{
			_published[typeof(T)] = instance;
		}

		private static Dictionary<Type, object> _published = new Dictionary<Type, object>();
	}

	public static class CommandRegistry
	{
		/// <summary>
		/// Every command registered, for the host's menu.
		/// </summary>
		public static List<ViewCommand> Commands { get; } = new List<ViewCommand>();

		/// <summary>
		/// Binds each command of the list to the static ModelCommand property of its name on the type.
		/// </summary>
		public static void AddCommands(ViewCommandList commands, Type type)
		{
			foreach (ViewCommand command in commands)
			{
				PropertyInfo property = type.GetProperty(command.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
				command.Command = property.GetValue(null) as ModelCommand;
				Commands.Add(command);
			}
		}
	}
}
