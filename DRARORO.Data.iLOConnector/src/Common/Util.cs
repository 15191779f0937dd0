/*
 * Decides whether a string looks like an IPv6 address by assembling two large regular expressions
 * from small hex, decimal-octet and port fragments, and builds plain exceptions from messages.
 * IsIPv6 tests the input against an unbracketed IPv6 pattern and, failing that, against a
 * bracketed pattern that may carry a zone suffix and a port. Nothing is cached, so the patterns
 * are rebuilt on every call.
 */
using System;
using System.Text.RegularExpressions;
using DRARORO.Data.iLOConnector.Common;

namespace DRARORO.Data.iLOConnector.Common
{
    internal class Util
    {
        /// <summary>
        /// Returns true when either pattern matches; both allow leading whitespace and an optional
        /// '%' zone suffix after the address, and a null input makes Regex.IsMatch throw
        /// ArgumentNullException.
        /// </summary>
        internal static bool IsIPv6(string inputIP)
        {
            // One hex group of one to four digits, the unit every IPv6 alternative is built from.
            String hexd = "[0-9A-Fa-f]{1,4}";
            // A group may also be written as two groups joined by '-', e.g. 10-1f.
            String h16 = hexd + "(-" + hexd + ")?";
            // Comma-separated lists of groups or ranges are accepted wherever a single group is.
            String ipv6R = h16 + "(," + h16 + ")*";

            // Alternatives cover 200–249, 250–255 and 0–199, so a value such as 256 cannot match
            // as one octet.
            String decd = "(2[0-4][0-9]|25[0-5]|[01]?[0-9]?[0-9])";
            // Octets take the same range and comma-list forms as the hex groups.
            String dec_octet = decd + "(-" + decd + ")?";
            String ipv4R = dec_octet + "(," + dec_octet + ")*";

            // Port after a colon: one to four digits, or five digits capped step by step at 65535,
            // so 65536 fails at the 6553[0-5] branch.
            String port = ":([0-9]{1,4}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]|6553[0-5])";
            // Four octet groups joined by a separator, used as the IPv4 tail of mixed addresses.
            String ipv4Addr = ipv4R + "(." + ipv4R + "){3}";
            // Each alternative fixes how many groups come before '::' (seven down to none) and
            // limits the groups after it so the total fits in eight, an IPv4 tail standing in for
            // the last two.
            String IPv6AddrRegex =
                    "^\\s*(" +
                    "((" + ipv6R + ":){7}(" + ipv6R + "|:))|" +
                    "((" + ipv6R + ":){6}(:" + ipv6R + "|(" + ipv4Addr +
                    ")|:))|" +
                    "((" + ipv6R + ":){5}(((:" + ipv6R + "){1,2})|:" + ipv4Addr + "|:))|" +
                    "((" + ipv6R + ":){4}(((:" + ipv6R + "){1,3})|((:" + ipv6R +
                    ")?:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){3}(((:" + ipv6R + "){1,4})|((:" + ipv6R +
                    "){0,2}:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){2}(((:" + ipv6R + "){1,5})|((:" + ipv6R +
                    "){0,3}:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){1}(((:" + ipv6R + "){1,6})|((:" + ipv6R +
                    "){0,4}:" + ipv4Addr + ")|:))|" +
                    "(:(((:" + ipv6R + "){1,7})|((:" + ipv6R + "){0,5}:" +
                    ipv4Addr + ")|:))" +
                    ")(%.+)?";


            // Bracketed form: inside '[ ]' may sit an IPv4 address, a single group or a compressed
            // IPv6 form with one to seven leading groups, followed by an optional port and
            // trailing whitespace only.
            String IPaddrRegex =
            "^\\s*\\[(" +
                    ipv4Addr +
                    "|" +
                    ipv6R +
                    "|" +
                    "((" + ipv6R + ":){1,7}(" + ipv6R + "|:))|" +
                    "((" + ipv6R + ":){1,6}(:" + ipv6R + "|" + ipv4Addr +
                    "|:))|" +
                    "((" + ipv6R + ":){1,5}(((:" + ipv6R + "){1,2})|:" + ipv4Addr + "|:))|" +
                    "((" + ipv6R + ":){1,4}(((:" + ipv6R + "){1,3})|((:" + ipv6R +
                    ")?:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){1,3}(((:" + ipv6R + "){1,4})|((:" + ipv6R +
                    "){0,2}:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){1,2}(((:" + ipv6R + "){1,5})|((:" + ipv6R +
                    "){0,3}:" + ipv4Addr + ")|:))|" +
                    "((" + ipv6R + ":){1}(((:" + ipv6R + "){1,6})|((:" + ipv6R +
                    "){0,4}:" + ipv4Addr + ")|:))|" +
                    "(:(((:" + ipv6R + "){1,7})|((:" + ipv6R + "){0,5}:" +
                    ipv4Addr + ")|:))" +
                    ")(%.+)?\\](" + port + ")?\\s*$";

            return (Regex.IsMatch(inputIP, IPv6AddrRegex) || Regex.IsMatch(inputIP, IPaddrRegex));
        }

        /// <summary>
        /// The exception is returned, not thrown, so the caller must throw it; it carries
        /// exceptionMessage as its message.
        /// </summary>
        internal static System.Exception FormatExceptionMessage(string target, string exceptionMessage)
        {
            return new System.Exception(exceptionMessage);
        }
    }
}
