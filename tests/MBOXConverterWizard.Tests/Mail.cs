/*
 * Builds test mail as text with LF line ends: Message gives one message with From, To, Subject,
 * Date and an optional extra header, Mbox puts each message behind the same From separator line
 * and a trailing blank line, and Write stores text at a relative path after creating its parent
 * directories.
 */
using System.IO;

namespace MBOXConverterWizard.Tests
{
    /// <summary>Writes mail sources: mbox files of "From " separated messages.</summary>
    internal static class Mail
    {
        public static string Message(string subject, string date = "Mon, 01 Jan 2024 10:00:00 +0000", string extraHeader = null)
        {
            return "From: alice@example.com\nTo: bob@example.com\nSubject: " + subject + "\nDate: " + date + "\n" + (extraHeader == null ? "" : extraHeader + "\n") + "\nBody of " + subject + "\n";
        }

        public static string Mbox(params string[] messages)
        {
            string text = string.Empty;
            foreach (string message in messages)
            {
                // Every message gets the same separator date, so only the messages' own Date
                // headers tell them apart.
                text += "From - Mon Jan  1 10:00:00 2024\n" + message + "\n";
            }
            return text;
        }

        public static void Write(string folder, string relativePath, string text)
        {
            string path = Path.Combine(folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// The source of the issues' example: Local Folders/Inbox (two messages), Inbox.sbd/Work,
        /// Sent, an Archive.mbox folder, a notes.txt without mail headers and an old.zip.
        /// </summary>
        public static string ThunderbirdSource()
        {
            // Inbox.sbd/Work is a child mailbox of Inbox, so the tree shows it as Inbox/Work.
            string source = Wizard.NewFolder();
            Write(source, "Local Folders/Inbox", Mbox(Message("first"), Message("second")));
            Write(source, "Local Folders/Inbox.sbd/Work", Mbox(Message("work")));
            Write(source, "Local Folders/Sent", Mbox(Message("sent")));
            // Archive.mbox is a folder holding a file named mbox; the tree shows it as Archive.
            Write(source, "Archive.mbox/mbox", Mbox(Message("archived")));
            Write(source, "notes.txt", "nothing to see here\n");
            Write(source, "old.zip", Mbox(Message("zipped")));
            return source;
        }
    }
}
