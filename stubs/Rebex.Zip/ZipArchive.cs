// Stand-in for Rebex ZIP (Rebex.IO.Compression), written from the calls of the IS-FOX Encrypt Database Manager.
// The zip work is done by DotNetZip (Ionic.Zip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace Rebex.IO.Compression
{
    public enum ArchiveOpenMode
    {
        Create,
        Open,
        ReadOnly
    }

    public enum EncryptionAlgorithm
    {
        None,
        Aes256
    }

    public class ZipPasswordRequiredEventArgs : EventArgs
    {
    }

    public class ZipArchive : IDisposable
    {
        private readonly ZipFile _zip;
        private readonly string _path;

        public ZipArchive(string path)
            : this(path, ArchiveOpenMode.Open)
        {
        }

        public ZipArchive(string path, ArchiveOpenMode mode)
        {
            _path = path;
            _zip = mode == ArchiveOpenMode.Create ? new ZipFile() : ZipFile.Read(path);
        }

        public event EventHandler<ZipPasswordRequiredEventArgs> PasswordRequired;

        public string Password { get; set; }

        public EncryptionAlgorithm EncryptionAlgorithm { get; set; }

        public string Comment
        {
            get { return _zip.Comment; }
            set { _zip.Comment = value; }
        }

        public ZipItem this[string name]
        {
            get { return GetItem(name); }
        }

        /// <summary>Adds the stream's data now: the caller may close the stream before Save.</summary>
        public void AddFile(Stream source, string name)
        {
            var data = new MemoryStream();
            source.CopyTo(data);
            var entry = _zip.AddEntry(name, data.ToArray());
            if (EncryptionAlgorithm == EncryptionAlgorithm.Aes256)
            {
                entry.Password = Password;
                entry.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
            }
        }

        public void Save()
        {
            _zip.Save(_path);
        }

        public IList<ZipItem> GetItems()
        {
            return _zip.Entries.Select(e => new ZipItem(this, e)).ToList();
        }

        public ZipItem GetItem(string name)
        {
            var entry = _zip[name];
            return entry == null ? null : new ZipItem(this, entry);
        }

        /// <summary>
        /// Unlike Rebex, where a PasswordRequired handler can set a password for a retry, these
        /// event args carry nothing here: the handler is only notified, and the wrong-password
        /// exception is always rethrown afterwards.
        /// </summary>
        internal void OnPasswordRequired(BadPasswordException wrongPassword)
        {
            var handler = PasswordRequired;
            if (handler != null)
            {
                handler(this, new ZipPasswordRequiredEventArgs());
            }
            throw wrongPassword;
        }

        public void Dispose()
        {
            _zip.Dispose();
        }
    }

    public class ZipItem
    {
        private readonly ZipArchive _archive;
        private readonly ZipEntry _entry;

        internal ZipItem(ZipArchive archive, ZipEntry entry)
        {
            _archive = archive;
            _entry = entry;
        }

        public bool IsEncrypted
        {
            get { return _entry.UsesEncryption; }
        }

        /// <summary>
        /// Writes the entry's data to target. A wrong or missing password raises PasswordRequired before anything is written.
        /// </summary>
        public void ExtractToStream(Stream target)
        {
            var data = new MemoryStream();
            try
            {
                _entry.ExtractWithPassword(data, _archive.Password);
            }
            catch (BadPasswordException wrongPassword)
            {
                _archive.OnPasswordRequired(wrongPassword);
            }
            data.Position = 0;
            data.CopyTo(target);
        }
    }
}
