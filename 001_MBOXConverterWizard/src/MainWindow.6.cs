/*
 * Builds treeView1 into a tree of mail sources found under a folder, with one node for each mail
 * file or mail folder. GetSubDirectory reads one folder level, its files first and then its
 * subfolders. For each item it picks an icon index from keywords in the name and asks Add1,
 * through treeView1.Invoke, to add a child under the node it was given. Add1 stores each node it
 * creates in the shared RootNode field, and GetSubDirectory reads that field right after the call
 * to tag the new node with its source path and, for plain folders, to recurse into it.
 * CheckIfBinary decides whether a file without a known mail extension still gets a node, and the
 * shared flag bStopProcess ends both loops at the next item.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;
using System.IO;
using System.Resources;
using System.Globalization;
using Microsoft.Win32;
using System.Linq;

namespace MBOXConverterWizard
{
	public partial class MainWindow
	{
#region --Add--
        /// <summary>
        /// Adds one node and leaves it in the RootNode field, which is how callers learn which node
        /// was made. Key and text are both strSource, so a later ContainsKey with the same name on
        /// the parent finds it. On an empty tree the treeNodes argument is ignored and the node
        /// becomes the first root, which is selected and focused. Otherwise the node becomes a
        /// child of treeNodes, which is then dereferenced and so must be a real node.
        /// </summary>
        public void Add1(TreeNode treeNodes, string strSource, int iImage, int yImage)
        {
            // The status label is set before the node is added, so the name is shown for the very
            // first root as well.
            label6.Text = strSource + ": " + cResMgr.GetResource("cnvWzAdd");
            if (treeView1.Nodes.Count == 0)
            {
                RootNode = treeView1.Nodes.Add(strSource, strSource, iImage, yImage);
                treeView1.SelectedNode = treeView1.Nodes[0];
                treeView1.Focus();
            }
            else
            {

                if (bFilterlist)
                {
                    // With bFilterlist set, a child placed directly under a top-level node gets
                    // image 23 for both states, whatever iImage and yImage were passed; deeper
                    // children keep the images given.
                    if (treeNodes.Level == 0)
                    {
                        RootNode = treeNodes.Nodes.Add(strSource, strSource, 23, 23);
                    }
                    else
                    {
                        RootNode = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
                    }

                }
                else
                {
                    RootNode = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
                }

            }
        }
#endregion

#region --Get Sub Folder--
        /// <summary>
        /// Returns true when the first 5000 bytes of the file, or the whole file if it is shorter,
        /// decoded as UTF-8, contain "From:" or "To:". The test is case-sensitive. Any exception
        /// while opening or reading, such as a missing or locked file, is swallowed and gives
        /// false. An empty file reads zero bytes, decodes to an empty string and also gives false.
        /// </summary>
        private bool CheckIfBinary(string filePath)
        {
            bool isText = false;
            try
            {
                byte[] bArr2 = null;         
                FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                if (fs != null)
                {
                    BinaryReader b = new BinaryReader(fs);

                    long lengthOfFile = new FileInfo(filePath).Length;
                    // Caps the read at 5000 bytes so large files are not loaded whole; a
                    // 12000-byte file is judged only on its first 5000 bytes, so headers that
                    // start later are not seen.
                    if (lengthOfFile > 5000)
                    {
                        bArr2 = b.ReadBytes((int)5000);
                        string fileRead = System.Text.Encoding.UTF8.GetString(bArr2);
                        isText = fileRead.Contains("From:") || fileRead.Contains("To:");

                    }

                    else
                    {
                        bArr2 = b.ReadBytes((int)lengthOfFile);
                        string fileRead = System.Text.Encoding.UTF8.GetString(bArr2);
                        isText = fileRead.Contains("From:") || fileRead.Contains("To:");

                    }
                    fs.Close();
                }

            }
            catch
            {

            }

            return isText;

        }
        /// <summary>
        /// Adds a node under RootNode for each mail file and mail folder directly inside strSource,
        /// and recurses into plain subfolders. The RootNode parameter hides the field of the same
        /// name: bare RootNode is the parent passed in, while this.RootNode is the node Add1 has
        /// just created. All exceptions are caught at the end, so a failure such as a denied
        /// directory listing ends the scan of this folder quietly and keeps the nodes already
        /// added; a caller one level up goes on with its next folder.
        /// </summary>
        private void GetSubDirectory(string strSource, TreeNode RootNode)
        {
            try
            {
                string strTemp = m_strDefaultPath;
                strTemp += "\\" + @"ExportedTempData";
                string subFolder = string.Empty;
                TreeNode fileNode = null;
                // Forward slashes become backslashes so that the LastIndexOf('\\') split below
                // finds the name in either form.
                string[] files = Array.ConvertAll(Directory.GetFiles(strSource, "*.*", SearchOption.TopDirectoryOnly), p => p.Replace('/', '\\'));
                for (int i = 0; i < files.Length; i++)
                {
                    // bStopProcess is read before each file. Breaking here still reaches the
                    // folder loop, which stops on its own check before its first item.
                    if (bStopProcess)
                    {
                        break;
                    }
                    subFolder = files[i];
                    // The test runs on the full path, so StartsWith(".mbox") looks at the full
                    // path, not the file name.
                    if (subFolder.ToLower().EndsWith(".mbox") || (subFolder.ToLower().EndsWith(".eml")) || (subFolder.ToLower().EndsWith(".emlx")) || subFolder.ToLower().StartsWith(".mbox") || subFolder.ToLower().EndsWith(".zip"))
                    {
                        // Files ending in ".zip" enter this branch but are skipped here. They are
                        // neither added nor checked for text headers.
                        if (!subFolder.ToLower().EndsWith(".zip"))
                        {
                            string firstNode = string.Empty;
                            // The part after the last backslash becomes the display name; without
                            // a backslash firstNode would stay empty.
                            int index = subFolder.ToString().LastIndexOf('\\');
                            if (index != -1)
                            {
                                firstNode = subFolder.ToString().Substring(index + 1);
                            }
                            // strFileName keeps the name with its extension for the Tag, while
                            // firstNode is cut down for display.
                            string strFileName = firstNode;
                            // The Replace calls are case-sensitive and remove the text anywhere in
                            // the name, not only at the end. For example, "a.eml.mbox" becomes
                            // "a", while ".Eml" is kept. The order matters: ".EMLX" and ".emlx" run
                            // before ".EML" and ".eml", so "x.emlx" becomes "x".
                            firstNode = firstNode.Replace(".EMLX", "");
                            firstNode = firstNode.Replace(".emlx", "");
                            firstNode = firstNode.Replace(".EML", "");
                            firstNode = firstNode.Replace(".eml", "");
                            firstNode = firstNode.Replace(".emln", "");
                            firstNode = firstNode.Replace(".mbox", "");
                            // 22 is the file icon used when no keyword below matches. For example,
                            // "Inbox.mbox" becomes "Inbox" and keeps 22, while "Deleted
                            // Items.mbox" becomes "Deleted Items" and gets 3.
                            int nImageOpen = 22;
                            // Each test lowercases the name and then compares it with a lowercase
                            // literal. The first matching branch wins.
                            if (firstNode.ToLower().Trim().Contains("deleted items") || firstNode.ToLower().Trim().Contains("sent items") || firstNode.ToLower().Trim().Contains("trash") || firstNode.ToLower().Trim().Contains("gelöschte elemente") || firstNode.ToLower().Trim().Contains("untitled") || firstNode.ToLower().Trim().Contains("receiveditems") || firstNode.ToLower().Trim().Contains("sent"))
                            {
                                // Because plain "sent" is part of this first test, any name that
                                // holds it, such as "Presentations", gets 3 before the later
                                // keywords are tried.
                                nImageOpen = 3;
                            }
                            else if (firstNode.ToLower().Trim().Contains("draft") || firstNode.ToLower().Trim().Contains("drafts") || firstNode.ToLower().EndsWith("entwürfe"))
                            {
                                nImageOpen = 2;
                            }
                            else if (firstNode.ToLower().Trim().Contains("calendar") || firstNode.ToLower().Trim().Contains("events"))
                            {
                                nImageOpen = 4;
                            }
                            else if (firstNode.ToLower().Trim().Contains("user@mail.example calendar"))
                            {
                                nImageOpen = 5;
                            }
                            else if (firstNode.ToLower().Trim().Contains("contact"))
                            {
                                // "contact" also matches "Contacts", so "Contacts.mbox" shown as
                                // "Contacts" gets 8.
                                nImageOpen = 8;
                            }
                            else if (firstNode.ToLower().Trim().Contains("mail preview") || firstNode.ToLower().Trim().Contains("blog feeds"))
                            {
                                nImageOpen = 17;
                            }
                            else if (firstNode.ToLower().Trim().Contains("subscription"))
                            {
                                nImageOpen = 13;
                            }
                            else if (firstNode.ToLower().Trim().Contains("task"))
                            {
                                // "task" also matches plural names, so "Tasks.eml" shown as
                                // "Tasks" gets 18.
                                nImageOpen = 18;
                            }

                            // Invoke runs Add1 on the thread that owns treeView1 and waits for it
                            // to finish. As a result, this.RootNode on the next line is the node
                            // just added under the parent parameter. The returned object is not
                            // used.
                            object checkin = this.treeView1.Invoke(new Add(Add1), new object[] { RootNode, firstNode, nImageOpen, nImageOpen });
                            fileNode = this.RootNode;
                            // The Tag joins the source folder with the original file name,
                            // extension included; for example, folder C:\Mail and file
                            // "Inbox.mbox" give C:\Mail\Inbox.mbox.
                            fileNode.Tag = (strSource + "\\" + strFileName);
                            continue;

                        }
                    }
                    else
                    {
                        // Files with any other extension get a node only when CheckIfBinary finds
                        // header text near their start. The extra catch keeps a throw from that
                        // call from ending the whole scan.
                        bool isValidFile = false;
                        try
                        {
                            isValidFile = CheckIfBinary(subFolder);
                        }
                        catch
                        {

                        }

                        if (isValidFile)
                        {
                            string firstNode = string.Empty;
                            int index = subFolder.ToString().LastIndexOf('\\');
                            if (index != -1)
                            {
                                firstNode = subFolder.ToString().Substring(index + 1);
                            }
                            string strFileName = firstNode;
                            // A trailing ".ost" is checked in the last four characters and then
                            // removed from the shown name, so "Box.ost" is shown as "Box".
                            if (firstNode.Length > 4)
                            {
                                string StringExtension = firstNode.Substring(firstNode.Length - 4, 4);
                                if (string.Compare(StringExtension, ".ost", true) == 0)
                                {
                                    firstNode = firstNode.Replace(".ost", "");
                                }
                            }

                            firstNode = firstNode.Replace(".EML", "");
                            firstNode = firstNode.Replace(".eml", "");
                            firstNode = firstNode.Replace(".EMLX", "");
                            firstNode = firstNode.Replace(".emln", "");
                            firstNode = firstNode.Replace(".mbox", "");
                            // The same keyword order and the same file default of 22 apply as in
                            // the branch for known extensions.
                            int nImageOpen = 22;
                            if (firstNode.ToLower().Trim().Contains("deleted items") || firstNode.ToLower().Trim().Contains("sent items") || firstNode.ToLower().Trim().Contains("trash") || firstNode.ToLower().Trim().Contains("gelöschte elemente") || firstNode.ToLower().Trim().Contains("untitled") || firstNode.ToLower().Trim().Contains("receiveditems") || firstNode.ToLower().Trim().Contains("sent"))
                            {
                                nImageOpen = 3;
                            }
                            else if (firstNode.ToLower().Trim().Contains("draft") || firstNode.ToLower().Trim().Contains("drafts") || firstNode.ToLower().EndsWith("entwürfe"))
                            {
                                nImageOpen = 2;
                            }
                            else if (firstNode.ToLower().Trim().Contains("calendar") || firstNode.ToLower().Trim().Contains("events"))
                            {
                                nImageOpen = 4;
                            }
                            else if (firstNode.ToLower().Trim().Contains("user@mail.example calendar"))
                            {
                                nImageOpen = 5;
                            }
                            else if (firstNode.ToLower().Trim().Contains("contact"))
                            {
                                nImageOpen = 8;
                            }
                            else if (firstNode.ToLower().Trim().Contains("mail preview") || firstNode.ToLower().Trim().Contains("blog feeds"))
                            {
                                nImageOpen = 17;
                            }
                            else if (firstNode.ToLower().Trim().Contains("subscription"))
                            {
                                nImageOpen = 13;
                            }
                            else if (firstNode.ToLower().Trim().Contains("task"))
                            {
                                nImageOpen = 18;
                            }
                            object checkin = this.treeView1.Invoke(new Add(Add1), new object[] { RootNode, firstNode, nImageOpen, nImageOpen });
                            fileNode = this.RootNode;
                            fileNode.Tag = (strSource + "\\" + strFileName);
                            continue;
                        }
                    }
                }

                subFolder = string.Empty;
                // Subfolders are handled only after all files of the same folder, so file nodes
                // come first among the parent's children.
                string[] Folders = Array.ConvertAll(Directory.GetDirectories(strSource, "*.*", SearchOption.TopDirectoryOnly), p => p.Replace('/', '\\'));
                for (int i = 0; i < Folders.Length; i++)
                {
                    // The stop flag is read again before each folder, and so also before each
                    // recursive call.
                    if (bStopProcess)
                    {
                        break;
                    }
                    subFolder = Folders[i];

                    string firstNode = string.Empty;

                    int index = subFolder.ToString().LastIndexOf('\\');
                    if (index != -1)
                    {
                        firstNode = subFolder.ToString().Substring(index + 1);

                    }
                    // A folder whose path ends in .maildir or .mbox, in any case, is treated as
                    // one mailbox. It gets a leaf node with the folder default icon 21 and is not
                    // scanned further. Of the two suffixes only ".mbox" is removed from the shown
                    // name, so "Inbox.maildir" is shown unchanged.
                    if ((subFolder.ToLower().EndsWith(".maildir")) || (subFolder.ToLower().EndsWith(".mbox")))
                    {
                        string strFileName = firstNode;
                        firstNode = firstNode.Replace(".EML", "");
                        firstNode = firstNode.Replace(".eml", "");
                        firstNode = firstNode.Replace(".EMLX", "");
                        firstNode = firstNode.Replace(".emln", "");
                        firstNode = firstNode.Replace(".mbox", "");
                        int nImageOpen = 21;
                        if (firstNode.ToLower().Trim().Contains("deleted items") || firstNode.ToLower().Trim().Contains("sent items") || firstNode.ToLower().Trim().Contains("trash") || firstNode.ToLower().Trim().Contains("gelöschte elemente") || firstNode.ToLower().Trim().Contains("untitled") || firstNode.ToLower().Trim().Contains("receiveditems") || firstNode.ToLower().Trim().Contains("sent"))
                        {
                            nImageOpen = 3;
                        }
                        else if (firstNode.ToLower().Trim().Contains("draft") || firstNode.ToLower().Trim().Contains("drafts") || firstNode.ToLower().EndsWith("entwürfe"))
                        {
                            nImageOpen = 2;
                        }
                        else if (firstNode.ToLower().Trim().Contains("calendar") || firstNode.ToLower().Trim().Contains("events"))
                        {
                            nImageOpen = 4;
                        }
                        else if (firstNode.ToLower().Trim().Contains("user@mail.example calendar"))
                        {
                            nImageOpen = 5;
                        }
                        else if (firstNode.ToLower().Trim().Contains("contact"))
                        {
                            nImageOpen = 8;
                        }
                        else if (firstNode.ToLower().Trim().Contains("mail preview") || firstNode.ToLower().Trim().Contains("blog feeds"))
                        {
                            nImageOpen = 17;
                        }
                        else if (firstNode.ToLower().Trim().Contains("subscription"))
                        {
                            nImageOpen = 13;
                        }
                        else if (firstNode.ToLower().Trim().Contains("task"))
                        {
                            nImageOpen = 18;
                        }

                        object checkin = this.treeView1.Invoke(new Add(Add1), new object[] { RootNode, firstNode, nImageOpen, nImageOpen });
                        fileNode = this.RootNode;
                        fileNode.Tag = (strSource + "\\" + strFileName);
                    }
                    else
                    {
                        bool ChannelIdentified = true;
                        if (ChannelIdentified)
                        {
                            // Only the exact, case-sensitive names Mail, Contacts and Calendar
                            // take this branch. They get image 21, their Tag uses the unchanged
                            // name, and they are not scanned further; "mail" in lower case goes to
                            // the branch below.
                            if (firstNode == "Mail" || firstNode == "Contacts" || firstNode == "Calendar")
                            {

                                object checkin = this.treeView1.Invoke(new Add(Add1), new object[] { RootNode, firstNode, 21, 21 });
                                fileNode = this.RootNode;
                                fileNode.Tag = (strSource + "\\" + firstNode);
                            }
                            else
                            {
                                string strFileName;
                                // The icon is chosen from the raw folder name, before suffixes are
                                // removed and before FileNameConverter runs, so the keywords are
                                // matched against the name as it is on disk.
                                int nImageOpen = 21;
                                if (firstNode.ToLower().Trim().Contains("deleted items") || firstNode.ToLower().Trim().Contains("sent items") || firstNode.ToLower().Trim().Contains("trash") || firstNode.ToLower().Trim().Contains("gelöschte elemente") || firstNode.ToLower().Trim().Contains("untitled") || firstNode.ToLower().Trim().Contains("receiveditems") || firstNode.ToLower().Trim().Contains("sent"))
                                {
                                    nImageOpen = 3;
                                }
                                else if (firstNode.ToLower().Trim().Contains("draft") || firstNode.ToLower().Trim().Contains("drafts") || firstNode.ToLower().EndsWith("entwürfe"))
                                {
                                    nImageOpen = 2;
                                }
                                else if (firstNode.ToLower().Trim().Contains("calendar") || firstNode.ToLower().Trim().Contains("events"))
                                {
                                    nImageOpen = 4;
                                }
                                else if (firstNode.ToLower().Trim().Contains("user@mail.example calendar"))
                                {
                                    nImageOpen = 5;
                                }
                                else if (firstNode.ToLower().Trim().Contains("contact"))
                                {
                                    nImageOpen = 8;
                                }
                                else if (firstNode.ToLower().Trim().Contains("mail preview") || firstNode.ToLower().Trim().Contains("blog feeds"))
                                {
                                    nImageOpen = 17;
                                }
                                else if (firstNode.ToLower().Trim().Contains("subscription"))
                                {
                                    nImageOpen = 13;
                                }
                                else if (firstNode.ToLower().Trim().Contains("task"))
                                {
                                    nImageOpen = 18;
                                }
                                // strFileName keeps the raw folder name so that the Tag points to
                                // the real folder even when the shown name changes below.
                                strFileName = firstNode;
                                if (firstNode.Length > 4)
                                {
                                    string StringExtension = firstNode.Substring(firstNode.Length - 4, 4);
                                    if (string.Compare(StringExtension, ".ost", true) == 0)
                                    {
                                        firstNode = firstNode.Replace(".ost", "");
                                    }
                                }


                                firstNode = firstNode.Replace(".EML", "");
                                firstNode = firstNode.Replace(".eml", "");
                                firstNode = firstNode.Replace(".EMLX", "");
                                firstNode = firstNode.Replace(".emln", "");
                                firstNode = firstNode.Replace(".mbox", "");

                                // firstNode is passed by ref, so whatever FileNameConverter leaves
                                // in it is the name used as the node key and the node text below.
                                FileNameConverter(ref firstNode);
                                fileNode = null;
                                // TreeNodeCollection key lookups ignore case, so a folder whose
                                // converted name matches an existing child reuses that child
                                // instead of adding a second one, and its contents are merged
                                // under it.
                                if (false == RootNode.Nodes.ContainsKey(firstNode))
                                {
                                    // A folder gets a new node only when its full path equals an
                                    // entry of m_ArrayForChannelNaming or contains one as a
                                    // case-sensitive substring. When neither holds, fileNode stays
                                    // null.
                                    bool isChannel = m_ArrayForChannelNaming.Contains(subFolder);
                                    if (isChannel == false)
                                    {
                                        // The loop stops at the first entry found inside the path,
                                        // so the order of the entries does not change the outcome,
                                        // only how many are checked.
                                        for (int z = 0; z < m_ArrayForChannelNaming.Count; ++z)
                                        {
                                            string ss = m_ArrayForChannelNaming[z];
                                            isChannel = subFolder.Contains(ss);
                                            if (isChannel)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (isChannel)
                                    {
                                        object checkin = this.treeView1.Invoke(new Add(Add1), new object[] { RootNode, firstNode, nImageOpen, nImageOpen });
                                        fileNode = this.RootNode;
                                        fileNode.Tag = (strSource + "\\" + strFileName);
                                    }

                                }
                                else
                                    fileNode = RootNode.Nodes[firstNode];

                                // Recursion runs for each plain folder, whether a node was added,
                                // an existing one was reused, or fileNode is still null. The
                                // recursive call has its own catch, so a failure inside it does
                                // not stop this loop.
                                GetSubDirectory(subFolder, fileNode);
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }
#endregion

    }
}
