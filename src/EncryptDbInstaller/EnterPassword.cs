/*
 * A dialog that returns DialogResult.OK and sets Password only when the entered text is non-empty
 * and, if a secure password was requested, passes the strength check. Otherwise a message box
 * explains the problem and the dialog stays open. Holding the mouse on the eye image shows the
 * text in clear until the button is released.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreBex.Shared.Security;

namespace EncryptDbInstaller
{
    public partial class EnterPassword : Form
    {
        private readonly bool _securePassword;

        public string Password { get; set; }

        public EnterPassword(bool securePassword)
        {
            _securePassword = securePassword;
            InitializeComponent();
            InitializeUi();
            // The warning image is taken from the system icons because the designer leaves it
            // empty.
            imgWarning.Image = SystemIcons.Warning.ToBitmap();
        }

        /// <summary>
        /// These English texts replace the designer's texts every time the dialog is created.
        /// </summary>
        private void InitializeUi()
        {
            Text = "Enter password";
            lbPassword.Text = "Please enter a password:";
            lbWarning.Text = "Caution: If you lose or forget the password, it cannot be recovered";
            btnSubmit.Text = "Ok";
            btnCancel.Text = "Cancel";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void PasswordHidden()
        {
            tbPassword.PasswordChar = '*';
        }
        
        private void PasswordInClearText()
        {
            // A PasswordChar of '\0' makes the TextBox show the typed characters.
            tbPassword.PasswordChar = '\0';
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            if (IsPasswordEmpty(tbPassword.Text))
                return;
            if (_securePassword &&!IsSecurePassword(tbPassword.Text))    
                return;
            // Setting DialogResult closes the modal dialog once this handler returns, so Password
            // is already set when ShowDialog returns to the caller.
            DialogResult = DialogResult.OK;
            Password = tbPassword.Text;        
        }

        private bool IsSecurePassword(string password)
        {
            // Minimum length is 8. The message states the remaining rule: at least three of the
            // four character classes.
            if (!new Password().IsSecurePassword(password, 8))
            {
                MessageBox.Show("Please enter a password with minimum 8 characters, which contains at least three of the following criteria: capital letter, lower case letter, special character, number.", "IS-FOX Encrypt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }            
            return true;
        }

        private void imgShowPassword_MouseDown(object sender, MouseEventArgs e)
        {
            PasswordInClearText();
        }

        private void imgShowPassword_MouseUp(object sender, MouseEventArgs e)
        {
            PasswordHidden();
        }

        private bool IsPasswordEmpty(string password)
        {
            if (String.IsNullOrEmpty(password))
            {
                MessageBox.Show("Please enter a password", "IS -FOX Encrypt", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            return false;
        }
    }
}
