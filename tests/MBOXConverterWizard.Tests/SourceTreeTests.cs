/*
 * Tests how a folder scan fills the source folder tree and what happens when the folder is
 * missing. Both tests drive the window through the Wizard reflection helpers. The first test walks
 * the tree with Node, which looks children up by key, and checks the names shown, the paths kept
 * in each node's Tag and the final loading label. The second test calls FillTree directly and
 * collects the message box it raises through Wizard.CloseDialogs.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class SourceTreeTests
    {
        /// <summary>
        /// Follows a slash-separated path one name at a time through the Nodes key indexer, which
        /// gives null for an unknown key. The null-conditional step then keeps the result null
        /// instead of throwing, so "Local Folders/Inbox/Work" returns null if any of the three keys
        /// is absent.
        /// </summary>
        private static TreeNode Node(TreeNode parent, string path)
        {
            foreach (string name in path.Split('/'))
            {
                parent = parent?.Nodes[name];
            }
            return parent;
        }

        /// <summary>
        /// The scanned source folder is expected as the first top-level node of folderTreeView.
        /// </summary>
        private static TreeNode Root(MainWindow window)
        {
            return Wizard.Get<TreeView>(window, "folderTreeView").Nodes[0];
        }

        [Fact]
        public void FolderScanShowsMailFilesMergesSbdFoldersAndSkipsOthers()
        {
            string source = Mail.ThunderbirdSource();
            using (MainWindow window = SelectionTests.ScanAndCheck(source))
            {
                TreeNode root = Root(window);
                Assert.Equal(Wizard.WindowsPath(source), root.Text);
                // Child names are sorted before comparing, so the test does not depend on the
                // order in which the scan adds nodes.
                Assert.Equal(new[] { "Archive", "Local Folders" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray());
                Assert.Equal(new[] { "Inbox", "Sent" }, Node(root, "Local Folders").Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n).ToArray());
                // Work sits on disk under Inbox.sbd but is looked up under the Inbox node, so the
                // scan must merge the .sbd folder into the node of the mail file with the same
                // base name.
                TreeNode work = Node(root, "Local Folders/Inbox/Work");
                Assert.Equal(Wizard.WindowsPath(Path.Combine(source, "Local Folders", "Inbox.sbd", "Work")), work.Tag);
                // The node is named Archive while its Tag keeps the full Archive.mbox path.
                Assert.Equal(Wizard.WindowsPath(Path.Combine(source, "Archive.mbox")), Node(root, "Archive").Tag);
                Assert.Equal(21, Node(root, "Archive").ImageIndex);
                Assert.EndsWith(": added", Wizard.Get<Label>(window, "loadingLabel").Text);
            }
        }

        [Fact]
        public void ScanOfAMissingFolderEndsTheLoadingAndSaysWhy()
        {
            string missing = Path.Combine(Wizard.NewFolder(), "missing");
            List<string> boxes = null;
            using (MainWindow window = Wizard.Open())
            {
                // The picture is made visible first so that the later assert proves FillTree hid
                // it even though the scan failed.
                Wizard.Get<PictureBox>(window, "loadingPictureBox").Visible = true;
                Wizard.Get<TextBox>(window, "sourcePathTextBox").Text = Wizard.WindowsPath(missing);
                // The path is set both in the text box and in the private strSourceDirectory
                // field.
                Wizard.Set(window, "strSourceDirectory", Wizard.WindowsPath(missing));
                Wizard.Get<CheckBox>(window, "includeSubfoldersCheckBox").Checked = true;
                // CloseDialogs closes every message box FillTree raises and returns their texts.
                // The list is declared outside the using block so it can be checked after the
                // window is disposed.
                boxes = Wizard.CloseDialogs(() => Wizard.Call(window, "FillTree"));
                Assert.False(Wizard.Get<PictureBox>(window, "loadingPictureBox").Visible);
            }
            // Exactly one box is expected, and its text must name the missing folder.
            Assert.Contains("missing", Assert.Single(boxes));
        }
    }
}
