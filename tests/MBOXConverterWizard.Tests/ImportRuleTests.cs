/*
 * Tests the rules by which the import picks a destination for each selected mailbox: folder types
 * taken from a leaf name or from the first message's header, single import below a tenant folder,
 * selective import by kind, localized folder names, MID_Imports, an unknown impersonated mailbox,
 * the date filter, path cleaning and byte-for-byte copying. Most tests build a source with Source
 * or Mail.Write, bring the window to the Destination page through Import, call Run on the test
 * thread and then count the .eml files under the server directory. Private window members are
 * reached by their names as strings through Wizard.Get, Set and Call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class ImportRuleTests
    {
        /// <summary>
        /// Writes one single-message mbox at each relative path, with the file's own name as its
        /// subject, so each checked mailbox should yield one .eml on the server.
        /// </summary>
        private static string Source(params string[] mailboxes)
        {
            string source = Wizard.NewFolder();
            foreach (string mailbox in mailboxes)
            {
                Mail.Write(source, mailbox, Mail.Mbox(Mail.Message(Path.GetFileName(mailbox))));
            }
            return source;
        }

        [Fact]
        public void TypedFoldersFollowTheLeafNameOrTheFirstMessagesHeader()
        {
            // Contacts and Shared Calendar can be typed by their leaf names, Meetings.maildir only
            // by the X-LibTest header of its first message, and Work by neither, so Work is the
            // plain-mail control case.
            string source = Source("Local Folders/Contacts", "Local Folders/Shared Calendar");
            Mail.Write(source, "Local Folders/Meetings.maildir/mbox", Mail.Mbox(Mail.Message("meeting", extraHeader: "X-LibTest: IpmAppointment")));
            Mail.Write(source, "Local Folders/Work.mbox/mbox", Mail.Mbox(Mail.Message("work")));
            // The tree drops .mbox from Work.mbox but keeps .maildir, which is why the checked
            // paths differ in form.
            Import import = new Import(source, "Local Folders/Contacts", "Local Folders/Shared Calendar", "Local Folders/Meetings.maildir", "Local Folders/Work");
            using (import.Window)
            {
                import.Run();
                Assert.Equal(1, import.Count(Import.User, "Contacts"));
                Assert.Equal(1, import.Count(Import.User, "Shared Calendar"));
                // The server directory keeps a typed folder's type in a .foldertype file; Shared
                // Calendar is typed although its leaf is not exactly Calendar.
                Assert.Equal("Appointment", File.ReadAllText(Path.Combine(import.Server, Import.User, "Shared Calendar", ".foldertype")));
                Assert.Equal("Appointment", File.ReadAllText(Path.Combine(import.Server, Import.User, "Meetings.maildir", ".foldertype")));
                Assert.Equal(1, import.Count(Import.User, "Work"));
                // No .foldertype file means Work was made as an ordinary mail folder.
                Assert.False(File.Exists(Path.Combine(import.Server, Import.User, "Work", ".foldertype")));
            }
        }

        [Fact]
        public void SingleImportGoesBelowTheTenantFolderNamedAfterTheSource()
        {
            string source = Source("Local Folders/Inbox", "Local Folders/Calendar");
            Import import = new Import(source, "Local Folders/Inbox", "Local Folders/Calendar");
            using (import.Window)
            {
                import.Check("rbtn_SingleImport");
                import.Control("txt_Tenant").Text = "contoso";
                import.Run();
                import.Run();
                // Run was called twice, so each target is expected to hold two copies, showing
                // that the second run adds to the same tenant folders. The tenant path is the
                // typed tenant name followed by the source directory's own name.
                string tenant = "contoso/" + Path.GetFileName(source);
                Assert.Equal(2, import.Count(Import.User, tenant + "/Local Folders/Inbox"));
                // The calendar mailbox becomes one child of the mailbox's Calendar folder, named
                // by the whole tenant path with every slash written as %2F, while the mail mailbox
                // nests as real sub-folders.
                Assert.Equal(2, import.Count(Import.User, "Calendar/" + (tenant + "/Local Folders/Calendar").Replace("/", "%2F")));
                // 0 rather than -1: the mailbox's Inbox exists but got nothing.
                Assert.Equal(0, import.Count(Import.User, "Inbox"));
            }
        }

        [Fact]
        public void SelectiveImportKeepsOnlyTheCheckedKinds()
        {
            string source = Source("Local Folders/Inbox", "Local Folders/Calendar", "Local Folders/Contacts");
            Import import = new Import(source, "Local Folders/Inbox", "Local Folders/Calendar", "Local Folders/Contacts");
            using (import.Window)
            {
                import.Check("chk_SelectiveImport");
                import.Check("chk_ImportCalendar");
                import.Run();
                // Only the calendar kind is checked, so Inbox and Contacts are dropped and the one
                // message on the whole server is the calendar one.
                Assert.Equal(1, import.Count(Import.User, "Calendar"));
                Assert.Equal(1, import.Total());
            }
        }

        [Fact]
        public void LocalizedFolderNamesRouteByTheMailboxsOwnDisplayNames()
        {
            // On disk the localized inbox is Posteingang.sbd, while the checked tree node is
            // Posteingang/Work because the tree drops .sbd.
            string source = Source("Local Folders/Posteingang.sbd/Work");
            Import import = new Import(source, "Local Folders/Posteingang/Work");
            using (import.Window)
            {
                // Gives the server's Inbox the display name Posteingang through a .displayname
                // file, so the option has a localized name to match against.
                Directory.CreateDirectory(Path.Combine(import.Server, Import.User, "Inbox"));
                File.WriteAllText(Path.Combine(import.Server, Import.User, "Inbox", ".displayname"), "Posteingang");
                import.Check("chk_LocalizedFolderNames");
                import.Run();
                // Work lands under the real Inbox and no Posteingang folder is made.
                Assert.Equal(1, import.Count(Import.User, "Inbox/Work"));
                Assert.Equal(-1, import.Count(Import.User, "Posteingang"));
            }
        }

        [Fact]
        public void MidImportsGoBelowTheMailboxsImportsFolder()
        {
            // A MID_Imports top folder is expected to go below the mailbox's existing Imports
            // folder instead of the mailbox root.
            string source = Source("MID_Imports/Projects");
            Import import = new Import(source, "MID_Imports/Projects");
            using (import.Window)
            {
                Directory.CreateDirectory(Path.Combine(import.Server, Import.User, "Imports"));
                import.Run();
                Assert.Equal(1, import.Count(Import.User, "Imports/Projects"));
                Assert.Equal(1, import.Total());
            }
            import = new Import(Source("MID_Imports/Calendar", "Local Folders/Inbox"), "MID_Imports/Calendar", "Local Folders/Inbox");
            using (import.Window)
            {
                Directory.CreateDirectory(Path.Combine(import.Server, Import.User, "Imports"));
                import.Run();
                // Imports ends with exactly one child, the calendar, whose name keeps its leading
                // slash escaped as %2F; the Local Folders Inbox does not go there.
                Assert.Equal(new[] { "%2FCalendar" }, Directory.GetDirectories(Path.Combine(import.Server, Import.User, "Imports")).Select(Path.GetFileName));
            }
        }

        [Fact]
        public void UnknownMailboxWaitsForItsCreationAndIsTriedOnceMore()
        {
            string source = Source("Local Folders/Inbox");
            Import import = new Import(source, "Local Folders/Inbox");
            using (import.Window)
            {
                import.Check("rbt_ImpersonatingAdmin");
                // With blMailboxFolders set, source top folders count as mailboxes; the two lists
                // are filled at the same index to map Local Folders to an address that has no
                // server directory yet.
                Wizard.Set(import.Window, "blMailboxFolders", true);
                Wizard.Get<List<string>>(import.Window, "Gene_AccountCheckBoxList").Add("Local Folders");
                Wizard.Get<List<string>>(import.Window, "gene_txtmigratedmail").Add("new@example.com");
                // The callback sees each shown message box; on the does-not-exist warning it
                // creates the mailbox directory, so the import's one further try finds it.
                List<string> boxes = import.Run(text =>
                {
                    if (text.Contains("does not exist")) Directory.CreateDirectory(Path.Combine(import.Server, "new@example.com"));
                });
                // The first message box must be that warning, and the message still arrives after
                // the retry.
                Assert.Contains("does not exist", boxes[0]);
                Assert.Equal(1, import.Count("new@example.com", "Inbox"));
            }
        }

        [Fact]
        public void DateFilterSkipsMessagesOutsideItsRange()
        {
            string source = Wizard.NewFolder();
            // Two messages in one mbox, one dated well before the filter range and one inside it,
            // each with its own zone offset.
            Mail.Write(source, "Local Folders/Inbox", Mail.Mbox(Mail.Message("old", "Fri, 05 May 2023 08:00:00 +0200"), Mail.Message("new", "Mon, 15 Jan 2024 09:30:00 -0500")));
            Import import = new Import(source, "Local Folders/Inbox");
            using (import.Window)
            {
                import.Check("filterCheckBox");
                import.Check("dateFilterCheckBox");
                // The range covers one month, which only the newer message's Date falls within.
                Wizard.Get<DateTimePicker>(import.Window, "dateFromPicker").Value = new DateTime(2024, 1, 1);
                Wizard.Get<DateTimePicker>(import.Window, "dateToPicker").Value = new DateTime(2024, 1, 31);
                import.Run();
                // Single throws unless exactly one message was imported, so the older one must
                // have been skipped.
                string imported = File.ReadAllText(Directory.GetFiles(Path.Combine(import.Server, Import.User, "Inbox"), "*.eml").Single());
                Assert.Contains("Subject: new", imported);
            }
        }

        [Fact]
        public void CleanFolderPathDropsTheTreesEndingsFromEverySegment()
        {
            using (MainWindow window = Wizard.Open())
            {
                // The result is read back from args[0], which the call rewrites in place.
                object[] args = { "Local Folders\\Inbox.sbd\\Work.mbox\\Old.EML" };
                Wizard.Call(window, "CleanFolderPath", args);
                // Each segment loses a trailing .sbd, .mbox or .eml ending, also in upper case as
                // with .EML.
                Assert.Equal("Local Folders\\Inbox\\Work\\Old", args[0]);
                // Only a whole ending counts: .mboxes and a name ending in .sbd.d stay as they
                // are.
                args[0] = "Archive.mboxes\\My.sbd.d";
                Wizard.Call(window, "CleanFolderPath", args);
                Assert.Equal("Archive.mboxes\\My.sbd.d", args[0]);
            }
        }

        [Fact]
        public void ReadFolderStructureImportsMboxFilesEmlFilesAndMboxFoldersByteForByte()
        {
            string source = Wizard.NewFolder();
            // The non-ASCII text after the first message shows whether bytes are copied as written
            // rather than re-encoded.
            string first = Mail.Message("first") + "\u00e9t\u00e9\n";
            Mail.Write(source, "Inbox", Mail.Mbox(first, Mail.Message("second")));
            Mail.Write(source, "note.eml", Mail.Message("single"));
            Mail.Write(source, "Archive.mbox/mbox", Mail.Mbox(Mail.Message("archived")));
            string server = Wizard.NewFolder();
            Directory.CreateDirectory(Path.Combine(server, Import.User));
            using (MainWindow window = Wizard.Open())
            {
                IEWSClient client = EWSClient.GetEWSClient(server, Import.User, string.Empty);
                ExchangeMailboxInfo mailbox = client.GetMailboxInfo(Import.User);
                Wizard.Set(window, "Client", client);
                Wizard.Set(window, "strReportFolder", Wizard.NewFolder() + Path.DirectorySeparatorChar);
                ExchangeFolderInfo inbox = client.GetFolderInfo(mailbox.InboxUri);
                foreach (string file in new[] { "Inbox", "note.eml", "Archive.mbox" })
                {
                    // The import is called directly with the Inbox folder info as target, once per
                    // source form: an mbox file, a lone .eml file and a .mbox folder holding a
                    // file named mbox.
                    Wizard.Call(window, "ReadFolderStructure", 0, 11, null, file, Path.Combine(source, file), "", null, null, inbox, Path.Combine(source, file));
                }
                // The indexes below rely on the file names sorting in import order: two from the
                // mbox, then the .eml, then the archive.
                string[] messages = Directory.GetFiles(mailbox.InboxUri, "*.eml").OrderBy(f => f).ToArray();
                Assert.Equal(4, messages.Length);
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, "note.eml")), File.ReadAllBytes(messages[2]));
                // The first message is expected without its From separator line but with the blank
                // line Mbox appended after it, as UTF-8 bytes.
                Assert.Equal(System.Text.Encoding.UTF8.GetBytes(first + "\n"), File.ReadAllBytes(messages[0]));
                Assert.Contains("Subject: archived", File.ReadAllText(messages[3]));
                Assert.False(Wizard.Get<bool>(window, "blItemsSkipped"));

                // With a null target folder the message cannot be imported: the skipped flag is
                // set and the report names the mailbox.
                Wizard.Call(window, "ReadFolderStructure", 0, 11, null, "Inbox", Path.Combine(source, "Inbox"), "", null, null, null, Path.Combine(source, "Inbox"));
                Assert.True(Wizard.Get<bool>(window, "blItemsSkipped"));
                Assert.Contains("Skipped a message of Inbox", File.ReadAllText(Wizard.Get<string>(window, "strReportFolder") + "Report-XML.xml"));
            }
        }
    }
}
