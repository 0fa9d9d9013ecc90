/*
 * Event handlers and helpers for the options form's strike, auto-response, tag, font, config and
 * database-compaction controls. All database access goes through the shared m_cmd command. Each
 * fill_ method overwrites its CommandText, reads rows and rebuilds one ListView. Each add, modify
 * or delete handler writes through XbotData, AddModifyTrigger or an entity class, then calls the
 * matching fill_ method so the list shows the table again. Strike lengths are typed in one unit,
 * and convert() shows them in all three units. The strike buttons read the minutes label rather
 * than the text box, so convert() must have run first.
 */
namespace xbot
{
    using System;
    using System.Drawing;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Windows.Forms;
    using System.IO;

	/// <summary>
	/// Summary Description for OptionsForm
	/// </summary>
	public partial class OptionsForm : Form
    {
        #region Methods
        /// <summary>
        /// Converts the typed strike length from the unit of the checked radio button into the
        /// other two and writes all three labels, with the typed unit's label getting the raw text.
        /// Empty text skips every branch, and text that Convert.ToDecimal rejects throws inside the
        /// try, so in both cases the labels keep their previous values.
        /// </summary>
        private void convert()
        {
            decimal days = 0;
            decimal hours = 0;
            decimal minutes = 0;

            // Shows up to four decimals and drops trailing zeros, so 1.5000 prints as "1.5" and
            // 100/1440 = 0.069444… prints as "0.0694".
            string fmt = "0.####";

            //if user enters minutes, convert to hours and days
            if (rdoMinutes.Checked && txtStrikeLength.Text != "")
            {
                try
                {
                    // Example: 2880 minutes gives days 2880/1440 = 2 and hours 2880/60 = 48.
                    days = Convert.ToDecimal(txtStrikeLength.Text)/1440;
                    hours = Convert.ToDecimal(txtStrikeLength.Text)/60;
                    lblDays.Text = days.ToString(fmt);
                    lblHours.Text = hours.ToString(fmt);
                    lblMinutes.Text = txtStrikeLength.Text;
                }
                catch
                {
                    //do nothing;
                }
            }

            if (rdoHours.Checked && txtStrikeLength.Text != "")
            {
                try
                {
                    days = Convert.ToDecimal(txtStrikeLength.Text)/24;
                    // Example: 2.5 hours gives days 2.5/24 = 0.104166…, shown as "0.1042", and
                    // minutes 2.5*60 = 150.
                    minutes = Convert.ToDecimal(txtStrikeLength.Text)*60;
                    lblDays.Text = days.ToString(fmt);
                    lblHours.Text = txtStrikeLength.Text;
                    lblMinutes.Text = minutes.ToString(fmt);
                }
                catch
                {
                    //do nothing;
                }
                
            }

            if (rdoDays.Checked && txtStrikeLength.Text != "")
            {
                try
                {
                    // Example: 0.5 days gives hours 12 and minutes 720. A small value such as 0.01
                    // days gives minutes "14.4", which the strike buttons later fail to convert
                    // with Convert.ToInt32.
                    hours = Convert.ToDecimal(txtStrikeLength.Text)*24;
                    minutes = Convert.ToDecimal(txtStrikeLength.Text)*1440;
                    lblDays.Text = txtStrikeLength.Text;
                    lblHours.Text = hours.ToString(fmt);
                    lblMinutes.Text = minutes.ToString(fmt);
                }
                catch
                {
                    //do nothing;
                }
                
            }
        }
        #endregion

