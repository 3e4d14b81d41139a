using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Helper.CommonHelper
{
    public interface ICustomCommonHelper
    {
        string FindMatchedTerm(string input, string term);

        List<string> FindMatchedTerms(string input, string term);

        bool IsChineseDigit(char single);

        bool IsContainDigit(string text);

        int ParseCnToInt(string cnum);

        /// <summary>
        /// This defaults to IgnoreCase, while the two Split methods default to culture-sensitive,
        /// case-sensitive comparison.
        /// </summary>
        string SafeRegexReplace(string input, string pattern, string replacement,
                        RegexOptions options = RegexOptions.IgnoreCase);

        /// <summary>
        /// The default CurrentCulture comparison differs from DistinguishConsts.ComparisonType, so
        /// pass that value explicitly to get ordinal, case-insensitive matching.
        /// </summary>
        string SplitCentralSection(string original, string oneText, string twoText,
                            StringComparison comparisonType = StringComparison.CurrentCulture);

        string SplitCentralSectionReserveTwo(string original, string oneText, string twoText,
                                    StringComparison comparisonType = StringComparison.CurrentCulture);

        (int keepDays, string cOrR) TimeConvert(string caseText);

        string ToDBC(string input);

        string ToUpperAsciiOnly(string input);
    }
}
