/*
 * Extension helpers over Rebex ZipArchive that tell whether an archive is encrypted and whether a
 * password opens it. The password test extracts the first entry into a PasswordCheckStream, whose
 * Write throws GoodPasswordException on the first decrypted bytes, so a correct password is proven
 * without extracting the whole entry. The PasswordRequired handler throws BadPasswordException, so
 * a wrong password ends the extraction instead of asking for another. Both outcomes are caught and
 * turned into true or false.
 */
using System;
using System.IO;
using System.Text;
using Rebex.IO.Compression;

namespace EncryptDbInstaller
{
    public static class ZipFileExtensions
    {
        /// <summary>
        /// Testet ob Zip nicht verschlüsselt ist
        /// </summary>
        public static bool IsZipUnencrypted(this ZipArchive zip)
        {
            if (zip == null)
            {
                throw new ArgumentNullException("zip", "Zipfile ist null");
            }

            // An empty archive is reported as not unencrypted.
            if (zip.GetItems().Count == 0)
            {
                return false;
            }

            try
            {
                // Only the first entry is inspected; the other entries are not checked.
                return !zip.GetItems()[0].IsEncrypted;
            }
            catch (BadPasswordException bex) //falsches Passwort -> zip ist verschlüsselt
            {
                return false;
            }
            catch (PasswordCheckStream.GoodPasswordException gex) //gutes passwort -> zip nicht verschlüsselt
            {
                return true;
            }
        }

        /// <summary>
        /// Write throws on its first call, so the stream never actually stores data.
        /// </summary>
        private class PasswordCheckStream : MemoryStream
        {
            public class GoodPasswordException : Exception
            {
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new GoodPasswordException();
            }
        }

        public static MemoryStream GenerateZipStreamFromString(this string value)
        {
            // Returns the string's UTF-8 bytes; null gives an empty stream.
            return new MemoryStream(Encoding.UTF8.GetBytes(value ?? ""));
        }

        /// <summary>
        /// Prüft, ob es sich um ein Zipfile handelt.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsZipFile(this String path)
        {
            try
            {
                // Any failure to open the path, such as a missing or non-zip file, yields false;
                // the archive is disposed straight away.
                using (new ZipArchive(path, ArchiveOpenMode.ReadOnly))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        public static bool ContainsEntry(this ZipArchive zip, string name)
        {
            // A missing entry comes back as null, which is reported as false.
            var foundEntry = zip.GetItem(name);

            return foundEntry != null;
        }

        /// <summary>
        /// Testet das Zip, ob das angegebene Passwort die Zip-Datei öffnet
        /// </summary>
        public static bool IsCorrectPassword(this ZipArchive zip, string password)
        {
            if (zip == null)
            {
                throw new ArgumentNullException("zip", "Zipfile ist null");
            }
            // An empty archive gives false without trying the password.
            return zip.GetItems().Count > 0 && CheckPassword(zip, password);
        }

        private static bool CheckPassword(ZipArchive zip, string password)
        {
            try
            {
                using (var dummyStream = new PasswordCheckStream())
                {
                    zip.Password = password;
                    zip.PasswordRequired += zip_PasswordRequired;
                    // Extraction stops at the first Write into the check stream or at the
                    // PasswordRequired handler.
                    zip.GetItems()[0].ExtractToStream(dummyStream);
                }
                // Reached only if extraction finishes without writing any bytes, for example when
                // the first entry is empty.
                return true;
            }
            catch (BadPasswordException e)
            {
                NLogger.LogVerbose("Falsches Passwort für Zip");
                return false;
            }
            catch (PasswordCheckStream.GoodPasswordException gex)
            {
                //correct password has been supplied
                return true;
            }
        }

        private static void zip_PasswordRequired(object sender, ZipPasswordRequiredEventArgs e)
        {
            //wrong password has been supplied
            throw new BadPasswordException();
        }

        /// <summary>
        /// Testet das Zip, ob das angegebene Passwort die Zip-Datei öffnet
        /// </summary>
        public static bool IsCorrectPassword(this String fileName, string password)
        {
            try
            {
                // Any error while opening or testing the file is logged verbosely and reported as
                // false.
                using (var zip = new ZipArchive(fileName))
                {
                    return IsCorrectPassword(zip, password);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogVerbose(ex.ToString());
                return false;
            }

        }

    }
}
