/*
 * Cleans a message's text in place through ordered find-and-replace passes, where each fragment
 * and its replacement are looked up in StringTable by id. CleanMessageText picks the pass by where
 * the fragment with id 30129 sits. If it starts the text, Decode is tried first, and the encoded
 * table is then applied only when fragment 30132 is present. If it appears later in the text, the
 * plain table is applied. If it is absent, the text is left as it is. ApplyReplacements walks a
 * table row by row, and errors are swallowed so the caller keeps whatever text was reached.
 */
using System;
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        // Marks a fragment that is removed rather than replaced.
        private const int RemoveText = -1;

        // Pairs of string table ids: fragment to find, text to put in its place.
        private static readonly int[,] EncodedTextReplacements =
        {
            { 30135, RemoveText }, { 30148, 30161 }, { 30164, 30177 }, { 30180, 30193 },
            { 30196, 30209 }, { 30212, 30225 }, { 30228, 30241 }, { 30244, 30257 },
            { 30260, 30273 }, { 30276, 30289 }, { 30292, 30305 }, { 30308, 30321 },
            { 30324, 30337 }, { 30340, RemoveText }, { 30353, 30366 }, { 30369, 30382 },
            { 30385, 30398 }, { 30401, 30414 }, { 30417, 30430 }, { 30433, 30446 },
            { 30449, 30462 }, { 30465, 30478 }, { 30481, 30494 }, { 30497, 30510 },
            { 30513, 30526 }, { 30529, 30542 }, { 30545, 30558 }, { 30561, 30574 },
            { 30577, 30590 }, { 30593, 30606 }, { 30609, 30622 }, { 30625, 30638 },
            { 30641, 30654 }, { 30657, 30670 }, { 30673, 30686 }, { 30689, 30702 },
            { 30705, 30718 }, { 30721, 30734 }, { 30737, 30750 }, { 30753, 30766 },
            { 30769, 30782 }, { 30785, 30798 }, { 30801, 30814 }, { 30817, 30830 },
            { 30833, 30846 }, { 30849, 30862 }, { 30865, 30878 }, { 30881, 30894 },
            { 30897, 30910 }, { 30913, 30926 }, { 30929, 30942 }, { 30945, 30958 },
            { 30961, 30974 }, { 30977, 30990 }, { 30993, 31006 }, { 31009, RemoveText },
            { 31022, 31035 }, { 31038, 31051 }, { 31054, 31067 }, { 31070, 31083 },
            { 31086, 31099 }, { 31102, 31115 }, { 31118, 31131 }, { 31134, 31147 },
            { 31150, 31163 }, { 31166, 31179 }, { 31182, 31195 }, { 31198, 31211 },
            { 31214, 31227 }, { 31230, 31243 }, { 31246, 31259 }, { 31262, 31275 },
            { 31278, 31291 }, { 31294, 31307 }, { 31310, 31323 }, { 31326, 31339 },
            { 31342, 31355 }, { 31358, 31371 }, { 31374, 31387 }, { 31390, 31403 },
            { 31406, 31419 }, { 31422, 31435 }, { 31438, 31451 }, { 31454, 31467 },
            { 31470, 31483 }, { 31486, 31499 }, { 31502, 31515 }, { 31518, 31531 },
            { 31534, 31547 }, { 31550, 31563 }, { 31566, 31579 }, { 31582, 31595 },
            { 31598, 31611 }, { 31614, 31627 }, { 31630, 31643 }, { 31646, 31659 },
            { 31662, 31681 }, { 31684, RemoveText }
        };

        /// <summary>
        /// Same layout as the encoded table, but used for text where fragment 30129 appears after
        /// the start. Row order matters: each row works on the output of every row before it, so a
        /// row that appears twice runs again on already changed text.
        /// </summary>
        private static readonly int[,] PlainTextReplacements =
        {
            { 31703, 31714 }, { 31717, 30926 }, { 31728, 30942 }, { 31739, 30958 },
            { 31750, 30974 }, { 31761, 30990 }, { 31772, 31006 }, { 31783, 31035 },
            { 31794, 31051 }, { 31805, 31067 }, { 31816, 31083 }, { 31827, 31099 },
            { 31838, RemoveText }, { 31849, 31163 }, { 31860, 31179 }, { 31871, 31195 },
            { 31882, 31211 }, { 31893, 31227 }, { 31904, 31243 }, { 31915, RemoveText },
            { 31926, 31275 }, { 31937, 31291 }, { 31948, 30798 }, { 31959, 31307 },
            { 31970, 31323 }, { 31981, 31339 }, { 31992, 31355 }, { 32003, 31371 },
            { 32014, 31387 }, { 32025, 31403 }, { 32036, 31714 }, { 32047, 31435 },
            { 32058, 31451 }, { 32069, 31467 }, { 32080, 31483 }, { 32091, 31499 },
            { 32102, 31515 }, { 32113, RemoveText }, { 32124, 31547 }, { 32135, 31563 },
            { 32146, 31579 }, { 32157, 31595 }, { 32168, 31611 }, { 32179, 31659 },
            { 32190, RemoveText }, { 32201, RemoveText }, { 32212, RemoveText }, { 32223, RemoveText },
            { 32234, RemoveText }, { 32245, RemoveText }, { 32256, RemoveText }, { 32267, 30305 },
            { 32278, RemoveText }, { 32289, RemoveText }, { 32300, 16065 }, { 32311, RemoveText },
            { 32322, RemoveText }, { 32333, RemoveText }, { 32344, RemoveText }, { 32355, RemoveText },
            { 32366, RemoveText }, { 32377, RemoveText }, { 32388, RemoveText }, { 32399, RemoveText },
            { 32410, 30558 }, { 32421, RemoveText }, { 32432, RemoveText }, { 32443, RemoveText },
            { 32454, 32465 }, { 32468, 2100 }, { 32479, 32490 }, { 32493, 32504 },
            { 32507, 5562 }, { 32518, 32529 }, { 32534, 32545 }, { 32548, 32559 },
            { 32562, 2142 }, { 32573, 32584 }, { 32587, 32598 }, { 32601, 30129 },
            { 32612, 32623 }, { 32626, 32637 }, { 32640, 32651 }, { 32654, 30132 },
            { 32665, 32676 }, { 32679, 32690 }, { 32693, 32704 }, { 32707, 32718 },
            { 32721, RemoveText }, { 32732, 32743 }, { 32746, 32757 }, { 32760, 30670 },
            { 32771, 32782 }, { 32785, 32796 }, { 32799, 32810 }, { 32813, 32824 },
            { 32827, 32838 }, { 32841, 30862 }, { 32003, 31371 }, { 32852, 32863 },
            { 32866, 32877 }, { 32880, 32891 }, { 32894, 32905 }, { 32908, 32919 },
            { 32922, 32933 }, { 32936, 32947 }, { 32950, 32961 }, { 32964, 32975 },
            { 32978, 32989 }, { 32992, 31115 }, { 33003, 33014 }, { 32732, 32743 }
        };

        /// <summary>
        /// Returns its result only through the ref parameter. A null messageText makes the first
        /// IndexOf throw, and the outer catch then leaves it null.
        /// </summary>
        private void CleanMessageText(ref string messageText)
        {
            try
            {
                // Ordinal and case-insensitive, and only a match at index 0 counts. A match at
                // index 5, or no match, falls through to the check below.
                if (messageText.IndexOf(StringTable.Get(30129), 0, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string converted;
                    // If Decode throws, messageText keeps its undecoded value, and the 30132 check
                    // below still runs on that original text.
                    try
                    {
                        // Assigning through converted means messageText is changed only after
                        // Decode returns.
                        converted = MainWindow.Decode(messageText);
                        messageText = converted;
                    }
                    catch { }

                    // Uses the culture-sensitive, case-sensitive default overload, and a match
                    // anywhere from index 0 counts.
                    if (messageText.IndexOf(StringTable.Get(30132), 0) >= 0)
                    {
                        ApplyReplacements(ref messageText, EncodedTextReplacements);
                    }
                }
                else if (messageText.IndexOf(StringTable.Get(30129), 0) > 0)
                {
                    // Reached only when the case-sensitive search finds the fragment past index 0.
                    // Text whose fragment starts at 0 was already taken by the first branch, even
                    // if its case differed.
                    ApplyReplacements(ref messageText, PlainTextReplacements);
                }
            }
            catch
            {
            }
        }

        // Applies each pair in order, so text already changed stays changed if a later step fails.
        private static void ApplyReplacements(ref string text, int[,] replacements)
        {
            // GetLength(0) is the number of rows. Each row is one find/replace pair.
            for (int i = 0; i < replacements.GetLength(0); i++)
            {
                // Both ids are resolved on every call, so the table holds only ids and never the
                // text itself.
                string oldValue = StringTable.Get(replacements[i, 0]);
                // The RemoveText sentinel (-1) is never passed to StringTable.Get. It maps
                // straight to an empty string, so the fragment is deleted.
                string newValue = replacements[i, 1] == RemoveText ? "" : StringTable.Get(replacements[i, 1]);
                // string.Replace replaces every ordinal occurrence at once. For example, "aXbX"
                // with "X" and removal gives "ab". An empty oldValue makes Replace throw, which
                // aborts the remaining rows while earlier changes stay in text.
                text = text.Replace(oldValue, newValue);
            }
        }
    }
}
