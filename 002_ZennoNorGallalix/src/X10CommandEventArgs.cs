using System;
using ZennoNor.X10;

namespace ZennoNor.Gallalix
{
	/// <summary>
	/// Event args that contain the details of an X10Command that just happened
	/// </summary>
	public class X10CommandEventArgs : EventArgs
	{
		private X10Command _command;

		/// <summary>
		/// Stores the command as given; a null command is not rejected here.
		/// </summary>
		public X10CommandEventArgs(X10Command command)
		{
			_command = command;
		}

		/// <summary>
		/// Read-only, so listeners cannot swap the command seen by later handlers.
		/// </summary>
		public X10Command Command
		{
			get { return _command; }
		}
	}
}
