/*
 * Tests three helper methods of the window, each called by name through reflection. The first
 * writes small files and checks when CheckIfBinary reports mail headers. The second builds a tree
 * by hand and checks which checked nodes GetCheckedPaths collects. The third checks that
 * FileNameConverter rewrites its argument in place.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class TreeRuleTests
    {
        [Fact]
        public void CheckIfBinaryLooksForHeadersInTheFirst5000Bytes()
        {
            string folder = Wizard.NewFolder();
            Mail.Write(folder, "mail", "Subject: x\nFrom: a@example.com\n\nbody");
            // The header comes after 5000 filler characters plus a newline, so it lies beyond the
            // first 5000 bytes and must not be found.
            Mail.Write(folder, "late", new string('x', 5000) + "\nFrom: a@example.com\n");
            // Only the capitalised "From:" counts as a header, so this lowercase line must give
            // false.
            Mail.Write(folder, "plain", "from: lower case does not count\n");
            using (MainWindow window = Wizard.Open())
            {
                Assert.True((bool)Wizard.Call(window, "CheckIfBinary", Path.Combine(folder, "mail")));
                Assert.False((bool)Wizard.Call(window, "CheckIfBinary", Path.Combine(folder, "late")));
                Assert.False((bool)Wizard.Call(window, "CheckIfBinary", Path.Combine(folder, "plain")));
                // A file that does not exist returns false instead of throwing.
                Assert.False((bool)Wizard.Call(window, "CheckIfBinary", Path.Combine(folder, "missing")));
            }
        }

        [Fact]
        public void GetCheckedPathsTakesCheckedMailFilesAndFoldersHoldingMbox()
        {
            string folder = Wizard.NewFolder();
            Mail.Write(folder, "Inbox", Mail.Mbox(Mail.Message("a")));
            Mail.Write(folder, "Archive.mbox/mbox", Mail.Mbox(Mail.Message("b")));
            // This folder holds a file but no mbox, so its checked node must be left out.
            Mail.Write(folder, "Other/readme", "no mbox here");
            using (MainWindow window = Wizard.Open())
            {
                TreeView tree = Wizard.Get<TreeView>(window, "folderTreeView");
                // The root has no Tag and must be skipped even though it is checked.
                TreeNode root = tree.Nodes.Add("root");
                TreeNode inbox = root.Nodes.Add("Inbox");
                inbox.Tag = Path.Combine(folder, "Inbox");
                inbox.Checked = true;
                // Archive is nested under the Inbox file node, so the walk must descend into the
                // children of a node it has already taken.
                TreeNode archive = inbox.Nodes.Add("Archive");
                archive.Tag = Path.Combine(folder, "Archive.mbox");
                archive.Checked = true;
                TreeNode other = root.Nodes.Add("Other");
                other.Tag = Path.Combine(folder, "Other");
                other.Checked = true;
                // This node points at the same valid file but is unchecked, so it must not add a
                // second Inbox entry.
                root.Nodes.Add("Unchecked").Tag = Path.Combine(folder, "Inbox");
                root.Checked = true;
                // The arguments sit in an array so the list passed in can be checked after the
                // call.
                object[] args = { tree.Nodes, new List<string>() };
                List<string> paths = (List<string>)Wizard.Call(window, "GetCheckedPaths", args);
                // The order is Inbox then Archive, the order of a depth-first walk from the parent
                // to its child.
                Assert.Equal(new[] { Path.Combine(folder, "Inbox"), Path.Combine(folder, "Archive.mbox") }, paths);
                // The list that was passed in must end up holding the same entries as the returned
                // one.
                Assert.Equal(paths, (List<string>)args[1]);
            }
        }

        [Fact]
        public void FileNameConverterDropsTheSbdEnding()
        {
            using (MainWindow window = Wizard.Open())
            {
                // Reflection copies the value of a ref or out parameter back into the argument
                // array, which is how the rewritten name is read from args[0].
                object[] args = { "Inbox.sbd" };
                Wizard.Call(window, "FileNameConverter", args);
                Assert.Equal("Inbox", args[0]);
                // A name without the .sbd ending must come back unchanged.
                args[0] = "Inbox";
                Wizard.Call(window, "FileNameConverter", args);
                Assert.Equal("Inbox", args[0]);
            }
        }
    }
}
