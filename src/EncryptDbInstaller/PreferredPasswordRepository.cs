/*
 * Keeps per-recipient zip passwords in a Telerik OpenAccess context, encrypting each one with the
 * shared password from the PasswordContainer and decrypting it on read. Recipients are matched by
 * email, ignoring case. Reads return the result of Copy() with the password replaced, so the plain
 * text is set on that object rather than on the entity read from the context. Writes go through
 * the context and SaveChanges; on failure, pending changes are cleared and the exception is
 * rethrown. The two constructor flags only affect Import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DbAccess;
using Telerik.OpenAccess;

namespace EncryptDbInstaller
{
    public class PreferredPasswordRepository : IPreferredPasswordRepository
    {
        #region Fields

        private readonly DbContext _dbAccess;
        private IEncryptionClass _encryptor;
        private PasswordContainer _pwContainer;
        /// <summary>
        /// When true, Import deletes every stored row before adding the given list.
        /// </summary>
        private bool _clearDatabase;
        /// <summary>
        /// When true, Import replaces the password of recipients already stored; otherwise those
        /// rows stay untouched.
        /// </summary>
        private bool _overwritePassword;
        #endregion

        public PreferredPasswordRepository(DbContext dbAccess, IEncryptionClass encryptor, PasswordContainer pwContainer, bool clearDatabase, bool overwritePassword)
        {
            _dbAccess = dbAccess;
            _encryptor = encryptor;
            _pwContainer = pwContainer;
            _clearDatabase = clearDatabase;
            _overwritePassword = overwritePassword;
        }


        public List<PreferredZipPassword> GetAll()
        {
            var returnList = _dbAccess.PreferredZipPasswords.ToList();
            List<PreferredZipPassword> decryptedList = new List<PreferredZipPassword>();
            foreach (PreferredZipPassword item in returnList)
            {
                // The decrypted password goes on the copy, not on the entity loaded from the
                // context.
                var itemToAdd = item.Copy();
                itemToAdd.Password = _encryptor.Decrypt(item.Password, _pwContainer.Password);
                decryptedList.Add(itemToAdd);
            }
            return decryptedList;
        }

        /// <summary>
        /// Returns the entities as stored, with their passwords still encrypted.
        /// </summary>
        public List<PreferredZipPassword> GetAllEncrypted()
        {
            return _dbAccess.PreferredZipPasswords.ToList();
        }


        public PreferredZipPassword FindByRecipient(string recipient)
        {
            var item = _dbAccess.PreferredZipPasswords.FirstOrDefault(i => string.Compare(recipient, i.Email, true) == 0);
            if (item == null)
            {
                return null;
            }

            var returnItem = item.Copy();
            returnItem.Password = _encryptor.Decrypt(item.Password, _pwContainer.Password);

            return returnItem;
        }

        public bool Exists(string recipient)
        {
            // Goes through FindByRecipient, so the found password is also decrypted just to answer
            // yes or no.
            return FindByRecipient(recipient) != null;
        }

        public void Save(PreferredZipPassword itemToSave)
        {
            SaveItem(itemToSave);
        }

        private void SaveItem(PreferredZipPassword itemToSave)
        {
            try
            {
                // An existing row for the same email is updated in place, including its Central
                // flag; otherwise a copy with the encrypted password is added.
                PreferredZipPassword found = _dbAccess.PreferredZipPasswords.FirstOrDefault(i => string.Compare(itemToSave.Email, i.Email, true) == 0);
                if (found == null)
                {
                    PreferredZipPassword itemToAdd = itemToSave.Copy();
                    itemToAdd.Password = _encryptor.Encrypt(itemToSave.Password, _pwContainer.Password);
                    _dbAccess.Add(itemToAdd);
                }
                else
                {
                    found.Password = _encryptor.Encrypt(itemToSave.Password, _pwContainer.Password);
                    found.Central = itemToSave.Central;
                }
                _dbAccess.SaveChanges();
            }
            catch (Exception exc)
            {
                // Discards pending changes so that a failed save leaves nothing queued in the
                // shared context for later calls.
                _dbAccess.ClearChanges();
                throw;
            }
        }

        public void Delete(string recipient)
        {
            try
            {
                var item = _dbAccess.PreferredZipPasswords.FirstOrDefault(i => string.Compare(recipient, i.Email, true) == 0);
                if (item != null)
                {
                    _dbAccess.Delete(item);
                    _dbAccess.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                NLogger.LogError("Fehler beim Speichern: " + ex.ToString());
                _dbAccess.ClearChanges();
                throw;
            }
        }

        /// <summary>
        /// Passwort ist nicht verschlüsselt
        /// </summary>
        /// <param name="email"></param>
        /// <param name="currentPassword"></param>
        /// <param name="central"></param>
        public void Save(string email, string currentPassword, bool central)
        {
            // The password arrives as plain text and is encrypted inside SaveItem.
            SaveItem(new PreferredZipPassword() { Email = email, Password = currentPassword, Central = central });
        }

        public void Refresh()
        {
            // Reloads the stored rows and drops any unsaved local changes to them.
            _dbAccess.Refresh(RefreshMode.OverwriteChangesFromStore, _dbAccess.PreferredZipPasswords);
        }

        public void Import(List<PreferredZipPassword> passwordManagerList)
        {
            try
            {
                var dbItemsToDelete = _dbAccess.PreferredZipPasswords;
                if (_clearDatabase)
                {
                    foreach (PreferredZipPassword item in dbItemsToDelete)
                    {
                        _dbAccess.Delete(item);
                    }

                    // Sends the deletes to the database before the loop, so the Exists lookups
                    // below run against the emptied table and every central entry is added anew.
                    _dbAccess.FlushChanges(true);
                }

                foreach (var item in passwordManagerList)
                {
                    // Only entries marked central are imported. For example, with overwrite off, a
                    // new non-central entry is ignored, and a central one whose email is already
                    // stored is left unchanged.
                    if (item.Central == false)
                        continue;

                    if (Exists(item.Email))
                    {
                        if (_overwritePassword)
                        {
                            // Only the password is replaced; the stored Central flag stays as it
                            // is.
                            var foundItem = _dbAccess.PreferredZipPasswords.FirstOrDefault(i => string.Compare(item.Email, i.Email, true) == 0);
                            if (foundItem != null)
                                foundItem.Password = _encryptor.Encrypt(item.Password, _pwContainer.Password);
                        }
                    }
                    else
                    {
                        PreferredZipPassword item2Add = item.Copy();
                        item2Add.Password = _encryptor.Encrypt(item.Password, _pwContainer.Password);
                        item2Add.Central = true;
                        _dbAccess.Add(item2Add);
                    }
                }
                // Commits the updates and additions in one go; if anything above throws, the catch
                // clears the pending work and rethrows.
                _dbAccess.SaveChanges();
            }
            catch (Exception exc)
            {
                _dbAccess.ClearChanges();
                throw;
            }

        }
    }
}
