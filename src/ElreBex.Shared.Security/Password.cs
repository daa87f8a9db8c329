using System.Linq;

namespace ElreBex.Shared.Security
{
    public class Password
    {
        /// <summary>
        /// At least minLength characters and at least three of: capital letter, lower case letter, digit, special character
        /// </summary>
        public bool IsSecurePassword(string password, int minLength)
        {
            if (password == null || password.Length < minLength)
            {
                return false;
            }

            var criteria = new[]
            {
                password.Any(char.IsUpper),
                password.Any(char.IsLower),
                password.Any(char.IsDigit),
                password.Any(c => !char.IsLetterOrDigit(c))
            };
            // For example, "abcDEF12" meets upper, lower and digit, so it passes with three
            // criteria. "abcdefgh" meets only one. A space counts as a special character.
            return criteria.Count(met => met) >= 3;
        }
    }
}
