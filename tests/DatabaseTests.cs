/*
 * Runs the form's database jobs against a live PostgreSQL database named sqlgen, reached through
 * the OleDb classes, which hand each statement to Npgsql under a savepoint. Most tests start from
 * FormHost.WithOrders, which logs in and creates an empty ORDERS table that is dropped again on
 * dispose. They then type statements and press the run button, reading results from the grid, the
 * recorded message boxes and private fields such as NeedCommitFlag and Isconnecting. Answers
 * queued before a step decide how that step's prompts are closed.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>Jobs that go through the database stand-in (stubs/), logged in as sqlgen.</summary>
    public class DatabaseTests {
        [Fact]
        public void TableListFillsTablesAndDictionaryViews() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Click("buttonGetTableList_Click");
                // Table names are expected in upper case, so the orders table created in lower
                // case appears as ORDERS.
                Assert.Contains("ORDERS", host.Get<ComboBox>("TableNameList").Items.Cast<string>());
                // The dictionary list is fixed: exactly these four views, in this order.
                Assert.Equal(new[] { "ALL_TAB_COLUMNS", "ALL_TABLES", "ALL_VIEWS", "USER_TAB_COLUMNS" },
                    host.Get<ComboBox>("comboBoxDictionary").Items.Cast<string>().ToArray());
            }
        }

        [Fact]
        public void EmptyLoginFieldShowsErrorAndRunsNoQuery() {
            using (FormHost host = new FormHost()) {
                // The password field is left empty. Each of the three run buttons must stop at the
                // same error box before any connection is made, so Isconnecting stays false.
                host.Type("UserName", "sqlgen");
                host.Type("DataBasename", "sqlgen");
                foreach (string handler in new[] { "buttonGetTableList_Click", "buttonExeImmediate_Click", "buttonEXESQL_Click" }) {
                    host.Click(handler);
                    Assert.Equal("エラーメッセージ:UserIDかDataBase名かPasswardを入力していません", host.LastBox);
                }
                Assert.False(host.Get<bool>("Isconnecting"));
            }
        }

        [Fact]
        public void ChoosingTableOrDictionaryViewListsItsColumns() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Click("buttonGetTableList_Click");
                ComboBox columns = host.Get<ComboBox>("comboBoxDataList");
                host.Get<ComboBox>("TableNameList").SelectedItem = "ORDERS";
                // Columns come in table order and in upper case.
                Assert.Equal(new[] { "ID", "ITEM" }, columns.Items.Cast<string>().ToArray());
                host.Get<CheckBox>("checkBoxColumnSort").Checked = true;
                // With column sorting on, picking a dictionary view lists its columns sorted. It
                // also clears the table name text, so only one source is chosen at a time.
                host.Get<ComboBox>("comboBoxDictionary").SelectedItem = "ALL_TABLES";
                Assert.Equal(new[] { "OWNER", "TABLE_NAME" }, columns.Items.Cast<string>().ToArray());
                Assert.Equal("", host.Text("TableNameList"));
                host.Type("TableNameList", "ORDERS");
                // Pressing Enter in the table name box loads the typed table's columns without
                // picking from the list.
                host.Call("TableNameList_KeyUp", host.Form, new KeyEventArgs(Keys.Enter));
                Assert.Equal(new[] { "ID", "ITEM" }, columns.Items.Cast<string>().ToArray());
            }
        }

        [Fact]
        public void RunNowShowsRowsKeepsHistoryAndAddsToList() {
            using (FormHost host = FormHost.WithOrders()) {
                // "0" lets the success box appear. The queued Ignore ticks that box's
                // don't-show-again check in AnswerBox, and the form stores this as "1". The later
                // select therefore shows no box, and Boxes holds exactly one entry.
                host.Set("NotDisPlayFinshSQLMsgNext", "0");
                host.Get<CheckBox>("checkBoxEXEAndAdd2List").Checked = true;
                host.Answers.Enqueue(DialogResult.Ignore);
                host.Run("insert into orders values (1, 'pen')");
                Assert.Equal("メッセージ:SQL文正常に実行しました", host.LastBox);
                Assert.Equal("1", host.Get<string>("NotDisPlayFinshSQLMsgNext"));
                Assert.True(host.Get<bool>("NeedCommitFlag"));
                host.Run("select item from orders");
                Assert.Equal("pen", host.Shown.Rows[0]["item"]);
                // The history combo is expected to hold only the select. The list, with
                // checkBoxEXEAndAdd2List on, gets both statements with a semicolon appended.
                Assert.Equal(new[] { "select item from orders" }, host.Get<ComboBox>("comboBoxProcessed").Items.Cast<string>().ToArray());
                Assert.Equal(new[] { "insert into orders values (1, 'pen');", "select item from orders;" }, host.List.Items.Cast<string>().ToArray());
                Assert.Single(host.Boxes);
            }
        }

        [Fact]
        public void BadStatementShowsServerReasonAndSessionGoesOn() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Run("insert into orders values (1, 'pen')");
                host.Run("selec * from orders");
                // The box echoes the failing command and then gives the server's reason.
                Assert.StartsWith("エラーメッセージ:ｺﾏﾝﾄﾞ:selec * from orders\n原因:", host.LastBox);
                // In the message, the echoed command starts at index 15, so index 30 falls inside
                // its word "orders". Any "selec" found after that point must come from the
                // server's reason.
                Assert.Contains("selec", host.LastBox.Substring(30));
                // The failed statement was undone alone under its savepoint, so the earlier insert
                // is still there. count(*) is a bigint and reads 1L.
                host.Run("select count(*) from orders");
                Assert.Equal(1L, host.Shown.Rows[0][0]);
            }
        }

        [Fact]
        public void CommitAndRollbackEndTheTransaction() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Run("insert into orders values (1, 'pen')");
                // Typed commit and ROLLBACK end the transaction whatever their letter case and
                // clear NeedCommitFlag. Rolling back the second insert leaves one row.
                host.Run("commit");
                Assert.False(host.Get<bool>("NeedCommitFlag"));
                host.Run("insert into orders values (2, 'ink')");
                host.Run("ROLLBACK");
                Assert.False(host.Get<bool>("NeedCommitFlag"));
                host.Run("select id from orders");
                Assert.Equal(1, host.Shown.Rows.Count);
            }
        }

        [Fact]
        public void DdlCommitsItselfSoRollbackKeepsTheTable() {
            using (FormHost host = FormHost.WithOrders()) {
                // The create table in WithOrders committed itself, so this rollback removes only
                // the insert: the table still exists and holds no rows.
                host.Run("insert into orders values (1, 'pen')");
                host.Run("rollback");
                host.Run("select count(*) from orders");
                Assert.Equal(0L, host.Shown.Rows[0][0]);
            }
        }

        [Fact]
        public void DescRunsTheColumnQuery() {
            using (FormHost host = FormHost.WithOrders()) {
                // The alter is DDL, so it also commits itself before desc reads the column list.
                host.Run("alter table orders add price numeric(8,2)");
                host.Get<ComboBox>("comboBoxCommand").SelectedIndex = 1;
                host.Run("desc orders");
                DataTable columns = host.Shown;
                // desc becomes the user_tab_columns query seen in ListTests, so the grid's columns
                // carry its aliases. The type shows data_length in brackets, so PRICE reads
                // NUMERIC(22) rather than the declared 8,2.
                Assert.Equal(new[] { "名前", "NULL?", "型" }, columns.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
                Assert.Equal(new object[] { "ID", "N", "INTEGER(4)" }, columns.Rows[0].ItemArray);
                Assert.Equal(new object[] { "ITEM", "Y", "CHARACTER VARYING(20)" }, columns.Rows[1].ItemArray);
                Assert.Equal(new object[] { "PRICE", "Y", "NUMERIC(22)" }, columns.Rows[2].ItemArray);
            }
        }

        [Fact]
        public void SelectedListItemsRunInOrderAndStopAtFirstFailure() {
            using (FormHost host = FormHost.WithOrders()) {
                // With nothing selected in the list, the button only shows an error.
                host.Click("buttonEXESQL_Click");
                Assert.Equal("エラーメッセージ:実行命令を選択して下さい", host.LastBox);
                host.List.Items.AddRange(new object[] { "insert into orders values (1, 'pen');", "insert into orders values (2, 'ink');", "insert into nothing values (3);", "insert into orders values (4, 'cap');" });
                // MarkList holds one flag per list item and must grow with the list, as it does
                // when the form adds items itself.
                host.Get<System.Collections.ArrayList>("MarkList").AddRange(new[] { false, false, false, false });
                for (int i = 0; i < 4; i++) {
                    host.List.SetSelected(i, true);
                }
                host.Click("buttonEXESQL_Click");
                // The third statement fails and the run stops there. Two of four statements done
                // gives a progress value of 50, and the fourth insert is never run.
                Assert.StartsWith("エラーメッセージ:ｺﾏﾝﾄﾞ:insert into nothing values (3)\n原因:", host.LastBox);
                Assert.Equal(50, host.Get<ProgressBar>("progressBarSQLExe").Value);
                host.Run("select id from orders order by id");
                // The id column is integer, so its values come back as int and compare equal to
                // plain 1 and 2.
                Assert.Equal(new object[] { 1, 2 }, host.Shown.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            }
        }

        [Fact]
        public void ConnectAndDisconnectMenuItemsOpenAndCloseTheSession() {
            using (FormHost host = FormHost.WithOrders()) {
                MenuItem[] items = host.Get<MenuItem>("menuItem14").MenuItems.Cast<MenuItem>().ToArray();
                MenuItem connect = items.Single(m => m.Text == "接続(&C)");
                MenuItem disconnect = items.Single(m => m.Text == "切断(&X)");
                host.Run("insert into orders values (1, 'pen')");
                host.Run("commit");
                host.Run("insert into orders values (2, 'ink')");
                // The second insert is still uncommitted, so disconnecting asks whether to commit.
                // No rolls it back, so after reconnecting only the committed row is found.
                host.Answers.Enqueue(DialogResult.No);
                disconnect.PerformClick();
                Assert.Equal("メッセージ:DB変更しましたが、Commitしますか", host.LastBox);
                Assert.False(host.Get<bool>("Isconnecting"));
                Assert.False(host.Get<bool>("NeedCommitFlag"));
                connect.PerformClick();
                Assert.True(host.Get<bool>("Isconnecting"));
                host.Run("select id from orders");
                Assert.Equal(1, host.Shown.Rows.Count);
            }
        }

        [Fact]
        public void AnotherLoginAsksBeforeReconnecting() {
            using (FormHost host = FormHost.WithOrders()) {
                host.Run("insert into orders values (1, 'pen')");
                // Changing the database field makes the next run ask to reconnect first. Cancel
                // keeps the old session and its pending insert, so NeedCommitFlag stays true.
                host.Type("DataBasename", "postgres");
                host.Answers.Enqueue(DialogResult.Cancel);
                host.Run("select 1");
                Assert.Equal("メッセージ:セッションを接続し直してもいいですか", host.LastBox);
                Assert.True(host.Get<bool>("NeedCommitFlag"));
                // OK agrees to reconnect, and No declines to commit the pending insert. The select
                // then runs on the postgres database, and the flag is cleared.
                host.Answers.Enqueue(DialogResult.OK);
                host.Answers.Enqueue(DialogResult.No);
                host.Run("select current_database()");
                Assert.Equal("メッセージ:DB変更しましたが、Commitしますか", host.LastBox);
                Assert.Equal("postgres", host.Shown.Rows[0][0]);
                Assert.False(host.Get<bool>("NeedCommitFlag"));
            }
        }
    }
}
