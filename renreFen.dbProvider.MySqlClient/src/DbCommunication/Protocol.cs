/*
 * Maps MySQL column type information to .NET and ADO.NET types. Numeric field type codes and type
 * name strings become System.Type values, codes plus a binary flag become lowercase MySQL type
 * names, and System.Type values become DbType values. The mappers get each System.Type by calling
 * GetType on typed sample constants declared here, so mapping to a new .NET type needs a matching
 * sample or a typeof. Each mapper falls back to string, "varchar" or DbType.String for anything it
 * does not list.
 */
using System;
using System.Data;

namespace renreFen.dbProvider.MySqlClient.DbCommunication
{
	internal sealed class Protocol
	{
		#region mysql packet types
		internal const int SLEEP = 0;
		internal const int QUIT = 1;
		internal const int INIT_DB = 2;
		internal const int QUERY = 3;
		internal const int FIELD_LIST = 4;
		internal const int CREATE_DB = 5;
		internal const int DROP_DB = 6;
		internal const int RELOAD = 7;
		internal const int SHUTDOWN = 8;
		internal const int STATISTICS = 9;
		internal const int PROCESS_INFO = 10;
		internal const int CONNECT = 11;
		internal const int PROCESS_KILL = 12;
		internal const int DEBUG = 13;
		internal const int PING = 14;
		internal const int TIME = 15;
		internal const int DELAYED_INSERT = 16;
		internal const int CHANGE_USER = 17;
		#endregion

		#region mysql field types
		/// <summary>
		/// Field type codes run 0 to 14 for numeric and date/time kinds, then 247 to 254 for enum,
		/// set, blob and string kinds. The int overloads below switch on these, so a new code needs
		/// a case in each or it lands in their default branch.
		/// </summary>
		internal const int FIELD_TYPE_DECIMAL = 0;
		internal const int FIELD_TYPE_TINY = 1;
		internal const int FIELD_TYPE_SHORT = 2;
		internal const int FIELD_TYPE_LONG = 3;
		internal const int FIELD_TYPE_FLOAT = 4;
		internal const int FIELD_TYPE_DOUBLE = 5;
		internal const int FIELD_TYPE_NULL = 6;
		internal const int FIELD_TYPE_TIMESTAMP = 7;
		internal const int FIELD_TYPE_LONGLONG = 8;
		internal const int FIELD_TYPE_INT24 = 9;
		internal const int FIELD_TYPE_DATE = 10;
		internal const int FIELD_TYPE_TIME = 11;
		internal const int FIELD_TYPE_DATETIME = 12;
		internal const int FIELD_TYPE_YEAR = 13;
		internal const int FIELD_TYPE_NEWDATE = 14;
		internal const int FIELD_TYPE_ENUM = 247;
		internal const int FIELD_TYPE_SET = 248;
		internal const int FIELD_TYPE_TINY_BLOB = 249;
		internal const int FIELD_TYPE_MEDIUM_BLOB = 250;
		internal const int FIELD_TYPE_LONG_BLOB = 251;
		internal const int FIELD_TYPE_BLOB = 252;
		internal const int FIELD_TYPE_VAR_STRING = 253;
		internal const int FIELD_TYPE_STRING = 254;
		#endregion

		internal const int MAX_ROWS = 50000000;

		/// <summary>
		/// Zero-valued typed samples whose only role in this class is their GetType result; the
		/// mappers never read their values.
		/// </summary>
		internal const Int16 i16 = 0;
		internal const Int32 i32 = 0;
		internal const Int64 i64 = 0;
		internal const float flt = 0;
		internal const double dbl = 0;
		internal const Decimal dcm = 0;
		/// <summary>
		/// DateTime cannot be a const, so this is a static field holding default(DateTime); GetType
		/// on it still yields System.DateTime without any initialization.
		/// </summary>
		internal static DateTime dt;
		/// <summary>
		/// The string sample, also the fallback type in both MySqlToNetType overloads.
		/// </summary>
		internal const string s = "";
		internal const byte b = 0;

		internal Protocol()
		{
		}

