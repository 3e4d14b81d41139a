/*
 * Provides stateless string helpers as a transient service: slicing text between two markers,
 * spotting digits, reading Chinese numerals, folding full-width characters to half-width,
 * upper-casing ASCII letters, and literal, case-insensitive search and replace. Chinese numerals
 * flow from TimeConvert, which keeps only characters that IsChineseDigit or CharToUnit recognise,
 * into ParseCnToInt, which walks right to left using CharToUnit for place values and CharToNumber
 * for digit values. The search helpers escape their term, so regex metacharacters match as plain
 * text.
 */
using Furion.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Helper.CommonHelper;
public class CustomCommonHelper : ICustomCommonHelper, ITransient
{
    /// <summary>
    /// 这是一个中心截取方法
    ///<para>输入字符串，取出两个传入的字符串中间的字符串</para>
    /// </summary>
    /// <param name="original"></param>
    /// <param name="oneText"></param>
    /// <param name="twoText"></param>
    /// <param name="comparisonType"></param>
    /// <returns></returns>
    public string SplitCentralSection(string original, string oneText, string twoText, StringComparison comparisonType = StringComparison.CurrentCulture)
    {
        // Returns empty if oneText is absent, and twoText is searched only after the end of
        // oneText. Example: "key=value;" with "key=" and ";" finds 0, then 9 from index 4, and
        // returns Substring(4, 5) = "value".
        var idx = original.IndexOf(oneText, comparisonType);
        if (idx == -1)
        {
            return "";
        }
        //从index开始取second之后的单例内容index
        var end = original.IndexOf(twoText, idx + oneText.Length, comparisonType);
        if (end == -1)
        {
            return "";
        }
        return original.Substring(idx + oneText.Length, end - (idx + oneText.Length));
    }

    /// <summary>
    /// 中心截取，但是保留分割词
    /// </summary>
    /// <param name="original"></param>
    /// <param name="oneText"></param>
    /// <param name="twoText"></param>
    /// <param name="comparisonType"></param>
    /// <returns></returns>
    public string SplitCentralSectionReserveTwo(string original, string oneText, string twoText, StringComparison comparisonType = StringComparison.CurrentCulture)
    {
        // Uses the first match of each marker from the start of the string and keeps twoText but
        // not oneText: "a[bc]d" with "[" and "]" gives 4 - 1 = 3 > 1, then Substring(2, 4 + 1 - 2)
        // = "bc]". Empty comes back when twoText's first match starts at most oneText.Length after
        // oneText's, as with adjacent markers or a missing twoText.
        if (original.IndexOf(twoText, comparisonType) - original.IndexOf(oneText, comparisonType) <= oneText.Length)
        {
            return "";
        }
        return original.Substring(original.IndexOf(oneText, comparisonType) + oneText.Length, original.IndexOf(twoText, comparisonType) + twoText.Length - (original.IndexOf(oneText, comparisonType) + oneText.Length));
    }

