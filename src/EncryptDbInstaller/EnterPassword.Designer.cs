namespace EncryptDbInstaller
{
    partial class EnterPassword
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnterPassword));
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.imgShowPassword = new System.Windows.Forms.PictureBox();
            this.lbWarning = new System.Windows.Forms.Label();
            this.imgWarning = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgShowPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(212, 89);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(95, 23);
            this.btnSubmit.TabIndex = 1;
            this.btnSubmit.Text = "Ok";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(313, 89);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 15, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(13, 17);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(168, 13);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "Bitte geben Sie ein Passwort ein:_";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(212, 14);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(196, 20);
            this.tbPassword.TabIndex = 0;
            // 
            // imgShowPassword
            // 
            this.imgShowPassword.Image = ((System.Drawing.Image)(resources.GetObject("imgShowPassword.Image")));
            this.imgShowPassword.Location = new System.Drawing.Point(414, 19);
            this.imgShowPassword.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
            this.imgShowPassword.Name = "imgShowPassword";
            this.imgShowPassword.Size = new System.Drawing.Size(18, 11);
            this.imgShowPassword.TabIndex = 107;
            this.imgShowPassword.TabStop = false;
            this.imgShowPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imgShowPassword_MouseDown);
            this.imgShowPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imgShowPassword_MouseUp);
            // 
            // lbWarning
            // 
            this.lbWarning.Location = new System.Drawing.Point(57, 47);
            this.lbWarning.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.Size = new System.Drawing.Size(351, 39);
            this.lbWarning.TabIndex = 108;
            this.lbWarning.Text = "Vorsicht: Wenn Sie das Kennwort verlieren\r\noder vergessen, lässt es sich nicht mehr wiederherstellen._";
            // 
            // imgWarning
            // 
            this.imgWarning.Location = new System.Drawing.Point(12, 45);
            this.imgWarning.Name = "imgWarning";
            this.imgWarning.Size = new System.Drawing.Size(32, 32);
            this.imgWarning.TabIndex = 109;
            this.imgWarning.TabStop = false;
            // 
            // EnterPassword
            // 
            this.AcceptButton = this.btnSubmit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(444, 123);
            this.ControlBox = false;
            this.Controls.Add(this.imgWarning);
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.imgShowPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSubmit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EnterPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kennwort eingeben_";
            ((System.ComponentModel.ISupportInitialize)(this.imgShowPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.PictureBox imgShowPassword;
        private System.Windows.Forms.Label lbWarning;
        private System.Windows.Forms.PictureBox imgWarning;
    }
}