		/// <summary>
		/// Converts a mysql field type to a .Net System.Type
		/// </summary>
		/// <param name="mysql_type">MySQL type to convert</param>
		/// <returns>System.type representing the mysql field converted to .net type</returns>
		internal static Type MySqlToNetType(int mysql_type)
		{
			// Every case, default included, reassigns t, so this initial value is never the one
			// returned.
			Type t=s.GetType();
			switch (mysql_type) 
			{
				case FIELD_TYPE_DECIMAL: t=Protocol.dcm.GetType(); break;
				case FIELD_TYPE_TINY: t=Protocol.b.GetType(); break;
				case FIELD_TYPE_SHORT: t=Protocol.i16.GetType(); break;
				// LONG and INT24 share this branch; code 9 (INT24) falls through and returns
				// System.Int32.
				case FIELD_TYPE_LONG:
				case FIELD_TYPE_INT24: t=Protocol.i32.GetType(); break;
				case FIELD_TYPE_FLOAT: t=Protocol.flt.GetType(); break;
				case FIELD_TYPE_DOUBLE: t=Protocol.dbl.GetType(); break;
				case FIELD_TYPE_NULL: t=Protocol.s.GetType(); break;
				// In this overload every date and time code, TIME and YEAR included, maps to
				// DateTime.
				case FIELD_TYPE_TIMESTAMP: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_LONGLONG: t=Protocol.i64.GetType(); break;
				case FIELD_TYPE_DATE: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_TIME: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_DATETIME: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_YEAR: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_NEWDATE: t=Protocol.dt.GetType(); break;
				case FIELD_TYPE_ENUM: t=Protocol.s.GetType(); break;
				case FIELD_TYPE_SET: t=Protocol.s.GetType(); break;
				// Blob codes give String here whatever the column's binary flag; only GetMySqlType
				// tells blob from text.
				case FIELD_TYPE_TINY_BLOB: t=Protocol.s.GetType(); break;
				case FIELD_TYPE_MEDIUM_BLOB: t=Protocol.s.GetType(); break;
				case FIELD_TYPE_LONG_BLOB: t=Protocol.s.GetType(); break;
				case FIELD_TYPE_BLOB: t=Protocol.s.GetType(); break;
				case FIELD_TYPE_VAR_STRING: 
				case FIELD_TYPE_STRING: t=Protocol.s.GetType(); break;
				// Unlisted codes, such as 15, fall back to String.
				default: t=Protocol.s.GetType(); break;
			}
			return t;
		}

