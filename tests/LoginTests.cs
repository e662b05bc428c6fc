/*
 * Drives the main form through a host wrapper to check the login history held in the UserName
 * combo, the PassWordHis list and the LoginData registry key. Each test acts through typed text,
 * clicks and direct calls of named handlers. A second host, built with false, then reads back what
 * the disposed first one left in the registry, so the order of the using blocks inside a test
 * matters. Dialog replies are queued on Answers before the action that should raise the dialog.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>The login history: remembered, saved on close, picked, deleted and cleared.</summary>
    public class LoginTests {
        /// <summary>
        /// Opens the key read-only on every call, so each assertion reads the values as stored at
        /// that moment rather than through a held handle.
        /// </summary>
        private static RegistryKey LoginData() {
            return Registry.LocalMachine.OpenSubKey("Software\\SQLGeneration\\LoginData");
        }

        [Fact]
        public void SuccessfulLoginIsRememberedSavedOnCloseAndPicked() {
            using (FormHost host = new FormHost()) {
                host.Login();
                host.Set("NotDisPlayFinshSQLMsgNext", "1");
                host.Run("select 1");
                host.Type("PasswardName", "wrong");
                host.Type("UserName", "nobody");
                // The run with wrong credentials raises a dialog, answered OK here; the next
                // assertion checks that this failed login added nothing and only the earlier
                // successful user sqlgen is in the history.
                host.Answers.Enqueue(DialogResult.OK);
                host.Run("select 1");
                Assert.Equal(new[] { "sqlgen" }, host.Get<ComboBox>("UserName").Items.Cast<string>());
                // The working credentials are typed back so that they are the current values when
                // the host closes.
                host.Type("UserName", "sqlgen");
                host.Type("PasswardName", "sqlgen");
            }
            Assert.Equal(1, LoginData().GetValue("DataBaseNameNum"));
            // The stored password entries must differ from the typed text.
            Assert.NotEqual("sqlgen", LoginData().GetValue("PassWard0"));
            Assert.NotEqual("sqlgen", LoginData().GetValue("CurrentPassWard"));
            using (FormHost host = new FormHost(false)) {
                Assert.Equal("sqlgen", host.Text("UserName"));
                Assert.Equal("sqlgen", host.Text("PasswardName"));
                // Both fields are emptied so that the following assertions can only pass if
                // choosing database index 0 refills user and password from the history.
                host.Type("UserName", "");
                host.Type("PasswardName", "");
                host.Get<ComboBox>("DataBasename").SelectedIndex = 0;
                host.Click("DataBasename_SelectedIndexChanged");
                Assert.Equal("sqlgen", host.Text("UserName"));
                Assert.Equal("sqlgen", host.Text("PasswardName"));
                // After this handler the user list, the password list and the database text are
                // all empty.
                host.Click("menuItem17_Click");
                Assert.Empty(host.Get<ComboBox>("UserName").Items);
                Assert.Empty(host.Get<ArrayList>("PassWordHis"));
                Assert.Equal("", host.Text("DataBasename"));
            }
        }

        /// <summary>
        /// Adds user0 to user50, 51 names, so the limit of 50 drops user0 and leaves user50 first
        /// and user1 last. Adding user30 again keeps the count at 50 and leaves user50 at index 0,
        /// so a repeat is neither added nor moved.
        /// </summary>
        [Fact]
        public void HistoryKeepsTheFiftyNewestAndSkipsARepeat() {
            using (FormHost host = new FormHost()) {
                host.Type("DataBasename", "db");
                for (int i = 0; i <= 50; i++) {
                    host.Type("UserName", "user" + i);
                    host.Call("SetUserHis");
                }
                host.Type("UserName", "user30");
                host.Call("SetUserHis");
                ComboBox users = host.Get<ComboBox>("UserName");
                Assert.Equal(50, users.Items.Count);
                Assert.Equal(50, host.Get<ArrayList>("PassWordHis").Count);
                Assert.Equal("user50", users.Items[0]);
                Assert.Equal("user1", users.Items[49]);
            }
        }

        /// <summary>
        /// The first host clears with nothing saved, then stores one entry whose password is an
        /// empty string. The next host must see that single entry, and clearing must leave only
        /// IsSaveLoginInfor in LoginData. A second clear on empty history must not fail, and after
        /// the menuItem16 click a new host shows menuItem16 unchecked and no users.
        /// </summary>
        [Fact]
        public void ClearRemovesSavedHistoryAndWorksWithNothingSaved() {
            using (FormHost host = new FormHost()) {
                host.Click("menuItem18_Click");
                host.Call("SetUserHis");
                host.Set("PassWordHis", new ArrayList { "" });
            }
            using (FormHost host = new FormHost(false)) {
                Assert.Single(host.Get<ComboBox>("UserName").Items);
                host.Click("menuItem18_Click");
                Assert.Empty(host.Get<ComboBox>("UserName").Items);
                Assert.Equal(new[] { "IsSaveLoginInfor" }, LoginData().GetValueNames());
                host.Click("menuItem18_Click");
                host.Click("menuItem16_Click");
            }
            using (FormHost host = new FormHost(false)) {
                Assert.False(host.Get<MenuItem>("menuItem16").Checked);
                Assert.Empty(host.Get<ComboBox>("UserName").Items);
            }
        }
    }
}
