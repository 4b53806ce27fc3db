namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Engine that runs a list of validation checks against a text string.
	/// Provide an error message with the reason for the failed validation check.
	/// </summary>
	internal class ValidationEngine
	{
		#region Public Methods
		/// <summary>
		/// Adds a new check to the list of validation checks to execute against the input string.
		/// </summary>
		/// <param name="validator">Class to perform the text validation option.</param>
		public void AddValidator(ITextValidator validator)
		{
			// Validators run in the order they are added, and the first one that fails decides the
			// error message.
			m_validators.Add(validator);
		}

		/// <summary>
		/// Execute the validation examination of the input parameter.
		/// </summary>
		/// <param name="text">The String to validation against all of the check methods.</param>
		/// <returns>True if the string passed validations, false if the string failed validation.</returns>
		public bool Execute(string text)
		{
			// set the error message to an empty string.
			m_errorMsg = string.Empty;

			// always assume that we will pass validation.
			bool bValidated = true;

			// execute each validation check
			foreach (ITextValidator validator in m_validators)
			{
				// if the string fails validation we stop the validation process and break out of the loop.
				// we make sure to set the error message to the error message of the failed check.
				if (!validator.Validate(text))
				{
					// Only the first failing check sets the message. The checks after it are not
					// run.
					m_errorMsg = validator.ErrorMessage;
					bValidated = false;
					break;
				}
			}

			// With no validators added this returns true, and ErrorMessage is empty.
			return bValidated;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Error message based upon the validation check that failed.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				// This is null until Execute has run, and empty after a successful Execute.
				return m_errorMsg;
			}
		}
		#endregion

		/// <summary>
		/// Error message of the last failed validation check.
		/// </summary>
		private string m_errorMsg;

		/// <summary>
		/// A list of class used to validate the text values.
		/// </summary>
		List<ITextValidator> m_validators = new List<ITextValidator>();
	}
}
