/*
 * Carries an error kind and optional extra data to event handlers, and only this assembly can
 * create it.
 */
using System;

namespace Privevex.Noah.CommonControls
{
	/// <summary>
	/// Summary description for ControlsErrorEventArgs.
	/// </summary>
	public class ControlsErrorEventArgs : EventArgs
	{
		/// <summary>
		/// EventData stays null with this overload.
		/// </summary>
		internal ControlsErrorEventArgs(ErrorType errorEvent)
		{
			ErrorEvent = errorEvent;
		}

		internal ControlsErrorEventArgs(ErrorType errorEvent, object eventData)
		{
			ErrorEvent = errorEvent;
			EventData = eventData;
		}

		public ErrorType ErrorEvent;
		public object EventData;
	}
}