    /// <summary>
    /// 识别字符串中文本是否是数字
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public bool IsContainDigit(string text)
    {
        // char.IsDigit accepts any Unicode decimal digit, full-width ones included, and the scan
        // stops at the first hit; an empty string returns false.
        for (int i = 0; i < text.Length; i++)
        {
            if (char.IsDigit(text[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断当前字符是否是中文数字
    /// </summary>
    /// <param name="single"></param>
    /// <returns></returns>
    public bool IsChineseDigit(char single)
    {
        // Only 零 to 十 and 两 count. 百, 千, 万 and 亿 are not included; TimeConvert keeps them as units.
        if (single == '零' ||
            single == '一' ||
            single == '二' ||
            single == '两' ||
            single == '三' ||
            single == '四' ||
            single == '五' ||
            single == '六' ||
            single == '七' ||
            single == '八' ||
            single == '九' ||
            single == '十')
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 将中文时间转成分钟 输出：分钟，用时
    /// </summary>
    /// <param name="caseText"></param>
    /// <returns></returns>
    public (int, string) TimeConvert(string caseText)
    {
        //strip掉空白符
        caseText = caseText.Trim();
        // Keeps only numeral and unit characters, in order: "三十五分钟" gives ("三十五", 35),
        // "一百二十分钟" gives ("一百二十", 120) and empty input gives (0, "").
        var caseTime = "";
        for (int i = 0; i < caseText.Length; i++)
        {
            // CharToUnit above 1 admits 十, 百, 千, 万 and 亿, so units outside IsChineseDigit still
            // pass, while characters such as 分 or 钟 are dropped.
            if (this.IsChineseDigit(caseText[i]) || this.CharToUnit(caseText[i]) > 1)
            {
                caseTime += caseText[i];
            }
        }

        return (this.ParseCnToInt(caseTime), caseTime);
    }

    /// <summary>
    /// 中文数字转阿拉伯数字的快速解析方案
    /// </summary>
    /// <param name="cnum"></param>
    /// <returns></returns>
    public int ParseCnToInt(string cnum)
    {
        cnum = Regex.Replace(cnum, @"\s+", "");
        int unit_before = 1;
        int unit_after = 1;
        int result = 0;

        // unit_before is the largest place value seen so far from the right and unit_after a
        // smaller unit nested under it; each digit adds digit × both. Example "一百二十": 十 sets 10, 二
        // adds 20, 百 sets 100, 一 adds 100, giving 120. An empty string returns 0.
        for (int i = cnum.Length - 1; i > -1; i--)
        {
            int num = CharToUnit(cnum[i]);
            if (num > unit_before)
            {
                unit_before = num;
                unit_after = 1;
                // A unit in the first position has no digit before it, so it counts once: "十五"
                // adds 5, then 十 at index 0 adds 10 for 15.
                if (i == 0)
                {
                    result += unit_before * unit_after;
                }
            }
            else if (num > unit_after)
            {
                // A smaller unit after a larger one multiplies with it: "二百万" sets 万 = 10000, then
                // 百 sets unit_after = 100, so 二 adds 10000 × 100 × 2 = 2000000.
                unit_after = num;
            }
            else
            {
                result += unit_before * unit_after * CharToNumber(cnum[i]);
            }
        }

        return result;
    }

    /// <summary>
    /// 单个中文数字转阿拉伯数字
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    protected int CharToNumber(char c)
    {
        switch (c)
        {
            case '一': return 1;
            case '二':
            case '两': return 2;
            case '三': return 3;
            case '四': return 4;
            case '五': return 5;
            case '六': return 6;
            case '七': return 7;
            case '八': return 8;
            case '九': return 9;
            case '零': return 0;
            default: return -1;
        }
    }

    /// <summary>
    /// 中文数字单位转整数
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    protected int CharToUnit(char c)
    {
        switch (c)
        {
            case '十': return 10;
            case '百': return 100;
            case '千': return 1000;
            case '万': return 10000;
            case '亿': return 100000000;
            // 1 is returned for every non-unit character, and callers treat 1 as "not a unit".
            default: return 1;
        }
    }

    // 统一字符串从全角到半角，如果不需要可屏蔽
    public string ToDBC(string input)
    {
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            // 12288 is the ideographic space U+3000, mapped to an ASCII space.
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            // 65281–65374 (U+FF01–U+FF5E) are the full-width forms of ASCII 33–126, so subtracting
            // 65248 maps, for example, 'Ａ' 65313 to 'A' 65.
            if (c[i] > 65280 && c[i] < 65375)
                c[i] = (char)(c[i] - 65248);
        }
        return new string(c);
    }

    /// <summary>
    /// 统一转成大写字母
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public string ToUpperAsciiOnly(string input)
    {
        if (string.IsNullOrWhiteSpace(input)) return input;
        // Only a–z shift by 32 to A–Z; accented, full-width and other letters stay as they are,
        // and null or whitespace input is returned unchanged.
        return new string(input.Select(c =>
            (c >= 'a' && c <= 'z') ? (char)(c - 32) : c
        ).ToArray());
    }

    /// <summary>
    /// 查找包含term字符串的内容 忽略大小写的
    /// </summary>
    /// <param name="input"></param>
    /// <param name="term"></param>
    /// <returns></returns>
    public List<string> FindMatchedTerms(string input, string term)
    {
        List<string> matchedTerms = new List<string>();
        if (string.IsNullOrWhiteSpace(input) || string.IsNullOrWhiteSpace(term))
        {
            return matchedTerms;
        }

        string pattern = Regex.Escape(term); // 转义特殊字符
        Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
        // Matches are non-overlapping and keep the casing found in input: "Foo fOO" with term
        // "foo" yields ["Foo", "fOO"].
        MatchCollection matches = regex.Matches(input);

        foreach (Match match in matches)
        {
            matchedTerms.Add(match.Value);
        }
        return matchedTerms;
    }

    public string FindMatchedTerm(string input, string term)
    {
        List<string> matchedTerms = FindMatchedTerms(input, term);
        if (matchedTerms.Count > 0)
        {
            return matchedTerms[0];
        }
        else
        {
            return "";
        }
    }


    /// <summary>
    /// Replaces every literal occurrence of pattern, case-insensitively by default; a null input
    /// returns null, a null pattern returns input unchanged, and a null replacement deletes the
    /// matches.
    /// </summary>
    public string? SafeRegexReplace(string? input, string? pattern, string? replacement, RegexOptions options = RegexOptions.IgnoreCase)
    {
        if (input == null) return null;
        if (pattern == null) return input;

        // 转义pattern中的特殊字符
        string escapedPattern = Regex.Escape(pattern);

        // 转义replacement中的$（避免替换字符串被解析；\ 在替换字符串中不是特殊字符）
        string? escapedReplacement = replacement?.Replace("$", "$$");

        return Regex.Replace(input, escapedPattern, escapedReplacement ?? "", options);
    }
}
