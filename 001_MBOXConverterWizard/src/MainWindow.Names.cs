using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;

namespace MBOXConverterWizard
{
    // The fragments name the same state in several ways (../shared/GAPS.md, "One thing, several
    // names"): each other name forwards here to the one declaration.
    public partial class MainWindow
    {
        /// <summary>
        /// A read-only alias; folderTreeView is the one field behind it.
        /// </summary>
        private TreeView treeView1 { get { return folderTreeView; } }
        private TreeNode RootNode { get { return lastAddedNode; } set { lastAddedNode = value; } }
        private Label label6 { get { return loadingLabel; } }
        private List<string> m_ArrayForChannelNaming { get { return subDirectories; } }
        /// <summary>
        /// Both stop names only read blStopProcess, so setting the stop flag has to go through that
        /// field.
        /// </summary>
        private bool bStopProcess { get { return blStopProcess; } }
        private bool stopMigration { get { return blStopProcess; } }
        private int intDestinationType { get { return targetType; } }
        /// <summary>
        /// Both mailbox names read and write MBindInfo, so a value set through either is seen
        /// through every name.
        /// </summary>
        private ExchangeMailboxInfo mailboxInfo { get { return MBindInfo; } set { MBindInfo = value; } }
        private ExchangeMailboxInfo c2f590d28d8c1da0180ba36677c204ae6 { get { return MBindInfo; } set { MBindInfo = value; } }
        /// <summary>
        /// A ref return: assigning through parentFolderInfo writes CdmsFolderInfo itself, not a
        /// copy.
        /// </summary>
        private ref ExchangeFolderInfo parentFolderInfo { get { return ref CdmsFolderInfo; } }
        private TextBox txtTargetFolderName { get { return txt_Tenant; } }
        private RadioButton chkUserMapping { get { return rbt_ImpersonatingAdmin; } }
        private RadioButton c17c440653b8875bdc43f6c60188f8324 { get { return rbt_ImpersonatingAdmin; } }
        private RadioButton chkMigrateToRootFolder { get { return rbtn_MultipleMBOXFiles; } }
        private RadioButton c5c9e4f5695f0db646d8d20e32109a547 { get { return rbtn_MultipleMBOXFiles; } }
        private CheckBox ciEWS { get { return chk_LocalizedFolderNames; } }
        private CheckBox cb0529526a4ff1f73bda7a112d8dd6d3c { get { return chk_LocalizedFolderNames; } }
        private CheckBox chkApplyItemFilter { get { return chk_SelectiveImport; } }
        private CheckBox chkFilterMails { get { return chk_ImportMail; } }
        private CheckBox chkFilterCalendars { get { return chk_ImportCalendar; } }
        private CheckBox chkFilterContacts { get { return chk_ImportContacts; } }
        private bool useTopFolderAsMailbox { get { return blMailboxFolders; } }
        private List<string> destCaption { get { return Gene_AccountCheckBoxList; } }
        private List<string> destPath { get { return gene_txtmigratedmail; } }
        /// <summary>
        /// Only this name can set global_Connecting_folderName; the other name for it is read-only.
        /// </summary>
        private string Exchange2013FullPath { get { return global_Connecting_folderName; } set { global_Connecting_folderName = value; } }
        private string cdccafc512297e3e63cebdce605a950d0 { get { return global_Connecting_folderName; } }
        /// <summary>
        /// Both names read strFileLocal, which the constructor sets to "Local Files".
        /// </summary>
        private string fallbackFolderName { get { return strFileLocal; } }
        private string c1c0e99e47355b8fa0af0d21ea5bd27d5 { get { return strFileLocal; } }
        private int ca5c151510c62163599d7f5582083b508 { get { return intSourceType; } }
        private string currentStatusText { get { return strHeading; } set { strHeading = value; } }
        private string caption { get { return strConvertNotes; } }
        private string currentFolderPath { get { return strCurrentFolderPath; } set { strCurrentFolderPath = value; } }
        /// <summary>
        /// Writing through this name sets blItemsSkipped, the flag the import sets when an item
        /// fails.
        /// </summary>
        private bool showAdditionalMessage { get { return blItemsSkipped; } set { blItemsSkipped = value; } }
        private string FolderPath { get { return strReportFolder; } }

        /// <summary>
        /// The report writer under another name; each call appends one line.
        /// </summary>
        private void AppendTextToFile(string text) { WToLogFile(text); }
        private void FinishMigration() { EnableControls(); }
        private void AdjustFolderPath(ref string folderPath) { CleanFolderPath(ref folderPath); }
        /// <summary>
        /// Both names run GetLocalizedFolderNames, which needs Client and MBindInfo to be set by a
        /// connection first.
        /// </summary>
        private void Ewsdefaultfolder(ref string deletedItems, ref string inbox, ref string outbox, ref string drafts, ref string sentItems, ref string calendar, ref string contacts) { GetLocalizedFolderNames(ref deletedItems, ref inbox, ref outbox, ref drafts, ref sentItems, ref calendar, ref contacts); }
        private void c63255f3db21c4a682274f596deec042c(ref string deletedItems, ref string inbox, ref string outbox, ref string drafts, ref string sentItems, ref string calendar, ref string contacts) { GetLocalizedFolderNames(ref deletedItems, ref inbox, ref outbox, ref drafts, ref sentItems, ref calendar, ref contacts); }
    }
}
