/*
 * A fixed-size dialog that shows a message beside one of two icon labels, with an optional opt-out
 * checkbox. After the dialog closes, callers can read NotDisPlayThisMsgNext, which the OK handler
 * copies from the checkbox just before closing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SQLGeneration
{
	/// <summary>
	/// Thong bao loi hoac thong tin voi checkbox NotDisplayNextTime
	/// </summary>
	public class MessageBoxWithOption : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label MsgContent;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox checkBoxNoDisNext;
		private System.Windows.Forms.Label InforMessage;
		private System.Windows.Forms.Label WantDisMsg;
		/// <summary>
		/// Stays false unless OK is clicked while the box is checked; closing the dialog any other
		/// way leaves it false.
		/// </summary>
		public bool NotDisPlayThisMsgNext=false;

		private System.ComponentModel.Container components = null;

		public MessageBoxWithOption(string Title,string Msg,bool ShowCheckBox,bool IsInformationIcon)
		{
			InitializeComponent();
			WantDisMsg.Text=Msg;
			// Both icon labels sit at the same spot, (16,16), so exactly one of them is made
			// visible.
			if(IsInformationIcon)
			{
				InforMessage.Visible=true;
				MsgContent.Visible=false;
			}
			else
			{
				InforMessage.Visible=false;
				MsgContent.Visible=true;
			}
			this.Text=Title;
			checkBoxNoDisNext.Visible=ShowCheckBox;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageBoxWithOption));
			this.checkBoxNoDisNext = new System.Windows.Forms.CheckBox();
			this.MsgContent = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.InforMessage = new System.Windows.Forms.Label();
			this.WantDisMsg = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// checkBoxNoDisNext
			// 
			this.checkBoxNoDisNext.Location = new System.Drawing.Point(8, 72);
			this.checkBoxNoDisNext.Name = "checkBoxNoDisNext";
			this.checkBoxNoDisNext.Size = new System.Drawing.Size(208, 16);
			this.checkBoxNoDisNext.TabIndex = 0;
			this.checkBoxNoDisNext.Text = "次回からこのメッセージを表示しません";
			this.checkBoxNoDisNext.Visible = false;
			// 
			// MsgContent
			// 
			this.MsgContent.Image = ((System.Drawing.Image)(resources.GetObject("MsgContent.Image")));
			this.MsgContent.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.MsgContent.Location = new System.Drawing.Point(16, 16);
			this.MsgContent.Name = "MsgContent";
			this.MsgContent.Size = new System.Drawing.Size(48, 48);
			this.MsgContent.TabIndex = 1;
			this.MsgContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(176, 88);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(64, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// InforMessage
			// 
			this.InforMessage.Image = ((System.Drawing.Image)(resources.GetObject("InforMessage.Image")));
			this.InforMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.InforMessage.Location = new System.Drawing.Point(16, 16);
			this.InforMessage.Name = "InforMessage";
			this.InforMessage.Size = new System.Drawing.Size(44, 48);
			this.InforMessage.TabIndex = 3;
			this.InforMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.InforMessage.Visible = false;
			// 
			// WantDisMsg
			// 
			this.WantDisMsg.Location = new System.Drawing.Point(72, 16);
			this.WantDisMsg.Name = "WantDisMsg";
			this.WantDisMsg.Size = new System.Drawing.Size(368, 48);
			this.WantDisMsg.TabIndex = 4;
			this.WantDisMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MessageBoxWithOption
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(442, 127);
			this.ControlBox = false;
			this.Controls.Add(this.WantDisMsg);
			this.Controls.Add(this.InforMessage);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.MsgContent);
			this.Controls.Add(this.checkBoxNoDisNext);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(112, 50);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageBoxWithOption";
			this.Text = "メッセージ";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			NotDisPlayThisMsgNext=checkBoxNoDisNext.Checked;
			this.Close();
		}
	}
}
