/*
 * Migrates source mailbox files into folders of an Exchange mailbox through the Aspose.Email EWS
 * client held in Client, one file per loop iteration. It first builds the target path from the
 * typed folder name and the source directory's last segment, keeps it in Exchange2013FullPath and
 * resolves parentFolderInfo. With user mapping, each file's top folder instead picks a mailbox
 * that is impersonated and loaded into mailboxInfo. Each file is classified by name and by
 * CheckFileRawLevel, filtered, matched to a found or newly created destination folder, and handed
 * to ReadFolderStructure. Log lines, FinishMigration and summary dialogs follow the loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Runs the whole migration in one call. This method checks stopMigration only at the start
        /// of each file's work, so a stop request takes effect between files. It reads its options
        /// straight from the form's check boxes and text box. It writes the shared fields
        /// mailboxInfo, parentFolderInfo, Exchange2013FullPath, currentFolderPath,
        /// currentStatusText and showAdditionalMessage, which other methods of the form read.
        /// </summary>
        private void MigrateFoldersToExchange()
        {
            // Any exception not caught by the inner handlers lands in the outer catch at the end.
            // That catch shows the message and still calls FinishMigration, but it skips the
            // summary dialogs, the closing log lines and the report file.
            try
            {
                // Name typed by the user for the target parent folder. It is extended below, and
                // it is read again, trimmed, for the summary message after the loop.
                String Exchange2013Path = txtTargetFolderName.Text.ToString();

                String sourceFolderName = String.Empty;
                // Takes the last segment of the source directory as the name of the folder to
                // create. For a source of C:\Data\Export the last backslash is at index 7, so
                // sourceFolderName is Export. A source without any backslash leaves
                // sourceFolderName empty, and the target path then ends in Decode(23353) alone.
                int lastIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                if (lastIndex != -1)
                {
                    // Substring(lastIndex + 1) is everything after the last backslash, so a
                    // trailing backslash in strSourceDirectory would leave the name empty.
                    sourceFolderName = strSourceDirectory.ToString().Substring(lastIndex + 1);
                }

                // Joins the typed name, Decode(23353) and the source folder name, for example
                // Migrated, then the joiner, then Export. Later code turns every Decode(2100) in
                // local paths into this same Decode(23353), so all target paths share one
                // separator form.
                Exchange2013Path = Exchange2013Path + StringDecoder.Decode(23353) + sourceFolderName;

                // Kept in a field so the per-file branches outside root-folder mode can prefix
                // each destination with it. It is not changed inside the loop.
                Exchange2013FullPath = Exchange2013Path;

                // len is the length of the source directory. Each file path starts with that
                // directory, so Substring(len + 1) skips the directory and the backslash after it,
                // and IndexOf('\\', len) finds that same backslash.
                int len = strSourceDirectory.Length;
                // Starts true and can only be cleared by the prefix scans in root-folder mode,
                // never set back. In the branch without user mapping it decides, per file, whether
                // specialFolder is set, which later routes the file to the standard folders.
                bool createParentFolder = true;

                // Without user mapping, the parent folder is resolved once here against the
                // mailbox already in mailboxInfo. With user mapping, the same steps run per file
                // after the mailbox has been switched, so nothing happens here.
                if (!chkUserMapping.Checked)
                {
                    // uri is the root of whatever mailbox mailboxInfo holds at this point, so
                    // mailboxInfo must already be loaded when the migration starts.
                    var cl = Client;
                    var uri = mailboxInfo.RootUri;
                    if (chkMigrateToRootFolder.Checked)
                    {
                        try
                        {
                            String destPath2 = string.Empty;
                            String selectedFolder = string.Empty;
                            // Scans all files for a shared first folder. The first file's relative
                            // path, cut at the first Decode(2100), gives selectedFolder. Any later
                            // file whose relative path does not start with it clears
                            // createParentFolder and ends the scan. Example: with source C:\Src
                            // (len 6), C:\Src\Work\a.mbox gives the relative path Work\a.mbox. An
                            // empty selectedFolder matches everything, because IndexOf of an empty
                            // string returns the start index, 0. Files with no backslash after the
                            // source directory are not compared.
                            for (int i = 0; i < srcMboxFiles.Count; i++)
                            {
                                // lastIndex is reused. Here it holds the backslash that follows
                                // the source directory, found by starting the search at position
                                // len.
                                lastIndex = srcMboxFiles[i].ToString().IndexOf('\\', len);
                                if (lastIndex != -1)
                                {
                                    destPath2 = srcMboxFiles[i].ToString().Substring(lastIndex + 1);

                                    if (i > 0)
                                    {
                                        if (!destPath2.IndexOf(selectedFolder, 0).Equals(0))
                                        {
                                            // A file under a different first folder means the
                                            // files do not share one top folder.
                                            // createParentFolder then stays false for the rest of
                                            // the run, and any error in the scan is swallowed with
                                            // the value reached so far.
                                            createParentFolder = false;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // The first file fixes the prefix that every later file is
                                        // compared with.
                                        selectedFolder = destPath2;
                                        lastIndex = selectedFolder.IndexOf(StringDecoder.Decode(2100), 0);
                                        if (lastIndex != -1)
                                        {
                                            selectedFolder = selectedFolder.Substring(0, lastIndex);
                                        }
                                    }
                                }
                            }
                        }
                        catch { }
                        // Root-folder mode uses the mailbox root itself as the parent. Otherwise,
                        // the parent folder with the computed path is reused, or created under the
                        // root.
                        parentFolderInfo = cl.GetFolderInfo(uri);
                    }
                    else
                    {
                        // FolderExists reports the folder through the out parameter, and a null
                        // result means it was not found. In that case the folder is created under
                        // the root with the full Exchange2013Path. The (object) cast makes the
                        // null test a plain reference comparison, bypassing any == operator the
                        // type may define. A second run with the same names reuses the existing
                        // folder instead of creating another.
                        cl.FolderExists(uri, Exchange2013Path, out parentFolderInfo);
                        if ((object)parentFolderInfo == null)
                            parentFolderInfo = cl.CreateFolder(uri, Exchange2013Path);
                    }
                }

                // Both values persist across iterations. currentMailbox holds the address last
                // switched to, so status and log lines are written only when a file maps to a
                // different mailbox. currentTopFolder holds the top folder name that root-folder
                // mode strips from destination paths.
                String currentTopFolder = string.Empty;
                String currentMailbox = string.Empty;

                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    // Reset for each file. When true and root-folder mode is on, the file goes
                    // through the standard-folder mapping even if no item type was detected for
                    // it.
                    bool specialFolder = false;

                    // In mapping mode, work is done only when useTopFolderAsMailbox is set.
                    // Otherwise the file goes on with specialFolder false and with the mailbox and
                    // parent folder left from earlier.
                    if (chkUserMapping.Checked)
                    {
                        if (useTopFolderAsMailbox)
                        {
                            try
                            {
                                // Set before any check. A file that passes the lookup below is
                                // therefore handled as special in root-folder mode, and a file
                                // that fails it is skipped with continue.
                                specialFolder = true;

                                // Stays empty when no caption matches the top folder name.
                                String destMailID = string.Empty;

                                // Relative path of the file under the source directory. Substring
                                // throws when the path is not longer than the directory plus one
                                // character, and that file is skipped.
                                String folderName = srcMboxFiles[i].ToString();
                                try { folderName = folderName.Substring(strSourceDirectory.Length + 1); }
                                catch { continue; }

                                // Keeps only the first segment, the top folder. A file lying
                                // directly in the source directory has no further backslash and is
                                // skipped, because no mailbox can be chosen for it.
                                int index = folderName.IndexOf('\\');
                                if (index != -1)
                                    folderName = folderName.Substring(0, index);
                                else
                                    continue;

                                // Removes five decoded substrings from the top folder name.
                                // currentTopFolder and subPath get the same five removals later,
                                // so the names compared and stripped there have the same form as
                                // the one matched here.
                                folderName = folderName.Replace(StringDecoder.Decode(25921), "");
                                folderName = folderName.Replace(StringDecoder.Decode(25934), "");
                                folderName = folderName.Replace(StringDecoder.Decode(25945), "");
                                folderName = folderName.Replace(StringDecoder.Decode(25960), "");
                                folderName = folderName.Replace(StringDecoder.Decode(25971), "");

                                // Finds the top folder in destCaption. destPath holds the matching
                                // mailbox address at the same index, so the two lists must stay
                                // aligned. A match needs equal lengths and one name found at index
                                // 0 of the other ignoring case, which for equal lengths is
                                // case-insensitive equality: Sales matches SALES but not Sales2.
                                // When destCaption[k] is shorter, the second IndexOf can throw for
                                // an out-of-range count, and the inner catch then skips that
                                // entry. The first match wins.
                                for (int k = 0; k < destCaption.Count; k++)
                                {
                                    try
                                    {
                                        if (
                                         (folderName.IndexOf(destCaption[k], 0, folderName.Length, StringComparison.OrdinalIgnoreCase) == 0 ||
                                            destCaption[k].IndexOf(folderName, 0, folderName.Length, StringComparison.OrdinalIgnoreCase) == 0) &&
                                            destCaption[k].Length.Equals(folderName.Length)
                                            )
                                        {
                                            // destPath at index k is the address used below for
                                            // impersonation and for the mailbox lookup.
                                            destMailID = destPath[k];
                                            break;
                                        }
                                    }
                                    catch { }
                                }

                                // A result equal to Decode(6097) sends the file to the else
                                // branch, which skips it with continue. Any other value, including
                                // the empty default, goes on to impersonation.
                                if (destMailID != StringDecoder.Decode(6097))
                                {
                                    try
                                    {
                                        try
                                        {
                                            // A failed impersonation is ignored. GetMailboxInfo is
                                            // still tried, and only its failure produces the
                                            // warning and skips the file.
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, destMailID);
                                        }
                                        catch { }

                                        // Loads the mapped mailbox and stores it in the shared
                                        // mailboxInfo. Every URI used later for this file, such as
                                        // RootUri, InboxUri and CalendarUri, then points into that
                                        // mailbox, and the value also stays in place for the files
                                        // after it.
                                        ExchangeMailboxInfo userMailboxInfo = Client.GetMailboxInfo(destMailID);
                                        mailboxInfo = userMailboxInfo;

                                        String destMailId2 = destMailID;
                                        // Status and log output happen once for each run of
                                        // consecutive files that map to the same address. The
                                        // first such file sets currentMailbox, and the following
                                        // ones skip this block. A zero-length address writes no
                                        // log lines but still updates currentTopFolder and
                                        // currentMailbox.
                                        if (destMailId2 != currentMailbox)
                                        {
                                            if (destMailId2.Length > 0)
                                            {
                                                try
                                                {
                                                    // Publishes a status line through the
                                                    // currentStatusText field and writes two log lines
                                                    // built from decoded labels, the top folder name and
                                                    // the address. Any failure while logging is ignored.
                                                    currentStatusText = StringDecoder.Decode(27061) + folderName + StringDecoder.Decode(27082);
                                                    String s1 = string.Empty;
                                                    s1 = StringDecoder.Decode(27091) + StringDecoder.Decode(20230) + folderName;
                                                    AppendTextToFile(s1);
                                                    s1 = StringDecoder.Decode(28251) + StringDecoder.Decode(20230) + destMailId2;
                                                    AppendTextToFile(s1);
                                                }
                                                catch { }
                                            }

                                            currentTopFolder = folderName;
                                            currentMailbox = destMailId2;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Builds the warning from decoded pieces, the address and
                                        // the exception message, and shows it with only an OK
                                        // button. The loop then moves on to the next file, so one
                                        // failed mailbox does not stop the migration.
                                        String msg = StringDecoder.Decode(27175) + destMailID + StringDecoder.Decode(27292) + StringDecoder.Decode(27305) + ex.Message + StringDecoder.Decode(26666);

                                        DialogResult dr = MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        continue;
                                    }
                                }
                                else
                                    continue;

                                // Repeats the parent folder resolution done before the loop, now
                                // against the root of the mailbox just loaded. Any exception in
                                // this whole mapping block is caught at its end without continue,
                                // so the file still goes on to type detection and folder creation.
                                var cl = Client;
                                var uri = mailboxInfo.RootUri;
                                if (chkMigrateToRootFolder.Checked)
                                {
                                    try
                                    {
                                        String destPath2 = string.Empty;
                                        String selectedFolder = string.Empty;
                                        // Runs the same prefix scan over all files as before the
                                        // loop. It uses k, so the outer index i is left alone, and
                                        // it runs again for every file that reaches this point.
                                        for (int k = 0; k < srcMboxFiles.Count; k++)
                                        {
                                            lastIndex = srcMboxFiles[k].ToString().IndexOf('\\', len);
                                            if (lastIndex != -1)
                                            {
                                                destPath2 = srcMboxFiles[k].ToString().Substring(lastIndex + 1);
                                                if (k > 0)
                                                {
                                                    if (!destPath2.IndexOf(selectedFolder, 0).Equals(0))
                                                    {
                                                        createParentFolder = false;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    selectedFolder = destPath2;
                                                    lastIndex = selectedFolder.IndexOf(StringDecoder.Decode(2100), 0);
                                                    if (lastIndex != -1)
                                                    {
                                                        selectedFolder = selectedFolder.Substring(0, lastIndex);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch { }
                                    parentFolderInfo = cl.GetFolderInfo(uri);
                                }
                                else
                                {
                                    // Looks up or creates Exchange2013Path under the root of the
                                    // mapped mailbox, so each mapped mailbox gets its own parent
                                    // folder with the same name.
                                    cl.FolderExists(uri, Exchange2013Path, out parentFolderInfo);
                                    if ((object)parentFolderInfo == null)
                                        parentFolderInfo = cl.CreateFolder(uri, Exchange2013Path);
                                }
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        // Without user mapping, the top folder of each file is recorded as
                        // currentTopFolder while createParentFolder holds, so root-folder mode can
                        // strip it from the path. A file lying directly in the source directory
                        // keeps the previous currentTopFolder and stays non-special.
                        if (useTopFolderAsMailbox && createParentFolder)
                        {
                            String folderName = srcMboxFiles[i].ToString();
                            try { folderName = folderName.Substring(strSourceDirectory.Length + 1); }
                            catch { continue; }

                            int index = folderName.IndexOf('\\');
                            if (index != -1)
                            {
                                folderName = folderName.Substring(0, index);
                                // Stored without the five removals here. They are applied to
                                // currentTopFolder just below, before it is used.
                                currentTopFolder = folderName;
                                specialFolder = true;
                            }
                        }
                        else
                        {
                            // Without the top-folder option, every file is special while
                            // createParentFolder holds. Once a scan has cleared it, a file reaches
                            // the standard folders only if an item type is detected for it.
                            if (!useTopFolderAsMailbox && createParentFolder)
                            {
                                specialFolder = true;
                            }
                        }
                    }

                    try
                    {
                        // Checked before each file's work. Breaking here skips the remaining
                        // files, and the summary below then picks the stopped message.
                        if (stopMigration)
                            break;

                        // Per-file state, reset on each iteration: the destination path built
                        // below, the public-folder mark and the four item-type flags. At most one
                        // flag is set from the name, but all four are passed by ref to
                        // CheckFileRawLevel, which can change them.
                        String destFolderPath = string.Empty;
                        bool isPublicFolder = false;
                        String subPath = string.Empty;
                        bool isCalendar = false;
                        bool isTask = false;
                        bool isNotes = false;
                        bool isContact = false;

                        try
                        {
                            // Relative path of the file. Decode(25675) is removed only when the
                            // path is longer than 5 characters. A path too short for Substring
                            // leaves subPath empty, and the splitting loop then turns
                            // destFolderPath into a single backslash.
                            subPath = srcMboxFiles[i].ToString().Substring(len + 1);
                            if (subPath.Length > 5)
                            {
                                subPath = subPath.Replace(StringDecoder.Decode(25675), "");
                            }
                        }
                        catch
                        {
                            subPath = string.Empty;
                        }

                        try
                        {
                            // currentTopFolder gets the same five removals as the top folder name
                            // and subPath, so the later Replace of currentTopFolder inside the
                            // destination path can match.
                            currentTopFolder = currentTopFolder.Replace(StringDecoder.Decode(25921), "");
                            currentTopFolder = currentTopFolder.Replace(StringDecoder.Decode(25934), "");
                            currentTopFolder = currentTopFolder.Replace(StringDecoder.Decode(25945), "");
                            currentTopFolder = currentTopFolder.Replace(StringDecoder.Decode(25960), "");
                            currentTopFolder = currentTopFolder.Replace(StringDecoder.Decode(25971), "");
                        }
                        catch { }

                        if (subPath.Length > 0)
                        {
                            // The public mark is tested on the raw relative path, before the five
                            // removals below, and only at index 0, ignoring case.
                            if (subPath.IndexOf(StringDecoder.Decode(27310), 0, StringComparison.OrdinalIgnoreCase).Equals(0))
                            {
                                isPublicFolder = true;
                            }
                        }

                        subPath = subPath.Replace(StringDecoder.Decode(25921), "");
                        subPath = subPath.Replace(StringDecoder.Decode(25934), "");
                        subPath = subPath.Replace(StringDecoder.Decode(25945), "");
                        subPath = subPath.Replace(StringDecoder.Decode(25960), "");
                        subPath = subPath.Replace(StringDecoder.Decode(25971), "");

                        // The source directory's last backslash only acts as a gate: without one,
                        // destFolderPath stays empty and no type flag is set from the name.
                        // Otherwise subPath is cut at each backslash. Leading segments are joined
                        // with backslashes, and the last segment is added after one more
                        // backslash. Example: Work\Projects\a stays Work\Projects\a, while a bare
                        // a becomes \a with a leading backslash.
                        lastIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (lastIndex != -1)
                        {
                            while (lastIndex != -1)
                            {
                                lastIndex = subPath.IndexOf('\\');
                                if (lastIndex != -1)
                                {
                                    String folderPart = subPath.Substring(0, lastIndex);
                                    if (destFolderPath.Length == 0)
                                    {
                                        // The first segment is added without a leading backslash,
                                        // so destFolderPath begins with one only when the file
                                        // lies directly in the source directory.
                                        destFolderPath += folderPart;
                                    }
                                    else
                                    {
                                        destFolderPath = destFolderPath + '\\' + folderPart;
                                    }
                                    // Remove drops the segment and its backslash, so each pass
                                    // shortens subPath. When no backslash is left the else branch
                                    // runs, and the -1 left in lastIndex ends the loop.
                                    subPath = subPath.Remove(0, lastIndex + 1);
                                }
                                else
                                {
                                    String folderPart = subPath;
                                    // The file's own name becomes the last folder level, so each
                                    // mailbox file gets a destination folder of its own.
                                    destFolderPath = destFolderPath + '\\' + folderPart;

                                    // The item type comes only from the lowercase ending of the
                                    // last segment. Contact endings are tested first, then
                                    // calendar, notes and task, and at most one flag is set. A
                                    // name matching none of them stays a mail folder unless
                                    // CheckFileRawLevel changes the flags.
                                    if (subPath.ToLower().EndsWith(StringDecoder.Decode(25745)) ||
                                        subPath.ToLower().EndsWith(StringDecoder.Decode(25762)) ||
                                        subPath.ToLower().EndsWith(StringDecoder.Decode(25781)) ||
                                        subPath.ToLower().EndsWith(StringDecoder.Decode(25820)) ||
                                        subPath.ToLower().EndsWith(StringDecoder.Decode(25861)) ||
                                        subPath.ToLower().EndsWith(StringDecoder.Decode(25880))
                                        )
                                    {
                                        isContact = true;
                                    }
                                    else
                                    {
                                        if (subPath.ToLower().EndsWith(StringDecoder.Decode(25686)) || subPath.ToLower().EndsWith(StringDecoder.Decode(25703)) || subPath.ToLower().EndsWith(StringDecoder.Decode(25724)))
                                        {
                                            isCalendar = true;
                                        }
                                        else
                                        {
                                            if (subPath.ToLower().EndsWith(StringDecoder.Decode(25910)))
                                            {
                                                isNotes = true;
                                            }
                                            else
                                            {
                                                if (subPath.ToLower().EndsWith(StringDecoder.Decode(25899)))
                                                {
                                                    isTask = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        try
                        {
                            // srcFoldersList and srcMboxFiles are read with the same index, so
                            // they must list the same entries in the same order. An index or
                            // file-system error here is swallowed and leaves the flags taken from
                            // the name in place.
                            String firstItemPath = srcFoldersList[i].ToString();

                            List<String> tempList = new List<string>();

                            // Among the top-level files matching the pattern Decode(27325), those
                            // whose lowercase name contains Decode(27332) are collected. The first
                            // one, in the order Directory.GetFiles returns, is the one probed.
                            string[] files = Directory.GetFiles(firstItemPath, StringDecoder.Decode(27325), SearchOption.TopDirectoryOnly);
                            for (int i2 = 0; i2 < files.Length; i2++)
                            {
                                if (files[i2].ToLower().IndexOf(StringDecoder.Decode(27332), 0) != -1)
                                {
                                    tempList.Add(files[i2]);
                                }
                            }

                            if (tempList.Count > 0)
                                firstItemPath = tempList[0];

                            try
                            {
                                // An existing matching file is passed to CheckFileRawLevel;
                                // otherwise the folder path itself is. subPath, by now normally
                                // just the last segment, is passed along, and the four flags go by
                                // ref so the probe can overwrite the type guessed from the name.
                                if (File.Exists(firstItemPath) && tempList.Count > 0)
                                {
                                    String str = firstItemPath;
                                    CheckFileRawLevel(subPath, str, ref isContact, ref isCalendar, ref isNotes, ref isTask, "");
                                }
                                else
                                {
                                    String str = srcFoldersList[i].ToString();
                                    CheckFileRawLevel(subPath, str, ref isContact, ref isCalendar, ref isNotes, ref isTask, "");
                                }
                            }
                            catch { }
                        }
                        catch { }

                        // With the item filter on and at least one category checked, a file is
                        // kept if any checked category fits. Mails are files that are neither
                        // calendar nor contact, so notes and tasks count as mails. Example: with
                        // only Calendars checked and isContact set, isFound stays false and the
                        // file is skipped. With the filter on but none of the three boxes checked,
                        // every file passes.
                        if (chkApplyItemFilter.Checked)
                        {
                            try
                            {
                                if (chkFilterMails.Checked ||
                                    chkFilterCalendars.Checked ||
                                    chkFilterContacts.Checked
                                    )
                                {
                                    bool isFound = false;
                                    if (chkFilterMails.Checked)
                                    {
                                        if (!isCalendar && !isContact)
                                            isFound = true;
                                    }

                                    if (chkFilterCalendars.Checked)
                                    {
                                        if (isCalendar)
                                            isFound = true;
                                    }

                                    if (chkFilterContacts.Checked)
                                    {
                                        if (isContact)
                                            isFound = true;
                                    }

                                    // continue skips ReadFolderStructure for a filtered file. Such
                                    // a file is not counted as a failure, so showAdditionalMessage
                                    // is left unchanged.
                                    if (!isFound)
                                        continue;
                                }
                            }
                            catch { }
                        }

                        // AdjustFolderPath may rewrite destFolderPath by ref. The result is
                        // published in currentFolderPath before any folder is resolved for this
                        // file.
                        AdjustFolderPath(ref destFolderPath);
                        currentFolderPath = destFolderPath;

                        // Both start as new empty objects. If every lookup and creation below
                        // fails, the empty imapFolder is what ReadFolderStructure receives.
                        ExchangeFolderInfo imapFolder = new ExchangeFolderInfo();
                        ExchangeFolderInfo tempFolderInfo = new ExchangeFolderInfo();

                        try
                        {
                            String folderPath = destFolderPath;
                            String destFolder = string.Empty;

                            // Three placements follow. Root-folder mode sends special or typed
                            // files to the standard folders or a public-folder root, and other
                            // files to the mailbox root. Without root-folder mode every path is
                            // placed under Exchange2013FullPath, with typed items below the
                            // standard folder for their type.
                            if (chkMigrateToRootFolder.Checked)
                            {
                                if (specialFolder || isContact || isCalendar || isNotes || isTask)
                                {
                                    // Strips the top folder name followed by Decode(2100), so
                                    // folders start one level below the top folder. Replace
                                    // removes every occurrence, not only the first. The shortened
                                    // path is also stored back in destFolderPath, which is what
                                    // ReadFolderStructure receives.
                                    if (currentTopFolder.Length > 0)
                                    {
                                        folderPath = folderPath.Replace(currentTopFolder + StringDecoder.Decode(2100), "");
                                        destFolderPath = folderPath;
                                    }

                                    // Default names of the standard folders come from decoded
                                    // strings. With ciEWS checked, Ewsdefaultfolder receives them
                                    // by ref and may replace them. Several of them are matched
                                    // below followed by Decode(2100), so a replaced name changes
                                    // which paths go to a standard folder.
                                    String deletedName = StringDecoder.Decode(27341);
                                    String inboxName = StringDecoder.Decode(25651);
                                    String outboxName = StringDecoder.Decode(27368);
                                    String draftsName = StringDecoder.Decode(27381);
                                    String sentName = StringDecoder.Decode(27394);
                                    String calendarName = StringDecoder.Decode(25686);
                                    String contactsName = StringDecoder.Decode(25745);

                                    if (ciEWS.Checked)
                                    {
                                        Ewsdefaultfolder(ref deletedName, ref inboxName, ref outboxName, ref draftsName, ref sentName, ref calendarName, ref contactsName);
                                    }

                                    try
                                    {
                                        // oldFolder keeps the path as it was before the
                                        // public-folder trimming, and the suffix tests that pick a
                                        // standard folder use it.
                                        String oldFolder = destFolderPath;
                                        bool handledAsPublic = false;
                                        if (isPublicFolder)
                                        {
                                            try
                                            {
                                                // When the path still starts with the public mark,
                                                // its first 8 characters are cut from both
                                                // destFolderPath and folderPath. A path of 8
                                                // characters or fewer is skipped with continue, so
                                                // ReadFolderStructure is not called for it.
                                                if (destFolderPath.IndexOf(StringDecoder.Decode(27310), 0, StringComparison.OrdinalIgnoreCase).Equals(0))
                                                {
                                                    if (destFolderPath.Length > 8)
                                                    {
                                                        destFolderPath = destFolderPath.Remove(0, 8);
                                                        folderPath = folderPath.Remove(0, 8);
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }

                                                // handledAsPublic is set before the public root is
                                                // fetched by Decode(27415). If that fetch or any
                                                // creation below throws, the catch resets the flag,
                                                // and the file falls through to the mailbox
                                                // standard-folder mapping instead.
                                                handledAsPublic = true;
                                                tempFolderInfo = Client.GetFolderInfo(StringDecoder.Decode(27415));

                                                if (!isCalendar && !isContact && !isNotes && !isTask)
                                                {
                                                    // Every Decode(2100) in the path becomes
                                                    // Decode(23353), and the result is found or created
                                                    // below the public root. If that throws, the folder
                                                    // named by fallbackFolderName under the same root is
                                                    // used or created instead.
                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                    try
                                                    {
                                                        Client.FolderExists(tempFolderInfo.Uri, destFolder, out imapFolder);
                                                        if ((object)imapFolder == null)
                                                        {
                                                            // The untyped CreateFolder overload is used here,
                                                            // passing no ExchangeFolderType, and the separator
                                                            // flag is left unchanged.
                                                            imapFolder = Client.CreateFolder(tempFolderInfo.Uri, destFolder);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        Client.FolderExists(tempFolderInfo.Uri, fallbackFolderName, out imapFolder);
                                                        if ((object)imapFolder == null)
                                                            imapFolder = Client.CreateFolder(tempFolderInfo.Uri, fallbackFolderName);
                                                    }
                                                }
                                                else
                                                {
                                                    // Contacts, calendars, notes and tasks follow the
                                                    // same lookup-then-create steps as mail. Each passes
                                                    // its matching ExchangeFolderType and has the same
                                                    // fallbackFolderName retry.
                                                    if (isContact)
                                                    {
                                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                                        try
                                                        {
                                                            Client.FolderExists(tempFolderInfo.Uri, destFolder, out imapFolder);
                                                            if ((object)imapFolder == null)
                                                            {
                                                                // The typed CreateFolder call runs with
                                                                // UseSlashAsFolderSeparator off and switches it back
                                                                // on afterwards. Each catch first forces the flag to
                                                                // true, so a throw inside the typed call cannot
                                                                // leave it off for the fallback lookup.
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                imapFolder = Client.CreateFolder(tempFolderInfo.Uri, destFolder, ExchangeFolderType.Contacts);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            Client.UseSlashAsFolderSeparator = true;
                                                            Client.FolderExists(tempFolderInfo.Uri, fallbackFolderName, out imapFolder);
                                                            if ((object)imapFolder == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                imapFolder = Client.CreateFolder(tempFolderInfo.Uri, fallbackFolderName, ExchangeFolderType.Contacts);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (isCalendar)
                                                        {
                                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                            try
                                                            {
                                                                Client.FolderExists(tempFolderInfo.Uri, destFolder, out imapFolder);
                                                                if ((object)imapFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    imapFolder = Client.CreateFolder(tempFolderInfo.Uri, destFolder, ExchangeFolderType.Calendar);
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                Client.UseSlashAsFolderSeparator = true;
                                                                Client.FolderExists(tempFolderInfo.Uri, fallbackFolderName, out imapFolder);
                                                                if ((object)imapFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    imapFolder = Client.CreateFolder(tempFolderInfo.Uri, fallbackFolderName, ExchangeFolderType.Calendar);
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (isNotes)
                                                            {
                                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                try
                                                                {
                                                                    Client.FolderExists(tempFolderInfo.Uri, destFolder, out imapFolder);
                                                                    if ((object)imapFolder == null)
                                                                    {
                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                        imapFolder = Client.CreateFolder(tempFolderInfo.Uri, destFolder, ExchangeFolderType.Note);
                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                    Client.FolderExists(tempFolderInfo.Uri, fallbackFolderName, out imapFolder);
                                                                    if ((object)imapFolder == null)
                                                                    {
                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                        imapFolder = Client.CreateFolder(tempFolderInfo.Uri, fallbackFolderName, ExchangeFolderType.Note);
                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (isTask)
                                                                {
                                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                    try
                                                                    {
                                                                        Client.FolderExists(tempFolderInfo.Uri, destFolder, out imapFolder);
                                                                        if ((object)imapFolder == null)
                                                                        {
                                                                            Client.UseSlashAsFolderSeparator = false;
                                                                            imapFolder = Client.CreateFolder(tempFolderInfo.Uri, destFolder, ExchangeFolderType.Task);
                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                        Client.FolderExists(tempFolderInfo.Uri, fallbackFolderName, out imapFolder);
                                                                        if ((object)imapFolder == null)
                                                                        {
                                                                            Client.UseSlashAsFolderSeparator = false;
                                                                            imapFolder = Client.CreateFolder(tempFolderInfo.Uri, fallbackFolderName, ExchangeFolderType.Task);
                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                                // Any failure in the public branch lands here,
                                                // including one from the fallback attempt. The
                                                // mailbox mapping below then runs, with folderPath
                                                // possibly already trimmed by 8 characters.
                                                handledAsPublic = false;
                                            }
                                        }

                                        if (!handledAsPublic)
                                        {
                                            // Maps the path onto a standard folder of the current
                                            // mailbox by the lowercase ending of oldFolder. The
                                            // endings are tested in a fixed order and the first
                                            // match wins; a match reuses the existing standard
                                            // folder and creates nothing. The calendar and contact
                                            // tests exclude paths that also end in Decode(27497),
                                            // Decode(27516), Decode(27539) or Decode(27558), which
                                            // go on to the path-based rules.
                                            if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(25910)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.NotesUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(25899)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.TasksUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(25651)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.InboxUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27341)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.DeletedItemsUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27381)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.DraftsUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27394)) || oldFolder.ToLower().EndsWith(StringDecoder.Decode(27450)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.SentItemsUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27368)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.OutboxUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27459)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.JournalUri);
                                            else if (oldFolder.ToLower().EndsWith(StringDecoder.Decode(27474)))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.JunkeMailsUri);
                                            else if ((oldFolder.ToLower().EndsWith(StringDecoder.Decode(25686)) && !oldFolder.ToLower().EndsWith(StringDecoder.Decode(27497))) || (oldFolder.ToLower().EndsWith(StringDecoder.Decode(25703)) && !oldFolder.ToLower().EndsWith(StringDecoder.Decode(27516))))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.CalendarUri);
                                            else if ((oldFolder.ToLower().EndsWith(StringDecoder.Decode(25745)) && !oldFolder.ToLower().EndsWith(StringDecoder.Decode(27539))) || (oldFolder.ToLower().EndsWith(StringDecoder.Decode(25762)) && !oldFolder.ToLower().EndsWith(StringDecoder.Decode(27558))))
                                                imapFolder = Client.GetFolderInfo(mailboxInfo.ContactsUri);
                                            else
                                            {
                                                // When no ending matched, the path is searched for
                                                // markers that name a standard folder anywhere
                                                // inside it. Here a fixed 6 characters are removed
                                                // at the first Decode(27592), any remaining
                                                // Decode(27592) is removed, and the rest is found or
                                                // created under NotesUri. The branches after it
                                                // repeat this shape for other standard folders, each
                                                // with its own marker and count.
                                                if (folderPath.IndexOf(StringDecoder.Decode(27579), StringComparison.OrdinalIgnoreCase) != -1)
                                                {
                                                    int index2 = folderPath.IndexOf(StringDecoder.Decode(27592), StringComparison.OrdinalIgnoreCase);
                                                    if (index2 != -1)
                                                    {
                                                        // The fixed count is applied at the position of the
                                                        // first Decode(27592). The Replace after it removes
                                                        // any further occurrences, so repeated markers
                                                        // deeper in the path are dropped as well.
                                                        folderPath = folderPath.Remove(index2, 6);
                                                    }
                                                    folderPath = folderPath.Replace(StringDecoder.Decode(27592), "");

                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                    Client.FolderExists(mailboxInfo.NotesUri, destFolder, out imapFolder);
                                                    if ((object)imapFolder == null)
                                                        imapFolder = Client.CreateFolder(mailboxInfo.NotesUri, destFolder);
                                                }
                                                else
                                                {
                                                    // Tasks use the same steps: the marker is found by
                                                    // Decode(27605), a fixed 6 characters are removed at
                                                    // the first Decode(27618), and the rest is placed
                                                    // under TasksUri.
                                                    if (folderPath.IndexOf(StringDecoder.Decode(27605), StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        int index2 = folderPath.IndexOf(StringDecoder.Decode(27618), StringComparison.OrdinalIgnoreCase);
                                                        if (index2 != -1)
                                                        {
                                                            folderPath = folderPath.Remove(index2, 6);
                                                        }
                                                        folderPath = folderPath.Replace(StringDecoder.Decode(27618), "");

                                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                        Client.FolderExists(mailboxInfo.TasksUri, destFolder, out imapFolder);
                                                        if ((object)imapFolder == null)
                                                            imapFolder = Client.CreateFolder(mailboxInfo.TasksUri, destFolder);
                                                    }
                                                    else
                                                    {
                                                        // The Inbox test also accepts inboxName followed by
                                                        // Decode(2100), so a name supplied by
                                                        // Ewsdefaultfolder is recognised. That name is
                                                        // removed together with one more character, then a
                                                        // fixed 6 characters at Decode(27631), then every
                                                        // Decode(27644), and the rest is placed under
                                                        // InboxUri.
                                                        if (folderPath.IndexOf(StringDecoder.Decode(27631), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(inboxName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                        {
                                                            int index2 = folderPath.IndexOf(inboxName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                            if (index2 != -1)
                                                            {
                                                                folderPath = folderPath.Remove(index2, inboxName.Length + 1);
                                                            }
                                                            index2 = folderPath.IndexOf(StringDecoder.Decode(27631), StringComparison.OrdinalIgnoreCase);
                                                            if (index2 != -1)
                                                            {
                                                                folderPath = folderPath.Remove(index2, 6);
                                                            }
                                                            folderPath = folderPath.Replace(StringDecoder.Decode(27644), "");

                                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                            Client.FolderExists(mailboxInfo.InboxUri, destFolder, out imapFolder);
                                                            if ((object)imapFolder == null)
                                                                imapFolder = Client.CreateFolder(mailboxInfo.InboxUri, destFolder);
                                                        }
                                                        else
                                                        {
                                                            // Deleted items use the same removals with
                                                            // deletedName and a fixed 14 characters at
                                                            // Decode(27657). The remainder is found or created
                                                            // under DeletedItemsUri.
                                                            if (folderPath.IndexOf(StringDecoder.Decode(27657), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(deletedName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                            {
                                                                int index2 = folderPath.IndexOf(deletedName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                                if (index2 != -1)
                                                                {
                                                                    folderPath = folderPath.Remove(index2, deletedName.Length + 1);
                                                                }
                                                                index2 = folderPath.IndexOf(StringDecoder.Decode(27657), StringComparison.OrdinalIgnoreCase);
                                                                if (index2 != -1)
                                                                {
                                                                    folderPath = folderPath.Remove(index2, 14);
                                                                }
                                                                folderPath = folderPath.Replace(StringDecoder.Decode(27686), "");

                                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                Client.FolderExists(mailboxInfo.DeletedItemsUri, destFolder, out imapFolder);
                                                                if ((object)imapFolder == null)
                                                                    imapFolder = Client.CreateFolder(mailboxInfo.DeletedItemsUri, destFolder);
                                                            }
                                                            else
                                                            {
                                                                // For drafts, draftsName plus one character and a
                                                                // fixed 7 characters at Decode(27715) are removed,
                                                                // and the rest goes under DraftsUri.
                                                                if (folderPath.IndexOf(StringDecoder.Decode(27715), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(draftsName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                                {
                                                                    int index2 = folderPath.IndexOf(draftsName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                                    if (index2 != -1)
                                                                    {
                                                                        folderPath = folderPath.Remove(index2, draftsName.Length + 1);
                                                                    }
                                                                    index2 = folderPath.IndexOf(StringDecoder.Decode(27715), StringComparison.OrdinalIgnoreCase);
                                                                    if (index2 != -1)
                                                                    {
                                                                        folderPath = folderPath.Remove(index2, 7);
                                                                    }
                                                                    folderPath = folderPath.Replace(StringDecoder.Decode(27730), "");

                                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                    Client.FolderExists(mailboxInfo.DraftsUri, destFolder, out imapFolder);
                                                                    if ((object)imapFolder == null)
                                                                        imapFolder = Client.CreateFolder(mailboxInfo.DraftsUri, destFolder);
                                                                }
                                                                else
                                                                {
                                                                    // Sent items accept two decoded markers or sentName
                                                                    // followed by Decode(2100). Each is removed where it
                                                                    // is found, with fixed counts of 11 and 5 for the
                                                                    // two markers, and the rest is placed under
                                                                    // SentItemsUri.
                                                                    if (folderPath.IndexOf(StringDecoder.Decode(27745), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(StringDecoder.Decode(27768), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(sentName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                                    {
                                                                        int index2 = folderPath.IndexOf(sentName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                                        if (index2 != -1)
                                                                        {
                                                                            folderPath = folderPath.Remove(index2, sentName.Length + 1);
                                                                        }
                                                                        index2 = folderPath.IndexOf(StringDecoder.Decode(27745), StringComparison.OrdinalIgnoreCase);
                                                                        if (index2 != -1)
                                                                        {
                                                                            folderPath = folderPath.Remove(index2, 11);
                                                                        }
                                                                        index2 = folderPath.IndexOf(StringDecoder.Decode(27768), StringComparison.OrdinalIgnoreCase);
                                                                        if (index2 != -1)
                                                                        {
                                                                            folderPath = folderPath.Remove(index2, 5);
                                                                        }

                                                                        folderPath = folderPath.Replace(StringDecoder.Decode(27779), "");

                                                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                        Client.FolderExists(mailboxInfo.SentItemsUri, destFolder, out imapFolder);
                                                                        if ((object)imapFolder == null)
                                                                            imapFolder = Client.CreateFolder(mailboxInfo.SentItemsUri, destFolder);
                                                                    }
                                                                    else
                                                                    {
                                                                        // The outbox is matched by the decoded marker
                                                                        // Decode(27802) alone. 7 characters are removed at
                                                                        // the marker, and the rest goes under OutboxUri.
                                                                        if (folderPath.IndexOf(StringDecoder.Decode(27802), StringComparison.OrdinalIgnoreCase) != -1)
                                                                        {
                                                                            int index2 = folderPath.IndexOf(StringDecoder.Decode(27802), StringComparison.OrdinalIgnoreCase);
                                                                            if (index2 != -1)
                                                                            {
                                                                                folderPath = folderPath.Remove(index2, 7);
                                                                            }
                                                                            folderPath = folderPath.Replace(StringDecoder.Decode(27817), "");

                                                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                            Client.FolderExists(mailboxInfo.OutboxUri, destFolder, out imapFolder);
                                                                            if ((object)imapFolder == null)
                                                                                imapFolder = Client.CreateFolder(mailboxInfo.OutboxUri, destFolder);
                                                                        }
                                                                        else
                                                                        {
                                                                            // For the journal, 8 characters are removed at
                                                                            // Decode(27832), and the rest goes under JournalUri.
                                                                            if (folderPath.IndexOf(StringDecoder.Decode(27832), StringComparison.OrdinalIgnoreCase) != -1)
                                                                            {
                                                                                int index2 = folderPath.IndexOf(StringDecoder.Decode(27832), StringComparison.OrdinalIgnoreCase);
                                                                                if (index2 != -1)
                                                                                {
                                                                                    folderPath = folderPath.Remove(index2, 8);
                                                                                }
                                                                                folderPath = folderPath.Replace(StringDecoder.Decode(27849), "");

                                                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                Client.FolderExists(mailboxInfo.JournalUri, destFolder, out imapFolder);
                                                                                if ((object)imapFolder == null)
                                                                                    imapFolder = Client.CreateFolder(mailboxInfo.JournalUri, destFolder);
                                                                            }
                                                                            else
                                                                            {
                                                                                // For junk mail, 12 characters are removed at
                                                                                // Decode(27866), and the rest goes under
                                                                                // JunkeMailsUri.
                                                                                if (folderPath.IndexOf(StringDecoder.Decode(27866), StringComparison.OrdinalIgnoreCase) != -1)
                                                                                {
                                                                                    int index2 = folderPath.IndexOf(StringDecoder.Decode(27866), StringComparison.OrdinalIgnoreCase);
                                                                                    if (index2 != -1)
                                                                                    {
                                                                                        folderPath = folderPath.Remove(index2, 12);
                                                                                    }
                                                                                    folderPath = folderPath.Replace(StringDecoder.Decode(27891), "");

                                                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                    Client.FolderExists(mailboxInfo.JunkeMailsUri, destFolder, out imapFolder);
                                                                                    if ((object)imapFolder == null)
                                                                                        imapFolder = Client.CreateFolder(mailboxInfo.JunkeMailsUri, destFolder);
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The calendar branch accepts its marker or
                                                                                    // calendarName followed by Decode(2100). After the
                                                                                    // removals, any new folder is created with
                                                                                    // ExchangeFolderType.Calendar under CalendarUri.
                                                                                    if (folderPath.IndexOf(StringDecoder.Decode(27914), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(calendarName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                                                    {
                                                                                        int index2 = folderPath.IndexOf(calendarName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                                                        if (index2 != -1)
                                                                                        {
                                                                                            folderPath = folderPath.Remove(index2, calendarName.Length + 1);
                                                                                        }
                                                                                        index2 = folderPath.IndexOf(StringDecoder.Decode(27914), StringComparison.OrdinalIgnoreCase);
                                                                                        if (index2 != -1)
                                                                                        {
                                                                                            folderPath = folderPath.Remove(index2, 9);
                                                                                        }
                                                                                        folderPath = folderPath.Replace(StringDecoder.Decode(27933), "");

                                                                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                        Client.FolderExists(mailboxInfo.CalendarUri, destFolder, out imapFolder);
                                                                                        if ((object)imapFolder == null)
                                                                                        {
                                                                                            // UseSlashAsFolderSeparator is switched off only for
                                                                                            // the typed CreateFolder call and set back to true
                                                                                            // right after. If CreateFolder throws, the restore
                                                                                            // is skipped, and the enclosing catch resets the flag
                                                                                            // to true.
                                                                                            Client.UseSlashAsFolderSeparator = false;
                                                                                            imapFolder = Client.CreateFolder(mailboxInfo.CalendarUri, destFolder, ExchangeFolderType.Calendar);
                                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Contacts follow the same steps with contactsName
                                                                                        // and a fixed 9 characters at Decode(27952),
                                                                                        // creating a folder typed Contacts under
                                                                                        // ContactsUri.
                                                                                        if (folderPath.IndexOf(StringDecoder.Decode(27952), StringComparison.OrdinalIgnoreCase) != -1 || folderPath.IndexOf(contactsName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                                                                        {
                                                                                            int index2 = folderPath.IndexOf(contactsName + StringDecoder.Decode(2100), StringComparison.OrdinalIgnoreCase);
                                                                                            if (index2 != -1)
                                                                                            {
                                                                                                folderPath = folderPath.Remove(index2, contactsName.Length + 1);
                                                                                            }
                                                                                            index2 = folderPath.IndexOf(StringDecoder.Decode(27952), StringComparison.OrdinalIgnoreCase);
                                                                                            if (index2 != -1)
                                                                                            {
                                                                                                folderPath = folderPath.Remove(index2, 9);
                                                                                            }
                                                                                            folderPath = folderPath.Replace(StringDecoder.Decode(27971), "");

                                                                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                            Client.FolderExists(mailboxInfo.ContactsUri, destFolder, out imapFolder);
                                                                                            if ((object)imapFolder == null)
                                                                                            {
                                                                                                Client.UseSlashAsFolderSeparator = false;
                                                                                                imapFolder = Client.CreateFolder(mailboxInfo.ContactsUri, destFolder, ExchangeFolderType.Contacts);
                                                                                                Client.UseSlashAsFolderSeparator = true;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // When nothing matched, the path goes under the
                                                                                            // mailbox root: untyped for mail and typed for the
                                                                                            // four item kinds. Each has the fallbackFolderName
                                                                                            // retry when the first attempt throws.
                                                                                            if (!isCalendar && !isContact && !isNotes && !isTask)
                                                                                            {
                                                                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                                try
                                                                                                {
                                                                                                    // When targetType is 4 and the converted path ends
                                                                                                    // in Decode(27990), the whole path is replaced by
                                                                                                    // Decode(28007). In that case any leading folder
                                                                                                    // levels are dropped.
                                                                                                    if (targetType == 4)
                                                                                                    {
                                                                                                        if (destFolder.ToLower().EndsWith(StringDecoder.Decode(27990)))
                                                                                                        {
                                                                                                            destFolder = StringDecoder.Decode(28007);
                                                                                                        }
                                                                                                    }
                                                                                                    // Unlike the typed branches, this untyped lookup and
                                                                                                    // creation run with the separator flag left as it
                                                                                                    // is.
                                                                                                    Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                                                                                    if ((object)imapFolder == null)
                                                                                                        imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder);
                                                                                                }
                                                                                                catch
                                                                                                {
                                                                                                    Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                                                                                    if ((object)imapFolder == null)
                                                                                                        imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (isContact)
                                                                                                {
                                                                                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                                    try
                                                                                                    {
                                                                                                        Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                                                                                        if ((object)imapFolder == null)
                                                                                                        {
                                                                                                            Client.UseSlashAsFolderSeparator = false;
                                                                                                            imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder, ExchangeFolderType.Contacts);
                                                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                                                        }
                                                                                                    }
                                                                                                    catch
                                                                                                    {
                                                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                                                        Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                                                                                        if ((object)imapFolder == null)
                                                                                                        {
                                                                                                            Client.UseSlashAsFolderSeparator = false;
                                                                                                            imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName, ExchangeFolderType.Contacts);
                                                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (isCalendar)
                                                                                                    {
                                                                                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                                        try
                                                                                                        {
                                                                                                            Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                                                                                            if ((object)imapFolder == null)
                                                                                                            {
                                                                                                                Client.UseSlashAsFolderSeparator = false;
                                                                                                                imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder, ExchangeFolderType.Calendar);
                                                                                                                Client.UseSlashAsFolderSeparator = true;
                                                                                                            }
                                                                                                        }
                                                                                                        catch
                                                                                                        {
                                                                                                            Client.UseSlashAsFolderSeparator = true;
                                                                                                            Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                                                                                            if ((object)imapFolder == null)
                                                                                                            {
                                                                                                                Client.UseSlashAsFolderSeparator = false;
                                                                                                                imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName, ExchangeFolderType.Calendar);
                                                                                                                Client.UseSlashAsFolderSeparator = true;
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (isNotes)
                                                                                                        {
                                                                                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                                            try
                                                                                                            {
                                                                                                                Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                                                                                                if ((object)imapFolder == null)
                                                                                                                {
                                                                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                                                                    imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder, ExchangeFolderType.Note);
                                                                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                                                                }
                                                                                                            }
                                                                                                            catch
                                                                                                            {
                                                                                                                Client.UseSlashAsFolderSeparator = true;
                                                                                                                Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                                                                                                if ((object)imapFolder == null)
                                                                                                                {
                                                                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                                                                    imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName, ExchangeFolderType.Note);
                                                                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (isTask)
                                                                                                            {
                                                                                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));
                                                                                                                try
                                                                                                                {
                                                                                                                    Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                                                                                                    if ((object)imapFolder == null)
                                                                                                                    {
                                                                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                                                                        imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder, ExchangeFolderType.Task);
                                                                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                                                                    }
                                                                                                                }
                                                                                                                catch
                                                                                                                {
                                                                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                                                                    Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                                                                                                    if ((object)imapFolder == null)
                                                                                                                    {
                                                                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                                                                        imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName, ExchangeFolderType.Task);
                                                                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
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
                                    // In root-folder mode, a file that is neither special nor
                                    // typed is found or created directly under the mailbox root,
                                    // with the fallbackFolderName retry if that throws.
                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                    try
                                    {
                                        Client.FolderExists(mailboxInfo.RootUri, destFolder, out imapFolder);
                                        if ((object)imapFolder == null)
                                            imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder);
                                    }
                                    catch
                                    {
                                        Client.FolderExists(mailboxInfo.RootUri, fallbackFolderName, out imapFolder);
                                        if ((object)imapFolder == null)
                                            imapFolder = Client.CreateFolder(mailboxInfo.RootUri, fallbackFolderName);
                                    }
                                }
                            }
                            else
                            {
                                if (isContact)
                                {
                                    destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                    String destFolder2 = String.Empty;
                                    // If the converted path does not begin with '/', a separator
                                    // is inserted before it is appended to the full target path.
                                    // Otherwise the path is appended as it is.
                                    if (destFolder.IndexOf('/', 0) != 0)
                                    {
                                        destFolder2 = Exchange2013FullPath + StringDecoder.Decode(23353) + destFolder;
                                    }
                                    else
                                    {
                                        destFolder2 = Exchange2013FullPath + destFolder;
                                    }

                                    // Here the separator flag is off for both the lookup and the
                                    // creation. The full name, prefixed with Exchange2013FullPath,
                                    // is given below ContactsUri. If either call throws, the flag
                                    // is not restored here, and the catch at the end of this block
                                    // sets it back to true.
                                    Client.UseSlashAsFolderSeparator = false;
                                    Client.FolderExists(mailboxInfo.ContactsUri, destFolder2, out imapFolder);
                                    if ((object)imapFolder == null)
                                    {
                                        imapFolder = Client.CreateFolder(mailboxInfo.ContactsUri, destFolder2, ExchangeFolderType.Contacts);
                                    }
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                                else
                                {
                                    // Calendar, notes and task files repeat the contact steps with
                                    // CalendarUri, NotesUri or TasksUri and the matching folder
                                    // type.
                                    if (isCalendar)
                                    {
                                        destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                        String destFolder2 = String.Empty;
                                        if (destFolder.IndexOf('/', 0) != 0)
                                        {
                                            destFolder2 = Exchange2013FullPath + StringDecoder.Decode(23353) + destFolder;
                                        }
                                        else
                                        {
                                            destFolder2 = Exchange2013FullPath + destFolder;
                                        }

                                        Client.UseSlashAsFolderSeparator = false;
                                        Client.FolderExists(mailboxInfo.CalendarUri, destFolder2, out imapFolder);
                                        if ((object)imapFolder == null)
                                        {
                                            imapFolder = Client.CreateFolder(mailboxInfo.CalendarUri, destFolder2, ExchangeFolderType.Calendar);
                                        }
                                        Client.UseSlashAsFolderSeparator = true;
                                    }
                                    else
                                    {
                                        if (isNotes)
                                        {
                                            destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                            String destFolder2 = String.Empty;
                                            if (destFolder.IndexOf('/', 0) != 0)
                                            {
                                                destFolder2 = Exchange2013FullPath + StringDecoder.Decode(23353) + destFolder;
                                            }
                                            else
                                            {
                                                destFolder2 = Exchange2013FullPath + destFolder;
                                            }

                                            Client.UseSlashAsFolderSeparator = false;
                                            Client.FolderExists(mailboxInfo.NotesUri, destFolder2, out imapFolder);
                                            if ((object)imapFolder == null)
                                            {
                                                imapFolder = Client.CreateFolder(mailboxInfo.NotesUri, destFolder2, ExchangeFolderType.Note);
                                            }
                                            Client.UseSlashAsFolderSeparator = true;
                                        }
                                        else
                                        {
                                            if (isTask)
                                            {
                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                                String destFolder2 = String.Empty;
                                                if (destFolder.IndexOf('/', 0) != 0)
                                                {
                                                    destFolder2 = Exchange2013FullPath + StringDecoder.Decode(23353) + destFolder;
                                                }
                                                else
                                                {
                                                    destFolder2 = Exchange2013FullPath + destFolder;
                                                }

                                                Client.UseSlashAsFolderSeparator = false;
                                                Client.FolderExists(mailboxInfo.TasksUri, destFolder2, out imapFolder);
                                                if ((object)imapFolder == null)
                                                {
                                                    imapFolder = Client.CreateFolder(mailboxInfo.TasksUri, destFolder2, ExchangeFolderType.Task);
                                                }
                                                Client.UseSlashAsFolderSeparator = true;
                                            }
                                            else
                                            {
                                                // Mail files outside root-folder mode get the flag
                                                // set to true explicitly before the lookup. The name
                                                // is found or created below the mailbox root.
                                                // Example: with Exchange2013FullPath P and a
                                                // converted path not starting with '/', the name is
                                                // P, then Decode(23353), then the path.
                                                destFolder = folderPath.Replace(StringDecoder.Decode(2100), StringDecoder.Decode(23353));

                                                String destFolder2 = String.Empty;
                                                if (destFolder.IndexOf('/', 0) != 0)
                                                {
                                                    destFolder2 = Exchange2013FullPath + StringDecoder.Decode(23353) + destFolder;
                                                }
                                                else
                                                {
                                                    destFolder2 = Exchange2013FullPath + destFolder;
                                                }

                                                Client.UseSlashAsFolderSeparator = true;
                                                Client.FolderExists(mailboxInfo.RootUri, destFolder2, out imapFolder);
                                                if ((object)imapFolder == null)
                                                {
                                                    imapFolder = Client.CreateFolder(mailboxInfo.RootUri, destFolder2);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // A failed lookup or creation only resets the separator flag.
                            // imapFolder keeps whatever was last assigned, and ReadFolderStructure
                            // is still called for the file.
                            Client.UseSlashAsFolderSeparator = true;
                        }

                        // Hands the file to ReadFolderStructure with its index, the constant 23,
                        // the destination path as adjusted above, the source folder, the resolved
                        // Exchange folder and the mbox file path. An exception from this call, or
                        // from anything earlier in this file's block, sets showAdditionalMessage
                        // and moves on to the next file.
                        ReadFolderStructure(i, 23, null, destFolderPath, srcFoldersList[i].ToString(), string.Empty, null, null, imapFolder, srcMboxFiles[i].ToString());
                    }
                    catch { showAdditionalMessage = true; continue; }
                }

                // The summary text depends on whether the loop ended through stopMigration.
                String msg2 = string.Empty;
                if (stopMigration)
                    msg2 = StringDecoder.Decode(26008);
                else
                    msg2 = StringDecoder.Decode(26047);

                // The typed target name is added to the summary and to the log. In root-folder
                // mode it is left out, since root-folder mode never places items under that name.
                String dateStr = txtTargetFolderName.Text.Trim();
                if (chkMigrateToRootFolder.Checked)
                    dateStr = string.Empty;

                msg2 = msg2 + StringDecoder.Decode(28302) + dateStr;

                // Writes the target name and a stopped or finished line through AppendTextToFile.
                // A logging failure does not block the dialogs below.
                try
                {
                    String str = StringDecoder.Decode(28454) + dateStr;
                    AppendTextToFile(str);
                    if (stopMigration)
                    {
                        AppendTextToFile(StringDecoder.Decode(26222));
                    }
                    else
                    {
                        AppendTextToFile(StringDecoder.Decode(26277));
                    }
                }
                catch { }

                // FinishMigration is called before the summary dialog is shown.
                FinishMigration();

                DialogResult dresult = TopMostMessageBox.Show(msg2, caption);

                // A second notice appears only when at least one file threw inside its per-file
                // block.
                if (showAdditionalMessage)
                {
                    msg2 = StringDecoder.Decode(26362);
                    DialogResult dresult2 = TopMostMessageBox.Show(msg2, caption);
                }
                // A report file under FolderPath, named by a decoded string, is opened when it
                // exists. The program named by Decode(26624) is started with the file path as its
                // argument.
                String htmlFile = FolderPath + StringDecoder.Decode(4113);
                if (File.Exists(htmlFile))
                {
                    // Process.Start returns once the program has started, so this method does not
                    // wait for it.
                    Process proc = Process.Start(StringDecoder.Decode(26624), htmlFile);
                }
            }
            catch (Exception ex)
            {
                // On this outer failure path only the exception message is shown, with no caption.
                // FinishMigration still runs, but the summary, log lines and report are skipped.
                MessageBox.Show(ex.Message);

                FinishMigration();
            }
        }
    }
}
