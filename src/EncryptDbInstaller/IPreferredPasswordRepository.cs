/*
 * Stores zip passwords per recipient email: lookup, save, delete, bulk import and reload from the
 * store; one Save takes the password as plain text.
 */
using System.Collections.Generic;
using DbAccess;

namespace EncryptDbInstaller
{
    public interface IPreferredPasswordRepository
    {
        List<PreferredZipPassword> GetAll();
        PreferredZipPassword FindByRecipient(string recipient);
        bool Exists(string recipient);
        void Save(PreferredZipPassword itemToSave);
        void Delete(string recipient);
        void Import(List<PreferredZipPassword> passwordManagerList);
        void Save(string email, string currentPassword, bool central);
        void Refresh();
    }
}
