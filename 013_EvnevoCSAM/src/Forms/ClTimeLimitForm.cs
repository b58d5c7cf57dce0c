/*
 * Shows an expiry notice in one of two layouts chosen at construction: a paid-service offer with
 * numbered steps, or an upgrade request with the offer hidden. The caller sets the credential
 * properties before showing the form. The offer button asks the web service whether the serial key
 * belongs to an online user, and only then opens the sign-up page with those credentials in the
 * query string. Opening the form, signing up and choosing the support plan each write a log entry
 * keyed by SerialKey and ProductInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;
using Evnevo.CSAM.WebReference;
using Evnevo.CSAM.Common;
using ClsCryption;

namespace Evnevo.CSAM.Forms
{
	/// <summary>
	/// 期限切れ時に表示するフォーム
	/// </summary>
	public class ClTimeLimitForm : Form
	{
		#region プロパティ

		/// <summary>
		/// True only in the offer layout; it decides whether F12 triggers the offer.
		/// </summary>
		private bool _IsLimitDlg{get;set;}
		public string ProductInfo { get; set; }

		#region 個別変数設定

		/// <summary>
		/// These three values go straight into the sign-up query string, so they must be set before
		/// the form is shown.
		/// </summary>
		public string SCloudID { get; set; }
		public string SerialKey { get; set; }
		public string EncryptedPass { get; set; }

		#endregion		// 個別変数設定

		#endregion		// プロパティ

		private IContainer components;
		private Label label1;
		private Panel panel1;
		private Label lblInfo;
		private GroupBox grpOffer;
		private Button btnOffer;
		private Label label6;
		private Label label5;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label label7;
		private Label label8;
		private Button btnHelp;
		private Button btnClose;
		private Panel panel2;
		private LinkLabel lnkOfferValSpt;
		private Label label10;
		private Label lblValInfo;
		private Label HowVUP;

		#region 期限切れ表示

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="FreeLimitFlg">無償期限切れ(true / 有償期限切れ(false)</param>
		/// <param name="isNeedVerUP">バージョンアップ要求(true / 期間切れ(false)</param>
		public ClTimeLimitForm(bool FreeLimitFlg,bool isNeedVerUP = false)
		{
			InitializeComponent();
			// The upgrade layout hides the offer button and steps 2 to 6 and shows HowVUP, which
			// sits in the same group box.
			if (isNeedVerUP == true)
			{
				this._IsLimitDlg = false;
				this.grpOffer.Text = "バージョンアップのお願い";
				this.Text = "ソリマチ安心データバンクバージョンアップのお願い";
				this.lblInfo.Text = string.Format("「ソリマチ安心データバンク」のご利用ありがとうございます。\nお客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\nお持ちの新製品にて「ソリマチ安心データバンク」をご利用していただくことで\n引き続き「ソリマチ安心データバンク」を継続してご利用いただけます。",
												FreeLimitFlg ? "無償" : "有償");
				//非表示に変更
				this.btnOffer.Enabled = false;
				this.btnOffer.Visible = false;
				this.label7.Text = "※本製品からは契約期限がすでに経過しているため、ご利用いただけません。";
				this.label8.Text = "新製品へのバージョンアップをお願いいたします。";
				this.HowVUP.Visible = true;
				this.label2.Visible = false;
				this.label3.Visible = false;
				this.label4.Visible = false;
				this.label5.Visible = false;
				this.label6.Visible = false;
			}
			else
			{
				this._IsLimitDlg = true;
				this.grpOffer.Text = "有償サービスの申し込み手順";
				// FreeLimitFlg chooses between the free-period and paid-period suffix; this title
				// is also the text logged on Shown.
				this.Text = "ソリマチ安心データバンク" + (FreeLimitFlg ? "無償期間切れ" : "有償期間切れ");
				this.lblInfo.Text = string.Format("「ソリマチ安心データバンク」のご利用ありがとうございます。\nお客様がご利用のサービスは、{0}のご利用期限を既に経過しております。\n継続して「ソリマチ安心データバンク」をご利用になるには、有償サービスへの\nお申込みが必要となります。",
												FreeLimitFlg ? "無償" : "有償");
				this.btnOffer.Enabled = true;
				this.btnOffer.Visible = true;
				this.label7.Text = "※有償サービスを申し込まない場合は、上記の手順を行わずに「閉じる」ボタンを";
				this.label8.Text = "クリックします。この場合「ソリマチ安心データバンク」は継続利用できなくなります。";
				this.HowVUP.Visible = false;
				this.label2.Visible = true;
				this.label3.Visible = true;
				this.label4.Visible = true;
				this.label5.Visible = true;
				this.label6.Visible = true;
			}
			// The show log runs on Shown, after the constructor's title has been set.
			this.Shown += new EventHandler(ClTimeLimitForm_Show);
		}

		/// <summary>
		/// 有償登録申込みクリック時のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOffer_Click(object sender, EventArgs e)
		{
			//オンラインユーザー判定処理
			CSAMS cSvc = SvcFactory.CreateSvc();
			try
			{
				// The reply is split on '|'; the first field is a status and the third field is a
				// code. A reply with fewer than three fields throws IndexOutOfRangeException,
				// which the catch below turns into the generic message.
				string[] recValue = cSvc.IsOnlineUser(this.SerialKey).Split('|');
				if (recValue[0] == "NG")
				{
					string sMsg = string.Empty;
					switch (recValue[2].Trim())
					{
						case "S001":
							sMsg = "本サービスの有償契約を行うためには、ユーザー登録が必要となります。\nユーザー登録の詳細については、ソリマチホームページをご確認ください。";
							break;
						case "S004":
							sMsg = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
							break;
						default:
							// For a code such as "X:detail", the text between the first and second
							// colon is appended to the message.
							string[] errMsg = recValue[2].Split(':'); //エラーメッセージより、エラーコードを取得する。

							if (errMsg.Length > 1)
							{
								sMsg = string.Format("アプリケーションエラーが発生しました。{0}", errMsg[1]);
							}
							else
							{
								sMsg = "アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。";
							}

							break;
					}

					MessageBox.Show(sMsg,
										 "ソリマチ安心データバンク",
										 MessageBoxButtons.OK,
										 MessageBoxIcon.Exclamation);
					return;
				}
			}
			catch (Exception)
			{
				MessageBox.Show("アプリケーションエラーが発生しました。\r\nしばらく経ってから再度実行してください。",
									 "ソリマチ安心データバンク",
									 MessageBoxButtons.OK,
									 MessageBoxIcon.Exclamation);
				return;
			}
			finally
			{
				// Runs on every path, including the early returns, so the service proxy is always
				// disposed.
				cSvc.Dispose();
			}

			// Reached only when the status is not "NG"; an empty profile value skips the browser
			// but still writes the log.
			string szUrl = CommonProc.GetProfileString("SADBOFFER");
			if (!string.IsNullOrEmpty(szUrl))
			{
				// Only EncryptedPass is URL-encoded; the ID and serial key are appended as they
				// are.
				string paramValue = string.Format("?id={0}&sec={1}&serial_key={2}&service=010100&backurl=1&backurl_ends=", this.SCloudID, HttpUtility.UrlEncode(EncryptedPass), this.SerialKey);
				szUrl += paramValue;
				System.Diagnostics.Process.Start(szUrl);
			}

			//ログ書き込み
			CloudLog.Add(this.SerialKey, this.ProductInfo, "安心データバンク有償サービス申込");
		}

		/// <summary>
		/// 閉じるクリック時のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// ヘルプクリック時のイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			string helpURL = CommonProc.GetProfileString("LIMITHELP");
			if (!string.IsNullOrEmpty(helpURL))
			{
				System.Diagnostics.Process.Start(helpURL);
			}
		}

		/// <summary>
		/// キーワードイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClTimeLimitForm_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.F1:		//ヘルプ
					this.btnHelp_Click(sender, new EventArgs());
					break;
				case Keys.F12:		//登録申し込み
					// F12 works only in the offer layout, where the button is visible.
					if (this._IsLimitDlg == true)
					{
						this.btnOffer_Click(sender, new EventArgs());
					}
					break;
				case Keys.Escape:	//閉じる
					this.btnClose_Click(sender, new EventArgs());
					break;
			}
		}

		/// <summary>
		/// バリューサポート申し込みリンクラベルクリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkOfferValSpt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The log entry is written even when no URL is configured.
			string szUrl = CommonProc.GetProfileString("VALUESUPPORT");
			if (!string.IsNullOrEmpty(szUrl))
			{
				System.Diagnostics.Process.Start(szUrl);
			}

			//ログ書き込み
			CloudLog.Add(this.SerialKey, this.ProductInfo, "安心データバンクバリューサポート申込");
		}

		#endregion

		/// <summary>
		/// フォーム表示時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClTimeLimitForm_Show(object sender, EventArgs e)
		{
			//ログ書き込み
			CloudLog.Add(this.SerialKey, this.ProductInfo, (this.Text + " 起動").Replace("ソリマチ", ""));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// KeyPreview is set here so the F1, F12 and Escape handling receives keys first; the
		/// lblInfo text is a placeholder that the constructor replaces.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.panel1 = new Panel();
			this.lblInfo = new Label();
			this.grpOffer = new GroupBox();
			this.btnOffer = new Button();
			this.label6 = new Label();
			this.label5 = new Label();
			this.label4 = new Label();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label7 = new Label();
			this.label8 = new Label();
			this.btnHelp = new Button();
			this.btnClose = new Button();
			this.panel2 = new Panel();
			this.lnkOfferValSpt = new LinkLabel();
			this.label10 = new Label();
			this.lblValInfo = new Label();
			this.HowVUP = new Label();
			this.panel1.SuspendLayout();
			this.grpOffer.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = SystemColors.Info;
			this.label1.BorderStyle = BorderStyle.FixedSingle;
			this.label1.Location = new Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(412, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "サービスのご利用期限切れのご案内";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.BackColor = SystemColors.Window;
			this.panel1.BorderStyle = BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblInfo);
			this.panel1.Location = new Point(12, 41);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(412, 80);
			this.panel1.TabIndex = 1;
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new Point(8, 11);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new Size(385, 64);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "label2";
			// 
			// grpOffer
			// 
			this.grpOffer.Controls.Add(this.btnOffer);
			this.grpOffer.Controls.Add(this.label6);
			this.grpOffer.Controls.Add(this.label5);
			this.grpOffer.Controls.Add(this.label4);
			this.grpOffer.Controls.Add(this.label3);
			this.grpOffer.Controls.Add(this.label2);
			this.grpOffer.Controls.Add(this.HowVUP);
			this.grpOffer.Location = new Point(14, 247);
			this.grpOffer.Name = "grpOffer";
			this.grpOffer.Size = new Size(410, 156);
			this.grpOffer.TabIndex = 2;
			this.grpOffer.TabStop = false;
			this.grpOffer.Text = "有償サービスの申し込み手順";
			// 
			// btnOffer
			// 
			this.btnOffer.Location = new Point(116, 115);
			this.btnOffer.Name = "btnOffer";
			this.btnOffer.Size = new Size(176, 30);
			this.btnOffer.TabIndex = 5;
			this.btnOffer.Text = "有償サービス申し込み(F12)";
			this.btnOffer.UseVisualStyleBackColor = true;
			this.btnOffer.Click += new EventHandler(this.btnOffer_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(35, 101);
			this.label6.Name = "label6";
			this.label6.Size = new Size(80, 12);
			this.label6.TabIndex = 4;
			this.label6.Text = "をクリックします。";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(24, 85);
			this.label5.Name = "label5";
			this.label5.Size = new Size(335, 12);
			this.label5.TabIndex = 3;
			this.label5.Text = "③申し込みが完了したらブラウザーを閉じて、この画面の「閉じる」ボタン";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(35, 64);
			this.label4.Name = "label4";
			this.label4.Size = new Size(173, 12);
			this.label4.TabIndex = 2;
			this.label4.Text = "したがって申し込みを行ってください。";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(24, 47);
			this.label3.Name = "label3";
			this.label3.Size = new Size(339, 12);
			this.label3.TabIndex = 1;
			this.label3.Text = "②ブラウザーが開き申し込みの画面が表示されますので、画面の指示に";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(24, 26);
			this.label2.Name = "label2";
			this.label2.Size = new Size(258, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "①下の「有償サービス申し込み」ボタンをクリックします。";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new Point(14, 409);
			this.label7.Name = "label7";
			this.label7.Size = new Size(377, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "※有償サービスを申し込まない場合は、上記の手順を行わずに「閉じる」ボタンを";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new Point(27, 429);
			this.label8.Name = "label8";
			this.label8.Size = new Size(376, 12);
			this.label8.TabIndex = 4;
			this.label8.Text = "クリックします。この場合「ソリマチ安心データバンク」は継続利用できなくなります。";
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new Point(312, 460);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new Size(112, 25);
			this.btnHelp.TabIndex = 7;
			this.btnHelp.Text = "ヘルプ(F1)";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new Point(194, 460);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(112, 25);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "閉じる(Esc)";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// panel2
			// 
			this.panel2.BackColor = SystemColors.Window;
			this.panel2.BorderStyle = BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.lnkOfferValSpt);
			this.panel2.Controls.Add(this.label10);
			this.panel2.Controls.Add(this.lblValInfo);
			this.panel2.Location = new Point(12, 127);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(412, 114);
			this.panel2.TabIndex = 2;
			// 
			// lnkOfferValSpt
			// 
			this.lnkOfferValSpt.AutoSize = true;
			this.lnkOfferValSpt.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
			this.lnkOfferValSpt.LinkBehavior = LinkBehavior.HoverUnderline;
			this.lnkOfferValSpt.Location = new Point(45, 80);
			this.lnkOfferValSpt.Name = "lnkOfferValSpt";
			this.lnkOfferValSpt.Size = new Size(285, 15);
			this.lnkOfferValSpt.TabIndex = 2;
			this.lnkOfferValSpt.TabStop = true;
			this.lnkOfferValSpt.Text = "→バリューサポートのご案内/お申し込みはこちら";
			this.lnkOfferValSpt.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkOfferValSpt_LinkClicked);
			// 
			// label10
			// 
			this.label10.Location = new Point(8, 27);
			this.label10.Name = "label10";
			this.label10.Size = new Size(399, 42);
			this.label10.TabIndex = 1;
			this.label10.Text = "お客様に、さらなる安心と充実したサポート＆サービスをお届けする、安心の年間サポート「バリューサポート」。バリューサポートにご加入いただくことで、契約期間内は無償で「安心データバンク」のご利用が可能です。";
			// 
			// lblValInfo
			// 
			this.lblValInfo.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.lblValInfo.Location = new Point(8, 11);
			this.lblValInfo.Name = "lblValInfo";
			this.lblValInfo.Size = new Size(377, 16);
			this.lblValInfo.TabIndex = 0;
			this.lblValInfo.Text = "【安心の年間サポート「バリューサポート」のご案内】";
			// 
			// HowVUP
			// 
			this.HowVUP.Location = new Point(9, 36);
			this.HowVUP.Name = "HowVUP";
			this.HowVUP.Size = new Size(395, 87);
			this.HowVUP.TabIndex = 6;
			this.HowVUP.Text = "新製品をすでにお持ちのお客様は、\r\n新製品より「ソリマチ安心データバンク」にログインまたは新規登録することで、\r\nサービスを継続してご利用いただけます。\r\n\r\nすでに「ソリマチ安心データバンク」へ登録済みのデータにつきましては、\r\n新製品からのご利用後も引き継がれます。";
			this.HowVUP.Visible = false;
			// 
			// ClTimeLimitForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(436, 497);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.grpOffer);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ClTimeLimitForm";
			this.Text = "ソリマチ安心データバンク - ";
			this.KeyDown += new KeyEventHandler(this.ClTimeLimitForm_KeyDown);
			this.panel1.ResumeLayout(false);
			this.grpOffer.ResumeLayout(false);
			this.grpOffer.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
