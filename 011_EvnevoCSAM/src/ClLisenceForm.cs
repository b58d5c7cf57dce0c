/*
 * Shows a modal consent dialog and reports the user's choice through DialogResult. On load it
 * fills a read-only text box from a Shift_JIS text file in the startup folder. The link opens a
 * URL read from profile key ADV after inserting MainSymbol and SerialKey, so the caller sets both
 * before showing the form. One key handler, shared by the form and both buttons, moves focus with
 * Enter, Up, Down and Tab.
 */
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Evnevo.CSAM.Properties;

namespace Evnevo.CSAM
{
	public class ClLisenceForm : Form
	{
		private string l_szMainSymbol;
		private string l_szSerialKey;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// メイン裏記号
		/// </summary>
		public string MainSymbol
		{
			get { return l_szMainSymbol; }
			set { l_szMainSymbol = value; }
		}
		/// <summary>
		/// シリアルキー
		/// </summary>
		public string SerialKey
		{
			get { return l_szSerialKey; }
			set 
			{
				l_szSerialKey = value; 
				//シリアルに「-」がない場合にハイフンを補う
				if (!string.IsNullOrEmpty(l_szSerialKey) && l_szSerialKey.IndexOf("-") == -1)
				{
					// A value with no hyphen is split 4-4-5-3, so "ABCD1234EFGHI567" becomes
					// "ABCD-1234-EFGHI-567"; it needs at least 16 characters or Substring throws,
					// and characters past the sixteenth are dropped.
					string szNewSerial = l_szSerialKey.Substring(0, 4);
					szNewSerial += "-";
					szNewSerial += l_szSerialKey.Substring(4, 4);
					szNewSerial += "-";
					szNewSerial += l_szSerialKey.Substring(8, 5);
					szNewSerial += "-";
					szNewSerial += l_szSerialKey.Substring(13,3);
					l_szSerialKey = szNewSerial;
				}
			}

		}
		/// <summary>
		/// 使用許諾書使用
		/// </summary>
		public ClLisenceForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// Form Load
		/// </summary>
		private void ClLisenceForm_Load(object sender, System.EventArgs e)
		{
			//使用許諾フォームを表示する
			this.Text = "利用規約・個人情報の取り扱い";

			//exeフォルダの使用許諾書ファイル名を作る
			string szLicensePath = Application.StartupPath;
			// Adds the separator only when StartupPath lacks a trailing one, so the file name
			// never follows a doubled separator.
			if (szLicensePath[szLicensePath.Length - 1] != Path.DirectorySeparatorChar)
			{
				szLicensePath += Path.DirectorySeparatorChar;
			}
			szLicensePath += "SAdbCheckLicense.txt";
			//使用許諾書をリッチテキストボックスに表示する
			try
			{
				StreamReader cReader = new StreamReader(szLicensePath, System.Text.Encoding.GetEncoding("Shift_JIS"));
				rtbLicense.Text = cReader.ReadToEnd();
				cReader.Close();
			}
			catch (System.Exception)
			{
				// Any read failure, such as a missing file, is ignored and leaves the text box
				// empty.
				;
			}
		}

		/// <summary>
		/// 各リンク表示
		/// </summary>
		private void linkExplanSADB_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string szDesUrl = Common.CommonProc.GetProfileString("ADV");
			szDesUrl = szDesUrl.Replace("%MAINSYMBOL%", MainSymbol);
			// An empty serial, or one containing s000 or S000, drops the serial_key parameter, but
			// only where the template holds the exact text "&serial_key=%USER_SERIAL_KEY%".
			if (!string.IsNullOrEmpty(SerialKey)
				&& SerialKey.IndexOf("s000") == -1 && SerialKey.IndexOf("S000") == -1)
			{
				szDesUrl = szDesUrl.Replace("%USER_SERIAL_KEY%", SerialKey);
			}
			else
			{
				szDesUrl = szDesUrl.Replace("&serial_key=%USER_SERIAL_KEY%", "");
			}

			linkExplanSADB.LinkVisited = true;
			System.Diagnostics.Process.Start(szDesUrl);
		}

