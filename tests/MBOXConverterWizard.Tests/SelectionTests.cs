/*
 * Tests the source and Select Folders steps of the wizard: scanning a source into the folder tree,
 * loading checked nodes into the grid and the source lists, picking single files, removing a grid
 * row, checking the date filter and starting the migration. ScanAndCheck and LoadSelection are
 * also the first steps of Import, so the other test classes reach the Destination page through
 * them. Handlers are called directly on the test thread, and Wizard.CloseDialogs returns the texts
 * of the message boxes closed while they ran.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class SelectionTests
    {
        /// <summary>Scans source with sub-folders and checks the nodes at the given "/" paths.</summary>
        internal static MainWindow ScanAndCheck(string source, params string[] checkedPaths)
        {
            MainWindow window = Wizard.Open();
            // Both the text box and strSourceDirectory get the source in Windows form before
            // FillTree runs.
            Wizard.Get<TextBox>(window, "sourcePathTextBox").Text = Wizard.WindowsPath(source);
            Wizard.Set(window, "strSourceDirectory", Wizard.WindowsPath(source));
            Wizard.Get<CheckBox>(window, "includeSubfoldersCheckBox").Checked = true;
            // With sub-folders included the scan shows nested mailboxes such as Inbox/Work as
            // child nodes.
            Wizard.Call(window, "FillTree");
            foreach (string path in checkedPaths)
            {
                // Each path is walked from the first root node by node key; a segment that is not
                // found gives null and Checked then throws.
                TreeNode node = Wizard.Get<TreeView>(window, "folderTreeView").Nodes[0];
                foreach (string name in path.Split('/'))
                {
                    node = node.Nodes[name];
                }
                node.Checked = true;
            }
            return window;
        }

        internal static List<string> LoadSelection(MainWindow window)
        {
            // Runs the background worker's DoWork handler here on the test thread.
            return Wizard.CloseDialogs(() => Wizard.Call(window, "loadSelectionWorker_DoWork", null, null));
        }

        private static string[] GridFolders(MainWindow window)
        {
            // Column 1 of the grid holds each row's folder path.
            return Wizard.Get<DataGridView>(window, "folderGridView").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
        }

        [Fact]
        public void CheckedSelectionIsLoadedIntoTheListsAndShownOnSelectFolders()
        {
            string source = Mail.ThunderbirdSource();
            using (MainWindow window = ScanAndCheck(source, "Local Folders/Inbox", "Local Folders/Inbox/Work", "Local Folders/Sent"))
            {
                Assert.Empty(LoadSelection(window));
                string name = Path.GetFileName(source);
                // Grid paths begin with the source directory's own name and keep the on-disk .sbd,
                // unlike tree nodes.
                Assert.Equal(new[] { name + "\\Local Folders\\Inbox", name + "\\Local Folders\\Inbox.sbd\\Work", name + "\\Local Folders\\Sent" }, GridFolders(window).OrderBy(f => f).ToArray());
                // srcMboxFiles and srcFoldersList hold the same entries in the same order.
                Assert.Equal(Wizard.Get<ArrayList>(window, "srcMboxFiles").Cast<string>(), Wizard.Get<ArrayList>(window, "srcFoldersList").Cast<string>());
                Assert.Contains(Wizard.WindowsPath(Path.Combine(source, "Local Folders", "Sent")), Wizard.Get<ArrayList>(window, "srcMboxFiles").Cast<string>());
                // The three mailboxes share one top folder, and mailboxNames lists it once.
                Assert.Equal(new[] { "Local Folders" }, Wizard.Get<List<string>>(window, "mailboxNames"));
                // Loading moves the wizard to Select Folders, tab 1.
                Assert.Equal(1, Wizard.Get<TabControl>(window, "wizardTabControl").SelectedIndex);
            }
        }

        [Fact]
        public void MailboxLyingDirectlyInTheSourceClearsTheMailboxFoldersFlag()
        {
            string source = Mail.ThunderbirdSource();
            // Archive lies directly in the source, not under a top folder, which Start detects.
            using (MainWindow window = ScanAndCheck(source, "Archive", "Local Folders/Sent"))
            {
                LoadSelection(window);
                Assert.Equal(2, GridFolders(window).Length);
                Wizard.CloseDialogs(() => Wizard.Call(window, "StartMigration_Click", null, EventArgs.Empty));
                Assert.False(Wizard.Get<bool>(window, "blMailboxFolders"));
            }
        }

        [Fact]
        public void EmptySelectionWarnsAndLoadsNothing()
        {
            string source = Mail.ThunderbirdSource();
            // Checking only the Local Folders node, with none of its children checked, gives no
            // mailbox to load.
            using (MainWindow window = ScanAndCheck(source, "Local Folders"))
            {
                List<string> boxes = LoadSelection(window);
                Assert.Single(boxes);
                Assert.StartsWith("No valid Mbox file found!", boxes[0]);
                Assert.Empty(GridFolders(window));
                // The wizard stays on the source page, tab 0.
                Assert.Equal(0, Wizard.Get<TabControl>(window, "wizardTabControl").SelectedIndex);
            }
        }

        [Fact]
        public void PickedFilesAreListedUnderTheirFolder()
        {
            string source = Wizard.NewFolder();
            Mail.Write(source, "Inbox.mbox", Mail.Mbox(Mail.Message("one")));
            using (MainWindow window = Wizard.Open())
            {
                // No dialog is shown; its FileName and filesSelected are set as if a file had been
                // picked.
                Wizard.Get<OpenFileDialog>(window, "mboxOpenFileDialog").FileName = Path.Combine(source, "Inbox.mbox");
                Wizard.Set(window, "filesSelected", true);
                Wizard.Call(window, "FillTree");
                TreeNode root = Wizard.Get<TreeView>(window, "folderTreeView").Nodes[0];
                Assert.Equal(Wizard.WindowsPath(source), root.Text);
                // The node text drops .mbox while its Tag keeps the full path.
                Assert.Equal("Inbox", root.Nodes[0].Text);
                Assert.Equal(Wizard.WindowsPath(Path.Combine(source, "Inbox.mbox")), root.Nodes[0].Tag);
                // The picked file's folder becomes the source directory.
                Assert.Equal(Wizard.WindowsPath(source), Wizard.Get<string>(window, "strSourceDirectory"));
            }
        }

        [Fact]
        public void RowMenuRemovesItsRowFromTheGridAndTheLists()
        {
            Import import = new Import(Mail.ThunderbirdSource(), "Archive", "Local Folders/Inbox", "Local Folders/Sent");
            using (MainWindow window = import.Window)
            {
                // Archive's grid row ends in Archive.mbox, its directory name on disk.
                string removed = GridFolders(window).Single(f => f.EndsWith("Archive.mbox"));
                // The context menu's Tag carries the index of the row it was opened on, which the
                // remove item deletes.
                Wizard.Get<ContextMenuStrip>(window, "rowContextMenu").Tag = Array.IndexOf(GridFolders(window), removed);
                Wizard.Get<ToolStripMenuItem>(window, "removeRowMenuItem").PerformClick();
                Assert.DoesNotContain(removed, GridFolders(window));
                Assert.Equal(2, GridFolders(window).Length);
                // The row is also taken out of both source lists.
                Assert.Equal(2, Wizard.Get<ArrayList>(window, "srcMboxFiles").Count);
                Assert.Equal(2, Wizard.Get<ArrayList>(window, "srcFoldersList").Count);
                Assert.DoesNotContain(Wizard.Get<ArrayList>(window, "srcFoldersList").Cast<string>(), f => f.EndsWith("Archive.mbox"));
                // The Archive row lay directly in the source; once it is gone every mailbox lies in a sub-folder.
                Wizard.Get<TabControl>(window, "wizardTabControl").SelectedIndex = 1;
                ((Button)import.Control("nextButton")).PerformClick();
                import.Check("rbt_ImpersonatingAdmin");
                // Maps the Local Folders top folder to a mailbox that is then created on the
                // server.
                Wizard.Get<List<string>>(window, "Gene_AccountCheckBoxList").Add("Local Folders");
                Wizard.Get<List<string>>(window, "gene_txtmigratedmail").Add("boss@example.com");
                Directory.CreateDirectory(Path.Combine(import.Server, "boss@example.com"));
                Assert.True(Wizard.Get<bool>(window, "blMailboxFolders"));
                import.Run();
                // With the flag true, Local Folders is a mailbox mapped to that address, so its
                // Inbox and Sent land there.
                Assert.Equal(2, import.Count("boss@example.com", "Inbox"));
                Assert.Equal(1, import.Count("boss@example.com", "Sent Items"));
                Assert.Equal(3, import.Total());
            }
        }

        [Fact]
        public void DateFilterWarnsWhenItsStartIsAfterItsEnd()
        {
            using (MainWindow window = Wizard.Open())
            {
                DateTimePicker from = Wizard.Get<DateTimePicker>(window, "dateFromPicker");
                DateTimePicker to = Wizard.Get<DateTimePicker>(window, "dateToPicker");
                from.Value = new DateTime(2024, 2, 1);
                to.Value = new DateTime(2024, 1, 1);
                bool valid = true;
                // A start after the end gives one warning and false; equal dates give none and
                // true.
                Assert.Single(Wizard.CloseDialogs(() => valid = (bool)Wizard.Call(window, "ValidateDateFilter")));
                Assert.False(valid);
                to.Value = new DateTime(2024, 2, 1);
                Assert.Empty(Wizard.CloseDialogs(() => valid = (bool)Wizard.Call(window, "ValidateDateFilter")));
                Assert.True(valid);
            }
        }

        [Fact]
        public void StartWarnsOnAnEmptyGridAndOtherwiseOpensTheDestinationWithTheAccountMap()
        {
            string source = Mail.ThunderbirdSource();
            using (MainWindow window = ScanAndCheck(source, "Local Folders/Inbox"))
            {
                // Before LoadSelection the grid is empty, so Start shows one warning.
                Assert.Single(Wizard.CloseDialogs(() => Wizard.Call(window, "StartMigration_Click", null, EventArgs.Empty)));
                LoadSelection(window);
                Assert.Empty(Wizard.CloseDialogs(() => Wizard.Call(window, "StartMigration_Click", null, EventArgs.Empty)));
                // Start moves to tab 2, turns next into Finish and lists each top folder in the
                // account map.
                Assert.Equal(2, Wizard.Get<TabControl>(window, "wizardTabControl").SelectedIndex);
                Assert.Equal("&Finish >>", Wizard.Get<Button>(window, "nextButton").Text);
                DataGridView map = Wizard.Get<DataGridView>(window, "accountMapGridView");
                Assert.Equal("Local Folders", map.Rows[0].Cells[1].Value);
            }
        }
    }
}
