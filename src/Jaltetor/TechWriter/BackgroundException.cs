using System;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Carries an exception thrown by a background task to the UI thread.
	/// </summary>
	public class BackgroundException : Exception
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerException">The exception the background task threw.</param>
		public BackgroundException(Exception innerException)
			: base(innerException.Message, innerException)
		{
		}
	}
}