		/// <summary>
		/// Converts a MySQL type name to a .Net System.Type
		/// </summary>
		/// <param name="MySQLType">Type to return the .net type for</param>
		/// <returns>System.Type representing the .net data type</returns>
		internal static Type MySqlToNetType(string MySQLType)
		{
			// Upper-casing makes the match case-insensitive, so "int" matches INT and returns
			// Int32; a null name throws NullReferenceException here. Matches are exact, so
			// "INT(11)" or "varchar(20)" reach the String fallback.
			MySQLType = MySQLType.ToUpper();
			// Unlike the int overload, TIME returns String, and YEAR, LONGTEXT and other unlisted
			// names reach the final String branch.
			if (MySQLType.Equals("TINYINT"))
				return Protocol.b.GetType();
			else if (MySQLType.Equals("SMALLINT"))
				return Protocol.i16.GetType();
			else if (MySQLType.Equals("MEDIUMINT"))
				return Protocol.i32.GetType();
			else if (MySQLType.Equals("INT"))
				return Protocol.i32.GetType();
			else if (MySQLType.Equals("INTEGER"))
				return Protocol.i32.GetType();
			else if (MySQLType.Equals("BIGINT"))
				return Protocol.i64.GetType();
			else if (MySQLType.Equals("INT24"))
				return Protocol.i32.GetType();
			else if (MySQLType.Equals("REAL"))
				return Protocol.flt.GetType();
			else if (MySQLType.Equals("FLOAT"))
				return Protocol.flt.GetType();
			else if (MySQLType.Equals("DECIMAL"))
				return Protocol.dcm.GetType();
			else if (MySQLType.Equals("NUMERIC"))
				return Protocol.dcm.GetType();
			else if (MySQLType.Equals("DOUBLE"))
				return Protocol.dbl.GetType();
			else if (MySQLType.Equals("CHAR"))
			{
				// CHAR is the only name mapped to System.Char; there is no sample constant for it,
				// so a default char supplies the type.
				Char c = new char();
				return c.GetType();
			}
			else if (MySQLType.Equals("VARCHAR"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("DATE"))
				return Protocol.dt.GetType();
			else if (MySQLType.Equals("TIME"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("TIMESTAMP"))
				return Protocol.dt.GetType();
			else if (MySQLType.Equals("DATETIME"))
				return Protocol.dt.GetType();
			else if (MySQLType.Equals("TINYBLOB"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("BLOB"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("MEDIUMBLOB"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("LONGBLOB"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("TINYTEXT"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("TEXT"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("MEDIUMTEXT"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("ENUM"))
				return Protocol.s.GetType();
			else if (MySQLType.Equals("SET"))
				return Protocol.s.GetType();
			else
				return Protocol.s.GetType();
		}

		/// <summary>
		/// Returns the lowercase MySQL type name for a field type code. IsBinary matters only for
		/// the four blob codes: (252, false) gives "text", (252, true) gives "blob".
		/// </summary>
		internal static string GetMySqlType(int mysql_type, bool IsBinary)
		{
			string ret="varchar";
			switch (mysql_type) 
			{
				case FIELD_TYPE_DECIMAL:	ret = "decimal"; break;
				case FIELD_TYPE_TINY:	ret = "tinyint"; break;
				case FIELD_TYPE_SHORT:	ret = "smallint"; break;
				case FIELD_TYPE_LONG:	ret = "int"; break;
				case FIELD_TYPE_FLOAT:	ret = "float"; break;
				case FIELD_TYPE_DOUBLE:	ret = "double"; break;
				case FIELD_TYPE_NULL:	ret = "null"; break;
				case FIELD_TYPE_TIMESTAMP:	ret = "timestamp"; break;
				case FIELD_TYPE_LONGLONG:	ret = "bigint"; break;
				// Named mediumint, although MySqlToNetType maps both LONG and INT24 to Int32.
				case FIELD_TYPE_INT24:	ret = "mediumint"; break;
				case FIELD_TYPE_DATE:	ret = "date"; break;
				case FIELD_TYPE_TIME:	ret = "time"; break;
				case FIELD_TYPE_DATETIME:	ret = "datetime"; break;
				case FIELD_TYPE_YEAR:	ret = "year"; break;
				case FIELD_TYPE_NEWDATE:	ret = "newdate"; break;
				case FIELD_TYPE_ENUM:	ret = "enum"; break;
				case FIELD_TYPE_SET:	ret = "set"; break;
				case FIELD_TYPE_TINY_BLOB:
					if (IsBinary)
						ret = "tinyblob";
					else
						ret = "tinytext";
					break;
				case FIELD_TYPE_BLOB:
					if (IsBinary)
						ret = "blob";
					else
						ret = "text";
					break;
				case FIELD_TYPE_MEDIUM_BLOB:
					if (IsBinary)
						ret = "mediumblob";
					else
						ret = "mediumtext";
					break;
				case FIELD_TYPE_LONG_BLOB:
					if (IsBinary)
						ret = "longblob";
					else
						ret = "longtext";
					break;
				// VAR_STRING, STRING and any unlisted code all give "varchar", so the name does
				// not separate fixed from variable length.
				case FIELD_TYPE_VAR_STRING:	ret = "varchar"; break;
				case FIELD_TYPE_STRING:	ret = "varchar"; break;
				default:	ret = "varchar"; break;
			}
			return ret;
		}

		/// <summary>
		/// Maps a System.Type to DbType by its TypeCode. Char and any unlisted code, such as SByte,
		/// UInt32, Object or DBNull, become String, and a null type gives TypeCode.Empty and so
		/// also String.
		/// </summary>
		internal static DbType TypeToDbType(Type t)
		{
			// Every System.Type that MySqlToNetType can return (Byte, Int16, Int32, Int64, Single,
			// Double, Decimal, DateTime, Char, String) has its own case here.
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.Boolean:
					return DbType.Boolean;
				case TypeCode.Byte:
					return DbType.Byte;
				case TypeCode.Char:
					return DbType.String;
				case TypeCode.Double:
					return DbType.Double;
				case TypeCode.Int16:
					return DbType.Int16;
				case TypeCode.Int32:
					return DbType.Int32;
				case TypeCode.Int64:
					return DbType.Int64;
				case TypeCode.DateTime:
					return DbType.DateTime;
				case TypeCode.Decimal:
					return DbType.Decimal;
				case TypeCode.Single:
					return DbType.Single;
				case TypeCode.String:
					return DbType.String;
				default:
					return DbType.String;
			}
		}
	}
}
