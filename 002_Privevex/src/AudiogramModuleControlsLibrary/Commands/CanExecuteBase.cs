using System;


namespace AudiogramModuleControlsLibrary.Commands
{
	/// <summary>
	/// Base class for commands that require a <see cref="CanExecute"/>
	/// method.
	/// </summary>
	public abstract class CanExecuteBase
	{
		#region Private Fields
		/// <summary>
		/// Readonly, so the callback can only be set by the constructor.
		/// </summary>
		private readonly Func<object, bool> callback;
		#endregion

		/// <summary>
		/// Initializes a new intance of the <see cref="CanExecuteBase"/>
		/// class.
		/// </summary>
		/// <param name="callback">The callback to execute when
		/// determining whether the command can be executed.</param>
		protected CanExecuteBase(Func<object, bool> callback)
		{		}

		#region Public Methods
		/// <summary>
		/// Virtual, so derived commands can replace the check. The base version returns true for
		/// any parameter, including null.
		/// </summary>
		public virtual bool CanExecute(object parameter)
		{
			return true;
		}

		#endregion
	}
}
