namespace Evnevo.Nbk.Cloud.View
{
    internal partial class AddUserForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass2 = new System.Windows.Forms.TextBox();
            this.lblPass2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pctPassword1 = new System.Windows.Forms.PictureBox();
            this.pctPassword2 = new System.Windows.Forms.PictureBox();
            this.txtCmpny = new System.Windows.Forms.TextBox();
            this.lblCmpny = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.lblMail = new System.Windows.Forms.Label();
            this.pctMail = new System.Windows.Forms.PictureBox();
            this.lbComment2 = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lbComment1 = new System.Windows.Forms.Label();
            this.picSADBLogo = new System.Windows.Forms.PictureBox();
            this.lblComment3 = new System.Windows.Forms.Label();
            this.lblComment4 = new System.Windows.Forms.Label();
            this.lblComment5 = new System.Windows.Forms.Label();
            this.lblComment8 = new System.Windows.Forms.Label();
            this.lblComment7 = new System.Windows.Forms.Label();
            this.lblComment6 = new System.Windows.Forms.Label();
            this.lblFogetPass = new System.Windows.Forms.LinkLabel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.lblFogetFaq = new System.Windows.Forms.LinkLabel();
            this.btnPass = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).BeginInit();
            this.pnlHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSADBLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(23, 71);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(80, 12);
            this.lblSerial.TabIndex = 2;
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
            this.txtSerial.TabIndex = 3;
            this.txtSerial.TabStop = false;
            this.txtSerial.Enter += new System.EventHandler(this.txtSerial_Enter);
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass.Location = new System.Drawing.Point(135, 167);
            this.txtPass.MaxLength = 20;
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(215, 19);
            this.txtPass.TabIndex = 11;
            this.txtPass.Enter += new System.EventHandler(this.txtPass_Enter);
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(23, 170);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(67, 12);
            this.lblPass.TabIndex = 10;
            this.lblPass.Text = "パスワード(&P)";
            // 
            // txtPass2
            // 
            this.txtPass2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPass2.Location = new System.Drawing.Point(135, 192);
            this.txtPass2.MaxLength = 20;
            this.txtPass2.Name = "txtPass2";
            this.txtPass2.PasswordChar = '*';
            this.txtPass2.Size = new System.Drawing.Size(215, 19);
            this.txtPass2.TabIndex = 13;
            this.txtPass2.Enter += new System.EventHandler(this.txtPass2_Enter);
            // 
            // lblPass2
            // 
            this.lblPass2.AutoSize = true;
            this.lblPass2.Location = new System.Drawing.Point(23, 195);
            this.lblPass2.Name = "lblPass2";
            this.lblPass2.Size = new System.Drawing.Size(101, 12);
            this.lblPass2.TabIndex = 12;
            this.lblPass2.Text = "パスワードの確認(&Y)";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(429, 65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(112, 25);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "登録(ログイン)(F8)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnOKBtn);
            this.btnOK.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClSadbAddUserForm_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(429, 93);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 25);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "キャンセル(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnCancelBtn);
            this.btnCancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClSadbAddUserForm_KeyDown);
            // 
            // pctPassword1
            // 
            this.pctPassword1.Image = global::Evnevo.Nbk.Cloud.Properties.Resources.chiphelp;
            this.pctPassword1.Location = new System.Drawing.Point(358, 168);
            this.pctPassword1.Name = "pctPassword1";
            this.pctPassword1.Size = new System.Drawing.Size(25, 18);
            this.pctPassword1.TabIndex = 14;
            this.pctPassword1.TabStop = false;
            // 
            // pctPassword2
            // 
            this.pctPassword2.Image = global::Evnevo.Nbk.Cloud.Properties.Resources.chiphelp;
            this.pctPassword2.Location = new System.Drawing.Point(358, 193);
            this.pctPassword2.Name = "pctPassword2";
            this.pctPassword2.Size = new System.Drawing.Size(25, 18);
            this.pctPassword2.TabIndex = 15;
            this.pctPassword2.TabStop = false;
            // 
            // txtCmpny
            // 
            this.txtCmpny.BackColor = System.Drawing.SystemColors.Control;
            this.txtCmpny.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtCmpny.Location = new System.Drawing.Point(135, 93);
            this.txtCmpny.MaxLength = 30;
            this.txtCmpny.Name = "txtCmpny";
            this.txtCmpny.ReadOnly = true;
            this.txtCmpny.Size = new System.Drawing.Size(215, 19);
            this.txtCmpny.TabIndex = 5;
            this.txtCmpny.TabStop = false;
            // 
            // lblCmpny
            // 
            this.lblCmpny.AutoSize = true;
            this.lblCmpny.Location = new System.Drawing.Point(23, 96);
            this.lblCmpny.Name = "lblCmpny";
            this.lblCmpny.Size = new System.Drawing.Size(41, 12);
            this.lblCmpny.TabIndex = 4;
            this.lblCmpny.Text = "会社名";
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.SystemColors.Control;
            this.txtName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtName.Location = new System.Drawing.Point(135, 118);
            this.txtName.MaxLength = 8;
            this.txtName.Name = "txtName";
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(215, 19);
            this.txtName.TabIndex = 7;
            this.txtName.TabStop = false;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(23, 121);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "氏名";
            // 
            // txtMail
            // 
            this.txtMail.BackColor = System.Drawing.SystemColors.Window;
            this.txtMail.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMail.Location = new System.Drawing.Point(135, 143);
            this.txtMail.MaxLength = 120;
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(215, 19);
            this.txtMail.TabIndex = 9;
            // 
            // lblMail
            // 
            this.lblMail.AutoSize = true;
            this.lblMail.Location = new System.Drawing.Point(23, 146);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new System.Drawing.Size(92, 12);
            this.lblMail.TabIndex = 8;
            this.lblMail.Text = "E-Mailアドレス(&M)";
            // 
            // pctMail
            // 
            this.pctMail.Image = global::Evnevo.Nbk.Cloud.Properties.Resources.chiphelp;
            this.pctMail.Location = new System.Drawing.Point(358, 144);
            this.pctMail.Name = "pctMail";
            this.pctMail.Size = new System.Drawing.Size(25, 18);
            this.pctMail.TabIndex = 27;
            this.pctMail.TabStop = false;
            // 
            // lbComment2
            // 
            this.lbComment2.AutoSize = true;
            this.lbComment2.Location = new System.Drawing.Point(87, 27);
            this.lbComment2.Name = "lbComment2";
            this.lbComment2.Size = new System.Drawing.Size(206, 12);
            this.lbComment2.TabIndex = 1;
            this.lbComment2.Text = "必要事項を入力し、登録を行ってください。";
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.lbComment2);
            this.pnlHeader.Controls.Add(this.lbComment1);
            this.pnlHeader.Controls.Add(this.picSADBLogo);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(617, 54);
            this.pnlHeader.TabIndex = 15;
            // 
            // lbComment1
            // 
            this.lbComment1.AutoSize = true;
            this.lbComment1.Location = new System.Drawing.Point(87, 14);
            this.lbComment1.Name = "lbComment1";
            this.lbComment1.Size = new System.Drawing.Size(487, 12);
            this.lbComment1.TabIndex = 0;
            this.lbComment1.Text = "ソリマチ安心データバンクをご利用いただくためにはソリマチ安心データバンクへの利用者登録が必要です。";
            // 
            // picSADBLogo
            // 
            this.picSADBLogo.Image = global::Evnevo.Nbk.Cloud.Properties.Resources.SadbLogoImg;
            this.picSADBLogo.Location = new System.Drawing.Point(3, 3);
            this.picSADBLogo.Name = "picSADBLogo";
            this.picSADBLogo.Size = new System.Drawing.Size(76, 46);
            this.picSADBLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSADBLogo.TabIndex = 1;
            this.picSADBLogo.TabStop = false;
            // 
            // lblComment3
            // 
            this.lblComment3.Location = new System.Drawing.Point(23, 222);
            this.lblComment3.Name = "lblComment3";
            this.lblComment3.Size = new System.Drawing.Size(552, 13);
            this.lblComment3.TabIndex = 16;
            this.lblComment3.Text = "※パスワードには英字、数字、記号を全て含めて入力してください。";
            // 
            // lblComment4
            // 
            this.lblComment4.Location = new System.Drawing.Point(35, 235);
            this.lblComment4.Name = "lblComment4";
            this.lblComment4.Size = new System.Drawing.Size(400, 12);
            this.lblComment4.TabIndex = 17;
            this.lblComment4.Text = "パスワードは最低６文字が必要です。";
            // 
            // lblComment5
            // 
            this.lblComment5.AutoSize = true;
            this.lblComment5.Location = new System.Drawing.Point(35, 254);
            this.lblComment5.Name = "lblComment5";
            this.lblComment5.Size = new System.Drawing.Size(29, 12);
            this.lblComment5.TabIndex = 18;
            this.lblComment5.Text = "注意";
            // 
            // lblComment8
            // 
            this.lblComment8.AutoSize = true;
            this.lblComment8.Location = new System.Drawing.Point(35, 302);
            this.lblComment8.Name = "lblComment8";
            this.lblComment8.Size = new System.Drawing.Size(118, 12);
            this.lblComment8.TabIndex = 22;
            this.lblComment8.Text = "パスワードの例：abc@12";
            // 
            // lblComment7
            // 
            this.lblComment7.AutoSize = true;
            this.lblComment7.Location = new System.Drawing.Point(48, 282);
            this.lblComment7.Name = "lblComment7";
            this.lblComment7.Size = new System.Drawing.Size(222, 12);
            this.lblComment7.TabIndex = 21;
            this.lblComment7.Text = "英字の大文字と小文字の区別は行いません。";
            // 
            // lblComment6
            // 
            this.lblComment6.AutoSize = true;
            this.lblComment6.Location = new System.Drawing.Point(48, 268);
            this.lblComment6.Name = "lblComment6";
            this.lblComment6.Size = new System.Drawing.Size(212, 12);
            this.lblComment6.TabIndex = 20;
            this.lblComment6.Text = "記号には「/、\\、#、?、&&」は使用できません。";
            // 
            // lblFogetPass
            // 
            this.lblFogetPass.AutoSize = true;
            this.lblFogetPass.Enabled = false;
            this.lblFogetPass.Location = new System.Drawing.Point(441, 302);
            this.lblFogetPass.Name = "lblFogetPass";
            this.lblFogetPass.Size = new System.Drawing.Size(152, 12);
            this.lblFogetPass.TabIndex = 23;
            this.lblFogetPass.Text = "※パスワードを忘れた方はこちら";
            this.lblFogetPass.Visible = false;
            this.lblFogetPass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFogetPass_LinkClicked);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(402, 170);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(139, 16);
            this.checkBox1.TabIndex = 14;
            this.checkBox1.Text = "パスワードを表示する(&V)";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lblFogetFaq
            // 
            this.lblFogetFaq.AutoSize = true;
            this.lblFogetFaq.Location = new System.Drawing.Point(356, 223);
            this.lblFogetFaq.Name = "lblFogetFaq";
            this.lblFogetFaq.Size = new System.Drawing.Size(187, 12);
            this.lblFogetFaq.TabIndex = 15;
            this.lblFogetFaq.TabStop = true;
            this.lblFogetFaq.Text = "※パスワード入力について詳しくはこちら";
            this.lblFogetFaq.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFogetFaq_LinkClicked);
            // 
            // btnPass
            // 
            this.btnPass.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnPass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPass.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPass.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnPass.Location = new System.Drawing.Point(135, 255);
            this.btnPass.Name = "btnPass";
            this.btnPass.Size = new System.Drawing.Size(215, 30);
            this.btnPass.TabIndex = 19;
            this.btnPass.Text = "パスワードを忘れた方はこちら";
            this.btnPass.UseVisualStyleBackColor = false;
            this.btnPass.Click += new System.EventHandler(this.btnPass_Click);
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
            this.ClientSize = new System.Drawing.Size(616, 329);
            this.Controls.Add(this.btnPass);
            this.Controls.Add(this.lblFogetFaq);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.lblFogetPass);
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
            this.Controls.Add(this.txtCmpny);
            this.Controls.Add(this.lblCmpny);
            this.Controls.Add(this.pctPassword2);
            this.Controls.Add(this.pctPassword1);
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
            this.Load += new System.EventHandler(this.ClSadbAddUserForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClSadbAddUserForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctPassword2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctMail)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSADBLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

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
        private System.Windows.Forms.TextBox txtCmpny;
        private System.Windows.Forms.Label lblCmpny;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Label lblMail;
        private System.Windows.Forms.PictureBox pctMail;
        private System.Windows.Forms.Label lbComment2;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lbComment1;
        private System.Windows.Forms.PictureBox picSADBLogo;
        private System.Windows.Forms.Label lblComment3;
        private System.Windows.Forms.Label lblComment4;
        private System.Windows.Forms.Label lblComment5;
        private System.Windows.Forms.Label lblComment8;
        private System.Windows.Forms.Label lblComment7;
        private System.Windows.Forms.Label lblComment6;
        private System.Windows.Forms.LinkLabel lblFogetPass;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.LinkLabel lblFogetFaq;
        private System.Windows.Forms.Button btnPass;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