        #region Event methods
        /// <summary>
        /// The text box and the three unit radio buttons all just recompute the labels. A radio
        /// button also raises CheckedChanged when it is unchecked, but convert() acts only on
        /// whichever one is currently checked, so the extra call changes nothing.
        /// </summary>
        private void txtStrikeLength_TextChanged(object sender, System.EventArgs e)
        {
            convert();
        }
        private void rdoDays_CheckedChanged(object sender, System.EventArgs e)
        {
            convert();
        }
        private void rdoHours_CheckedChanged(object sender, System.EventArgs e)
        {
            convert();
        }
        private void rdoMinutes_CheckedChanged(object sender, System.EventArgs e)
        {
            convert();
        }
        /// <summary>
        /// Adds a strike whose duration is the whole-minute value in lblMinutes. A value under 1
        /// gets a warning, and text that is not an integer throws, so its message is shown and
        /// nothing is added.
        /// </summary>
        private void btnAddStrike_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (Convert.ToInt32(lblMinutes.Text) >= 1)
                    XbotData.AddNewStrike(m_cmd, Convert.ToInt32(lblMinutes.Text));
                else
                    MessageBox.Show("The duration must not be less than 1 minute.");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            // Runs on success and failure alike, so the list always reflects the table after the
            // click.
            fill_strikes_list();

        }
        /// <summary>
        /// The loop leaves strStrikeOffense holding the text of the last selected item, which is
        /// converted to an integer and passed as the strike number. The new duration comes from
        /// lblMinutes, as in the add handler.
        /// </summary>
        private void btnModifyStrike_Click(object sender, System.EventArgs e)
        {
            string strStrikeOffense = "";

            //find the selected listview item
            foreach (ListViewItem lvi in lvStrikes.SelectedItems)
                strStrikeOffense = lvi.Text;

            // Testing the selection count, not the string, means an item with empty text still
            // reaches Convert.ToInt32, which throws, and the catch shows the error.
            if (lvStrikes.SelectedItems.Count != 0)
            {
                try
                {
                    if (Convert.ToInt32(lblMinutes.Text) >= 1)
                        XbotData.ModifyStrike(m_cmd, Convert.ToInt32(strStrikeOffense), Convert.ToInt32(lblMinutes.Text));
                    else
                        MessageBox.Show("The duration must not be less than 1 minute.");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                }
            }
            else
                MessageBox.Show("You did not select an item to modify.");

            fill_strikes_list();
        }
        /// <summary>
        /// The strike chosen for deletion is identified by its item text, and the last selected
        /// item wins when several are selected.
        /// </summary>
        private void btnDeleteStrike_Click(object sender, System.EventArgs e)
        {
            //shift keys missing, so that keys are always sequential.
            string strStrikeOffense = "";
            string msg = "";

            //find the selected listview item
            foreach (ListViewItem lvi in lvStrikes.SelectedItems)
                strStrikeOffense = lvi.Text;
            if (lvStrikes.SelectedItems.Count != 0)
            {
            //ask for verification
            msg = "Are you sure you want to delete Strike " + strStrikeOffense + " ?";
            string title = "Delete selected Strike";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;

            // Displays the MessageBox.
            result = MessageBox.Show(this, msg, title, buttons);

            // Only a Yes answer touches the database. No or closing the box leaves the table
            // unchanged, and the list is still refilled below.
            if (result == DialogResult.Yes)
            {
                //delete all records from db and then recreate rows.
                XbotData.DeleteAllStrikes(m_cmd);

                //ok, recreate table entries minus the one deleted.
                foreach (ListViewItem lvi in lvStrikes.Items)
                {
                    // lvStrikes still holds the rows as they were before DeleteAllStrikes, so it
                    // serves as the source for rebuilding. That is why the refresh comes only
                    // after this loop.
                    if (lvi.Text != strStrikeOffense)
                    {
                        // Column 1 is read back as the duration in minutes and re-added in list
                        // order, so the remaining strikes get new, consecutive numbers.
                        XbotData.AddNewStrike(m_cmd, Convert.ToInt32(lvi.SubItems[1].Text));
                    }
                }
                //update the list
                fill_strikes_list();
                }
            }
            else
                MessageBox.Show("You did not select an item to delete.");

            //update the list
            fill_strikes_list();
        }


