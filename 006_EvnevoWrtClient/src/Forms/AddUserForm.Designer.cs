namespace Evnevo.Wrt.Client.Forms
{
    partial class AddUserForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lbComment2 = new System.Windows.Forms.Label();
            this.lbComment1 = new System.Windows.Forms.Label();
            this.picMinkakuLogo = new System.Windows.Forms.PictureBox();
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.pctMail = new System.Windows.Forms.PictureBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.pctPassword1 = new System.Windows.Forms.PictureBox();
            this.lblPass2 = new System.Windows.Forms.Label();
            this.txtPass2 = new System.Windows.Forms.TextBox();
            this.pctPassword2 = new System.Windows.Forms.PictureBox();
            this.chkViewPass = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblComment3 = new System.Windows.Forms.Label();
            this.lblComment4 = new System.Windows.Forms.Label();
            this.lblComment5 = new System.Windows.Forms.Label();
            this.lblComment8 = new System.Windows.Forms.Label();
            this.lblComment7 = new System.Windows.Forms.Label();
            this.lblComment6 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMinkakuLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lbComment2);
            this.pnlHeader.Controls.Add(this.lbComment1);
            this.pnlHeader.Controls.Add(this.picMinkakuLogo);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(617, 54);
            this.pnlHeader.TabIndex = 0;
            // 
            // lbComment2
            // 
            this.lbComment2.AutoSize = true;
            this.lbComment2.Location = new System.Drawing.Point(87, 29);
            this.lbComment2.Name = "lbComment2";
            this.lbComment2.Size = new System.Drawing.Size(206, 12);
            this.lbComment2.TabIndex = 3;
            this.lbComment2.Text = "必要事項を入力し、登録を行ってください。";
            // 
            // lbComment1
            // 
            this.lbComment1.AutoSize = true;
            this.lbComment1.Location = new System.Drawing.Point(87, 13);
            this.lbComment1.Name = "lbComment1";
            this.lbComment1.Size = new System.Drawing.Size(364, 12);
            this.lbComment1.TabIndex = 2;
            this.lbComment1.Text = "みんなの確定申告クラウドをご利用いただくためには利用者登録が必要です。";
            // 
            // picMinkakuLogo
            // 
            this.picMinkakuLogo.Image = global::Evnevo.Wrt.Client.Properties.Resources.MinkakuLogoImg;
            this.picMinkakuLogo.Location = new System.Drawing.Point(3, 3);
            this.picMinkakuLogo.Name = "picMinkakuLogo";
            this.picMinkakuLogo.Size = new System.Drawing.Size(76, 46);
            this.picMinkakuLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picMinkakuLogo.TabIndex = 1;
            this.picMinkakuLogo.TabStop = false;
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(23, 71);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(80, 12);
            this.lblSerial.TabIndex = 4;
            this.lblSerial.Text = "シリアルナンバー";
            // 
            // txtSerial
            // 
            this.txtSerial.BackColor = System.Drawing.SystemColors.Control;
            this.txtSerial.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSerial.Location = new System.Drawing.Point(135, 68);
            this.txtSerial.MaxLength = 19;
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.ReadOnly = true;
            this.txtSerial.Size = new System.Drawing.Size(215, 19);
            this.txtSerial.TabIndex = 5;
            this.txtSerial.TabStop = false;
            this.txtSerial.Enter += new System.EventHandler(this.txtSerial_Enter);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(23, 96);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "氏名";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Control;
            this.txtName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtName.Location = new System.Drawing.Point(135, 93);
            this.txtName.MaxLength = 8;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(215, 19);
            this.txtName.TabIndex = 7;
            this.txtName.TabStop = false;
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Location = new System.Drawing.Point(23, 121);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(53, 12);
            this.lblTel.TabIndex = 8;
            this.lblTel.Text = "電話番号";
            // 
            // txtTel
            // 
            this.txtTel.BackColor = System.Drawing.SystemColors.Control;
            this.txtTel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtTel.Location = new System.Drawing.Point(135, 118);
            this.txtTel.MaxLength = 15;
            this.txtTel.Name = "txtTel";
            this.txtTel.ReadOnly = true;
            this.txtTel.Size = new System.Drawing.Size(130, 19);
            this.txtTel.TabIndex = 9;
            this.txtTel.TabStop = false;
            // 
            // lblMail
            // 
            this.lblMail.AutoSize = true;
            this.lblMail.Location = new System.Drawing.Point(23, 146);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new System.Drawing.Size(92, 12);
            this.lblMail.TabIndex = 10;
            this.lblMail.Text = "E-Mailアドレス(&M)";
            // 
            // txtMail
            // 
            this.txtMail.BackColor = System.Drawing.SystemColors.Window;
            this.txtMail.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMail.Location = new System.Drawing.Point(135, 143);
            this.txtMail.MaxLength = 120;
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(215, 19);
            this.txtMail.TabIndex = 11;
            // 
            // pctMail
            // 
            this.pctMail.Image = global::Evnevo.Wrt.Client.Properties.Resources.HintIconWhite;
            this.pctMail.Location = new System.Drawing.Point(358, 143);
            this.pctMail.Name = "pctMail";
            this.pctMail.Size = new System.Drawing.Size(25, 18);
            this.pctMail.TabIndex = 12;
            this.pctMail.TabStop = false;
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(23, 171);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(67, 12);
            this.lblPass.TabIndex = 13;
            this.lblPass.Text = "パスワード(&P)";
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass.Location = new System.Drawing.Point(135, 168);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(215, 19);
            this.txtPass.TabIndex = 14;
            this.txtPass.Enter += new System.EventHandler(this.txtPass_Enter);
            // 
            // pctPassword1
            // 
            this.pctPassword1.Image = global::Evnevo.Wrt.Client.Properties.Resources.HintIconWhite;
            this.pctPassword1.Location = new System.Drawing.Point(358, 168);
            this.pctPassword1.Name = "pctPassword1";
            this.pctPassword1.Size = new System.Drawing.Size(25, 18);
            this.pctPassword1.TabIndex = 15;
            this.pctPassword1.TabStop = false;
            // 
            // lblPass2
            // 
            this.lblPass2.AutoSize = true;
            this.lblPass2.Location = new System.Drawing.Point(23, 195);
            this.lblPass2.Name = "lblPass2";
            this.lblPass2.Size = new System.Drawing.Size(101, 12);
            this.lblPass2.TabIndex = 16;
            this.lblPass2.Text = "パスワードの確認(&Y)";
            // 
            // txtPass2
            // 
            this.txtPass2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass2.Location = new System.Drawing.Point(135, 192);
            this.txtPass2.MaxLength = 20;
            this.txtPass2.Name = "txtPass2";
            this.txtPass2.PasswordChar = '*';
            this.txtPass2.Size = new System.Drawing.Size(215, 19);
            this.txtPass2.TabIndex = 17;
            this.txtPass2.Enter += new System.EventHandler(this.txtPass2_Enter);
            // 
            // pctPassword2
            // 
            this.pctPassword2.Image = global::Evnevo.Wrt.Client.Properties.Resources.HintIconWhite;
            this.pctPassword2.Location = new System.Drawing.Point(358, 193);
            this.pctPassword2.Name = "pctPassword2";
            this.pctPassword2.Size = new System.Drawing.Size(25, 18);
            this.pctPassword2.TabIndex = 18;
            this.pctPassword2.TabStop = false;
            // 
            // chkViewPass
            // 
            this.chkViewPass.AutoSize = true;
            this.chkViewPass.Location = new System.Drawing.Point(135, 215);
            this.chkViewPass.Name = "chkViewPass";
            this.chkViewPass.Size = new System.Drawing.Size(139, 16);
            this.chkViewPass.TabIndex = 19;
            this.chkViewPass.Text = "パスワードを表示する(&V)";
            this.chkViewPass.UseVisualStyleBackColor = true;
            this.chkViewPass.CheckedChanged += new System.EventHandler(this.chkViewPass_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(407, 65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 25);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "登録(ログイン)(F8)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnOKBtn);
            this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(407, 93);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 25);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "キャンセル(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelBtn);
            this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            // 
            // lblComment3
            // 
            this.lblComment3.Location = new System.Drawing.Point(23, 249);
            this.lblComment3.Name = "lblComment3";
            this.lblComment3.Size = new System.Drawing.Size(552, 13);
            this.lblComment3.TabIndex = 22;
            this.lblComment3.Text = "※パスワードには英字、数字、記号を全て含めて入力してください。";
            // 
            // lblComment4
            // 
            this.lblComment4.Location = new System.Drawing.Point(35, 262);
            this.lblComment4.Name = "lblComment4";
            this.lblComment4.Size = new System.Drawing.Size(400, 12);
            this.lblComment4.TabIndex = 23;
            this.lblComment4.Text = "パスワードは最低６文字が必要です。";
            // 
            // lblComment5
            // 
            this.lblComment5.AutoSize = true;
            this.lblComment5.Location = new System.Drawing.Point(35, 281);
            this.lblComment5.Name = "lblComment5";
            this.lblComment5.Size = new System.Drawing.Size(29, 12);
            this.lblComment5.TabIndex = 24;
            this.lblComment5.Text = "注意";
            // 
            // lblComment8
            // 
            this.lblComment8.AutoSize = true;
            this.lblComment8.Location = new System.Drawing.Point(35, 329);
            this.lblComment8.Name = "lblComment8";
            this.lblComment8.Size = new System.Drawing.Size(118, 12);
            this.lblComment8.TabIndex = 25;
            this.lblComment8.Text = "パスワードの例：abc@12";
            // 
            // lblComment7
            // 
            this.lblComment7.AutoSize = true;
            this.lblComment7.Location = new System.Drawing.Point(48, 310);
            this.lblComment7.Name = "lblComment7";
            this.lblComment7.Size = new System.Drawing.Size(222, 12);
            this.lblComment7.TabIndex = 26;
            this.lblComment7.Text = "英字の大文字と小文字の区別は行いません。";
            // 
            // lblComment6
            // 
            this.lblComment6.AutoSize = true;
            this.lblComment6.Location = new System.Drawing.Point(48, 295);
            this.lblComment6.Name = "lblComment6";
            this.lblComment6.Size = new System.Drawing.Size(212, 12);
            this.lblComment6.TabIndex = 27;
            this.lblComment6.Text = "記号には「/、\\、#、?、&&」は使用できません。";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // AddUserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(566, 357);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.lblComment8);
            this.Controls.Add(this.lblComment7);
            this.Controls.Add(this.lblComment6);
            this.Controls.Add(this.lblComment5);
            this.Controls.Add(this.lblComment4);
            this.Controls.Add(this.lblComment3);
            this.Controls.Add(this.pnlHeader);
            this.Controls.Add(this.pctMail);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.lblMail);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.pctPassword2);
            this.Controls.Add(this.pctPassword1);
            this.Controls.Add(this.chkViewPass);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPass2);
            this.Controls.Add(this.lblPass2);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.lblSerial);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "  ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddUserForm_FormClosing);
            this.Load += new System.EventHandler(this.ClAddUserForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClAddUserForm_KeyDown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMinkakuLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.TextBox txtSerial;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox txtPass2;
        private System.Windows.Forms.Label lblPass2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pctPassword1;
        private System.Windows.Forms.PictureBox pctPassword2;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.PictureBox pctMail;
        private System.Windows.Forms.Label lbComment2;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lbComment1;
        private System.Windows.Forms.PictureBox picMinkakuLogo;
        private System.Windows.Forms.Label lblComment3;
        private System.Windows.Forms.Label lblComment4;
        private System.Windows.Forms.Label lblComment5;
        private System.Windows.Forms.Label lblComment8;
        private System.Windows.Forms.Label lblComment7;
        private System.Windows.Forms.Label lblComment6;
        private System.Windows.Forms.CheckBox chkViewPass;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtTel;
        private System.Windows.Forms.Label lblTel;
    }
}
