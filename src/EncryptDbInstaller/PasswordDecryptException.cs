/*
 * Exception for passwords that cannot be decrypted. During export, Installer catches it apart from
 * other exceptions and shows a message asking the user to check the license.
 */
using System;

namespace EncryptDbInstaller
{
	[Serializable]
	public class PasswordDecryptException : Exception
	{
		private Exception ex;

		public PasswordDecryptException()
			: base()
		{
		}

		public PasswordDecryptException(string message)
			: base(message)
		{
		}

		public PasswordDecryptException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected PasswordDecryptException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
