using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Furion.DependencyInjection;

namespace Zalvirio.Analysis.Application.Helper.CommonHelper
{
    /// <summary>
    /// ITransient makes Furion register the implementation with a new instance per resolve.
    /// </summary>
    public interface ICustomCommonHelper : ITransient
    {
        /// <summary>
        /// 判断当前字符是否是中文数字
        /// </summary>
        /// <param name="single"></param>
        /// <returns></returns>
        bool IsChineseDigit(char single);

        /// <summary>
        ///     统一字符串从全角到半角，如果不需要可屏蔽
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        string ToDBC(string input);

        /// <summary>
        /// 查找第一个匹配的term
        /// </summary>
        /// <param name="input"></param>
        /// <param name="term"></param>
        /// <returns></returns>
        string FindMatchedTerm(string input, string term);

        /// <summary>
        /// 查找包含term字符串的内容 忽略大小写的
        /// </summary>
        /// <param name="input"></param>
        /// <param name="term"></param>
        /// <returns></returns>
        List<string> FindMatchedTerms(string input, string term);

        /// <summary>
        /// 中文数字转阿拉伯数字的快速解析方案
        /// </summary>
        /// <param name="cnum"></param>
        /// <returns></returns>
        int ParseCnToInt(string cnum);

        /// <summary>
        /// 将中文时间转成分钟 输出：分钟，用时
        /// </summary>
        /// <param name="caseText"></param>
        /// <returns></returns>
        (int, string) TimeConvert(string caseText);
        /// <summary>
        /// Null input returns null and a null pattern returns input unchanged. The pattern and any
        /// $ in the replacement are taken literally. A null replacement deletes the matches, and
        /// case is ignored unless options say otherwise.
        /// </summary>
        string? SafeRegexReplace(string? input, string? pattern, string? replacement, RegexOptions options = RegexOptions.IgnoreCase);

        /// <summary>
        /// 识别字符串中文本是否是数字
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        bool IsContainDigit(string text);

        /// <summary>
        /// 这是一个中心截取方法
        /// <para>输入字符串，取出两个传入的字符串中间的字符串</para>
        /// </summary>
        /// <param name="original"></param>
        /// <param name="oneText"></param>
        /// <param name="twoText"></param>
        /// <param name="comparisonType"></param>
        /// <returns></returns>
        string SplitCentralSection(string original, string oneText, string twoText, StringComparison comparisonType = StringComparison.CurrentCulture);

        /// <summary>
        /// 中心截取，但是保留分割词
        /// </summary>
        /// <param name="original"></param>
        /// <param name="oneText"></param>
        /// <param name="twoText"></param>
        /// <param name="comparisonType"></param>
        /// <returns></returns>
        string SplitCentralSectionReserveTwo(string original, string oneText, string twoText, StringComparison comparisonType = StringComparison.CurrentCulture);

        /// <summary>
        /// 统一转成大写字母
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        string ToUpperAsciiOnly(string input);
    }
}
