/*
 * Checks the shared helper libraries: the AES round trip, hashing and the password rule, the zip
 * checks, SMTP addresses, and the string, enum, date, conversion, XML, GUID and ComLinq helpers.
 * Each test builds its own input, and the zip test writes into fresh temporary folders from Db.
 * The expected values pin exact behaviour, such as which comparisons ignore case or trim blanks. A
 * change to a helper therefore shows up here as a failing assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreBex.Shared.Data;
using ElreBex.Shared.Data.Com;
using ElreBex.Shared.Security;
using Rebex.IO.Compression;
using Xunit;

namespace EncryptDbInstaller.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Aes_RoundTrip()
        {
            var aes = new AesEncryptionClass();
            var encrypted = aes.Encrypt("Pässwörd 1", "key");
            // The cipher text must differ from the input, and decrypting with the same key must
            // give back the text with its umlauts.
            Assert.NotEqual("Pässwörd 1", encrypted);
            Assert.Equal("Pässwörd 1", aes.Decrypt(encrypted, "key"));
        }

        [Fact]
        public void Security_HashIsSha256Base64_AndSecurePasswordNeedsLengthAndThreeKinds()
        {
            // Pins the hash as SHA-256 over the UTF-8 bytes, encoded as Base64. A change of
            // encoding or algorithm changes this string.
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", new ShaHashing().Hash("abc"));
            var rule = new Password();
            // Eight characters with upper case, lower case and a digit meet three of the four
            // kinds, so this passes.
            Assert.True(rule.IsSecurePassword("Abcdefg1", 8));
            // Seven characters fail the length check before any kind is counted.
            Assert.False(rule.IsSecurePassword("Abcdef1", 8));
            // Nine characters, but only lower case and a digit: two kinds, below the three needed.
            Assert.False(rule.IsSecurePassword("abcdefgh1", 8));
            // Lower case, a special character and a digit make three kinds, so no capital is
            // needed.
            Assert.True(rule.IsSecurePassword("abcdefg#1", 8));
        }

        [Fact]
        public void Zip_ChecksTellFileKindPasswordExportIdAndEncryption()
        {
            // The .encryptdb extension alone does not make a file count as a zip, so this text
            // file is rejected.
            var text = Path.Combine(Db.TempFolder(), "plain.encryptdb");
            File.WriteAllText(text, "not a zip");
            Assert.False(text.IsZipFile());

            var encrypted = Db.Zip("Zip#Pass1", "A4BEA3E2-818C-4E5B-8131-6B210DA8574C");
            Assert.False(encrypted.IsCorrectPassword("wrong"));
            // The handler gets no repository, so the validity check has to work without one.
            var handler = new ImportExportHandler(null);
            // A valid file needs this GUID as its comment and the entry name PasswordManager that
            // Db.Zip uses by default. The next two lines each break one of these.
            Assert.True(handler.IsValidEncryptDb(encrypted));
            Assert.False(handler.IsValidEncryptDb(Db.Zip("Zip#Pass1", "other comment")));
            Assert.False(handler.IsValidEncryptDb(Db.Zip("Zip#Pass1", "A4BEA3E2-818C-4E5B-8131-6B210DA8574C", "other entry")));

            using (var zip = new ZipArchive(encrypted))
            {
                Assert.False(zip.IsZipUnencrypted());
            }
            // Db.Zip with a null password adds the entry unencrypted, which IsZipUnencrypted must
            // report.
            using (var zip = new ZipArchive(Db.Zip(null, null)))
            {
                Assert.True(zip.IsZipUnencrypted());
            }
        }

        [Fact]
        public void Data_SmtpAddress()
        {
            var address = new SmtpAddress("Anna.Maier@Example.com");
            // GetName keeps the original case of the part before the @.
            Assert.Equal("Anna.Maier", address.GetName());
            // Equality ignores case and a trailing blank in the other text.
            Assert.True(address.Equals("anna.maier@example.COM "));
            // EqualsDomains splits the list at the given separator and matches if any domain
            // equals the address's domain.
            Assert.True(address.EqualsDomains("other.de;example.com", ';'));
            Assert.False(SmtpAddress.IsSmtpAddress("anna@"));
            Assert.Throws<ArgumentException>(() => new SmtpAddress("no address"));
            // The address is found in a hash set under another case, so GetHashCode agrees with
            // the case-insensitive Equals.
            Assert.Contains(new SmtpAddress("anna.maier@example.COM"), new HashSet<SmtpAddress> { address });
            // With false, the constructor accepts a text without @, where the one-argument form
            // throws. Such an address matches no domain.
            Assert.False(new SmtpAddress("anna", false).EqualsDomain("example.com"));
        }

        [Fact]
        public void Data_StringHelpers()
        {
            // Both sides are trimmed and compared ignoring case. A null side gives false rather
            // than throwing.
            Assert.True(StringExtensions.EqualsIgnoreCase(" ABC", "abc "));
            Assert.False(StringExtensions.EqualsIgnoreCase(null, "abc"));
            Assert.True(StringExtensions.StartsWithIgnoreCase("Hello", "he"));
            Assert.True("Hello World".ContainsIgnoreCase("WORLD"));
            Assert.Null("".NullIfEmpty());
            // A dash is inserted after every two characters, and none after the short last group,
            // so abcde becomes ab-cd-e.
            Assert.Equal("ab-cd-e", "abcde".InsertAtIntervals(2, "-"));
            // Both CR and LF are removed, including a trailing one.
            Assert.Equal("ab", "a\r\nb\n".StripAllNewlines());
        }

        [Fact]
        public void Data_EnumAndDateHelpers()
        {
            // ParseEnum ignores case while TryParseEnum does not: the same lower-case name parses
            // with one and fails with the other.
            Assert.Equal(DayOfWeek.Monday, "monday".ParseEnum<DayOfWeek>());
            DayOfWeek day;
            Assert.False("monday".TryParseEnum(out day));
            Assert.True(0.IsDefault());
            var date = new DateTime(2026, 12, 10, 13, 5, 9);
            // The invariant form has no fractional seconds and no zone, and it parses back to an
            // equal DateTime.
            Assert.Equal("2026-12-10T13:05:09", date.ToInvariantString());
            Assert.Equal(date, date.ToInvariantString().ParseInvariantDateTime());
        }

        [Fact]
        public void Data_Conversion()
        {
            Assert.Equal("YWJj", "abc".StringToBase64());
            Assert.Equal("abc", "YWJj".Base64ToString());
            Assert.Equal("abc", "abc".StringToByteArray().ByteArrayToString());
            // Non-ASCII letters survive both the Base64 round trip and the byte-array round trip,
            // so each pair of conversions uses matching encodings.
            Assert.Equal("Grüße", "Grüße".StringToBase64().Base64ToString());
            Assert.Equal("Grüße", "Grüße".StringToByteArray().ByteArrayToString());
        }

        [Fact]
        public void Data_XmlSerialisation()
        {
            // Serialises to XML and back. Only the two properties that were set are compared.
            var settings = new Settings { Instance = "srv", WindowsAuth = true }.SerializeObject().DeserializeObject<Settings>();
            Assert.Equal("srv", settings.Instance);
            Assert.True(settings.WindowsAuth);
        }

        [Fact]
        public void Data_GuidCheck()
        {
            Assert.True(Guid.NewGuid().ToString().IsGuid());
            Assert.False("no guid".IsGuid());
        }

        [Fact]
        public void Data_ComLinqSkipsItemsOfAnotherType()
        {
            // ComLinq yields only the items of the requested type, keeping their order and
            // skipping the int in between.
            Assert.Equal(new[] { "a", "b" }, new object[] { "a", 1, "b" }.ComLinq<string, object[]>().ToArray());
            var enumerator = new object[] { "a" }.ComLinq<string, object[]>().GetEnumerator();
            // After Dispose, Reset must throw ObjectDisposedException.
            enumerator.Dispose();
            Assert.Throws<ObjectDisposedException>(() => enumerator.Reset());
        }
    }
}
