/*
 * Holds a hash of the license string, computed once in the constructor.
 */
using ElreBex.Shared.Security;

namespace EncryptDbInstaller
{
	public class PasswordContainer
	{
		public string Password { get; set; }

		public PasswordContainer(ShaHashing shaHashing, string license)
		{
			Password = shaHashing.Hash(license);
		}
	}
}
