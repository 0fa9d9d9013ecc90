/*
 * Exception carrying a MySqlErrorCollection: each constructor that takes a message adds one
 * MySqlError, and Message and Number read the first entry, so they need at least one. The
 * parameterless constructor leaves the collection empty. ExceptionDescription is extra text, empty
 * unless the four-argument constructor supplies it.
 */
using System;

namespace renreFen.dbProvider.MySqlClient
{
    public sealed class MySqlException : Exception
    {
		string m_ExceptionDescription;
		MySqlErrorCollection m_ErrorCollection = new MySqlErrorCollection();


		internal MySqlException()
		{
			m_ExceptionDescription="";
		}

		internal MySqlException(string ErrorMessage)
		{
			m_ErrorCollection.Add(new MySqlError(ErrorMessage));
			m_ExceptionDescription="";
		}

		internal MySqlException(string ErrorMessage, int ErrorNumber)
		{
			m_ErrorCollection.Add(new MySqlError(ErrorMessage, ErrorNumber));
			m_ExceptionDescription="";
		}

		internal MySqlException(string ErrorMessage, int ErrorNumber, string ExceptionDescription)
		{
			m_ErrorCollection.Add(new MySqlError(ErrorMessage, ErrorNumber));
			m_ExceptionDescription=ExceptionDescription;
		}

		/// <summary>
		/// Replaces Exception.Message, so the base message never shows.
		/// </summary>
		public override string Message
		{
			get	{return m_ErrorCollection[0].Message;}
		}

		public int Number
		{
			get	{return m_ErrorCollection[0].Number;}
		}

		public string ExceptionDescription
		{
			get {return m_ExceptionDescription;}
		}

		public MySqlErrorCollection Errors
		{
			get {return m_ErrorCollection;}
		}
    }
}