		#region <OK/Cancelボタン押下>
		/// <summary>
		/// OKボタン押下時
		/// </summary>
		private void OnOKBtn(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it and makes ShowDialog return this
			// value.
			DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// キャンセルボタン押下時
		/// </summary>
		private void OnCancelBtn(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		#endregion

		/// <summary>
		/// 共通キーダウン処理
		/// </summary>
		private void ClLisenceForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return ||
				e.KeyCode == Keys.Up ||
				e.KeyCode == Keys.Down ||
				e.KeyCode == Keys.Tab)
			{
				bool flag = false;
				// True moves focus forward; Shift with any of these keys, or a plain Up, moves
				// backward, so Down and Enter go forward and Shift+Tab goes back.
				flag = (e.Modifiers == Keys.Shift || (e.Modifiers == Keys.None && e.KeyCode == Keys.Up)) ? false : true;

				// [ENTER]ボタンが押されて、ボタンにフォーカスが当たっている場合は、通常通りの動作
				if ((this.ActiveControl is Button) && (e.KeyCode == Keys.Return))
					return;


				// 次のコントロールにフォーカスを移動する
				this.SelectNextControl(this.ActiveControl, flag, true, true, true);
				// Stops default processing of the key once focus has been moved.
				e.Handled = true;
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			rtbLicense = new System.Windows.Forms.RichTextBox();
			pnlHeader = new System.Windows.Forms.Panel();
			grpLineU = new System.Windows.Forms.GroupBox();
			linkExplanSADB = new System.Windows.Forms.LinkLabel();
			lbComment3 = new System.Windows.Forms.Label();
			lbComment2 = new System.Windows.Forms.Label();
			lbComment1 = new System.Windows.Forms.Label();
			picSADBLogo = new System.Windows.Forms.PictureBox();
			picTitle = new System.Windows.Forms.PictureBox();
			grpLineD = new System.Windows.Forms.GroupBox();
			lbComment4 = new System.Windows.Forms.Label();
			pnlHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(picSADBLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(picTitle)).BeginInit();
			SuspendLayout();
			// 
			// btnOK
			// 
			btnOK.Location = new System.Drawing.Point(145, 405);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(129, 25);
			btnOK.TabIndex = 1;
			btnOK.Text = "同意して利用する(&Y)";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new System.EventHandler(OnOKBtn);
			btnOK.KeyDown += new KeyEventHandler(ClLisenceForm_KeyDown);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(303, 405);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(129, 25);
			btnCancel.TabIndex = 0;
			btnCancel.Text = "利用しない(&N)";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(OnCancelBtn);
			btnCancel.KeyDown += new KeyEventHandler(ClLisenceForm_KeyDown);
			// 
			// rtbLicense
			// 
			rtbLicense.BackColor = System.Drawing.Color.White;
			rtbLicense.ForeColor = System.Drawing.Color.Black;
			rtbLicense.Location = new System.Drawing.Point(12, 123);
			rtbLicense.Name = "rtbLicense";
			rtbLicense.ReadOnly = true;
			rtbLicense.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			rtbLicense.Size = new System.Drawing.Size(547, 217);
			rtbLicense.TabIndex = 3;
			rtbLicense.Text = "";
			// 
			// pnlHeader
			// 
			pnlHeader.BackColor = System.Drawing.Color.White;
			pnlHeader.Controls.Add(grpLineU);
			pnlHeader.Controls.Add(linkExplanSADB);
			pnlHeader.Controls.Add(lbComment3);
			pnlHeader.Controls.Add(lbComment2);
			pnlHeader.Controls.Add(lbComment1);
			pnlHeader.Controls.Add(picSADBLogo);
			pnlHeader.Controls.Add(picTitle);
			pnlHeader.Location = new System.Drawing.Point(-1, 0);
			pnlHeader.Name = "pnlHeader";
			pnlHeader.Size = new System.Drawing.Size(573, 103);
			pnlHeader.TabIndex = 2;
			// 
			// grpLineU
			// 
			grpLineU.Location = new System.Drawing.Point(0, 100);
			grpLineU.Name = "grpLineU";
			grpLineU.Size = new System.Drawing.Size(575, 3);
			grpLineU.TabIndex = 30;
			grpLineU.TabStop = false;
			// 
			// linkExplanSADB
			// 
			linkExplanSADB.AutoSize = true;
			linkExplanSADB.Location = new System.Drawing.Point(339, 83);
			linkExplanSADB.Name = "linkExplanSADB";
			linkExplanSADB.Size = new System.Drawing.Size(221, 12);
			linkExplanSADB.TabIndex = 0;
			linkExplanSADB.TabStop = true;
			linkExplanSADB.Text = "ソリマチ安心データバンクの詳細な説明はこちら";
			linkExplanSADB.LinkClicked += new LinkLabelLinkClickedEventHandler(linkExplanSADB_LinkClicked);
			// 
			// lbComment3
			// 
			lbComment3.AutoSize = true;
			lbComment3.Location = new System.Drawing.Point(110, 59);
			lbComment3.Name = "lbComment3";
			lbComment3.Size = new System.Drawing.Size(199, 12);
			lbComment3.TabIndex = 3;
			lbComment3.Text = "※ソリマチクラブ会員限定のサービスです。";
			// 
			// lbComment2
			// 
			lbComment2.AutoSize = true;
			lbComment2.Location = new System.Drawing.Point(110, 46);
			lbComment2.Name = "lbComment2";
			lbComment2.Size = new System.Drawing.Size(344, 12);
			lbComment2.TabIndex = 2;
			lbComment2.Text = "万一のトラブルへの備えとしてやパソコン間のデータ移動にご活用ください。";
			// 
			// lbComment1
			// 
			lbComment1.AutoSize = true;
			lbComment1.Location = new System.Drawing.Point(110, 33);
			lbComment1.Name = "lbComment1";
			lbComment1.Size = new System.Drawing.Size(373, 12);
			lbComment1.TabIndex = 1;
			lbComment1.Text = "ソリマチ安心データバンクはWwb上にバックアップファイルを保存するサービスです。";
			// 
			// picSADBLogo
			// 
			picSADBLogo.Image = global::Evnevo.CSAM.Properties.Resources.SadbLogoImg;
			picSADBLogo.Location = new System.Drawing.Point(15, 26);
			picSADBLogo.Name = "picSADBLogo";
			picSADBLogo.Size = new System.Drawing.Size(84, 55);
			picSADBLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			picSADBLogo.TabIndex = 1;
			picSADBLogo.TabStop = false;
			// 
			// picTitle
			// 
			picTitle.Image = global::Evnevo.CSAM.Properties.Resources.SadbTitleImg;
			picTitle.Location = new System.Drawing.Point(13, 0);
			picTitle.Name = "picTitle";
			picTitle.Size = new System.Drawing.Size(274, 20);
			picTitle.TabIndex = 0;
			picTitle.TabStop = false;
			// 
			// grpLineD
			// 
			grpLineD.Location = new System.Drawing.Point(-1, 357);
			grpLineD.Name = "grpLineD";
			grpLineD.Size = new System.Drawing.Size(575, 3);
			grpLineD.TabIndex = 32;
			grpLineD.TabStop = false;
			// 
			// lbComment4
			// 
			lbComment4.AutoSize = true;
			lbComment4.Location = new System.Drawing.Point(18, 378);
			lbComment4.Name = "lbComment4";
			lbComment4.Size = new System.Drawing.Size(404, 12);
			lbComment4.TabIndex = 4;
			lbComment4.Text = "サービスのご利用、個人情報の取り扱いについて同意の上、サービスを利用しますか？";
			// 
			// ClLisenceForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(571, 454);
			Controls.Add(lbComment4);
			Controls.Add(grpLineD);
			Controls.Add(pnlHeader);
			Controls.Add(rtbLicense);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ClLisenceForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "LisenceForm";
			Load += new System.EventHandler(ClLisenceForm_Load);
			KeyDown += new KeyEventHandler(ClLisenceForm_KeyDown);
			pnlHeader.ResumeLayout(false);
			pnlHeader.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(picSADBLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picTitle)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion

		#region メンバ変数

		private Button btnOK;
		private Button btnCancel;
		/// <summary>
		/// Read-only; its text comes only from the file read in ClLisenceForm_Load.
		/// </summary>
		private RichTextBox rtbLicense;
		private Panel pnlHeader;
		private PictureBox picTitle;
		private PictureBox picSADBLogo;
		private Label lbComment3;
		private Label lbComment2;
		private Label lbComment1;
		private LinkLabel linkExplanSADB;
		private GroupBox grpLineU;
		private GroupBox grpLineD;
		private Label lbComment4;
		#endregion
	}
}
