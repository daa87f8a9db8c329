/*
 * Serves as the view for CentralDatabasePresenter. Its properties read and write the form's text
 * boxes and check boxes, and the presenter reports back through the Show methods. Import and
 * export stay disabled until a connection test succeeds, and a failed test or a decrypt error
 * disables them again. Each export or import builds a new ImportExportHandler whose repository
 * gets a PasswordContainer made from the current license and the two import check boxes. It then
 * asks for a file and a password. Closing the form saves the settings through the presenter first.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace EncryptDbInstaller
{
	public partial class Installer : Form, ICentralDatabaseView
	{
		/// <summary>
		/// Created at the end of the constructor, so it exists for every event handler that runs
		/// after the form is shown.
		/// </summary>
		private CentralDatabasePresenter _presenter;

		private PleaseWait pleaseWait;

		private EnterPassword enterPassword;

		/// <summary>
		/// Used in place of the license whenever the license box is empty.
		/// </summary>
		private const string demoLicense = "lgKkEVlqMuq1V84BHgAaERPffQWojlo0QRXSC5glG8Qgm3J2OJKqglC6CONCyuHd+0pc+wpRLYu+oIZqO23gdAy3AjjY5whEpX9uvYHVwHMiZINI9Pfaaa63dDZi5vS0bGXJTcakchdT0bCbKKQ/HPTCx8Udc2qI1H8gvR04shjAFpmRUtbsfBl3iW8IaDx2DMbAQ27D4pIT7rGeGkFTXjLgSLhms49oOvnGvogoVkFPgoiWdvo7MGxUY6siVy4qbM6V081KMNYk0G0EXyrtW/R3wRoDQH/W7wku6/f6UsebPK86q4DZfULYFROkbCpHfek73Uqb44e145OmNtb2HBegGo6CmRDr5qJL3fzLmPlWh1nD2CcO6o75V9mBqj/iuRN0ybhPn5T2ocIo";

		/// <summary>
		/// InitializeComponent must run first, since every later step touches controls. The handler
		/// is called with nulls to disable the SQL credential boxes, matching the designer's
		/// default of Windows authentication. The presenter is created last because its Init can
		/// use the view properties.
		/// </summary>
		public Installer()
		{
			InitializeComponent();
			SetUIDbConnect(false);
			radioWindowsLogin_CheckedChanged(null, null);
			_presenter = new CentralDatabasePresenter(this);
			_presenter.Init();
		}

		#region Presenter Wrapper

		public string DatabaseServername
		{
			get { return tbServername.Text; }
			set { tbServername.Text = value; }
		}

		public string Databasename
		{
			get { return tbDbName.Text; }
			set { tbDbName.Text = value; }
		}

		public string SqlUsername
		{
			get { return tbSqlUsername.Text; }
			set { tbSqlUsername.Text = value; }
		}

		public string SqlPassword
		{
			get { return tbSqlPassword.Text; }
			set { tbSqlPassword.Text = value; }
		}

		public bool DeletePaswordsBeforeImport
		{
			get { return cbClearDbBeforeImport.Checked; }
			set { cbClearDbBeforeImport.Checked = value; }
		}

		public bool OverwriteExistingPasswords
		{
			get { return cbOverwriteExisting.Checked; }
			set { cbOverwriteExisting.Checked = value; }
		}

		/// <summary>
		/// ShowDialog is modal, so this call returns only after the dialog is closed. With the
		/// cancel button hidden, ClosePleaseWait is the only shown way to end it.
		/// </summary>
		public void ShowPleaseWait()
		{
			pleaseWait = new PleaseWait();
			pleaseWait.ShowCancel = false;
			pleaseWait.ShowDialog();
		}

		/// <summary>
		/// An empty or null box yields demoLicense. For example, a blank box hashes demoLicense in
		/// PasswordContainer, so that hash never gets an empty input.
		/// </summary>
		public string License
		{
			get
			{
				if (string.IsNullOrEmpty(tbLicense.Text))
				{
					return demoLicense;
				}
				return tbLicense.Text;
			}
			set { tbLicense.Text = value; }
		}

		public void ClosePleaseWait()
		{
			pleaseWait.Close();
		}

		/// <summary>
		/// The setter writes both radio buttons, so the opposite option is cleared explicitly.
		/// </summary>
		public bool UseSqlLogin
		{
			get { return radioSqlLogin.Checked; }
			set
			{
				radioSqlLogin.Checked = value;
				radioWindowsLogin.Checked = !value;
			}
		}

		/// <summary>
		/// A successful test is the only shown path that enables import and export.
		/// </summary>
		public void ShowTestDatabaseSuccess()
		{
			MessageBox.Show("Connection test completed successfully", "IS-FOX Encrypt", MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			SetUIDbConnect(true);
		}

		private void SetUIDbConnect(bool val)
		{
			btnImport.Enabled = val;
			btnExport.Enabled = val;
		}

		public void ShowTestDatabaseFailed(Exception exception)
		{
			MessageBox.Show(
				"The connection test failed:" + Environment.NewLine + Environment.NewLine + exception.Message, "IS-FOX Encrypt",
				MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			SetUIDbConnect(false);
		}

		#endregion

		#region UI event handler

		private void btnTestConnection_Click(object sender, EventArgs e)
		{
			_presenter.TestConnection(false);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			_presenter.Save();
			Close();
		}

		private void radioWindowsLogin_CheckedChanged(object sender, EventArgs e)
		{
			tbSqlPassword.Enabled = false;
			tbSqlUsername.Enabled = false;
		}

		private void radioSqlLogin_CheckedChanged(object sender, EventArgs e)
		{
			tbSqlPassword.Enabled = true;
			tbSqlUsername.Enabled = true;
		}
		
		/// <summary>
		/// The handler is built before any dialog opens, so a failure while building it is reported
		/// before the user picks a file. Because of the short-circuit &amp;&amp;, the password
		/// prompt appears only after a file is chosen. A missing target directory is created.
		/// PasswordDecryptException gets the wrong-license message, which also disables import and
		/// export. Any other exception shows a generic error.
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
			try
			{
				var importExportHandler =
					new ImportExportHandler(
						new PreferredPasswordRepository(DbAccess.DatabaseFactoryRemote.Instance, new AesEncryptionClass(),
							new PasswordContainer(new ElreBex.Shared.Security.ShaHashing(), License), DeletePaswordsBeforeImport, OverwriteExistingPasswords));
				enterPassword = new EnterPassword(true);
				if (exportDatabaseDialog.ShowDialog() == DialogResult.OK && enterPassword.ShowDialog() == DialogResult.OK)
				{
					if (!Directory.Exists(Path.GetDirectoryName(exportDatabaseDialog.FileName)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(exportDatabaseDialog.FileName));
					}
					if (importExportHandler.ExportDatabase(exportDatabaseDialog.FileName, enterPassword.Password))
					{
						MessageBox.Show("The database has been exported successfully.", "IS-FOX Encrypt Database Installer",
							MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						ImportExportErrorMessage(string.Empty);
					}
				}

			}
			catch (PasswordDecryptException dex)
			{
				NLogger.LogError(dex.ToString());
				ShowTestDatabaseLicenseWrong(dex);
			}
			catch (Exception exc)
			{
				NLogger.LogError(exc.ToString());
				ImportExportErrorMessage(exc.Message);
			}
		}

		/// <summary>
		/// The detail text follows a blank line. An empty string leaves just the generic message.
		/// </summary>
		private static void ImportExportErrorMessage(string error)
		{
			MessageBox.Show("An error has occurred.\r\n\r\n" + error, "IS-FOX Encrypt", MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// The checks run in this order, and each returns early. An empty password stops silently.
		/// Next the file must be a zip, then the password must open it, then the content must pass
		/// IsValidEncryptDb. Only then is the import run. Any exception shows a hint about the
		/// delete-before-import option.
		/// </summary>
		private void btnImport_Click(object sender, EventArgs e)
		{
			try
			{
				var importExportHandler =
					new ImportExportHandler(
						new PreferredPasswordRepository(DbAccess.DatabaseFactoryRemote.Instance, new AesEncryptionClass(),
							new PasswordContainer(new ElreBex.Shared.Security.ShaHashing(), License), DeletePaswordsBeforeImport, OverwriteExistingPasswords));
				enterPassword = new EnterPassword(false);
				if (importDatabaseDialog.ShowDialog() == DialogResult.OK && enterPassword.ShowDialog() == DialogResult.OK)
				{
					if (importExportHandler.IsPasswordEmpty(enterPassword.Password))
					{
						return;
					}
					if (!importDatabaseDialog.FileName.IsZipFile())
					{
						NoValidEncryptDbDialog();
						return;
					}
					if (!importDatabaseDialog.FileName.IsCorrectPassword(enterPassword.Password))
					{
						PasswordDoesNotMatchDialog();
						return;
					}
					if (!importExportHandler.IsValidEncryptDb(importDatabaseDialog.FileName))
					{
						NoValidEncryptDbDialog();
						return;
					}
					if (importExportHandler.ImportDatabase(importDatabaseDialog.FileName, enterPassword.Password))
					{
						MessageBox.Show("The database has been imported successfully.");
					}
					else
					{
						ImportExportErrorMessage(string.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				NLogger.LogError(ex.ToString());
				ImportExportErrorMessage("If you want to import a database with a new license, please check \"Delete existing passwords before import\": " +
					Environment.NewLine + Environment.NewLine + ex.Message);
			}
		}

		public void NoValidEncryptDbDialog()
		{
			MessageBox.Show("The selected file is not a valid IS-FOX Encrypt database.", "IS-FOX Encrypt", MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
		}

		public void PasswordDoesNotMatchDialog()
		{
			MessageBox.Show("The password does not match.", "IS-FOX Encrypt", MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Focusing the box and selecting all of it lets a click replace or copy the whole license
		/// at once.
		/// </summary>
		private void tbLicense_MouseClick(object sender, MouseEventArgs e)
		{
			tbLicense.Focus();
			tbLicense.SelectAll();
		} 
		#endregion
		
		/// <summary>
		/// Import and export are disabled first, so another test must succeed before they can be
		/// retried.
		/// </summary>
		public void ShowTestDatabaseLicenseWrong(Exception ex)
		{
			SetUIDbConnect(false);
			MessageBox.Show("An error has occured while decrypting the passwords. Please ensure that you have entered the correct license.", 
				"IS-FOX Encrypt", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Keeps the two options exclusive: when delete-before-import is checked, overwrite is
		/// unchecked and locked. Unchecking delete only re-enables overwrite and leaves it
		/// unchecked.
		/// </summary>
		private void cbClearDbBeforeImport_CheckedChanged(object sender, EventArgs e)
		{
			if (cbClearDbBeforeImport.Checked)
			{
				cbOverwriteExisting.Enabled = false;
				cbOverwriteExisting.Checked = false;
			}
			else
			{
				cbOverwriteExisting.Enabled = true;
			}
		}
		
	}
}
