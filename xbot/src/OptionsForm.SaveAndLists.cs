/*
 * Builds the bot's settings from this options dialog and runs the lists the dialog edits.
 * btnSave_Click copies every control into a new XbotConfig, turning minute and second boxes into
 * milliseconds and putting fixed defaults in place of some unreadable numbers, then calls Save and
 * closes. An exception that reaches its outer catch shows a message and leaves the dialog open.
 * The other handlers fill and edit list views for users, proxy mods, 8-ball sayings, commands,
 * rank levels and strikes. Users, ranks and strikes reuse the form's m_cmd by resetting its
 * CommandText, while the proxy, saying and command lists open their own OleDbConnection from
 * XbotData.myconnstring(); after each add, modify or delete the affected list is reloaded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace xbot
{
    public partial class OptionsForm : Form
    {
        //events

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Every setting is copied from the controls into this new object, and nothing is saved
            // unless the block reaches myconfig.Save() with no exception escaping to the outer
            // catch.
            XbotConfig myconfig = new XbotConfig();

            // Conversions without their own try, such as the port box, throw into the catch at the
            // end, which shows the message and skips both Save and Close so the user can correct
            // the field.
            try
            {
                myconfig.AccountName = txtAcctName.Text;
                myconfig.AccountPassword = txtAcctPwd.Text;
                myconfig.ConnectionIP = txtConnectIP.Text;
                // Empty or non-numeric port text makes Convert.ToInt32 throw FormatException,
                // which abandons the whole save.
                myconfig.ConnectionPort = Convert.ToInt32(txtConnectPort.Text);
                myconfig.HomeChannel = txtHomeChannel.Text;
                myconfig.LogFileName = txtLogFileName.Text;
                myconfig.LogPath = txtLogPath.Text;

                myconfig.CaptureIP = chkCaptureIP.Checked;
                myconfig.LoggingEnabled = chkLoggingEnabled.Checked;
                myconfig.Moderate = chkModerate.Checked;
                myconfig.ShowJoinMessages = chkShowJoinMessages.Checked;
                myconfig.AutoPopUpWhisper = chkAutoPopUpWhisper.Checked;
                myconfig.CheckBotMailOnJoin = chkBotMailOnJoin.Checked;
                myconfig.PasswordOverride = txtPasswordOverride.Text;

                myconfig.TagBanEnabled = chkTagBan.Checked;
                // Only a checked Permit radio gives false; any other state, including neither
                // radio checked, stores restrict mode as true.
                if (rdoPermitTags.Checked == true) myconfig.TagBanRestrictMode = false;
                else myconfig.TagBanRestrictMode = true;

                try
                {
                    // The box takes minutes and the config stores milliseconds, so 5 becomes
                    // 300000. Text that is not a number falls back to 300000, which is 5 minutes.
                    myconfig.CaptureIPInterval = Convert.ToInt32(txtCaptureInterval.Text) * 60000;
                }
                catch
                {
                    myconfig.CaptureIPInterval = 300000;
                }

                myconfig.PageWaveFile = txtPageWaveFileLocation.Text;

                // Only a checked Play Once radio turns repeat off; every other state stores true.
                if (rdoPagePlayOnce.Checked == true) myconfig.PageRepeat = false;
                else myconfig.PageRepeat = true;

                // Seconds become milliseconds, so 30 becomes 30000. This conversion has no
                // fallback, so bad text here ends the save even when Play Once is chosen and
                // rdoPagePlayOnce_Click has disabled the box.
                myconfig.PageRepeatInterval = Convert.ToInt32(txtPageInterval.Text) * 1000;
                myconfig.PageStartEnabled = chkPageStartupEnabled.Checked;
                myconfig.CommandPrefix = txtCommandPrefix.Text;
                // The bot is enabled exactly when the rdoMod radio is checked.
                myconfig.BotEnabled = rdoMod.Checked;
                myconfig.ModerateByProxy = chkProxy.Checked;
                try
                {
                    // Minutes become milliseconds, so 30 becomes 1800000; text that is not a
                    // number falls back to that same 30 minutes.
                    myconfig.StrikeCheckInterval = Convert.ToInt32(txtStrikeCheckInterval.Text) * 60000;
                }
                catch
                {
                    myconfig.StrikeCheckInterval = 1800000;
                }

                // A typed 0 parses without error and is replaced here by 600000, ten minutes, a
                // different default from the 30-minute fallback above; negative values are not
                // changed.
                if (myconfig.StrikeCheckInterval == 0) myconfig.StrikeCheckInterval = 600000;

                //output fields
                myconfig.IncludeTimestamp = chkTimestamp.Checked;
                // An empty font name is saved as "Arial" instead.
                if (txtFontName.Text != "") myconfig.FontName = txtFontName.Text;
                else myconfig.FontName = "Arial";
                try
                {
                    // The text is parsed as a decimal and narrowed to float, so "10.5" gives
                    // 10.5f; anything Convert.ToDecimal rejects gives size 10.
                    myconfig.FontSize = (float)Convert.ToDecimal(txtFontSize.Text);
                }
                catch
                {
                    myconfig.FontSize = 10;
                }

                //db
                myconfig.MySQLIp = txtMySQLIp.Text;
                // These MySQL fields are stored whichever database radio is chosen.
                myconfig.MySQLDb = txtMySQLDb.Text;
                myconfig.MySQLUser = txtMySQLUser.Text;
                myconfig.MySQLPassword = txtMySQLPassword.Text;

                // The radios are tested in order, and when none is checked the type still falls
                // back to "Local".
                if (rdoLocalDb.Checked) myconfig.DatabaseType = "Local";
                else if (rdoMySqlDb.Checked) myconfig.DatabaseType = "MySQL";
                else if (rdoSqlServerDb.Checked) myconfig.DatabaseType = "SqlServer";
                else myconfig.DatabaseType = "Local";

                //advanced
                myconfig.Debug = chkDebug.Checked;
                myconfig.GreetingsEnabled = chkGreetings.Checked;
                myconfig.LockoutEnabled = chkLockoutEnabled.Checked;
                // Only the kick radio yields "KICK"; every other state stores "BAN".
                if (rdoLockoutKick.Checked) myconfig.LockoutMethod = "KICK";
                else myconfig.LockoutMethod = "BAN";
                myconfig.LockoutMessage = txtLockoutMessage.Text;

                try
                {
                    // With no rank to choose, LockoutRank keeps whatever value the new XbotConfig
                    // started with; a failed lookup of a chosen rank ends the save.
                    myconfig.LockoutRank = XbotData.GetPrivLevel(this.m_cmd, cboLockoutPriv.Text);
                }
                catch (Exception ex)
                {
                    if (cboLockoutPriv.Text != "")
                        throw new Exception("Failed to look up the lockout rank.", ex);
                }

                // Each Lock flag is copied straight from its own checkbox.
                myconfig.LockCHAT = chkLockCHAT.Checked;
                myconfig.LockD2XP = chkLockD2XP.Checked;
                myconfig.LockDSHR = chkLockDSHR.Checked;
                myconfig.LockD2DV = chkLockD2DV.Checked;
                myconfig.LockSEXP = chkLockSEXP.Checked;
                myconfig.LockSTAR = chkLockSTAR.Checked;
                myconfig.LockSSHR = chkLockSSHR.Checked;
                myconfig.LockWAR3 = chkLockWAR3.Checked;
                myconfig.LockDRTL = chkLockDRTL.Checked;
                myconfig.LockJSTR = chkLockJSTR.Checked;
                myconfig.LockW2BN = chkLockW2BN.Checked;
                myconfig.RegistrationUnbanEnabled = chkUnbanScanEnable.Checked;

                try
                {
                    // This box is multiplied by 60, not 60000 as the other minute boxes are, so 5
                    // stores 300. A result of zero or below, or text that does not parse, stores
                    // 60.
                    myconfig.RegistrationUnbanScanInterval = Convert.ToInt32(txtUnbanScanInterval.Text) * 60;
                    if (myconfig.RegistrationUnbanScanInterval <= 0) myconfig.RegistrationUnbanScanInterval = 60;
                }
                catch
                {
                    myconfig.RegistrationUnbanScanInterval = 60;
                }

                try
                {
                    // With no rank to choose, ClientLockPrivLevel keeps the value the new
                    // XbotConfig started with; a failed lookup of a chosen rank ends the save.
                    myconfig.ClientLockPrivLevel = XbotData.GetPrivLevel(this.m_cmd, cboLockRank.Text);
                }
                catch (Exception ex)
                {
                    if (cboLockRank.Text != "")
                        throw new Exception("Failed to look up the client lock rank.", ex);
                }

                // The same pattern as the lockout method: only rdoLockKick gives "KICK", and
                // anything else gives "BAN".
                if (rdoLockKick.Checked) myconfig.ClientLockMethod = "KICK";
                else myconfig.ClientLockMethod = "BAN";
                myconfig.ClientLockMessage = txtLockMessage.Text;

                myconfig.AutoConnectOnLaunch = chkAutoConnectOnLaunch.Checked;
                myconfig.AutoClearAcctHistoryCheckBox = chkAutoClearAcctHistoryCheckBox.Checked;
                myconfig.LimitChatDisplay = chkLimitChatDisplay.Checked;
                try
                {
                    // The line count is stored as typed with no range check; only text that fails
                    // to parse falls back to 1000.
                    myconfig.ChatDisplayLines = Convert.ToInt32(txtChatDisplayLines.Text);
                }
                catch
                {
                    myconfig.ChatDisplayLines = 1000;
                }

                myconfig.IntervalLoggingEnabled = chkIntervalLoggingEnabled.Checked;

                // The combo's displayed text is what is stored, not its selected index.
                myconfig.TagBanAction = cboTagBanAction.Text;
                myconfig.TagBanMessage = txtTagBanMessage.Text;

                // Close runs only if Save returns normally; an exception from Save goes to the
                // catch below and the dialog stays open.
                myconfig.Save();
                this.Close();
            }
            catch (Exception ex)
            {
                // Only the top message is shown, so for the rank lookups the user sees the wrapper
                // text and not the cause inside it.
                MessageBox.Show(ex.Message.ToString());
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // No config is built, so settings edits are dropped. Changes made through the list
            // tabs have already gone to the database through XbotData and the sub-dialogs.
            this.Close();
        }

        private void chkCaptureIP_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rdoPagePlayOnce_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rdoPageRepeat_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkPageStartupEnabled_CheckedChanged(object sender, EventArgs e)
        {

        }

        
        /// <summary>
        /// Acts only when the radio was not already checked: it sets both radios by hand and
        /// disables the interval box, since a page that plays once has no repeat interval.
        /// </summary>
        private void rdoPagePlayOnce_Click(object sender, EventArgs e)
        {
            if (rdoPagePlayOnce.Checked == false)
            {
                rdoPagePlayOnce.Checked = true;
                rdoPageRepeat.Checked = false;
                txtPageInterval.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors rdoPagePlayOnce_Click: selects repeat, clears play-once and re-enables the
        /// interval box.
        /// </summary>
        private void rdoPageRepeat_Click(object sender, EventArgs e)
        {
            if (rdoPageRepeat.Checked == false)
            {
                rdoPagePlayOnce.Checked = false;
                rdoPageRepeat.Checked = true;
                txtPageInterval.Enabled = true;
            }
        }
        private void chkPageStartupEnabled_Click(object sender, EventArgs e)
        {

        }

        private void btnPageBrowse_Click(object sender, EventArgs e)
        {

            OpenFileDialog fd = new OpenFileDialog();
            fd.InitialDirectory = @"c:\";
            fd.Filter = "wav files (*.wav)|*.wav";
            fd.FilterIndex = 1;
            // The dialog result is not read; a new dialog's FileName is empty, so the check below
            // is what tells a cancel from a chosen file.
            fd.ShowDialog();
            if (fd.FileName != "")
            {
                try
                {
                    txtPageWaveFileLocation.Text = fd.FileName;
                }
                catch
                {
                    txtPageWaveFileLocation.Text = "error";
                }
            }
        }


        /// <summary>
        /// Runs the given SQL on the shared m_cmd, overwriting its CommandText, and reads fields by
        /// name, so the query must return accountname, privdescription, status and statusdate.
        /// colStrings is sized by FieldCount; update_listview's query returns five fields, so slots
        /// 1 to 4 fit and slot 0 is never filled.
        /// </summary>
        private void fill_list(string strSQLCommand)
        {
            // The list is emptied first, so a failed query leaves it blank rather than showing
            // stale rows.
            this.listView1.Items.Clear();
            this.listView1.BeginUpdate();

            try
            {
                //grap command text and execute it
                m_cmd.CommandText = strSQLCommand;
                IDataReader myreader = m_cmd.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myreader.FieldCount];

                //do for each returned row
                while (myreader.Read())
                {
                    //grab the fields from the returned rows.  
                    //modify this if you want to concatenate more columns

                    colStrings[1] = myreader["accountname"].ToString();
                    colStrings[2] = myreader["privdescription"].ToString();
                    string status = myreader["status"].ToString();
                    // A status shorter than three characters is shown as a strike count, so "2"
                    // shows as "Strike 2"; longer status text is shown unchanged.
                    if (status.Length < 3) colStrings[3] = "Strike " + status;
                    else colStrings[3] = status;
                    colStrings[4] = myreader["statusdate"].ToString();
                    //
                    //create a displayable list object.  0 is the key field, hidden.
                    //1 is the first column to display.

                    ListViewItem myItem = new ListViewItem(colStrings[1]);
                    myItem.SubItems.Add(colStrings[2]);
                    myItem.SubItems.Add(colStrings[3]);
                    myItem.SubItems.Add(colStrings[4]);

                    // The item's text is the account name, which btnModifyUser_Click and
                    // btnDeleteUser_Click read back as the key.
                    this.listView1.Items.AddRange(new ListViewItem[] { myItem });
                }

                //list count
                this.lblRecords.Text = this.listView1.Items.Count.ToString();

                myreader.Close();

            }
            catch (Exception err)
            {
                // EndUpdate below sits outside the try, so it runs after this message too and the
                // view is not left suspended.
                MessageBox.Show(err.Message.ToString());
            }
            //Update the index as the number to also display.
            this.listView1.EndUpdate();
        }

        /// <summary>
        /// Only the three filter labels change here; the list keeps its old rows until
        /// update_listview runs, and that method builds its LIKE patterns from these labels.
        /// </summary>
        private void btnFilterUsers_Click(object sender, EventArgs e)
        {
            UserFilter myform = new UserFilter();
            myform.ShowDialog();
            this.lblAcctFilter.Text = myform.AcctFilter;
            this.lblPrivFilter.Text = myform.PrivFilter;
            this.lblStatusFilter.Text = myform.StatusFilter;
        }

        private void btnReloadUsers_Click(object sender, EventArgs e)
        {
            update_listview();
        }

        private void btnAddUsers_Click(object sender, EventArgs e)
        {
            // The dialog gets the form's m_cmd, and the user list is reloaded after the dialog
            // closes whether or not an account was added.
            AddAccount myform = new AddAccount(this.m_cmd);
            myform.ShowDialog();
            update_listview();
        }

        private void btnModifyUser_Click(object sender, EventArgs e)
        {
            try
            {
                // One modal ModifyAccount opens per selected row in turn, keyed by the row's
                // account name. An exception from any of them stops the rest, skips the reload and
                // lands in the message box.
                foreach (ListViewItem item in this.listView1.SelectedItems)
                {
                    ModifyAccount myform = new ModifyAccount(this.m_cmd, item.Text);
                    myform.ShowDialog();
                }
                update_listview();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void update_listview()
        {
            string strSQLCommand = "";
            // Single quotes in each filter are doubled so the pattern stays inside its SQL
            // literal, so O'Neil becomes O''Neil. A NULL never matches LIKE, so with the rank
            // filter at "%" users whose priv has no tblPriv row are let through by name.
            strSQLCommand = "SELECT tblUsers.id, tblUsers.accountname, tblPriv.PrivDescription, tblUsers.status, tblUsers.statusdate FROM tblUsers LEFT OUTER JOIN tblPriv ON tblUsers.priv = tblPriv.PrivLevel WHERE (((tblUsers.accountname) Like '" + this.lblAcctFilter.Text.Replace("'", "''") + "') AND ((tblPriv.PrivDescription) like '" + this.lblPrivFilter.Text.Replace("'", "''") + "'" + (this.lblPrivFilter.Text == "%" ? " or tblPriv.PrivDescription is null" : "") + ") AND ((tblUsers.status) Like '" + this.lblStatusFilter.Text.Replace("'", "''") + "')) order by tblUsers.accountname;";
            // The five selected fields match what fill_list reads by name.
            fill_list(strSQLCommand);
        }

        private void btnDeleteUser_Click(object sender, EventArgs e)
        {

            string strMsg = "";
            string strAcctName = "";

            // With nothing selected this message shows and the loop below has nothing to visit.
            if (this.listView1.SelectedItems.Count == 0)
                MessageBox.Show("No account was selected!");
            foreach (ListViewItem item in this.listView1.SelectedItems)
            {
                strAcctName = item.Text;
                // The first else below pairs with the confirm check and deletes without asking;
                // the second pairs with this empty-name check.
                if (strAcctName != "")
                    if (this.chkUserNoConfirm.Checked == false)
                    {
                        strMsg = "Are you sure you want to delete " + strAcctName + "?";
                        string strCaption = "Delete selected user";
                        MessageBoxButtons mBtn = MessageBoxButtons.YesNo;
                        // Answering No skips only this account, and any further selected accounts
                        // are still asked about.
                        DialogResult result = MessageBox.Show(this, strMsg, strCaption, mBtn);
                        if (result == DialogResult.Yes)
                        {
                            XbotData.DeleteUser(this.m_cmd, strAcctName);
                        }
                    }
                    else
                    {
                        XbotData.DeleteUser(this.m_cmd, strAcctName);

                    } else
                    {
                        MessageBox.Show("No account was selected!");
                    }
                    update_listview();
            }
        }

        /// <summary>
        /// Unlike fill_list, this opens its own connection and copies every field by position.
        /// Fields 0 to 4 are shown, so the query must return at least five columns.
        /// </summary>
        private void fill_proxy_list(string strSQLCommand)
        {
            //connection string
            OleDbConnection conn = new OleDbConnection(xbot.XbotData.myconnstring());



            lvProxy.BeginUpdate();
            lvProxy.Items.Clear();

            ListViewItem myItem;

            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQLCommand, conn);

                // The connection is opened inside the try, so a failure to open also ends in the
                // message box below, and EndUpdate still runs after it.
                conn.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myReader.FieldCount];

                //do for each array element 
                while (myReader.Read())
                {
                    for (int i = 0; i <= myReader.FieldCount - 1; i++) colStrings[i] = myReader[i].ToString();

                    myItem = new ListViewItem(colStrings[0]);
                    myItem.SubItems.Add(colStrings[1]);
                    myItem.SubItems.Add(colStrings[2]);
                    myItem.SubItems.Add(colStrings[3]);
                    myItem.SubItems.Add(colStrings[4]);
                    this.lvProxy.Items.AddRange(new ListViewItem[] { myItem });
                }

                myReader.Close();
                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            //update index
            this.lvProxy.EndUpdate();
        }
        private void btnProxyAdd_Click(object sender, EventArgs e)
        {
            AddProxyMod myform = new AddProxyMod();
            myform.ShowDialog();
            // The proxy list is reloaded in account-name order after the dialog closes, whatever
            // the dialog did.
            fill_proxy_list("select * from tblProxyMods order by accountname;");
        }

        private void btnProxyDelete_Click(object sender, EventArgs e)
        {
            string strMsg = "";
            string strAcctName = "";

            // With several rows selected, the loop leaves the last one's text, so only that one
            // account is offered for deletion.
            foreach (ListViewItem item in this.lvProxy.SelectedItems)
                strAcctName = item.Text;

            if (strAcctName != "")
            {
                strMsg = "Are you sure you want to delete " + strAcctName + "?";
                string strCaption = "Delete selected Proxy Mod";
                MessageBoxButtons mBtn = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(this, strMsg, strCaption, mBtn);
                if (result == DialogResult.Yes)
                {
                    // DeleteProxyMod is given only the account name, not m_cmd, and the list is
                    // reloaded only when the user answers Yes.
                    XbotData.DeleteProxyMod(strAcctName);
                    fill_proxy_list("select * from tblProxyMods order by accountname;");
                }
            }
            else
            {
                MessageBox.Show("No account was selected!");
            }
        }

        private void btnProxyModify_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvProxy.SelectedItems)
            {
                // Each selected proxy opens its own modal dialog with the shared m_cmd; the list
                // is reloaded once after the last dialog.
                ModifyProxyMod myform = new ModifyProxyMod(this.m_cmd, item.Text);
                myform.ShowDialog();
            }
            fill_proxy_list("select * from tblProxyMods order by accountname;");
        }

        private void tab8Ball_Click(object sender, EventArgs e)
        {

        }

        ////   ball 8
        private void fill_8ball_list()
        {
            // Only field 0 of each tbl8Ball row is shown, and that text is what
            // btnDeleteSaying_Click passes back to delete the saying.
            string strSQLCommand;
            strSQLCommand = "select * from tbl8Ball;";

            //connection string
            OleDbConnection conn = new OleDbConnection(xbot.XbotData.myconnstring());

            this.lv8Ball.BeginUpdate();
            this.lv8Ball.Items.Clear();

            ListViewItem myItem;
            
            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQLCommand, conn);

                conn.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myReader.FieldCount];

                //do for each array element 
                while (myReader.Read())
                {
                    for (int i = 0; i <= myReader.FieldCount - 1; i++) colStrings[i] = myReader[i].ToString();

                    myItem = new ListViewItem(colStrings[0]);

                    this.lv8Ball.Items.AddRange(new ListViewItem[] { myItem });
                }

                myReader.Close();
                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            //update index
            this.lv8Ball.EndUpdate();
        }

        /// <summary>
        /// The text goes to Add8BallSaying without a check here. The box is cleared only after the
        /// reload, so an exception thrown before that point leaves the text in place.
        /// </summary>
        private void btnAddNewSaying_Click(object sender, EventArgs e)
        {
            XbotData.Add8BallSaying(this.txtSaying.Text);
            fill_8ball_list();
            this.txtSaying.Text = "";
        }

        private void btnDeleteSaying_Click(object sender, EventArgs e)
        {
            string strMsg = "";
            string strSaying = "";

            // The last selected row's text is kept, so deleting acts on one saying identified by
            // its text, not by an id.
            foreach (ListViewItem item in this.lv8Ball.SelectedItems)
                strSaying = item.Text;

            if (this.lv8Ball.SelectedItems.Count != 0)
            {
                strMsg = "Are you sure you want to delete saying:\r\n" + strSaying + " ?";
                string strCaption = "Delete selected Saying";
                MessageBoxButtons mBtn = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(this, strMsg, strCaption, mBtn);
                if (result == DialogResult.Yes)
                {
                    XbotData.Delete8BallSaying(strSaying);
                    fill_8ball_list();
                }
            }
            else
            {
                MessageBox.Show("No Saying was selected!");
            }
        }

        

        /// commands

        private void fill_cmd_list()
        {
            // The LEFT JOIN keeps commands whose CommandLevel has no tblPriv row; the rank column
            // for those is blank because DBNull.ToString() returns an empty string.
            string strSQLCommand;
            strSQLCommand = "SELECT tblCommand.CommandName, tblPriv.PrivDescription, tblCommand.Enabled, tblCommand.CommandHelp, tblCommand.TriggerType, tblCommand.OutputType FROM tblCommand LEFT JOIN tblPriv ON tblCommand.CommandLevel = tblPriv.PrivLevel;";

            //connection string
            OleDbConnection conn = new OleDbConnection(xbot.XbotData.myconnstring());

            this.lvCmd.BeginUpdate();
            this.lvCmd.Items.Clear();

            ListViewItem myItem;

            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQLCommand, conn);

                conn.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myReader.FieldCount];

                //do for each array element 
                while (myReader.Read())
                {
                    for (int i = 0; i <= myReader.FieldCount - 1; i++) colStrings[i] = myReader[i].ToString();

                    myItem = new ListViewItem(colStrings[0]);
                    myItem.SubItems.Add(colStrings[1]);
                    myItem.SubItems.Add(colStrings[2]);
                    myItem.SubItems.Add(colStrings[3]);
                    myItem.SubItems.Add(colStrings[4]);
                    myItem.SubItems.Add(colStrings[5]);

                    this.lvCmd.Items.AddRange(new ListViewItem[] { myItem });
                }

                myReader.Close();
                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            //update index
            this.lvCmd.EndUpdate();
        }

        /// <summary>
        /// The argument is placed after "order by" as given, so it must name a column or expression
        /// valid in this query, for example tblCommand.CommandName.
        /// </summary>
        private void fill_cmd_list(string columnnametosort)
        {
            string strSQLCommand;
            strSQLCommand = "SELECT tblCommand.CommandName, tblPriv.PrivDescription, tblCommand.Enabled, tblCommand.CommandHelp, tblCommand.TriggerType, tblCommand.OutputType FROM tblCommand LEFT JOIN tblPriv ON tblCommand.CommandLevel = tblPriv.PrivLevel order by " + columnnametosort + ";";

            //connection string
            OleDbConnection conn = new OleDbConnection(xbot.XbotData.myconnstring());

            this.lvCmd.BeginUpdate();
            this.lvCmd.Items.Clear();

            ListViewItem myItem;

            try
            {
                OleDbCommand myCommand = new OleDbCommand(strSQLCommand, conn);

                conn.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myReader.FieldCount];

                //do for each array element 
                while (myReader.Read())
                {
                    for (int i = 0; i <= myReader.FieldCount - 1; i++) colStrings[i] = myReader[i].ToString();

                    myItem = new ListViewItem(colStrings[0]);
                    myItem.SubItems.Add(colStrings[1]);
                    myItem.SubItems.Add(colStrings[2]);
                    myItem.SubItems.Add(colStrings[3]);
                    myItem.SubItems.Add(colStrings[4]);
                    myItem.SubItems.Add(colStrings[5]);

                    this.lvCmd.Items.AddRange(new ListViewItem[] { myItem });
                }

                myReader.Close();
                conn.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            //update index
            this.lvCmd.EndUpdate();
        }

        private void btnModifyCmd_Click(object sender, EventArgs e)
        {
            // The command list is reloaded after each dialog closes, so an edit is visible before
            // the next selected command's dialog opens.
            foreach (ListViewItem item in this.lvCmd.SelectedItems)
            {
                AddModifyCommand myform = new AddModifyCommand(this.m_cmd, item.Text, false);
                myform.ShowDialog();
                fill_cmd_list();
            }
        }

        private void btnAddCommand_Click(object sender, EventArgs e)
        {
            // The same dialog is used for adding, with an empty name and true as the third
            // argument, while btnModifyCmd_Click passes a name and false.
            AddModifyCommand myform = new AddModifyCommand(this.m_cmd, "", true);
            myform.ShowDialog();
            fill_cmd_list();
        }

        private void btnDeleteCommand_Click(object sender, EventArgs e)
        {

            string strMsg = "";
            string strCommandName = "";

            // With several rows selected, only the last one's command name is kept, and that is
            // the one confirmed and deleted.
            foreach (ListViewItem item in this.lvCmd.SelectedItems)
                strCommandName = item.Text;

            if (this.lvCmd.SelectedItems.Count != 0)
            {
                strMsg = "Are you sure you want to delete command:\r\n" + strCommandName + " ?";
                string strCaption = "Delete selected Command";
                MessageBoxButtons mBtn = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(this, strMsg, strCaption, mBtn);
                if (result == DialogResult.Yes)
                {
                    //check to see if we are deleting a command that need to be maintained.
                    int rslt = XbotData.DeleteCommand(strCommandName);
                    // A result below 1 is taken to mean nothing was deleted and is reported as a
                    // base command; the list is reloaded either way.
                    if (rslt < 1) MessageBox.Show("You may not delete base Xbot commands. Canceled.");
                    fill_cmd_list();
                }
            }
            else
            {
                MessageBox.Show("No Command was selected!");
            }
        }

        ///priv administration
        ///
        private void fill_priv_list()
        {
            // Uses the shared m_cmd and shows the first two fields of each tblPriv row; the first
            // becomes the item text, which lvPrivs_ItemActivate and btnDeletePriv_Click read back
            // as the level.
            this.m_cmd.CommandText = "select * from tblPriv order by privlevel";

            this.lvPrivs.BeginUpdate();
            this.lvPrivs.Items.Clear();

            try
            {
                //execute the command
                IDataReader myreader = m_cmd.ExecuteReader();

                //allocate array of string for column data
                string[] colStrings = new string[myreader.FieldCount];

                //do for each array element 
                while (myreader.Read())
                {
                    for (int i = 0; i <= myreader.FieldCount - 1; i++) colStrings[i] = myreader[i].ToString();
                    ListViewItem myItem = new ListViewItem(colStrings[0]);
                    myItem.SubItems.Add(colStrings[1]);
                    this.lvPrivs.Items.AddRange(new ListViewItem[] { myItem });
                }

                myreader.Close();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            //Update the index as the number to also display.
            this.lvPrivs.EndUpdate();

        }

        private void lvPrivs_ItemActivate(object sender, EventArgs e)
        {
            string privLevelText = "";
            // The last selected row wins. If its text does not parse, TryParse leaves privlevel at
            // 0, so the query then looks up level 0.
            foreach (ListViewItem item in this.lvPrivs.SelectedItems)
                privLevelText = item.Text;

            int privlevel;
            int.TryParse(privLevelText, out privlevel);
            // Building the WHERE clause from the parsed int rather than the row text keeps the
            // literal numeric.
            this.m_cmd.CommandText = "select PrivLevel, PrivDescription, PrivJoinMsg, Whisper from tblPriv where privlevel = " + privlevel.ToString() + ";";

            IDataReader myreader = null;
            try
            {
                myreader = m_cmd.ExecuteReader();
                // Only the first matching row is loaded; when no row matches, the edit fields keep
                // their previous contents.
                if (myreader.Read())
                {
                    this.txtPrivLevelEdit.Text = myreader["PrivLevel"].ToString();
                    this.txtPrivDescEdit.Text = myreader["PrivDescription"].ToString();
                    this.txtGreeting.Text = myreader["PrivJoinMsg"].ToString();

                    // Handle MS Access and MS SQL bool types...
                    try
                    {
                        chkGreetingWhisper.Checked = myreader.GetBoolean(myreader.GetOrdinal("Whisper"));
                    }
                    catch
                    {
                        // When GetBoolean fails the column is read as a 16-bit integer, so a
                        // stored 1 checks the box and 0 clears it.
                        chkGreetingWhisper.Checked = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("Whisper")));
                    }
                }
                myreader.Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message.ToString());
            }
            finally
            {
                if (myreader != null) myreader.Close();
            }
        }

        private void btnAddPriv_Click(object sender, EventArgs e)
        {
            //validation
            if (this.txtPrivLevelEdit.Text == "" || this.txtPrivDescEdit.Text == "")
            {
                // After this message the code still falls through to the clean-up, so whatever was
                // entered is cleared.
                MessageBox.Show("Level and Description may not be left blank. Canceled.");
            }
            else
            {
                try
                {
                    int privlevel = Convert.ToInt32(this.txtPrivLevelEdit.Text);
                    // A failure in AddPriv shows its own message and keeps the fields for another
                    // try; only a bad level gets the integer message.
                    XbotData.AddPriv(this.m_cmd, privlevel, this.txtPrivDescEdit.Text, this.txtGreeting.Text, this.chkGreetingWhisper.Checked);
                }
                catch (Exception ex)
                {
                    // A bad level shows this message and then falls through to clear the fields
                    // and reload; only the branch below returns early.
                    if (ex is FormatException || ex is OverflowException)
                        MessageBox.Show("Level must be an integer value. Canceled.");
                    else
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
            //clean up
            this.txtPrivLevelEdit.Text = "";
            // Reached after a successful add, after the blank-field message and after a bad level,
            // and each of these resets all four edit controls and reloads the ranks.
            this.txtPrivDescEdit.Text = "";
            this.txtGreeting.Text = "";
            this.chkGreetingWhisper.Checked = false;

            fill_priv_list();
        }

        private void btnModPriv_Click(object sender, EventArgs e)
        {
            //validation
            string privLevelText = "";
            if (this.txtPrivDescEdit.Text == "")
            {
                MessageBox.Show("Description may not be left blank. Canceled.");
            }
            else
            {
                foreach (ListViewItem item in this.lvPrivs.SelectedItems)
                    privLevelText = item.Text;

                // The level is the text box value as typed, not the selected row, so changing that
                // box changes which level ModifyPriv is given.
                XbotData.ModifyPriv(this.m_cmd, this.txtPrivLevelEdit.Text, this.txtPrivDescEdit.Text, this.txtGreeting.Text, this.chkGreetingWhisper.Checked);
            }

            //clean up
            this.txtPrivLevelEdit.Text = "";
            // The fields are cleared and the list reloaded even when the blank-description message
            // was shown.
            this.txtPrivDescEdit.Text = "";
            this.txtGreeting.Text = "";
            this.chkGreetingWhisper.Checked = false;

            fill_priv_list();
        }

        private void btnDeletePriv_Click(object sender, EventArgs e)
        {

            string strMsg = "";
            string strPrivLevel = "";

            foreach (ListViewItem item in this.lvPrivs.SelectedItems)
                strPrivLevel = item.Text;

            // With several rows selected, only the last one's level is kept, and it is passed to
            // DeletePriv as text.
            if (this.lvPrivs.SelectedItems.Count != 0)
            {
                strMsg = "Are you sure you want to delete Priv Level:\r\n" + strPrivLevel + " ?";
                string strCaption = "Delete selected Priv";
                MessageBoxButtons mBtn = MessageBoxButtons.YesNo;
                DialogResult result = MessageBox.Show(this, strMsg, strCaption, mBtn);
                if (result == DialogResult.Yes)
                {
                    XbotData.DeletePriv(this.m_cmd, strPrivLevel);
                    fill_priv_list();
                }
            }
            else
            {
                MessageBox.Show("No Priv was selected!");
            }

            // The three text fields are cleared whether or not anything was deleted.
            this.txtPrivLevelEdit.Text = "";
            this.txtPrivDescEdit.Text = "";
            this.txtGreeting.Text = "";
        }

    
    //strikes


    private void fill_strikes_list()
    {
        // Uses the shared m_cmd like fill_priv_list, with rows ordered by StrikeNumber; the first
        // two fields of each row are shown, and the first becomes the item text that
        // lvStrikes_ItemActivate reads back.
        this.m_cmd.CommandText = "select * from tblStrike order by StrikeNumber;";

        this.lvStrikes.BeginUpdate();
        this.lvStrikes.Items.Clear();

        IDataReader myreader = null;

        try
        {
            //grap command text and execute it
            myreader = m_cmd.ExecuteReader();

            //allocate array of string for column data
            string[] colStrings = new string[myreader.FieldCount];

            //do for each array element 
            while (myreader.Read())
            {
                for (int i = 0; i <= myreader.FieldCount - 1; i++) colStrings[i] = myreader[i].ToString();
                ListViewItem myItem = new ListViewItem(colStrings[0]);
                myItem.SubItems.Add(colStrings[1]);
                this.lvStrikes.Items.AddRange(new ListViewItem[] { myItem });
            }

            myreader.Close();

        }
        catch (Exception err)
        {
            MessageBox.Show(err.Message.ToString());
        }
        finally
        {
            //Update the index as the number to also display.
            this.lvStrikes.EndUpdate();
            // The finally ends the list update and closes the reader on both the success and the
            // error path.
            if (myreader != null) myreader.Close();
        }
    }

    private void lvStrikes_ItemActivate(object sender, EventArgs e)
    {
        string strikeid = "";
        foreach (ListViewItem item in this.lvStrikes.SelectedItems)
            strikeid = item.Text;

        int strikenumber;
        // Text that does not parse leaves strikenumber at 0, and the lookup then runs for strike
        // 0.
        int.TryParse(strikeid, out strikenumber);
        this.m_cmd.CommandText = "select strikelength from tblStrike where strikenumber = " + strikenumber.ToString() + ";";

        try
        {
            IDataReader myreader = m_cmd.ExecuteReader();
            if (myreader.Read())
            {
                // Only the first matching row fills the length box; with no match the box keeps
                // its old value.
                this.txtStrikeLength.Text = myreader["strikelength"].ToString();
            }
            // rdoMinutes is checked after every query that completes, whether or not a row was
            // found.
            myreader.Close();
            //by default
            this.rdoMinutes.Checked = true;
        }
        catch (Exception err)
        {
            MessageBox.Show(err.Message.ToString());
        }
    }
    }
}
