/*
 * Checks what happens to query results in the main form: the history combo of earlier tables, CSV
 * and XML export, clipboard copy from the grid, and where the grid cursor lands after a rerun.
 * Each test builds its rows with WithRows and then reads the shown table, the grid, the clipboard
 * or the written file. File names for save and open dialogs are queued on Answers before the click
 * that raises them.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>Query results: history, CSV, copy, XML and the cursor position.</summary>
    public class ResultTests {
        private const string Rows = "select id, item from orders order by id";

        /// <summary>
        /// Leaves two rows in orders and shows them ordered by id, so row 0 is (1, pen) and row 1
        /// is (2, ink).
        /// </summary>
        private static FormHost WithRows() {
            FormHost host = FormHost.WithOrders();
            host.Run("insert into orders values (1, 'pen')");
            host.Run("insert into orders values (2, 'ink')");
            host.Run(Rows);
            return host;
        }

        [Fact]
        public void HistoryShowsEarlierResultsWithoutQueryAndClears() {
            using (FormHost host = WithRows()) {
                // Keeps a reference to the first result table, so the test can later check that
                // the history shows this same object.
                DataTable first = host.Shown;
                host.Run("select count(*) from orders");
                host.Run("delete from orders");
                ComboBox history = host.Get<ComboBox>("comboBoxProcessed");
                history.SelectedIndex = 0;
                // Choosing history entry 0 must show the kept table itself, still with 2 rows
                // although orders has since been emptied, so the query is not run again; the grid
                // caption shows the query that produced the table.
                Assert.Same(first, host.Shown);
                Assert.Equal(2, host.Shown.Rows.Count);
                Assert.Equal(Rows, host.Get<DataGrid>("dataGrid1").CaptionText);
                host.Click("buttonClearHistory_Click");
                Assert.Empty(history.Items);
                // Clearing the history also empties the rows of the kept table, not only the
                // combo.
                Assert.Equal(0, first.Rows.Count);
            }
        }

        [Fact]
        public void CsvHoldsStatementHeaderAndRows() {
            string csv = FormHost.TempFile("result.csv");
            using (FormHost host = WithRows()) {
                host.Answers.Enqueue(csv);
                host.Click("menuItem9_Click");
            }
            // Read as Shift-JIS: the statement comes first, then the header, where each column
            // name ends with a comma, then the rows, where the values are only joined by commas.
            Assert.Equal(new[] { Rows, "id,item,", "1,pen", "2,ink" }, File.ReadAllLines(csv, Encoding.GetEncoding("Shift-JIS")));
        }

        [Fact]
        public void GridCopyTakesSelectedRowsOrTheCurrentCellValue() {
            using (FormHost host = WithRows()) {
                DataGrid grid = host.Get<DataGrid>("dataGrid1");
                grid.Select(1);
                // A right click after selecting row 1 comes before the copy, and Ctrl+C then
                // copies the header and the selected row joined by a newline.
                host.Call("dataGrid1_MouseDown", host.Form, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                host.Call("dataGrid1_KeyUp", host.Form, new KeyEventArgs(Keys.Control | Keys.C));
                Assert.Equal("id,item,\n2,ink", Clipboard.GetText());
                grid.UnSelect(1);
                grid.CurrentCell = new DataGridCell(1, 1);
                // With no row selected, Ctrl+Insert copies only the value of the current cell (1,
                // 1), which is ink.
                host.Call("dataGrid1_KeyUp", host.Form, new KeyEventArgs(Keys.Control | Keys.Insert));
                Assert.Equal("ink", Clipboard.GetText());
            }
        }

        [Fact]
        public void ResultsAreWrittenToAndReadFromXml() {
            string xml = FormHost.TempFile("result.xml");
            using (FormHost host = new FormHost()) {
                host.Click("menuItemWrite2XML_Click");
                // Writing with nothing loaded must show the error box instead of asking for a
                // file.
                Assert.Equal("エラーメッセージ:DataSetに何もありません", host.LastBox);
            }
            using (FormHost host = WithRows()) {
                host.Answers.Enqueue(xml);
                host.Click("menuItemWrite2XML_Click");
            }
            using (FormHost host = new FormHost()) {
                host.Answers.Enqueue(xml);
                host.Click("menuItemReadXML2Grid_Click");
                Assert.Equal(Rows, host.Get<DataGrid>("dataGrid1").CaptionText);
                Assert.Single(host.Get<ComboBox>("comboBoxProcessed").Items);
                // After the read, the values come back as strings, so id 2 is "2".
                Assert.Equal(new object[] { "2", "ink" }, host.Shown.Rows[1].ItemArray);
            }
        }

        [Fact]
        public void RerunKeepsCursorOnlyWhenRestoreIsOn() {
            using (FormHost host = WithRows()) {
                DataGrid grid = host.Get<DataGrid>("dataGrid1");
                grid.CurrentCell = new DataGridCell(1, 1);
                host.Run(Rows);
                // Before the toggle, a rerun of the same query puts the cursor back on cell (1,
                // 1).
                Assert.Equal(new DataGridCell(1, 1), grid.CurrentCell);
                Assert.Equal(2, host.Shown.Rows.Count);
                host.Click("menuItemRecoverCursor_Click");
                host.Run(Rows);
                // After the toggle click, the rerun leaves the cursor at (0, 0).
                Assert.Equal(new DataGridCell(0, 0), grid.CurrentCell);
            }
        }
    }
}
