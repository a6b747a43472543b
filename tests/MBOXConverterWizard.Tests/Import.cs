using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MBOXConverterWizard.Tests
{
    /// <summary>A stand-in server folder and a window brought to the Destination page over a source.</summary>
    internal class Import
    {
        public const string User = "user@example.com";

        public readonly string Server = Wizard.NewFolder();
        public readonly string Report = Wizard.NewFolder() + Path.DirectorySeparatorChar;
        public MainWindow Window;

        public Import(string source, params string[] checkedPaths)
        {
            Directory.CreateDirectory(Path.Combine(Server, User));
            Window = SelectionTests.ScanAndCheck(source, checkedPaths);
            SelectionTests.LoadSelection(Window);
            Wizard.CloseDialogs(() => Wizard.Call(Window, "StartMigration_Click", null, EventArgs.Empty));
            Wizard.Set(Window, "strReportFolder", Report);
            Control("serverAddressTextBox").Text = Server;
            Control("c365869a093c4349697904cf7c7f6c06b").Text = User;
        }

        public Control Control(string name)
        {
            return Wizard.Get<Control>(Window, name);
        }

        public void Check(string name)
        {
            ((dynamic)Control(name)).Checked = true;
        }

        /// <summary>Binds the user's mailbox as Finish does and runs the import on this thread.</summary>
        public List<string> Run(Action<string> onBox = null)
        {
            IEWSClient client = EWSClient.GetEWSClient(Server, User, string.Empty);
            client.UseSlashAsFolderSeparator = true;
            Wizard.Set(Window, "Client", client);
            Wizard.Set(Window, "MBindInfo", client.GetMailboxInfo(User));
            return Wizard.CloseDialogs(() => Wizard.Call(Window, "ImportMboxFilesToExchange"), null, onBox);
        }

        /// <summary>Presses Finish and waits for the import's summary.</summary>
        public List<string> Finish()
        {
            return Wizard.CloseDialogs(() => ((Button)Control("nextButton")).PerformClick(), texts => texts.Exists(t => t.StartsWith("SummaryRun") || t.StartsWith("Unable")));
        }

        /// <summary>The messages in a folder of a mailbox ("Inbox/Work"), or -1 when the folder does not exist.</summary>
        public int Count(string mailbox, string folder)
        {
            string path = Path.Combine(Server, mailbox, folder);
            return Directory.Exists(path) ? Directory.GetFiles(path, "*.eml").Length : -1;
        }

        /// <summary>All messages on the server.</summary>
        public int Total()
        {
            return Directory.GetFiles(Server, "*.eml", SearchOption.AllDirectories).Length;
        }

        public string ReportText()
        {
            return File.ReadAllText(Report + "Report-XML.xml");
        }
    }
}
