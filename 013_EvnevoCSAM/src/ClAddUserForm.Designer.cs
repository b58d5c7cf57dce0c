namespace Evnevo.CSAM
{
    partial class ClAddUserForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblAddExpln = new System.Windows.Forms.Label();
            this.chkOK = new System.Windows.Forms.CheckBox();
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass2 = new System.Windows.Forms.TextBox();
            this.lblPass2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.pctSerial = new System.Windows.Forms.PictureBox();
            this.pctPassword1 = new System.Windows.Forms.PictureBox();
            this.pctPassword2 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtCmpny = new System.Windows.Forms.TextBox();
            this.lblCmpny = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.pctTel = new System.Windows.Forms.PictureBox();
            this.txtNameKana = new System.Windows.Forms.TextBox();
            this.lblName_F = new System.Windows.Forms.Label();
            this.txtCmpnyKana = new System.Windows.Forms.TextBox();
            this.lblCmpny_F = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.pctCmpny = new System.Windows.Forms.PictureBox();
            this.pctName = new System.Windows.Forms.PictureBox();
            this.pctMail = new System.Windows.Forms.PictureBox();
            this.brsInfo = new System.Windows.Forms.WebBrowser();
            this.rtbLicense = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pctSerial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctTel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCmpny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAddExpln
            // 
            this.lblAddExpln.BackColor = System.Drawing.SystemColors.Info;
            this.lblAddExpln.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAddExpln.Location = new System.Drawing.Point(12, 9);
            this.lblAddExpln.Name = "lblAddExpln";
            this.lblAddExpln.Size = new System.Drawing.Size(592, 35);
            this.lblAddExpln.TabIndex = 0;
            this.lblAddExpln.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkOK
            // 
            this.chkOK.AutoSize = true;
            this.chkOK.Location = new System.Drawing.Point(14, 378);
            this.chkOK.Name = "chkOK";
            this.chkOK.Size = new System.Drawing.Size(263, 16);
            this.chkOK.TabIndex = 2;
            this.chkOK.Text = "サクラ安心データバンクの利用規約に同意する(&A)";
            this.chkOK.UseVisualStyleBackColor = true;
            this.chkOK.CheckedChanged += new System.EventHandler(this.chkOK_CheckedChanged);
            this.chkOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(23, 403);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(95, 12);
            this.lblSerial.TabIndex = 3;
            this.lblSerial.Text = "シリアルナンバー(&S)";
            // 
            // txtSerial
            // 
            this.txtSerial.BackColor = System.Drawing.SystemColors.Window;
            this.txtSerial.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial.Location = new System.Drawing.Point(130, 400);
            this.txtSerial.MaxLength = 19;
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(147, 19);
            this.txtSerial.TabIndex = 4;
            this.txtSerial.Text = "1234-1234-12345-123";
            this.txtSerial.Enter += new System.EventHandler(this.txtSerial_Enter);
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass.Location = new System.Drawing.Point(130, 500);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(147, 19);
            this.txtPass.TabIndex = 18;
            this.txtPass.Enter += new System.EventHandler(this.txtPass_Enter);
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(23, 503);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(67, 12);
            this.lblPass.TabIndex = 17;
            this.lblPass.Text = "パスワード(&P)";
            // 
            // txtPass2
            // 
            this.txtPass2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass2.Location = new System.Drawing.Point(429, 500);
            this.txtPass2.MaxLength = 20;
            this.txtPass2.Name = "txtPass2";
            this.txtPass2.PasswordChar = '*';
            this.txtPass2.Size = new System.Drawing.Size(147, 19);
            this.txtPass2.TabIndex = 20;
            this.txtPass2.Enter += new System.EventHandler(this.txtPass2_Enter);
            // 
            // lblPass2
            // 
            this.lblPass2.AutoSize = true;
            this.lblPass2.Location = new System.Drawing.Point(322, 503);
            this.lblPass2.Name = "lblPass2";
            this.lblPass2.Size = new System.Drawing.Size(101, 12);
            this.lblPass2.TabIndex = 19;
            this.lblPass2.Text = "パスワードの確認(&Y)";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(492, 536);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 25);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "登録(ログイン)(F12)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnOKBtn);
            this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(492, 567);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 25);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "キャンセル(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelBtn);
            this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(492, 598);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(112, 25);
            this.btnHelp.TabIndex = 24;
            this.btnHelp.Text = "ヘルプ(F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.OnHelpBtn);
            this.btnHelp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // pctSerial
            // 
            this.pctSerial.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctSerial.Location = new System.Drawing.Point(283, 400);
            this.pctSerial.Name = "pctSerial";
            this.pctSerial.Size = new System.Drawing.Size(25, 18);
            this.pctSerial.TabIndex = 13;
            this.pctSerial.TabStop = false;
            // 
            // pctPassword1
            // 
            this.pctPassword1.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctPassword1.Location = new System.Drawing.Point(283, 500);
            this.pctPassword1.Name = "pctPassword1";
            this.pctPassword1.Size = new System.Drawing.Size(25, 18);
            this.pctPassword1.TabIndex = 14;
            this.pctPassword1.TabStop = false;
            // 
            // pctPassword2
            // 
            this.pctPassword2.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctPassword2.Location = new System.Drawing.Point(582, 500);
            this.pctPassword2.Name = "pctPassword2";
            this.pctPassword2.Size = new System.Drawing.Size(25, 18);
            this.pctPassword2.TabIndex = 15;
            this.pctPassword2.TabStop = false;
            // 
            // txtCmpny
            // 
            this.txtCmpny.BackColor = System.Drawing.SystemColors.Window;
            this.txtCmpny.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtCmpny.Location = new System.Drawing.Point(130, 425);
            this.txtCmpny.MaxLength = 30;
            this.txtCmpny.Name = "txtCmpny";
            this.txtCmpny.Size = new System.Drawing.Size(147, 19);
            this.txtCmpny.TabIndex = 6;
            // 
            // lblCmpny
            // 
            this.lblCmpny.AutoSize = true;
            this.lblCmpny.Location = new System.Drawing.Point(23, 428);
            this.lblCmpny.Name = "lblCmpny";
            this.lblCmpny.Size = new System.Drawing.Size(56, 12);
            this.lblCmpny.TabIndex = 5;
            this.lblCmpny.Text = "会社名(&K)";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Window;
            this.txtName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtName.Location = new System.Drawing.Point(130, 450);
            this.txtName.MaxLength = 8;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(147, 19);
            this.txtName.TabIndex = 10;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(23, 453);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(45, 12);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "氏名(&N)";
            // 
            // txtTel
            // 
            this.txtTel.BackColor = System.Drawing.SystemColors.Window;
            this.txtTel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtTel.Location = new System.Drawing.Point(130, 475);
            this.txtTel.MaxLength = 15;
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(147, 19);
            this.txtTel.TabIndex = 14;
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Location = new System.Drawing.Point(23, 478);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(68, 12);
            this.lblTel.TabIndex = 13;
            this.lblTel.Text = "電話番号(&T)";
            // 
            // pctTel
            // 
            this.pctTel.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctTel.Location = new System.Drawing.Point(283, 475);
            this.pctTel.Name = "pctTel";
            this.pctTel.Size = new System.Drawing.Size(25, 18);
            this.pctTel.TabIndex = 18;
            this.pctTel.TabStop = false;
            // 
            // txtNameKana
            // 
            this.txtNameKana.BackColor = System.Drawing.SystemColors.Window;
            this.txtNameKana.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.txtNameKana.Location = new System.Drawing.Point(429, 450);
            this.txtNameKana.MaxLength = 30;
            this.txtNameKana.Name = "txtNameKana";
            this.txtNameKana.Size = new System.Drawing.Size(147, 19);
            this.txtNameKana.TabIndex = 12;
            // 
            // lblName_F
            // 
            this.lblName_F.AutoSize = true;
            this.lblName_F.Location = new System.Drawing.Point(322, 453);
            this.lblName_F.Name = "lblName_F";
            this.lblName_F.Size = new System.Drawing.Size(75, 12);
            this.lblName_F.TabIndex = 11;
            this.lblName_F.Text = "氏名ﾌﾘｶﾞﾅ(&E)";
            // 
            // txtCmpnyKana
            // 
            this.txtCmpnyKana.BackColor = System.Drawing.SystemColors.Window;
            this.txtCmpnyKana.ImeMode = System.Windows.Forms.ImeMode.KatakanaHalf;
            this.txtCmpnyKana.Location = new System.Drawing.Point(429, 425);
            this.txtCmpnyKana.MaxLength = 50;
            this.txtCmpnyKana.Name = "txtCmpnyKana";
            this.txtCmpnyKana.Size = new System.Drawing.Size(147, 19);
            this.txtCmpnyKana.TabIndex = 8;
            // 
            // lblCmpny_F
            // 
            this.lblCmpny_F.AutoSize = true;
            this.lblCmpny_F.Location = new System.Drawing.Point(322, 428);
            this.lblCmpny_F.Name = "lblCmpny_F";
            this.lblCmpny_F.Size = new System.Drawing.Size(87, 12);
            this.lblCmpny_F.TabIndex = 7;
            this.lblCmpny_F.Text = "会社名ﾌﾘｶﾞﾅ(&F)";
            // 
            // txtMail
            // 
            this.txtMail.BackColor = System.Drawing.SystemColors.Window;
            this.txtMail.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMail.Location = new System.Drawing.Point(429, 475);
            this.txtMail.MaxLength = 120;
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(147, 19);
            this.txtMail.TabIndex = 16;
            // 
            // lblMail
            // 
            this.lblMail.AutoSize = true;
            this.lblMail.Location = new System.Drawing.Point(322, 478);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new System.Drawing.Size(92, 12);
            this.lblMail.TabIndex = 15;
            this.lblMail.Text = "E-Mailアドレス(&M)";
            // 
            // pctCmpny
            // 
            this.pctCmpny.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctCmpny.Location = new System.Drawing.Point(283, 425);
            this.pctCmpny.Name = "pctCmpny";
            this.pctCmpny.Size = new System.Drawing.Size(25, 18);
            this.pctCmpny.TabIndex = 25;
            this.pctCmpny.TabStop = false;
            // 
            // pctName
            // 
            this.pctName.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctName.Location = new System.Drawing.Point(283, 450);
            this.pctName.Name = "pctName";
            this.pctName.Size = new System.Drawing.Size(25, 18);
            this.pctName.TabIndex = 26;
            this.pctName.TabStop = false;
            // 
            // pctMail
            // 
            this.pctMail.Image = global::Evnevo.CSAM.Properties.Resources.chiphelp;
            this.pctMail.Location = new System.Drawing.Point(582, 475);
            this.pctMail.Name = "pctMail";
            this.pctMail.Size = new System.Drawing.Size(25, 18);
            this.pctMail.TabIndex = 27;
            this.pctMail.TabStop = false;
            // 
            // brsInfo
            // 
            this.brsInfo.AllowNavigation = false;
            this.brsInfo.AllowWebBrowserDrop = false;
            this.brsInfo.Location = new System.Drawing.Point(24, 527);
            this.brsInfo.MinimumSize = new System.Drawing.Size(20, 20);
            this.brsInfo.Name = "brsInfo";
            this.brsInfo.Size = new System.Drawing.Size(446, 96);
            this.brsInfo.TabIndex = 21;
            this.brsInfo.TabStop = false;
            this.brsInfo.Url = new System.Uri("http://www.sakura.example/", System.UriKind.Absolute);
            // 
            // rtbLicense
            // 
            this.rtbLicense.Location = new System.Drawing.Point(12, 47);
            this.rtbLicense.Name = "rtbLicense";
            this.rtbLicense.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbLicense.Size = new System.Drawing.Size(592, 325);
            this.rtbLicense.TabIndex = 28;
            this.rtbLicense.Text = "";
            // 
            // ClAddUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(616, 635);
            this.Controls.Add(this.rtbLicense);
            this.Controls.Add(this.brsInfo);
            this.Controls.Add(this.pctMail);
            this.Controls.Add(this.pctName);
            this.Controls.Add(this.pctCmpny);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.lblMail);
            this.Controls.Add(this.txtNameKana);
            this.Controls.Add(this.lblName_F);
            this.Controls.Add(this.txtCmpnyKana);
            this.Controls.Add(this.lblCmpny_F);
            this.Controls.Add(this.pctTel);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtCmpny);
            this.Controls.Add(this.lblCmpny);
            this.Controls.Add(this.pctPassword2);
            this.Controls.Add(this.pctPassword1);
            this.Controls.Add(this.pctSerial);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPass2);
            this.Controls.Add(this.lblPass2);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.chkOK);
            this.Controls.Add(this.lblAddExpln);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClAddUserForm";
            this.Text = "AddUserForm";
            this.Load += new System.EventHandler(this.ClAddUserForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pctSerial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctTel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCmpny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAddExpln;
        private System.Windows.Forms.CheckBox chkOK;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox txtPass2;
        private System.Windows.Forms.Label lblPass2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.PictureBox pctSerial;
        private System.Windows.Forms.PictureBox pctPassword1;
        private System.Windows.Forms.PictureBox pctPassword2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtCmpny;
        private System.Windows.Forms.Label lblCmpny;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtTel;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.PictureBox pctTel;
        private System.Windows.Forms.TextBox txtNameKana;
        private System.Windows.Forms.Label lblName_F;
        private System.Windows.Forms.TextBox txtCmpnyKana;
        private System.Windows.Forms.Label lblCmpny_F;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.PictureBox pctCmpny;
        private System.Windows.Forms.PictureBox pctName;
        private System.Windows.Forms.PictureBox pctMail;
        private System.Windows.Forms.WebBrowser brsInfo;
        private System.Windows.Forms.RichTextBox rtbLicense;
    }
}
