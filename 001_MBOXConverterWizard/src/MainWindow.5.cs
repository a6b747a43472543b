/*
 * Rebuilds the shared EWS Client with a freshly refreshed OAuth token, optionally switches to an
 * impersonated mailbox, then finds or creates the Exchange folder that one source folder should
 * map to. The mailbox info held in c2f590d28d8c1da0180ba36677c204ae6 supplies the standard folder
 * Uris used as parents, so it must be set before any folder lookup runs. Placement depends on the
 * c5c9e4f5695f0db646d8d20e32109a547 checkbox, the five item-type flags, the custom-parent switch
 * and marker strings found in the path. Most branches look for an existing folder first and create
 * one only when the lookup returns none, while paths ending in a recognised name are mapped
 * straight onto a standard folder. The result reaches the caller only through the targetFolder ref
 * parameter, and every exception is swallowed rather than thrown.
 */
using System;
using System.Security.Cryptography;
using System.Linq;
using System.Timers;
using System.IO.Compression;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Net.Security;
using Microsoft.Win32;

using System.Reflection.Emit;
using System.Threading.Tasks;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// sourceType matters only when it is 11 or 23, which allows impersonation. The is*Folder
        /// flags choose the Exchange folder type, and useCustomParent selects a fixed parent folder
        /// looked up by name. targetFolder is both read and written: the caller gets back whatever
        /// folder was last assigned, or its own value if nothing was assigned before a failure.
        /// </summary>
        private void RecreateMailboxFolder(int sourceType, string impersonatedUser, ref Aspose.Email.Clients.Exchange.ExchangeFolderInfo targetFolder, string folderPath, string rootFolderName, bool isMailFolder, bool isContactFolder, bool isCalendarFolder, bool isNoteFolder, bool isTaskFolder, bool useCustomParent)
        {
            // Token acquisition, client setup, impersonation and all folder work sit inside this
            // try, whose empty catch at the end means no exception ever leaves the method; on
            // failure the caller only sees that targetFolder did not change.
            try
            {
                // The old client is disposed and cleared before a new one is built, so a failed
                // reconnect below leaves Client null rather than pointing at a disposed object.
                // When Client is already null, Dispose throws and the empty catch absorbs it, so a
                // first call with no client continues normally; if Dispose throws on a live
                // client, the null assignment is skipped and the old reference stays.
                try { Client.Dispose(); Client = null; } catch { }
                // The token is requested for exactly one scope, the (41567) string, and every EWS
                // call made later in this method runs under that token.
                string[] scopes = new string[] { A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(41567) };
                // GetAccountsAsync is blocked on with .Result, so this method waits synchronously
                // for the token cache; a fault arrives as an AggregateException and is absorbed by
                // the outer catch.
                var accounts = this.c4dfd4bfd63a8864d71da7ad0aebcc3f5.GetAccountsAsync().Result;
                // The first cached account is used, or null when the cache holds none.
                // WithForceRefresh(true) bypasses any cached access token, so each call obtains a
                // newly issued one instead of reusing the cached token. .Result blocks again until
                // the request completes.
                var result = this.c4dfd4bfd63a8864d71da7ad0aebcc3f5.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;
                var Token = result.AccessToken;
                // The bearer token is wrapped in an OAuth credential and kept in a field rather
                // than a local, so it outlives this call and is what the client below is built
                // with.
                cf3fd6caa7a96de6569c1fd90373b3c6e = new Aspose.Email.Clients.OAuthNetworkCredential(Token);
                // The client is created for the service address held in
                // c056478a23b9a53caf4e5bce9b29a3338, with the token credential supplied just
                // above.
                if (cf3fd6caa7a96de6569c1fd90373b3c6e != null)
                    Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(c056478a23b9a53caf4e5bce9b29a3338, cf3fd6caa7a96de6569c1fd90373b3c6e);
                else
                    Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(c056478a23b9a53caf4e5bce9b29a3338, c365869a093c4349697904cf7c7f6c06b.Text, c0aa0e89f83e517485d955203cb9a030d.Text);
                // Slash separation is switched on here as the baseline for this call. The
                // typed-folder branches below switch it off around their own calls and back on
                // afterwards, and every call rebuilds the client and sets it on again here.
                Client.UseSlashAsFolderSeparator = true;
                // The mailbox typed into c365869a093c4349697904cf7c7f6c06b becomes the default
                // target. Its Uri properties, such as RootUri, InboxUri and CalendarUri, anchor
                // nearly every folder lookup below, so this must run before any of them.
                c2f590d28d8c1da0180ba36677c204ae6 = Client.GetMailboxInfo(c365869a093c4349697904cf7c7f6c06b.Text);
                // Impersonation is attempted only when the c17c440653b8875bdc43f6c60188f8324 box
                // is checked and sourceType is 11 or 23. Any other combination, for example a
                // checked box with sourceType 12, keeps the signed-in mailbox as target.
                if (c17c440653b8875bdc43f6c60188f8324.Checked && (sourceType == 11 || sourceType == 23))
                {
                    // An impersonatedUser equal to the (6097) string skips the switch entirely, so
                    // the mailbox info fetched above stays in use.
                    if (impersonatedUser != A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(6097))
                    {
                        try
                        {
                            try
                            {
                                // A failure to set impersonation is ignored here on purpose; the
                                // mailbox lookup that follows is the step that decides whether the
                                // method goes on or stops.
                                Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, impersonatedUser);
                            }
                            catch (Exception e)
                            {
                            }
                            // The field is replaced only after GetMailboxInfo succeeds for
                            // impersonatedUser. If the lookup throws, the field is cleared and no
                            // folder is made, so the signed-in mailbox never receives this user's
                            // items.
                            Aspose.Email.Clients.Exchange.ExchangeMailboxInfo impersonatedMailbox = Client.GetMailboxInfo(impersonatedUser);
                            c2f590d28d8c1da0180ba36677c204ae6 = impersonatedMailbox;
                        }
                        catch (Exception e)
                        {
                            // Returning here leaves targetFolder exactly as the caller passed it,
                            // and the mailbox info field stays null after the method returns.
                            c2f590d28d8c1da0180ba36677c204ae6 = null;
                            return;
                        }
                    }
                }

                #region create folder
                // parentFolder starts as an empty ExchangeFolderInfo and is replaced only on the
                // custom-parent path; every other path anchors on the mailbox Uris instead.
                Aspose.Email.Clients.Exchange.ExchangeFolderInfo parentFolder = new Aspose.Email.Clients.Exchange.ExchangeFolderInfo();
                // This inner try ends in catch { return; }, so an exception escaping the folder
                // logic stops the method with targetFolder holding whatever was assigned before
                // the failure.
                try
                {
                    // relativePath is the working copy that root names, prefixes and markers are
                    // cut from. folderPath is updated alongside it wherever a leading part is
                    // removed, so the two hold the same text until originalPath is captured.
                    string relativePath = folderPath;
                    // A checked c5c9e4f5695f0db646d8d20e32109a547 box routes by names found in the
                    // path. An unchecked box puts each folder under the prefix held in
                    // cdccafc512297e3e63cebdce605a950d0, beneath the matching standard folder for
                    // typed items or beneath the root otherwise.
                    if (c5c9e4f5695f0db646d8d20e32109a547.Checked)
                    {
                        // Name-based routing needs at least one item-type flag. With every flag
                        // false, the path goes straight under the root further down, without
                        // root-name stripping or marker handling.
                        if (isMailFolder || isContactFolder || isCalendarFolder || isNoteFolder || isTaskFolder)
                        {
                            // An empty rootFolderName skips stripping. Otherwise String.Replace
                            // removes every case-sensitive occurrence of the root name followed by
                            // the (2100) string, not only a leading one. For example, a path made
                            // of root name R, the (2100) string and then X becomes just X.
                            if (rootFolderName.Length > 0)
                            {
                                relativePath = relativePath.Replace(rootFolderName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), "");
                                // folderPath is overwritten so that originalPath, captured below,
                                // no longer carries the root segment when its ending is tested.
                                folderPath = relativePath;
                            }
                            // Seven local names start from fixed strings. The prefix searches in
                            // the marker branches below are built from them, for example inboxName
                            // followed by the (2100) string.
                            string deletedItemsName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27341);
                            string inboxName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25651);
                            string outboxName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27368);
                            string draftsName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27381);
                            string sentItemsName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27394);
                            string calendarName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25686);
                            string contactsName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25745);
                            // When the cb0529526a4ff1f73bda7a112d8dd6d3c box is checked,
                            // c63255f3db21c4a682274f596deec042c receives all seven names by ref
                            // and may overwrite any of them; the marker branches then search for
                            // the replacement names instead of the defaults.
                            if (cb0529526a4ff1f73bda7a112d8dd6d3c.Checked)
                            {
                                c63255f3db21c4a682274f596deec042c(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref calendarName, ref contactsName);
                            }
                            // This try ends in an empty catch, so a failure anywhere in the
                            // routing below abandons the folder quietly and the method ends
                            // without an error.
                            try
                            {
                                // originalPath keeps the path as it was before the custom-parent
                                // prefix is cut, so the standard-folder checks below still see the
                                // full text if the custom path fails midway.
                                string originalPath = folderPath;
                                // handled records whether the custom-parent path produced the
                                // folder. It stays false when useCustomParent is off and is reset
                                // to false whenever that path throws.
                                bool handled = false;

                                if (useCustomParent)
                                {
                                    try
                                    {
                                        // The prefix test is case-insensitive and matches only at
                                        // index 0. A path that starts with the (27310) string
                                        // loses its first eight characters; for a 20-character
                                        // path, 12 remain. A path of eight characters or fewer
                                        // makes the method return with no folder made.
                                        if (folderPath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27310), 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (folderPath.Length > 8)
                                            {
                                                // relativePath is trimmed by the same eight
                                                // characters because at this point it holds the same
                                                // text as folderPath.
                                                folderPath = folderPath.Remove(0, 8);
                                                relativePath = relativePath.Remove(0, 8);
                                            }
                                            else
                                                return;
                                        }
                                        // handled is set before the parent lookup, so a
                                        // GetFolderInfo failure reaches the catch below, which
                                        // clears it again and lets the standard routing run
                                        // instead.
                                        handled = true;
                                        // The custom parent is one fixed folder named by the
                                        // (27415) string. It is looked up on every call and its
                                        // Uri is the parent for all folders made on this path.
                                        parentFolder = Client.GetFolderInfo(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27415));
                                        // Folders with none of the four typed flags set are
                                        // treated as mail folders and created with the overload
                                        // that takes no folder type.
                                        if (!(isCalendarFolder || isContactFolder || isNoteFolder || isTaskFolder))
                                        {
                                            // Each (2100) string in the path is replaced by the
                                            // (23353) string, so a nested source path becomes one
                                            // name with the (23353) string between its parts
                                            // before the lookup.
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            try
                                            {
                                                // FolderExists reports a match through targetFolder.
                                                // Whether to create rests on that out value being
                                                // null; the returned bool is stored in found but
                                                // never consulted.
                                                bool found = Client.FolderExists(parentFolder.Uri, folderName, out targetFolder);
                                                if (targetFolder == null)
                                                {
                                                    // A folder is created only when none of that name
                                                    // exists under the parent, so a second call for the
                                                    // same path finds and reuses the folder made the
                                                    // first time.
                                                    targetFolder = Client.CreateFolder(parentFolder.Uri, folderName);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                // If the lookup or creation with the derived name
                                                // throws, the name held in
                                                // c1c0e99e47355b8fa0af0d21ea5bd27d5 is tried under
                                                // the same parent. A second failure reaches the
                                                // outer catch of this path, which clears handled.
                                                Client.FolderExists(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                if (targetFolder == null)
                                                    targetFolder = Client.CreateFolder(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5);
                                            }
                                        }
                                        else
                                        {
                                            // Typed flags are checked in the order contact,
                                            // calendar, note, task, so the first true flag wins;
                                            // with both the contact and the task flag set, a
                                            // Contact folder is made.
                                            if (isContactFolder)
                                            {
                                                string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                try
                                                {
                                                    bool found = Client.FolderExists(parentFolder.Uri, folderName, out targetFolder);
                                                    if (targetFolder == null)
                                                    {
                                                        // The separator is turned off only around
                                                        // CreateFolder with an explicit type and turned back
                                                        // on right after. If CreateFolder throws, the
                                                        // fallback in the catch below starts its lookup
                                                        // while the separator is still off.
                                                        Client.UseSlashAsFolderSeparator = false;
                                                        targetFolder = Client.CreateFolder(parentFolder.Uri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                                                        Client.UseSlashAsFolderSeparator = true;
                                                    }
                                                }
                                                catch
                                                {
                                                    // The fallback keeps the Contact folder type, so
                                                    // contact items still land in a contact folder when
                                                    // the derived name cannot be used and the
                                                    // c1c0e99e47355b8fa0af0d21ea5bd27d5 name is tried
                                                    // instead.
                                                    bool found = Client.FolderExists(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                    if (targetFolder == null)
                                                    {
                                                        Client.UseSlashAsFolderSeparator = false;
                                                        targetFolder = Client.CreateFolder(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                                                        Client.UseSlashAsFolderSeparator = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The calendar branch follows the same lookup,
                                                // create and fallback pattern, with the Appointment
                                                // folder type.
                                                if (isCalendarFolder)
                                                {
                                                    string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                    try
                                                    {
                                                        // Only targetFolder matters here, so the bool
                                                        // returned by FolderExists is not even stored.
                                                        Client.FolderExists(parentFolder.Uri, folderName, out targetFolder);
                                                        if (targetFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            targetFolder = Client.CreateFolder(parentFolder.Uri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // On failure the c1c0e99e47355b8fa0af0d21ea5bd27d5
                                                        // name is tried under the custom parent, still as an
                                                        // Appointment folder.
                                                        bool found = Client.FolderExists(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                        if (targetFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            targetFolder = Client.CreateFolder(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Notes follow the same pattern, with the Note
                                                    // folder type for both the derived name and the
                                                    // fallback name.
                                                    if (isNoteFolder)
                                                    {
                                                        string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                        try
                                                        {
                                                            Client.FolderExists(parentFolder.Uri, folderName, out targetFolder);
                                                            if (targetFolder == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                // As in the other typed branches, the separator is
                                                                // off only for this CreateFolder call and restored
                                                                // immediately after it returns.
                                                                targetFolder = Client.CreateFolder(parentFolder.Uri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Note);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            bool found = Client.FolderExists(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                            if (targetFolder == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolder = Client.CreateFolder(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Note);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The task flag is checked last, so it decides the
                                                        // folder type only when the contact, calendar and
                                                        // note flags are all false.
                                                        if (isTaskFolder)
                                                        {
                                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                            try
                                                            {
                                                                Client.FolderExists(parentFolder.Uri, folderName, out targetFolder);
                                                                if (targetFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    // Task folders are created with the Task type; the
                                                                    // separator toggle around the call matches the other
                                                                    // typed branches.
                                                                    targetFolder = Client.CreateFolder(parentFolder.Uri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Task);
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                // The fallback lookup and creation use the
                                                                // c1c0e99e47355b8fa0af0d21ea5bd27d5 name under the
                                                                // same parent Uri.
                                                                bool found = Client.FolderExists(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                                if (targetFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    targetFolder = Client.CreateFolder(parentFolder.Uri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Task);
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
                                        // Any failure on the custom path, including the parent
                                        // lookup or both name attempts, sends control to the
                                        // standard routing below. targetFolder may already hold a
                                        // value from the failed attempt, which the standard
                                        // routing replaces when it succeeds.
                                        handled = false;
                                    }
                                }

                                // Standard routing first tests the lowercased ending of
                                // originalPath against fixed strings. A match maps the folder
                                // straight onto an existing standard folder with GetFolderInfo and
                                // nothing is created.
                                if (!handled)
                                {
                                    // The endings are tested in a fixed order, from NotesUri,
                                    // TasksUri, InboxUri, DeletedItemsUri, DraftsUri, SentItemsUri
                                    // (reached by either of two strings) and OutboxUri to
                                    // JournalUri, JunkeMailsUri, CalendarUri and ContactsUri. A
                                    // path that ends in two of these strings takes the target
                                    // tested earlier.
                                    if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25910)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.NotesUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25899)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.TasksUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25651)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.InboxUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27341)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.DeletedItemsUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27381)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.DraftsUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27394)) || originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27450)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.SentItemsUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27368)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.OutboxUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27459)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.JournalUri);
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27474)))
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.JunkeMailsUri);
                                    else if ((originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25686))) && !(originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27497))) || (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25703))) && !(originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27516))))
                                    {
                                        // && binds tighter than ||, so the condition reads as
                                        // ending in (25686) but not (27497), or ending in (25703)
                                        // but not (27516). A path ending in (25686) that also ends
                                        // in (27497) fails the first clause and reaches
                                        // CalendarUri only if the second clause holds.
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.CalendarUri);
                                    }
                                    else if (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25745)) && !(originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27539))) || (originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(25762))) && !(originalPath.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27558))))
                                    {
                                        // The contacts test has the same shape: ending in (25745)
                                        // but not (27539), or ending in (25762) but not (27558). A
                                        // path failing both clauses falls through to the marker
                                        // search below.
                                        targetFolder = Client.GetFolderInfo(c2f590d28d8c1da0180ba36677c204ae6.ContactsUri);
                                    }
                                    else
                                    {
                                        // Otherwise the path is searched anywhere, not only at its
                                        // end, for marker strings. The first marker found picks
                                        // the standard folder that becomes the parent, and the
                                        // marker text is cut out before the rest is looked up or
                                        // created beneath that parent.
                                        if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27579), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The string located for removal, (27592), differs
                                            // from the one tested above. Six characters are cut
                                            // where it starts; for a 30-character path with it at
                                            // index 10, Remove(10, 6) leaves 24 characters.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27592), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 6);
                                            }
                                            // Replace then erases every remaining copy of the
                                            // (27592) string, so repeats in deeper segments are
                                            // removed too, not only the first.
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27592), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The remainder is looked up under NotesUri, and when
                                            // nothing is found a folder is created there with no
                                            // explicit type.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.NotesUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.NotesUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27605), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The tasks branch works like the notes branch: the
                                            // (27618) string is located, six characters are cut at
                                            // its position and any further copies are erased.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27618), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 6);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27618), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The cleaned name is looked up under TasksUri and
                                            // created there without an explicit type when missing.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.TasksUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.TasksUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27631), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(inboxName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // This branch fires on the (27631) marker or on
                                            // inboxName followed by the (2100) string, so a
                                            // replacement name from
                                            // c63255f3db21c4a682274f596deec042c is recognised too.
                                            // The name prefix is removed first: inboxName.Length +
                                            // 1 characters at its first match. With a 5-character
                                            // inboxName found at index 0, the first 6 characters
                                            // go.
                                            int prefixIndex = relativePath.IndexOf(inboxName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, inboxName.Length + 1);
                                            }
                                            // After the prefix cut, the (27631) marker is searched
                                            // again in the shortened text and six characters are
                                            // removed where it begins.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27631), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 6);
                                            }
                                            // A third string, (27644), is then erased wherever it
                                            // still occurs, before the (2100) to (23353) rewrite.
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27644), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The lookup result reaches the code only through
                                            // targetFolder; an unmatched name creates a plain
                                            // folder under InboxUri.
                                            Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.InboxUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.InboxUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27657), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(deletedItemsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The deleted-items branch mirrors the inbox one.
                                            // First deletedItemsName plus one following character
                                            // is cut at its first match, then fourteen characters
                                            // at the (27657) marker, and finally every (27686)
                                            // occurrence is erased.
                                            int prefixIndex = relativePath.IndexOf(deletedItemsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, deletedItemsName.Length + 1);
                                            }
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27657), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 14);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27686), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The remainder is looked up and, if missing, created
                                            // without a type under DeletedItemsUri.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.DeletedItemsUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.DeletedItemsUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27715), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(draftsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The drafts branch uses the same three cuts:
                                            // draftsName plus one character at its first match,
                                            // seven characters at the (27715) marker, then every
                                            // (27730) occurrence.
                                            int prefixIndex = relativePath.IndexOf(draftsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, draftsName.Length + 1);
                                            }
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27715), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 7);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27730), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The cleaned name is looked up under DraftsUri and
                                            // created there as a plain folder when absent.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.DraftsUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.DraftsUri, folderName);
                                        }
                                        else if ((relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27745), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27768), StringComparison.OrdinalIgnoreCase) != -1) || relativePath.IndexOf(sentItemsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Two markers, (27745) and (27768), lead here as well
                                            // as sentItemsName followed by the (2100) string. Each
                                            // one present is cut in turn: the name prefix, then 11
                                            // characters, then 5. For a 40-character path with the
                                            // prefix absent and both markers present, 29 and then
                                            // 24 characters remain.
                                            int prefixIndex = relativePath.IndexOf(sentItemsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, sentItemsName.Length + 1);
                                            }
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27745), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 11);
                                            }
                                            index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27768), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 5);
                                            }
                                            // Every (27779) occurrence is erased last, after both
                                            // marker cuts, so the order of these removals fixes
                                            // which text is left.
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27779), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The final name is looked up under SentItemsUri and
                                            // created without a type when nothing is found.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.SentItemsUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.SentItemsUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27802), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Unlike the inbox branch, only the (27802) marker
                                            // selects this branch; there is no name-prefix
                                            // alternative, and seven characters are cut where the
                                            // marker begins.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27802), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 7);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27817), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The remainder is looked up under OutboxUri and
                                            // created there as a plain folder when missing.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.OutboxUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.OutboxUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27832), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The journal branch is also selected by one marker,
                                            // (27832); eight characters are cut at its position
                                            // and every (27849) occurrence is erased.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27832), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 8);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27849), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The cleaned name is looked up and, if absent,
                                            // created under JournalUri.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.JournalUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.JournalUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27866), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The (27866) marker selects this branch; twelve
                                            // characters are cut where it starts, then every
                                            // (27891) occurrence is erased.
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27866), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 12);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27891), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            // The result is looked up and, if missing, created
                                            // under JunkeMailsUri.
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.JunkeMailsUri, folderName, out targetFolder);
                                            if (targetFolder == null)
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.JunkeMailsUri, folderName);
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27914), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(calendarName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // This branch fires on the (27914) marker or on
                                            // calendarName followed by the (2100) string.
                                            // calendarName plus one character is cut first, then
                                            // nine characters at the marker, then every (27933)
                                            // occurrence.
                                            int prefixIndex = relativePath.IndexOf(calendarName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, calendarName.Length + 1);
                                            }
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27914), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 9);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27933), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.CalendarUri, folderName, out targetFolder);
                                            // Unlike the mail-type branches above, a missing
                                            // calendar folder is created with the Appointment
                                            // type, which is why the separator is switched off
                                            // around CreateFolder.
                                            if (targetFolder == null)
                                            {
                                                Client.UseSlashAsFolderSeparator = false;
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.CalendarUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                                Client.UseSlashAsFolderSeparator = true;
                                            }
                                        }
                                        else if (relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27952), StringComparison.OrdinalIgnoreCase) != -1 || relativePath.IndexOf(contactsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // The contacts branch follows the calendar one:
                                            // contactsName plus one character is cut at its first
                                            // match, nine characters at the (27952) marker, then
                                            // every (27971) occurrence.
                                            int prefixIndex = relativePath.IndexOf(contactsName + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), StringComparison.OrdinalIgnoreCase);
                                            if (prefixIndex != -1)
                                            {
                                                relativePath = relativePath.Remove(prefixIndex, contactsName.Length + 1);
                                            }
                                            int index = relativePath.IndexOf(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27952), StringComparison.OrdinalIgnoreCase);
                                            if (index != -1)
                                            {
                                                relativePath = relativePath.Remove(index, 9);
                                            }
                                            relativePath = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27971), "");
                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.ContactsUri, folderName, out targetFolder);
                                            // A missing folder is created with the Contact type
                                            // under ContactsUri, with the separator off only
                                            // during creation.
                                            if (targetFolder == null)
                                            {
                                                Client.UseSlashAsFolderSeparator = false;
                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.ContactsUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                                                Client.UseSlashAsFolderSeparator = true;
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                string trimmedPath = relativePath;
                                                string leafName = string.Empty;
                                                int index = trimmedPath.LastIndexOf('\\');
                                                if (index != -1)
                                                {
                                                    trimmedPath = trimmedPath.Substring(0, index);
                                                }
                                            }
                                            catch { }
                                            // With no marker matched, the folder goes directly
                                            // under the mailbox root. Untyped folders use the
                                            // plain overload; typed ones keep the contact,
                                            // calendar, note, task order used on the custom-parent
                                            // path.
                                            if (!(isCalendarFolder || isContactFolder || isNoteFolder || isTaskFolder))
                                            {
                                                string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                try
                                                {
                                                    // Only when ca5c151510c62163599d7f5582083b508 equals
                                                    // 4 and the derived name ends with the (27990)
                                                    // string is the whole name replaced by the (28007)
                                                    // string. Any other value of that field leaves the
                                                    // name as built.
                                                    if (ca5c151510c62163599d7f5582083b508 == 4)
                                                    {
                                                        if (folderName.ToLower().EndsWith(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(27990)))
                                                        {
                                                            folderName = A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(28007);
                                                        }
                                                    }
                                                    // The name is looked up under RootUri and, when
                                                    // targetFolder comes back null, created there with
                                                    // no explicit type.
                                                    bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                                    if (targetFolder == null)
                                                        targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName);
                                                }
                                                catch
                                                {
                                                    // If the derived name fails, the
                                                    // c1c0e99e47355b8fa0af0d21ea5bd27d5 name is tried
                                                    // under RootUri. A second failure reaches the empty
                                                    // catch of the routing block and ends the method.
                                                    bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                    if (targetFolder == null)
                                                        targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5);
                                                }
                                            }
                                            else
                                            {
                                                // Contact folders at the root are created with the
                                                // Contact type, and the fallback name keeps that
                                                // type.
                                                if (isContactFolder)
                                                {
                                                    string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                    try
                                                    {
                                                        bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                                        if (targetFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                        if (targetFolder == null)
                                                        {
                                                            Client.UseSlashAsFolderSeparator = false;
                                                            targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                                                            Client.UseSlashAsFolderSeparator = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Calendar folders at the root use the Appointment
                                                    // type, with the same fallback to the
                                                    // c1c0e99e47355b8fa0af0d21ea5bd27d5 name under
                                                    // RootUri.
                                                    if (isCalendarFolder)
                                                    {
                                                        string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                        try
                                                        {
                                                            Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                                            if (targetFolder == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                            if (targetFolder == null)
                                                            {
                                                                Client.UseSlashAsFolderSeparator = false;
                                                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                                                Client.UseSlashAsFolderSeparator = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Note folders at the root use the Note type, again
                                                        // with the c1c0e99e47355b8fa0af0d21ea5bd27d5
                                                        // fallback.
                                                        if (isNoteFolder)
                                                        {
                                                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                            try
                                                            {
                                                                bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                                                if (targetFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Note);
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                                if (targetFolder == null)
                                                                {
                                                                    Client.UseSlashAsFolderSeparator = false;
                                                                    targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Note);
                                                                    Client.UseSlashAsFolderSeparator = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Task folders at the root use the Task type; as
                                                            // elsewhere, the separator is off only during the
                                                            // CreateFolder calls.
                                                            if (isTaskFolder)
                                                            {
                                                                string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                                                try
                                                                {
                                                                    bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                                                    if (targetFolder == null)
                                                                    {
                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                        targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Task);
                                                                        Client.UseSlashAsFolderSeparator = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                                                    if (targetFolder == null)
                                                                    {
                                                                        Client.UseSlashAsFolderSeparator = false;
                                                                        targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, Aspose.Email.Clients.Exchange.ExchangeFolderType.Task);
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
                            catch { }
                        }
                        else
                        {
                            // With the box checked but no type flag set, the path goes straight
                            // under RootUri with no root-name stripping and no marker routing;
                            // only the (2100) to (23353) rewrite is applied.
                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                            try
                            {
                                bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName, out targetFolder);
                                if (targetFolder == null)
                                    targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, folderName);
                            }
                            catch
                            {
                                // The fallback uses the c1c0e99e47355b8fa0af0d21ea5bd27d5 name
                                // under RootUri; if it fails too, the catch of the routing block
                                // ends the method.
                                Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5, out targetFolder);
                                if (targetFolder == null)
                                    targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, c1c0e99e47355b8fa0af0d21ea5bd27d5);
                            }
                        }
                    }
                    else
                    {
                        // With the box unchecked, each typed folder goes under its matching
                        // standard folder and untyped folders go under RootUri. Every name carries
                        // the prefix held in cdccafc512297e3e63cebdce605a950d0, and no root-name
                        // stripping is done.
                        if (isContactFolder)
                        {
                            string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                            string fullFolderName = string.Empty;

                            // A name that does not begin with '/' gets the separator string
                            // inserted after the prefix. A name that begins with '/' is appended
                            // unchanged, so the prefix stays its own segment.
                            // For example, prefix P and name A give P, the separator, then A.
                            if (folderName.IndexOf('/', 0) != 0)
                            {
                                fullFolderName = cdccafc512297e3e63cebdce605a950d0 + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353) + folderName;
                            }
                            else
                            {
                                fullFolderName = cdccafc512297e3e63cebdce605a950d0 + folderName;
                            }
                            // Here the separator is off for both the lookup and the creation. If
                            // either call throws, the catch ends the method with it still off, and
                            // the next call switches it back on when it rebuilds the client.
                            Client.UseSlashAsFolderSeparator = false;
                            bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.ContactsUri, fullFolderName, out targetFolder);
                            if (targetFolder == null)
                            {
                                // The prefixed name is created under ContactsUri with the Contact
                                // type only when the lookup returned no folder.
                                targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.ContactsUri, fullFolderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Contact);
                            }
                            Client.UseSlashAsFolderSeparator = true;
                        }
                        else
                        {
                            if (isCalendarFolder)
                            {
                                string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                string fullFolderName = string.Empty;

                                // IndexOf returns -1 for an empty name, which is not 0, so an
                                // empty path still gets the (23353) string placed between the
                                // prefix and the name.
                                if (folderName.IndexOf('/', 0) != 0)
                                {
                                    fullFolderName = cdccafc512297e3e63cebdce605a950d0 + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353) + folderName;
                                }
                                else
                                {
                                    fullFolderName = cdccafc512297e3e63cebdce605a950d0 + folderName;
                                }
                                // As in the contact branch, the separator is off for the calendar
                                // lookup and creation and set back on only after both succeed.
                                Client.UseSlashAsFolderSeparator = false;
                                bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.CalendarUri, fullFolderName, out targetFolder);
                                if (targetFolder == null)
                                {
                                    // A missing folder is created under CalendarUri with the
                                    // Appointment type, using the prefixed name.
                                    targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.CalendarUri, fullFolderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Appointment);
                                }
                                Client.UseSlashAsFolderSeparator = true;
                            }
                            else
                            {
                                if (isNoteFolder)
                                {
                                    string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                    string fullFolderName = string.Empty;

                                    // The notes branch builds the same prefixed name and places it
                                    // under NotesUri.
                                    if (folderName.IndexOf('/', 0) != 0)
                                    {
                                        fullFolderName = cdccafc512297e3e63cebdce605a950d0 + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353) + folderName;
                                    }
                                    else
                                    {
                                        fullFolderName = cdccafc512297e3e63cebdce605a950d0 + folderName;
                                    }
                                    Client.UseSlashAsFolderSeparator = false;
                                    bool found = Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.NotesUri, fullFolderName, out targetFolder);
                                    if (targetFolder == null)
                                    {
                                        // A missing folder is created with the Note type, with the
                                        // separator still off from before the lookup.
                                        targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.NotesUri, fullFolderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Note);
                                    }
                                    Client.UseSlashAsFolderSeparator = true;
                                }
                                else
                                {
                                    if (isTaskFolder)
                                    {
                                        string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                        string fullFolderName = string.Empty;

                                        // The tasks branch builds the prefixed name the same way
                                        // and places it under TasksUri.
                                        if (folderName.IndexOf('/', 0) != 0)
                                        {
                                            fullFolderName = cdccafc512297e3e63cebdce605a950d0 + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353) + folderName;
                                        }
                                        else
                                        {
                                            fullFolderName = cdccafc512297e3e63cebdce605a950d0 + folderName;
                                        }
                                        Client.UseSlashAsFolderSeparator = false;
                                        Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.TasksUri, fullFolderName, out targetFolder);
                                        if (targetFolder == null)
                                        {
                                            // A missing folder is created with the Task type; the
                                            // separator is restored on the next line only when
                                            // nothing threw.
                                            targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.TasksUri, fullFolderName, Aspose.Email.Clients.Exchange.ExchangeFolderType.Task);
                                        }
                                        Client.UseSlashAsFolderSeparator = true;
                                    }
                                    else
                                    {
                                        // Untyped folders are the one case in this branch that
                                        // keeps the separator on for both the lookup and the
                                        // creation under RootUri.
                                        string folderName = relativePath.Replace(A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(2100), A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353));
                                        string fullFolderName = string.Empty;

                                        if (folderName.IndexOf('/', 0) != 0)
                                        {
                                            fullFolderName = cdccafc512297e3e63cebdce605a950d0 + A.c8af9b789b47769eeb41e6502014e3b42.c49b979e49cbeffc51da5ce713f12e822(23353) + folderName;
                                        }
                                        else
                                        {
                                            fullFolderName = cdccafc512297e3e63cebdce605a950d0 + folderName;
                                        }
                                        Client.UseSlashAsFolderSeparator = true;
                                        Client.FolderExists(c2f590d28d8c1da0180ba36677c204ae6.RootUri, fullFolderName, out targetFolder);
                                        if (targetFolder == null)
                                        {
                                            // A missing folder is created under RootUri with the
                                            // prefixed name and no explicit type.
                                            targetFolder = Client.CreateFolder(c2f590d28d8c1da0180ba36677c204ae6.RootUri, fullFolderName);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                catch { return; }

                #endregion
            }
            catch
            {

            }
        }
    }
}
