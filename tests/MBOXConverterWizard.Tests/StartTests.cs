/*
 * Checks the state of a freshly opened window: the titles and order of the three wizard pages,
 * that the first page is selected, the checkbox tree, the default location text, two integer
 * fields, and pairs of field names that must refer to the same control.
 */
using System.Windows.Forms;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class StartTests
    {
        [Fact]
        public void WindowOpensOnSelectSourceWithItsThreePagesAndControls()
        {
            using (MainWindow window = Wizard.Open())
            {
                TabControl pages = Wizard.Get<TabControl>(window, "wizardTabControl");
                Assert.Equal(new[] { "Select Source", "Select Folders", "Destination" }, new[] { pages.TabPages[0].Text, pages.TabPages[1].Text, pages.TabPages[2].Text });
                Assert.Equal(0, pages.SelectedIndex);
                Assert.True(Wizard.Get<TreeView>(window, "treeView1").CheckBoxes);
                // Assert.Same requires both fields to hold one and the same Label instance, not
                // two equal ones.
                Assert.Same(Wizard.Get<Label>(window, "loadingLabel"), Wizard.Get<Label>(window, "label6"));
                Assert.Same(Wizard.Get<RadioButton>(window, "rbt_ImpersonatingAdmin"), Wizard.Get<RadioButton>(window, "c17c440653b8875bdc43f6c60188f8324"));
                Assert.NotEqual(string.Empty, Wizard.Get<TextBox>(window, "defaultLocationTextBox").Text);
                // Both values are read from private fields through reflection, and Get<int>
                // unboxes them.
                Assert.Equal(24, Wizard.Get<int>(window, "targetType"));
                Assert.Equal(11, Wizard.Get<int>(window, "intSourceType"));
            }
        }
    }
}
