namespace EncryptDbInstaller
{
	partial class Installer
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Installer));
			this.grpSaLogin = new System.Windows.Forms.GroupBox();
			this.radioSqlLogin = new System.Windows.Forms.RadioButton();
			this.radioWindowsLogin = new System.Windows.Forms.RadioButton();
			this.lbSqlPassword = new System.Windows.Forms.Label();
			this.lbSqlUsername = new System.Windows.Forms.Label();
			this.tbSqlPassword = new System.Windows.Forms.TextBox();
			this.tbSqlUsername = new System.Windows.Forms.TextBox();
			this.btnTestConnection = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbDbName = new System.Windows.Forms.TextBox();
			this.lbDatabasename = new System.Windows.Forms.Label();
			this.tbServername = new System.Windows.Forms.TextBox();
			this.lbInstanceName = new System.Windows.Forms.Label();
			this.grpSettings = new System.Windows.Forms.GroupBox();
			this.grpBoxImportExport = new System.Windows.Forms.GroupBox();
			this.btnImport = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.tbLicense = new System.Windows.Forms.TextBox();
			this.lbLicense = new System.Windows.Forms.Label();
			this.exportDatabaseDialog = new System.Windows.Forms.SaveFileDialog();
			this.importDatabaseDialog = new System.Windows.Forms.OpenFileDialog();
			this.cbOverwriteExisting = new System.Windows.Forms.CheckBox();
			this.cbClearDbBeforeImport = new System.Windows.Forms.CheckBox();
			this.grpSaLogin.SuspendLayout();
			this.grpSettings.SuspendLayout();
			this.grpBoxImportExport.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSaLogin
			// 
			this.grpSaLogin.Controls.Add(this.radioSqlLogin);
			this.grpSaLogin.Controls.Add(this.radioWindowsLogin);
			this.grpSaLogin.Controls.Add(this.lbSqlPassword);
			this.grpSaLogin.Controls.Add(this.lbSqlUsername);
			this.grpSaLogin.Controls.Add(this.tbSqlPassword);
			this.grpSaLogin.Controls.Add(this.tbSqlUsername);
			this.grpSaLogin.Location = new System.Drawing.Point(12, 84);
			this.grpSaLogin.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
			this.grpSaLogin.Name = "grpSaLogin";
			this.grpSaLogin.Size = new System.Drawing.Size(456, 114);
			this.grpSaLogin.TabIndex = 2;
			this.grpSaLogin.TabStop = false;
			this.grpSaLogin.Text = "Login with";
			// 
			// radioSqlLogin
			// 
			this.radioSqlLogin.AutoSize = true;
			this.radioSqlLogin.Location = new System.Drawing.Point(243, 28);
			this.radioSqlLogin.Name = "radioSqlLogin";
			this.radioSqlLogin.Size = new System.Drawing.Size(110, 17);
			this.radioSqlLogin.TabIndex = 1;
			this.radioSqlLogin.TabStop = true;
			this.radioSqlLogin.Text = "Sql authentication";
			this.radioSqlLogin.UseVisualStyleBackColor = true;
			this.radioSqlLogin.CheckedChanged += new System.EventHandler(this.radioSqlLogin_CheckedChanged);
			// 
			// radioWindowsLogin
			// 
			this.radioWindowsLogin.AutoSize = true;
			this.radioWindowsLogin.Checked = true;
			this.radioWindowsLogin.Location = new System.Drawing.Point(11, 28);
			this.radioWindowsLogin.Name = "radioWindowsLogin";
			this.radioWindowsLogin.Size = new System.Drawing.Size(139, 17);
			this.radioWindowsLogin.TabIndex = 0;
			this.radioWindowsLogin.TabStop = true;
			this.radioWindowsLogin.Text = "Windows authentication";
			this.radioWindowsLogin.UseVisualStyleBackColor = true;
			this.radioWindowsLogin.CheckedChanged += new System.EventHandler(this.radioWindowsLogin_CheckedChanged);
			// 
			// lbSqlPassword
			// 
			this.lbSqlPassword.AutoSize = true;
			this.lbSqlPassword.Location = new System.Drawing.Point(8, 80);
			this.lbSqlPassword.Name = "lbSqlPassword";
			this.lbSqlPassword.Size = new System.Drawing.Size(79, 13);
			this.lbSqlPassword.TabIndex = 2;
			this.lbSqlPassword.Text = "SQL password:";
			// 
			// lbSqlUsername
			// 
			this.lbSqlUsername.AutoSize = true;
			this.lbSqlUsername.Location = new System.Drawing.Point(8, 54);
			this.lbSqlUsername.Name = "lbSqlUsername";
			this.lbSqlUsername.Size = new System.Drawing.Size(54, 13);
			this.lbSqlUsername.TabIndex = 2;
			this.lbSqlUsername.Text = "SQL user:";
			// 
			// tbSqlPassword
			// 
			this.tbSqlPassword.Location = new System.Drawing.Point(243, 77);
			this.tbSqlPassword.Name = "tbSqlPassword";
			this.tbSqlPassword.PasswordChar = '*';
			this.tbSqlPassword.Size = new System.Drawing.Size(196, 20);
			this.tbSqlPassword.TabIndex = 3;
			// 
			// tbSqlUsername
			// 
			this.tbSqlUsername.Location = new System.Drawing.Point(243, 51);
			this.tbSqlUsername.Name = "tbSqlUsername";
			this.tbSqlUsername.Size = new System.Drawing.Size(196, 20);
			this.tbSqlUsername.TabIndex = 2;
			// 
			// btnTestConnection
			// 
			this.btnTestConnection.Location = new System.Drawing.Point(12, 204);
			this.btnTestConnection.Name = "btnTestConnection";
			this.btnTestConnection.Size = new System.Drawing.Size(105, 23);
			this.btnTestConnection.TabIndex = 3;
			this.btnTestConnection.Text = "Connection test";
			this.btnTestConnection.UseVisualStyleBackColor = true;
			this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(397, 499);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 3, 15, 15);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(95, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbDbName
			// 
			this.tbDbName.Location = new System.Drawing.Point(255, 51);
			this.tbDbName.Name = "tbDbName";
			this.tbDbName.Size = new System.Drawing.Size(196, 20);
			this.tbDbName.TabIndex = 1;
			this.tbDbName.Text = "Encrypt_Pw";
			// 
			// lbDatabasename
			// 
			this.lbDatabasename.AutoSize = true;
			this.lbDatabasename.Location = new System.Drawing.Point(9, 54);
			this.lbDatabasename.Name = "lbDatabasename";
			this.lbDatabasename.Size = new System.Drawing.Size(85, 13);
			this.lbDatabasename.TabIndex = 11;
			this.lbDatabasename.Text = "Database name:";
			// 
			// tbServername
			// 
			this.tbServername.Location = new System.Drawing.Point(255, 25);
			this.tbServername.Name = "tbServername";
			this.tbServername.Size = new System.Drawing.Size(196, 20);
			this.tbServername.TabIndex = 0;
			this.tbServername.Text = "(local)\\SQLEXPRESS";
			// 
			// lbInstanceName
			// 
			this.lbInstanceName.AutoSize = true;
			this.lbInstanceName.Location = new System.Drawing.Point(9, 28);
			this.lbInstanceName.Name = "lbInstanceName";
			this.lbInstanceName.Size = new System.Drawing.Size(92, 13);
			this.lbInstanceName.TabIndex = 12;
			this.lbInstanceName.Text = "Server \\ instance:";
			// 
			// grpSettings
			// 
			this.grpSettings.Controls.Add(this.grpSaLogin);
			this.grpSettings.Controls.Add(this.btnTestConnection);
			this.grpSettings.Controls.Add(this.lbInstanceName);
			this.grpSettings.Controls.Add(this.tbServername);
			this.grpSettings.Controls.Add(this.lbDatabasename);
			this.grpSettings.Controls.Add(this.tbDbName);
			this.grpSettings.Location = new System.Drawing.Point(24, 22);
			this.grpSettings.Name = "grpSettings";
			this.grpSettings.Size = new System.Drawing.Size(489, 241);
			this.grpSettings.TabIndex = 0;
			this.grpSettings.TabStop = false;
			this.grpSettings.Text = "Settings";
			// 
			// grpBoxImportExport
			// 
			this.grpBoxImportExport.Controls.Add(this.cbClearDbBeforeImport);
			this.grpBoxImportExport.Controls.Add(this.cbOverwriteExisting);
			this.grpBoxImportExport.Controls.Add(this.btnImport);
			this.grpBoxImportExport.Controls.Add(this.btnExport);
			this.grpBoxImportExport.Controls.Add(this.tbLicense);
			this.grpBoxImportExport.Controls.Add(this.lbLicense);
			this.grpBoxImportExport.Location = new System.Drawing.Point(24, 269);
			this.grpBoxImportExport.Name = "grpBoxImportExport";
			this.grpBoxImportExport.Size = new System.Drawing.Size(489, 224);
			this.grpBoxImportExport.TabIndex = 19;
			this.grpBoxImportExport.TabStop = false;
			this.grpBoxImportExport.Text = "Import / Export";
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(373, 188);
			this.btnImport.Name = "btnImport";
			this.btnImport.Size = new System.Drawing.Size(95, 23);
			this.btnImport.TabIndex = 2;
			this.btnImport.Text = "Import";
			this.btnImport.UseVisualStyleBackColor = true;
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(272, 188);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(95, 23);
			this.btnExport.TabIndex = 1;
			this.btnExport.Text = "Export";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// tbLicense
			// 
			this.tbLicense.Location = new System.Drawing.Point(12, 45);
			this.tbLicense.Multiline = true;
			this.tbLicense.Name = "tbLicense";
			this.tbLicense.Size = new System.Drawing.Size(456, 87);
			this.tbLicense.TabIndex = 0;
			this.tbLicense.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbLicense_MouseClick);
			// 
			// lbLicense
			// 
			this.lbLicense.AutoSize = true;
			this.lbLicense.Location = new System.Drawing.Point(9, 28);
			this.lbLicense.Name = "lbLicense";
			this.lbLicense.Size = new System.Drawing.Size(71, 13);
			this.lbLicense.TabIndex = 0;
			this.lbLicense.Text = "License code";
			// 
			// exportDatabaseDialog
			// 
			this.exportDatabaseDialog.FileName = "IS-FOX Encrypt PW.encryptdb";
			this.exportDatabaseDialog.Filter = "IS-FOX Encrypt Database (*.encryptdb)|*.encryptdb|All files (*.*)|*.*";
			// 
			// importDatabaseDialog
			// 
			this.importDatabaseDialog.FileName = "IS-FOX Encrypt PW.encryptdb";
			this.importDatabaseDialog.Filter = "IS-FOX Encrypt Database (*.encryptdb)|*.encryptdb|All files (*.*)|*.*";
			// 
			// cbOverwriteExisting
			// 
			this.cbOverwriteExisting.AutoSize = true;
			this.cbOverwriteExisting.Location = new System.Drawing.Point(12, 161);
			this.cbOverwriteExisting.Name = "cbOverwriteExisting";
			this.cbOverwriteExisting.Size = new System.Drawing.Size(162, 17);
			this.cbOverwriteExisting.TabIndex = 3;
			this.cbOverwriteExisting.Text = "Overwrite existing passwords";
			this.cbOverwriteExisting.UseVisualStyleBackColor = true;
			// 
			// cbClearDbBeforeImport
			// 
			this.cbClearDbBeforeImport.AutoSize = true;
			this.cbClearDbBeforeImport.Location = new System.Drawing.Point(12, 138);
			this.cbClearDbBeforeImport.Name = "cbClearDbBeforeImport";
			this.cbClearDbBeforeImport.Size = new System.Drawing.Size(212, 17);
			this.cbClearDbBeforeImport.TabIndex = 4;
			this.cbClearDbBeforeImport.Text = "Delete existing passwords before import";
			this.cbClearDbBeforeImport.UseVisualStyleBackColor = true;
			this.cbClearDbBeforeImport.CheckedChanged += new System.EventHandler(this.cbClearDbBeforeImport_CheckedChanged);
			// 
			// Installer
			// 
			this.AcceptButton = this.btnTestConnection;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(1190, 693);
			this.Controls.Add(this.grpBoxImportExport);
			this.Controls.Add(this.grpSettings);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Installer";
			this.Text = "IS-FOX Encrypt Database Manager";
			this.grpSaLogin.ResumeLayout(false);
			this.grpSaLogin.PerformLayout();
			this.grpSettings.ResumeLayout(false);
			this.grpSettings.PerformLayout();
			this.grpBoxImportExport.ResumeLayout(false);
			this.grpBoxImportExport.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox grpSaLogin;
		private System.Windows.Forms.RadioButton radioSqlLogin;
		private System.Windows.Forms.RadioButton radioWindowsLogin;
		private System.Windows.Forms.Label lbSqlPassword;
		private System.Windows.Forms.Label lbSqlUsername;
		private System.Windows.Forms.TextBox tbSqlPassword;
		private System.Windows.Forms.TextBox tbSqlUsername;
		private System.Windows.Forms.Button btnTestConnection;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbDbName;
		private System.Windows.Forms.Label lbDatabasename;
		private System.Windows.Forms.TextBox tbServername;
		private System.Windows.Forms.Label lbInstanceName;
		private System.Windows.Forms.GroupBox grpSettings;
		private System.Windows.Forms.GroupBox grpBoxImportExport;
		private System.Windows.Forms.Button btnImport;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.TextBox tbLicense;
		private System.Windows.Forms.Label lbLicense;
		private System.Windows.Forms.SaveFileDialog exportDatabaseDialog;
		private System.Windows.Forms.OpenFileDialog importDatabaseDialog;
		private System.Windows.Forms.CheckBox cbClearDbBeforeImport;
		private System.Windows.Forms.CheckBox cbOverwriteExisting;
	}
}
