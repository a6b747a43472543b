// Stand-in for the paid Aspose.Email library (see README.md, "Stand-ins"): the folder and mailbox
// descriptions that the import reads. A folder URI is the path of the folder on the stand-in server.
using System.Net;

namespace Aspose.Email.Clients
{
    /// <summary>A bearer token used as the credential of an EWS connection.</summary>
    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken)
        {
            Password = accessToken;
        }
    }
}

namespace Aspose.Email.Clients.Exchange
{
    public enum ExchangeFolderType
    {
        Appointment,
        Calendar,
        Contact,
        Contacts,
        Note,
        Task
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; set; }

        public string DisplayName { get; set; }
    }

    public class ExchangeMailboxInfo
    {
        public string RootUri { get; set; }
        public string InboxUri { get; set; }
        public string DraftsUri { get; set; }
        public string SentItemsUri { get; set; }
        public string DeletedItemsUri { get; set; }
        public string OutboxUri { get; set; }
        public string JournalUri { get; set; }
        public string JunkeMailsUri { get; set; }
        public string CalendarUri { get; set; }
        public string ContactsUri { get; set; }
        public string NotesUri { get; set; }
        public string TasksUri { get; set; }
    }
}
