/*
 * Wait dialog whose title, message, image and cancel button visibility can be set before it is
 * shown. Result gives callers a place to store a value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EncryptDbInstaller
{
	public partial class PleaseWait : Form
	{
		public PleaseWait()
		{
			InitializeComponent();
		}

		#region public props

		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		public string WaitText
		{
			get { return lbPleaseWait.Text; }
			set { lbPleaseWait.Text = value; }
		}

		public Image Image
		{
			get { return pictureBox1.Image; }
			set { pictureBox1.Image = value; }
		}

		public bool ShowCancel
		{
			get { return btnCancel.Visible; }
			set { btnCancel.Visible = value; }
		}

		public Object Result { get; set; }

		#endregion

		#region control event handler

		/// <summary>
		/// Closing with Abort instead of Cancel lets a caller of ShowDialog tell a user cancel
		/// apart from other ways of closing.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Abort;
			Close();
		}

		#endregion
	}
}
