/*
 * Value object for an SMTP address. The constructor rejects null or empty text and, unless told
 * otherwise, checks it against a regular expression. The stored text is split at '@' to give name
 * and domain. Equality and hashing compare trimmed text without regard to case, against another
 * SmtpAddress or a plain string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace ElreBex.Shared.Data
{
    /// <summary>
    /// smtp address value object
    /// </summary>
    public class SmtpAddress
    {
        private readonly string _mailAddress;

        public SmtpAddress(string mailAddress)
            : this(mailAddress, true)
        {
        }

        /// <summary>
        /// With validation off, the raw text is still stored, so GetDomain can return null when
        /// there is no '@'.
        /// </summary>
        public SmtpAddress(string mailAddress, bool validateSmtpAddress)
        {
            if (string.IsNullOrEmpty(mailAddress))
            {
                throw new ArgumentNullException("mailAddress", "Argument is null or empty");
            }

            _mailAddress = mailAddress;
            if (!validateSmtpAddress)
            {
                return;
            }

            if (!IsSmtpAddress(mailAddress))
            {
                throw new ArgumentException("Not a valid smtp address");
            }
        }

        public static bool IsSmtpAddress(string mailAddress)
        {
            if (string.IsNullOrEmpty(mailAddress))
            {
                return false;
            }

            const string pattern = @"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
            var expr = new Regex(pattern);
            return expr.IsMatch(mailAddress);
        }

        public string GetName()
        {
            // Split always yields index 0, so text without '@' returns the whole string.
            return _mailAddress.Split(new[] { '@' })[0];
        }

        public string GetDomain()
        {
            // Null when there is no '@'; with several '@' only the second segment is returned.
            return _mailAddress.Split(new[] { '@' }).ElementAtOrDefault(1);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is SmtpAddress)
            {
                return StringExtensions.EqualsIgnoreCase((obj as SmtpAddress).ToString(), _mailAddress);
            }

            return obj is string && StringExtensions.EqualsIgnoreCase(obj as string, _mailAddress);
        }

        public override int GetHashCode()
        {
            // Trims and ignores case as EqualsIgnoreCase does, so SmtpAddress instances that
            // compare equal get equal hashes.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_mailAddress.Trim());
        }

        public bool EqualsDomain(string domain)
        {
            return StringExtensions.EqualsIgnoreCase(domain, GetDomain());
        }

        public bool EqualsDomains(string domains, char seperator)
        {
            // A null domains string throws here. Entries are trimmed before comparing, so "a.com;
            // b.com" split on ';' matches b.com.
            return domains.Split(new[] { seperator }).Any(EqualsDomain);
        }

        public bool EqualsDomains(string[] domains)
        {
            if (domains == null)
            {
                return false;
            }

            return domains.Any(EqualsDomain);
        }

        public override string ToString()
        {
            return _mailAddress;
        }
    }
}
