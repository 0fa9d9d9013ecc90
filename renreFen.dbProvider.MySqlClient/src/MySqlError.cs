using System;
using System.Collections;

namespace renreFen.dbProvider.MySqlClient
{
	/// Represents a MySqlError that represents the warning or error from a MySql server.
    public sealed class MySqlError
    {
		string m_ErrorMessage;
		int m_ErrorNumber;

		internal MySqlError()
		{
			m_ErrorMessage = "The MySql server reported an error or warning.";
			m_ErrorNumber = 0;
		}

		internal MySqlError(string sErrorMessage)
		{
			m_ErrorMessage = sErrorMessage;
			m_ErrorNumber = 0;
		}

		internal MySqlError(string sErrorMessage, int iErrorNumber)
		{
			m_ErrorMessage = sErrorMessage;
			m_ErrorNumber = iErrorNumber;
		}

		public string Message
		{
			get	{return m_ErrorMessage;}
		}

		public int Number
		{
			get	{return m_ErrorNumber;}
		}
    }

	/// Represents a collection of warnings and errors returned by the MySql server.
	public sealed class MySqlErrorCollection : System.Collections.ICollection
	{
		System.Collections.ArrayList m_ErrorCollection = new System.Collections.ArrayList();

		public MySqlErrorCollection()
		{
		}

		internal void Add(MySqlError e)
		{
			m_ErrorCollection.Add(e);
		}

		public int Count
		{
			get	{return m_ErrorCollection.Count;}
		}

		public MySqlError this [int index]
		{
			get	{return (MySqlError)m_ErrorCollection[index];}
		}

		public bool IsSynchronized
		{
			get {return false;}
		}

		public object SyncRoot
		{
			get {return m_ErrorCollection.SyncRoot;}
		}

		public void CopyTo(System.Array array, int index)
		{
			// Copies the whole collection into array, starting at position index of the array.
			m_ErrorCollection.CopyTo(array, index);
		}

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new MySqlErrorCollectionEnumerator(this);
        }


		// this class implements the error enumerator
		public sealed class MySqlErrorCollectionEnumerator : System.Collections.IEnumerator
		{
			private MySqlErrorCollection m_ErrorCollection;
			/// <summary>
			/// Starts before the first item, so Current is valid only after MoveNext returns true.
			/// </summary>
			private int m_index=-1;

			internal MySqlErrorCollectionEnumerator(MySqlErrorCollection e)
			{
				m_ErrorCollection = e;
			}

			public object Current
			{
				get {return m_ErrorCollection[m_index];}
			}

            public bool MoveNext()
			{
				m_index++;
				if (m_index >= m_ErrorCollection.Count) 
					return false;
				return true;
			}

			public void Reset()
			{
				m_index=-1;
			}
		}
	}
}