        /// <summary>
        /// Loading the config first means the save writes back every other setting as it was loaded
        /// and changes only the remembered tab index. A failed save is shown but does not cancel
        /// the close, since e.Cancel is never set.
        /// </summary>
        private void OptionsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //save options state
            XbotConfig cfg = new XbotConfig();
            cfg.Load();
            cfg.LastOptionTab = this.tabControl1.SelectedIndex;
            try
            {
                cfg.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Seeds the font dialog with the name and size from the text boxes. The size falls back to
        /// 10 when the text does not convert, and the result is copied back only when the dialog
        /// was not cancelled.
        /// </summary>
        private void btnSetFont_Click(object sender, System.EventArgs e)
        {
            //open the system font dialog for user selection
            FontDialog fontDlg = new FontDialog();
            float fontSize = 10f;
            try
            {
                fontSize = (float)Convert.ToDecimal(txtFontSize.Text);
            }
            catch
            {
                //keep the default size
            }
            // The Font constructor gets whatever name is typed in txtFontName. FontMustExist then
            // constrains only what the user picks in the dialog.
            fontDlg.Font = new Font(txtFontName.Text, fontSize);
            fontDlg.ShowColor = false;
            fontDlg.FontMustExist = true;
            fontDlg.ShowApply = false;
            fontDlg.ShowEffects = false;
            fontDlg.ShowHelp = false;
            if (fontDlg.ShowDialog() != DialogResult.Cancel)
            {
                //get font from dialog
                txtFontName.Text = fontDlg.Font.Name;
                txtFontSize.Text = fontDlg.Font.Size.ToString();
            }
        }
        /// <summary>
        /// Rebuilds the auto-response list from tblAutoResponses ordered by keyword. It first
        /// pauses the calling thread for 500 ms, so the form does not respond during that time.
        /// </summary>
        private void fill_autoresp_list()
        {
            System.Threading.Thread.Sleep(500);

            //populate the autorespond list
            m_cmd.CommandText = "select keyword, whisper, message, command, enabled from tblAutoResponses order by keyword;";

            // Items are cleared before BeginUpdate, and EndUpdate sits in finally, so a query
            // error still re-enables drawing and leaves an empty list instead of a frozen one.
            this.lvAutoResponse.Items.Clear();
            this.lvAutoResponse.BeginUpdate();
            System.Data.IDataReader reader = null;
            try
            {
                reader = m_cmd.ExecuteReader();
                // The select names five columns, so FieldCount sizes vals to five and indexes 0
                // through 4 are valid. The same array is reused for every row.
                string[] vals = new string[reader.FieldCount];
                while (reader.Read())
                {
                    vals[0] = reader["keyword"].ToString();
                    vals[1] = reader["whisper"].ToString();
                    vals[2] = reader["message"].ToString();
                    vals[3] = reader["command"].ToString();
                    vals[4] = reader["enabled"].ToString();
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(vals[0]);
                    // The item is inserted before its sub-items are added. The sub-items still
                    // show because lvi is the same object the list now holds.
                    this.lvAutoResponse.Items.AddRange(new System.Windows.Forms.ListViewItem[] { lvi });
                    lvi.SubItems.Add(vals[1]);
                    lvi.SubItems.Add(vals[2]);
                    lvi.SubItems.Add(vals[3]);
                    lvi.SubItems.Add(vals[4]);
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                this.lvAutoResponse.EndUpdate();
                // Closes the reader when an exception skipped the Close inside the try.
                if (reader != null)
                    reader.Close();
            }
        }
        /// <summary>
        /// Same clear, query and refill pattern as the auto-response list, but with the single
        /// keyword column of tblPermittedTags.
        /// </summary>
        private void fill_tagpermit_list()
        {
            //populate the permitted tag list
            m_cmd.CommandText = "select keyword from tblPermittedTags order by keyword;";

            this.lvPermitTags.Items.Clear();
            this.lvPermitTags.BeginUpdate();
            System.Data.IDataReader reader = null;
            try
            {
                reader = m_cmd.ExecuteReader();
                string[] vals = new string[reader.FieldCount];
                while (reader.Read())
                {
                    vals[0] = reader["keyword"].ToString();
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(vals[0]);
                    this.lvPermitTags.Items.AddRange(new System.Windows.Forms.ListViewItem[] { lvi });
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                this.lvPermitTags.EndUpdate();
                if (reader != null)
                    reader.Close();
            }
        }
        /// <summary>
        /// Same pattern again for tblRestrictedTags. Each row becomes an item with no sub-items.
        /// </summary>
        private void fill_tagrestrict_list()
        {
            //populate the restricted tag list
            m_cmd.CommandText = "select keyword from tblRestrictedTags order by keyword;";

            this.lvRestrictTags.Items.Clear();
            this.lvRestrictTags.BeginUpdate();
            System.Data.IDataReader reader = null;
            try
            {
                reader = m_cmd.ExecuteReader();
                string[] vals = new string[reader.FieldCount];
                while (reader.Read())
                {
                    vals[0] = reader["keyword"].ToString();

                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(vals[0]);
                    this.lvRestrictTags.Items.AddRange(new System.Windows.Forms.ListViewItem[] { lvi });
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                this.lvRestrictTags.EndUpdate();
                if (reader != null)
                    reader.Close();
            }
        }
        /// <summary>
        /// Opens the shared trigger dialog in add mode, with an empty keyword and true, for
        /// auto-responses. The list is refilled after the modal dialog closes, whatever the user
        /// chose.
        /// </summary>
        private void btnAutoRespAdd_Click(object sender, System.EventArgs e)
        {
            AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.AutoResponse, "", true);
            dlg.ShowDialog();
            fill_autoresp_list();
        }
        /// <summary>
        /// Opens the dialog in edit mode with the keyword of the last selected item. With no
        /// selection the button does nothing, and no message is shown.
        /// </summary>
        private void btnAutoRespModify_Click(object sender, System.EventArgs e)
        {
            string strAutoRespKeyword = "";

            //get selected trigger
            foreach (ListViewItem lvi in lvAutoResponse.SelectedItems)
                strAutoRespKeyword = lvi.Text;

            if (strAutoRespKeyword != string.Empty)
            {
                AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.AutoResponse, strAutoRespKeyword, false);
                dlg.ShowDialog();
                fill_autoresp_list();
            }

        }
        /// <summary>
        /// Deletes the chosen trigger by building an AutoResponse from its keyword and calling
        /// Delete on it with the same shared command, after a Yes/No confirmation.
        /// </summary>
        private void btnAutoRespDelete_Click(object sender, System.EventArgs e)
        {
            string strAutoRespKeyword = "";
            string msg = "";

            //get selected trigger
            foreach (ListViewItem lvi in lvAutoResponse.SelectedItems)
                strAutoRespKeyword = lvi.Text;

            if (lvAutoResponse.SelectedItems.Count != 0)
            {
                //confirm
                msg = "Are you sure you want to delete trigger:\r\n" + strAutoRespKeyword + " ?";
                string title = "Delete selected trigger";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;

                // Displays the MessageBox.
                result = MessageBox.Show(this, msg, title, buttons);

                if (result == DialogResult.Yes)
                {
                    AutoResponse AR = new AutoResponse(m_cmd, strAutoRespKeyword);
                    AR.Delete(m_cmd);
                }
            }
            else
                MessageBox.Show("No trigger was selected!");

            fill_autoresp_list();
        }
        /// <summary>
        /// Enables the six moderation options. This handler and rdoChat's handler do not read
        /// Checked, so each always sets its own fixed state when it fires.
        /// </summary>
        private void rdoMod_CheckedChanged(object sender, System.EventArgs e)
        {
            chkModerate.Enabled = true;
            chkGreetings.Enabled = true;
            chkProxy.Enabled = true;
            chkLockoutEnabled.Enabled = true;
            chkBotMailOnJoin.Enabled = true;
            chkTagBan.Enabled = true;
        }

        /// <summary>
        /// Disables the same six options that rdoMod_CheckedChanged enables.
        /// </summary>
        private void rdoChat_CheckedChanged(object sender, System.EventArgs e)
        {
            chkModerate.Enabled = false;
            chkGreetings.Enabled = false;
            chkProxy.Enabled = false;
            chkLockoutEnabled.Enabled = false;
            chkBotMailOnJoin.Enabled = false;
            chkTagBan.Enabled = false;
        }

        /// <summary>
        /// These three handlers make a dependent field usable only while its checkbox is checked.
        /// </summary>
        private void chkUnbanScanEnable_CheckedChanged(object sender, System.EventArgs e)
        {
            txtUnbanScanInterval.Enabled = chkUnbanScanEnable.Checked;
        }

        private void chkLimitChatDisplay_CheckedChanged(object sender, System.EventArgs e)
        {
            txtChatDisplayLines.Enabled = chkLimitChatDisplay.Checked;
        }

        /// <summary>
        /// This and the four handlers below mark Enter ('\r') as handled in their text boxes, which
        /// stops the control's default processing of that key. All other keys pass through.
        /// </summary>
        private void txtLockMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                e.Handled = true;
        }

        private void txtGreeting_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                e.Handled = true;
        }

