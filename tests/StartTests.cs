/*
 * Checks startup, closing and help of the main form through the host wrapper, with the registry,
 * files in StartDir and an environment variable prepared first. The startup test writes the
 * SQLGeneration registry values, a last-read SQL file and the keyword file before the host starts,
 * then checks what the form loaded. The close tests answer the dialogs raised on closing and then
 * inspect the files left behind, opening a second host to read back the saved settings. The help
 * test replaces the help viewer with a shell script that records its argument.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>Start, close with its settings, and help.</summary>
    public class StartTests {
        /// <summary>
        /// File in StartDir that holds the statement list on close and must be gone once the list
        /// is empty.
        /// </summary>
        private static string TempPath() {
            return Path.Combine(FormHost.StartDir, "$SQLGenerationTemp.sql");
        }

        [Fact]
        public void StartShowsMainWindowWithSettingsKeywordsAndLastList() {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Software", true).CreateSubKey("SQLGeneration");
            key.SetValue("AutoRead", "True");
            key.SetValue("AutoReadFileName", Path.Combine(FormHost.StartDir, "last.sql"));
            key.CreateSubKey("LoginData").SetValue("CurrentUserID", "someone");
            // Two statements in last.sql are expected to give two list entries.
            File.WriteAllLines(Path.Combine(FormHost.StartDir, "last.sql"), new[] { "select 1 from dual;", "commit;" });
            File.WriteAllLines(Path.Combine(FormHost.StartDir, "KeyWordFile.ini"), new[] { "Where", "Minus" });
            using (FormHost host = new FormHost(false)) {
                Assert.True(host.Form.Visible);
                Assert.Equal("簡単にSQL作成＆DBアクセス", host.Form.Text);
                Assert.Equal("someone", host.Text("UserName"));
                Assert.Equal(2, host.List.Items.Count);
                ComboBox keywords = host.Get<ComboBox>("comboBoxKeyWord");
                // Each keyword from the file must appear exactly once in the combo, so entries are
                // not doubled.
                Assert.Equal(1, keywords.Items.Cast<object>().Count(k => k.ToString() == "Minus"));
                Assert.Equal(1, keywords.Items.Cast<object>().Count(k => k.ToString() == "Where"));
            }
        }

        [Fact]
        public void CloseAsksToCommitAndSaveThenKeepsKeywordsListAndSettings() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Run("insert into orders values (1, 'pen')");
                host.Get<ComboBox>("comboBoxKeyWord").Items.Add("Minus");
                host.Type("CommandContent", "select * from orders");
                host.Click("buttonAdd2List_Click");
                host.Click("menuItemAutoRead_Click");
                host.Click("menuItemRecoverCursor_Click");
                // The Yes answers the commit question raised by the uncommitted insert and the No
                // answers the question about saving the edited SQL, in that order, as the Boxes
                // assertion checks.
                host.Answers.Enqueue(DialogResult.Yes);
                host.Answers.Enqueue(DialogResult.No);
                host.Click("menuItem7_Click");
                Assert.True(host.Form.IsDisposed);
                Assert.Equal(new[] { "メッセージ:DB変更しましたが、Commitしますか", "メッセージ:編集したSQLを保存しますか" }, host.Boxes);
                // Count 1 shows the insert was committed before the form closed.
                Assert.Equal(1L, FormHost.Sql("select count(*) from orders"));
            }
            Assert.Contains("Minus", File.ReadAllLines(Path.Combine(FormHost.StartDir, "KeyWordFile.ini")));
            // Each list entry is saved with a semicolon appended.
            Assert.Equal(new[] { "select * from orders;" }, File.ReadAllLines(TempPath()));
            using (FormHost host = new FormHost(false)) {
                Assert.Equal(new[] { "select * from orders;" }, host.List.Items.Cast<string>());
                Assert.False(host.Get<MenuItem>("menuItemRecoverCursor").Checked);
                // Emptying the list before this host closes must make the close delete the temp
                // file.
                host.List.Items.Clear();
            }
            Assert.False(File.Exists(TempPath()));
        }

        [Fact]
        public void AutoSaveWritesTheOpenFileOrAsksForAName() {
            string file = FormHost.TempFile("autosave.sql");
            using (FormHost host = new FormHost()) {
                // Turns auto save on with no file open, so closing asks whether to save (Yes) and
                // then for a file name.
                host.Click("menuItemAutoSave_Click");
                host.Type("CommandContent", "select 1");
                host.Click("buttonAdd2List_Click");
                host.Answers.Enqueue(DialogResult.Yes);
                host.Answers.Enqueue(file);
            }
            Assert.Equal(new[] { "select 1;" }, File.ReadAllLines(file));
            using (FormHost host = new FormHost(false)) {
                Assert.True(host.Get<MenuItem>("menuItemAutoSave").Checked);
                host.Set("Filename", file);
                host.Type("CommandContent", "select 2");
                host.Click("buttonAdd2List_Click");
                host.Form.Close();
                // With Filename set, closing writes that file and shows no box.
                Assert.Empty(host.Boxes);
            }
            Assert.Equal(new[] { "select 2;" }, File.ReadAllLines(file));
        }

        [Fact]
        public void HelpOpensTheChmBesideTheExeInTheViewerAndVersionShows() {
            string viewer = FormHost.TempFile("viewer.exe", "#!/bin/sh", "echo \"$1\" > \"$0.arg\"");
            string seen = FormHost.TempFile("viewer.exe.arg");
            // The script must be executable before the form starts it.
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (FormHost host = new FormHost()) {
                host.Click("menuItemHelp_Click");
                // The viewer runs as its own process, so the test waits up to 50 times 100 ms,
                // five seconds, for the argument file to appear.
                for (int i = 0; i < 50 && !File.Exists(seen); i++) {
                    System.Threading.Thread.Sleep(100);
                }
                // The recorded argument must be the .chm path in StartDir.
                Assert.Equal(Path.Combine(FormHost.StartDir, "SQLGeneration.chm"), File.ReadAllText(seen).Trim());
                host.Click("menuItem6_Click");
                Assert.Equal("バージョン情報:簡単にSQL作成＆DBアクセスツール Verssion 3.0 作成者：山田 太郎", host.LastBox);
            }
        }
    }
}
