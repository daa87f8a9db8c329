using System.Collections.Generic;
using System.IO;
using System.Linq;
using DbAccess;
using ElreBex.Shared.Security;
using Xunit;

namespace EncryptDbInstaller.Tests
{
    public class RepositoryTests
    {
        private static string[] Entries(string db)
        {
            using (var ctx = Db.Context(db))
            {
                return Db.Repository(ctx).GetAll().OrderBy(p => p.Email, System.StringComparer.OrdinalIgnoreCase)
                    .Select(p => p.Email + "=" + p.Password + (p.Central ? " central" : "")).ToArray();
            }
        }

        private static string DbWith(params string[] emailsAndPasswords)
        {
            var db = Db.NewDatabase();
            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx);
                // Takes the arguments as email and password pairs, all saved as central. An odd
                // count throws on the missing password.
                for (var i = 0; i < emailsAndPasswords.Length; i += 2)
                {
                    repository.Save(emailsAndPasswords[i], emailsAndPasswords[i + 1], true);
                }
            }
            return db;
        }

        private static PreferredZipPassword Item(string email, string password, bool central = true)
        {
            return new PreferredZipPassword { Email = email, Password = password, Central = central };
        }

        [Fact]
        public void SaveThenFind_GivesDecrypted_WhileStoredEncrypted()
        {
            var db = DbWith("Anna@example.com", "Secret-1", "bob@example.com", "Secret-2");
            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx);
                // The lookup ignores the case of the recipient and returns the decrypted password.
                Assert.Equal("Secret-1", repository.FindByRecipient("anna@EXAMPLE.com").Password);
                Assert.True(repository.Exists("bob@example.com"));
                Assert.False(repository.Exists("carl@example.com"));

                // GetAllEncrypted gives the stored form, found here by the email's original case.
                var stored = repository.GetAllEncrypted().Single(p => p.Email == "Anna@example.com").Password;
                Assert.NotEqual("Secret-1", stored);
                // The stored text decrypts with the SHA-256 Base64 hash of the license, the same
                // key source that Db.Repository gives the PasswordContainer.
                Assert.Equal("Secret-1", new AesEncryptionClass().Decrypt(stored, new ShaHashing().Hash(Db.License)));
            }
        }

        [Fact]
        public void Save_OfExistingEmailInOtherCase_Updates_AndDeleteRemoves()
        {
            var db = DbWith("anna@example.com", "one", "bob@example.com", "two");
            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx);
                // Saving with another case updates the existing row. The email keeps its stored
                // lower case, and central becomes false, so Entries shows no marker.
                repository.Save("ANNA@example.com", "three", false);
                // Delete also matches the email ignoring case.
                repository.Delete("BOB@example.com");
            }
            Assert.Equal(new[] { "anna@example.com=three" }, Entries(db));

            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx);
                repository.Save("bob@example.com", "two", false);
                repository.GetAllEncrypted().Single(p => p.Email == "anna@example.com").Email = null; // the table refuses it
                // Delete's save fails on that pending null email. The check below shows that bob
                // was already saved by Save, and that neither the delete nor the null email
                // reached the table.
                Assert.ThrowsAny<System.Exception>(() => repository.Delete("bob@example.com"));
            }
            Assert.Equal(new[] { "anna@example.com=three", "bob@example.com=two" }, Entries(db));
        }

        [Fact]
        public void Import_TakesCentralOnly_AndHonoursItsFlags()
        {
            var list = new List<PreferredZipPassword>
            {
                Item("KEEP@example.com", "new"), Item("add@example.com", "added"), Item("local@example.com", "local", false)
            };
            // Each pair is clear, then overwrite. Both set together is not tried.
            foreach (var flags in new[] { new[] { false, false }, new[] { false, true }, new[] { true, false } })
            {
                // Each case gets a fresh database with keep and other already present.
                var db = DbWith("keep@example.com", "old", "other@example.com", "other");
                using (var ctx = Db.Context(db))
                {
                    Db.Repository(ctx, clear: flags[0], overwrite: flags[1]).Import(list);
                }
                var expected = flags[0]
                    ? new[] { "add@example.com=added central", "KEEP@example.com=new central" }
                    : new[] { "add@example.com=added central", "keep@example.com=" + (flags[1] ? "new" : "old") + " central", "other@example.com=other central" };
                Assert.Equal(expected, Entries(db));
            }
        }

        [Fact]
        public void Import_FailingAfterItsFlush_LeavesTheTableAsItWas()
        {
            var db = DbWith("keep@example.com", "old");
            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx, clear: true);
                // The null password makes the import throw after the clear has already been
                // flushed.
                Assert.ThrowsAny<System.Exception>(() => repository.Import(new List<PreferredZipPassword> { Item("broken@example.com", null) }));
            }
            // The old row is still there, so the clear and the import are undone together.
            Assert.Equal(new[] { "keep@example.com=old central" }, Entries(db));
        }

        [Fact]
        public void Refresh_TakesWhatAnotherContextSaved()
        {
            var db = DbWith("anna@example.com", "one");
            using (var ctx = Db.Context(db))
            {
                var repository = Db.Repository(ctx);
                // This entity is loaded before the other context saves.
                var loaded = repository.GetAllEncrypted().Single();
                using (var other = Db.Context(db))
                {
                    Db.Repository(other).Save("anna@example.com", "two", true);
                }
                // Until Refresh runs, the repository still returns the value it had loaded.
                Assert.Equal("one", repository.FindByRecipient("anna@example.com").Password);
                repository.Refresh();
                Assert.Equal("two", repository.FindByRecipient("anna@example.com").Password);
                // Refresh updates the already loaded entity in place rather than handing out a new
                // object.
                Assert.Same(loaded, repository.GetAllEncrypted().Single());
            }
        }

        [Fact]
        public void ExportThenImport_GivesBackTheEntries()
        {
            var db = DbWith("anna@example.com", "one", "bob@example.com", "two");
            var file = Path.Combine(Db.TempFolder(), "IS-FOX Encrypt PW.encryptdb");
            using (var ctx = Db.Context(db))
            {
                // Exports all entries to a password-protected zip. The rows are then deleted
                // outside the repository, so the import starts from an empty table.
                Assert.True(new ImportExportHandler(Db.Repository(ctx)).ExportDatabase(file, "Zip#Pass1"));
            }
            Db.Execute(db, "DELETE FROM PreferredZipPassword");
            Assert.Empty(Entries(db));

            // The exported file passes the same checks that the library tests apply to hand-built
            // zips.
            Assert.True(file.IsZipFile());
            Assert.True(file.IsCorrectPassword("Zip#Pass1"));
            using (var ctx = Db.Context(db))
            {
                var handler = new ImportExportHandler(Db.Repository(ctx));
                Assert.True(handler.IsValidEncryptDb(file));
                Assert.True(handler.ImportDatabase(file, "Zip#Pass1"));
            }
            // Both entries come back with their passwords and as central.
            Assert.Equal(new[] { "anna@example.com=one central", "bob@example.com=two central" }, Entries(db));
        }

        [Fact]
        public void WrongKey_GivesPasswordDecryptException()
        {
            var db = DbWith("anna@example.com", "one");
            using (var ctx = Db.Context(db))
            {
                // A repository with another license derives another key, so the stored passwords
                // cannot be decrypted and the export throws PasswordDecryptException.
                var handler = new ImportExportHandler(Db.Repository(ctx, license: "OTHER-LICENSE"));
                Assert.Throws<PasswordDecryptException>(() => handler.ExportDatabase(Path.Combine(Db.TempFolder(), "x.encryptdb"), "Zip#Pass1"));
            }
            var aes = new AesEncryptionClass();
            // Decrypting with a wrong key throws the same exception type rather than returning
            // garbled text.
            Assert.Throws<PasswordDecryptException>(() => aes.Decrypt(aes.Encrypt("secret", "right key"), "wrong key"));
        }
    }
}
