/*
 * Moves preferred passwords between the repository and a password-protected ZIP archive. On
 * export, all entries are read, serialized and stored as one entry, encrypted with AES-256, with a
 * marker comment on the archive. On import, the archive is opened with the given password, that
 * entry is extracted, and the deserialized list is passed to the repository's Import.
 * IsValidEncryptDb checks the marker and the entry without a password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DbAccess;
using ElreBex.Shared.Data;
using Rebex.IO.Compression;

namespace EncryptDbInstaller
{
    using System.Text;

    public class ImportExportHandler
    {         
        private const string PasswordManagerId = "PasswordManager";
        /// <summary>
        /// Written as the archive comment on export and compared in IsValidEncryptDb, so archives
        /// carrying any other comment are rejected.
        /// </summary>
        private const string DatabaseExportId = "A4BEA3E2-818C-4E5B-8131-6B210DA8574C";
       
        private IPreferredPasswordRepository _preferredPasswordRepository;
    
        public ImportExportHandler(IPreferredPasswordRepository preferredPasswordRepository)
        {
            _preferredPasswordRepository = preferredPasswordRepository;
        }

        public bool ExportDatabase(string path, string password)
        {
            using (var zipFile = new ZipArchive(path, ArchiveOpenMode.Create))
            {
                zipFile.Password = password;
                zipFile.EncryptionAlgorithm = EncryptionAlgorithm.Aes256;
                zipFile.Comment = DatabaseExportId;

                List<PreferredZipPassword> pwd = null;
                try
                {
                    // Read failures are rethrown as PasswordDecryptException, the same type the
                    // presenter reports as a wrong license. The archive is then disposed without
                    // Save.
                    pwd = _preferredPasswordRepository.GetAll();
                }
                catch (Exception ex)
                {
                    throw new PasswordDecryptException(ex.Message, ex);
                }
               
                using (var stream = ZipFileExtensions.GenerateZipStreamFromString(SerializationUtils.SerializeObject(pwd)))
                {
                    zipFile.AddFile(stream, PasswordManagerId);
                }
                // The method returns true whenever it completes; failures surface only as
                // exceptions.
                zipFile.Save();
                return true;
            }
        }

        public bool ImportDatabase(string path, string password)
        {
            using (var zipFile = new ZipArchive(path, ArchiveOpenMode.Open))
            {
                // The password must be set before ImportPreferredPasswords extracts the entry.
                zipFile.Password = password;
                ImportPreferredPasswords(zipFile);
            }
            return true;
        }

        private void ImportPreferredPasswords(ZipArchive zipFile)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                zipFile[PasswordManagerId].ExtractToStream(ms);
                // Extraction leaves the position at the end, so it is rewound before reading.
                ms.Position = 0;
                var serializedPasswords = new StreamReader(ms, Encoding.UTF8).ReadToEnd();
                var pwd = SerializationUtils.DeserializeObject<List<PreferredZipPassword>>(serializedPasswords);
                _preferredPasswordRepository.Import(pwd);
            }
        }

        /// <summary>
        /// Returns true for both null and the empty string.
        /// </summary>
        public bool IsPasswordEmpty(string password)
        {
            if (String.IsNullOrEmpty(password))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when either the comment differs from DatabaseExportId or the
        /// PasswordManager entry is missing; no password is set for this check.
        /// </summary>
        public bool IsValidEncryptDb(string path)
        {
            using (var zipFile = new ZipArchive(path, ArchiveOpenMode.Open))
            {
                if (zipFile.Comment != DatabaseExportId)
                {
                    return false;
                }
                if (!zipFile.ContainsEntry(PasswordManagerId))
                {
                    return false;                    
                }
            }
            return true;
        }
    }
}
