using System;
using System.Collections;
using System.Data;

namespace renreFen.dbProvider.MySqlClient
{
	/// <summary>
	/// The parameters of a MySqlCommand; only MySqlParameter objects may be added.
	/// </summary>
	public sealed class MySqlParameterCollection : ArrayList, IDataParameterCollection
	{
		public MySqlParameterCollection()
		{
		}

		public override int Add(object value)
		{
			return base.Add((MySqlParameter)value);
		}

		public object this[string parameterName]
		{
			get { return this[IndexOf(parameterName)]; }
			set { this[IndexOf(parameterName)] = (MySqlParameter)value; }
		}

		public bool Contains(string parameterName)
		{
			return IndexOf(parameterName) != -1;
		}

		public int IndexOf(string parameterName)
		{
			for (int i = 0; i < Count; i++)
			{
				if (((MySqlParameter)this[i]).ParameterName == parameterName)
					return i;
			}
			return -1;
		}

		public void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}
	}

	/// <summary>
	/// Orders parameters by name, ordinally, so a name sorts before every longer name it
	/// begins: walking the sorted list from the end replaces "@p10" before "@p1". Unnamed
	/// parameters ("?") keep the order in which they were made.
	/// </summary>
	internal sealed class MySqlParameterComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			MySqlParameter px = (MySqlParameter)x;
			MySqlParameter py = (MySqlParameter)y;
			int result = String.CompareOrdinal(px.ParameterName, py.ParameterName);
			if (result == 0)
				result = px.Ordinal.CompareTo(py.Ordinal);
			return result;
		}
	}
}
