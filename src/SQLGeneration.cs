/*
 * Provides a single Windows Forms window for composing SQL text, keeping a list of statements,
 * running them over one OLE DB connection and showing query results in a grid. Statements are
 * built in the CommandContent box from picker controls, then added to listBoxCommand, whose items
 * MarkList mirrors index by index with a mark flag. Running a statement goes through
 * ConnectSession, which keeps one shared connection open with a live transaction, and then
 * EXESQL_Command2, which stores each query result in getDatads as a table named by its SQL text.
 * Login history, options and the editor path persist in the registry. The list is written to a
 * temp file for the external editor and for reload on the next start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Win32;
using System.IO;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

using System.Drawing.Printing;

namespace SQLGeneration {
    public class SQLGeneration : System.Windows.Forms.Form {
        private System.Drawing.Printing.PageSettings m_PageSetting;
        /// <summary>
        /// Path of the list to restore at startup. ReadSetting sets it only when auto-read is on;
        /// otherwise it stays null.
        /// </summary>
        private string AutoReadFilename;
        /// <summary>
        /// The external editor process started by menuItemClickEditByEditor; TimeOut polls its
        /// HasExited each timer tick.
        /// </summary>
        private System.Diagnostics.Process newProcess;
        /// <summary>
        /// File handed to the editor. TimeOut reloads from it only when it equals the fixed temp
        /// path under StartDir.
        /// </summary>
        private string EditingFileName;
        /// <summary>
        /// Write time of the temp file taken just before the editor starts. A different time after
        /// the editor exits means the file was saved there.
        /// </summary>
        private System.DateTime EditingFilelastWritetime;
        /// <summary>
        /// One bool per listBoxCommand item at the same index, true when that line is marked. Every
        /// insert, removal, move and clear of list items has to do the same here, or marks shift
        /// onto other lines. The 1000 is only the starting capacity, not a limit.
        /// </summary>
        private ArrayList MarkList = new ArrayList(1000);
        #region codes for initialization
        /// <summary>
        /// Path the list is saved to by Save. Empty means no file yet, so saving has to go through
        /// the Save As dialog.
        /// </summary>
        string Filename = "";
        // Database name history
        int DBNameNumAtReg = 0;
        // Maximum Database/Username/Password history
        int USERNAMEHISNUM = 50;
        /// <summary>
        /// 1 saves login history to the registry on close and 0 does not. menuItem16_Click toggles
        /// it and SaveSetting reads it.
        /// </summary>
        int LoginInforSave = 1;
        /// <summary>
        /// Passwords in the same order as UserName.Items and DataBasename.Items, so index i of all
        /// three lists forms one login. SetUserHis, menuItem17_Click and menuItem18_Click change
        /// all three together to keep them aligned.
        /// </summary>
        ArrayList PassWordHis = new ArrayList();
        /// <summary>
        /// Builds the form, loads registry settings, merges keywords from KeyWordFile.ini and, when
        /// auto-read is on, fills the list from the saved file, in that order.
        /// </summary>
        public SQLGeneration() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_PageSetting = new PageSettings();
            // Margins are in hundredths of an inch, so 59 is about 0.59 inch on the left, right
            // and top, and 78 about 0.78 inch at the bottom.
            int lmargin = 59;
            int tmargin = 78;
            m_PageSetting.Margins = new Margins(lmargin, lmargin, lmargin, tmargin);
            // Matches the initial command type, data search, whose command list holds only Select.
            comboBoxCommandList.Items.Add("Select");
            comboBoxCommandList.Text = "Select";

            // Runs before the keyword file and auto-read below, because it sets
            // menuItemAutoRead.Checked and AutoReadFilename, which the auto-read step tests.
            ReadSetting();

            //カレントディレクトリの取得
            StartDir = Application.StartupPath;
            // Keywords are stored one per line in Shift-JIS next to the executable.
            // SQLGeneration_Closed rewrites this file with the current keyword items.
            string KeyWordFile = StartDir+"\\KeyWordFile.ini";
            FileInfo fl = new FileInfo(KeyWordFile);
            if (fl.Exists) {
                System.IO.StreamReader SR = new System.IO.StreamReader(KeyWordFile, Encoding.GetEncoding("Shift-JIS")); 
                string ReadData;
                while ((ReadData=SR.ReadLine())!=null) {
                    // Skips lines already present, such as the built-in keywords the designer
                    // adds, so repeated starts don't duplicate entries; FindStringExact compares
                    // without regard to case.
                    if (comboBoxKeyWord.FindStringExact(ReadData)==-1) {
                        comboBoxKeyWord.Items.Add(ReadData);
                    }
                }
                SR.Close();
            }

            // AutoReadFilename is only set by ReadSetting when the AutoRead value is "true", so
            // with auto-read off the field stays null and this test is never reached with it.
            if (menuItemAutoRead.Checked == true && AutoReadFilename != "") {
                try {
                    FileInfo fn = new FileInfo(AutoReadFilename);
                    if (fn.Exists == true) {
                        try {
                            // Each line becomes one list item as written, without the joining on
                            // ";" that ReadSqlToList does. The temp file is written one item per
                            // line, so the round trip keeps the items as they were.
                            System.IO.StreamReader sr = new System.IO.StreamReader(AutoReadFilename, Encoding.GetEncoding("Shift-JIS")); 

                            string readdata;
                            while ((readdata = sr.ReadLine()) != null) {
                                int index = listBoxCommand.Items.Add(readdata);
                                // Keeps MarkList the same length as the list; restored lines start
                                // unmarked.
                                MarkList.Add(false);
                                // Widens the horizontal scroll range when this line is longer than
                                // any line before it.
                                SetHorizontalExtentSize(index);
                            }
                            sr.Close();
                        } catch (System.IO.IOException er) {
                            // A read failure is reported, and the lines already added stay in the
                            // list.
                            MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } catch (System.ArgumentNullException er) {
                            MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                } catch (System.ArgumentNullException er) {
                    // These come from building the FileInfo for the stored path; the message is
                    // shown and startup continues with the list as it is.
                    MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } catch (System.UnauthorizedAccessException er) {
                    MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } catch (System.IO.PathTooLongException er) {
                    MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } catch (System.NotSupportedException er) {
                    MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the tooltip and the timer,
        /// along with the form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		

        
        // Select execution count
        int FinishSelectCommand = 0;

        /// <summary>
        /// Holds one DataTable per distinct SELECT text that has run, named by that text, and
        /// comboBoxProcessed lists those names. buttonClearHistory_Click replaces it with a new
        /// DataSet.
        /// </summary>
        DataSet getDatads = new DataSet();
        // get Resut Table name
        string CurrentDisplaytable = "";
        // Fag for SQL message skip
        string NotDisPlayFinshSQLMsgNext = "0";
        /// <summary>
        /// Uses the same "0"/"1" string scheme as NotDisPlayFinshSQLMsgNext: "1" hides the notice
        /// that a desc command was turned into a query. It is stored in the registry as a string.
        /// </summary>
        string NotDisPlayAddSqlPlusCommandMsgNext = "0";
        /// <summary>
        /// True while the command type is the desc command. It gates the rewrite of "desc NAME"
        /// into a dictionary query and makes table and dictionary names go in without From or Set.
        /// </summary>
        bool ExeSqlPlus = false;
        /// <summary>
        /// True from the first successful open until menuItemCutConnection_Click closes the
        /// connection. ConnectSession opens a connection only while it is false.
        /// </summary>
        bool Isconnecting = false;
        /// <summary>
        /// Set after an update, delete, insert into or merge into has run, and cleared by commit or
        /// rollback. While set, a reconnect or disconnect first asks whether to commit.
        /// </summary>
        bool NeedCommitFlag = false;
        /// <summary>
        /// Editor program path from the registry or the Set Editor dialog. Empty falls back to
        /// NOTEPAD.EXE when editing starts.
        /// </summary>
        string EditorEXE = "";
        // Specity Editor state
        bool EditingFlag = false;
        /// <summary>
        /// Application startup folder, which holds the keyword file and the temp list file.
        /// </summary>
        string StartDir = "";
        /// <summary>
        /// True when the list differs from what was last saved to or loaded from Filename. It
        /// drives the save prompts on open and on close.
        /// </summary>
        bool HasBeenEdited = false;
        /// <summary>
        /// One connection, command and adapter serve the queries. The command carries the
        /// connection's current transaction, so statements run inside it until a commit or
        /// rollback.
        /// </summary>
        OleDbConnection cnOra = new OleDbConnection();
        OleDbCommand cmdPerson = new OleDbCommand();
        OleDbDataAdapter daPerson = new OleDbDataAdapter();
        /// <summary>
        /// Connection string of the open session. ConnectSession compares it with a freshly built
        /// string to tell whether the login fields changed.
        /// </summary>
        string lastConnectDBstring="";
        #endregion
        private System.Windows.Forms.ComboBox comboBoxCommand;
        private System.Windows.Forms.ListBox listBoxCommand;
        private System.Windows.Forms.ComboBox comboBoxCommandList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxDataList;
        private System.Windows.Forms.TextBox CommandContent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox TableNameList;
        private System.Windows.Forms.Button SetToTextBox;
        private System.Windows.Forms.ComboBox comboBoxFunction;
        private System.Windows.Forms.Button buttonCommandAdd;
        private System.Windows.Forms.Button buttonFunADD;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ComboBox comboBoxKeyWord;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonAdd2List;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxProcessed;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.Button buttonGetTableList;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.TextBox SqlFileName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonClearHistory;
        private System.Windows.Forms.Button buttonExeImmediate;
        private System.Windows.Forms.CheckBox checkBoxEXEAndAdd2List;
        private System.Windows.Forms.GroupBox groupBoxResult;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.ContextMenu contextMenuListCopy;
        private System.Windows.Forms.MenuItem menuItemListCopy;
        private System.Windows.Forms.MenuItem menuItemListAllSel;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menuItemEditByEditor;
        private System.Windows.Forms.MenuItem menuItemSetEditor;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.MenuItem menuItemHighLevel;
        private System.Windows.Forms.MenuItem menuItemAutoSave;
        private System.Windows.Forms.MenuItem menuItemAutoRead;
        private System.Windows.Forms.MenuItem menuItemReadXML2Grid;
        private System.Windows.Forms.MenuItem menuItemWrite2XML;
        private System.Windows.Forms.Label labelCommandState;
        private System.Windows.Forms.Button buttonListItemUp;
        private System.Windows.Forms.Button buttonListitemDown;
        private System.Windows.Forms.MenuItem menuItemRecoverCursor;
        private System.Data.DataView dataView1;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.ProgressBar progressBarSQLExe;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.ComboBox comboBoxDictionary;
        private System.Windows.Forms.Button buttonAddDictionary;
        private System.Windows.Forms.ComboBox DataBasename;
        private System.Windows.Forms.ComboBox UserName;
        private System.Windows.Forms.TextBox PasswardName;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItemConnectServer;
        private System.Windows.Forms.MenuItem menuItemCutConnection;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.MenuItem MarkCurrentLine;
        private System.Windows.Forms.MenuItem UnMarkCurrentLine;
        private System.Windows.Forms.MenuItem ClearAllMark;
        private System.Windows.Forms.MenuItem Jump2Front;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.Button buttonEXESQL;
        private System.Windows.Forms.Button buttonTableAdd;
        private System.Windows.Forms.CheckBox checkBoxColumnSort;
        private System.Windows.Forms.Button buttonDataAdd;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code
        /// <summary>
        /// Creates and lays out the controls, fills the fixed picker lists and wires control events
        /// to the handlers below. The handler names and signatures here must match those methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SQLGeneration));
            this.comboBoxCommand = new System.Windows.Forms.ComboBox();
            this.listBoxCommand = new System.Windows.Forms.ListBox();
            this.contextMenuListCopy = new System.Windows.Forms.ContextMenu();
            this.menuItemListCopy = new System.Windows.Forms.MenuItem();
            this.menuItemListAllSel = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItemEditByEditor = new System.Windows.Forms.MenuItem();
            this.menuItemSetEditor = new System.Windows.Forms.MenuItem();
            this.MarkCurrentLine = new System.Windows.Forms.MenuItem();
            this.UnMarkCurrentLine = new System.Windows.Forms.MenuItem();
            this.ClearAllMark = new System.Windows.Forms.MenuItem();
            this.Jump2Front = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.comboBoxCommandList = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxEXEAndAdd2List = new System.Windows.Forms.CheckBox();
            this.buttonExeImmediate = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBoxKeyWord = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.buttonFunADD = new System.Windows.Forms.Button();
            this.buttonCommandAdd = new System.Windows.Forms.Button();
            this.SetToTextBox = new System.Windows.Forms.Button();
            this.comboBoxFunction = new System.Windows.Forms.ComboBox();
            this.CommandContent = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.checkBoxColumnSort = new System.Windows.Forms.CheckBox();
            this.buttonDataAdd = new System.Windows.Forms.Button();
            this.comboBoxDataList = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.buttonTableAdd = new System.Windows.Forms.Button();
            this.TableNameList = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.comboBoxDictionary = new System.Windows.Forms.ComboBox();
            this.buttonAddDictionary = new System.Windows.Forms.Button();
            this.buttonAdd2List = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemHighLevel = new System.Windows.Forms.MenuItem();
            this.menuItemAutoSave = new System.Windows.Forms.MenuItem();
            this.menuItemAutoRead = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItemConnectServer = new System.Windows.Forms.MenuItem();
            this.menuItemCutConnection = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemReadXML2Grid = new System.Windows.Forms.MenuItem();
            this.menuItemWrite2XML = new System.Windows.Forms.MenuItem();
            this.menuItemRecoverCursor = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxProcessed = new System.Windows.Forms.ComboBox();
            this.buttonGetTableList = new System.Windows.Forms.Button();
            this.buttonClearHistory = new System.Windows.Forms.Button();
            this.SqlFileName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.labelCommandState = new System.Windows.Forms.Label();
            this.buttonListItemUp = new System.Windows.Forms.Button();
            this.buttonListitemDown = new System.Windows.Forms.Button();
            this.progressBarSQLExe = new System.Windows.Forms.ProgressBar();
            this.DataBasename = new System.Windows.Forms.ComboBox();
            this.UserName = new System.Windows.Forms.ComboBox();
            this.PasswardName = new System.Windows.Forms.TextBox();
            this.buttonEXESQL = new System.Windows.Forms.Button();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.dataView1 = new System.Data.DataView();
            this.contextMenu2 = new System.Windows.Forms.ContextMenu();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.groupBox1.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.dataGrid1.BeginInit();
            this.groupBoxResult.SuspendLayout();
            this.dataView1.BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxCommand
            // 
            this.comboBoxCommand.Items.AddRange(new object[] {
                "ﾃﾞｰﾀ検索",
                "SQL*Plusのdescｺﾏﾝﾄﾞ",
                "ﾃﾞｰﾀ操作(DML)",
                "ﾃﾞｰﾀ定義(DDL)",
                "トランザクション制御"});
            this.comboBoxCommand.Location = new System.Drawing.Point(136, 16);
            this.comboBoxCommand.Name = "comboBoxCommand";
            this.comboBoxCommand.Size = new System.Drawing.Size(104, 20);
            this.comboBoxCommand.TabIndex = 2;
            this.comboBoxCommand.Text = "ﾃﾞｰﾀ検索";
            this.toolTip1.SetToolTip(this.comboBoxCommand, "SQLｺﾏﾝﾄﾞの種類を選択");
            this.comboBoxCommand.SelectedIndexChanged += new System.EventHandler(this.comboBoxCommand_SelectedIndexChanged);
            // 
            // listBoxCommand
            // 
            this.listBoxCommand.AllowDrop = true;
            this.listBoxCommand.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxCommand.ContextMenu = this.contextMenuListCopy;
            this.listBoxCommand.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxCommand.HorizontalScrollbar = true;
            this.listBoxCommand.ItemHeight = 12;
            this.listBoxCommand.Location = new System.Drawing.Point(88, 283);
            this.listBoxCommand.Name = "listBoxCommand";
            this.listBoxCommand.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxCommand.Size = new System.Drawing.Size(612, 160);
            this.listBoxCommand.TabIndex = 11;
            this.toolTip1.SetToolTip(this.listBoxCommand, "SQLｺﾏﾝﾄﾞ一覧");
            this.listBoxCommand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBoxCommand_KeyDown);
            this.listBoxCommand.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxCommand_DragDrop);
            this.listBoxCommand.SelectedValueChanged += new System.EventHandler(this.listBoxCommand_SelectedValueChanged);
            this.listBoxCommand.DragEnter += new System.Windows.Forms.DragEventHandler(this.listBoxCommand_DragDropEnter);
            this.listBoxCommand.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxCommand_DrawItem);
            // 
            // contextMenuListCopy
            // 
            this.contextMenuListCopy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemListCopy,
                this.menuItemListAllSel,
                this.menuItem15,
                this.MarkCurrentLine,
                this.UnMarkCurrentLine,
                this.ClearAllMark,
                this.Jump2Front,
                this.menuItem19});
            this.contextMenuListCopy.Popup += new System.EventHandler(this.contextMenuListCopy_Popup);
            // 
            // menuItemListCopy
            // 
            this.menuItemListCopy.Enabled = false;
            this.menuItemListCopy.Index = 0;
            this.menuItemListCopy.Text = "&Copy";
            this.menuItemListCopy.Click += new System.EventHandler(this.menuItemListCopy_Click);
            // 
            // menuItemListAllSel
            // 
            this.menuItemListAllSel.Index = 1;
            this.menuItemListAllSel.Text = "&All選択";
            this.menuItemListAllSel.Click += new System.EventHandler(this.menuItemListAllSel_Click);
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 2;
            this.menuItem15.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemEditByEditor,
                this.menuItemSetEditor});
            this.menuItem15.Text = "&Editorで編集";
            // 
            // menuItemEditByEditor
            // 
            this.menuItemEditByEditor.Enabled = false;
            this.menuItemEditByEditor.Index = 0;
            this.menuItemEditByEditor.Text = "指定した&Editorで編集";
            this.menuItemEditByEditor.Click += new System.EventHandler(this.menuItemClickEditByEditor);
            // 
            // menuItemSetEditor
            // 
            this.menuItemSetEditor.Index = 1;
            this.menuItemSetEditor.Text = "Edi&tor設定";
            this.menuItemSetEditor.Click += new System.EventHandler(this.menuItemSetEditor_Click);
            // 
            // MarkCurrentLine
            // 
            this.MarkCurrentLine.Enabled = false;
            this.MarkCurrentLine.Index = 3;
            this.MarkCurrentLine.Text = "選択行&Mark";
            this.MarkCurrentLine.Click += new System.EventHandler(this.MarkCurrentLine_Click);
            // 
            // UnMarkCurrentLine
            // 
            this.UnMarkCurrentLine.Enabled = false;
            this.UnMarkCurrentLine.Index = 4;
            this.UnMarkCurrentLine.Text = "選択行Ma&rk解除";
            this.UnMarkCurrentLine.Click += new System.EventHandler(this.UnMarkCurrentLine_Click);
            // 
            // ClearAllMark
            // 
            this.ClearAllMark.Enabled = false;
            this.ClearAllMark.Index = 5;
            this.ClearAllMark.Text = "Ｃｌｅ&ａｒ Mark";
            this.ClearAllMark.Click += new System.EventHandler(this.ClearAllMark_Click);
            // 
            // Jump2Front
            // 
            this.Jump2Front.Index = 6;
            this.Jump2Front.Text = "前Ｍａｒｋに&Ｊｕｍｐ...(F6)";
            this.Jump2Front.Click += new System.EventHandler(this.Jump2Front_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Index = 7;
            this.menuItem19.Text = "後MarkにJum&p...(F7)";
            this.menuItem19.Click += new System.EventHandler(this.menuItem19_Click);
            // 
            // comboBoxCommandList
            // 
            this.comboBoxCommandList.Location = new System.Drawing.Point(0, 176);
            this.comboBoxCommandList.Name = "comboBoxCommandList";
            this.comboBoxCommandList.Size = new System.Drawing.Size(96, 20);
            this.comboBoxCommandList.Sorted = true;
            this.comboBoxCommandList.TabIndex = 8;
            this.toolTip1.SetToolTip(this.comboBoxCommandList, "SQLｺﾏﾝﾄﾞ選択");
            this.comboBoxCommandList.DropDown += new System.EventHandler(this.comboBoxCommandList_DropDown);
            this.comboBoxCommandList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxCommandList_KeyUp);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.checkBoxEXEAndAdd2List);
            this.groupBox1.Controls.Add(this.buttonExeImmediate);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.groupBox6);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.buttonFunADD);
            this.groupBox1.Controls.Add(this.buttonCommandAdd);
            this.groupBox1.Controls.Add(this.SetToTextBox);
            this.groupBox1.Controls.Add(this.comboBoxFunction);
            this.groupBox1.Controls.Add(this.CommandContent);
            this.groupBox1.Controls.Add(this.comboBoxCommandList);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox5);
            this.groupBox1.Controls.Add(this.comboBoxCommand);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.groupBox7);
            this.groupBox1.Location = new System.Drawing.Point(0, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(702, 232);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "コマンド作成";
            // 
            // checkBoxEXEAndAdd2List
            // 
            this.checkBoxEXEAndAdd2List.Checked = true;
            this.checkBoxEXEAndAdd2List.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEXEAndAdd2List.Location = new System.Drawing.Point(248, 16);
            this.checkBoxEXEAndAdd2List.Name = "checkBoxEXEAndAdd2List";
            this.checkBoxEXEAndAdd2List.Size = new System.Drawing.Size(208, 16);
            this.checkBoxEXEAndAdd2List.TabIndex = 3;
            this.checkBoxEXEAndAdd2List.Text = "即実行したSQL文を一覧に追加(&M)";
            this.toolTip1.SetToolTip(this.checkBoxEXEAndAdd2List, "即実行ともに一覧に追加");
            // 
            // buttonExeImmediate
            // 
            this.buttonExeImmediate.Location = new System.Drawing.Point(464, 13);
            this.buttonExeImmediate.Name = "buttonExeImmediate";
            this.buttonExeImmediate.Size = new System.Drawing.Size(80, 24);
            this.buttonExeImmediate.TabIndex = 4;
            this.buttonExeImmediate.Text = "即実行(&J)";
            this.toolTip1.SetToolTip(this.buttonExeImmediate, "SQL文を即実行");
            this.buttonExeImmediate.Click += new System.EventHandler(this.buttonExeImmediate_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 16);
            this.label6.TabIndex = 0;
            this.label6.Text = "SQL文";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.button1);
            this.groupBox6.Controls.Add(this.comboBoxKeyWord);
            this.groupBox6.Location = new System.Drawing.Point(441, 160);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(112, 64);
            this.groupBox6.TabIndex = 15;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "KeyWord追加";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(17, 38);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "追加(&K)";
            this.toolTip1.SetToolTip(this.button1, "これで選択したKeyWordをSQL文にセット");
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBoxKeyWord
            // 
            this.comboBoxKeyWord.Items.AddRange(new object[] {
                "ADD",
                "ALL",
                "AND",
                "ANY",
                "AS",
                "Cascade",
                "Check",
                "Constraint",
                "Disable",
                "Drop",
                "Enable",
                "Forgein Key",
                "From",
                "Group By",
                "Having",
                "IN",
                "Join",
                "LIKE",
                "Modify",
                "NOT",
                "NOT NULL",
                "OR",
                "ORDER BY",
                "Primary Key",
                "UNIQUE",
                "Using",
                "View",
                "Where",
                "With Check Option"});
            this.comboBoxKeyWord.Location = new System.Drawing.Point(7, 16);
            this.comboBoxKeyWord.Name = "comboBoxKeyWord";
            this.comboBoxKeyWord.Size = new System.Drawing.Size(104, 20);
            this.comboBoxKeyWord.Sorted = true;
            this.comboBoxKeyWord.TabIndex = 0;
            this.comboBoxKeyWord.Text = "Where";
            this.toolTip1.SetToolTip(this.comboBoxKeyWord, "SQL文のｷ-ﾜｰﾄﾞ選択");
            this.comboBoxKeyWord.DropDown += new System.EventHandler(this.comboBoxKeyWord_DropDown);
            this.comboBoxKeyWord.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxKeyWord_KeyUp);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.checkBox1.Location = new System.Drawing.Point(8, 48);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(16, 72);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "連続追加";
            this.checkBox1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            this.toolTip1.SetToolTip(this.checkBox1, "ここをﾁｪｯｸすると下記からの追加項目間に「,」を入れる");
            // 
            // buttonFunADD
            // 
            this.buttonFunADD.Location = new System.Drawing.Point(104, 198);
            this.buttonFunADD.Name = "buttonFunADD";
            this.buttonFunADD.TabIndex = 12;
            this.buttonFunADD.Text = "追加(&U)";
            this.toolTip1.SetToolTip(this.buttonFunADD, "これで選択した関数をSQL文にセット");
            this.buttonFunADD.Click += new System.EventHandler(this.buttonFunADD_Click);
            // 
            // buttonCommandAdd
            // 
            this.buttonCommandAdd.Location = new System.Drawing.Point(12, 198);
            this.buttonCommandAdd.Name = "buttonCommandAdd";
            this.buttonCommandAdd.TabIndex = 9;
            this.buttonCommandAdd.Text = "追加(&C)";
            this.toolTip1.SetToolTip(this.buttonCommandAdd, "これで選択したｺﾏﾝﾄﾞをSQL文にセット");
            this.buttonCommandAdd.Click += new System.EventHandler(this.buttonCommandAdd_Click);
            // 
            // SetToTextBox
            // 
            this.SetToTextBox.Location = new System.Drawing.Point(560, 13);
            this.SetToTextBox.Name = "SetToTextBox";
            this.SetToTextBox.Size = new System.Drawing.Size(88, 24);
            this.SetToTextBox.TabIndex = 5;
            this.SetToTextBox.Text = "編集設定(&L)";
            this.toolTip1.SetToolTip(this.SetToTextBox, "SQLｺﾏﾝﾄﾞ一覧に選択中のを入れ替える");
            this.SetToTextBox.Click += new System.EventHandler(this.SetToTextBox_Click);
            // 
            // comboBoxFunction
            // 
            this.comboBoxFunction.Items.AddRange(new object[] {
                "Add_Months",
                "AVG",
                "Concat",
                "Count",
                "Decode",
                "DisTinct",
                "Initcap",
                "Instr",
                "Lower",
                "MAX",
                "MIN",
                "NVL",
                "Round",
                "Substr",
                "Sum",
                "SYSDate",
                "TO_Char",
                "TO_Date",
                "Trunc",
                "Upper"});
            this.comboBoxFunction.Location = new System.Drawing.Point(96, 176);
            this.comboBoxFunction.Name = "comboBoxFunction";
            this.comboBoxFunction.Size = new System.Drawing.Size(96, 20);
            this.comboBoxFunction.Sorted = true;
            this.comboBoxFunction.TabIndex = 11;
            this.toolTip1.SetToolTip(this.comboBoxFunction, "DBの関数を選択");
            this.comboBoxFunction.DropDown += new System.EventHandler(this.comboBoxFunction_DropDown);
            this.comboBoxFunction.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxFunction_KeyUp);
            // 
            // CommandContent
            // 
            this.CommandContent.AcceptsTab = true;
            this.CommandContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.CommandContent.Location = new System.Drawing.Point(26, 40);
            this.CommandContent.MaxLength = 100000;
            this.CommandContent.Multiline = true;
            this.CommandContent.Name = "CommandContent";
            this.CommandContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.CommandContent.Size = new System.Drawing.Size(674, 120);
            this.CommandContent.TabIndex = 7;
            this.CommandContent.Text = "";
            this.toolTip1.SetToolTip(this.CommandContent, "下記の追加釦又は手入力でSQLｺﾏﾝﾄﾞを作成");
            this.CommandContent.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CommandContent_KeyUp);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(0, 160);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(96, 64);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ｺﾏﾝﾄﾞ選択";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(96, 160);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(96, 64);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "関数選択";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.checkBoxColumnSort);
            this.groupBox4.Controls.Add(this.buttonDataAdd);
            this.groupBox4.Controls.Add(this.comboBoxDataList);
            this.groupBox4.Location = new System.Drawing.Point(192, 160);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(136, 64);
            this.groupBox4.TabIndex = 13;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "ﾃﾞｰﾀ選択/入力";
            // 
            // checkBoxColumnSort
            // 
            this.checkBoxColumnSort.Location = new System.Drawing.Point(0, 40);
            this.checkBoxColumnSort.Name = "checkBoxColumnSort";
            this.checkBoxColumnSort.Size = new System.Drawing.Size(72, 16);
            this.checkBoxColumnSort.TabIndex = 1;
            this.checkBoxColumnSort.Text = "列名Sort";
            this.checkBoxColumnSort.CheckedChanged += new System.EventHandler(this.checkBoxColumnSort_CheckedChanged);
            // 
            // buttonDataAdd
            // 
            this.buttonDataAdd.Location = new System.Drawing.Point(77, 38);
            this.buttonDataAdd.Name = "buttonDataAdd";
            this.buttonDataAdd.Size = new System.Drawing.Size(56, 23);
            this.buttonDataAdd.TabIndex = 2;
            this.buttonDataAdd.Text = "追加(&D)";
            this.toolTip1.SetToolTip(this.buttonDataAdd, "これで選択した列名をSQL文にセット");
            this.buttonDataAdd.Click += new System.EventHandler(this.buttonDataAdd_Click);
            // 
            // comboBoxDataList
            // 
            this.comboBoxDataList.DropDownWidth = 88;
            this.comboBoxDataList.Location = new System.Drawing.Point(0, 16);
            this.comboBoxDataList.Name = "comboBoxDataList";
            this.comboBoxDataList.Size = new System.Drawing.Size(136, 20);
            this.comboBoxDataList.TabIndex = 0;
            this.comboBoxDataList.Text = "*";
            this.toolTip1.SetToolTip(this.comboBoxDataList, "列名の選択。表名選択でDBから該当列名を取得する");
            this.comboBoxDataList.DropDown += new System.EventHandler(this.comboBoxDataList_DropDown);
            this.comboBoxDataList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxDataList_KeyUp);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.buttonTableAdd);
            this.groupBox5.Controls.Add(this.TableNameList);
            this.groupBox5.Location = new System.Drawing.Point(330, 160);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(112, 64);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "表名選択/入力";
            // 
            // buttonTableAdd
            // 
            this.buttonTableAdd.Location = new System.Drawing.Point(16, 38);
            this.buttonTableAdd.Name = "buttonTableAdd";
            this.buttonTableAdd.TabIndex = 1;
            this.buttonTableAdd.Text = "追加(&T)";
            this.toolTip1.SetToolTip(this.buttonTableAdd, "これで選択した表名をSQL文にセット");
            this.buttonTableAdd.Click += new System.EventHandler(this.buttonTableAdd_Click);
            // 
            // TableNameList
            // 
            this.TableNameList.Location = new System.Drawing.Point(3, 16);
            this.TableNameList.Name = "TableNameList";
            this.TableNameList.Size = new System.Drawing.Size(110, 20);
            this.TableNameList.Sorted = true;
            this.TableNameList.TabIndex = 0;
            this.toolTip1.SetToolTip(this.TableNameList, "Loginﾕｰｻﾞのﾃｰﾌﾞﾙ一覧");
            this.TableNameList.DropDown += new System.EventHandler(this.TableNameList_DropDown);
            this.TableNameList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TableNameList_KeyUp);
            this.TableNameList.SelectedIndexChanged += new System.EventHandler(this.TableNameList_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(64, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 1;
            this.label3.Text = "ｺﾏﾝﾄﾞ種類";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.comboBoxDictionary);
            this.groupBox7.Controls.Add(this.buttonAddDictionary);
            this.groupBox7.Location = new System.Drawing.Point(552, 160);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(144, 64);
            this.groupBox7.TabIndex = 16;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Dictionary名選択/入力";
            // 
            // comboBoxDictionary
            // 
            this.comboBoxDictionary.Location = new System.Drawing.Point(8, 16);
            this.comboBoxDictionary.Name = "comboBoxDictionary";
            this.comboBoxDictionary.Size = new System.Drawing.Size(128, 20);
            this.comboBoxDictionary.Sorted = true;
            this.comboBoxDictionary.TabIndex = 0;
            this.toolTip1.SetToolTip(this.comboBoxDictionary, "Dictionary名選択");
            this.comboBoxDictionary.DropDown += new System.EventHandler(this.DropDownDictionaryList);
            this.comboBoxDictionary.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxDictionary_KeyUp);
            this.comboBoxDictionary.SelectedIndexChanged += new System.EventHandler(this.ChangeSelectDic);
            // 
            // buttonAddDictionary
            // 
            this.buttonAddDictionary.Location = new System.Drawing.Point(32, 38);
            this.buttonAddDictionary.Name = "buttonAddDictionary";
            this.buttonAddDictionary.TabIndex = 1;
            this.buttonAddDictionary.Text = "追加(&Y)";
            this.toolTip1.SetToolTip(this.buttonAddDictionary, "これで選択したDictionary NameをSQL文にセット");
            this.buttonAddDictionary.Click += new System.EventHandler(this.buttonAddDictionary_Click);
            // 
            // buttonAdd2List
            // 
            this.buttonAdd2List.Location = new System.Drawing.Point(0, 296);
            this.buttonAdd2List.Name = "buttonAdd2List";
            this.buttonAdd2List.Size = new System.Drawing.Size(88, 32);
            this.buttonAdd2List.TabIndex = 6;
            this.buttonAdd2List.Text = "一覧追加(&I)";
            this.toolTip1.SetToolTip(this.buttonAdd2List, "SQL文の内容をLISTに追加");
            this.buttonAdd2List.Click += new System.EventHandler(this.buttonAdd2List_Click);
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(0, 352);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 32);
            this.button2.TabIndex = 9;
            this.button2.Text = "選択削除(&O)";
            this.toolTip1.SetToolTip(this.button2, "Listで選択されたｺﾏﾝﾄﾞを削除");
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem1,
                this.menuItem11,
                this.menuItem14,
                this.menuItem5});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem2,
                this.menuItem10,
                this.menuItem3,
                this.menuItem4,
                this.menuItemHighLevel,
                this.menuItem9,
                this.menuItem7});
            this.menuItem1.Text = "ファイル(&F)";
            this.menuItem1.Popup += new System.EventHandler(this.menuItem1_Popup);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 0;
            this.menuItem2.Text = "開く(&O)";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 1;
            this.menuItem10.Text = "開いてﾘｽﾄに追加(&A)";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Enabled = false;
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "保存(&S)";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Enabled = false;
            this.menuItem4.Index = 3;
            this.menuItem4.Text = "名前を付けて保存（&M)";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItemHighLevel
            // 
            this.menuItemHighLevel.Index = 4;
            this.menuItemHighLevel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemAutoSave,
                this.menuItemAutoRead});
            this.menuItemHighLevel.Text = "高度(&H)";
            // 
            // menuItemAutoSave
            // 
            this.menuItemAutoSave.Index = 0;
            this.menuItemAutoSave.Text = "終了時自動保存設定(&S)";
            this.menuItemAutoSave.Click += new System.EventHandler(this.menuItemAutoSave_Click);
            // 
            // menuItemAutoRead
            // 
            this.menuItemAutoRead.Index = 1;
            this.menuItemAutoRead.Text = "ﾂｰﾙ立上げ時前回SQL一覧復元(&R)";
            this.menuItemAutoRead.Click += new System.EventHandler(this.menuItemAutoRead_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Enabled = false;
            this.menuItem9.Index = 5;
            this.menuItem9.Text = "出力内容を名前を付けて保存（&P)";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "終了(&E)";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 1;
            this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem12,
                this.menuItem13});
            this.menuItem11.Text = "SQL編集(&Q)";
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 0;
            this.menuItem12.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.menuItem12.Text = "全ｺﾋﾟｰ(&C)";
            this.menuItem12.Click += new System.EventHandler(this.menuItem12_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 1;
            this.menuItem13.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.menuItem13.Text = "全ｸﾘｱ(&R)";
            this.menuItem13.Click += new System.EventHandler(this.menuItem13_Click);
            // 
            // menuItem14
            // 
            this.menuItem14.Index = 2;
            this.menuItem14.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem16,
                this.menuItem17,
                this.menuItem18,
                this.menuItemConnectServer,
                this.menuItemCutConnection});
            this.menuItem14.Text = "ログイン情報履歴(&N)";
            // 
            // menuItem16
            // 
            this.menuItem16.Checked = true;
            this.menuItem16.Index = 0;
            this.menuItem16.Text = "ログイン履歴保存(&V)";
            this.menuItem16.Click += new System.EventHandler(this.menuItem16_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Index = 1;
            this.menuItem17.Text = "表示中のログイン情報を履歴から削除(&D)";
            this.menuItem17.Click += new System.EventHandler(this.menuItem17_Click);
            // 
            // menuItem18
            // 
            this.menuItem18.Index = 2;
            this.menuItem18.Text = "履歴クリア(&)";
            this.menuItem18.Click += new System.EventHandler(this.menuItem18_Click);
            // 
            // menuItemConnectServer
            // 
            this.menuItemConnectServer.Index = 3;
            this.menuItemConnectServer.Text = "接続(&C)";
            this.menuItemConnectServer.Click += new System.EventHandler(this.menuItemConnectServer_Click);
            // 
            // menuItemCutConnection
            // 
            this.menuItemCutConnection.Index = 4;
            this.menuItemCutConnection.Text = "切断(&X)";
            this.menuItemCutConnection.Click += new System.EventHandler(this.menuItemCutConnection_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItemHelp,
                this.menuItem6});
            this.menuItem5.Text = "ヘルプ(&H)";
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 0;
            this.menuItemHelp.Text = "&Help";
            this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.Text = "バージョン情報(&V)";
            this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(0, 384);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(88, 32);
            this.buttonEdit.TabIndex = 10;
            this.buttonEdit.Text = "内容編集(&E)";
            this.toolTip1.SetToolTip(this.buttonEdit, "選択したｺﾏﾝﾄﾞをSQL文に設定");
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGrid1.ContextMenu = this.contextMenu1;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(8, 496);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(692, 144);
            this.dataGrid1.TabIndex = 17;
            this.toolTip1.SetToolTip(this.dataGrid1, "SQL文の実行結果。処理履歴で切替える。マウスの右クリックでクリックボードへ取り込める");
            this.dataGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseDown);
            this.dataGrid1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGrid1_KeyUp);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.menuItem8,
                this.menuItemReadXML2Grid,
                this.menuItemWrite2XML,
                this.menuItemRecoverCursor});
            // 
            // menuItem8
            // 
            this.menuItem8.Enabled = false;
            this.menuItem8.Index = 0;
            this.menuItem8.Text = "&Copy";
            this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
            // 
            // menuItemReadXML2Grid
            // 
            this.menuItemReadXML2Grid.Index = 0;
            this.menuItemReadXML2Grid.Text = "XMLﾌｧｲﾙ読み込み(&R)";
            this.menuItemReadXML2Grid.Click += new System.EventHandler(this.menuItemReadXML2Grid_Click);
            // 
            // menuItemWrite2XML
            // 
            this.menuItemWrite2XML.Index = 1;
            this.menuItemWrite2XML.Text = "XMLﾌｧｲﾙ書き出し(&W)";
            this.menuItemWrite2XML.Click += new System.EventHandler(this.menuItemWrite2XML_Click);
            // 
            // menuItemRecoverCursor
            // 
            this.menuItemRecoverCursor.Checked = true;
            this.menuItemRecoverCursor.Index = 2;
            this.menuItemRecoverCursor.Text = "再読取時のカーソル位置復元(&U)";
            this.menuItemRecoverCursor.Click += new System.EventHandler(this.menuItemRecoverCursor_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(176, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 22;
            this.label1.Text = "UserID:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(352, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 24;
            this.label2.Text = "Passward:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 0;
            this.label4.Text = "DataBase名:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(16, 456);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "実行履歴";
            // 
            // comboBoxProcessed
            // 
            this.comboBoxProcessed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProcessed.DropDownWidth = 144;
            this.comboBoxProcessed.Location = new System.Drawing.Point(80, 456);
            this.comboBoxProcessed.Name = "comboBoxProcessed";
            this.comboBoxProcessed.Size = new System.Drawing.Size(144, 20);
            this.comboBoxProcessed.TabIndex = 14;
            this.toolTip1.SetToolTip(this.comboBoxProcessed, "実行したSelect文の履歴を切り替え、Data表示を行う");
            this.comboBoxProcessed.DropDown += new System.EventHandler(this.comboBoxProcessed_DropDown);
            this.comboBoxProcessed.SelectedIndexChanged += new System.EventHandler(this.comboBoxProcessed_SelectedIndexChanged);
            // 
            // buttonGetTableList
            // 
            this.buttonGetTableList.Location = new System.Drawing.Point(552, 8);
            this.buttonGetTableList.Name = "buttonGetTableList";
            this.buttonGetTableList.Size = new System.Drawing.Size(120, 24);
            this.buttonGetTableList.TabIndex = 3;
            this.buttonGetTableList.Text = "ﾃｰﾌﾞﾙ一覧取得(&G)";
            this.toolTip1.SetToolTip(this.buttonGetTableList, "DBからﾃｰﾌﾞﾙの一覧を取得");
            this.buttonGetTableList.Click += new System.EventHandler(this.buttonGetTableList_Click);
            // 
            // buttonClearHistory
            // 
            this.buttonClearHistory.Location = new System.Drawing.Point(232, 453);
            this.buttonClearHistory.Name = "buttonClearHistory";
            this.buttonClearHistory.Size = new System.Drawing.Size(112, 24);
            this.buttonClearHistory.TabIndex = 15;
            this.buttonClearHistory.Text = "履歴ｸﾘｱ(&R)";
            this.toolTip1.SetToolTip(this.buttonClearHistory, "実行履歴のｸﾘｱ");
            this.buttonClearHistory.Click += new System.EventHandler(this.buttonClearHistory_Click);
            // 
            // SqlFileName
            // 
            this.SqlFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SqlFileName.Location = new System.Drawing.Point(0, 264);
            this.SqlFileName.Name = "SqlFileName";
            this.SqlFileName.ReadOnly = true;
            this.SqlFileName.Size = new System.Drawing.Size(702, 19);
            this.SqlFileName.TabIndex = 5;
            this.SqlFileName.Text = "";
            this.toolTip1.SetToolTip(this.SqlFileName, "SQLスクリプトﾌｧｲﾙ名");
            // 
            // labelCommandState
            // 
            this.labelCommandState.Location = new System.Drawing.Point(528, 16);
            this.labelCommandState.Name = "labelCommandState";
            this.labelCommandState.Size = new System.Drawing.Size(152, 16);
            this.labelCommandState.TabIndex = 2;
            this.toolTip1.SetToolTip(this.labelCommandState, "選択されたSQLｺﾏﾝﾄﾞの実行状態");
            // 
            // buttonListItemUp
            // 
            this.buttonListItemUp.Enabled = false;
            this.buttonListItemUp.Location = new System.Drawing.Point(0, 328);
            this.buttonListItemUp.Name = "buttonListItemUp";
            this.buttonListItemUp.Size = new System.Drawing.Size(32, 24);
            this.buttonListItemUp.TabIndex = 7;
            this.buttonListItemUp.Text = "↑";
            this.toolTip1.SetToolTip(this.buttonListItemUp, "選択されたSQL文を１つへに移動");
            this.buttonListItemUp.Click += new System.EventHandler(this.buttonListItemUp_Click);
            // 
            // buttonListitemDown
            // 
            this.buttonListitemDown.Enabled = false;
            this.buttonListitemDown.Location = new System.Drawing.Point(56, 328);
            this.buttonListitemDown.Name = "buttonListitemDown";
            this.buttonListitemDown.Size = new System.Drawing.Size(32, 24);
            this.buttonListitemDown.TabIndex = 8;
            this.buttonListitemDown.Text = "↓";
            this.toolTip1.SetToolTip(this.buttonListitemDown, "選択されたSQL文を１つ下へ移動");
            this.buttonListitemDown.Click += new System.EventHandler(this.buttonListitemDown_Click);
            // 
            // progressBarSQLExe
            // 
            this.progressBarSQLExe.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBarSQLExe.Location = new System.Drawing.Point(8, 40);
            this.progressBarSQLExe.Name = "progressBarSQLExe";
            this.progressBarSQLExe.Size = new System.Drawing.Size(692, 16);
            this.progressBarSQLExe.TabIndex = 0;
            this.toolTip1.SetToolTip(this.progressBarSQLExe, "SQL文実行状況");
            // 
            // DataBasename
            // 
            this.DataBasename.Location = new System.Drawing.Point(64, 5);
            this.DataBasename.Name = "DataBasename";
            this.DataBasename.Size = new System.Drawing.Size(104, 20);
            this.DataBasename.TabIndex = 0;
            this.toolTip1.SetToolTip(this.DataBasename, "DB接続名の入力");
            this.DataBasename.DropDown += new System.EventHandler(this.DataBasename_DropDown);
            this.DataBasename.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DataBasename_KeyUp);
            this.DataBasename.SelectedIndexChanged += new System.EventHandler(this.DataBasename_SelectedIndexChanged);
            // 
            // UserName
            // 
            this.UserName.Location = new System.Drawing.Point(224, 5);
            this.UserName.Name = "UserName";
            this.UserName.Size = new System.Drawing.Size(120, 20);
            this.UserName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.UserName, "DBへのLogin名の入力");
            this.UserName.DropDown += new System.EventHandler(this.UserName_DropDown);
            this.UserName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UserName_KeyUp);
            this.UserName.SelectedIndexChanged += new System.EventHandler(this.UserName_SelectedIndexChanged);
            // 
            // PasswardName
            // 
            this.PasswardName.Location = new System.Drawing.Point(416, 7);
            this.PasswardName.Name = "PasswardName";
            this.PasswardName.PasswordChar = '*';
            this.PasswardName.Size = new System.Drawing.Size(104, 19);
            this.PasswardName.TabIndex = 2;
            this.PasswardName.Text = "";
            this.toolTip1.SetToolTip(this.PasswardName, "DBへのLoginﾊﾟｽﾜｰﾄﾞの入力");
            // 
            // buttonEXESQL
            // 
            this.buttonEXESQL.Location = new System.Drawing.Point(344, 453);
            this.buttonEXESQL.Name = "buttonEXESQL";
            this.buttonEXESQL.Size = new System.Drawing.Size(112, 24);
            this.buttonEXESQL.TabIndex = 16;
            this.buttonEXESQL.Text = "選択SQL実行(&X)";
            this.toolTip1.SetToolTip(this.buttonEXESQL, "一覧から選択されたSQL文を実行");
            this.buttonEXESQL.Click += new System.EventHandler(this.buttonEXESQL_Click);
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxResult.Controls.Add(this.progressBarSQLExe);
            this.groupBoxResult.Controls.Add(this.labelCommandState);
            this.groupBoxResult.Location = new System.Drawing.Point(0, 440);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(702, 200);
            this.groupBoxResult.TabIndex = 12;
            this.groupBoxResult.TabStop = false;
            this.groupBoxResult.Text = "実行結果一覧";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.TimeOut);
            // 
            // SQLGeneration
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(704, 645);
            this.Controls.Add(this.buttonEXESQL);
            this.Controls.Add(this.DataBasename);
            this.Controls.Add(this.buttonListitemDown);
            this.Controls.Add(this.buttonListItemUp);
            this.Controls.Add(this.SqlFileName);
            this.Controls.Add(this.buttonClearHistory);
            this.Controls.Add(this.buttonGetTableList);
            this.Controls.Add(this.comboBoxProcessed);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.buttonAdd2List);
            this.Controls.Add(this.groupBoxResult);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.UserName);
            this.Controls.Add(this.PasswardName);
            this.Controls.Add(this.listBoxCommand);
            this.HelpButton = true;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Menu = this.mainMenu1;
            this.Name = "SQLGeneration";
            this.Text = "簡単にSQL作成＆DBアクセス";
            this.Resize += new System.EventHandler(this.SQLGeneration_Resize);
            this.Closed += new System.EventHandler(this.SQLGeneration_Closed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.dataGrid1.EndInit();
            this.groupBoxResult.ResumeLayout(false);
            this.dataView1.EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        //
        // The main entry point for the application.
        // 
        [STAThread]
        static void Main() 
        {
            // STAThread on Main is needed because the form uses the clipboard and common dialogs,
            // which require a single-threaded apartment.
            Application.Run(new SQLGeneration());
        }


        /// <summary>
        /// Refills the command picker for the chosen command type and resets desc mode. Each pass
        /// first re-enables the add buttons and clears ExeSqlPlus, so only the desc case turns them
        /// off.
        /// </summary>
        private void comboBoxCommand_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            comboBoxCommandList.Items.Clear();
            comboBoxCommandList.Text = "";
            buttonFunADD.Enabled = true;
            buttonDataAdd.Enabled = true;
            button1.Enabled = true;
            ExeSqlPlus = false;
            // Clear factor
            switch(comboBoxCommand.SelectedIndex) {
                // Index 0 is data search, whose only command is Select.
                case 0:
                    comboBoxCommandList.Items.Add("Select");
                    comboBoxCommandList.Text = "Select";
                    break;
                // Index 1 is the desc command. Function, column and keyword adds are turned off,
                // and ExeSqlPlus makes the add and run paths rewrite "desc NAME" into a column
                // query.
                case 1:
                    comboBoxCommandList.Items.Add("desc");
                    comboBoxCommandList.Text = "desc";
                    buttonFunADD.Enabled = false;
                    buttonDataAdd.Enabled = false;
                    button1.Enabled = false;
                    ExeSqlPlus = true;
                    break;
                // Index 2 lists the data manipulation commands; running statements that start with
                // these words sets NeedCommitFlag.
                case 2:
                    comboBoxCommandList.Items.Add("Insert into");
                    comboBoxCommandList.Items.Add("Update");
                    comboBoxCommandList.Items.Add("Delete");
                    comboBoxCommandList.Items.Add("Merge into");
                    break;
                // Index 3 lists the definition commands; running them leaves NeedCommitFlag as it
                // is.
                case 3:
                    comboBoxCommandList.Items.Add("Create");
                    comboBoxCommandList.Items.Add("Alter");
                    comboBoxCommandList.Items.Add("Drop");
                    comboBoxCommandList.Items.Add("Rename");
                    comboBoxCommandList.Items.Add("Truncate");
                    comboBoxCommandList.Items.Add("Grant");
                    comboBoxCommandList.Items.Add("Revoke");
                    break;
                // Index 4, transaction control, and also -1 when nothing is selected. Commit or
                // RollBack typed alone is run by EXESQL_Command2 as a transaction call.
                default:
                    comboBoxCommandList.Items.Add("Commit");
                    comboBoxCommandList.Items.Add("RollBack");
                    comboBoxCommandList.Items.Add("SavePoint");
                    break;
            }

        }

        /// <summary>
        /// Replaces the first selected list item with the flattened text of the box. It applies a
        /// desc rewrite against all_tab_columns and the ";" ending before the replace.
        /// </summary>
        private void SetToTextBox_Click(object sender, System.EventArgs e)
        {
            string str = GetGenerateSQL();

            if (str.Length == 0) {
                MessageBox.Show(this, "設定するものがありません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } else {
                if (listBoxCommand.SelectedIndices.Count > 0) {
                   
                    // Example: "desc EMP" becomes a query on all_tab_columns with
                    // table_name='EMP'. Single quotes in the name are doubled so they stay inside
                    // the literal.
                    if (ExeSqlPlus == true && str.Length > 5 && str.ToUpper().Substring(0, 5) == "DESC ") {
                        str = "select column_name as \"名前\" , nullable as \"null?\"  , data_type || '(' || data_length || ')'  as \"型\" from all_tab_columns where table_name='" + str.Substring(5, str.Length - 5).Replace("'", "''") + "'";
                        // The notice shows until the user ticks the option in the dialog. After
                        // that the flag is "1", and SaveSetting keeps it for later runs.
                        if (NotDisPlayAddSqlPlusCommandMsgNext=="0") {
                            MessageBoxWithOption mb1 = new MessageBoxWithOption("メッセージ","SQL*Plus命令をSQLに変換して追加となります。",true,true);
                            mb1.ShowDialog();
                            if (mb1.NotDisPlayThisMsgNext) {
                                NotDisPlayAddSqlPlusCommandMsgNext = "1";
                            }
                        }
                    }
                    // List items always end in ";", and EXESQL_FromList strips it before running.
                    if (!str.EndsWith(";")) {
                        str = str + ";";
                    }

                    // With several items selected, only the first, the lowest index, is replaced.
                    // Its MarkList entry stays as it was, so the mark stays on that line.
                    int SelectedCommandIndex = listBoxCommand.SelectedIndices[0];
                    listBoxCommand.Items.RemoveAt(SelectedCommandIndex);
                    listBoxCommand.Items.Insert(SelectedCommandIndex, str);
                    HasBeenEdited = true;
                } else {
                    MessageBox.Show(this, "ListBoxで変更したいコマンドを選択してから編集設定を実施して下さい。又は、ListBoxに追加したい場合、「一覧追加」釦を押して下さい", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }
        /// <summary>
        /// Grows HorizontalExtent to the measured pixel width of one item and never shrinks it, so
        /// the scroll range fits the longest line added so far. For example, an extent of 400 and a
        /// 650-pixel item give 650, and a later 300-pixel item leaves it at 650.
        /// </summary>
        private void SetHorizontalExtentSize(int itemIndex) {
            Graphics g = listBoxCommand.CreateGraphics();
            int textwidth = (int)g.MeasureString(listBoxCommand.Items[itemIndex].ToString(), listBoxCommand.Font).Width;
            if (listBoxCommand.HorizontalExtent < textwidth) {
                listBoxCommand.HorizontalExtent = textwidth;
            }
            g.Dispose();
        }
        /// <summary>
        /// Inserts the chosen command word at the caret; any error during the insert is ignored.
        /// </summary>
        private void buttonCommandAdd_Click(object sender, System.EventArgs e)
        {
            try {
                if (comboBoxCommandList.Text != "") {
                    AddStringToTextBox(comboBoxCommandList.Text, e);
                }
            } catch {}
        }
        /// <summary>
        /// Inserts AddWord into CommandContent with a leading space, or with a comma when checkBox1
        /// (continuous add) is ticked. It replaces any selection and leaves the caret after the new
        /// text. Example: "MAX" goes in as " MAX", or as ",MAX" with the box ticked.
        /// </summary>
        private void AddStringToTextBox(string AddWord,System.EventArgs e) {
            String PreWord = " " + AddWord;

            if (checkBox1.Checked) {
                PreWord = "," + AddWord;
            }
            // Without a selection, the text is pasted through the clipboard so it lands at the
            // caret. This replaces whatever the clipboard held.
            if (CommandContent.SelectionLength > 0) {
                CommandContent.SelectedText = PreWord;
            } else {
                Clipboard.SetDataObject(PreWord);
                CommandContent.Paste();
            }
            CommandContent.Focus();
            // After the insert the selection is empty and sits past the new text, so this
            // collapses the caret to that point.
            int NextPoint = CommandContent.SelectionStart + CommandContent.SelectionLength;
            CommandContent.SelectionStart = NextPoint;
            CommandContent.SelectionLength = 0;
        }

        /// <summary>
        /// Inserts the chosen function name with the same spacing rules as a command word.
        /// </summary>
        private void buttonFunADD_Click(object sender, System.EventArgs e)
        {
            try {
                if (comboBoxFunction.Text != "") {
                    AddStringToTextBox(comboBoxFunction.Text, e);
                }
            } catch {}
            

        }

        /// <summary>
        /// Inserts the chosen or typed column name. "*" is the default text after columns load.
        /// </summary>
        private void buttonDataAdd_Click(object sender, System.EventArgs e)
        {
            try {
                if (comboBoxDataList.Text != "") {
                    AddStringToTextBox(comboBoxDataList.Text, e);
                }
            } catch {}
        }

        /// <summary>
        /// Uses the same wording rules as buttonTableAdd_Click, applied to the dictionary view
        /// name.
        /// </summary>
        private void buttonAddDictionary_Click(object sender, System.EventArgs e)
        {
            try {                
                if (comboBoxDictionary.Text != "") {
                    string prestr;
                    // With continuous add ticked, the bare name goes in after a comma, as in a
                    // list of tables.
                    if (checkBox1.Checked == false) {
                        if (ExeSqlPlus == true) {
                            prestr = comboBoxDictionary.Text;
                        } else if (CommandContent.Text.Trim().ToLower().IndexOf("select") == 0 || CommandContent.Text.Trim().ToLower().IndexOf("delete") == 0) {
                            prestr = "From " + comboBoxDictionary.Text;
                        } else if (CommandContent.Text.Trim().ToLower().IndexOf("update") == 0) {
                            prestr = comboBoxDictionary.Text + " Set ";
                        } else {
                            prestr = comboBoxDictionary.Text;
                        }
                    } else {
                        prestr = comboBoxDictionary.Text;
                    }
                    AddStringToTextBox(prestr, e);
                }
            } catch {}
        }

        /// <summary>
        /// Picks the wording for a table name from how the statement starts, then inserts it
        /// through AddStringToTextBox. Example: with "select *" in the box, "EMP" goes in as " From
        /// EMP", and with "update" it goes in as " EMP Set ". In desc mode, or with continuous add
        /// ticked, the bare name is used.
        /// </summary>
        private void buttonTableAdd_Click(object sender, System.EventArgs e)
        {
            try {
                if (TableNameList.Text != "") {
                    string prestr;
                    // The start of the statement is matched without case after trimming, so
                    // leading blanks and blank lines don't change the choice.
                    if (checkBox1.Checked == false) {
                        if (ExeSqlPlus == true) {
                            prestr = TableNameList.Text;
                        } else if (CommandContent.Text.Trim().ToLower().IndexOf("select") == 0 || CommandContent.Text.Trim().ToLower().IndexOf("delete") == 0) {
                            prestr = "From " + TableNameList.Text;
                        } else if (CommandContent.Text.Trim().ToLower().IndexOf("update") == 0) {
                            prestr = TableNameList.Text + " Set ";
                        } else {
                            prestr = TableNameList.Text;
                        }
                    } else {
                        prestr = TableNameList.Text;
                    }
                    AddStringToTextBox(prestr, e);
                }
            } catch {}
        }

        /// <summary>
        /// Inserts the keyword with a leading space. Unlike AddStringToTextBox, it ignores the
        /// continuous-add box and does not move the caret afterwards.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // Set WORD
            String prestr = " " + comboBoxKeyWord.Text;

            if (CommandContent.SelectionLength > 0) {
                CommandContent.SelectedText = prestr;
            } else {
                Clipboard.SetDataObject(prestr);
                CommandContent.Paste();
            }
            CommandContent.Focus();
        }

        /// <summary>
        /// Flattens the box to one line: each line is trimmed, blank lines are dropped and the rest
        /// are joined with single spaces. Example: "select *", "" and "  from EMP " give "select *
        /// from EMP". An empty or all-blank box gives "". Spacing inside a line is kept.
        /// </summary>
        private string GetGenerateSQL() {
            int HandleLine = CommandContent.Lines.Length;
            string str = "";
            String Readstr;
            for (int i = 0; i < HandleLine; i++) {
                Readstr = CommandContent.Lines[i].Trim();
                if (Readstr.Length > 0) {
                    str = str + Readstr+" ";
                }
            }
            return str.Trim();
        }
        /// <summary>
        /// Adds the flattened statement after the first selected item, or at the end when nothing
        /// is selected. It then selects only the new item and clears the box.
        /// </summary>
        private void buttonAdd2List_Click(object sender, System.EventArgs e)
        {
            string Commandstr = GetGenerateSQL();
            if (Commandstr != "") {
                // The desc rewrite here queries user_tab_columns, so only the login user's tables
                // match. The name keeps the case it was typed in.
                if (ExeSqlPlus == true && Commandstr.Length > 5 && Commandstr.ToUpper().Substring(0, 5) == "DESC ") {
                    Commandstr = "select column_name as \"名前\" , nullable as \"NULL?\"  , data_type || '(' || data_length || ')'  as \"型\" From user_tab_columns where table_name='" + Commandstr.Substring(5, Commandstr.Length - 5).Replace("'", "''") + "'";
                    if (NotDisPlayAddSqlPlusCommandMsgNext == "0") {
                        MessageBoxWithOption mb1 = new MessageBoxWithOption("メッセージ", "descコマンドはSQL*Plus独自のコマンドであるため、同じ結果を得ることのできるSQLで実行しています。一覧には、SQLで追加します。", true, true);
                        mb1.ShowDialog();
                        if (mb1.NotDisPlayThisMsgNext) {
                            NotDisPlayAddSqlPlusCommandMsgNext = "1";
                        }
                    }
                }
                if (!Commandstr.EndsWith(";")) {
                    Commandstr = Commandstr + ";";
                }

                int index;
                // Inserting at selected+1 in both the list and MarkList keeps them aligned. For
                // example, with item 2 selected, the new statement becomes item 3.
                if (listBoxCommand.Items.Count > 0 && listBoxCommand.SelectedItems.Count>0) {
                    index = listBoxCommand.SelectedIndices[0]+1;
                    listBoxCommand.Items.Insert(index, Commandstr);
                    MarkList.Insert(index, false);
                } else {
                    index = listBoxCommand.Items.Add(Commandstr);
                    MarkList.Add(false);
                }

                // Clearing first makes the new item the only selection in this multi-select list.
                listBoxCommand.ClearSelected();
                listBoxCommand.SelectedIndex = index;
                CommandContent.Clear();
                CommandContent.Text = "";
                HasBeenEdited = true;
                // Grows the scroll range if the new statement is the widest line.
                SetHorizontalExtentSize(index);
            }        
        }

        /// <summary>
        /// Deletes the selected items from last to first so the indices still to be removed are not
        /// shifted. For example, with 1 and 3 selected, 3 goes first and then 1. Each removal is
        /// repeated in MarkList, and hiding the list avoids a repaint per removal.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            int SelCount = listBoxCommand.SelectedItems.Count;
            System.Windows.Forms.ListBox.SelectedIndexCollection SelectIndexList = listBoxCommand.SelectedIndices;
            listBoxCommand.Hide();
            for (int i=SelCount-1;i>-1;i--) {
                int index = SelectIndexList[i];
                listBoxCommand.Items.RemoveAt(index);
                MarkList.RemoveAt(index);
            }
            listBoxCommand.Show();
            listBoxCommand.Focus();
            HasBeenEdited = true;
        }

        /// <summary>
        /// Opens a file in place of the current list. Yes on the save prompt saves, asking for a
        /// name when none is set; Cancel abandons the open; No discards the edits.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            //SQLをファイルから読み込み
            
            if (HasBeenEdited) {
                DialogResult dlgres1 = MessageBox.Show(this, "編集したSQLを保存しますか", "メッセージ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                if (dlgres1 == DialogResult.Yes) {
                    if (Filename == "") {
                        menuItem4_Click(sender, e);
                    } else {
                        menuItem3_Click(sender,e);
                    }
                } else if (dlgres1 == DialogResult.Cancel) {
                    return;
                }
            }

            // True makes the opened file replace the list and become Filename.
            bool IsClearList = true;
            string readfile;
            AddCommand2ListBox(IsClearList,out readfile);
            SqlFileName.Text = Filename;
        }

        /// <summary>
        /// Writes each list item as one Shift-JIS line to Filename, overwriting the file. With no
        /// Filename, nothing is written. Other code borrows this method by pointing Filename at the
        /// temp file and restoring it afterwards.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            //SQLをファイルに保存
            int listitemcount = listBoxCommand.Items.Count;
            if (Filename!="") {
                try {
                    //SQL文をファイルに書き込む
                    System.IO.StreamWriter SW = new System.IO.StreamWriter(Filename,false, Encoding.GetEncoding("Shift-JIS"));
                    for (int i= 0; i < listitemcount; i++) {
                        SW.WriteLine(listBoxCommand.Items[i].ToString());
                    }
                    SW.Close();
                    // Clearing the flag here is why callers that write the temp file save and
                    // restore HasBeenEdited around this call.
                    HasBeenEdited = false;
                } catch (System.IO.IOException er) {
                    MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Save As writes the same output as menuItem3_Click. On success the chosen path becomes
        /// Filename and is shown in SqlFileName; cancelling the dialog changes nothing.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            //File save
            int listitemcount = listBoxCommand.Items.Count;

            try {
                SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

                saveFileDialog1.DefaultExt = "sql";
                saveFileDialog1.Filter = "SQLﾌｧｲﾙ|*.sql|全てのﾌｧｲﾙ|*.*" ;
                //ダイアログを表示する
                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    //SQL文をファイルに書き込む
                    System.IO.StreamWriter SW = new System.IO.StreamWriter(saveFileDialog1.FileName,false, Encoding.GetEncoding("Shift-JIS")); 
                    for (int i = 0; i < listitemcount; i++) {
                        SW.WriteLine(listBoxCommand.Items[i].ToString());
                    }
                    SW.Close();
                    Filename = saveFileDialog1.FileName;
                    SqlFileName.Text = Filename;
                    HasBeenEdited = false;
                }
            } catch (System.IO.IOException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.ArgumentNullException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void menuItem6_Click(object sender, System.EventArgs e) {
            MessageBoxWithOption mb1 = new MessageBoxWithOption("バージョン情報","簡単にSQL作成＆DBアクセスツール Verssion 3.0 作成者：山田 太郎",false,false);
            mb1.ShowDialog();
        }

        /// <summary>
        /// Records the current login at the front of the three parallel history lists, unless that
        /// database and user pair is already listed. When the lists already hold 50, the entry at
        /// index 49 is dropped first, so the count stays at most 50.
        /// </summary>
        private void SetUserHis() {
            int num = UserName.Items.Count;
            bool addFlag = true;
            for (int i = 0; i < UserName.Items.Count; i++) {
                // A match needs both the user and the database at the same index. The password is
                // not compared, so a pair already listed keeps its stored password.
                if (UserName.Items[i].ToString() == UserName.Text && DataBasename.Items[i].ToString() == DataBasename.Text) {
                    addFlag = false;
                    break;
                }
            }
            if (addFlag) {
                if (num == USERNAMEHISNUM) {
                    UserName.Items.RemoveAt(USERNAMEHISNUM - 1);
                    DataBasename.Items.RemoveAt(USERNAMEHISNUM - 1);
                    PassWordHis.RemoveAt(USERNAMEHISNUM - 1);
                }

                UserName.Items.Insert(0, UserName.Text);
                DataBasename.Items.Insert(0, DataBasename.Text);
                PassWordHis.Insert(0, PasswardName.Text);
            }
        }
        /// <summary>
        /// Copies the first selected item back into the box for editing. The list item stays as it
        /// is until SetToTextBox_Click replaces it.
        /// </summary>
        private void buttonEdit_Click(object sender, System.EventArgs e)
        {
            if (listBoxCommand.SelectedIndices.Count > 0) {
                CommandContent.Text = listBoxCommand.Items[listBoxCommand.SelectedIndices[0]].ToString();
            }
        }

        /// <summary>
        /// Makes sure the shared connection is open for the login in the three fields. It returns
        /// false only when the user declines to reconnect or cancels the commit prompt. A closed
        /// connection is opened, a transaction begins and the login goes into history. With an open
        /// connection and the same string it does nothing; with a different string it asks, settles
        /// pending changes and opens anew. Provider errors reach the caller.
        /// </summary>
        private bool ConnectSession() {
            // Connect to Session Option
            // This condition is default
            bool bret = false;
            try {
                cmdPerson.Connection = cnOra;
                String strCon = "Provider=MSDAORA.1;Password=" + PasswardName.Text
                    + ";User ID=" + UserName.Text
                    + ";Data Source=" + DataBasename.Text + ";";
                if (Isconnecting == false) {
                    cnOra.ConnectionString = strCon;
                    cnOra.Open();
                    Isconnecting = true;
                    // The transaction starts right after open, so cmdPerson always runs inside
                    // one. EXESQL_Command2 starts a fresh transaction after each commit or
                    // rollback.
                    cmdPerson.Transaction = cnOra.BeginTransaction();
                    lastConnectDBstring = strCon;
                    SetUserHis();
                } else if (!lastConnectDBstring.Equals(strCon)) {
                    // Any change to the password, user or database counts as a different login.
                    if (MessageBox.Show(this, "セッションを接続し直してもいいですか", "メッセージ", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK) {
                        // Pending changes belong to the old session, so they are committed or
                        // rolled back before it closes. Cancel keeps the old session open and
                        // returns false.
                        if (NeedCommitFlag == true) {
                            DialogResult exeret = MessageBox.Show(this, "DB変更しましたが、Commitしますか", "メッセージ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (exeret == DialogResult.Yes) {
                                cmdPerson.Transaction.Commit();
                                NeedCommitFlag = false;
                            } else if (exeret == DialogResult.Cancel) {
                                return bret;
                            } else {
                                cmdPerson.Transaction.Rollback();
                                NeedCommitFlag = false;
                            }
                        }
                        // The same connection object is reused with the new string, so
                        // cmdPerson.Connection stays valid.
                        cnOra.Close();
                        cnOra.ConnectionString = strCon;
                        cnOra.Open();
                        SetUserHis();
                        cmdPerson.Transaction = cnOra.BeginTransaction();
                        lastConnectDBstring = strCon;
                    } else {
                        return bret;
                    }
                }
                bret = true;
            } catch {
                throw;
            }
            return bret;
        }

        /// <summary>
        /// Runs the first SelCount selected list items in list order over the shared session,
        /// stopping at the first one that returns false. It returns false when the session is not
        /// opened or a command returns false. Example: with 3 selected, the bar reads 33, 66 and
        /// then 100 before resetting to 0.
        /// </summary>
        private bool EXESQL_FromList(int SelCount, System.EventArgs e) {
            bool IsResult = false;
            string Commandstr = "";
            try {
                this.Cursor = Cursors.WaitCursor;
                if ((IsResult = ConnectSession()) == false) {
                    this.Cursor = Cursors.Default;
                    return IsResult;
                }
                labelCommandState.Text = "実行状態:実行中";
                labelCommandState.Update();
                progressBarSQLExe.Value = 0;
                for (int i = 0; i < SelCount; i++) {
                    // Only one trailing ";" is removed, so "select * from EMP;" runs as "select *
                    // from EMP".
                    Commandstr = listBoxCommand.Items[listBoxCommand.SelectedIndices[i]].ToString();
                    if (Commandstr.EndsWith(";")) {
                        Commandstr = Commandstr.Substring(0, Commandstr.Length - 1);
                    }

                    cmdPerson.CommandText = Commandstr.Trim();
                    Commandstr = Commandstr.Trim();
                    // Set command
                    if ((IsResult=EXESQL_Command2(daPerson, Commandstr))==false) {
                        break;
                    }
                    progressBarSQLExe.Value = (i+1)*100 / SelCount;
                }
                labelCommandState.Text = "実行状態:実行完了";
                progressBarSQLExe.Value = 0;
            } catch(System.Data.OleDb.OleDbException er) {
                // The message shows the failing statement with the provider's text. Statements
                // before it have already run inside the open transaction.
                String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.InvalidOperationException er) {
                String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.SystemException er) {
                String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
            return IsResult;
        }
        /// <summary>
        /// Runs one statement that is already set in cmdPerson.CommandText. Inside this method,
        /// CommandContent is the SQL text parameter, not the text box. Commit and rollback end the
        /// transaction and start a new one, a select fills a result table, and anything else runs
        /// as a non-query.
        /// </summary>
        private bool EXESQL_Command2(OleDbDataAdapter daPerson,String CommandContent) {
            bool IsResult = true;

            // The grid position is taken before the refill so it can be put back when the same
            // query is rerun.
            DataGridCell Cell = new DataGridCell(dataGrid1.CurrentCell.RowNumber,dataGrid1.CurrentCell.ColumnNumber);
            
            bool isOk = false;
            try {
                // The text must be exactly COMMIT or ROLLBACK, in any case, once the ";" is
                // stripped. "commit work", for example, goes to ExecuteNonQuery instead.
                if (CommandContent.ToUpper() == "COMMIT") {
                    cmdPerson.Transaction.Commit();
                    cmdPerson.Transaction = cnOra.BeginTransaction();
                    NeedCommitFlag = false;
                } else if (CommandContent.ToUpper() == "ROLLBACK") {
                    cmdPerson.Transaction.Rollback();
                    cmdPerson.Transaction = cnOra.BeginTransaction();
                    NeedCommitFlag = false;
                } else if (CommandContent.Trim().ToLower().IndexOf("select") == 0) {
                    daPerson.SelectCommand = cmdPerson;
                    // A query that ran before already has a table named by its text. Clearing it
                    // first keeps Fill from adding the same rows again.
                    if (comboBoxProcessed.FindStringExact(CommandContent) != -1) {
                        getDatads.Tables[CommandContent].Clear();
                    }
                    daPerson.Fill(getDatads, CommandContent);

                    if (comboBoxProcessed.FindStringExact(CommandContent) == -1) {
                        comboBoxProcessed.Items.Add(CommandContent);
                    }
                    if (IsResult) {
                        dataGrid1.ResetText();
                        dataGrid1.DataSource = getDatads.Tables[CommandContent];
                        // The cell position comes back only when the option is on and this same
                        // query is already the one shown. For example, rerunning the displayed
                        // query keeps the cursor on the same row and column.
                        if (menuItemRecoverCursor.Checked == true && comboBoxProcessed.Text == CommandContent && dataGrid1.CaptionText == CommandContent) {
                            dataGrid1.Focus();
                            dataGrid1.CurrentCell = Cell;
                        }
                        IsResult = false;
                        comboBoxProcessed.Text = CommandContent;
                        dataGrid1.CaptionText = CommandContent;
                    }
                    // Later CSV export writes this name as its first line.
                    CurrentDisplaytable = CommandContent;
                    FinishSelectCommand++;
                } else {
                    cmdPerson.ExecuteNonQuery();
                    // Only these four statement kinds mark the session as having uncommitted
                    // changes; definition statements leave the flag alone.
                    if (CommandContent.Trim().ToLower().IndexOf("update") == 0 || CommandContent.Trim().ToLower().IndexOf("delete") == 0 || CommandContent.Trim().ToLower().IndexOf("insert into") == 0 || CommandContent.Trim().ToLower().IndexOf("merge into") == 0) {
                        NeedCommitFlag = true;
                    }
                }
                isOk = true;
            } catch {
                throw;
            }
                
            if (!isOk) {
                labelCommandState.Text = "実行状態:異常終了";
            }
            return isOk;
        }
        /// <summary>
        /// Runs the box's statement at once and needs all three login fields filled. On success it
        /// can add the statement to the list through buttonAdd2List_Click, which rereads the box,
        /// adds the text and clears the box.
        /// </summary>
        private void buttonExeImmediate_Click(object sender, System.EventArgs e)
        {
            if (PasswardName.Text == "" || UserName.Text == "" || DataBasename.Text == "") {
                MessageBox.Show(this, "UserIDかDataBase名かPasswardを入力していません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string Commandstr = GetGenerateSQL();
            if (Commandstr != "") {
                if (ExeSqlPlus == true) {
                    string UpperCommandstr = Commandstr.ToUpper();
                    // Here the name comes from the upper-cased text, so "desc emp" asks for
                    // TABLE_NAME='EMP'.
                    if (UpperCommandstr.Length > 5 && UpperCommandstr.Substring(0, 5) == "DESC ") {
                        Commandstr = "SELECT COLUMN_NAME AS \"名前\" , NULLABLE AS \"NULL?\"  , DATA_TYPE || '(' || DATA_LENGTH || ')'  AS \"型\" FROM all_TAB_COLUMNS WHERE TABLE_NAME='" + UpperCommandstr.Substring(5, UpperCommandstr.Length - 5).Replace("'", "''") + "'";
                    }
                }
                this.Cursor = Cursors.WaitCursor;
                try {
                    if (!ConnectSession()) {
                        this.Cursor = Cursors.Default;
                        return;
                    }
                    // One trailing ";" is stripped, the same as for list items.
                    if (Commandstr.EndsWith(";")) {
                        Commandstr = Commandstr.Substring(0, Commandstr.Length - 1);
                    }

                    cmdPerson.CommandText = Commandstr;
                    labelCommandState.Text = "実行状態:実行中";
                    labelCommandState.Update();
                    // Set command
                    if (EXESQL_Command2(daPerson, Commandstr)) {
                        // Marks the session as connected for the disconnect menu and the close
                        // handler.
                        Isconnecting = true;
                        if (NotDisPlayFinshSQLMsgNext == "0") {
                            MessageBoxWithOption mb1 = new MessageBoxWithOption("メッセージ", "SQL文正常に実行しました", true, true);
                            mb1.ShowDialog();
                            if (mb1.NotDisPlayThisMsgNext) {
                                NotDisPlayFinshSQLMsgNext = "1";
                            }
                        }
                        // Runs after the success notice; buttonAdd2List_Click reads the box again
                        // rather than using the stripped text.
                        if (checkBoxEXEAndAdd2List.Checked) {
                            buttonAdd2List_Click(sender, e);
                        }
                        labelCommandState.Text = "実行状態:実行完了";
                    }
                } catch (System.Data.OleDb.OleDbException er) {
                    String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                    MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } catch (System.InvalidOperationException er) {
                    String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                    MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } catch (System.SystemException er) {
                    String errwithcommand = "ｺﾏﾝﾄﾞ:" + Commandstr + "\n原因:" + er.Message;
                    MessageBox.Show(this, errwithcommand, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                this.Cursor = Cursors.Default;
                return;
            } 

            MessageBox.Show(this,"実行命令はありません","エラーメッセージ",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
        /// <summary>
        /// Checks the three login fields, then runs the selected list items. The success notice
        /// shows only when EXESQL_FromList returns true and the notice is not turned off.
        /// </summary>
        private void buttonEXESQL_Click(object sender, System.EventArgs e) {
            if (PasswardName.Text == "" || UserName.Text == "" || DataBasename.Text == "") {
                MessageBox.Show(this, "UserIDかDataBase名かPasswardを入力していません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int SelCount = listBoxCommand.SelectedIndices.Count;
            if (SelCount > 0) {
                if (EXESQL_FromList(SelCount, e)&&NotDisPlayFinshSQLMsgNext=="0") {
                    MessageBoxWithOption mb1 = new MessageBoxWithOption("メッセージ", "SQL文正常に実行しました",true,true);
                    mb1.ShowDialog();
                    if (mb1.NotDisPlayThisMsgNext) {
                        NotDisPlayFinshSQLMsgNext = "1";
                    }
                }
            } else {
                MessageBox.Show(this, "実行命令を選択して下さい", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Loads the columns of the chosen dictionary view into the column picker and clears the
        /// table name, so only one source shows as current.
        /// </summary>
        private void ChangeSelectDic(object sender, EventArgs e) {
            if (comboBoxDictionary.Items.Count > 0 ) {
                // Quotes in the view name are doubled to stay inside the SQL literal.
                string ColumnQuery="select COLUMN_NAME from all_tab_columns where TABLE_NAME='" + comboBoxDictionary.Text.Replace("'", "''") + "'";
                SetColumnName(ColumnQuery);
                TableNameList.Text = "";
            }
        }

        /// <summary>
        /// Runs a one-column name query and fills comboBoxDataList from the first column of each
        /// row, resetting its text to "*". It needs all three login fields and opens the session
        /// through ConnectSession.
        /// </summary>
        private void SetColumnName(string Commandcontent) {
        
            if (PasswardName.Text == "" || UserName.Text == "" || DataBasename.Text == "") {
                MessageBox.Show(this, "UserIDかDataBase名かPasswardを入力していません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            try {

                cmdPerson.CommandText = Commandcontent;
                daPerson.SelectCommand = cmdPerson;
                if (!ConnectSession()) {
                    this.Cursor = Cursors.Default;
                    return;
                }
            
                DataSet ds = new DataSet();
                // The table name in this local DataSet is only a key for reading the rows back
                // below.
                daPerson.Fill(ds, "TABLE_NAME");

                Isconnecting = true;
                comboBoxDataList.Items.Clear();
                comboBoxDataList.Text = "*";
                foreach (DataRow dr in ds.Tables["TABLE_NAME"].Rows) {
                    comboBoxDataList.Items.Add(dr[0].ToString());
                }
                this.Cursor = Cursors.Default;
            } catch(System.Data.OleDb.OleDbException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            } catch(System.InvalidOperationException er) {
                MessageBox.Show(this,er.Message,"エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }
        }

        // Avaible for user table
        private void TableNameList_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Looks up columns in user_tab_columns, so only the login user's own tables give
            // results, and then clears the dictionary name.
            if ( TableNameList.Items.Count > 0 ) {
                string ColumnQuery="select COLUMN_NAME from user_tab_columns where TABLE_NAME='" + TableNameList.Text.Replace("'", "''") + "'";
                SetColumnName(ColumnQuery);
                comboBoxDictionary.Text = "";
            }
        }
        private void comboBoxProcessed_SelectedIndexChanged(object sender, System.EventArgs e) {
            //表示中のSELECT文の変更
            // item's count=0でさせないようにしているため、selectedindexchange時は必ず、0より大きい
            if (comboBoxProcessed.Items.Count > 0) {
                object str = comboBoxProcessed.Items[comboBoxProcessed.SelectedIndex];
                dataGrid1.ResetText();
                dataGrid1.DataSource = getDatads.Tables[str.ToString()];
                CurrentDisplaytable = str.ToString();
                dataGrid1.CaptionText=CurrentDisplaytable;
            }
        }

        /// <summary>
        /// Writes the shown result as CSV in Shift-JIS. The first line is the SQL text that names
        /// the table, then the column names each followed by a comma, then one line per row with
        /// commas between values. Example: columns ID and NAME give "ID,NAME," and a row gives
        /// "1,abc".
        /// </summary>
        private void menuItem9_Click(object sender, System.EventArgs e)
        {
            //名前をつけてExcelのCSV形式で保存。
            try {
                SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();

                saveFileDialog1.DefaultExt = "csv";
                saveFileDialog1.Filter = "CSVﾌｧｲﾙ|*.csv|全てのﾌｧｲﾙ|*.*" ;
                //ダイアログを表示する
                if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    //実行結果をファイルに書き込む
                    System.IO.StreamWriter SW = new System.IO.StreamWriter(saveFileDialog1.FileName,false, Encoding.GetEncoding("Shift-JIS")); 
                    SW.WriteLine(CurrentDisplaytable);
                    // The grid's source is the DataTable set by EXESQL_Command2, by
                    // comboBoxProcessed or by the XML load.
                    DataTable dt = (DataTable)dataGrid1.DataSource;
                    int rownum ,colnum;
                    String resultrow = "";
                    for (colnum = 0; colnum < dt.Columns.Count; colnum++) {
                        resultrow = resultrow +dt.Columns[colnum].ColumnName+",";
                    }
                    SW.WriteLine(resultrow);
                    resultrow = "";
                    for (rownum = 0; rownum < dt.Rows.Count; rownum++) {
                        for (colnum = 0; colnum < dt.Columns.Count; colnum++) {
                            resultrow = resultrow + dataGrid1[rownum ,colnum] + ",";
                        }
                        // Drops the trailing comma of each data row; the header line keeps its
                        // comma.
                        resultrow = resultrow.Remove(resultrow.Length-1,1);
                        SW.WriteLine(resultrow);    
                        resultrow = "";
                    }
                    SW.Close();
                }
            } catch (System.IO.IOException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.ArgumentNullException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the table picker with tables owned by the login user, and the dictionary picker
        /// with SYS views whose names start with ALL_, USER_ or DBA_. Both come from one session
        /// and one DataSet.
        /// </summary>
        private void buttonGetTableList_Click(object sender, System.EventArgs e)
        {
            //ユーザテーブル一覧とビュー（ALL_、USER_、DBA_）の取得
            if (PasswardName.Text == "" || UserName.Text == "" || DataBasename.Text == "" ) {
                MessageBox.Show(this, "UserIDかDataBase名かPasswardを入力していません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try {
                this.Cursor = Cursors.WaitCursor;
                // User in this SQL refers to the current session's user, not to the text box.
                cmdPerson.CommandText = "select distinct TABLE_NAME from all_tables where OWNER=User";
                daPerson.SelectCommand = cmdPerson;
                if (!ConnectSession()) {
                    this.Cursor = Cursors.Default;
                    return;
                }
                //DataSourceをDataTableに設定
                DataSet ds = new DataSet();
                // Each result goes into its own named table of the same DataSet, so the two lists
                // stay apart.
                daPerson.Fill(ds, "TABLE_NAME");

                cmdPerson.CommandText = "Select distinct view_name from all_views " + 
                    " Where (view_name like 'ALL_%' OR view_name like 'USER_%' OR view_name like 'DBA_%') and owner='SYS'";
                daPerson.SelectCommand = cmdPerson;
                daPerson.Fill(ds, "VIEW_NAME");

                // Both pickers are cleared before refilling, so names from an earlier login don't
                // remain.
                TableNameList.Items.Clear();
                TableNameList.Text = "";
                //テーブル名のみ、コンボボックスに追加
                foreach (DataRow dr in ds.Tables["TABLE_NAME"].Rows) {
                    TableNameList.Items.Add(dr["TABLE_NAME"].ToString());
                }

                //ビュー名のみ、コンボボックスに追加
                comboBoxDictionary.Items.Clear();
                comboBoxDictionary.Text = "";
                foreach (DataRow dr in ds.Tables["VIEW_NAME"].Rows) {
                    comboBoxDictionary.Items.Add(dr["VIEW_NAME"].ToString());
                }
                Isconnecting = true;
            }catch(System.Data.OleDb.OleDbException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }catch(System.InvalidOperationException er) {
                MessageBox.Show(this,er.Message,"エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
                return;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Drops every stored result: the DataSet is replaced, the history picker is emptied and
        /// the shown table is cleared.
        /// </summary>
        private void buttonClearHistory_Click(object sender, System.EventArgs e)
        {
            //処理済みLISTをAll消す
            if (comboBoxProcessed.Items.Count > 0) {
                getDatads.Clear();
                getDatads = new DataSet();
                comboBoxProcessed.Items.Clear();
                comboBoxProcessed.Text = "";
                DataTable dt = (DataTable)dataGrid1.DataSource;
                dt.Clear();
                dataGrid1.CaptionText = "";
            }
        }

        private void menuItem7_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A right click enables Copy only when a stored result exists, which menuItem8_Click reads
        /// from the grid.
        /// </summary>
        private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button.ToString()=="Right") {
                if (comboBoxProcessed.Items.Count > 0) {
                    menuItem8.Enabled = true;
                } else {
                    menuItem8.Enabled = false;
                }
            }
        }
        private void comboBoxProcessed_DropDown(object sender, System.EventArgs e)
        {
            // Widens the drop-down so long SELECT texts are readable in it.
            CountDropDown(ref comboBoxProcessed);
        }
        private void comboBoxCommandList_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref comboBoxCommandList);
        }

        /// <summary>
        /// Widens a combo box's drop-down to fit its widest item, capped at the primary screen
        /// width, and never narrows it. Example: a width of 104 and an item measuring 300 pixels
        /// give 300; on a 1280-wide screen an item of 2000 pixels gives 1280.
        /// </summary>
        private void CountDropDown(ref ComboBox ObjectComboBox) {
            int GreatLen;
            string tmpListItem;

            Rectangle CurrentScreen = Screen.PrimaryScreen.Bounds;
            Graphics textGraphics = ObjectComboBox.CreateGraphics();
            for (int i = 0; i < ObjectComboBox.Items.Count; i++) {
                tmpListItem = ObjectComboBox.Items[i].ToString();
                GreatLen = (int)(textGraphics.MeasureString(tmpListItem, ObjectComboBox.Font).Width);
                if (GreatLen > ObjectComboBox.DropDownWidth) {
                    ObjectComboBox.DropDownWidth = Math.Min(CurrentScreen.Width, GreatLen);
                }
            }
            textGraphics.Dispose();
        }

        private void comboBoxFunction_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref comboBoxFunction);
        }

        private void comboBoxDataList_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref comboBoxDataList);
        }

        private void TableNameList_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref TableNameList);
        }

        private void DropDownDictionaryList(object sender, System.EventArgs e)
        {
            CountDropDown(ref comboBoxDictionary);
        }

        private void comboBoxKeyWord_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref comboBoxKeyWord);
        }

        /// <summary>
        /// Copies the selected grid rows as comma-separated text with a column header line. With no
        /// rows selected, only the current cell's value is copied.
        /// </summary>
        private void menuItem8_Click(object sender, System.EventArgs e)
        {
            //選択行をクリップボードにコピー
            int rownum, colnum;
            int chosecount = 0;
            DataTable dt = (DataTable)dataGrid1.DataSource;
            string resultrow = "";
            // The header is each column name followed by a comma, for example "ID,NAME,".
            for (colnum = 0; colnum < dt.Columns.Count; colnum++) {
                resultrow = resultrow + dt.Columns[colnum].ColumnName;
                resultrow = resultrow +",";
            }
            for (rownum = 0; rownum < dt.Rows.Count; rownum++) {
                // Each selected row starts a new line and loses its final comma. For example, two
                // selected rows give "ID,NAME,", then "1,a" and "2,b" on their own lines.
                if (dataGrid1.IsSelected(rownum)) {
                    chosecount++;
                    resultrow = resultrow + "\n";
                    for (colnum = 0; colnum < dt.Columns.Count; colnum++) {
                        resultrow = resultrow + dataGrid1[rownum,colnum]+",";
                    }

                    resultrow = resultrow.Remove(resultrow.Length-1,1);
                }
            }
            if (chosecount == 0) {
                // With no rows selected, the whole header text is replaced by the single current
                // cell value.
                resultrow = dataGrid1[dataGrid1.CurrentCell].ToString();
            }
            Clipboard.SetDataObject(resultrow);

        }

        /// <summary>
        /// Loads options and login history from HKLM\Software\SQLGeneration; a missing key or value
        /// leaves the field's default. History entries for i from 0 to n-1 are read from
        /// DataBasename{i}, UserID{i} and PassWard{i} into the three parallel lists, with n capped
        /// at 50.
        /// </summary>
        private void ReadSetting() {
            RegistryKey dkmachine = Registry.LocalMachine.OpenSubKey("Software");
            if (dkmachine!=null) {
                RegistryKey SQLGeneration = dkmachine.OpenSubKey("SQLGeneration");
                if (SQLGeneration!=null) {
                    RegistryKey LoginData = SQLGeneration.OpenSubKey("LoginData");
                    if (LoginData!=null) {
                        // Read back as an int, matching the int that SaveSetting writes.
                        LoginInforSave = (int)LoginData.GetValue("IsSaveLoginInfor",1);
                        if (LoginInforSave>0) {
                            menuItem16.Checked = true;
                        } else {
                            menuItem16.Checked = false;
                        }
                        if (menuItem16.Checked) {
                            // DBNameNumAtReg remembers how many numbered values exist, which
                            // menuItem18_Click uses to delete them.
                            DBNameNumAtReg = Math.Min(USERNAMEHISNUM, (int)LoginData.GetValue("DataBaseNameNum", 0));
                            string name, user,pass;
                            for (int i = 0; i < DBNameNumAtReg; i++) {
                                name = "DataBasename" + i.ToString();
                                name = (string)LoginData.GetValue(name);
                                user = "UserID" + i.ToString();
                                user = (string)LoginData.GetValue(user);
                                pass = "PassWard" + i.ToString();
                                pass = UnprotectPassWard((string)LoginData.GetValue(pass));
                                DataBasename.Items.Add(name);
                                UserName.Items.Add(user);
                                PassWordHis.Add(pass);
                            }
                            // Restores the login that was in the fields at the last close; the
                            // password is decrypted the same way as the history.
                            DataBasename.Text = (string)LoginData.GetValue("CurrentDataBasename");
                            UserName.Text = (string)LoginData.GetValue("CurrentUserID");
                            PasswardName.Text = UnprotectPassWard((string)LoginData.GetValue("CurrentPassWard"));
                        }
                        LoginData.Close();
                    }
                    // The field's current value is the default, so a missing registry value keeps
                    // "0".
                    NotDisPlayFinshSQLMsgNext = (string)SQLGeneration.GetValue("NotDisPlayFinshSQLMsgNext", NotDisPlayFinshSQLMsgNext);
                    NotDisPlayAddSqlPlusCommandMsgNext = (string)SQLGeneration.GetValue("NotDisPlayAddSqlPlusCommandMsgNext", NotDisPlayAddSqlPlusCommandMsgNext);
                    EditorEXE = (string)SQLGeneration.GetValue("EditorName", EditorEXE);
                    string readstr="";
                    readstr = (string)SQLGeneration.GetValue("AutoRead", readstr);
                    // SaveSetting writes bool.ToString(), that is "True" or "False", so the
                    // comparison lower-cases first.
                    if (readstr.ToLower() == "true") {
                        menuItemAutoRead.Checked = true;
                        // Read only when auto-read is on, which is why the constructor's test sees
                        // null otherwise.
                        AutoReadFilename = (string)SQLGeneration.GetValue("AutoReadFileName", Filename);
                    }
                    readstr = "";
                    readstr = (string)SQLGeneration.GetValue("AutoSave", readstr);
                    if (readstr.ToLower() == "true") {
                        menuItemAutoSave.Checked = true;
                    }
                    readstr = "";
                    readstr = (string)SQLGeneration.GetValue("CursorRecover", readstr);
                    // Cursor recovery is on by default in the designer, so only an explicit
                    // "False" turns it off.
                    if (readstr.ToLower() == "false") {
                        menuItemRecoverCursor.Checked = false;
                    }
                    SQLGeneration.Close();
                }
                dkmachine.Close();
            }
        }
        /// <summary>
        /// Passwords are kept in the registry encrypted for the current user (DPAPI), as Base64.
        /// </summary>
        private static string ProtectPassWard(string pass) {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pass), null, DataProtectionScope.CurrentUser));
        }
        /// <summary>
        /// A missing value stays null, and one written in plain text before encryption is read as
        /// it is.
        /// </summary>
        private static string UnprotectPassWard(string pass) {
            try {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(pass), null, DataProtectionScope.CurrentUser));
            } catch (System.ArgumentNullException) {
                return pass;
            } catch (System.FormatException) {
                return pass;
            } catch (CryptographicException) {
                return pass;
            }
        }
        /// <summary>
        /// Writes settings and, when enabled, the login history (up to 50 entries, with passwords
        /// encrypted) under HKLM. When auto-read is on, the path stored for the next start is the
        /// fixed temp file that SQLGeneration_Closed writes.
        /// </summary>
        private void SaveSetting() {
            RegistryKey dkmachine = Registry.LocalMachine.OpenSubKey("Software",true);
            RegistryKey SQLGeneration = dkmachine.CreateSubKey("SQLGeneration");
            RegistryKey LoginData = SQLGeneration.CreateSubKey("LoginData");
            LoginData.SetValue("IsSaveLoginInfor",LoginInforSave);
            if (LoginInforSave > 0) {
                // savenum never exceeds 50 or the length of either list; for example, 60 entries
                // save as 50.
                int savenum = Math.Min(Math.Min(DataBasename.Items.Count, UserName.Items.Count), USERNAMEHISNUM);
                LoginData.SetValue("DataBaseNameNum", savenum);
                for (int i = 0; i < savenum; i++) {
                    string name = "DataBasename" + i.ToString();
                    // The loop writes entries at index 0 upward, the most recent first, matching
                    // the order ReadSetting adds them back.
                    LoginData.SetValue(name, DataBasename.Items[i]);
                    name = "UserID" + i.ToString();
                    LoginData.SetValue(name, UserName.Items[i]);
                    name = "PassWard" + i.ToString();
                    LoginData.SetValue(name, ProtectPassWard((string)PassWordHis[i]));
                }
                // The current login is stored only when some history exists.
                if (DataBasename.Items.Count > 0) {
                    LoginData.SetValue("CurrentDataBasename", DataBasename.Text);
                    LoginData.SetValue("CurrentUserID", UserName.Text);
                    LoginData.SetValue("CurrentPassWard", ProtectPassWard(PasswardName.Text));
                }
            }
            LoginData.Close();
            SQLGeneration.SetValue("NotDisPlayFinshSQLMsgNext", NotDisPlayFinshSQLMsgNext);
            SQLGeneration.SetValue("NotDisPlayAddSqlPlusCommandMsgNext", NotDisPlayAddSqlPlusCommandMsgNext);
            SQLGeneration.SetValue("EditorName", EditorEXE);
            SQLGeneration.SetValue("AutoRead", menuItemAutoRead.Checked.ToString());
            SQLGeneration.SetValue("CursorRecover", menuItemRecoverCursor.Checked.ToString());
            if (menuItemAutoRead.Checked) {
                // The fixed temp path is stored because SQLGeneration_Closed writes the list there
                // whenever auto-read is on.
                SQLGeneration.SetValue("AutoReadFileName",StartDir + "\\$SQLGenerationTemp.sql");
            } else {
                SQLGeneration.SetValue("AutoReadFileName", "");
            }
            SQLGeneration.SetValue("AutoSave", menuItemAutoSave.Checked.ToString());
            SQLGeneration.Close();
            dkmachine.Close();
        }
        /// <summary>
        /// Order on close: first end the session, with a commit prompt if data changed. Then save
        /// the keywords. Then write the list to the temp file for auto-read, keeping Filename and
        /// HasBeenEdited as they were. Then offer the normal save. Registry settings are written
        /// last.
        /// </summary>
        private void SQLGeneration_Closed(object sender, System.EventArgs e)
        {
            // Closing the session first settles pending changes before anything is written.
            menuItemCutConnection_Click(sender, e);

            string KeyWordFile = StartDir + "\\KeyWordFile.ini";
            // Rewrites the keyword file from the current picker items, which the constructor reads
            // back, skipping duplicates.
            System.IO.StreamWriter SW = new System.IO.StreamWriter(KeyWordFile, false, Encoding.GetEncoding("Shift-JIS")); 

            for (int i = 0; i < comboBoxKeyWord.Items.Count; i++) {
                SW.WriteLine(comboBoxKeyWord.Items[i].ToString());
            }
            SW.Close();

            int listitemcount = listBoxCommand.Items.Count;

            // With auto-read on, an empty list deletes the temp file, so the next start restores
            // nothing.
            if (menuItemAutoRead.Checked) {
                if (listitemcount>0) {
                    // menuItem3_Click writes to Filename and clears HasBeenEdited, so both are
                    // saved and restored around it; otherwise the temp save would hide unsaved
                    // edits from the prompts below.
                    string tmpFilename = Filename;
                    bool tmpflag = HasBeenEdited;
                    Filename = StartDir + "\\$SQLGenerationTemp.sql";
                    menuItem3_Click(sender, e);
                    Filename = tmpFilename;
                    HasBeenEdited = tmpflag;
                } else {
                    try {
                        FileInfo fl = new FileInfo(StartDir + "\\$SQLGenerationTemp.sql");
                        if (fl.Exists) {
                            fl.Delete();
                        }
                    } catch (System.IO.IOException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.UnauthorizedAccessException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.ArgumentNullException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.NotSupportedException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            if (menuItemAutoSave.Checked) {
                if (HasBeenEdited) {
                    if (Filename != "") {
                        menuItem3_Click(sender, e);
                    } else {
                        DialogResult dlgres1 = MessageBox.Show(this, "ファイル名を指定しないと、自動保存出来ません。ファイル名指定して保存しますか", "メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (dlgres1 == DialogResult.Yes) {
                            menuItem4_Click(sender, e);
                        }
                    }
                }
            } else {
                if (HasBeenEdited) {
                    DialogResult dlgres1 = MessageBox.Show(this, "編集したSQLを保存しますか", "メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (dlgres1 == DialogResult.Yes) {
                        if (Filename == "") {
                            menuItem4_Click(sender, e);
                        } else {
                            menuItem3_Click(sender, e);
                        }
                    }
                }
            }
            SaveSetting();
        }

        private void dataGrid1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control == true) {
                // Ctrl+Insert and Ctrl+C both copy.
                // KeyCode, not KeyValue: under Mono KeyValue keeps the Ctrl bit.
                if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.C) {
                    // Copies only when the right-click handler has enabled Copy, that is after a
                    // right click with stored results.
                    if (menuItem8.Enabled) {
                        menuItem8_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Sets file actions from the current state each time the menu opens. CSV export needs a
        /// stored result, Save needs list items and a Filename, and Save As needs list items.
        /// </summary>
        private void menuItem1_Popup(object sender, System.EventArgs e)
        {
            if (comboBoxProcessed.Items.Count > 0) {
                menuItem9.Enabled = true;
            } else {
                menuItem9.Enabled = false;
            }
            if (listBoxCommand.Items.Count > 0) {
                if (Filename != "") {
                    menuItem3.Enabled = true;
                    menuItem10.Enabled = true;
                }
                menuItem4.Enabled = true;
            } else {
                menuItem3.Enabled = false;
                menuItem4.Enabled = false;
            }

        }
        /// <summary>
        /// Asks for a .sql file and reads it with ReadSqlToList, joining lines into statements up
        /// to ";". With IsClearList, the list is replaced and the file becomes Filename with no
        /// pending edits. Otherwise the statements are appended and the list counts as edited.
        /// Returns true and the path when a file was chosen, or false and "" on cancel.
        /// </summary>
        private bool AddCommand2ListBox(bool IsClearList,out string ReadFile) {
            bool IsResult = false;
            ReadFile = "";
            try {
                OpenFileDialog OpenSQLFile = new System.Windows.Forms.OpenFileDialog();
                OpenSQLFile.DefaultExt = "sql";
                OpenSQLFile.Filter = "SQLﾌｧｲﾙ|*.sql|全てのﾌｧｲﾙ|*.*";
                if (OpenSQLFile.ShowDialog() == DialogResult.OK) {
                    if (IsClearList == true) {
                        listBoxCommand.Items.Clear();
                        MarkList.Clear();
                    }
                    String tmpfile = OpenSQLFile.FileName;
                    ReadSqlToList(ref tmpfile);
                    if (IsClearList == true) {
                        Filename = OpenSQLFile.FileName;
                        HasBeenEdited = false;
                    } else {
                        HasBeenEdited = true;
                    }
                    ReadFile = OpenSQLFile.FileName;
                    IsResult = true;
                }
            } catch (System.IO.IOException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.ArgumentNullException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return IsResult;
        }
        /// <summary>
        /// Appends a file's statements, and adopts that file as Filename only when none was set.
        /// </summary>
        private void menuItem10_Click(object sender, System.EventArgs e)
        {
            //SQLをファイルから読み込み
            
            bool IsClearList = false;
            string readfile;
            if (AddCommand2ListBox(IsClearList,out readfile) && Filename == "") {
                Filename = readfile;
                SqlFileName.Text = readfile;
            }
        }

        private void SQLGeneration_Resize(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Enables delete, edit, copy and the move buttons only while something is selected.
        /// Editing in the external editor needs only a non-empty list.
        /// </summary>
        private void listBoxCommand_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if (listBoxCommand.SelectedIndices.Count > 0) {
                button2.Enabled = true;
                buttonEdit.Enabled = true;
                menuItemListCopy.Enabled = true;
                buttonListitemDown.Enabled = true;
                buttonListItemUp.Enabled = true;
                labelCommandState.Text = "実行状態：実行待ち";
            } else {
                button2.Enabled = false;
                buttonEdit.Enabled = false;
                menuItemListCopy.Enabled = false;
                buttonListitemDown.Enabled = false;
                buttonListItemUp.Enabled = false;
                labelCommandState.Text = "";
            }

            if (listBoxCommand.Items.Count > 0) {
                menuItemEditByEditor.Enabled = true;
            } else {
                menuItemEditByEditor.Enabled = false;
            }
            
        }

        private void CommandContent_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control == true) {
                // Ctrl+A selects all text in the box.
                if (e.KeyCode == Keys.A) {
                    CommandContent.SelectAll();
                }
            }
        }

        private void menuItem13_Click(object sender, System.EventArgs e)
        {
            // Empties the box without touching the list.
            CommandContent.Clear();
        }

        private void menuItem12_Click(object sender, System.EventArgs e)
        {
            // Copies the whole box text, line breaks included, to the clipboard.
            Clipboard.SetDataObject(CommandContent.Text);
        }

        /// <summary>
        /// Switching sorting on re-sorts the current column names; switching it off keeps their
        /// present order for later additions.
        /// </summary>
        private void checkBoxColumnSort_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxColumnSort.Checked) {
                comboBoxDataList.Sorted = true;
            } else {
                comboBoxDataList.Sorted = false;
            }
        }

        /// <summary>
        /// Appends every dropped file one raw line per item, without joining statements up to ";".
        /// The first dropped file becomes Filename only when none was set and the list has no
        /// unsaved edits.
        /// </summary>
        private void listBoxCommand_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // GetData returns the dropped paths as a string array, and its length is the number of
            // files.
            int SQLFileNum = ((string[])e.Data.GetData(DataFormats.FileDrop)).GetLength(0);
            if (SQLFileNum > 0) {
                string[] SQLFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                int index;
                for (int i = 0; i < SQLFileNum; i++) {
                    System.IO.StreamReader sr = new System.IO.StreamReader(SQLFiles[i], Encoding.GetEncoding("Shift-JIS")); 

                    string readdata;
                    while ((readdata = sr.ReadLine()) != null) {
                        index = listBoxCommand.Items.Add(readdata);
                        SetHorizontalExtentSize(index);
                        MarkList.Add(false);
                    }
                    sr.Close();
                }
                // The first dropped file becomes Filename only when no file was set and the list
                // had no pending edits; otherwise the list counts as edited.
                if (Filename == "" && !HasBeenEdited) {
                    Filename = SQLFiles[0];
                    SqlFileName.Text = Filename;
                    HasBeenEdited = false;
                } else {
                    HasBeenEdited = true;
                }
            }
        }

        
        /// <summary>
        /// Accepts file drops only, as a copy; anything else shows the no-drop cursor.
        /// </summary>
        private void listBoxCommand_DragDropEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.Copy;
            } else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Copies the selected items in list order, each followed by a newline.
        /// </summary>
        private void menuItemListCopy_Click(object sender, System.EventArgs e)
        {
            int SelNum = listBoxCommand.SelectedIndices.Count;
            if (SelNum > 0) {
                string TextStr = "";
                for (int i = 0; i < SelNum; i++) {
                    TextStr = TextStr + listBoxCommand.Items[listBoxCommand.SelectedIndices[i]].ToString() + "\n";
                }
                Clipboard.SetDataObject(TextStr);
            }

        }

        /// <summary>
        /// Hiding the list while selecting avoids a repaint for each item.
        /// </summary>
        private void menuItemListAllSel_Click(object sender, System.EventArgs e)
        {
            int ItemNum = listBoxCommand.Items.Count;
            listBoxCommand.Hide();
            for (int i = 0; i < ItemNum; i++) {
                listBoxCommand.SetSelected(i, true);
            }
            listBoxCommand.Show();
        }

        /// <summary>
        /// With Ctrl: Insert or C copies and A selects all. Without Ctrl: Delete removes the
        /// selection, F6 jumps to the previous mark and F7 jumps to the next.
        /// </summary>
        private void listBoxCommand_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Control == true) {
                switch (e.KeyCode) {
                    case Keys.Insert: case Keys.C:// Ctrl+C,Ctrl+Insert:Copy
                        if (menuItemListCopy.Enabled) {
                            menuItemListCopy_Click(sender, e);
                        }
                        break;
                    case Keys.A:
                        menuItemListAllSel_Click(sender, e);
                        break;
                    default:
                        break;
                }
            } else {
                // Without Ctrl, KeyValue matches the key code directly.
                switch (e.KeyValue) {
                    case (int)Keys.Delete:
                        button2_Click(sender, e);
                        break;
                    case (int)Keys.F6:
                        Jump2Front_Click(sender, e);
                        break;
                    case (int)Keys.F7:
                        menuItem19_Click(sender, e);
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Connects with the fields as they are; if a reconnect is declined, the old session stays
        /// open.
        /// </summary>
        private void menuItemConnectServer_Click(object sender, System.EventArgs e)
        {
            ConnectSession();
        }

        /// <summary>
        /// Closes the session when it is open. Pending changes are committed on Yes and rolled back
        /// on No; there is no cancel. SQLGeneration_Closed also runs this method.
        /// </summary>
        private void menuItemCutConnection_Click(object sender, System.EventArgs e)
        {
            if (Isconnecting == true) {
                if (NeedCommitFlag == true) {
                    // IF NOT COMMIT DO YOU WANT
                    DialogResult exeret = MessageBox.Show(this, "DB変更しましたが、Commitしますか", "メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (exeret == DialogResult.Yes) {
                        cmdPerson.Transaction.Commit();
                    } else {
                        cmdPerson.Transaction.Rollback();
                    }
                    NeedCommitFlag = false;
                }
                cnOra.Close();

                Isconnecting = false;
            }

        }

        /// <summary>
        /// Writes the list to the temp file, records its write time and opens the file in the
        /// external editor. timer1 then polls each second in TimeOut. EditingFlag blocks a second
        /// editing session until the editor exits. Nothing starts when the list is empty or the
        /// editor path is neither an existing file nor a bare name.
        /// </summary>
        private void menuItemClickEditByEditor(object sender, System.EventArgs e)
        {
            if (EditingFlag) {
                MessageBox.Show(this, "既に編集中です", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (EditorEXE == "") {
                EditorEXE = "NOTEPAD.EXE";
            }
            try {
                FileInfo fl = new FileInfo(EditorEXE);
                // FileInfo resolves a bare name such as NOTEPAD.EXE against the current directory
                // only, so a bare editor name is left to the shell to find.
                if ((fl.Exists || Path.GetFileName(EditorEXE) == EditorEXE) && listBoxCommand.Items.Count > 0) {
                    // Same save-and-restore of Filename and HasBeenEdited as in
                    // SQLGeneration_Closed, so writing the temp file doesn't count as a save.
                    string tmpFilename = Filename;
                    bool tmpflag = HasBeenEdited;
                    Filename = StartDir + "\\$SQLGenerationTemp.sql";
                    menuItem3_Click(sender, e);
                    Filename = tmpFilename;
                    HasBeenEdited = tmpflag;

                    fl = new FileInfo(StartDir + "\\$SQLGenerationTemp.sql");
                    if (fl.Exists) {
                        EditingFilelastWritetime = fl.LastWriteTime;
                    }

                    newProcess = new Process();
                    newProcess.StartInfo.FileName = EditorEXE;
                    // The path is quoted so a StartDir that contains spaces reaches the editor as
                    // one argument.
                    newProcess.StartInfo.Arguments = "\"" + Path.Combine(StartDir, "$SQLGenerationTemp.sql") + "\"";
                    // The shell launch lets a bare name such as NOTEPAD.EXE be found on the search
                    // path.
                    newProcess.StartInfo.UseShellExecute = true;
                    newProcess.StartInfo.CreateNoWindow = true;
                    newProcess.Start();
                    timer1.Interval = 1000;
                    timer1.Start();
                    EditingFlag = true;
                    EditingFileName = StartDir + "\\$SQLGenerationTemp.sql";
                }
            } catch (System.ArgumentNullException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.UnauthorizedAccessException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.IO.PathTooLongException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.NotSupportedException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.ArgumentException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.ComponentModel.Win32Exception er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.ObjectDisposedException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.InvalidOperationException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void menuItemSetEditor_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog SpecifyEditor = new System.Windows.Forms.OpenFileDialog();
            SpecifyEditor.DefaultExt = "exe";
            SpecifyEditor.Filter = "Editorﾌｧｲﾙ|*.exe";
            // Only a chosen file changes EditorEXE; cancelling keeps the previous editor.
            if (SpecifyEditor.ShowDialog() == DialogResult.OK) {
                EditorEXE = SpecifyEditor.FileName;
            }

        }
        /// <summary>
        /// Appends statements from a Shift-JIS file. Lines are trimmed, blank ones skipped, and the
        /// rest joined with spaces until a line ends in ";", which closes one item. Example:
        /// "select *" then "from EMP;" give " select * from EMP;" with a leading space. Text after
        /// the last ";" is not added.
        /// </summary>
        private void ReadSqlToList(ref string EditingFileName) {
            try {
                System.IO.StreamReader sr = new System.IO.StreamReader(EditingFileName, Encoding.GetEncoding("Shift-JIS")); 
                string readdata;
                string tmpReadData = "";
                while ((readdata = sr.ReadLine()) != null) {
                    readdata = readdata.Trim();
                    if (readdata.Length>0) {
                        tmpReadData = tmpReadData + " " +readdata;
                        if (readdata.EndsWith(";")) {
                            int index = listBoxCommand.Items.Add(tmpReadData);
                            SetHorizontalExtentSize(index);
                            MarkList.Add(false);
                            tmpReadData = "";
                        }
                    }
                }
                sr.Close();
            }catch (System.IO.IOException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }catch (System.ArgumentNullException er) {
                MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Runs each second while the editor is open. Once the editor exits, the timer stops, and
        /// if the temp file's write time changed, the user may reload the list from it. A reload
        /// joins statements by ";", clears all marks and marks the list as edited.
        /// </summary>
        private void TimeOut(object sender, System.EventArgs e)
        {
            if (EditingFlag && newProcess.HasExited) {
                timer1.Stop();
                EditingFlag = false;
                if (EditingFileName.Equals(StartDir + "\\$SQLGenerationTemp.sql")) {
                    try {
                        FileInfo fl = new FileInfo(EditingFileName);
                        if (fl.Exists) {
                            if (!fl.LastWriteTime.Equals(this.EditingFilelastWritetime)) {
                                if (MessageBox.Show(this, "SQL一覧が外部Editorで更新しました。再Loadしますか", "メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                                    listBoxCommand.Hide();
                                    listBoxCommand.Items.Clear();
                                    MarkList.Clear();
                                    ReadSqlToList(ref EditingFileName);
                                    HasBeenEdited = true;
                                    listBoxCommand.Show();
                                }
                            }
                        }
                    } catch (System.ArgumentNullException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.UnauthorizedAccessException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.IO.PathTooLongException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    } catch (System.NotSupportedException er) {
                        MessageBox.Show(this, er.Message, "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

        }

        private void menuItemAutoSave_Click(object sender, System.EventArgs e)
        {
            // The new state is stored by SaveSetting on close and read by SQLGeneration_Closed.
            menuItemAutoSave.Checked = !menuItemAutoSave.Checked;
        }

        private void menuItemAutoRead_Click(object sender, System.EventArgs e)
        {
            // The choice takes effect at the next start, through the path SaveSetting writes.
            menuItemAutoRead.Checked = !menuItemAutoRead.Checked;
        }

        /// <summary>
        /// Reads tables from an XML file into getDatads and adds names not yet listed to the
        /// history picker. The first table in the DataSet becomes the one shown.
        /// </summary>
        private void menuItemReadXML2Grid_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog OpenXMLFile = new System.Windows.Forms.OpenFileDialog();
            OpenXMLFile.DefaultExt = "xml";
            OpenXMLFile.Filter = "XMLﾌｧｲﾙ|*.xml";
            if (OpenXMLFile.ShowDialog() == DialogResult.OK) {
                int i = 0;
                getDatads.ReadXml(OpenXMLFile.FileName, XmlReadMode.Auto);
                foreach (DataTable dt in getDatads.Tables) {
                    if (comboBoxProcessed.FindStringExact(dt.ToString()) == -1) {
                        comboBoxProcessed.Items.Add(dt);
                    }
                    if (i == 0) {
                        dataGrid1.DataSource = dt;
                        dataGrid1.CaptionText = dt.TableName;
                        comboBoxProcessed.Text = dt.TableName;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Writes every stored result table as XML without a schema; with no stored result it shows
        /// an error instead.
        /// </summary>
        private void menuItemWrite2XML_Click(object sender, System.EventArgs e)
        {
            if (comboBoxProcessed.Items.Count > 0) {
                SaveFileDialog SaveXMLFile = new System.Windows.Forms.SaveFileDialog();
                SaveXMLFile.DefaultExt = "xml";
                SaveXMLFile.Filter = "XMLﾌｧｲﾙ|*.xml";
                if (SaveXMLFile.ShowDialog() == DialogResult.OK) {
                    getDatads.WriteXml(SaveXMLFile.FileName, XmlWriteMode.IgnoreSchema);
                }
            } else {
                MessageBox.Show(this, "DataSetに何もありません", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves one selected item up by removing it and inserting it at the index above, then
        /// swaps the two MarkList entries. Example: item 3 moves to 2, and the old item 2 becomes
        /// 3. The first item stays where it is.
        /// </summary>
        private void buttonListItemUp_Click(object sender, System.EventArgs e)
        {
            int SelCount = listBoxCommand.SelectedItems.Count;

            if (SelCount == 1) {
                System.Windows.Forms.ListBox.SelectedIndexCollection SelectIndexList = listBoxCommand.SelectedIndices;
                int ListIndex = SelectIndexList[0];
                if (ListIndex > 0) {
                    string tmpStr = listBoxCommand.Items[ListIndex].ToString();
                    listBoxCommand.Items.RemoveAt(ListIndex);
                    listBoxCommand.Items.Insert(ListIndex - 1, tmpStr);
                    listBoxCommand.Focus();
                    listBoxCommand.SelectedIndex = ListIndex - 1;
                    object tmpMark = MarkList[ListIndex];
                    MarkList[ListIndex] = MarkList[ListIndex - 1];
                    MarkList[ListIndex - 1] = tmpMark;
                    HasBeenEdited = true;
                }
            } else {
                MessageBox.Show(this, "移動したいSQL文１つを選択して下さい", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Inserts a copy two places on and then removes the original, which shifts the copy back
        /// by one. Example: in a list of 4, item 1 is copied to index 3, and removing index 1
        /// leaves it at 2. The last item stays where it is.
        /// </summary>
        private void buttonListitemDown_Click(object sender, System.EventArgs e)
        {
            int SelCount = listBoxCommand.SelectedItems.Count;

            if (SelCount == 1) {
                System.Windows.Forms.ListBox.SelectedIndexCollection SelectIndexList = listBoxCommand.SelectedIndices;
                int ListIndex = SelectIndexList[0];
                if (ListIndex + 1 < listBoxCommand.Items.Count) {
                    string tmpStr = listBoxCommand.Items[ListIndex].ToString();
                    listBoxCommand.Items.Insert(ListIndex + 2, tmpStr);
                    listBoxCommand.Items.RemoveAt(ListIndex);
                    listBoxCommand.Focus();
                    listBoxCommand.SelectedIndex = ListIndex + 1;
                    object tmpMark = MarkList[ListIndex];
                    MarkList[ListIndex] = MarkList[ListIndex + 1];
                    MarkList[ListIndex + 1] = tmpMark;
                    HasBeenEdited = true;
                }
            } else {
                MessageBox.Show(this, "移動したいSQL文１つを選択して下さい", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void menuItemRecoverCursor_Click(object sender, System.EventArgs e)
        {
            // Read by EXESQL_Command2 on every rerun and saved as "True" or "False".
            menuItemRecoverCursor.Checked = !menuItemRecoverCursor.Checked;
        }

        private void menuItemHelp_Click(object sender, System.EventArgs e)
        {
            // Opens the compiled help file that sits next to the executable.
            string HelpFilePath = Application.StartupPath +"\\SQLGeneration.chm";
            Help.ShowHelp(this, HelpFilePath);
        }

        private void DataBasename_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref DataBasename);
        }

        private void UserName_DropDown(object sender, System.EventArgs e)
        {
            CountDropDown(ref UserName);
        }

        private void DataBasename_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Removing the selected entry (menuItem17_Click) leaves no selection to fill from.
            if (DataBasename.SelectedIndex >= 0) {
                // Relies on the three history lists sharing indices, so the picked database's user
                // and password come from the same position.
                UserName.Text = (string)UserName.Items[DataBasename.SelectedIndex];
                PasswardName.Text = (string)PassWordHis[DataBasename.SelectedIndex];
            }
        }

        private void UserName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Removing the selected entry (menuItem17_Click) leaves no selection to fill from.
            if (UserName.SelectedIndex >= 0) {
                // Same pairing by index as DataBasename_SelectedIndexChanged, from the user side.
                DataBasename.Text = (string)DataBasename.Items[UserName.SelectedIndex];
                PasswardName.Text = (string)PassWordHis[UserName.SelectedIndex];
            }
        }

        private void menuItem16_Click(object sender, System.EventArgs e)
        {
            // Flips the menu check and keeps LoginInforSave in step; SaveSetting reads the number
            // on close.
            if (menuItem16.Checked) {
                LoginInforSave = 0;
                menuItem16.Checked = false;
            } else {
                LoginInforSave = 1;
                menuItem16.Checked = true;
            }
        }

        /// <summary>
        /// Removes the first history entry matching both the shown user and database from all three
        /// lists, then clears the three fields.
        /// </summary>
        private void menuItem17_Click(object sender, System.EventArgs e)
        {
            int count = UserName.Items.Count;
            for (int i = 0; i < count; i++) {
                if (UserName.Items[i].ToString() == UserName.Text && DataBasename.Items[i].ToString() == DataBasename.Text) {
                    UserName.Items.RemoveAt(i);
                    UserName.Text = "";
                    DataBasename.Items.RemoveAt(i);
                    DataBasename.Text = "";
                    PassWordHis.RemoveAt(i);
                    PasswardName.Text = "";
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the history in memory and deletes registry values numbered below DBNameNumAtReg,
        /// plus the current-login values. A missing value is ignored because the throw flag is
        /// false.
        /// </summary>
        private void menuItem18_Click(object sender, System.EventArgs e)
        {
            UserName.Items.Clear();
            DataBasename.Items.Clear();
            PassWordHis.Clear();
            RegistryKey dkmachine = Registry.LocalMachine.OpenSubKey("Software", true);
            RegistryKey SQLGeneration = dkmachine.CreateSubKey("SQLGeneration");
            RegistryKey LoginData = SQLGeneration.CreateSubKey("LoginData");
            if (LoginData != null) {
                string name;
                LoginData.DeleteValue("DataBaseNameNum", false);
                for (int i = 0; i < DBNameNumAtReg; i++) {
                    name = "DataBasename" + i.ToString();
                    LoginData.DeleteValue(name, false);
                    name = "UserID" + i.ToString();
                    LoginData.DeleteValue(name, false);
                    name = "PassWard" + i.ToString();
                    LoginData.DeleteValue(name, false);
                }
                LoginData.DeleteValue("CurrentDataBasename", false);
                LoginData.DeleteValue("CurrentUserID", false);
                LoginData.DeleteValue("CurrentPassWard", false);
                // SaveSetting on close then writes a count of 0 unless new logins are added
                // afterwards.
                DBNameNumAtReg = 0;
            }
            LoginData.Close();
            SQLGeneration.Close();
            dkmachine.Close();

        }

        /// <summary>
        /// Sets the mark for each selected item; listBoxCommand_DrawItem shows marked lines in red.
        /// </summary>
        private void MarkCurrentLine_Click(object sender, System.EventArgs e) {
            int SetMarkCount = listBoxCommand.SelectedIndices.Count;
            for (int index = 0; index < SetMarkCount; index++) {
                MarkList[listBoxCommand.SelectedIndices[index]] =true;
            }
        }

        /// <summary>
        /// Clears the marks of the selected items only; other marks stay.
        /// </summary>
        private void UnMarkCurrentLine_Click(object sender, System.EventArgs e) {
            int SetMarkCount = listBoxCommand.SelectedIndices.Count;
            for (int index = 0; index < SetMarkCount; index++) {
                MarkList[listBoxCommand.SelectedIndices[index]] = false;
            }        
        }

        /// <summary>
        /// Resets every mark but keeps one entry per list item.
        /// </summary>
        private void ClearAllMark_Click(object sender, System.EventArgs e) {
            int ClearMarkCount = MarkList.Count;
            for (int index = 0; index < ClearMarkCount; index++) {
                MarkList[index] = false;
            }
        }

        /// <summary>
        /// Clear Mark is enabled whenever the list has items; Mark and Unmark need a selection.
        /// </summary>
        private void contextMenuListCopy_Popup(object sender, System.EventArgs e) {
            if (MarkList.Count > 0) {
                ClearAllMark.Enabled = true;
            } else {
                ClearAllMark.Enabled = false;
            }
            if (listBoxCommand.SelectedIndices.Count > 0) {
                MarkCurrentLine.Enabled = true;
                UnMarkCurrentLine.Enabled = true;
            } else {
                MarkCurrentLine.Enabled = false;
                UnMarkCurrentLine.Enabled = false;
            }
        }

        /// <summary>
        /// Owner-draws each line. Marked lines are red even when selected, selected lines use the
        /// highlight text colour, and others are black.
        /// </summary>
        private void listBoxCommand_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            e.DrawBackground();
            Brush textBrush = Brushes.Black;

            if (e.Index >= 0) {
                // An item that has no MarkList entry yet is drawn unmarked; the entry added
                // next is always false.
                if (e.Index < MarkList.Count && (bool)MarkList[e.Index] == true) {
                    textBrush = Brushes.Red;
                } else if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                    textBrush = SystemBrushes.HighlightText;
                }
                e.Graphics.DrawString(listBoxCommand.Items[e.Index].ToString(), e.Font, textBrush, e.Bounds, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }

        }

        /// <summary>
        /// Searches forward from the item after the selection; with nothing selected, SelectedIndex
        /// is -1, so the search starts at 0. It stops at the first marked item and selects only
        /// that item, and with no match the selection stays.
        /// </summary>
        private void menuItem19_Click(object sender, System.EventArgs e) {
            for (int i = listBoxCommand.SelectedIndex + 1; i < MarkList.Count; i++) {
                if ((bool)MarkList[i] == true) {
                    listBoxCommand.ClearSelected();
                    listBoxCommand.SelectedIndex = i;
                    break;
                }
            }

        }

        /// <summary>
        /// Searches backward from the item before the selection. Example: with item 5 selected and
        /// marks at 1 and 3, it jumps to 3. With nothing selected the start is -2, so nothing is
        /// searched.
        /// </summary>
        private void Jump2Front_Click(object sender, System.EventArgs e) {
            for (int i = listBoxCommand.SelectedIndex - 1; i >= 0; i--) {
                if ((bool)MarkList[i] == true) {
                    listBoxCommand.ClearSelected();
                    listBoxCommand.SelectedIndex = i;
                    break;
                }
            }

        }

        /// <summary>
        /// Typing opens the table drop-down. Enter or Escape loads the typed table's columns
        /// through the same path as picking from the list.
        /// </summary>
        private void TableNameList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                TableNameList.DroppedDown = true;
                Cursor.Show();
            } else {
                TableNameList_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// Typing opens the column drop-down; Enter and Escape leave it closed.
        /// </summary>
        private void comboBoxDataList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                comboBoxDataList.DroppedDown = true;
                Cursor.Show();
            }
        }

        /// <summary>
        /// Typing opens the dictionary drop-down. Enter or Escape loads the typed view's columns.
        /// </summary>
        private void comboBoxDictionary_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                comboBoxDictionary.DroppedDown = true;
                Cursor.Show();
            } else {
                ChangeSelectDic(sender, e);
            }

        }

        /// <summary>
        /// Typing opens the keyword drop-down; Enter and Escape leave it closed.
        /// </summary>
        private void comboBoxKeyWord_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                comboBoxKeyWord.DroppedDown = true;
                Cursor.Show();
            }

        }

        /// <summary>
        /// Unlike the other pickers, only Enter keeps this drop-down closed.
        /// </summary>
        private void comboBoxFunction_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter) {
                comboBoxFunction.DroppedDown = true;
                Cursor.Show();
            }

        }
        /// <summary>
        /// Typing opens the command drop-down; Enter and Escape leave it closed.
        /// </summary>
        private void comboBoxCommandList_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                comboBoxCommandList.DroppedDown = true;
                Cursor.Show();
            }
        }

        /// <summary>
        /// Typing opens the database history drop-down; Enter and Escape leave it closed.
        /// </summary>
        private void DataBasename_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                DataBasename.DroppedDown = true;
                Cursor.Show();
            }
        }

        /// <summary>
        /// Typing opens the user history drop-down; Enter and Escape leave it closed.
        /// </summary>
        private void UserName_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape) {
                UserName.DroppedDown = true;
                Cursor.Show();
            }
        }

    }
}
