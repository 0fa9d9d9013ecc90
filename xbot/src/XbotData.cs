/*
 * Reads and writes the bot's Access database through the Jet OLE DB provider. The data covers
 * users and ranks, proxy mods, 8-ball sayings, commands, strikes, reports, last-seen times, auto
 * responses, the unban queue and permitted and restricted tags. Methods that take an IDbCommand
 * reuse the caller's command and its connection, overwriting CommandText on each call. The others
 * open their own OleDbConnection from myconnstring and close it in finally. Text values go into
 * the SQL as quoted literals with single quotes doubled; only ModifyPriv and DeletePriv bind a
 * positional "?" parameter. Failures are rethrown as a plain Exception naming the operation, with
 * the provider error as the inner exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Management;

namespace xbot
{
    /// <summary>
    /// Every member is static; the empty public constructor creates an instance that holds no
    /// state.
    /// </summary>
    public class XbotData
    {
        public XbotData()
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Brien
        /// becomes O''Brien. A null input returns null, and string concatenation turns that null
        /// into an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Adds an unnamed parameter. With OLE DB, "?" placeholders bind by position, so the order
        /// of AddParameter calls must match the order of the "?" marks in CommandText. A null value
        /// is sent as DBNull.Value so the parameter carries a database null.
        /// </summary>
        private static void AddParameter(IDbCommand command, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        #region Users
        /// <summary>
        /// Inserts the account only when no row with that name exists; an existing account is left
        /// unchanged and no error is raised. A Priv of -1 selects the lowest level in tblPriv.
        /// Status, reason and a "yyyy-MM-dd HH:mm:ss" local-time stamp are written as text.
        /// </summary>
        public static void AddUser(IDbCommand DbCommand, string AccountName, int Priv, string Status, string Reason)
        {
            // The Replace calls run before the try block, so a null AccountName or Reason throws a
            // NullReferenceException that is not wrapped.
            AccountName = AccountName.Replace("'", "''");
            Reason = Reason.Replace("'", "''");
            // The empty test runs after escaping, which leaves an empty string empty, so the
            // default still applies.
            if (Reason == "")
                Reason = "Added to database.";
            try
            {
                DbCommand.CommandText = "select count(*) from tblUsers where accountname = '" + AccountName + "';";
                // Convert.ToInt32 accepts whatever numeric type the provider returns for count(*).
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());
                if (count == 0)
                {
                    if (Priv == -1)
                    {
                        // When tblPriv has no rows, Min returns a database null and the int cast
                        // throws; the catch below wraps that error.
                        DbCommand.CommandText = "Select Min(PrivLevel) from tblPriv;";
                        Priv = (int)DbCommand.ExecuteScalar();
                    }
                    // Priv goes in as an unquoted number, while the date is a formatted text
                    // literal. A null Status becomes '' through EscapeSql.
                    DbCommand.CommandText = "insert into tblUsers (accountname, priv, status, statusdate, statusreason) values('" + AccountName + "', " + Priv + ", '" + EscapeSql(Status) + "', '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Reason + "');";
                    DbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add user to database.", ex);
            }
        }

        /// <summary>
        /// Looks up the level for the rank description before checking for the account. An unknown
        /// description makes ExecuteScalar return null, the int cast throws, and nothing is
        /// inserted, even when the account already exists.
        /// </summary>
        public static void AddUser(IDbCommand DbCommand, string AccountName, string PrivDesc, string Status, string Reason)
        {
            AccountName = AccountName.Replace("'", "''");
            Reason = Reason.Replace("'", "''");
            if (Reason == "")
                Reason = "Added to database.";
            try
            {
                DbCommand.CommandText = "select privlevel from tblPriv where privdescription = '" + EscapeSql(PrivDesc) + "'";
                int Priv = (int)DbCommand.ExecuteScalar();

                DbCommand.CommandText = "select count(*) from tblUsers where accountname = '" + AccountName + "';";
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());
                if (count == 0)
                {
                    DbCommand.CommandText = "insert into tblUsers (accountname, priv, status, statusdate, statusreason) values('" + AccountName + "', " + Priv + ", '" + EscapeSql(Status) + "', '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Reason + "');";
                    DbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add user to database.", ex);
            }
        }

        /// <summary>
        /// The result of GetAppDirectory is used as-is with the file name appended, so it needs a
        /// trailing separator; for example C:\bot\ gives C:\bot\xbotdb.mdb.
        /// </summary>
        public static string myconnstring()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb";
        }

        /// <summary>
        /// PrivDesc is a rank description, not a level. An unknown description throws before any
        /// update runs. An account that does not exist updates no rows and raises no error. An
        /// empty reason becomes "No reason listed."
        /// </summary>
        public static void ModifyUser(IDbCommand DbCommand, string AccountName, string PrivDesc, string Status, string Reason)
        {
            AccountName = AccountName.Replace("'", "''");
            Reason = Reason.Replace("'", "''");
            if (Reason == "")
                Reason = "No reason listed.";
            try
            {
                DbCommand.CommandText = "select privlevel from tblPriv where privdescription = '" + EscapeSql(PrivDesc) + "'";
                // This lookup must succeed before the update is built; a failed lookup leaves the
                // user row untouched.
                int rank = (int)DbCommand.ExecuteScalar();

                // Rewrites rank, status and reason together and refreshes statusdate on every
                // call, even when the values are unchanged.
                DbCommand.CommandText = "update tblUsers set Priv = " + rank + ", Status = '" + EscapeSql(Status) + "', statusreason = '" + Reason + "', statusdate = '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where accountname = '" + AccountName + "';";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to modify user.", ex);
            }
        }

        /// <summary>
        /// Runs no existence check; an unknown account deletes zero rows and raises no error.
        /// </summary>
        public static void DeleteUser(IDbCommand DbCommand, string AccountName)
        {
            AccountName = AccountName.Replace("'", "''");
            try
            {
                DbCommand.CommandText = "delete from tblUsers where accountname = '" + AccountName + "';";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete user.", ex);
            }
        }
        #endregion

        #region Proxy Mods
        /// <summary>
        /// Opens a private connection for this one call. The row is inserted only when tblProxyMods
        /// has no row for the account; otherwise the call does nothing. Null Prefix, Kick, Strike
        /// or Ban values become empty literals through EscapeSql.
        /// </summary>
        public static void AddProxyMod(string AccountName, string Prefix, string Kick, string Strike, string Ban)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            AccountName = AccountName.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();

                mysql = "select count(*) from tblProxyMods where accountname = '" + AccountName + "';";
                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                // The result is cast straight to int, unlike the Convert.ToInt32 used by the
                // IDbCommand methods.
                int count = (int)cmd.ExecuteScalar();
                if (count == 0)
                {
                    mysql = "insert into tblProxyMods (accountname, prefix, kick, strike, ban) values('" + AccountName + "', '" + EscapeSql(Prefix) + "', '" + EscapeSql(Kick) + "', '" + EscapeSql(Strike) + "', '" + EscapeSql(Ban) + "');";
                    cmd = new OleDbCommand(mysql, myconnection);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add proxy mod to database.", ex);
            }
            finally
            {
                // Close runs whether or not Open succeeded; closing a connection that is not open
                // does nothing.
                myconnection.Close();
            }
        }

        /// <summary>
        /// Removes every tblProxyMods row whose account name matches; no match is not an error.
        /// </summary>
        public static void DeleteProxyMod(string AccountName)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            AccountName = AccountName.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();

                mysql = "delete from tblProxyMods where accountname = '" + AccountName + "';";
                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete proxy mod from database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }

        /// <summary>
        /// Matches on the account name and writes the same name back, so the key does not change.
        /// If no row matches, nothing changes and no error is raised.
        /// </summary>
        public static void ModifyProxyMod(string AccountName, string Prefix, string Kick, string Strike, string Ban)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            AccountName = AccountName.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();

                mysql = "update tblProxyMods set AccountName = '" + AccountName + "', Prefix = '" + EscapeSql(Prefix) + "', Kick = '" + EscapeSql(Kick) + "', Strike = '" + EscapeSql(Strike) + "', Ban = '" + EscapeSql(Ban) + "' where accountname = '" + AccountName + "';";
                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to modify proxy mod database info.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Returns one string[] per proxy-mod row, holding every column of "select *" in the
        /// table's column order, each converted with ToString. A database null therefore becomes an
        /// empty string. Callers must index the array by column position.
        /// </summary>
        public static ArrayList GetProxyMods()
        {
            ArrayList a = new ArrayList();
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            OleDbDataReader reader = null;
            try
            {
                OleDbCommand cmd = new OleDbCommand("Select * from tblProxyMods;", myconnection);
                myconnection.Open();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string[] s = new string[reader.FieldCount];
                    // Walks field indexes 0 through FieldCount-1, one for each array slot.
                    for (int i = 0; i <= reader.FieldCount - 1; i++)
                        s[i] = reader[i].ToString();
                    a.Add(s);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to fill proxy mod array list.", ex);
            }
            finally
            {
                // Closes the reader before its connection; the reader is still null if Open or
                // ExecuteReader failed.
                if (reader != null)
                    reader.Close();
                myconnection.Close();
            }
            return a;
        }
        #endregion

        #region Easter Eggs
        /// <summary>
        /// Get8BallSaying numbers rows from 1, so any value from 1 up to this count selects an
        /// existing saying.
        /// </summary>
        public static int Get8BallCount()
        {
            int counter = 0;
            string mysql = "";
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            try
            {
                myconnection.Open();
                mysql = "select count(*) from tbl8Ball;";

                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                counter = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to count the number of 8ball sayings.", ex);
            }
            finally
            {
                myconnection.Close();
            }
            return counter;
        }

        /// <summary>
        /// Reads every saying in the order the provider returns them, which is not fixed because
        /// the query has no ORDER BY. It keeps the one whose 1-based position equals SayingNumber.
        /// With rows A, B, C, a SayingNumber of 2 returns B. A value of 0, a negative value or one
        /// above the count returns an empty string.
        /// </summary>
        public static string Get8BallSaying(int SayingNumber)
        {
            string strSaying = "";
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            try
            {
                OleDbCommand cmd = new OleDbCommand("Select Saying from tbl8Ball;", myconnection);
                myconnection.Open();
                OleDbDataReader reader = cmd.ExecuteReader();
                int x = 1;
                while (reader.Read())
                {
                    // The loop does not stop at the match; it runs on to the last row, and later
                    // rows cannot match again because x only grows.
                    if (x == SayingNumber)
                        strSaying = reader["Saying"].ToString();
                    x++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get a 8ball saying.", ex);
            }
            finally
            {
                myconnection.Close();
            }
            return strSaying;
        }

        /// <summary>
        /// Performs no duplicate check, so the same saying can be stored more than once.
        /// </summary>
        public static void Add8BallSaying(string Saying)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            Saying = Saying.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();
                mysql = "insert into tbl8ball (Saying) values('" + Saying + "');";
                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add 8ball saying to database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }

        /// <summary>
        /// Deletes by exact text, so every stored copy of that saying is removed at once; text that
        /// is not present deletes nothing.
        /// </summary>
        public static void Delete8BallSaying(string Saying)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            Saying = Saying.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();
                mysql = "delete from tbl8Ball where Saying = '" + Saying + "';";
                OleDbCommand cmd = new OleDbCommand(mysql, myconnection);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete 8ball saying from database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }
        #endregion

        #region Privs

        /// <summary>
        /// This function gets the user's priv status based on the 
        /// Priv integer from the database.
        /// </summary>
        /// <param name="strAcct">The user's account.</param>
        /// <returns>The user's priv status in int form.</returns>
        public static int GetUserPriv(IDbCommand DbCommand, string strAcct)
        {
            // The escaping and the CommandText assignment run outside the try block, so a null
            // strAcct throws without the wrapper.
            strAcct = strAcct.Replace("'", "''");
            DbCommand.CommandText = "select Priv from tblUsers where AccountName = '" + strAcct + "';";

            int priv = -1;
            try
            {
                // For an unknown account ExecuteScalar returns null and the cast throws, so the -1
                // start value is never returned.
                priv = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get user rank from database.", ex);
            }
            return priv;
        }

        /// <summary>
        /// This function gets the integer priv level of a priv desc.
        /// </summary>
        /// <param name="PrivDesc">The user's priv in string form.</param>
        /// <returns>The priv level in int form.</returns>
        public static int GetPrivLevel(IDbCommand DbCommand, string PrivDesc)
        {
            // An unknown description makes the cast throw, which is wrapped and rethrown rather
            // than returned as -1.
            DbCommand.CommandText = "select PrivLevel from tblPriv where PrivDescription = '" + EscapeSql(PrivDesc) + "';";

            int priv = -1;
            try
            {
                priv = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get integer rank from database.", ex);
            }
            return priv;
        }

        /// <summary>
        /// This function gets an ArrayList of priv descriptions.
        /// </summary>
        /// <returns>ArrayList of Priv Descriptions</returns>
        public static ArrayList GetPrivDescriptions(IDbCommand DbCommand)
        {
            // Sorted by ascending PrivLevel, so index 0 holds the lowest rank's description.
            DbCommand.CommandText = "select PrivDescription from tblPriv order by PrivLevel;";

            IDataReader reader = null;
            ArrayList descArray = new ArrayList();
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                    descArray.Add(reader["PrivDescription"].ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to fill rank descriptions ArrayList from database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return descArray;
        }

        /// <summary>
        /// Inserts a command row with no duplicate check on CommandName. The bools are concatenated
        /// as "True" or "False", which Jet SQL reads as boolean literals. cmd, trigger and output
        /// go through EscapeSql, while helptext is escaped directly.
        /// </summary>
        public static void AddCommand(string cmd, int priv, string trigger, string output, string helptext, bool enabled, bool editable)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            // This Replace runs outside the try block, so a null helptext throws before the
            // connection opens.
            helptext = helptext.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();

                mysql = "insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('" + EscapeSql(cmd) + "', " + priv + ", " + enabled + ", '" + helptext + "', '" + EscapeSql(trigger) + "', '" + EscapeSql(output) + "', " + editable + ");";
                OleDbCommand myCommand = new OleDbCommand(mysql, myconnection);
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add Command to database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }

        /// <summary>
        /// Matches on CommandName and updates every other column; the name itself cannot be changed
        /// here. An unknown name updates no rows and raises no error.
        /// </summary>
        public static void ModifyCommand(string cmd, int priv, string trigger, string output, string helptext, bool enabled, bool editable)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            helptext = helptext.Replace("'", "''");
            try
            {
                string mysql = "";
                myconnection.Open();

                mysql = "update tblCommand set CommandLevel = " + priv + ", Enabled = " + enabled + ", CommandHelp = '" + helptext + "', TriggerType = '" + EscapeSql(trigger) + "', OutputType = '" + EscapeSql(output) + "', Configurable = " + editable + " where CommandName = '" + EscapeSql(cmd) + "';";
                OleDbCommand myCommand = new OleDbCommand(mysql, myconnection);
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to modify Command info in the database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
        }

        /// <summary>
        /// Deletes only a command marked Configurable = true and returns the number of rows
        /// removed. That is 0 for an unknown name or a non-configurable command. On failure it
        /// throws, so -1 is never returned.
        /// </summary>
        public static int DeleteCommand(string Cmd)
        {
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            int rowsaffected = -1;
            string strQuery = "";
            try
            {
                myconnection.Open();
                strQuery = "delete from tblCommand where CommandName = '" + EscapeSql(Cmd) + "' and Configurable = true;";
                OleDbCommand myCommand = new OleDbCommand(strQuery, myconnection);
                rowsaffected = myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete Command from the database.", ex);
            }
            finally
            {
                myconnection.Close();
            }
            return rowsaffected;
        }

        /// <summary>
        /// Inserts the rank only when no row has the same level; an existing level is left as it
        /// is. Whisper is stored as the number 0 or 1, which the GetGreeting overload that reads
        /// Whisper converts back through its Int16 fallback.
        /// </summary>
        public static void AddPriv(IDbCommand DbCommand, int PrivLevel, string PrivDesc, string Greeting, bool Whisper)
        {
            Greeting = Greeting.Replace("'", "''");
            int intWhisper = 0;
            if (Whisper)
                intWhisper = 1;
            try
            {
                DbCommand.CommandText = "select count(*) from tblPriv where privlevel = " + PrivLevel + ";";
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());
                if (count == 0)
                {
                    DbCommand.CommandText = "insert into tblPriv (privlevel, privdescription, PrivJoinMsg, Whisper) values(" + PrivLevel + ", '" + EscapeSql(PrivDesc) + "', '" + Greeting + "', " + intWhisper.ToString() + ");";
                    DbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add rank to database.", ex);
            }
        }

        /// <summary>
        /// Matches the row by the level passed as a string, bound as the value of the single "?"
        /// parameter; the description, greeting and whisper flag are written as literals. A level
        /// that is not present updates nothing.
        /// </summary>
        public static void ModifyPriv(IDbCommand DbCommand, string PrivLevel, string PrivDesc, string Greeting, bool Whisper)
        {
            Greeting = Greeting.Replace("'", "''");
            int intWhisper = 0;
            if (Whisper)
                intWhisper = 1;
            try
            {
                // The command is shared with other calls, so any leftover parameter is cleared
                // before the positional "?" is bound.
                DbCommand.Parameters.Clear();
                DbCommand.CommandText = "update tblPriv set privdescription = '" + EscapeSql(PrivDesc) + "', PrivJoinMsg = '" + Greeting + "', Whisper = " + intWhisper.ToString() + " where privlevel = ?;";
                AddParameter(DbCommand, PrivLevel);
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to modify rank in database.", ex);
            }
            finally
            {
                // Clearing again in finally keeps this parameter from riding along on later
                // text-only queries that reuse the same command.
                DbCommand.Parameters.Clear();
            }
        }

        /// <summary>
        /// Removes the rank row only; tblUsers rows that still point at this level are not touched
        /// here. Parameters are cleared before and after, for the same reason as in ModifyPriv.
        /// </summary>
        public static void DeletePriv(IDbCommand DbCommand, string PrivLevel)
        {
            try
            {
                DbCommand.Parameters.Clear();
                DbCommand.CommandText = "delete from tblPriv where privlevel = ?;";
                AddParameter(DbCommand, PrivLevel);
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete rank from database.", ex);
            }
            finally
            {
                DbCommand.Parameters.Clear();
            }
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Returns true when at least one tblUsers row has the account name. The Replace runs
        /// outside the try block, so a null name is not wrapped.
        /// </summary>
        public static bool IsAccountInDb(IDbCommand DbCommand, string AccountName)
        {
            bool result = false;
            AccountName = AccountName.Replace("'", "''");
            try
            {
                DbCommand.CommandText = "select count(*) from tblUsers where accountname = '" + AccountName + "';";
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());
                if (count > 0)
                    result = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to determine if account is already in the database.", ex);
            }
            return result;
        }

        /// <summary>
        /// An unknown account makes ExecuteScalar return null, and casting null to string returns
        /// null rather than "". A stored database null cannot be cast to string, so that case
        /// throws and is wrapped.
        /// </summary>
        public static string GetUserStatus(IDbCommand DbCommand, string strAcct)
        {
            DbCommand.CommandText = "select Status from tblUsers where AccountName = '" + EscapeSql(strAcct) + "';";

            string strStatus = "";
            try
            {
                strStatus = (string)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                // The message carries the account name as passed in, before escaping.
                throw new Exception("Failed to get the status for account " + strAcct + ".", ex);
            }
            return strStatus;
        }

        /// <summary>
        /// On an empty tblStrike, MAX yields a database null, the cast throws, and the error is
        /// rethrown; AddNewStrike handles that case differently.
        /// </summary>
        public static int GetMaxStrike(IDbCommand DbCommand)
        {
            DbCommand.CommandText = "SELECT MAX(StrikeNumber) as StrikeNumber from tblStrike;";

            int maxStrike = -1;
            try
            {
                maxStrike = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get max strike from the database.", ex);
            }
            return maxStrike;
        }

        /// <summary>
        /// Empties tblStrike entirely; it takes no filter.
        /// </summary>
        public static void DeleteAllStrikes(IDbCommand DbCommand)
        {
            try
            {
                DbCommand.CommandText = "delete from tblStrike;";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to delete all strikes from the strikes table.", ex);
            }
        }

        /// <summary>
        /// Appends a strike numbered one past the current highest. With strikes 1, 2 and 3 present,
        /// the new one is 4.
        /// </summary>
        public static void AddNewStrike(IDbCommand DbCommand, int StrikeDuration)
        {
            try
            {
                DbCommand.CommandText = "select Max(strikenumber) from tblStrike";
                int StrikeNumber = -1;
                try
                {
                    StrikeNumber = (int)DbCommand.ExecuteScalar();
                }
                catch { };
                // On an empty table the cast inside the inner try fails, the empty catch keeps -1,
                // and the clamp turns it into 0, so the first strike becomes 1. A maximum of 0 or
                // below also restarts at 1.
                if (StrikeNumber < 1)
                    StrikeNumber = 0;
                StrikeNumber++;

                DbCommand.CommandText = "insert into tblStrike (strikenumber, strikelength) values(" + StrikeNumber + ", " + StrikeDuration + ");";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add new strike to strike table.", ex);
            }
        }

        /// <summary>
        /// Changes the length of the strike with that number; an unknown number updates nothing and
        /// raises no error.
        /// </summary>
        public static void ModifyStrike(IDbCommand DbCommand, int StrikeNumber, int StrikeDuration)
        {
            try
            {
                DbCommand.CommandText = "update tblStrike set strikelength = " + StrikeDuration + " where strikenumber = " + StrikeNumber + ";";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to modify strike in strike table.", ex);
            }
        }

        /// <summary>
        /// Opens a private connection and returns true when at least one tblProxyMods row has the
        /// account name. The error message uses the unescaped name.
        /// </summary>
        public static bool IsProxyMod(string AccountName)
        {
            int intResult = -1;
            OleDbConnection myconnection = new OleDbConnection(myconnstring());
            try
            {
                OleDbCommand myCommand = new OleDbCommand("Select count(*) from tblProxyMods where AccountName = '" + EscapeSql(AccountName) + "';", myconnection);
                myconnection.Open();
                intResult = (int)myCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to determine if " + AccountName + " is a proxy mod.", ex);
            }
            finally
            {
                myconnection.Close();
            }
            return (intResult > 0);
        }

        /// <summary>
        /// A strike number with no row makes ExecuteScalar return null; the cast throws and the
        /// error is wrapped.
        /// </summary>
        public static int GetStrikeDuration(IDbCommand DbCommand, int strikenumber)
        {
            DbCommand.CommandText = "select strikelength from tblStrike where strikenumber = " + strikenumber.ToString() + ";";

            int StrikeDuration = -1;
            try
            {
                StrikeDuration = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get strike duration from database.", ex);
            }
            return StrikeDuration;
        }

        /// <summary>
        /// Returns account names whose strikestate is exactly 1; any other value, including null,
        /// is left out.
        /// </summary>
        public static ArrayList GetStrikeStateAccounts(IDbCommand DbCommand)
        {
            ArrayList a = new ArrayList();
            DbCommand.CommandText = "select AccountName from tblUsers where strikestate = 1;";
            IDataReader reader = null;
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    string strAcct = reader["AccountName"].ToString();
                    a.Add(strAcct);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get list of strike state accounts from database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return a;
        }

        /// <summary>
        /// Runs the same ordered query as GetPrivDescriptions and returns the same list; only the
        /// failure message differs.
        /// </summary>
        public static ArrayList GetAllPrivDesc(IDbCommand DbCommand)
        {
            ArrayList a = new ArrayList();
            DbCommand.CommandText = "select PrivDescription from tblPriv order by PrivLevel;";
            IDataReader reader = null;
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    string tmpPrivDesc = reader["PrivDescription"].ToString();
                    a.Add(tmpPrivDesc);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to fill ArrayList of rank descriptions.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return a;
        }

        /// <summary>
        /// An empty tblPriv yields a database null and the cast throws, so callers such as
        /// BotOwnerDbCheck fail when no ranks exist.
        /// </summary>
        public static int GetMaxPriv(IDbCommand DbCommand)
        {
            DbCommand.CommandText = "select Max(PrivLevel) from tblPriv;";
            int max = -1;
            try
            {
                max = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get max priv from the database.", ex);
            }
            return max;
        }

        /// <summary>
        /// Loads every level in ascending order, then returns the level that follows intPriv. With
        /// levels 0, 10, 50 and 100, an input of 10 gives 50. An input of 100 (the highest) or 20
        /// (not present) gives -1.
        /// </summary>
        public static int GetNextPrivLevel(IDbCommand DbCommand, int intPriv)
        {
            DbCommand.CommandText = "select PrivLevel from tblPriv order by PrivLevel;";

            IDataReader reader = null;
            ArrayList lstPrivs = new ArrayList();
            int tmpValue = -1;
            int returnValue = -1;
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    // GetInt32 requires the column to hold 32-bit integers; any other type throws
                    // and is wrapped below.
                    tmpValue = reader.GetInt32(reader.GetOrdinal("PrivLevel"));
                    lstPrivs.Add(tmpValue);
                }
                int intCounter = 0;
                foreach (int iPriv in lstPrivs)
                {
                    // The Count - 1 bound stops a match on the last element from reading past the
                    // end of the list.
                    if (intCounter < lstPrivs.Count - 1 && iPriv == intPriv)
                    {
                        returnValue = (int)lstPrivs[intCounter + 1];
                        break;
                    }
                    intCounter++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get the next highest priv level from the database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Mirror of GetNextPrivLevel. With levels 0, 10, 50 and 100, an input of 10 gives 0. An
        /// input of 0 (the lowest) or a level not present gives -1.
        /// </summary>
        public static int GetPreviousPrivLevel(IDbCommand DbCommand, int intPriv)
        {
            DbCommand.CommandText = "select PrivLevel from tblPriv order by PrivLevel;";

            IDataReader reader = null;
            ArrayList lstPrivs = new ArrayList();
            int tmpValue = -1;
            int returnValue = -1;
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    tmpValue = reader.GetInt32(reader.GetOrdinal("PrivLevel"));
                    lstPrivs.Add(tmpValue);
                }
                int intCounter = 0;
                foreach (int iPriv in lstPrivs)
                {
                    // Requiring intCounter > 0 keeps a match on the first element from reading
                    // index -1.
                    if (intCounter > 0 && iPriv == intPriv)
                    {
                        returnValue = (int)lstPrivs[intCounter - 1];
                        break;
                    }
                    intCounter++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get next lowest priv from the database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return returnValue;
        }


        /// <summary>
        /// An unknown level makes ExecuteScalar return null, which the string cast passes through,
        /// so the caller receives null rather than "".
        /// </summary>
        public static string GetPrivDesc(IDbCommand DbCommand, int PrivLevel)
        {
            DbCommand.CommandText = "select PrivDescription from tblPriv where PrivLevel = " + PrivLevel.ToString() + ";";

            string PrivDesc = "";
            try
            {
                PrivDesc = (string)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get priv description from the database.", ex);
            }
            return PrivDesc;
        }

        /// <summary>
        /// Makes sure the account exists at the highest rank level. A missing account is inserted
        /// with status "Normal" and reason "Bot Owner.". An existing one has only its priv raised,
        /// while its status and reason stay as they were.
        /// </summary>
        public static void BotOwnerDbCheck(IDbCommand DbCommand, string AccountName)
        {
            AccountName = AccountName.Replace("'", "''");
            try
            {
                DbCommand.CommandText = "select count(*) from tblUsers where accountname = '" + AccountName + "';";
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());

                if (count == 0)
                {
                    // GetMaxPriv overwrites CommandText on the shared command, which is why the
                    // insert text is assigned after this call. An empty tblPriv makes it throw,
                    // and that error is wrapped a second time.
                    int Priv = GetMaxPriv(DbCommand);
                    string Status = "Normal";
                    string Reason = "Bot Owner.";
                    DbCommand.CommandText = "insert into tblUsers (accountname, priv, status, statusdate, statusreason) values('" + AccountName + "', " + Priv + ", '" + Status + "', '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Reason + "');";
                    DbCommand.ExecuteNonQuery();
                }
                else
                {
                    // Same ordering as in the insert branch: the level is fetched first, then the
                    // update text replaces the query GetMaxPriv left on the command.
                    int Priv = GetMaxPriv(DbCommand);
                    DbCommand.CommandText = "UPDATE tblUsers SET priv = " + Priv.ToString() + " WHERE accountname = '" + AccountName + "';";
                    DbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Checking/Inserting bot owner into db failed.", ex);
            }
        }

        /// <summary>
        /// Calling ToString on the scalar turns a stored database null into "". An unknown level
        /// makes ExecuteScalar return null, so ToString throws a NullReferenceException, which is
        /// wrapped.
        /// </summary>
        public static string GetGreeting(IDbCommand DbCommand, int PrivLevel)
        {
            DbCommand.CommandText = "select PrivJoinMsg from tblPriv where PrivLevel = " + PrivLevel.ToString() + ";";

            string Greeting = "";
            try
            {
                Greeting = DbCommand.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get Greeting from database.", ex);
            }
            return Greeting;
        }

        /// <summary>
        /// This function will return the priv greeting using the Datareader
        /// to also get the whisper boolean value.
        /// </summary>
        /// <param name="AccountName">The user's account.</param>
        /// <param name="Whisper">Boolean indicating whether to whisper greeting or not.</param>
        /// <returns>The greeting message string.</returns>
        public static string GetGreeting(IDbCommand DbCommand, string AccountName, out bool Whisper)
        {
            AccountName = AccountName.Replace("'", "''");
            DbCommand.CommandText = "SELECT tblPriv.PrivJoinMsg, tblPriv.Whisper FROM tblPriv INNER JOIN tblUsers ON tblPriv.PrivLevel = tblUsers.priv WHERE (((tblUsers.accountname)='" + AccountName + "'));";

            string Greeting = "";
            // With no matching user or rank row, the method returns an empty greeting and Whisper
            // stays true.
            Whisper = true;
            IDataReader reader = null;
            try
            {
                reader = DbCommand.ExecuteReader();
                // If the join yields more than one row, the last row's values win.
                while (reader.Read())
                {
                    Greeting = reader["PrivJoinMsg"].ToString();
                    try
                    {
                        // Reads Whisper as a boolean first; when the column is not stored as one,
                        // the fallback below reads it as a 16-bit integer and treats any nonzero
                        // value as true.
                        Whisper = reader.GetBoolean(reader.GetOrdinal("Whisper"));
                    }
                    catch
                    {
                        Whisper = Convert.ToBoolean(reader.GetInt16(reader.GetOrdinal("Whisper")));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get Greeting from database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return Greeting;
        }
        #endregion

        #region Report
        /// <summary>
        /// Each call adds a new row with no duplicate check. The reported account fills the first
        /// column and the reporter the second, which is the reverse of the argument order. The date
        /// is stored as "yyyy-MM-dd HH:mm:ss" text.
        /// </summary>
        public static void AddReport(IDbCommand DbCommand, string ReporterAccount, string ReportedAccount, string ReportReason)
        {
            ReporterAccount = ReporterAccount.Replace("'", "''");
            ReportedAccount = ReportedAccount.Replace("'", "''");
            ReportReason = ReportReason.Replace("'", "''");
            DbCommand.CommandText = "insert into tblReport (ReportedAccount, ReportingAccount, Reason, ReportDate) values('" + ReportedAccount + "', '" + ReporterAccount + "', '" + ReportReason + "', '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');";

            try
            {
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to add report to database.", ex);
            }
        }

        /// <summary>
        /// Formats each report on the reported account as "date: reason (By: reporter)"; for
        /// example, reason "spam" from acct1 becomes "&lt;date&gt;: spam (By: acct1)". An account
        /// with no reports yields an empty list.
        /// </summary>
        public static ArrayList GetAllReports(IDbCommand DbCommand, string AccountName)
        {
            AccountName = AccountName.Replace("'", "''");
            ArrayList a = new ArrayList();
            DbCommand.CommandText = "select * from tblReport where ReportedAccount = '" + AccountName + "';";
            IDataReader reader = null;
            try
            {
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    string strReportingAccount = reader["ReportingAccount"].ToString();
                    string strDate = reader["ReportDate"].ToString();
                    string strReason = reader["Reason"].ToString();
                    a.Add(strDate + ": " + strReason + " (By: " + strReportingAccount + ")");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get reports from database.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return a;
        }
        #endregion

        #region Last Seen
        /// <summary>
        /// Stamps lastseen with the current local time as text; an unknown account updates nothing
        /// and raises no error.
        /// </summary>
        public static void UpdateLastSeen(IDbCommand DbCommand, string AccountName)
        {
            AccountName = AccountName.Replace("'", "''");
            DbCommand.CommandText = "update tblUsers set lastseen = '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where AccountName = '" + AccountName + "';";

            try
            {
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to update the last seen date.", ex);
            }
        }
        #endregion

        #region Auto Responses
        /// <summary>
        /// Builds an AutoResponse for each row whose enabled value is nonzero, taking the trigger
        /// from the keyword column. Whisper uses the same boolean-then-Int16 fallback as
        /// GetGreeting.
        /// </summary>
        public static System.Collections.ArrayList GetAutoResponses(IDbCommand DbCommand)
        {
            System.Collections.ArrayList responses = new System.Collections.ArrayList();
            System.Data.IDataReader reader = null;
            try
            {
                DbCommand.CommandText = "select keyword, whisper, message, command, enabled from tblAutoResponses where enabled <> 0;";
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    AutoResponse ar = new AutoResponse();
                    ar.Trigger = reader["keyword"].ToString();
                    try
                    {
                        ar.Whisper = reader.GetBoolean(reader.GetOrdinal("whisper"));
                    }
                    catch
                    {
                        ar.Whisper = Convert.ToBoolean(reader.GetInt16(reader.GetOrdinal("whisper")));
                    }
                    ar.Message = reader["message"].ToString();
                    ar.Command = reader["command"].ToString();
                    responses.Add(ar);
                }
                // Returning from inside the try block still runs the finally block, so the reader
                // is closed before the list reaches the caller.
                return responses;
            }
            catch (Exception ex)
            {
                throw new Exception("Could not load AutoResponse keyword list.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
        #endregion

        #region Unban
        /// <summary>
        /// Works as a read-and-clear queue: it collects every account name in tblUnban, then
        /// deletes all rows, so each name is handed out once. If reading fails, the delete is
        /// skipped.
        /// </summary>
        public static ArrayList GetUnbanAccounts(IDbCommand DbCommand)
        {
            ArrayList a = new ArrayList();

            IDataReader reader = null;
            try
            {
                DbCommand.CommandText = "select * from tblUnban;";
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                    a.Add(reader["AccountName"].ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Error retreving list of accounts from Unban table.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            // The finally block above has already closed the reader, so the shared command is free
            // to run the delete.
            try
            {
                DbCommand.CommandText = "delete from tblUnban;";
                DbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Error deleting accounts from Unban table.", ex);
            }
            return a;
        }

        /// <summary>
        /// Reports whether any unban rows were waiting and clears them. Unlike GetUnbanAccounts,
        /// the names are discarded.
        /// </summary>
        public static bool CheckForUnban(IDbCommand DbCommand)
        {
            bool result = false;
            try
            {
                DbCommand.CommandText = "select count(*) from tblUnban;";
                int count = Convert.ToInt32(DbCommand.ExecuteScalar());
                if (count > 0)
                {
                    DbCommand.CommandText = "delete from tblUnban;";
                    DbCommand.ExecuteNonQuery();
                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Check for unban failed.", ex);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Returns 0 for an unknown account or any query failure, because the empty catch swallows
        /// every error. A null name still throws, since the Replace runs before the try block.
        /// </summary>
        public static int GetUserId(IDbCommand DbCommand, string AccountName)
        {
            AccountName = AccountName.Replace("'", "''");
            DbCommand.CommandText = "select userid from tblUsers where accountname = '" + AccountName + "';";
            int result = 0;
            try
            {
                result = (int)DbCommand.ExecuteScalar();
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Runs the same Min query AddUser uses when Priv is -1; an empty tblPriv makes the cast
        /// throw, and the error is wrapped.
        /// </summary>
        public static int GetLowestRankNumber(IDbCommand DbCommand)
        {
            int result = -1;

            DbCommand.CommandText = "select Min(PrivLevel) from tblPriv;";
            try
            {
                result = (int)DbCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to determine lowest rank.", ex);
            }

            return result;
        }

        #region Permitted Tags

        /// <summary>
        /// Builds a PermittedTag from each enabled row of tblPermittedTags, in the same shape and
        /// with the same whisper fallback as GetAutoResponses.
        /// </summary>
        public static ArrayList GetPermittedTags(IDbCommand DbCommand)
        {
            ArrayList tags = new ArrayList();
            IDataReader reader = null;
            try
            {
                DbCommand.CommandText = "select keyword, whisper, message, command, enabled from tblPermittedTags where enabled <> 0;";
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    PermittedTag tag = new PermittedTag();
                    tag.Trigger = reader["keyword"].ToString();
                    try
                    {
                        tag.Whisper = reader.GetBoolean(reader.GetOrdinal("whisper"));
                    }
                    catch
                    {
                        tag.Whisper = Convert.ToBoolean(reader.GetInt16(reader.GetOrdinal("whisper")));
                    }
                    tag.Message = reader["message"].ToString();
                    tag.Command = reader["command"].ToString();
                    tags.Add(tag);
                }
                return tags;
            }
            catch (Exception ex)
            {
                throw new Exception("Could not load permitted tags keyword list.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion

        #region Restricted Tags

        /// <summary>
        /// Builds a RestrictedTag from each enabled row of tblRestrictedTags, in the same shape and
        /// with the same whisper fallback as GetAutoResponses.
        /// </summary>
        public static ArrayList GetRestrictedTags(IDbCommand DbCommand)
        {
            ArrayList tags = new ArrayList();
            IDataReader reader = null;
            try
            {
                DbCommand.CommandText = "select keyword, whisper, message, command, enabled from tblRestrictedTags where enabled <> 0;";
                reader = DbCommand.ExecuteReader();
                while (reader.Read())
                {
                    RestrictedTag tag = new RestrictedTag();
                    tag.Trigger = reader["keyword"].ToString();
                    try
                    {
                        tag.Whisper = reader.GetBoolean(reader.GetOrdinal("whisper"));
                    }
                    catch
                    {
                        tag.Whisper = Convert.ToBoolean(reader.GetInt16(reader.GetOrdinal("whisper")));
                    }
                    tag.Message = reader["message"].ToString();
                    tag.Command = reader["command"].ToString();
                    tags.Add(tag);
                }
                return tags;
            }
            catch (Exception ex)
            {
                throw new Exception("Could not load restricted tags keyword list.", ex);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        #endregion

    }
}