        private void txtLockoutMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                e.Handled = true;
        }

        private void txtAutoRespTrig_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                e.Handled = true;
        }

        private void txtAutoRespMsg_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
                e.Handled = true;
        }

        private void chkLoggingEnabled_CheckedChanged(object sender, System.EventArgs e)
        {
            chkIntervalLoggingEnabled.Enabled = chkLoggingEnabled.Checked;
        }

        /// <summary>
        /// Maps the clicked column index to a column name for fill_cmd_list. For example, clicking
        /// the third column (index 2) passes "Enabled". An index above 5 keeps the initial
        /// "CommandName".
        /// </summary>
        private void lvCmd_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            string column="CommandName";
            switch(e.Column)
            {
                case 0:
                    column="CommandName";
                    break;
                case 1:
                    column="CommandLevel";
                    break;
                case 2:
                    column="Enabled";
                    break;
                case 3:
                    column="CommandHelp";
                    break;
                case 4:
                    column="TriggerType";
                    break;
                case 5:
                    column="OutputType";
                    break;
            }
            fill_cmd_list(column);
        }

        private void lvPermitTags_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        //tag management form events
        private void btnTagPermitAdd_Click(object sender, System.EventArgs e)
        {
            // The permitted and restricted tag buttons repeat the auto-response add, modify and
            // delete pattern, using the PermittedTag or RestrictedTag dialog type and entity class
            // and refilling their own list.
            AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.PermittedTag, "", true);
            dlg.ShowDialog();
            fill_tagpermit_list();
        }
        private void btnTagRestrictAdd_Click(object sender, System.EventArgs e)
        {
            AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.RestrictedTag, "", true);
            dlg.ShowDialog();
            fill_tagrestrict_list();
        }
        /// <summary>
        /// As with auto-responses, nothing happens when no tag is selected.
        /// </summary>
        private void btnTagPermitModify_Click(object sender, System.EventArgs e)
        {
            string item = "";

            //get selected tag
            foreach (ListViewItem lvi in lvPermitTags.SelectedItems)
                item = lvi.Text;

            if (item != string.Empty)
            {
                AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.PermittedTag, item, false);
                dlg.ShowDialog();
                fill_tagpermit_list();
            }
        }
        private void btnTagRestrictModify_Click(object sender, System.EventArgs e)
        {
            string item = "";

            //get selected tag
            foreach (ListViewItem lvi in lvRestrictTags.SelectedItems)
                item = lvi.Text;

            if (item != string.Empty)
            {
                AddModifyTrigger dlg = new AddModifyTrigger(m_cmd, AddModifyTrigger.Type.RestrictedTag, item, false);
                dlg.ShowDialog();
                fill_tagrestrict_list();
            }
        }
        /// <summary>
        /// Confirms, then deletes the tag through a PermittedTag built from its keyword. With no
        /// selection it shows a message, and the list is refilled either way.
        /// </summary>
        private void btnTagPermitDelete_Click(object sender, System.EventArgs e)
        {
            string item = "";
            string msg = "";

            //get selected tag
            foreach (ListViewItem lvi in lvPermitTags.SelectedItems)
                item = lvi.Text;

            if (lvPermitTags.SelectedItems.Count != 0)
            {
                //confirm
                msg = "Are you sure you want to delete tag:\r\n" + item + " ?";
                string title = "Delete selected tag";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;

                // Displays the MessageBox.
                result = MessageBox.Show(this, msg, title, buttons);

                if (result == DialogResult.Yes)
                {
                    PermittedTag PermTag = new PermittedTag(m_cmd, item);
                    PermTag.Delete(m_cmd);
                }
            }
            else
                MessageBox.Show("No tag was selected!");

            fill_tagpermit_list();

        }
        /// <summary>
        /// Restricted-tag counterpart of the permitted-tag delete, using RestrictedTag.
        /// </summary>
        private void btnTagRestrictDelete_Click(object sender, System.EventArgs e)
        {
            string item = "";
            string msg = "";

            //get selected tag
            foreach (ListViewItem lvi in lvRestrictTags.SelectedItems)
                item = lvi.Text;

            if (lvRestrictTags.SelectedItems.Count != 0)
            {
                //confirm
                msg = "Are you sure you want to delete tag:\r\n" + item + " ?";
                string title = "Delete selected tag";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                DialogResult result;

                // Displays the MessageBox.
                result = MessageBox.Show(this, msg, title, buttons);

                if (result == DialogResult.Yes)
                {
                    RestrictedTag RestrictTag = new RestrictedTag(m_cmd, item);
                    RestrictTag.Delete(m_cmd);
                }
            }
            else
                MessageBox.Show("No tag was selected!");

            fill_tagrestrict_list();
        }

        /// <summary>
        /// Compacts the database file into a temporary copy, replaces the original with that copy,
        /// and reopens the shared connection. The connection is closed first so the file is not
        /// held open while the Jet engine rewrites it.
        /// </summary>
        private void btnCompact_Click(object sender, System.EventArgs e)
        {
            //compact database
            try
            {
                m_cmd.Connection.Close();
                // Removes any temporary file left from an earlier run, because the compaction
                // target is created fresh. File.Delete does not throw when the file is absent.
                File.Delete(XbotConfig.GetAppDirectory() + "xbotdb_temp.mdb");
                JRO.JetEngineClass JetEng = new JRO.JetEngineClass();
                JetEng.CompactDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb_temp.mdb;Jet OLEDB:Engine Type=5");
                // The original is deleted only after CompactDatabase returns, so an exception from
                // the compaction leaves it in place.
                File.Delete(XbotConfig.GetAppDirectory() + "xbotdb.mdb");
                File.Move(XbotConfig.GetAppDirectory() + "xbotdb_temp.mdb", XbotConfig.GetAppDirectory() + "xbotdb.mdb");
                m_cmd.Connection.Open();
            }
            catch(Exception erc)
            {
                MessageBox.Show("Error compacting database.\r\n" + erc.Message + "\r\n\r\n" + erc.StackTrace);
                // Reopens the connection only if it is still closed, so later queries through
                // m_cmd have an open connection after a failed compaction.
                if (m_cmd.Connection.State == System.Data.ConnectionState.Closed)
                    m_cmd.Connection.Open();
            }
        }

        /// <summary>
        /// Re-activates the form whenever the selected tab changes.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //user must have selected a new tab
            this.Activate();
        }

        /// <summary>
        /// Re-activates the form each time it loses activation, so clicking another window hands
        /// activation straight back to this form.
        /// </summary>
        private void OptionsForm_Deactivate(object sender, System.EventArgs e)
        {
            //keep the form active if user clicks elsewhere
            this.Activate();
        }

        #endregion
	}
}
