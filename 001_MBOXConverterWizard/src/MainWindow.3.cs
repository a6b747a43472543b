/*
 * Rewrites the text of one EML message in place, through a ref string, by running a fixed sequence
 * of substring replacements whose search and replacement texts come from StringTable.Get by
 * number. The literal marker CNIparsedSent decides which sequence runs. If the marker opens the
 * text, in any letter case, the text goes through Decode and then, only if it contains the
 * "isdst": key, through the first sequence. If the marker appears later, in exact case, the text
 * goes straight through the second sequence, with no Decode and no key check. Text without the
 * marker comes back unchanged. Exceptions are swallowed, so the caller keeps whatever text the
 * last completed step left.
 */
using System;

namespace MBOXConverterWizard
{
    public partial class MainWindow :System.Windows.Forms.Form
    {

        /// <summary>
        /// The text is passed by reference, so every assignment below is visible to the caller at
        /// once. There is no return value, and no signal of which branch ran or whether a step
        /// failed. A null argument makes the first IndexOf throw; the outer catch absorbs it and
        /// the caller's variable stays null.
        /// </summary>
        private void cniDatePressed(ref string s_cnriEMLContentToFix)
        {
            // The outer try covers both branches. An exception from StringTable.Get or from any
            // Replace ends processing at that step. Because the ref parameter is reassigned after
            // every step, replacements that already ran are kept, not rolled back.
            try
            {

                // OrdinalIgnoreCase with the result compared to 0 means the marker must open the
                // text, in any case. "CNIparsedSent..." and "cniparsedsent..." both enter here,
                // while "abcCNIparsedSent..." gives 0 no match and falls to the second branch.
                // Once this branch is taken, the second is skipped even if the marker also appears
                // further in.
                if (s_cnriEMLContentToFix.IndexOf("CNIparsedSent", 0, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Holds Decode's output separately, so the parameter is overwritten only after
                    // Decode has returned normally.
                    string s_decoded;

                    // The inner try isolates Decode. If it throws, the empty catch leaves the text
                    // as it was, and the isdst check below still runs, on the undecoded text.
                    try
                    {
                        s_decoded = Decode(s_cnriEMLContentToFix);
                        // Reached only when Decode returned without throwing; from here on every
                        // check and replacement in this branch works on Decode's output.
                        s_cnriEMLContentToFix = s_decoded;
                    }
                    catch
                    {
                    }

                    // This check gates the whole first sequence. IndexOf(string, int) has no
                    // comparison argument here, so it uses the current culture and is
                    // case-sensitive, unlike the marker check above. Text that opens with the
                    // marker but lacks this key leaves the method after Decode alone.
                    if (s_cnriEMLContentToFix.IndexOf("\"isdst\":", 0) >= 0)
                    {
                        // The 98 replacements run strictly in order, each on the output of the one
                        // before. String.Replace(string, string) matches ordinally and replaces
                        // every occurrence. Reordering can change the result, since a later search
                        // text may only appear after an earlier substitution, or be destroyed by
                        // one. Each call allocates a new copy of the whole message, so this branch
                        // makes 98 full passes over the text.
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30135), "");
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30148), StringTable.Get(30161));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30164), StringTable.Get(30177));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30180), StringTable.Get(30193));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30196), StringTable.Get(30209));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30212), StringTable.Get(30225));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30228), StringTable.Get(30241));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30244), StringTable.Get(30257));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30260), StringTable.Get(30273));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30276), StringTable.Get(30289));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30292), StringTable.Get(30305));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30308), StringTable.Get(30321));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30324), StringTable.Get(30337));
                        // Replacing with the empty string deletes every occurrence. This and the
                        // other deletions in the sequence shrink the text, and can join the text
                        // on either side into a new match for a later search.
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30340), "");
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30353), StringTable.Get(30366));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30369), StringTable.Get(30382));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30385), StringTable.Get(30398));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30401), StringTable.Get(30414));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30417), StringTable.Get(30430));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30433), StringTable.Get(30446));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30449), StringTable.Get(30462));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30465), StringTable.Get(30478));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30481), StringTable.Get(30494));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30497), StringTable.Get(30510));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30513), StringTable.Get(30526));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30529), StringTable.Get(30542));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30545), StringTable.Get(30558));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30561), StringTable.Get(30574));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30577), StringTable.Get(30590));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30593), StringTable.Get(30606));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30609), StringTable.Get(30622));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30625), StringTable.Get(30638));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30641), StringTable.Get(30654));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30657), StringTable.Get(30670));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30673), StringTable.Get(30686));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30689), StringTable.Get(30702));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30705), StringTable.Get(30718));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30721), StringTable.Get(30734));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30737), StringTable.Get(30750));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30753), StringTable.Get(30766));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30769), StringTable.Get(30782));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30785), StringTable.Get(30798));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30801), StringTable.Get(30814));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30817), StringTable.Get(30830));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30833), StringTable.Get(30846));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30849), StringTable.Get(30862));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30865), StringTable.Get(30878));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30881), StringTable.Get(30894));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30897), StringTable.Get(30910));
                        // From here the replacement ids written by this sequence are mostly the
                        // same ids the second branch writes. The two branches map different search
                        // texts onto a shared set of output texts.
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30913), StringTable.Get(30926));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30929), StringTable.Get(30942));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30945), StringTable.Get(30958));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30961), StringTable.Get(30974));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30977), StringTable.Get(30990));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(30993), StringTable.Get(31006));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31009), "");
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31022), StringTable.Get(31035));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31038), StringTable.Get(31051));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31054), StringTable.Get(31067));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31070), StringTable.Get(31083));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31086), StringTable.Get(31099));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31102), StringTable.Get(31115));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31118), StringTable.Get(31131));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31134), StringTable.Get(31147));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31150), StringTable.Get(31163));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31166), StringTable.Get(31179));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31182), StringTable.Get(31195));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31198), StringTable.Get(31211));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31214), StringTable.Get(31227));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31230), StringTable.Get(31243));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31246), StringTable.Get(31259));
                        // This target id is also written by the second branch, so a change to this
                        // StringTable entry alters the output of both sequences.
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31262), StringTable.Get(31275));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31278), StringTable.Get(31291));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31294), StringTable.Get(31307));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31310), StringTable.Get(31323));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31326), StringTable.Get(31339));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31342), StringTable.Get(31355));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31358), StringTable.Get(31371));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31374), StringTable.Get(31387));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31390), StringTable.Get(31403));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31406), StringTable.Get(31419));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31422), StringTable.Get(31435));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31438), StringTable.Get(31451));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31454), StringTable.Get(31467));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31470), StringTable.Get(31483));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31486), StringTable.Get(31499));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31502), StringTable.Get(31515));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31518), StringTable.Get(31531));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31534), StringTable.Get(31547));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31550), StringTable.Get(31563));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31566), StringTable.Get(31579));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31582), StringTable.Get(31595));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31598), StringTable.Get(31611));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31614), StringTable.Get(31627));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31630), StringTable.Get(31643));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31646), StringTable.Get(31659));
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31662), StringTable.Get(31681));
                        // The sequence ends with a deletion. After it, control leaves both ifs and
                        // the outer try, so a full pass returns with no further processing.
                        s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31684), "");
                    }
                }


                else if (s_cnriEMLContentToFix.IndexOf("CNIparsedSent", 0) > 0)
                {
                    // Reached when the case-sensitive, current-culture search finds the marker
                    // past the first character; for "abcCNIparsedSent" the index is 3. A result of
                    // -1, meaning no marker at all, takes neither branch and leaves the text
                    // untouched. This branch applies its own 112 ordered replacements directly to
                    // the raw text, with no Decode and no isdst gate.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31703), StringTable.Get(31714));
                    // Most non-empty targets in this sequence, starting here with 30926, are ids
                    // the first branch also writes. The second branch therefore yields the same
                    // output texts as the first, from different input texts, and editing a shared
                    // table entry affects both.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31717), StringTable.Get(30926));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31728), StringTable.Get(30942));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31739), StringTable.Get(30958));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31750), StringTable.Get(30974));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31761), StringTable.Get(30990));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31772), StringTable.Get(31006));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31783), StringTable.Get(31035));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31794), StringTable.Get(31051));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31805), StringTable.Get(31067));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31816), StringTable.Get(31083));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31827), StringTable.Get(31099));
                    // A deletion in the middle of the substitutions. Later search texts see the
                    // text without these occurrences, so a match that spanned them can only form
                    // after this step.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31838), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31849), StringTable.Get(31163));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31860), StringTable.Get(31179));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31871), StringTable.Get(31195));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31882), StringTable.Get(31211));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31893), StringTable.Get(31227));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31904), StringTable.Get(31243));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31915), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31926), StringTable.Get(31275));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31937), StringTable.Get(31291));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31948), StringTable.Get(30798));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31959), StringTable.Get(31307));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31970), StringTable.Get(31323));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31981), StringTable.Get(31339));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(31992), StringTable.Get(31355));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32003), StringTable.Get(31371));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32014), StringTable.Get(31387));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32025), StringTable.Get(31403));
                    // Writes the same replacement id as the first step of this branch, so two
                    // different search texts end up as one output text. Which one was present
                    // cannot be told from the result.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32036), StringTable.Get(31714));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32047), StringTable.Get(31435));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32058), StringTable.Get(31451));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32069), StringTable.Get(31467));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32080), StringTable.Get(31483));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32091), StringTable.Get(31499));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32102), StringTable.Get(31515));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32113), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32124), StringTable.Get(31547));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32135), StringTable.Get(31563));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32146), StringTable.Get(31579));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32157), StringTable.Get(31595));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32168), StringTable.Get(31611));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32179), StringTable.Get(31659));
                    // A run of deletions starts here, broken by a few substitutions. Each removes
                    // every occurrence of its search text before the next step runs.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32190), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32201), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32212), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32223), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32234), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32245), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32256), "");
                    // One of the few substitutions inside the deletion run. Its target id 30305 is
                    // also written by the first branch, as is 30558 a little further down.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32267), StringTable.Get(30305));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32278), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32289), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32300), StringTable.Get(16065));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32311), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32322), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32333), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32344), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32355), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32366), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32377), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32388), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32399), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32410), StringTable.Get(30558));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32421), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32432), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32443), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32454), StringTable.Get(32465));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32468), StringTable.Get(2100));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32479), StringTable.Get(32490));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32493), StringTable.Get(32504));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32507), StringTable.Get(5562));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32518), StringTable.Get(32529));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32534), StringTable.Get(32545));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32548), StringTable.Get(32559));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32562), StringTable.Get(2142));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32573), StringTable.Get(32584));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32587), StringTable.Get(32598));
                    // The replacement is the literal marker itself. After this step the text holds
                    // CNIparsedSent wherever the search text was found, in addition to the
                    // occurrence that selected this branch.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32601), "CNIparsedSent");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32612), StringTable.Get(32623));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32626), StringTable.Get(32637));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32640), StringTable.Get(32651));
                    // Writes the literal "isdst": key that the first branch tests for, so this
                    // branch's output can contain that key even when its input did not.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32654), "\"isdst\":");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32665), StringTable.Get(32676));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32679), StringTable.Get(32690));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32693), StringTable.Get(32704));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32707), StringTable.Get(32718));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32721), "");
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32732), StringTable.Get(32743));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32746), StringTable.Get(32757));
                    // Targets 30670 here and 30862 further down are again shared with the first
                    // sequence.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32760), StringTable.Get(30670));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32771), StringTable.Get(32782));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32785), StringTable.Get(32796));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32799), StringTable.Get(32810));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32813), StringTable.Get(32824));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32827), StringTable.Get(32838));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32841), StringTable.Get(30862));
                    // Repeats an earlier pair of this sequence. This pass only finds occurrences
                    // that the first pass left behind or that the steps in between produced;
                    // moving or removing it matters only for such matches.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32003), StringTable.Get(31371));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32852), StringTable.Get(32863));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32866), StringTable.Get(32877));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32880), StringTable.Get(32891));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32894), StringTable.Get(32905));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32908), StringTable.Get(32919));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32922), StringTable.Get(32933));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32936), StringTable.Get(32947));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32950), StringTable.Get(32961));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32964), StringTable.Get(32975));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32978), StringTable.Get(32989));
                    // Target id 31115 is shared with the first branch, like most non-empty targets
                    // in this sequence.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32992), StringTable.Get(31115));
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(33003), StringTable.Get(33014));
                    // Repeats another earlier pair, as the final step, under the same reasoning.
                    // Afterwards control leaves the branch and the method returns.
                    s_cnriEMLContentToFix = s_cnriEMLContentToFix.Replace(StringTable.Get(32732), StringTable.Get(32743));


                }
            }
            catch
            {
                // The empty statement discards any exception without logging. The caller cannot
                // tell a finished rewrite from one that stopped partway, and the ref argument
                // holds the text as of the last completed assignment.
                ;
            }
        }

    }
}
