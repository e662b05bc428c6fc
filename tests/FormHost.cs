/*
 * Drives the real SQLGeneration form: clears saved settings, shows the form, and reaches its
 * private handlers and fields by reflection. A Windows Forms timer ticks every 50 ms on the UI
 * thread, even while a handler waits in a modal box. On each tick it closes every open box with
 * the next queued answer and records the box's caption and text in Boxes. Tests queue answers in
 * the order the boxes will appear, then call handlers, and run one at a time because they share
 * the registry key, startup-folder files, clipboard and ORDERS table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SQLGeneration.Tests {
    /// <summary>
    /// The real main form, created as Main creates it and shown; its handlers and fields are
    /// reached by reflection under the names of src/SQLGeneration.cs. While it lives, every modal
    /// box that opens is recorded and answered from Answers (No/Cancel when none is queued).
    /// </summary>
    sealed class FormHost : IDisposable {
        public readonly SQLGeneration Form;
        public readonly List<string> Boxes = new List<string>();
        public readonly Queue<object> Answers = new Queue<object>();
        /// <summary>
        /// Its ticks run inside whatever message loop is pumping, including a modal box's own loop,
        /// so a blocked handler's box still gets answered.
        /// </summary>
        private readonly Timer closer = new Timer();
        /// <summary>
        /// Set only once WithOrders has created the table, so Dispose drops the table only in that
        /// case.
        /// </summary>
        private bool dropOrders;

        public static string StartDir { get { return Application.StartupPath; } }

        public FormHost(bool clean = true) {
            // Removes settings and files left by an earlier form. Neither call fails when these
            // are absent, as DeleteSubKeyTree is told not to throw.
            if (clean) {
                Registry.LocalMachine.OpenSubKey("Software", true).DeleteSubKeyTree("SQLGeneration", false);
                File.Delete(Path.Combine(StartDir, "KeyWordFile.ini"));
                File.Delete(Path.Combine(StartDir, "$SQLGenerationTemp.sql"));
            }
            Form = new SQLGeneration();
            closer.Interval = 50;
            closer.Tick += AnswerBox;
            closer.Start();
            // DoEvents lets the shown form handle its queued load and paint messages before a test
            // touches it.
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>A file in the temp folder, written in Shift-JIS when lines are given.</summary>
        public static string TempFile(string name, params string[] lines) {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.Delete(path);
            // With no lines, the path names no file, ready for a save dialog to create it.
            if (lines.Length > 0) {
                File.WriteAllLines(path, lines, System.Text.Encoding.GetEncoding("Shift-JIS"));
            }
            return path;
        }

        public object Call(string method, params object[] args) {
            MethodInfo m = typeof(SQLGeneration).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic);
            try {
                return m.Invoke(Form, args);
            } catch (TargetInvocationException e) {
                // Rethrows the handler's own exception with its stack instead of the reflection
                // wrapper; the throw after it is never reached.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Calls an event handler as its control would.</summary>
        public void Click(string handler) {
            Call(handler, Form, EventArgs.Empty);
            // Lets messages the handler posted run, as they would after a real click.
            Application.DoEvents();
        }

        public T Get<T>(string field) {
            return (T)typeof(SQLGeneration).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Set(string field, object value) {
            typeof(SQLGeneration).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        public string Text(string control) {
            return Get<Control>(control).Text;
        }

        public void Type(string control, string text) {
            Get<Control>(control).Text = text;
        }

        public ListBox List { get { return Get<ListBox>("listBoxCommand"); } }

        public void Login() {
            Type("DataBasename", "sqlgen");
            Type("UserName", "sqlgen");
            Type("PasswardName", "sqlgen");
        }

        /// <summary>Types a statement into the SQL box and runs it with 即実行.</summary>
        public void Run(string sql) {
            Type("CommandContent", sql);
            // Goes through Click, so any box the run opens is answered from Answers.
            Click("buttonExeImmediate_Click");
        }

        /// <summary>
        /// Logged in as sqlgen with the success box off and a new table ORDERS; the table is
        /// dropped when the host is disposed, as its creation commits itself.
        /// </summary>
        public static FormHost WithOrders() {
            FormHost host = new FormHost();
            host.Login();
            // "1" hides the success box after each run. The unchecked box keeps run statements out
            // of the list.
            host.Set("NotDisPlayFinshSQLMsgNext", "1");
            host.Get<CheckBox>("checkBoxEXEAndAdd2List").Checked = false;
            host.Run("create table orders (id integer not null, item varchar(20))");
            // Creating the table commits itself, so the table outlives any rollback in a test and
            // must be dropped in Dispose.
            host.dropOrders = true;
            return host;
        }

        /// <summary>Runs a statement as sqlgen on a connection of its own and returns the first value.</summary>
        public static object Sql(string sql) {
            // Uses a connection of its own, so the drop in Dispose works after the form's session
            // is closed.
            using (NpgsqlConnection connection = new NpgsqlConnection("Host=localhost;Username=sqlgen;Password=sqlgen;Database=sqlgen"))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection)) {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public System.Data.DataTable Shown { get { return (System.Data.DataTable)Get<DataGrid>("dataGrid1").DataSource; } }

        public string LastBox { get { return Boxes.Count == 0 ? "" : Boxes[Boxes.Count - 1]; } }

        private void AnswerBox(object sender, EventArgs e) {
            // The list is copied because answering a box closes it, which would change OpenForms
            // during enumeration.
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList()) {
                if (box is SQLGeneration || !box.Visible) {
                    continue;
                }
                // With nothing queued, a box gets No, which for a file dialog means cancel.
                object answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.No;
                // A box with a private owner field is taken as the form of a FileDialog. A string
                // answer is typed as the file name and confirmed; any other answer cancels.
                FieldInfo owner = box.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (owner != null) {
                    FileDialog dialog = (FileDialog)owner.GetValue(box);
                    Boxes.Add(dialog.GetType().Name);
                    if (answer is string) {
                        Inner<ComboBox>(dialog, "fileNameComboBox").Text = (string)answer;
                        Inner<Button>(dialog, "openSaveButton").PerformClick();
                    } else {
                        Inner<Button>(dialog, "cancelButton").PerformClick();
                    }
                } else if (box is MessageBoxWithOption) {
                    // Records the caption and message label. The don't-show-again box is ticked
                    // only for Ignore, and OK is pressed whatever was queued.
                    Boxes.Add(box.Text + ":" + Inner<Label>(box, "WantDisMsg").Text);
                    Inner<CheckBox>(box, "checkBoxNoDisNext").Checked = DialogResult.Ignore.Equals(answer);
                    Inner<Button>(box, "buttonOK").PerformClick();
                } else {
                    Boxes.Add(box.Text + ":" + Inner<string>(box, "msgbox_text"));
                    // Setting DialogResult closes the modal box with that result.
                    box.DialogResult = (DialogResult)answer;
                }
            }
        }

        private static T Inner<T>(object owner, string field) {
            // Private fields of a base class are not returned through the derived type, so the
            // search walks up BaseType. The field must exist somewhere in the chain.
            for (Type type = owner.GetType(); ; type = type.BaseType) {
                FieldInfo found = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (found != null) {
                    return (T)found.GetValue(owner);
                }
            }
        }

        public void Dispose() {
            if (!Form.IsDisposed) {
                Form.Close();
            }
            // The timer stops only after Close, so any box the form opens while closing is still
            // answered.
            closer.Stop();
            closer.Dispose();
            if (dropOrders) {
                Sql("drop table if exists orders");
            }
        }
    }
}
