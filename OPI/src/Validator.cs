/*
 * Stateless checks that each return a bool. The string checks match or parse the value without
 * changing it, and the flag check tests bits.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace OPI
{
    /// <summary>
    /// Checks on values typed by the user and on licence result flags.
    /// </summary>
    public static class Validator
    {
        /// <summary>True when every bit of flag is set in value.</summary>
        public static bool isTrue(int value, int flag)
        {
            // With value 6 (binary 110), flag 2 gives true, while flag 3 gives 6 & 3 = 2 and so
            // false. A flag of 0 is always true.
            return (value & flag) == flag;
        }

        public static bool isMail(string mail)
        {
            return !string.IsNullOrEmpty(mail) && Regex.IsMatch(mail.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public static bool isNumeric(string value)
        {
            // Digits only, with no sign, point or space and no length limit, so passing does not
            // mean the value fits in an int.
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"^\d+$");
        }

        public static bool IsValidateUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) || Uri.TryCreate("http://" + url, UriKind.Absolute, out uri) && uri.Host.Contains(".");
        }

        public static bool IsValidateDomainName(string domain)
        {
            return Regex.IsMatch(domain, @"^[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*$");
        }

        public static bool IsValidateIPAddressV4AndV6(string address)
        {
            IPAddress ip;
            // The colon-or-four-parts test runs before TryParse, which also accepts short forms
            // such as "10.1". Only a full dotted quad or an address with colons reaches the parse.
            return !string.IsNullOrEmpty(address) && (address.Contains(":") || address.Split('.').Length == 4) && IPAddress.TryParse(address, out ip);
        }

        public static bool IsValidateMachineName(string name)
        {
            return !string.IsNullOrEmpty(name) && Regex.IsMatch(name, @"^[A-Za-z0-9][A-Za-z0-9.-]*$");
        }
    }
}
