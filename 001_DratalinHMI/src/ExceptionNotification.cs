using System;

namespace Dratalin.HMI
{
	/// <summary>
	/// This class may be used to store and view Exceptions caught in console apps.
	///
	/// </summary>
	/// <seealso cref="ApplicationException"/>
	public class ExceptionNotification
	{
		/// <summary>
		/// Kept in step with the exception: true exactly when a non-null exception is stored.
		/// </summary>
		private bool m_flag;
		private Exception m_exception;

		public ExceptionNotification()
		{
			this.Clear();
		}

		/// <summary>
		/// Clear the Notification back to a no exception state
		/// </summary>
		public void Clear()
		{
			this.m_exception = null;
			this.m_flag = false;
		}

		/// <summary>
		/// has an exception been recorded?
		/// </summary>
		public bool Flag
		{
			get
			{
				return this.m_flag;
			}
		}

		/// <summary>
		/// returns and sets the exception (if any) recorded in this notification
		/// </summary>
		public Exception Exception
		{
			get
			{
				return this.m_exception;
			}
			set
			{
				// Assigning null clears the flag, the same as calling Clear.
				this.m_exception=value;
				if (this.m_exception==null)
				{
					this.m_flag=false;
				}
				else
				{
					this.m_flag=true;
				}
			}
		}
	} // class ExceptionNotification
} // namespace Dratalin.HMI
