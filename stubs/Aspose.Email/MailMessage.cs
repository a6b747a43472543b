// Stand-in for the paid Aspose.Email library (see README.md, "Stand-ins"): a message kept as the
// bytes it was loaded from, with the Date header read from them.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal byte[] Content { get; private set; }

        /// <summary>The Date header, as written in the message; DateTime.MinValue when it has none.</summary>
        public DateTime Date { get; private set; }

        public static MailMessage Load(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            MailMessage message = new MailMessage { Content = copy.ToArray() };
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(message.Content);
            int headerEnd = Regex.Match(text, "\r?\n\r?\n").Index;
            Match date = Regex.Match(headerEnd > 0 ? text.Substring(0, headerEnd) : text, @"^Date:[ \t]*(.*(?:\r?\n[ \t].*)*)", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (date.Success)
            {
                // Folded lines are joined, a trailing comment such as "(UTC)" and the day name are
                // dropped, and "+0100" becomes "+01:00" so that the framework parser reads it.
                string value = Regex.Replace(date.Groups[1].Value, @"\s+", " ").Trim();
                value = Regex.Replace(value, @"\([^)]*\)\s*$", "").Trim();
                value = Regex.Replace(value, @"^[A-Za-z]{3},\s*", "");
                value = Regex.Replace(value, @"([+-]\d\d)(\d\d)$", "$1:$2");
                DateTimeOffset parsed;
                if (DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
                {
                    message.Date = parsed.DateTime;
                }
            }
            return message;
        }
    }
}
