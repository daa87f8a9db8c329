/*
 * Copy builds a new PreferredZipPassword field by field from Central, Email, Password and Creator;
 * no other members are copied.
 */
using DbAccess;

namespace EncryptDbInstaller
{
    public static class Extensions
    {
     
        public static PreferredZipPassword Copy(this PreferredZipPassword pw)
        {
            return new PreferredZipPassword()
            {
                Central = pw.Central,
                Email = pw.Email,
                Password = pw.Password,
                Creator = pw.Creator
            };
        }
    }
}
