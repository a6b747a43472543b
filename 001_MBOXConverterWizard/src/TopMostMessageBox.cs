using System.Windows.Forms;

namespace MBOXConverterWizard
{
    /// <summary>A message box shown over every other window.</summary>
    internal static class TopMostMessageBox
    {
        internal static DialogResult Show(string text, string caption)
        {
            // The hidden top-most owner keeps the box above other windows and is disposed after
            // the box closes.
            using (Form owner = new Form { TopMost = true, ShowInTaskbar = false })
            {
                return MessageBox.Show(owner, text, caption);
            }
        }
    }
}
