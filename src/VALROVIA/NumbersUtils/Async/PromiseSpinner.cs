/*
 * Shows a spinner while a promise runs and hides it when the promise settles. On failure,
 * errorToMessage turns the error into text for the error box, and a null or empty text shows
 * nothing.
 */
using System;
using UnityEngine;
using uPromise;

namespace VALROVIA.NumbersUtils.Async
{
	public class PromiseSpinner<T>
	{
		private ErrorMessageBox m_ErrorMessage;
		private Spinner m_Spin;

		public PromiseSpinner (ErrorMessageBox m_ErrorMessage, Spinner m_Spin)
		{
			this.m_Spin = m_Spin;
			this.m_ErrorMessage = m_ErrorMessage;
		}

		public Promise<T> SpinAround (Promise<T> Operation, Func<System.Object, string> errorToMessage)
		{
            m_Spin.Active (true);
			try {
				return Operation.Fail ((x)=>FailCallback(x,errorToMessage)).Finally (()=>m_Spin.Active (false));
			} catch (Exception e){
				FailCallback (e,errorToMessage);
                m_Spin.Active (false);
				return Operation;
			}
		}


		private void FailCallback (System.Object o, Func<System.Object, string> errorToMessage)
		{
			string message = errorToMessage (o);
			if (string.IsNullOrEmpty(message)) return;
			m_ErrorMessage.DisplayMessage (message, 2f);
		}
	}
}
