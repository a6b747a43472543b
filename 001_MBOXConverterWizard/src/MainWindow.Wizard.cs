using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;

namespace MBOXConverterWizard
{
    public partial class MainWindow
    {
        /// <summary>
        /// Tree-filling callback: the node to add under, its source path and two image indexes.
        /// </summary>
        public delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
        private delegate void FinishTreeLoadingCallback();

        // Messages are read and written as ISO-8859-1 text so that every byte comes back unchanged.
        private static readonly Encoding RawText = Encoding.GetEncoding(28591);

        private readonly ResourceLookup cResMgr = new ResourceLookup();
        private string appDataPath;
        private string appTitle;
        private string m_strDefaultPath;
        private string c861e797c6564d47ecc8fbff8c50a4f42;
        private string strReportFolder;
        private string strConvertNotes;
        private string strFileLocal;
        private int intSourceType;

        // Select Source
        private int targetType = 24;
        private string strSourceDirectory = string.Empty;
        private string selectedPath = string.Empty;
        private bool filesSelected;
        private bool scanSubfolders;
        private bool continueSearch;
        private bool bFilterlist;
        private TreeNode lastAddedNode;
        private List<string> subDirectories = new List<string>();
        private List<string> selectedFiles = new List<string>();

        // Select Folders
        private long selectionCount;
        private List<string> ListSelectedPath = new List<string>();
        private List<string> mailboxNames = new List<string>();
        private List<string> selectedFolderNames = new List<string>();
        private ArrayList srcMboxFiles = new ArrayList();
        private ArrayList srcFoldersList = new ArrayList();
        private bool blMailboxFolders;
        private string outputFormat;
        private int selectedOptionIndex;

        // Destination and import
        private IEWSClient Client;
        private string Client_User = string.Empty;
        private string c056478a23b9a53caf4e5bce9b29a3338;
        private OAuthNetworkCredential cf3fd6caa7a96de6569c1fd90373b3c6e;
        private IPublicClientApplication c4dfd4bfd63a8864d71da7ad0aebcc3f5;
        private ExchangeMailboxInfo MBindInfo;
        private ExchangeFolderInfo CdmsFolderInfo;
        private List<string> Gene_AccountCheckBoxList = new List<string>();
        private List<string> gene_txtmigratedmail = new List<string>();
        private string global_Connecting_folderName;
        private bool blStopProcess;
        private bool blItemsSkipped;
        private string strHeading;
        private string strCurrentFolderPath;
        private string strRetryFolderNames;
        private string strRetryDatabaseName;
        private bool blRetryDatabaseFolder;
        private bool blRetryCalendar;
        private bool blRetryTask;
        private bool blRetryContact;
        private bool retryParentFolder;
        private bool retryFolderOptions;

        public MainWindow()
        {
            InitializeComponent();
            string programFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MBOXConverterWizard");
            appDataPath = programFolder.Replace('/', '\\');
            m_strDefaultPath = appDataPath;
            // The temporary folder path already ends in a separator, so file names can be appended
            // to it directly.
            c861e797c6564d47ecc8fbff8c50a4f42 = appDataPath + "\\Temp\\";
            // In the system's own form and ending in a separator, so that the report's path reaches
            // the text viewer whole also where the process arguments treat "\" as an escape (Mono).
            strReportFolder = Path.Combine(programFolder, "Report") + Path.DirectorySeparatorChar;
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // exists.
            Directory.CreateDirectory(c861e797c6564d47ecc8fbff8c50a4f42);
            Directory.CreateDirectory(strReportFolder);
            appTitle = Text;
            strConvertNotes = Text;
            strFileLocal = "Local Files";
            intSourceType = 11;
            // The usual Thunderbird profile folder under the user's roaming application data.
            defaultLocationTextBox.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Thunderbird", "Profiles").Replace('/', '\\');
        }

        #region Select Source

        private void Destination_CheckedChanged(object sender, EventArgs e)
        {
            targetType = office365RadioButton.Checked ? 24 : 25;
        }

