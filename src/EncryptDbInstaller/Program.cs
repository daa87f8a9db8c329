/*
 * Sets visual styles and error logging, then runs the Installer form until it closes.
 */
using System;
using System.Windows.Forms;

namespace EncryptDbInstaller
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			NLogger.InitializeErrorLogging(AppPath.GetLoggingPath(), 2);
			Application.Run(new Installer());
		}
	}
}
