/*
 * Exercises the SQL-building controls of the main form through FormHost: the command-kind picker,
 * the add buttons that put words into the CommandContent box, and the box's edit menu and keys.
 * Each test opens a fresh form, calls handlers by name as their controls would, and compares the
 * box text or control state with exact expected values. No database is touched.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>Building a statement in the SQL box and editing the box.</summary>
    public class BuildTests {
        /// <summary>
        /// Sets the box text and puts the caret at its end, so the next add button inserts after
        /// all existing text rather than at position 0.
        /// </summary>
        private static void Box(FormHost host, string text) {
            TextBox box = host.Get<TextBox>("CommandContent");
            box.Text = text;
            box.SelectionStart = text.Length;
        }

        [Fact]
        public void CommandKindFillsPickerAndDescDisablesWordButtons() {
            using (FormHost host = new FormHost()) {
                ComboBox kind = host.Get<ComboBox>("comboBoxCommand");
                // The function, column and keyword add buttons. They are expected to be disabled
                // while the desc kind (index 1) is picked and enabled again for kind 4.
                string[] buttons = { "buttonFunADD", "buttonDataAdd", "button1" };
                kind.SelectedIndex = 1;
                Assert.Equal(new[] { "desc" }, host.Get<ComboBox>("comboBoxCommandList").Items.Cast<string>());
                Assert.All(buttons, b => Assert.False(host.Get<Button>(b).Enabled));
                // ExeSqlPlus follows the kind: true for desc, false again once index 4 is picked.
                Assert.True(host.Get<bool>("ExeSqlPlus"));
                kind.SelectedIndex = 4;
                Assert.Equal(new[] { "Commit", "RollBack", "SavePoint" }, host.Get<ComboBox>("comboBoxCommandList").Items.Cast<string>());
                Assert.All(buttons, b => Assert.True(host.Get<Button>(b).Enabled));
                Assert.False(host.Get<bool>("ExeSqlPlus"));
            }
        }

        [Fact]
        public void AddButtonsPutWordsAtTheCaretWithCommaWhenContinuous() {
            using (FormHost host = new FormHost()) {
                host.Type("comboBoxFunction", "Count");
                host.Type("comboBoxDataList", "ID");
                host.Type("comboBoxKeyWord", "Where");
                Box(host, "");
                // From an empty box, the command button writes " Select" and the function button
                // adds " Count" after a space. Once checkBox1 is ticked, the column button joins
                // ",ID" with a comma, while the keyword button still adds " Where" after a space.
                host.Click("buttonCommandAdd_Click");
                host.Click("buttonFunADD_Click");
                host.Get<CheckBox>("checkBox1").Checked = true;
                host.Click("buttonDataAdd_Click");
                host.Click("button1_Click");
                Assert.Equal(" Select Count,ID Where", host.Text("CommandContent"));
                TextBox box = host.Get<TextBox>("CommandContent");
                // In " Select Count,ID Where", positions 7 to 12 hold " Count". The column button
                // replaces that selection with ",ID", giving " Select,ID,ID Where".
                box.SelectionStart = 7;
                box.SelectionLength = 6;
                host.Click("buttonDataAdd_Click");
                Assert.Equal(" Select,ID,ID Where", host.Text("CommandContent"));
            }
        }

        [Fact]
        public void TableAndDictionaryNamesTakeClauseFromHowTheStatementStarts() {
            using (FormHost host = new FormHost()) {
                host.Type("TableNameList", "EMP");
                host.Type("comboBoxDictionary", "ALL_VIEWS");
                foreach (string handler in new[] { "buttonTableAdd_Click", "buttonAddDictionary_Click" }) {
                    string name = handler == "buttonTableAdd_Click" ? "EMP" : "ALL_VIEWS";
                    // Each pair is the box before and after the click. The clause added depends on
                    // the first word, ignoring case and leading spaces: From after Select or
                    // delete, the name and then " Set " after UPDATE, and just the name after
                    // insert into.
                    foreach (string[] c in new[] {
                        new[] { "  Select *", "  Select * From " + name },
                        new[] { "delete", "delete From " + name },
                        new[] { "UPDATE", "UPDATE " + name + " Set " },
                        new[] { "insert into", "insert into " + name } }) {
                        Box(host, c[0]);
                        host.Click(handler);
                        Assert.Equal(c[1], host.Text("CommandContent"));
                    }
                    // With checkBox1 on, the name is joined by a comma. It is turned off again
                    // before the desc case, which adds the name after a space.
                    host.Get<CheckBox>("checkBox1").Checked = true;
                    Box(host, "select a");
                    host.Click(handler);
                    Assert.Equal("select a," + name, host.Text("CommandContent"));
                    host.Get<CheckBox>("checkBox1").Checked = false;
                    host.Get<ComboBox>("comboBoxCommand").SelectedIndex = 1;
                    Box(host, "desc");
                    host.Click(handler);
                    Assert.Equal("desc " + name, host.Text("CommandContent"));
                    // Kind is put back to 0 so the second handler's pass starts from the same
                    // state.
                    host.Get<ComboBox>("comboBoxCommand").SelectedIndex = 0;
                }
            }
        }

        [Fact]
        public void EditMenuCopiesClearsAndCtrlASelectsAll() {
            using (FormHost host = new FormHost()) {
                Box(host, "select *\r\nfrom t");
                // The caret sits at the end with nothing selected, yet menuItem12 puts the whole
                // box, line break included, on the clipboard.
                host.Click("menuItem12_Click");
                Assert.Equal("select *\r\nfrom t", Clipboard.GetText());
                // Ctrl+A is handled on key up and selects all text; menuItem13 then empties the
                // box.
                host.Call("CommandContent_KeyUp", host.Form, new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal("select *\r\nfrom t", host.Get<TextBox>("CommandContent").SelectedText);
                host.Click("menuItem13_Click");
                Assert.Equal("", host.Text("CommandContent"));
            }
        }
    }
}
