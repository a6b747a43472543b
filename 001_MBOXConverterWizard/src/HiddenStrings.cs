// Stand-ins for the product's hidden strings. The string table's data and the decoder of the
// "CNIparsedSent" content are not part of this source: nothing here decodes anything or holds any of
// their text. StringTable.Get returns a marker made from the id (never empty, never the real text),
// and MainWindow.Decode returns its input unchanged. Code that reads these strings runs on markers.
namespace MBOXConverterWizard
{
    /// <summary>Stand-in for the hidden string table: a marker for each id.</summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "{StringTable:" + id + "}";
        }
    }

    /// <summary>The same string table under the name MainWindow.2.cs uses.</summary>
    internal static class StringDecoder
    {
        internal static string Decode(int id)
        {
            return StringTable.Get(id);
        }
    }

    /// <summary>The same string table under the name MainWindow.5.cs uses.</summary>
    internal static class A
    {
        internal static class c8af9b789b47769eeb41e6502014e3b42
        {
            internal static string c49b979e49cbeffc51da5ce713f12e822(int id)
            {
                return StringTable.Get(id);
            }
        }
    }

    public partial class MainWindow
    {
        /// <summary>Stand-in for the decoder of "CNIparsedSent" content: returns the text unchanged.</summary>
        internal static string Decode(string text)
        {
            return text;
        }
    }
}
