/*
 * Checks the statement list beside the SQL box: adding and normalising statements, replacing and
 * deleting, moving, marks, clipboard keys, reading and saving files, dropped files and an external
 * editor. The list items and MarkList, an ArrayList holding one bool per item, are compared
 * together so marks can be seen to follow their statements. Files are written and read in
 * Shift-JIS. Prompts and file dialogs are answered through FormHost.Answers in the order they
 * appear.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SQLGeneration.Tests {
    /// <summary>The statement list: adding, editing, moving, marks, files and the external editor.</summary>
    public class ListTests {
        /// <summary>
        /// The same encoding FormHost.TempFile writes with, so 表 survives the round trip.
        /// </summary>
        private static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift-JIS");

        private static string[] Items(FormHost host) {
            return host.List.Items.Cast<string>().ToArray();
        }

        private static bool[] Marks(FormHost host) {
            // MarkList holds boxed bools, one per list item at the same index.
            return host.Get<ArrayList>("MarkList").Cast<bool>().ToArray();
        }

        /// <summary>
        /// Each statement goes through the box and the add button, the way a user would add it.
        /// </summary>
        private static void Add(FormHost host, params string[] statements) {
            foreach (string sql in statements) {
                host.Type("CommandContent", sql);
                host.Click("buttonAdd2List_Click");
            }
        }

        /// <summary>
        /// Clears the selection first, so only the given indices end up selected.
        /// </summary>
        private static void Select(FormHost host, params int[] indices) {
            host.List.ClearSelected();
            foreach (int i in indices) {
                host.List.SetSelected(i, true);
            }
        }

        [Fact]
        public void AddPlacesAfterSelectionAppendsSemicolonAndTurnsDescIntoQuery() {
            using (FormHost host = new FormHost()) {
                // The line breaks and runs of spaces in the first statement fold into single
                // spaces and the trailing space is dropped, giving "select * from a;". "select b;"
                // keeps its single semicolon.
                Add(host, "select *\n\n  from a ", "select b;");
                Select(host, 0);
                // With item 0 selected, the new statement goes right after it and becomes the
                // selected item, and the box is emptied.
                Add(host, "select c");
                Assert.Equal(new[] { "select * from a;", "select c;", "select b;" }, Items(host));
                Assert.Equal(1, host.List.SelectedIndex);
                Assert.Equal("", host.Text("CommandContent"));
                host.Get<ComboBox>("comboBoxCommand").SelectedIndex = 1;
                host.List.ClearSelected();
                // In desc mode with nothing selected, the statement is appended as item 3 and
                // turned into the user_tab_columns query, with its quote doubled to 'it''s'. A
                // message box beginning as asserted below reports this.
                Add(host, "desc it's");
                Assert.StartsWith("メッセージ:descコマンドは", host.LastBox);
                Assert.Equal("select column_name as \"名前\" , nullable as \"NULL?\"  , data_type || '(' || data_length || ')'  as \"型\" From user_tab_columns where table_name='it''s';", Items(host)[3]);
                Assert.Equal(4, Marks(host).Length);
            }
        }

        [Fact]
        public void EditSettingReplacesCopiesAndDeletes() {
            using (FormHost host = new FormHost()) {
                host.Type("CommandContent", "select x");
                // With nothing selected in the list, setting the box text into it only shows an
                // error.
                host.Click("SetToTextBox_Click");
                Assert.StartsWith("エラーメッセージ:ListBoxで変更したいコマンドを選択してから", host.LastBox);
                Add(host, "select a", "select b", "select c");
                Select(host, 1);
                host.Call("MarkCurrentLine_Click", host.Form, EventArgs.Empty);
                host.Type("CommandContent", "select B2");
                // Replacing item 1 appends the semicolon and keeps the mark the item had.
                host.Click("SetToTextBox_Click");
                Assert.Equal(new[] { "select a;", "select B2;", "select c;" }, Items(host));
                Assert.Equal(new[] { false, true, false }, Marks(host));
                Select(host, 2);
                // buttonEdit copies the selected item, semicolon included, into the box.
                host.Click("buttonEdit_Click");
                Assert.Equal("select c;", host.Text("CommandContent"));
                Select(host, 0, 2);
                // Delete removes both selected items and their marks, leaving the marked "select
                // B2;".
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.Delete));
                Assert.Equal(new[] { "select B2;" }, Items(host));
                Assert.Equal(new[] { true }, Marks(host));
            }
        }

        [Fact]
        public void MovesKeepMarksWithTheirItems() {
            using (FormHost host = new FormHost()) {
                Add(host, "a", "b", "c");
                Select(host, 0, 1);
                // Moving needs exactly one selected item; two give an error.
                host.Click("buttonListitemDown_Click");
                Assert.Equal("エラーメッセージ:移動したいSQL文１つを選択して下さい", host.LastBox);
                Select(host, 0);
                host.Call("MarkCurrentLine_Click", host.Form, EventArgs.Empty);
                host.Click("buttonListitemDown_Click");
                host.Click("buttonListitemDown_Click");
                // The marked "a" goes from 0 to 1 to 2; the third press, at the bottom, changes
                // nothing.
                host.Click("buttonListitemDown_Click");
                Assert.Equal(new[] { "b;", "c;", "a;" }, Items(host));
                Assert.Equal(new[] { false, false, true }, Marks(host));
                // Up swaps it back to index 1, its mark moves with it, and the selection follows.
                host.Click("buttonListItemUp_Click");
                Assert.Equal(new[] { "b;", "a;", "c;" }, Items(host));
                Assert.Equal(new[] { false, true, false }, Marks(host));
                Assert.Equal(1, host.List.SelectedIndex);
            }
        }

        [Fact]
        public void CopyAndSelectAllWithKeys() {
            using (FormHost host = new FormHost()) {
                Add(host, "a", "b", "c");
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.Control | Keys.A));
                Assert.Equal(3, host.List.SelectedIndices.Count);
                Select(host, 0, 2);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.Control | Keys.C));
                // Each selected item is copied in list order, followed by "\n". Ctrl+Insert copies
                // the same way.
                Assert.Equal("a;\nc;\n", Clipboard.GetText());
                Select(host, 1);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.Control | Keys.Insert));
                Assert.Equal("b;\n", Clipboard.GetText());
            }
        }

        [Fact]
        public void MarksAreSetClearedAndJumpedTo() {
            using (FormHost host = new FormHost()) {
                Add(host, "a", "b", "c", "d", "e");
                Select(host, 1, 3);
                host.Call("MarkCurrentLine_Click", host.Form, EventArgs.Empty);
                Select(host, 4);
                // Marking index 4 and then unmarking it leaves only 1 and 3 marked, with 4 still
                // selected.
                host.Call("MarkCurrentLine_Click", host.Form, EventArgs.Empty);
                host.Call("UnMarkCurrentLine_Click", host.Form, EventArgs.Empty);
                Assert.Equal(new[] { false, true, false, true, false }, Marks(host));
                // F6 jumps to the nearest mark above the selection: from 4 to 3, then to 1, then
                // stays at 1 without wrapping. F7 goes downward from 1 to 3 and then stays there.
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.F6));
                Assert.Equal(3, host.List.SelectedIndex);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.F6));
                Assert.Equal(1, host.List.SelectedIndex);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.F6));
                Assert.Equal(1, host.List.SelectedIndex);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.F7));
                Assert.Equal(3, host.List.SelectedIndex);
                host.Call("listBoxCommand_KeyDown", host.Form, new KeyEventArgs(Keys.F7));
                Assert.Equal(3, host.List.SelectedIndex);
                host.List.ClearSelected();
                // With nothing selected, menuItem19 lands on index 1, the first marked item.
                host.Call("menuItem19_Click", host.Form, EventArgs.Empty);
                Assert.Equal(1, host.List.SelectedIndex);
                host.Call("ClearAllMark_Click", host.Form, EventArgs.Empty);
                Assert.DoesNotContain(true, Marks(host));
            }
        }

        [Fact]
        public void FilesAreReadJoiningLinesUpToSemicolonAndSavedInShiftJis() {
            // The source holds a statement over two lines, an empty line, a one-line statement and
            // a last line with no semicolon.
            string source = FormHost.TempFile("open.sql", "select *", "  from 表 ;", "", "commit;", "trailing");
            string saved = FormHost.TempFile("saved.sql");
            using (FormHost host = new FormHost()) {
                Add(host, "select 0");
                // The edited list makes open ask to save first. Yes leads to the save dialog,
                // which is cancelled, and the open dialog then gets the source path; the open goes
                // on after the cancelled save.
                host.Answers.Enqueue(DialogResult.Yes);
                host.Answers.Enqueue(DialogResult.Cancel);
                host.Answers.Enqueue(source);
                host.Click("menuItem2_Click");
                Assert.Equal(new[] { "メッセージ:編集したSQLを保存しますか", "SaveFileDialog", "OpenFileDialog" }, host.Boxes);
                // Lines are joined, each with a leading space, until one ends in ";". The empty
                // line adds nothing, the unterminated last line is dropped, and the file's
                // statements replace "select 0;".
                Assert.Equal(new[] { " select * from 表 ;", " commit;" }, Items(host));
                Assert.Equal(source, host.Text("SqlFileName"));
                host.Answers.Enqueue(source);
                // menuItem10 reads the same file and appends its two statements, and MarkList
                // grows to match.
                host.Click("menuItem10_Click");
                Assert.Equal(4, Items(host).Length);
                Assert.Equal(4, Marks(host).Length);
                host.Answers.Enqueue(saved);
                // Save-as writes one line per item and makes saved the current file. menuItem3
                // below therefore saves there without a dialog: four items plus "select 1;" give
                // five lines.
                host.Click("menuItem4_Click");
                Assert.Equal(Items(host), File.ReadAllLines(saved, ShiftJis));
                Assert.Equal(saved, host.Text("SqlFileName"));
                Add(host, "select 1");
                host.Click("menuItem3_Click");
                Assert.Equal(5, File.ReadAllLines(saved, ShiftJis).Length);
                Add(host, "select 2");
                host.Answers.Enqueue(DialogResult.Cancel);
                // Cancel on the save question stops the open, so all six items stay.
                host.Click("menuItem2_Click");
                Assert.Equal("メッセージ:編集したSQLを保存しますか", host.LastBox);
                Assert.Equal(6, Items(host).Length);
            }
        }

        [Fact]
        public void DroppedFilesAddOneItemPerLine() {
            string dropped = FormHost.TempFile("dropped.sql", "select 1 from 表;", "commit;");
            using (FormHost host = new FormHost()) {
                // The same file is dropped twice. Each line becomes one item as it stands, without
                // the joining and leading space that open adds.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { dropped, dropped });
                host.Call("listBoxCommand_DragDrop", host.Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "select 1 from 表;", "commit;", "select 1 from 表;", "commit;" }, Items(host));
                Assert.Equal(4, Marks(host).Length);
                Assert.Equal(dropped, host.Text("SqlFileName"));
            }
            using (FormHost host = new FormHost()) {
                Add(host, "select 0");
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { dropped });
                host.Call("listBoxCommand_DragDrop", host.Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                // When the list already held an item, the drop marks the list edited and the file
                // name box stays empty.
                Assert.True(host.Get<bool>("HasBeenEdited"));
                Assert.Equal("", host.Text("SqlFileName"));
            }
        }

        [Fact]
        public void ExternalEditorEditsTheTempFileAndListReloads() {
            // A shell script that writes the path it was given to that path plus ".arg", waits a
            // second, then appends a statement to the file.
            string editor = FormHost.TempFile("editor.exe", "#!/bin/sh", "echo \"$1\" > \"$1.arg\"", "sleep 1", "echo 'select 2 from dual;' >> \"$1\"");
            Process.Start("chmod", "+x " + editor).WaitForExit();
            // The folder name contains a space, so the .arg check shows the temp path reached the
            // editor as one argument.
            string startDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "start dir")).FullName;
            string temp = Path.Combine(startDir, "$SQLGenerationTemp.sql");
            // Removes a .arg file left by an earlier run, so the check reads this run's file.
            File.Delete(temp + ".arg");
            using (FormHost host = new FormHost()) {
                Add(host, "select 1 from dual");
                host.Call("menuItemClickEditByEditor", host.Form, EventArgs.Empty);
                // No editor is set yet, so editing only shows an error.
                Assert.StartsWith("エラーメッセージ:", host.LastBox);
                host.Set("StartDir", startDir);
                host.Answers.Enqueue(editor);
                host.Click("menuItemSetEditor_Click");
                // Yes is queued for the reload question asked once the editor exits.
                host.Answers.Enqueue(DialogResult.Yes);
                host.Call("menuItemClickEditByEditor", host.Form, EventArgs.Empty);
                Assert.True(host.Get<bool>("EditingFlag"));
                // Polls up to 100 times at 100 ms, about 10 seconds, pumping messages so the form
                // can see the editor finish and clear EditingFlag.
                for (int i = 0; i < 100 && host.Get<bool>("EditingFlag"); i++) {
                    System.Threading.Thread.Sleep(100);
                    Application.DoEvents();
                }
                Assert.Equal(temp, File.ReadAllText(temp + ".arg").Trim());
                Assert.Equal("メッセージ:SQL一覧が外部Editorで更新しました。再Loadしますか", host.LastBox);
                // The reloaded list follows the same joining as opening a file: a leading space
                // before each statement.
                Assert.Equal(new[] { " select 1 from dual;", " select 2 from dual;" }, Items(host));
            }
        }
    }
}
