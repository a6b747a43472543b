/*
 * Imports a tree of source folders into Exchange mailboxes. One method walks the selected files,
 * works out a target Exchange folder for each one, and passes the file and that folder to
 * ReadFolderStructure. With admin impersonation, each file's first path segment is matched to an
 * account, that mailbox is impersonated, and its bind info replaces MBindInfo. Without
 * impersonation, every file goes to the mailbox already bound. State moves between steps through
 * the form's shared fields: Client, MBindInfo, CdmsFolderInfo, the retry fields read by
 * RecreateMailboxFolder, and flags such as blStopProcess and blItemsSkipped, ending in a summary
 * and an optional report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Reads form controls and shared fields, so strSourceDirectory, srcMboxFiles,
        /// srcFoldersList, Client and MBindInfo must be set before the call. Each path in
        /// srcMboxFiles is expected to start with strSourceDirectory plus a backslash, because
        /// relative paths are cut at strSourceDirectory.Length + 1. srcFoldersList is read with the
        /// same index as srcMboxFiles, so it needs at least as many entries.
        /// </summary>
        private void ImportMboxFilesToExchange()
        {
            // This try only catches what gets past the per-file handling. When it fires, the
            // summary, the skipped-items notice and the report are all skipped.
            try
            {
                // The tenant text is the first part of the folder path used in single-file mode.
                string strTenant = txt_Tenant.Text.ToString();

                string strConnectingfolderName = string.Empty;
                // Takes the last segment of the source directory. For "C:\Exports\Export" the last
                // backslash is at index 10, so the name is "Export". A directory that ends in a
                // backslash, or has none, gives an empty name.
                int ind = strSourceDirectory.ToString().LastIndexOf('\\');
                if (ind != -1)
                {
                    strConnectingfolderName = strSourceDirectory.ToString().Substring(ind + 1);
                }
                // With tenant "tenantA" and the directory above, strTenant becomes
                // "tenantA/Export". With an empty segment it ends in a bare "/".
                strTenant += "/" + strConnectingfolderName;

                // Kept in a shared field because, in single-file mode, the retry loop puts it in
                // front of every target folder name.
                global_Connecting_folderName = strTenant;

                // Used as the start index when looking for the backslash that follows the source
                // directory in each file path.
                int srcDirectory_Length = strSourceDirectory.Length;
                // Stays true only while every file checked lies under the same first subfolder.
                // Once set to false, nothing here sets it back. It then stops the
                // non-impersonation branch from treating the first segment as a mailbox folder.
                bool blCreateFolder = true;
                // Without impersonation the bound mailbox never changes, so the folder check and
                // the base folder lookup are done once here. With impersonation the same work is
                // repeated for each file after the mailbox changes.
                if (!(rbt_ImpersonatingAdmin.Checked))
                {
                    if (rbtn_MultipleMBOXFiles.Checked)
                    {
                        try
                        {
                            string strConnectingSubFolder = string.Empty;
                            string strConnectingSubfolderName = string.Empty;
                            // Compares every file against the first one. The loop stops at the
                            // first file that does not share its leading subfolder.
                            for (int i = 0; i < srcMboxFiles.Count; i++)
                            {
                                ind = srcMboxFiles[i].ToString().IndexOf('\\', srcDirectory_Length);
                                if (ind != -1)
                                {
                                    strConnectingSubFolder = srcMboxFiles[i].ToString().Substring(ind + 1);
                                    // The first file sets the reference segment, and each later
                                    // file must start with it. This is a prefix test, so
                                    // "user10\Inbox" still passes against "user1".
                                    if (i > 0)
                                    {
                                        if (strConnectingSubFolder.IndexOf(strConnectingSubfolderName, 0) != 0)
                                        {
                                            blCreateFolder = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // For "user1\Inbox" the first backslash is at 5, which
                                        // leaves "user1". A first file with no further backslash
                                        // keeps its whole relative name. If the first file has no
                                        // separator after the source directory, the reference
                                        // stays empty and every prefix test passes.
                                        strConnectingSubfolderName = strConnectingSubFolder;
                                        ind = strConnectingSubfolderName.IndexOf(@"\", 0);
                                        if (ind != -1)
                                        {
                                            strConnectingSubfolderName = strConnectingSubfolderName.Substring(0, ind);
                                        }
                                    }
                                }
                            }
                        }
                        catch { }

                        // In multiple-file mode the base folder is the mailbox root. Subfolders
                        // are created later from each file's own path.
                        CdmsFolderInfo = Client.GetFolderInfo(MBindInfo.RootUri);
                    }
                    else
                    {
                        // With a single import, one folder named after the tenant path is reused
                        // if it exists, and otherwise created at the root. Because slash separation
                        // is on, "tenant/Export" becomes nested folders.
                        Client.FolderExists(MBindInfo.RootUri, strTenant, out CdmsFolderInfo);
                        if (CdmsFolderInfo == null) CdmsFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strTenant);
                    }
                }

                // These hold the mailbox folder name and the address from the previous file.
                // Logging therefore happens once per run of files for the same account, and the
                // name can be stripped from folder paths later.
                string strPreviousDatabasename = string.Empty;
                string strPreviousEmailAddress = string.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    // Reset for each file. It is set to true when the first path segment names a
                    // mailbox folder, and that later decides whether the segment is stripped and
                    // the well-known-folder mapping is used.
                    bool blDatabaseFolder = false;

                    if (rbt_ImpersonatingAdmin.Checked)
                    {
                        // When impersonation is on but mailbox folders are off, no impersonation
                        // happens here. The file then goes to whatever mailbox MBindInfo holds,
                        // with blDatabaseFolder left false.
                        if (blMailboxFolders)
                        {
                            try
                            {
                                blDatabaseFolder = true;

                                // Stays empty unless a matching account is found. An empty value
                                // skips the file further down.
                                string strAccountname = string.Empty;

                                string strDatabaseName = srcMboxFiles[i].ToString();

                                try
                                {
                                    // Removes the source directory and its trailing backslash. A
                                    // path no longer than that makes Substring throw, and the file
                                    // is skipped without setting blItemsSkipped.
                                    strDatabaseName = strDatabaseName.Substring(strSourceDirectory.Length + 1);
                                }
                                catch
                                {
                                    continue;
                                }

                                // Keeps only the first segment. A file lying directly in the
                                // source directory has no second separator and is skipped.
                                int findIndDatabaseStartingSlash = strDatabaseName.IndexOf('\\');
                                if (findIndDatabaseStartingSlash != -1)
                                {
                                    strDatabaseName = strDatabaseName.Substring(0, findIndDatabaseStartingSlash);
                                } else continue;

                                #region check mail box exits and impersonate that folder

                                #region remove spcial values

                                // Only these five spellings are removed, wherever they appear in
                                // the name. Any characters after the marker stay, and other
                                // casings are left as they are.
                                strDatabaseName = strDatabaseName.Replace("(mbox", "");
                                strDatabaseName = strDatabaseName.Replace("(mbx", "");
                                strDatabaseName = strDatabaseName.Replace("(Mbox", "");
                                strDatabaseName = strDatabaseName.Replace("(MBOX", "");
                                strDatabaseName = strDatabaseName.Replace("(MBOx", "");

                                #endregion remove spcial values

                                // Finds the account whose name equals the folder name, ignoring
                                // case. The length test together with either prefix test allows
                                // only whole-name equality. The first match wins, and its address
                                // is read from gene_txtmigratedmail at the same index, so the two
                                // lists must stay aligned.
                                for (int k = 0; k < Gene_AccountCheckBoxList.Count; k++)
                                {
                                    try
                                    {
                                        // Here IndexOf counts strDatabaseName.Length characters
                                        // inside the account name. That throws when the account
                                        // name is shorter, and the catch simply moves on to the
                                        // next entry.
                                        if ((strDatabaseName.IndexOf(Gene_AccountCheckBoxList[k], 0, strDatabaseName.Length, StringComparison.OrdinalIgnoreCase) == 0 || Gene_AccountCheckBoxList[k].IndexOf(strDatabaseName, 0, strDatabaseName.Length, StringComparison.OrdinalIgnoreCase) == 0) && Gene_AccountCheckBoxList[k].Length == strDatabaseName.Length)
                                        {
                                            strAccountname = gene_txtmigratedmail[k];
                                            break;
                                        }
                                    }
                                    catch { }
                                }

                                // A folder with no matching account is skipped silently and is not
                                // counted in blItemsSkipped.
                                if (strAccountname != "")
                                {
                                    try
                                    {
                                        try
                                        {
                                            // Client_User records the impersonated address so that
                                            // RecreateMailboxFolder can use it in the retry loop.
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, strAccountname);
                                            Client_User = strAccountname;
                                        }
                                        catch (Exception exCreateUser)
                                        {
                                            // A missing mailbox, or "User not found" when
                                            // intDestinationType is 24, leads to CreateNewMailbox;
                                            // any other failure waits five seconds. In both cases
                                            // impersonation is tried once more. A second failure
                                            // goes to the outer catch, which shows a message and
                                            // skips the file.
                                            if (exCreateUser.Message.IndexOf("ErrorNonExistentMailbox", 0) != -1 || (exCreateUser.Message.IndexOf("Error impersonating user, User not found", 0) != -1 && intDestinationType == 24))
                                            {
                                                CreateNewMailbox();
                                            }
                                            else
                                            {
                                                Thread.Sleep(5000);
                                            }

                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, strAccountname);
                                            Client_User = strAccountname;
                                        }

                                        // From here on, MBindInfo describes the impersonated
                                        // mailbox. Every RootUri, InboxUri and similar URI used
                                        // below for this file belongs to it.
                                        var MailboxApi = Client.GetMailboxInfo(strAccountname);
                                        MBindInfo = MailboxApi;

                                        string strUsermigrateUserAccount = strAccountname;

                                        // Logs only when the address differs from the previous
                                        // file's, so consecutive files for one mailbox produce a
                                        // single entry. Errors while writing the log are ignored.
                                        if (!(strUsermigrateUserAccount == strPreviousEmailAddress))
                                        {
                                            if (strUsermigrateUserAccount.Length > 0)
                                            {
                                                try
                                                {
                                                    // strHeading is a shared field that is updated with
                                                    // the mailbox being impersonated.
                                                    strHeading = "Impersonating " + strDatabaseName + " Mailbox";
                                                    string strLogtext = string.Empty;

                                                    strLogtext = "<font color=black><Bold>Impersonating Mailbox" + ": </Bold></font>" + strDatabaseName;
                                                    WToLogFile(strLogtext);
                                                    strLogtext = "   <font color=black><Bold>Impersonated EmailAddress" + ": </Bold></font>" + strUsermigrateUserAccount;
                                                    WToLogFile(strLogtext);
                                                }
                                                catch
                                                {

                                                }
                                            }

                                            // strPreviousDatabasename is later removed from the
                                            // target path, so the mailbox folder does not itself
                                            // become an Exchange folder.
                                            strPreviousDatabasename = strDatabaseName;
                                            strPreviousEmailAddress = strUsermigrateUserAccount;
                                        }
                                    }
                                    catch (Exception exImpersonateUser)
                                    {
                                        DialogResult result;

                                        MessageBoxButtons buttons = MessageBoxButtons.OK;

                                        string strImpErrormessage = "O365 API Error When Impersonating User, " + strAccountname + Environment.NewLine + "Message: " + exImpersonateUser.Message;

                                        // The modal box stops the loop until the user dismisses
                                        // it. The file is then skipped and the next one is tried.
                                        result = System.Windows.Forms.MessageBox.Show(strImpErrormessage, strConvertNotes, buttons, MessageBoxIcon.Exclamation);
                                        continue;
                                    }
                                }
                                else
                                {
                                    continue;
                                }

                                #endregion check mail box exits and impersonate that folder

                                // Repeats the subfolder check and the base folder lookup against
                                // the newly bound mailbox, because the pass before the loop is
                                // skipped in this mode.
                                if (rbtn_MultipleMBOXFiles.Checked)
                                {
                                    try
                                    {
                                        string strConnectingSubFolder = string.Empty;
                                        string strConnectingSubfolderName = string.Empty;
                                        for (int j = 0; j < srcMboxFiles.Count; j++)
                                        {
                                            ind = srcMboxFiles[j].ToString().IndexOf('\\', srcDirectory_Length);
                                            if (ind != -1)
                                            {
                                                strConnectingSubFolder = srcMboxFiles[j].ToString().Substring(ind + 1);
                                                if (j > 0)
                                                {
                                                    if (strConnectingSubFolder.IndexOf(strConnectingSubfolderName, 0) != 0)
                                                    {
                                                        blCreateFolder = false;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    strConnectingSubfolderName = strConnectingSubFolder;
                                                    ind = strConnectingSubfolderName.IndexOf(@"\", 0);
                                                    if (ind != -1)
                                                    {
                                                        strConnectingSubfolderName = strConnectingSubfolderName.Substring(0, ind);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }

                                    // In multiple-file mode the impersonated mailbox's root
                                    // becomes the base folder.
                                    CdmsFolderInfo = Client.GetFolderInfo(MBindInfo.RootUri);
                                }
                                else
                                {
                                    // In single-file mode the tenant-path folder is found or
                                    // created in this mailbox's root, the same way as without
                                    // impersonation.
                                    Client.FolderExists(MBindInfo.RootUri, strTenant, out CdmsFolderInfo);
                                    if (CdmsFolderInfo == null) CdmsFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strTenant);
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // Without impersonation, the first segment counts as a mailbox folder only
                        // when blCreateFolder held for all files. Its name is kept so it can be
                        // removed from the target path.
                        if (blMailboxFolders && blCreateFolder)
                        {
                            string strDatabaseName = srcMboxFiles[i].ToString();
                            try
                            {
                                strDatabaseName = strDatabaseName.Substring(strSourceDirectory.Length + 1);
                            }
                            catch
                            {
                                continue;
                            }

                            // A file directly under the source directory leaves blDatabaseFolder
                            // false and keeps strPreviousDatabasename from an earlier file.
                            int findIndDatabaseStartingSlash = strDatabaseName.IndexOf('\\');
                            if (findIndDatabaseStartingSlash != -1)
                            {
                                strDatabaseName = strDatabaseName.Substring(0, findIndDatabaseStartingSlash);
                                strPreviousDatabasename = strDatabaseName;
                                blDatabaseFolder = true;
                            }
                        }
                        else if (!blMailboxFolders && blCreateFolder)
                        {
                            // Without mailbox folders, blDatabaseFolder alone turns on the
                            // well-known-folder mapping. strPreviousDatabasename stays empty, so
                            // nothing is stripped.
                            blDatabaseFolder = true;
                        }
                    }

                    // Any exception from here to the end of this file's handling sets
                    // blItemsSkipped, and the loop moves on to the next file.
                    try
                    {
                        // The stop flag is checked once per file. A stop request therefore takes
                        // effect before the next file and jumps to the summary.
                        if (blStopProcess) break;

                        string strFolderNames = string.Empty;

                        // Set when the relative path starts with the MID_Imports marker. Such
                        // files are placed below the "Imports" folder.
                        bool blMID_isFolderFile = false;

                        string MID_mbinput = string.Empty;

                        bool blIsCalendar = false;
                        bool blIsTask = false;
                        bool blIsNote = false;
                        bool blIsContact = false;

                        #region Filter MID_FolderName

                        try
                        {
                            // Builds the relative path again. For "user1\Mail\Mail\Inbox" the
                            // replacement gives "user1\Inbox". If this fails the path is empty,
                            // the MID_Imports test is skipped, and the folder splitting below
                            // produces just "\".
                            MID_mbinput = srcMboxFiles[i].ToString().Substring(srcDirectory_Length + 1);

                            if (MID_mbinput.Length > 5)
                            {
                                MID_mbinput = MID_mbinput.Replace(@"\Mail\Mail", "");
                            }
                        }
                        catch
                        {
                            MID_mbinput = String.Empty;
                        }

                        try
                        {
                            // The non-impersonation path stores the raw first segment, so the
                            // markers are removed here before it is used for stripping.
                            strPreviousDatabasename = strPreviousDatabasename.Replace("(mbox", "");
                            strPreviousDatabasename = strPreviousDatabasename.Replace("(mbx", "");
                            strPreviousDatabasename = strPreviousDatabasename.Replace("(Mbox", "");
                            strPreviousDatabasename = strPreviousDatabasename.Replace("(MBOX", "");
                            strPreviousDatabasename = strPreviousDatabasename.Replace("(MBOx", "");
                        }
                        catch { }

                        if (MID_mbinput.Length > 0)
                        {
                            if (MID_mbinput.IndexOf(@"MID_Imports", 0, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                blMID_isFolderFile = true;
                            }
                        }

                        // Marker removal runs on the whole relative path, and only after the
                        // MID_Imports test has used the unaltered text.
                        MID_mbinput = MID_mbinput.Replace("(mbox", "");
                        MID_mbinput = MID_mbinput.Replace("(mbx", "");
                        MID_mbinput = MID_mbinput.Replace("(Mbox", "");
                        MID_mbinput = MID_mbinput.Replace("(MBOX", "");
                        MID_mbinput = MID_mbinput.Replace("(MBOx", "");

                        #endregion Filter MID_FolderName

                        // Folder splitting runs only when the source directory contains a
                        // backslash. Otherwise strFolderNames stays empty and no item type is
                        // guessed from the name.
                        if (strSourceDirectory.ToString().LastIndexOf('\\') != -1)
                        {
                            int ind_indexofslash;
                            // Removes one segment per pass and joins the segments with
                            // backslashes; when it ends, MID_mbinput holds only the leaf.
                            // "user1\Inbox\Work" gives "user1\Inbox\Work" with leaf "Work". A
                            // single segment "Inbox" gives "\Inbox", with a leading backslash.
                            while ((ind_indexofslash = MID_mbinput.IndexOf('\\')) != -1)
                            {
                                string strMID_FolderName = MID_mbinput.Substring(0, ind_indexofslash);
                                if (strFolderNames.Length == 0)
                                {
                                    strFolderNames += strMID_FolderName;
                                }
                                else
                                {
                                    strFolderNames = strFolderNames + '\\' + strMID_FolderName;
                                }

                                MID_mbinput = MID_mbinput.Remove(0, ind_indexofslash + 1);
                            }

                            strFolderNames = strFolderNames + '\\' + MID_mbinput;

                            // The ending of the leaf picks at most one item type, tested in this
                            // order. So "Team Contacts" becomes a contact folder and "Meeting
                            // Notes" a note folder. CheckFileRawLevel can still change these
                            // flags.
                            string strLeafName = MID_mbinput.ToLower();
                            if (strLeafName.EndsWith("contacts") || strLeafName.EndsWith("address book") || strLeafName.EndsWith("addressbook") || strLeafName.EndsWith("people") || strLeafName.EndsWith("collected addresses") || strLeafName.EndsWith("vcards"))
                            {
                                blIsContact = true;
                            }
                            else if (strLeafName.EndsWith("calendar") || strLeafName.EndsWith("appointments") || strLeafName.EndsWith("meetings"))
                            {
                                blIsCalendar = true;
                            }
                            else if (strLeafName.EndsWith("notes"))
                            {
                                blIsNote = true;
                            }
                            else if (strLeafName.EndsWith("tasks"))
                            {
                                blIsTask = true;
                            }
                        }

                        #region Verify each folder is File or Folder

                        try
                        {
                            // srcFoldersList[i] is the directory belonging to srcMboxFiles[i].
                            // Only the top level is searched. A missing directory makes GetFiles
                            // throw, and the empty catch keeps the name-based flags.
                            string srcFilepath = srcFoldersList[i].ToString();
                            List<string> Inbox_lst = new List<string>();
                            // Looks for .msg files whose lowercased path contains the text used in
                            // this test, which is lowercase too.
                            string[] fileEntries = Directory.GetFiles(srcFilepath, @"*.msg", SearchOption.TopDirectoryOnly);

                            for (int j = 0; j < fileEntries.Length; j++)
                            {
                                if (fileEntries[j].ToLower().IndexOf(@"presrelfiles", 0) != -1)
                                {
                                    Inbox_lst.Add(fileEntries[j]);
                                }
                            }
                            // If any file matched, the first one returned is examined. Otherwise
                            // the directory path itself is passed on.
                            if (Inbox_lst.Count > 0)
                                srcFilepath = Inbox_lst[0];

                            try
                            {
                                if (File.Exists(srcFilepath) && Inbox_lst.Count > 0)
                                {
                                    string strsrcFilepath = srcFilepath;
                                    // CheckFileRawLevel gets the four type flags by ref and can
                                    // override the guess made from the name.
                                    CheckFileRawLevel(MID_mbinput, strsrcFilepath, ref blIsContact, ref blIsCalendar, ref blIsNote, ref blIsTask, "");
                                }
                                else
                                {
                                    string strsrcFilepath = srcFoldersList[i].ToString();
                                    CheckFileRawLevel(MID_mbinput, strsrcFilepath, ref blIsContact, ref blIsCalendar, ref blIsNote, ref blIsTask, "");
                                }
                            }
                            catch { }
                        }
                        catch
                        {

                        }

                        #endregion Verify each folder is File or Folder

                        // Selective import applies only when at least one of the three boxes is
                        // ticked; with none ticked, every file is imported. "Mail" means anything
                        // that is neither calendar nor contact, so note and task folders follow
                        // the mail box. A file left out this way is not counted in blItemsSkipped.
                        if (chk_SelectiveImport.Checked)
                        {
                            try
                            {
                                if (chk_ImportMail.Checked || chk_ImportCalendar.Checked || chk_ImportContacts.Checked)
                                {
                                    bool blImportItem = false;
                                    if (chk_ImportMail.Checked && !blIsCalendar && !blIsContact) blImportItem = true;
                                    if (chk_ImportCalendar.Checked && blIsCalendar) blImportItem = true;
                                    if (chk_ImportContacts.Checked && blIsContact) blImportItem = true;
                                    if (!blImportItem) continue;
                                }
                            }
                            catch { }
                        }

                        // CleanFolderPath rewrites the path by ref. The result is then published
                        // in strCurrentFolderPath and used as the source of the target.
                        CleanFolderPath(ref strFolderNames);
                        strCurrentFolderPath = strFolderNames;

                        // Starts as an empty folder info. If no branch below assigns a folder,
                        // this value, or a null returned by FolderExists, is what reaches
                        // ReadFolderStructure.
                        ExchangeFolderInfo targetFolderInfo = new ExchangeFolderInfo();

                        // These shared fields hold the inputs RecreateMailboxFolder needs to
                        // rebuild the target. The note flag goes into retryParentFolder and the
                        // MID_Imports flag into retryFolderOptions, matching their positions in
                        // that call.
                        strRetryFolderNames = strFolderNames;
                        strRetryDatabaseName = strPreviousDatabasename;
                        blRetryDatabaseFolder = blDatabaseFolder;
                        blRetryCalendar = blIsCalendar;
                        blRetryTask = blIsTask;
                        blRetryContact = blIsContact;
                        retryParentFolder = blIsNote;
                        retryFolderOptions = blMID_isFolderFile;

                        // Allows two attempts: on a third pass retryCount reaches 3 and the loop
                        // breaks. After two failures the loop ends, and the file still goes to
                        // ReadFolderStructure.
                        bool blRetry = true;
                        int retryCount = 0;
                        while (blRetry)
                        {
                            blRetry = false;
                            retryCount++;
                            if (retryCount > 2) break;

                            try
                            {
                                // strTargetPath is the working copy that is cut down for the
                                // chosen parent folder. strFolderNames also loses the mailbox
                                // prefix, so ReadFolderStructure sees the same path.
                                string strTargetPath = strFolderNames;
                                if (rbtn_MultipleMBOXFiles.Checked)
                                {
                                    // Mailbox folders and typed folders go through the mapping
                                    // onto well-known folders. All other paths are created as they
                                    // are under the root.
                                    if (blDatabaseFolder || blIsContact || blIsCalendar || blIsNote || blIsTask)
                                    {
                                        if (strPreviousDatabasename.Length > 0)
                                        {
                                            // Removes every "<name>\" occurrence, not only the
                                            // leading one. With name "user1", "user1\Inbox\Work"
                                            // becomes "Inbox\Work".
                                            strTargetPath = strTargetPath.Replace(strPreviousDatabasename + @"\", "");
                                            strFolderNames = strTargetPath;
                                        }

                                        // English defaults. With the localized option ticked,
                                        // GetLocalizedFolderNames overwrites them by ref. The
                                        // branches below test both the English literals and these
                                        // names.
                                        string strDeletedName = "deleted items";
                                        string strInboxName = "inbox";
                                        string strOutboxName = "outbox";
                                        string strDraftsName = "drafts";
                                        string strSentName = "sent items";
                                        string strCalendarName = "calendar";
                                        string strContactsName = "contacts";
                                        if (chk_LocalizedFolderNames.Checked)
                                        {
                                            GetLocalizedFolderNames(ref strDeletedName, ref strInboxName, ref strOutboxName, ref strDraftsName, ref strSentName, ref strCalendarName, ref strContactsName);
                                        }

                                        // Errors in this block are swallowed and never reach the
                                        // retry catch. Its catch only turns slash separation back
                                        // on, and targetFolderInfo keeps whatever value it had.
                                        try
                                        {
                                            // Captured after the mailbox prefix is removed and
                                            // before the MID_Imports marker is removed. The suffix
                                            // tests below use this copy.
                                            string strOriginalFolderNames = strFolderNames;
                                            bool blImportsFolder = false;
                                            if (blMID_isFolderFile)
                                            {
                                                try
                                                {
                                                    // 11 is the length of "MID_Imports", so the path keeps
                                                    // its separator and what lies below the marker. A
                                                    // path of 11 characters or fewer leaves the retry
                                                    // loop without a target folder.
                                                    if (strFolderNames.IndexOf(@"MID_Imports", 0, StringComparison.OrdinalIgnoreCase) == 0)
                                                    {
                                                        if (strFolderNames.Length > 11)
                                                        {
                                                            // For example, "MID_Imports\Old" (15 characters)
                                                            // becomes "\Old", which maps to "/Old" below
                                                            // "Imports".
                                                            strFolderNames = strFolderNames.Remove(0, 11);
                                                            strTargetPath = strTargetPath.Remove(0, 11);
                                                        }
                                                        else
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    blImportsFolder = true;
                                                    // The Imports folder is looked up by name for every
                                                    // such file. If this or any later step here throws,
                                                    // blImportsFolder drops back to false and the file
                                                    // falls through to the well-known mapping.
                                                    ExchangeFolderInfo importsFolderInfo = Client.GetFolderInfo("Imports");
                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");

                                                    if (!blIsCalendar && !blIsContact && !blIsNote && !blIsTask)
                                                    {
                                                        try
                                                        {
                                                            // Mail folders are created with slash separation on,
                                                            // so "Old/Sub" becomes nested folders. If that
                                                            // fails, the fixed strFileLocal name is used
                                                            // instead.
                                                            Client.FolderExists(importsFolderInfo.Uri, strExchangeFolderName, out targetFolderInfo);
                                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(importsFolderInfo.Uri, strExchangeFolderName);
                                                        }
                                                        catch
                                                        {
                                                            Client.FolderExists(importsFolderInfo.Uri, strFileLocal, out targetFolderInfo);
                                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(importsFolderInfo.Uri, strFileLocal);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ExchangeFolderType folderType;
                                                        // Contact wins over calendar, calendar over note,
                                                        // and note over task, the same order as the name
                                                        // test.
                                                        if (blIsContact) folderType = ExchangeFolderType.Contact;
                                                        else if (blIsCalendar) folderType = ExchangeFolderType.Appointment;
                                                        else if (blIsNote) folderType = ExchangeFolderType.Note;
                                                        else folderType = ExchangeFolderType.Task;

                                                        try
                                                        {
                                                            Client.FolderExists(importsFolderInfo.Uri, strExchangeFolderName, out targetFolderInfo);
                                                            if (targetFolderInfo == null)
                                                            {
                                                                // Typed folders are created with slash separation
                                                                // turned off, so slashes stay in the folder name,
                                                                // then it is turned back on. If CreateFolder throws,
                                                                // the catch turns it back on.
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolderInfo = Client.CreateFolder(importsFolderInfo.Uri, strExchangeFolderName, folderType);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            Client.UseSlashAsFolderSeparator = true;
                                                            Client.FolderExists(importsFolderInfo.Uri, strFileLocal, out targetFolderInfo);
                                                            if (targetFolderInfo == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolderInfo = Client.CreateFolder(importsFolderInfo.Uri, strFileLocal, folderType);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    blImportsFolder = false;
                                                }
                                            }

                                            // Runs when the file is not an Imports file or the
                                            // Imports step failed. The ending of the path is
                                            // checked first. A match puts items directly into that
                                            // well-known folder without creating subfolders, so
                                            // "Archive\Inbox" goes into the mailbox's Inbox
                                            // itself.
                                            if (!blImportsFolder)
                                            {
                                                string strOriginalLower = strOriginalFolderNames.ToLower();
                                                if (strOriginalLower.EndsWith("notes"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.NotesUri);
                                                }
                                                else if (strOriginalLower.EndsWith("tasks"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.TasksUri);
                                                }
                                                else if (strOriginalLower.EndsWith("inbox"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.InboxUri);
                                                }
                                                else if (strOriginalLower.EndsWith("deleted items"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.DeletedItemsUri);
                                                }
                                                else if (strOriginalLower.EndsWith("drafts"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.DraftsUri);
                                                }
                                                else if (strOriginalLower.EndsWith("sent items") || strOriginalLower.EndsWith("sent"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.SentItemsUri);
                                                }
                                                else if (strOriginalLower.EndsWith("outbox"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.OutboxUri);
                                                }
                                                else if (strOriginalLower.EndsWith("journal"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.JournalUri);
                                                }
                                                else if (strOriginalLower.EndsWith("junk e-mail"))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.JunkeMailsUri);
                                                }
                                                else if ((strOriginalLower.EndsWith("calendar") && !strOriginalLower.EndsWith("shared calendar")) || (strOriginalLower.EndsWith("appointments") && !strOriginalLower.EndsWith("deleted appointments")))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.CalendarUri);
                                                }
                                                else if ((strOriginalLower.EndsWith("contacts") && !strOriginalLower.EndsWith("suggested contacts")) || (strOriginalLower.EndsWith("address book") && !strOriginalLower.EndsWith("global address book")))
                                                {
                                                    targetFolderInfo = Client.GetFolderInfo(MBindInfo.ContactsUri);
                                                }
                                                else if (strTargetPath.IndexOf(@"notes\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(@"Notes\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, 6);
                                                    }
                                                    // After the first case-insensitive removal, Replace
                                                    // also removes any further occurrences of exactly
                                                    // "Notes\".
                                                    strTargetPath = strTargetPath.Replace(@"Notes\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.NotesUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.NotesUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"tasks\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(@"Tasks\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, 6);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"Tasks\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.TasksUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.TasksUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Inbox\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strInboxName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strInboxName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strInboxName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Inbox\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, 6);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"inbox\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.InboxUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.InboxUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Deleted Items\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strDeletedName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strDeletedName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strDeletedName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Deleted Items\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 14 is the length of "Deleted Items\".
                                                        strTargetPath = strTargetPath.Remove(index, 14);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"deleted items\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.DeletedItemsUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.DeletedItemsUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Drafts\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strDraftsName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strDraftsName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strDraftsName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Drafts\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 7 is the length of "Drafts\".
                                                        strTargetPath = strTargetPath.Remove(index, 7);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"drafts\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.DraftsUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.DraftsUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Sent Items\", StringComparison.OrdinalIgnoreCase) != -1 || (@"\" + strTargetPath).IndexOf(@"\Sent\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strSentName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strSentName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strSentName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Sent Items\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 11 is the length of "Sent Items\".
                                                        strTargetPath = strTargetPath.Remove(index, 11);
                                                    }

                                                    // The index found in the prefixed string is the
                                                    // start of "Sent\" in the original one. "Sent\Old"
                                                    // becomes "\Sent\Old", the match is at 0, and
                                                    // removing 5 characters leaves "Old".
                                                    index = (@"\" + strTargetPath).IndexOf(@"\Sent\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // Only a whole "Sent" segment matches, so "Unsent\"
                                                        // is kept as it is.
                                                        strTargetPath = strTargetPath.Remove(index, 5);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"sent items\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.SentItemsUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.SentItemsUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Outbox\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(@"Outbox\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 7 is the length of "Outbox\".
                                                        strTargetPath = strTargetPath.Remove(index, 7);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"outbox\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.OutboxUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.OutboxUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Journal\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(@"Journal\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 8 is the length of "Journal\".
                                                        strTargetPath = strTargetPath.Remove(index, 8);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"journal\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.JournalUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.JournalUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Junk E-mail\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(@"Junk E-mail\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 12 is the length of "Junk E-mail\".
                                                        strTargetPath = strTargetPath.Remove(index, 12);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"junk e-mail\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.JunkeMailsUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.JunkeMailsUri, strExchangeFolderName);
                                                }
                                                else if (strTargetPath.IndexOf(@"Calendar\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strCalendarName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strCalendarName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strCalendarName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Calendar\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 9 is the length of "Calendar\".
                                                        strTargetPath = strTargetPath.Remove(index, 9);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"calendar\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.CalendarUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null)
                                                    {
                                                        // Calendar subfolders are created as appointment
                                                        // folders with the same separator toggling as the
                                                        // typed Imports case, so a remaining "A/B" becomes a
                                                        // single folder name.
                                                        Client.UseSlashAsFolderSeparator = false;
                                                        targetFolderInfo = Client.CreateFolder(MBindInfo.CalendarUri, strExchangeFolderName, ExchangeFolderType.Appointment);
                                                        Client.UseSlashAsFolderSeparator = true;
                                                    }
                                                }
                                                else if (strTargetPath.IndexOf(@"Contacts\", StringComparison.OrdinalIgnoreCase) != -1 || strTargetPath.IndexOf(strContactsName + @"\", StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index = strTargetPath.IndexOf(strContactsName + @"\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        strTargetPath = strTargetPath.Remove(index, strContactsName.Length + 1);
                                                    }

                                                    index = strTargetPath.IndexOf(@"Contacts\", StringComparison.OrdinalIgnoreCase);
                                                    if (index != -1)
                                                    {
                                                        // 9 is the length of "Contacts\".
                                                        strTargetPath = strTargetPath.Remove(index, 9);
                                                    }
                                                    strTargetPath = strTargetPath.Replace(@"contacts\", "");

                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    Client.FolderExists(MBindInfo.ContactsUri, strExchangeFolderName, out targetFolderInfo);
                                                    if (targetFolderInfo == null)
                                                    {
                                                        Client.UseSlashAsFolderSeparator = false;
                                                        targetFolderInfo = Client.CreateFolder(MBindInfo.ContactsUri, strExchangeFolderName, ExchangeFolderType.Contact);
                                                        Client.UseSlashAsFolderSeparator = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // No well-known name matched, so the path is created
                                                    // under the root as either a mail folder or a typed
                                                    // folder.
                                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                                    if (!blIsCalendar && !blIsContact && !blIsNote && !blIsTask)
                                                    {
                                                        try
                                                        {
                                                            // Only when intSourceType is 4, a path ending in
                                                            // "/inbox" is replaced by the single folder
                                                            // "Archived Inbox" at the root, and the rest of the
                                                            // path is dropped.
                                                            if (intSourceType == 4)
                                                            {
                                                                if (strExchangeFolderName.ToLower().EndsWith("/inbox"))
                                                                {
                                                                    strExchangeFolderName = "Archived Inbox";
                                                                }
                                                            }
                                                            Client.FolderExists(MBindInfo.RootUri, strExchangeFolderName, out targetFolderInfo);
                                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strExchangeFolderName);
                                                        }
                                                        catch
                                                        {
                                                            // If creation fails, the fixed strFileLocal folder
                                                            // at the root becomes the target.
                                                            Client.FolderExists(MBindInfo.RootUri, strFileLocal, out targetFolderInfo);
                                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strFileLocal);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ExchangeFolderType folderType;
                                                        if (blIsContact) folderType = ExchangeFolderType.Contact;
                                                        else if (blIsCalendar) folderType = ExchangeFolderType.Appointment;
                                                        else if (blIsNote) folderType = ExchangeFolderType.Note;
                                                        else folderType = ExchangeFolderType.Task;

                                                        try
                                                        {
                                                            Client.FolderExists(MBindInfo.RootUri, strExchangeFolderName, out targetFolderInfo);
                                                            if (targetFolderInfo == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strExchangeFolderName, folderType);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            Client.UseSlashAsFolderSeparator = true;
                                                            Client.FolderExists(MBindInfo.RootUri, strFileLocal, out targetFolderInfo);
                                                            if (targetFolderInfo == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strFileLocal, folderType);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { Client.UseSlashAsFolderSeparator = true; }
                                    }
                                    else
                                    {
                                        // Paths that are neither mailbox folders nor typed folders
                                        // are created as nested folders under the root, with
                                        // strFileLocal as the fallback.
                                        string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                        try
                                        {
                                            Client.FolderExists(MBindInfo.RootUri, strExchangeFolderName, out targetFolderInfo);
                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strExchangeFolderName);
                                        }
                                        catch
                                        {
                                            Client.FolderExists(MBindInfo.RootUri, strFileLocal, out targetFolderInfo);
                                            if (targetFolderInfo == null) targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strFileLocal);
                                        }
                                    }
                                }
                                else
                                {
                                    // In single-file mode, everything goes below the tenant path
                                    // stored before the loop.
                                    string strExchangeFolderName = strTargetPath.Replace(@"\", "/");
                                    string strFullFolderName = string.Empty;
                                    // A separator is added only when one is missing. "\Inbox"
                                    // becomes "/Inbox" and gives "tenantA/Export/Inbox", and
                                    // "Inbox" gives the same result with the "/" added.
                                    if (strExchangeFolderName.IndexOf('/', 0) != 0)
                                    {
                                        strFullFolderName = global_Connecting_folderName + "/" + strExchangeFolderName;
                                    }
                                    else
                                    {
                                        strFullFolderName = global_Connecting_folderName + strExchangeFolderName;
                                    }

                                    // Typed folders go under their well-known parent with slash
                                    // separation off, so the whole "tenantA/Export/Calendar"
                                    // becomes one folder name there.
                                    if (blIsContact || blIsCalendar || blIsNote || blIsTask)
                                    {
                                        string strParentUri;
                                        ExchangeFolderType folderType;
                                        if (blIsContact)
                                        {
                                            strParentUri = MBindInfo.ContactsUri;
                                            folderType = ExchangeFolderType.Contact;
                                        }
                                        else if (blIsCalendar)
                                        {
                                            strParentUri = MBindInfo.CalendarUri;
                                            folderType = ExchangeFolderType.Appointment;
                                        }
                                        else if (blIsNote)
                                        {
                                            strParentUri = MBindInfo.NotesUri;
                                            folderType = ExchangeFolderType.Note;
                                        }
                                        else
                                        {
                                            strParentUri = MBindInfo.TasksUri;
                                            folderType = ExchangeFolderType.Task;
                                        }

                                        Client.UseSlashAsFolderSeparator = false;
                                        Client.FolderExists(strParentUri, strFullFolderName, out targetFolderInfo);
                                        if (targetFolderInfo == null)
                                        {
                                            targetFolderInfo = Client.CreateFolder(strParentUri, strFullFolderName, folderType);
                                        }
                                        // Turned back on only after both calls succeed. If one
                                        // throws, the retry catch is reached with separation still
                                        // off; the non-typed branch sets it on before its own
                                        // lookup.
                                        Client.UseSlashAsFolderSeparator = true;
                                    }
                                    else
                                    {
                                        // For mail folders slash separation is on, so the tenant
                                        // path and its subfolders are created as nested folders
                                        // under the root.
                                        Client.UseSlashAsFolderSeparator = true;
                                        Client.FolderExists(MBindInfo.RootUri, strFullFolderName, out targetFolderInfo);
                                        if (targetFolderInfo == null)
                                        {
                                            targetFolderInfo = Client.CreateFolder(MBindInfo.RootUri, strFullFolderName);
                                        }
                                    }
                                }
                            }
                            catch (Exception exFolder)
                            {
                                // Uses the same missing-mailbox test as impersonation.
                                // RecreateMailboxFolder gets the retry fields and can set
                                // targetFolderInfo by ref, while any other error waits five
                                // seconds. Both cases retry, up to the two-attempt limit.
                                if (exFolder.Message.IndexOf("ErrorNonExistentMailbox", 0) != -1 || (exFolder.Message.IndexOf("Error impersonating user, User not found", 0) != -1 && intDestinationType == 24))
                                {
                                    blRetry = true;
                                    RecreateMailboxFolder(11, Client_User, ref targetFolderInfo, strRetryFolderNames, strRetryDatabaseName, blRetryDatabaseFolder, blRetryContact, blRetryCalendar, retryParentFolder, blRetryTask, retryFolderOptions);
                                }
                                else
                                {
                                    blRetry = true;
                                    Thread.Sleep(5000);
                                }
                            }
                        }

                        // Processes the file into the chosen folder. It passes the cleaned folder
                        // path, the source directory and the file path for this index.
                        ReadFolderStructure(i, 11, null, strFolderNames, srcFoldersList[i].ToString(), "", null, null, targetFolderInfo, srcMboxFiles[i].ToString());
                    }
                    catch { blItemsSkipped = true; }
                }

                // The box title depends on whether the run was stopped. A tab and the tenant name
                // are appended, and the name is left empty in multiple-file mode.
                string strProgressBarCount;
                if (blStopProcess) strProgressBarCount = "Program Summary";
                else strProgressBarCount = "SummaryRun_MBox_Import";

                string strReportName = txt_Tenant.Text.Trim();
                if (rbtn_MultipleMBOXFiles.Checked) strReportName = string.Empty;

                strProgressBarCount += string.Concat("\t", strReportName);

                try
                {
                    // Writes the summary to the log. Any failure while writing is ignored.
                    string logtext = Environment.NewLine + Environment.NewLine + "Summary Results: " + strReportName;
                    WToLogFile(logtext);
                    if (blStopProcess)
                    {
                        logtext = "Converted from NSF to All (PST, NSF, EML, MBOX)";
                        WToLogFile(logtext);
                    }
                    else
                    {
                        logtext = "Migrated from NSF to Exchange";
                        WToLogFile(logtext);
                    }
                }
                catch { }

                // Controls are enabled again before the modal summary boxes are shown.
                EnableControls();
                TopMostMessageBox.Show(strProgressBarCount, strConvertNotes);
                // Within this method, blItemsSkipped is set only when a file's handling throws.
                // Files left out by selection, by a missing account or by failed impersonation do
                // not set it.
                if (blItemsSkipped)
                {
                    strProgressBarCount = "Some items were skipped during the migration. Please check the report.";
                    TopMostMessageBox.Show(strProgressBarCount, strConvertNotes);
                }

                // Opens the XML report in Notepad only when that file exists under
                // strReportFolder.
                string strReportFile = strReportFolder + "\\Report-XML.xml";
                bool isFileExist = File.Exists(strReportFile);
                if (isFileExist)
                {
                    Process.Start(@"notepad.exe", strReportFile);
                }
            }
            catch (Exception ex)
            {
                // Controls are enabled here as well, so they also come back after a failure that
                // ends the run.
                MessageBox.Show(ex.Message);
                EnableControls();
            }
        }
    }
}
