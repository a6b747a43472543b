// Stand-in for the paid Aspose.Email library (see README.md, "Stand-ins"). Its "server" is a folder
// on this machine, named by the EWS address: each mailbox is a sub-folder named by its SMTP address,
// a mail folder is a folder (its type, when it has one, is recorded in the file .foldertype inside,
// a display name other than its folder name in .displayname), and a message is an .eml file in it.
using System;
using System.IO;
using System.Net;
using Aspose.Email.Clients.Exchange;

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice
    {
        SmtpAddress
    }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }

        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);

        void ImpersonateUser(ItemChoice itemChoice, string userAddress);

        ExchangeFolderInfo GetFolderInfo(string folderUri);

        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo);

        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);

        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType);

        string AppendMessage(string folderUri, MailMessage message);
    }

    public static class EWSClient
    {
        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            return new FolderStoreClient(mailboxUri, (credentials as NetworkCredential)?.UserName);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            // This stub ignores the password and only checks that the folder exists, whereas
            // Aspose.Email authenticates against the server.
            return new FolderStoreClient(mailboxUri, username);
        }
    }

    internal class FolderStoreClient : IEWSClient
    {
        private const string TypeFile = ".foldertype";

        // A folder whose display name is not its folder name (a mailbox in another language) holds
        // it in this file.
        private const string DisplayNameFile = ".displayname";

        private static readonly string[] WellKnownFolders = { "Inbox", "Drafts", "Sent Items", "Deleted Items", "Outbox", "Journal", "Junk E-mail", "Calendar", "Contacts", "Notes", "Tasks" };

        private readonly string serverFolder;
        private string currentUser;

        public FolderStoreClient(string mailboxUri, string username)
        {
            serverFolder = Path.GetFullPath(mailboxUri.Replace('\\', Path.DirectorySeparatorChar));
            if (!Directory.Exists(serverFolder))
            {
                throw new WebException("Unable to connect to the remote server " + mailboxUri);
            }
            currentUser = username;
            UseSlashAsFolderSeparator = true;
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            string root = MailboxFolder(mailboxAddress);
            foreach (string name in WellKnownFolders)
            {
                Directory.CreateDirectory(Path.Combine(root, name));
            }
            return new ExchangeMailboxInfo
            {
                RootUri = root,
                InboxUri = Path.Combine(root, "Inbox"),
                DraftsUri = Path.Combine(root, "Drafts"),
                SentItemsUri = Path.Combine(root, "Sent Items"),
                DeletedItemsUri = Path.Combine(root, "Deleted Items"),
                OutboxUri = Path.Combine(root, "Outbox"),
                JournalUri = Path.Combine(root, "Journal"),
                JunkeMailsUri = Path.Combine(root, "Junk E-mail"),
                CalendarUri = Path.Combine(root, "Calendar"),
                ContactsUri = Path.Combine(root, "Contacts"),
                NotesUri = Path.Combine(root, "Notes"),
                TasksUri = Path.Combine(root, "Tasks")
            };
        }

        public void ImpersonateUser(ItemChoice itemChoice, string userAddress)
        {
            MailboxFolder(userAddress);
            currentUser = userAddress;
        }

        /// <summary>A folder URI that is not a full path is read from the current user's mailbox.</summary>
        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            string folder = Path.IsPathRooted(folderUri) ? folderUri : Path.Combine(MailboxFolder(currentUser), folderUri);
            if (!Directory.Exists(folder))
            {
                throw new DirectoryNotFoundException("ErrorFolderNotFound: " + folderUri);
            }
            return Describe(folder);
        }

        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folderInfo)
        {
            string path = FolderPath(folderName);
            string folder = Path.Combine(GetFolderInfo(parentFolderUri).Uri, path);
            folderInfo = path.Length > 0 && Directory.Exists(folder) ? Describe(folder) : null;
            return folderInfo != null;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
        {
            string path = FolderPath(folderName);
            string folder = Path.Combine(GetFolderInfo(parentFolderUri).Uri, path);
            if (path.Length == 0 || Directory.Exists(folder))
            {
                throw new IOException("ErrorFolderExists: " + folderName);
            }
            Directory.CreateDirectory(folder);
            return Describe(folder);
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName, ExchangeFolderType folderType)
        {
            ExchangeFolderInfo folderInfo = CreateFolder(parentFolderUri, folderName);
            File.WriteAllText(Path.Combine(folderInfo.Uri, TypeFile), folderType.ToString());
            return folderInfo;
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            string folder = GetFolderInfo(folderUri).Uri;
            string file = Path.Combine(folder, (Directory.GetFiles(folder, "*.eml").Length + 1).ToString("D6") + ".eml");
            File.WriteAllBytes(file, message.Content);
            return file;
        }

        public void Dispose()
        {
        }

        private string MailboxFolder(string address)
        {
            string folder = Path.Combine(serverFolder, address ?? string.Empty);
            if (string.IsNullOrEmpty(address) || address.IndexOfAny(new[] { '/', '\\' }) != -1 || !Directory.Exists(folder))
            {
                throw new InvalidOperationException("ErrorNonExistentMailbox: The SMTP address has no mailbox associated with it. " + address);
            }
            return folder;
        }

        /// <summary>
        /// With slash separation on, "A/B" names B inside A; with it off, "/" stays in one folder's
        /// name, kept on disk as "%2F".
        /// </summary>
        private string FolderPath(string folderName)
        {
            if (UseSlashAsFolderSeparator)
            {
                return Path.Combine(Array.ConvertAll(folderName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), Escape));
            }
            return Escape(folderName);
        }

        private static string Escape(string name)
        {
            return name.Replace("%", "%25").Replace("/", "%2F").Replace("\\", "%5C");
        }

        private static ExchangeFolderInfo Describe(string folder)
        {
            string name = Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar));
            string displayNameFile = Path.Combine(folder, DisplayNameFile);
            return new ExchangeFolderInfo { Uri = folder, DisplayName = File.Exists(displayNameFile) ? File.ReadAllText(displayNameFile).Trim() : Uri.UnescapeDataString(name) };
        }
    }
}
