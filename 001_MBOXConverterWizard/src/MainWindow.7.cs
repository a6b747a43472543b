/*
 * Builds and drives the source-selection side of the wizard. FillTree runs on a background worker:
 * it clears a temporary folder under the app-data path, then fills folderTreeView either from a
 * source directory or from the MBOX files picked in the open-file dialog. FinishTreeLoading then
 * sorts the tree and selects and expands its first root on the UI thread. Nodes are created
 * through folderTreeView.Invoke with the Add delegate, and each caller here reads lastAddedNode
 * right afterwards, so that field is shared state that must be set by the time Invoke returns.
 * loadSelectionWorker_DoWork turns checked tree entries into parallel MBOX, folder and
 * mailbox-name lists, and the remaining handlers switch source options, button captions and wizard
 * steps.
 */
using System;
using System.IO;
using System.Data.Odbc;
using System.Windows;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Mail;
using System.Security.Cryptography;
using Microsoft.Identity.Client;



namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        #region "TreeView"
        /// <summary>
        /// Adds one '/'-separated path under nodex, one tree level per segment, reusing a child
        /// whose key equals the segment exactly. For example, "Inbox/Work" first takes "Inbox"
        /// (index 4, because it contains "inbox"), adds or finds that node, then recurses with
        /// "Work", which gets the default 6 and ends the walk because it has no '/'. Any exception
        /// is swallowed, so a failing path just stops partway.
        /// </summary>
        private void AddPathToTree(string name, TreeNode nodex)
        {
            try
            {
                string text = string.Empty;
                bool flag = true;
                // The loop body runs at most once per call: it either breaks or recurses on the
                // rest of the path and returns.
                for(;;)
                {
                    int num = name.IndexOf('/', 0);
                    bool flag2 = num != -1;
                    if (flag2)
                    {
                        flag = true;
                        text = name.Substring(0, num);
                    }
                    else
                    {
                        flag = false;
                        text = name;
                    }
                    string text2 = text;
                    int a = 6;
                    // The keyword tests run in order and the first match wins, so "Sent Archive"
                    // gets 3 because "archive" is tested before "sent". A segment matching no
                    // keyword keeps 6.
                    if (text2.ToLower().Trim().Contains("archive") || text2.ToLower().Trim().Contains("archives") || text2.ToLower().Trim().Contains("archived")) a = 3;
                    else if (text2.ToLower().Trim().Contains("draft")) a = 2;
                    else if (text2.ToLower().Trim().Contains("inbox")) a = 4;
                    else if (text2.ToLower().Trim().Contains("junk")) a = 5;
                    else if (text2.ToLower().Trim().Contains("notes")) a = 8;
                    else if (text2.ToLower().Trim().Contains("sent")) a = 17;
                    else if (text2.ToLower().Trim().Contains("trash")) a = 13;
                    else if (text2.ToLower().Trim().Contains("spam")) a = 18;
                    TreeNode treeNode = null;
                    bool flag3 = !nodex.Nodes.ContainsKey(text2);
                    if (flag3) //Not esists
                    {
                        // Control.Invoke blocks until Add1 has run on the UI thread, which is what
                        // makes reading lastAddedNode on the next line meaningful.
                        object obj = this.folderTreeView.Invoke(new Add(this.Add1), new object[] { nodex, text2, a, a });
                        treeNode = this.lastAddedNode;
                    }
                    else
                    {
                        treeNode = nodex.Nodes[text2];
                    }
                    bool flag4 = !flag;
                    if (flag4)
                    {
                        break;
                    }
                    // Drops the segment and its slash. A trailing slash, as in "Inbox/", leaves an
                    // empty remainder and stops here, so no empty-named node is created.
                    text = name.Remove(0, num + 1);
                    flag4 = text.Length <= 0;
                    if (flag4)
                    {
                        break;
                    }
                    this.AddPathToTree(text, treeNode);
                    return;
                }
            }
            catch
            {
            }
        }

        public void FillTree()
        {
            // The temporary folder is recreated empty on every fill: an existing one is deleted
            // recursively first. Failures here are ignored and tree filling still goes ahead.
            string text = this.appDataPath;
            text += "\\TMPDir\\";
            try
            {
                bool flag = !Directory.Exists(text);
                if (flag) //Not esists
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text);
                }
                else
                {
                    Directory.Delete(text, true);
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(text);
                }
            }
            catch
            {
            }
            try
            {
                // filesSelected picks the mode. It is false for a folder source, which goes
                // through AddDirectoryToTree, and true after files were picked in
                // SelectFiles_Click.
                bool flag2 = !this.filesSelected;
                if (flag2)
                {
                    // The root node is labelled with strSourceDirectory, while the scan below uses
                    // the text box path.
                    object obj = this.folderTreeView.Invoke(new Add(this.Add1), new object[] { null, this.strSourceDirectory, 0, 0 });
                    TreeNode nodex = this.lastAddedNode;
                    flag2 = this.defaultLocationRadioButton.Checked;
                    if (flag2)
                    {
                        // The default location always scans subfolders and records its immediate
                        // subdirectories, with any '/' turned into '\\' so later path comparisons
                        // use one separator.
                        this.scanSubfolders = true;
                        this.subDirectories.Clear();
                        string[] directories = Directory.GetDirectories(this.sourcePathTextBox.Text, "*", SearchOption.TopDirectoryOnly);
                        for (int i = 0; i < directories.Length; i++)
                        {
                            this.subDirectories.Add(directories[i].Replace('/', '\\'));
                        }
                    }
                    else
                    {
                        flag2 = this.includeSubfoldersCheckBox.Checked;
                        if (flag2)
                        {
                            this.scanSubfolders = true;
                        }
                        else
                        {
                            this.scanSubfolders = false;
                        }
                    }
                    this.AddDirectoryToTree(this.sourcePathTextBox.Text, nodex);
                    this.FinishTreeLoading();
                }
                else
                {
                    string text2 = string.Empty;
                    string[] fileNames = Array.ConvertAll(this.mboxOpenFileDialog.FileNames, p => p.Replace('/', '\\'));
                    int num = fileNames.Length;
                    bool flag3 = fileNames.Length > 0;
                    if (flag3)
                    {
                        string text3 = string.Empty;
                        // The root is the directory of the first file only. Every picked file
                        // becomes a direct child of that root, even if it sits in another folder.
                        int num2 = fileNames[0].ToString().LastIndexOf('\\');
                        bool flag4 = num2 != -1;
                        if (flag4)
                        {
                            text3 = fileNames[0].ToString().Substring(0, num2 + 1);
                            this.strSourceDirectory = fileNames[0].ToString().Substring(0, num2);
                            object obj2 = this.folderTreeView.Invoke(new Add(this.Add1), new object[] { null, this.strSourceDirectory, 0, 0 });
                            TreeNode nodex2 = this.lastAddedNode;
                            for (int j = 0; j < num; j++)
                            {
                                text2 = fileNames[j];
                                string text4 = string.Empty;
                                int num3 = text2.ToString().LastIndexOf('\\');
                                bool flag5 = num3 != -1;
                                if (flag5)
                                {
                                    text4 = text2.ToString().Substring(num3 + 1);
                                }
                                // The length test needs more than five characters, so a file named
                                // just ".mbox" keeps its name. "Inbox.mbox" ends in ".mbox" and
                                // becomes "Inbox". Replace removes every occurrence, so
                                // "a.mbox.mbox" becomes "a".
                                bool flag6 = text4.Length > 5;
                                if (flag6)
                                {
                                    string text5 = text4.Substring(text4.Length - 5, 5);
                                    bool flag7 = text5 == ".mbox";
                                    if (flag7)
                                    {
                                        text4 = text4.Replace(".mbox", "");
                                    }
                                }
                                object obj3 = this.folderTreeView.Invoke(new Add(this.Add1), new object[] { nodex2, text4, 22, 22 });
                                TreeNode treeNode = this.lastAddedNode;
                                // The node text is the shortened name, so the full file path is
                                // kept in Tag for later lookups.
                                treeNode.Tag = text2;
                            }
                        }
                        // Points the dialog and selectedPath at the first file. FinishTreeLoading
                        // later overwrites selectedPath with the root's path.
                        this.mboxOpenFileDialog.FileName = fileNames[0];
                        this.selectedPath = this.mboxOpenFileDialog.FileName;
                        this.FinishTreeLoading();
                    }
                }
            }
            catch (Exception ex)
            {
                // A source that cannot be read still ends the loading, and the user is told why.
                this.FinishTreeLoading();
                MessageBox.Show(ex.Message, this.appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Callable from any thread. When called off the UI thread it re-invokes itself through the
        /// form, so the control updates below always run on the UI thread.
        /// </summary>
        private void FinishTreeLoading()
        {
            try
            {
                bool invokeRequired = this.folderTreeView.InvokeRequired;
                if (invokeRequired)
                {
                    FinishTreeLoadingCallback method = new FinishTreeLoadingCallback(this.FinishTreeLoading);
                    object obj = this.Invoke(method, new object[0]);
                }
                else
                {
                    this.loadingPictureBox.Visible = false;
                    // Any pending search confirmation from SearchConfirm_Click is cleared once
                    // loading ends.
                    this.continueSearch = false;
                    this.loadingLabel.Visible = false;
                    this.folderTreeView.Sort();
                    bool flag = this.folderTreeView.Nodes.Count > 0;
                    if (flag)
                    {
                        // A root's FullPath is just its text, here the source directory label
                        // added by FillTree.
                        this.selectedPath = this.folderTreeView.Nodes[0].FullPath;
                        this.folderTreeView.SelectedNode = this.folderTreeView.Nodes[0];
                        bool flag2 = this.folderTreeView.Focus();
                        try
                        {
                            this.folderTreeView.SelectedNode.Expand();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // An empty tree falls back to the source directory, so selectedPath is
                        // still set.
                        this.selectedPath = this.strSourceDirectory;
                        this.folderTreeView.ExpandAll();
                        bool flag3 = this.folderTreeView.Focus();
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region "TreeView Folder Selector"

        /// <summary>
        /// FillTree runs on the worker thread, which is why every tree change inside it goes
        /// through Invoke or FinishTreeLoading's own marshalling.
        /// </summary>
        private void fillTreeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.FillTree();
            }
            catch
            {
            }
        }

        /// <summary>
        /// A pick that isn't cancelled switches FillTree to file mode, and the text box shows the
        /// folder of the first chosen file. The tree itself is only rebuilt when FillTree next
        /// runs.
        /// </summary>
        private void SelectFiles_Click(object sender, EventArgs e)
        {
            try
            {
                this.selectedFiles.Clear();
                this.mboxOpenFileDialog.Filter = "MBOX Files|*.mbox";
                DialogResult dialogResult = this.mboxOpenFileDialog.ShowDialog();
                bool flag = dialogResult != DialogResult.Cancel;
                if (flag)
                {
                    this.filesSelected = true;
                    string[] fileNames = Array.ConvertAll(this.mboxOpenFileDialog.FileNames, p => p.Replace('/', '\\'));
                    int num = fileNames.Length;
                    flag = num > 0;
                    if (flag)
                    {
                        int num2 = fileNames[0].ToString().LastIndexOf('\\');
                        flag = num2 != -1;
                        if (flag)
                        {
                            string text = fileNames[0].Substring(0, num2);
                            this.sourcePathTextBox.Text = text;
                        }
                    }
                }
            }
            catch
            {
                // A failure while picking files still hides the loading label.
                this.loadingLabel.Visible = false;
            }
        }

        #endregion "TreeView"

        #region "MBOX Proiessing"

        /// <summary>
        /// Records the answer in continueSearch. FinishTreeLoading resets it to false after every
        /// load.
        /// </summary>
        private void SearchConfirm_Click(object sender, EventArgs e)
        {
            string text = "This folder might contain a few GBs of data and it may take a long time to search. Do you wish to continue?";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult dialogResult = MessageBox.Show(text, this.appTitle, buttons, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {
                this.continueSearch = true;
            }
            else
            {
                this.continueSearch = false;
            }
        }

        /// <summary>
        /// GetCheckedPaths returns one list and fills mboxPaths through ref. The two lists are read
        /// by the same index below, so they must stay the same length and order.
        /// </summary>
        private void loadSelectionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.SetBusyState(true);
                List<string> mboxPaths = new List<string>();
                List<string> list = this.GetCheckedPaths(this.folderTreeView.Nodes, ref mboxPaths);
                this.SetBusyState(false);
                // No checked entries gives a warning and leaves the previous source lists
                // untouched.
                bool flag = list.Count == 0;
                if (flag)
                {
                    string text = "No valid Mbox file found! \nPlease select a MBOX file or a valid folder containing MBOX files.";
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult dialogResult = MessageBox.Show(text, this.appTitle, buttons, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // The three source lists are rebuilt from scratch on every successful run.
                    this.mailboxNames.Clear();
                    this.srcMboxFiles.Clear();
                    this.srcFoldersList.Clear();
                    this.strSourceDirectory = this.sourcePathTextBox.Text.Replace('/', '\\');
                    this.ListSelectedPath = list;
                    for (int i = 0; i < this.ListSelectedPath.Count; i++)
                    {
                        string item = mboxPaths[i].ToString();
                        string text2 = list[i].ToString();
                        bool flag2 = false;
                        bool flag3 = false;
                        bool flag4 = false;
                        for (int j = 0; j < this.srcMboxFiles.Count; j++)
                        {
                            bool flag5 = item == this.srcMboxFiles[j].ToString();
                            if (flag5)
                            {
                                flag3 = true;
                                break;
                            }
                        }
                        // A pair is added only when its folder entry isn't already in
                        // srcFoldersList. A later item with the same folder entry is dropped, so
                        // srcMboxFiles and srcFoldersList grow together.
                        int k = 0;
                        while (k < this.srcFoldersList.Count)
                        {
                            bool flag6 = text2 == this.srcFoldersList[k].ToString();
                            if (flag6)
                            {
                                flag4 = true;
                                break;
                            }
                            else
                            {
                                k++;
                            }
                        }
                        bool flag7 = !flag4;
                        if (flag7)
                        {
                            int index = this.srcMboxFiles.Add(item);
                            int index2 = this.srcFoldersList.Add(list[i].ToString());
                        }

                        // Derives a mailbox name from the first segment below strSourceDirectory.
                        // With source "C:\\Mail" and item "C:\\Mail\\Alice\\Inbox.mbox", the
                        // remainder "Alice\\Inbox.mbox" gives "Alice". A file directly under the
                        // source keeps its file name. An item outside the source makes Substring
                        // throw, and no name is added for it.
                        try
                        {
                            string text3 = item;
                            text3 = text3.Substring(this.strSourceDirectory.Length + 1);
                            int num = text3.IndexOf('\\');
                            bool flag8 = num != -1;
                            if (flag8)
                            {
                                text3 = text3.Substring(0, num);
                            }
                            flag3 = false;
                            int l = 0;
                            while (l < this.mailboxNames.Count)
                            {
                                try
                                {
                                    // An IndexOf result of 0 means text3 starts with an existing
                                    // name, ignoring case. "Alice_sent" is skipped once "Alice" is
                                    // stored, and so is "AliceWork".
                                    bool flag9 = text3.IndexOf(this.mailboxNames[l], 0, text3.Length, StringComparison.OrdinalIgnoreCase) == 0;
                                    if (flag9)
                                    {
                                        flag3 = true;
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                                l++;
                            }
                            bool flag10 = !flag3;
                            if (flag10)
                            {
                                // Removal is case-sensitive and matches anywhere in the name.
                                // "_Archive" is removed before "_Arc", so "X_Archive" becomes "X"
                                // rather than "Xhive".
                                text3 = text3.Replace("_tuts", "");
                                text3 = text3.Replace("_Archive", "");
                                text3 = text3.Replace("_sent", "");
                                text3 = text3.Replace("_tpost", "");
                                text3 = text3.Replace("_Arc", "");
                                this.mailboxNames.Add(text3);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // The counter rises once per run that found entries, not once per file.
                    this.selectionCount += 1L;
                    this.ReportSelectionCount(this.selectionCount);
                }
            }
            catch
            {
            }
        }

        private void loadSelectionWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
            }
            catch { }
        }

        #endregion "MBOX Proiessing"

        #region "Selection Process"

        /// <summary>
        /// Choosing the default location takes the source from the default text box, turns off file
        /// mode so FillTree scans a folder, and locks the browse and subfolder controls.
        /// </summary>
        private void UseDefaultLocation_CheckedChanged(object sender, EventArgs e)
        {
            this.browseFolderButton.Enabled = false;
            this.browseFilesButton.Enabled = false;
            this.sourcePathTextBox.Text = this.defaultLocationTextBox.Text;
            this.filesSelected = false;
            this.strSourceDirectory = this.defaultLocationTextBox.Text;
            this.includeSubfoldersCheckBox.Enabled = false;
            this.folderOptionsGroupBox.Enabled = false;
        }

        /// <summary>
        /// The shown default location is copied into the source only while its radio button is
        /// checked.
        /// </summary>
        private void ShowDefaultLocation_CheckedChanged(object sender, EventArgs e)
        {
            this.defaultLocationRadioButton.Visible = true;
            this.defaultLocationTextBox.Visible = true;
            this.defaultLocationLabel.Visible = true;
            bool flag = this.defaultLocationRadioButton.Checked;
            if (flag)
            {
                this.sourcePathTextBox.Text = this.defaultLocationTextBox.Text;
                this.filesSelected = false;
                this.strSourceDirectory = this.defaultLocationTextBox.Text;
            }
        }

        /// <summary>
        /// Hiding the default location clears the source path and re-enables both browse buttons.
        /// filesSelected is left as it was.
        /// </summary>
        private void HideDefaultLocation_CheckedChanged(object sender, EventArgs e)
        {
            this.defaultLocationRadioButton.Visible = false;
            this.defaultLocationTextBox.Visible = false;
            this.defaultLocationLabel.Visible = false;
            this.browseFolderButton.Enabled = true;
            this.browseFilesButton.Enabled = true;
            this.sourcePathTextBox.Text = string.Empty;
            this.strSourceDirectory = string.Empty;
        }

        /// <summary>
        /// A custom location starts with an empty source path and unlocks browsing and the
        /// subfolder option.
        /// </summary>
        private void CustomLocation_CheckedChanged(object sender, EventArgs e)
        {
            this.browseFolderButton.Enabled = true;
            this.browseFilesButton.Enabled = true;
            this.includeSubfoldersCheckBox.Enabled = true;
            this.folderOptionsGroupBox.Enabled = true;
            this.sourcePathTextBox.Text = string.Empty;
            this.strSourceDirectory = string.Empty;
        }

        private void ConverterLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://mbox-to-ics.example/?utm_source=migration-tool"));
        }

        /// <summary>
        /// RowIndex is -1 for the header row, so the menu opens only for data rows in the third
        /// column. The row index goes into the menu's Tag so its item handlers know which row was
        /// clicked.
        /// </summary>
        private void folderGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            bool flag = e.RowIndex >= 0 && e.ColumnIndex == 2;
            if (flag)
            {
                this.rowContextMenu.Tag = e.RowIndex;
                this.rowContextMenu.Show(Cursor.Position);
            }
        }

        #endregion

        #region "Open Wizards"


        /// <summary>
        /// Returns the output step to its starting state: first tab, "EML" format, the server,
        /// account, login and credential panels hidden, and the local save options shown and
        /// enabled.
        /// </summary>
        private void ResetOutputOptions_Click(object sender, EventArgs e)
        {
            this.wizardTabControl.SelectedIndex = 0;
            this.statusPanel.Visible = false;
            this.statusLabel.Visible = false;
            this.statusLabel.Text = "";
            this.outputFormat = "EML";
            this.advancedSettingsButton.Enabled = false;
            this.advancedSettingsButton.Visible = false;
            this.serverSettingsPanel.Visible = false;
            this.accountSettingsPanel.Visible = false;
            this.loginSettingsPanel.Visible = false;
            this.credentialsPanel.Visible = false;
            this.saveOptionsPanel.Visible = true;
            this.destinationPathTextBox.Visible = true;
            this.destinationPathLabel.Visible = true;
            this.destinationBrowseButton.Visible = true;
            this.destinationPathTextBox.Enabled = true;
            this.destinationBrowseButton.Enabled = true;
            this.splitOptionCheckBox.Enabled = true;
            this.namingOptionComboBox.Enabled = true;
            this.nextButton.Text = "&Next >>";
        }

        /// <summary>
        /// Collects a cleaned folder name from column 1 of each grid row and refuses to go on when
        /// no row has a name other than "Home (default found)". An empty grid, or rows whose value
        /// is null and throw, also counts as no selection.
        /// </summary>
        private void StartMigration_Click(object sender, EventArgs e)
        {
            bool flag = true;
            this.selectedFolderNames.Clear();
            foreach (DataGridViewRow dataGridViewRow in (IEnumerable)this.folderGridView.Rows)
            {
                try
                {
                    string text = dataGridViewRow.Cells[1].Value.ToString();
                    try
                    {
                        // The path is cut after its first backslash, then "Local Folders" and the
                        // remaining backslashes are removed. "X\\Local Folders\\Inbox" becomes
                        // "Local Folders\\Inbox", then "\\Inbox", then "Inbox".
                        int num = text.IndexOf("\\", 0);
                        bool flag2 = num != -1;
                        if (flag2)
                        {
                            text = text.Remove(0, num + 1);
                            text = text.Replace("Local Folders", "");
                            text = text.Replace("\\", "");
                        }
                    }
                    catch
                    {

                    }
                    this.selectedFolderNames.Add(text);
                    bool flag3 = text != "Home (default found)";
                    if (flag3)
                    {
                        flag = false;
                    }
                }
                catch
                {

                }
            }
            bool flag5 = flag;
            if (flag5)
            {
                string text2 = "Please select source folders to migrate Emails.";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(text2, this.appTitle, buttons, MessageBoxIcon.Exclamation);
            }
            else
            {
                this.startButton.Enabled = false;
                this.wizardTabControl.SelectedIndex = 0;
                // Only targetType 24 or 25 opens a follow-up wizard. Any other value just disables
                // Start and returns to the first tab.
                bool flag6 = this.targetType == 24;
                if (flag6)
                {
                    this.OpenFirstTargetWizard();
                }
                else
                {
                    bool flag7 = this.targetType == 25;
                    if (flag7)
                    {
                        this.OpenSecondTargetWizard();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// The continue option decides whether the main button moves on to another step or
        /// finishes.
        /// </summary>
        private void continueCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool flag = this.continueCheckBox.Checked;
            if (flag)
            {
                this.nextButton.Text = "&Next >>";
            }
            else
            {
                this.nextButton.Text = "&Finish >>";
            }
        }

        /// <summary>
        /// Only the "Select Folders" tab, matched by its trimmed caption, is handled. When both
        /// filter boxes are checked the date filter is validated, and the button reads Finish
        /// unless targetType is 24 or 25 and continue is checked.
        /// </summary>
        private void wizardTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            string text = this.wizardTabControl.SelectedTab.Text.Trim();
            bool flag = text == "Select Folders";
            if (flag)
            {
                flag = (this.filterCheckBox.Checked && this.dateFilterCheckBox.Checked);
                if (flag)
                {
                    bool flag2 = this.ValidateDateFilter();
                }
                this.nextButton.Text = "&Finish >>";
                flag = (this.targetType == 24 || this.targetType == 25);
                if (flag)
                {
                    flag = this.continueCheckBox.Checked;
                    if (flag)
                    {
                        this.nextButton.Text = "&Next >>";
                    }
                }
            }
        }

        private void tabPage_Click(object sender, EventArgs e)
        {
        }

        private void optionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Holds -1 when the combo box has no selection.
            this.selectedOptionIndex = this.optionComboBox.SelectedIndex;
        }

        /// <summary>
        /// The combo box can be used only while the option box is checked. Its stored index is not
        /// cleared when it is disabled.
        /// </summary>
        private void optionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool @checked = this.optionCheckBox.Checked;
            if (@checked)
            {
                this.optionComboBox.Enabled = true;
            }
            else
            {
                this.optionComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the same fixed web address as ConverterLink_LinkClicked.
        /// </summary>
        private void ConverterLinkSecond_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://mbox-to-ics.example/?utm_source=migration-tool"));
        }

        private void headerPanel_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
