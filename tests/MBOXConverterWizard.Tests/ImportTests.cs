/*
 * Runs whole imports over the sample source of Mail plus a Calendar mailbox: a normal run into the
 * user's own folders, Finish with no user name, and an impersonating-admin run that maps one top
 * folder to another mailbox. Import.Run calls the import on the test thread, while Import.Finish
 * presses the real button and waits for the summary or an error box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class ImportTests
    {
        private static string SourceWithCalendar()
        {
            string source = Mail.ThunderbirdSource();
            Mail.Write(source, "Local Folders/Calendar", Mail.Mbox(Mail.Message("meeting", extraHeader: "X-LibTest: IpmAppointment")));
            return source;
        }

        /// <summary>
        /// Tree paths to check; Inbox/Work is the node of Inbox.sbd/Work on disk.
        /// </summary>
        private static readonly string[] Mailboxes = { "Local Folders/Inbox", "Local Folders/Inbox/Work", "Local Folders/Sent", "Local Folders/Calendar" };

        [Fact]
        public void MultipleMboxFilesGoToTheMailboxsOwnFoldersWithAReportAndASummary()
        {
            Import import = new Import(SourceWithCalendar(), Mailboxes);
            using (import.Window)
            {
                List<string> boxes = import.Run();
                // Source folders map onto the mailbox's own folders, Sent onto Sent Items, and the
                // Local Folders top level never appears on the server.
                Assert.Equal(2, import.Count(Import.User, "Inbox"));
                Assert.Equal(1, import.Count(Import.User, "Inbox/Work"));
                Assert.Equal(1, import.Count(Import.User, "Sent Items"));
                Assert.Equal(1, import.Count(Import.User, "Calendar"));
                Assert.Equal(-1, import.Count(Import.User, "Local Folders"));
                Assert.Contains("Subject: second", File.ReadAllText(Directory.GetFiles(Path.Combine(import.Server, Import.User, "Inbox"), "*.eml").OrderBy(f => f).Last()));
                Assert.Contains("Inbox: 2 item(s) imported", import.ReportText());
                // Report lines name sub-folders with backslashes.
                Assert.Contains("Inbox\\Work: 1 item(s) imported", import.ReportText());
                Assert.StartsWith("SummaryRun_MBox_Import", boxes.Single());
            }
        }

        [Fact]
        public void FinishWithoutAUserNameShowsTheConnectionErrorAndImportsNothing()
        {
            Import import = new Import(SourceWithCalendar(), Mailboxes);
            using (import.Window)
            {
                import.Control("c365869a093c4349697904cf7c7f6c06b").Text = string.Empty;
                List<string> boxes = import.Finish();
                Assert.Contains("ErrorNonExistentMailbox", string.Join("|", boxes));
                Assert.Equal(0, import.Total());
                // After the error the wizard is left enabled for another try.
                Assert.True(import.Control("wizardTabControl").Enabled);
            }
        }

        [Fact]
        public void ImpersonatingAdminFillsTheMappedMailboxAndSkipsAnUnmappedTopFolder()
        {
            string source = SourceWithCalendar();
            Mail.Write(source, "Other Folders/Inbox", Mail.Mbox(Mail.Message("other")));
            Import import = new Import(source, "Local Folders/Inbox", "Local Folders/Sent", "Other Folders/Inbox");
            using (import.Window)
            {
                Directory.CreateDirectory(Path.Combine(import.Server, "second@example.com"));
                import.Check("rbt_ImpersonatingAdmin");
                DataGridView map = (DataGridView)import.Control("accountMapGridView");
                // In the account map, cell 0 is the check box, cell 1 the source top folder and
                // cell 2 the target address.
                DataGridViewRow row = map.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "Local Folders");
                row.Cells[0].Value = true;
                row.Cells[2].Value = "second@example.com";
                List<string> boxes = import.Finish();
                Assert.StartsWith("SummaryRun_MBox_Import", boxes.First());
                Assert.Equal(2, import.Count("second@example.com", "Inbox"));
                Assert.Equal(1, import.Count("second@example.com", "Sent Items"));
                // 3 is Inbox's two messages plus Sent's one: Other Folders has no checked row, so
                // its Inbox is skipped.
                Assert.Equal(3, import.Total());
                Assert.Contains("Impersonated EmailAddress", import.ReportText());
            }
        }
    }
}