        private void BrowseFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(new FolderSelect.WindowWrapper(Handle)) == DialogResult.OK)
                {
                    sourcePathTextBox.Text = dialog.SelectedPath.Replace('/', '\\');
                    strSourceDirectory = sourcePathTextBox.Text;
                    // A newly chosen folder drops any earlier file choice.
                    filesSelected = false;
                }
            }
        }

        private void Search_Click(object sender, EventArgs e)
        {
            SearchConfirm_Click(sender, e);
            // SearchConfirm_Click decides continueSearch. The IsBusy check is needed because
            // RunWorkerAsync throws while the worker still runs.
            if (continueSearch && !fillTreeWorker.IsBusy)
            {
                folderTreeView.Nodes.Clear();
                loadingPictureBox.Visible = true;
                loadingLabel.Visible = true;
                fillTreeWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Lists the top-level sub-folders of path in subDirectories when sub-folders are scanned (none
        /// otherwise), since GetSubDirectory only adds a folder found below one of them, then fills
        /// the tree below node.
        /// </summary>
        private void AddDirectoryToTree(string path, TreeNode node)
        {
            // Cleared on every call so a new search never keeps folders from an earlier one.
            subDirectories.Clear();
            if (scanSubfolders)
            {
                subDirectories.AddRange(Array.ConvertAll(Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly), p => p.Replace('/', '\\')));
            }
            GetSubDirectory(path, node);
        }

        /// <summary>Drops Thunderbird's ".sbd" ending, so a folder "Inbox.sbd" merges into the "Inbox" node.</summary>
        private void FileNameConverter(ref string name)
        {
            if (name.EndsWith(".sbd", StringComparison.OrdinalIgnoreCase))
            {
                // Removes the four characters of ".sbd", in any case: "Inbox.SBD" becomes "Inbox".
                name = name.Substring(0, name.Length - 4);
            }
        }

        /// <summary>
        /// Returns the Tag of every checked node that names a mail file or a folder holding files ending
        /// in "mbox", and adds the same paths, index for index, to mboxPaths.
        /// </summary>
        private List<string> GetCheckedPaths(TreeNodeCollection nodes, ref List<string> mboxPaths)
        {
            List<string> paths = new List<string>();
            foreach (TreeNode node in nodes)
            {
                string path = node.Tag as string;
                // A folder counts only when it directly holds a file whose name ends in "mbox",
                // such as "Inbox.mbox". A node without a string Tag is skipped, but its children
                // are still visited.
                if (node.Checked && path != null && (File.Exists(path) || (Directory.Exists(path) && Directory.GetFiles(path, "*mbox").Length > 0)))
                {
                    paths.Add(path);
                    mboxPaths.Add(path);
                }
                // Children are always visited, so a checked folder and its checked sub-folders are
                // both listed. mboxPaths is filled in the same order as paths.
                paths.AddRange(GetCheckedPaths(node.Nodes, ref mboxPaths));
            }
            return paths;
        }

        private void SetBusyState(bool busy)
        {
            // Invoke waits until the UI thread has set the cursor, so this can be called from a
            // worker thread.
            Invoke((MethodInvoker)(() => UseWaitCursor = busy));
        }

        /// <summary>Lists the loaded folders on Select Folders and shows that page.</summary>
        private void ReportSelectionCount(long count)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<long>(ReportSelectionCount), count);
                return;
            }
            folderGridView.Rows.Clear();
            for (int i = 0; i < srcFoldersList.Count; i++)
            {
                string folder = srcFoldersList[i].ToString();
                // Shows the path starting at the last segment of the source folder. Example:
                // source "C:\Mail\Profile" and folder "C:\Mail\Profile\Inbox" give
                // "Profile\Inbox". Rows are numbered from 1.
                folderGridView.Rows.Add(i + 1, folder.Substring(strSourceDirectory.LastIndexOf('\\') + 1));
            }
            selectionCountLabel.Text = "Selection " + count + ": " + srcFoldersList.Count + " folder(s)";
            wizardTabControl.SelectedIndex = 1;
        }

        #endregion

        #region Select Folders

        private void RemoveRow_Click(object sender, EventArgs e)
        {
            // The grid, srcMboxFiles and srcFoldersList hold the same folders index for index.
            // Removing one row from all three keeps them in step.
            int row = (int)rowContextMenu.Tag;
            folderGridView.Rows.RemoveAt(row);
            srcMboxFiles.RemoveAt(row);
            srcFoldersList.RemoveAt(row);
        }

        private bool ValidateDateFilter()
        {
            // Only the dates are compared, so a range that starts and ends on the same day is
            // allowed.
            if (dateFromPicker.Value.Date > dateToPicker.Value.Date)
            {
                MessageBox.Show("The start date of the date filter is after its end date.", appTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (wizardTabControl.SelectedIndex == 0)
            {
                if (!loadSelectionWorker.IsBusy)
                {
                    // The selection loads in the background, and a second click while it is still
                    // loading is ignored.
                    loadSelectionWorker.RunWorkerAsync();
                }
            }
            else if (wizardTabControl.SelectedIndex == 1)
            {
                StartMigration_Click(sender, e);
            }
            else
            {
                ConnectAndImport();
            }
        }

        #endregion

        #region Destination

        private void OpenFirstTargetWizard()
        {
            // Decided from the rows left on Select Folders: true when every mailbox lies inside a sub-folder of the source.
            blMailboxFolders = true;
            // An empty list leaves the value true.
            foreach (string mboxFile in srcMboxFiles)
            {
                // Example: source "C:\Mail" (7 characters). "C:\Mail\a.mbox" has no "\" after
                // position 8, so it gives false; "C:\Mail\Acc\a.mbox" has one. The length test
                // keeps the start index within the string.
                if (mboxFile.Length <= strSourceDirectory.Length + 1 || mboxFile.IndexOf('\\', strSourceDirectory.Length + 1) == -1)
                {
                    blMailboxFolders = false;
                }
            }
            wizardTabControl.SelectedIndex = 2;
            saveOptionsPanel.Visible = false;
            serverSettingsPanel.Visible = true;
            loginSettingsPanel.Visible = true;
            credentialsPanel.Visible = true;
            accountSettingsPanel.Visible = true;
            accountMapGridView.Rows.Clear();
            foreach (string mailboxName in mailboxNames)
            {
                accountMapGridView.Rows.Add(false, mailboxName, string.Empty);
            }
            // The "&" makes Alt+F the button's shortcut.
            nextButton.Text = "&Finish >>";
        }

        private void OpenSecondTargetWizard()
        {
            OpenFirstTargetWizard();
        }

        /// <summary>
        /// Finish: connects to the EWS address with the user's credentials and binds the user's
        /// mailbox, then runs the import off the UI thread. A failed connection is shown and the page
        /// stays.
        /// </summary>
        private void ConnectAndImport()
        {
            try
            {
                c056478a23b9a53caf4e5bce9b29a3338 = serverAddressTextBox.Text.Trim();
                if (targetType == 24)
                {
                    // The Office 365 client application is built only for destination type 24,
                    // with the tenant typed by the user.
                    c4dfd4bfd63a8864d71da7ad0aebcc3f5 = PublicClientApplicationBuilder.Create(ConfigurationManager.AppSettings["Office365ClientId"]).WithTenantId(txt_Tenant.Text.Trim()).Build();
                }
                Client = EWSClient.GetEWSClient(c056478a23b9a53caf4e5bce9b29a3338, c365869a093c4349697904cf7c7f6c06b.Text, c0aa0e89f83e517485d955203cb9a030d.Text);
                // With this set, a "/" in a folder name nests one folder inside another.
                Client.UseSlashAsFolderSeparator = true;
                // A failure to bind the mailbox also ends up in the catch below, so the page stays
                // as it is.
                MBindInfo = Client.GetMailboxInfo(c365869a093c4349697904cf7c7f6c06b.Text);
                Client_User = c365869a093c4349697904cf7c7f6c06b.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to connect: " + ex.Message, strConvertNotes, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Rebuilt from the checked rows, index for index: entry i of the first list is a
            // source name, entry i of the second its target. Convert gives false for an empty
            // check cell and "" for an empty text cell, so Trim cannot fail.
            Gene_AccountCheckBoxList.Clear();
            gene_txtmigratedmail.Clear();
            foreach (DataGridViewRow row in accountMapGridView.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    Gene_AccountCheckBoxList.Add(Convert.ToString(row.Cells[1].Value));
                    gene_txtmigratedmail.Add(Convert.ToString(row.Cells[2].Value).Trim());
                }
            }
            // Reset before each run so a stop or skip from an earlier run does not carry over.
            blStopProcess = false;
            blItemsSkipped = false;
            // The controls stay disabled until EnableControls (FinishMigration) runs.
            wizardTabControl.Enabled = false;
            nextButton.Enabled = false;
            statusPanel.Visible = true;
            statusLabel.Visible = true;
            // A background thread does not keep the process alive after the window closes.
            new Thread(ImportMboxFilesToExchange) { IsBackground = true }.Start();
        }

        private void EnableControls()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(EnableControls));
                return;
            }
            wizardTabControl.Enabled = true;
            nextButton.Enabled = true;
        }

        #endregion

        #region Import

        /// <summary>Appends one line to the report that the summary opens.</summary>
        private void WToLogFile(string text)
        {
            // Creates the file on the first call. Each call opens and closes the file again.
            File.AppendAllText(strReportFolder + "\\Report-XML.xml", text + Environment.NewLine);
        }

        /// <summary>
        /// Turns a source path into the target folder path as the tree names it: the endings the tree
        /// drops from labels and Thunderbird's ".sbd" are dropped from every segment.
        /// </summary>
        private void CleanFolderPath(ref string folderPath)
        {
            // Example: "Local\Inbox.sbd\Work.mbox" becomes "Local\Inbox\Work". An ending is
            // removed only right before a "\" or at the end, so "a.mboxes" stays as it is.
            folderPath = Regex.Replace(folderPath, @"\.(mbox|emlx|eml|emln|sbd)(?=\\|$)", "", RegexOptions.IgnoreCase);
        }

        /// <summary>Replaces the seven default names with the display names of the mailbox's own folders.</summary>
        private void GetLocalizedFolderNames(ref string deletedItems, ref string inbox, ref string outbox, ref string drafts, ref string sentItems, ref string calendar, ref string contacts)
        {
            // Each name is read with its own call. If any call throws, the arguments before it
            // have already been replaced.
            deletedItems = Client.GetFolderInfo(MBindInfo.DeletedItemsUri).DisplayName;
            inbox = Client.GetFolderInfo(MBindInfo.InboxUri).DisplayName;
            outbox = Client.GetFolderInfo(MBindInfo.OutboxUri).DisplayName;
            drafts = Client.GetFolderInfo(MBindInfo.DraftsUri).DisplayName;
            sentItems = Client.GetFolderInfo(MBindInfo.SentItemsUri).DisplayName;
            calendar = Client.GetFolderInfo(MBindInfo.CalendarUri).DisplayName;
            contacts = Client.GetFolderInfo(MBindInfo.ContactsUri).DisplayName;
        }

        /// <summary>Waits, with the user, until the missing target mailbox has been created on the server.</summary>
        private void CreateNewMailbox()
        {
            // This blocks the calling thread until OK is pressed, and it returns whether or not
            // the mailbox now exists.
            TopMostMessageBox.Show("The target mailbox does not exist yet. Create it on the server, then press OK to go on.", strConvertNotes);
        }

        /// <summary>
        /// Imports the messages of mboxFile (a folder: its first file ending in "mbox") into
        /// targetFolder. A file that starts with a "From " line holds one message per "From " line;
        /// any other file is one message.
        /// </summary>
        private void ReadFolderStructure(int index, int sourceType, object sourceFolderItem, string folderPath, string sourceFolder, string parentFolderName, object sourceStore, object targetStore, ExchangeFolderInfo targetFolder, string mboxFile)
        {
            // Runs on the import thread, so the label is updated through Invoke.
            Invoke((MethodInvoker)(() => statusLabel.Text = "Importing " + folderPath));
            int imported = 0;
            try
            {
                string mailFile = mboxFile;
                if (Directory.Exists(mailFile))
                {
                    // A folder with no matching file throws here. The outer catch logs it as
                    // unreadable.
                    mailFile = Directory.GetFiles(mailFile, "*mbox", SearchOption.TopDirectoryOnly)[0];
                }
                // ISO-8859-1 maps each byte to one character, and GetBytes below turns it back
                // into the same bytes.
                string content = RawText.GetString(File.ReadAllBytes(mailFile));
                List<string> messages = new List<string>();
                if (content.StartsWith("From "))
                {
                    int start = 0;
                    while (start < content.Length)
                    {
                        // Example: "From a\nX\nFrom b\nY\n" gives "X\n" and "Y\n". Each "From "
                        // line is dropped, and each message keeps its final newline.
                        int next = content.IndexOf("\nFrom ", start);
                        int end = next == -1 ? content.Length : next + 1;
                        int body = content.IndexOf('\n', start);
                        // A "From " line with no text before the next one gives an empty message.
                        messages.Add(body == -1 || body >= end ? string.Empty : content.Substring(body + 1, end - body - 1));
                        start = end;
                    }
                }
                else
                {
                    messages.Add(content);
                }
                // Dates are filtered only when both the filter box and the date box are checked.
                bool filterByDate = filterCheckBox.Checked && dateFilterCheckBox.Checked;
                foreach (string message in messages)
                {
                    // Stop is checked between messages, so the message in progress is finished
                    // first.
                    if (blStopProcess) break;
                    try
                    {
                        string text = message;
                        cniDatePressed(ref text);
                        MailMessage mail = MailMessage.Load(new MemoryStream(RawText.GetBytes(text)));
                        // Both ends of the range are included, and only the date part is compared.
                        if (filterByDate && (mail.Date.Date < dateFromPicker.Value.Date || mail.Date.Date > dateToPicker.Value.Date))
                        {
                            continue;
                        }
                        Client.AppendMessage(targetFolder.Uri, mail);
                        imported++;
                    }
                    catch (Exception ex)
                    {
                        // A failing message is logged and skipped, and the rest of the file is
                        // still imported.
                        blItemsSkipped = true;
                        WToLogFile("   Skipped a message of " + folderPath + ": " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                blItemsSkipped = true;
                WToLogFile("   Could not read " + mboxFile + ": " + ex.Message);
            }
            // Always written, even after a read failure, with the count of messages appended up to
            // then.
            WToLogFile(folderPath + ": " + imported + " item(s) imported");
        }

        #endregion
    }
}
