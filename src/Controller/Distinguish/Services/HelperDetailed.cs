/*
 * Reads free-text case descriptions and turns them into structured results: numeric time values,
 * pregnancy-duration symptoms, onset-pattern symptoms, and pass or fail checks of a Dis_TestData
 * rule against the text. The onset path runs in stages: GetTimeValueByText finds numbers in front
 * of a time unit, OnsetTimeConvert scales them to minutes, OnsetChronologicalOrder can cut a
 * minute list to its smallest or largest value, and GetOnsetByTimeValue compares minutes and
 * keywords to pick symptom records. The rule checks (IsEntrySatisfied, IsAdditionalSatisfied,
 * IsTypeSatisfied, IsAgeSatisfied, GetValueByUnit) each test one field of a test-data item.
 * Symptom and test-data lists are read from the distinguish cache on every call, and text slicing
 * and Chinese-numeral conversion go through the common helper. The class keeps no state between
 * calls beyond the two injected helpers.
 */
using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;
using Zalvirio.Analysis.Application.Controller.Distinguish.Services;
using Zalvirio.Analysis.Application.Helper.CacheHelper;
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Application.Helper.CommonHelper;
using Zalvirio.Analysis.Core.BaseModels;
using Zalvirio.Analysis.Core.DbAccess;
using Furion.DependencyInjection;
using Mapster;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Services;

/// <summary>
/// Registered through the Furion ITransient marker, so each resolution gets a new instance; the
/// methods need nothing beyond their arguments and the two helpers below.
/// </summary>
public class HelperDetailed(IDistinguishCacheHelper cacheHelper, ICustomCommonHelper commonHelper) : ITransient, IPrivateDependency, IHelperDetailed
{
    private readonly IDistinguishCacheHelper _cacheHelper = cacheHelper;
    private readonly ICustomCommonHelper _commonHelper = commonHelper;

    #region 获取发病时间

    #region GetTimeValueByText

    /// <summary>
    /// 从文本中获取相关时间值，包括小时、天、周、月、年
    /// </summary>
    /// <param name="caseText">病例文本如：有高血压病史2年,3年,5年,否认冠心病,否认糖尿病。</param>
    /// <param name="unit">时间单位"年"</param>
    /// <returns>时间值列表如：2年、3年、5年<return/></returns>
    public List<int> GetTimeValueByText(string caseText, string unit)
    {
        // An empty list comes back when the unit does not occur at all.
        List<int> list = [];
        if (caseText.Contains(unit))
        {
            var tempTimeList = new List<string>();
            string tempCaseText = caseText;
            do
            {
                // Only the two characters before the unit are taken, or one when the unit sits at
                // index 1. Numbers of up to two digits are therefore read whole, and a unit at
                // index 0 adds nothing.
                var index = tempCaseText.IndexOf(unit);
                if (index > 1)
                {
                    tempTimeList.Add(tempCaseText.Substring(index - 2, 2));
                }
                else if (index == 1)
                {
                    tempTimeList.Add(tempCaseText.Substring(index - 1, 1));
                }
                // Cuts the text to what follows this unit. When nothing is left, the text becomes
                // empty, IndexOf returns -1 and the loop ends. The loop also stops when the next
                // unit is the first character of the remaining text.
                if (tempCaseText.Length - (index + unit.Length) > 0)
                {
                    tempCaseText = tempCaseText.Substring(index + unit.Length, tempCaseText.Length - (index + unit.Length));
                }
                else
                    tempCaseText = "";
            } while (tempCaseText.IndexOf(unit) > 0);

            foreach (var timeItem in tempTimeList)
            {
                // Keeps only digits. Tracing "有高血压病史2年,3年,5年" with "年": the slices are "史2", ",3"
                // and ",5", which give 2, 3 and 5.
                var time = Regex.Replace(timeItem, @"[^0-9]+", "");
                if (time.Length > 0)
                    list.Add(Convert.ToInt32(time));
                else
                {
                    // A slice with no digits, such as "三年" giving "三", is passed to TimeConvert.
                    // Only a positive result is kept, so slices that convert to 0 are dropped.
                    var (timeAgo, _) = _commonHelper.TimeConvert(timeItem);
                    if (timeAgo > 0)
                        list.Add(timeAgo);
                }
            }
        }
        return list;
    }
    #endregion

    #region GetPregnancyByChiefComplaint, OnsetTimeConvert
    /// <summary>
    /// Returns the symptom DTOs found for each pregnancy or amenorrhoea clause, together with the
    /// case text with each recognised phrase removed. The caller can use the cleaned text so later
    /// parsing does not see the same phrase again.
    /// </summary>
    public (List<SymDto>, string) GetPregnancyByChiefComplaint(string caseText)
    {
        List<SymDto> result = [];
        var cacheList = _cacheHelper.GetValue<List<SymCacheDto>>(_cacheHelper.CacheSym);

        // Clauses are split on the ASCII comma only, so a clause ending in a full-width comma runs
        // on into the next clause.
        string[] clauses = caseText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        // A clause is kept only if it contains one of the two markers and one of the units 周, W or
        // 月.
        var array = clauses.Where(e => (e.Contains("妊娠") || e.Contains("停经")) && (e.Contains("周") || e.Contains("W") || e.Contains("月"))).ToList();

        for (var i = 0; i < array.Count; i++)
        {
            string preg = "";
            // The unit is chosen by priority: 周 first, then W, then 月.
            string weekUnit = array[i].Contains("周") ? "周" : (array[i].Contains("W") ? "W" : "月");
            // When a clause contains both markers, 停经 wins. Both markers are two characters long,
            // which is why the next line skips 2 characters past the marker.
            string unit = array[i].Contains("停经") ? "停经" : "妊娠";
            var afterUnitText = array[i].Substring(array[i].IndexOf(unit) + 2, array[i].Length - (array[i].IndexOf(unit) + 2));
            string dayUnit = "";
            // A day count is read only when "+" follows the week unit directly in the clause.
            // Digits after "+" are collected until the first non-digit. For "停经12周+3天",
            // afterUnitText is "12周+3天" and dayUnit becomes "3".
            if (afterUnitText.Contains("+") && array[i].IndexOf("+") - array[i].IndexOf(weekUnit) == 1 && afterUnitText.Length - afterUnitText.IndexOf("+") > 0)
            {
                string age = afterUnitText.Substring(afterUnitText.IndexOf("+") + 1, afterUnitText.Length - (afterUnitText.IndexOf("+") + 1));
                for (int j = 0; j < age.Length; j++)
                {
                    if (!char.IsNumber(age[j]))
                        break;
                    dayUnit += age[j];
                }
            }
            string day = afterUnitText;

            // Reads the same two-character window before the unit as GetTimeValueByText: "12周+3天"
            // gives "12".
            var weekFirstIndex = day.IndexOf(weekUnit);
            if (weekFirstIndex > 1)
            {
                day = day.Substring(weekFirstIndex - 2, 2);
            }
            else if (weekFirstIndex > 0)
            {
                day = day.Substring(weekFirstIndex - 1, 1);
            }
            day = Regex.Replace(day, @"[^0-9]+", "");

            // With digits present, week is their value and timeAgo keeps the digit text. With no
            // digits, both come from TimeConvert below.
            int week = 0;
            string timeAgo = "";
            timeAgo = day;
            // Without digits, the Chinese numerals before the marker go to TimeConvert, so week and
            // timeAgo come entirely from its result: "停经十二周" gives 12.
            if (day.Length == 0)
            {
                // When the unit is missing from the text after the marker, IndexOf gives -1.
                // Math.Max turns that into an empty substring instead of a negative length.
                var (timeAgoInt, timeAgoStr) = _commonHelper.TimeConvert(afterUnitText.Substring(0, Math.Max(weekFirstIndex, 0)));
                week = timeAgoInt;
                timeAgo = timeAgoStr;
            }
            else
            {
                week = Convert.ToInt32(day);
            }
            // Builds the display form: "12周", or "12周+3" when a day count was read.
            preg = dayUnit.Length == 0 ? $"{timeAgo}{weekUnit}" : $"{timeAgo}{weekUnit}+{dayUnit}";
            //判断孕周
            if (week > 0)
            {
                //停经
                if (unit.Equals("停经"))
                {
                    // For 停经, symptom 2554 is added with the duration appended to its name.
                    // Symptom 2351 is then added without the duration, but only beyond 6 weeks or
                    // 1.5 months.
                    var st = cacheList.FirstOrDefault(e => e.Id == 2554);
                    if (st != null)
                    {
                        var dto = st.Adapt<SymDto>();
                        dto.Name = st.Name + " (" + preg + ")";
                        result.Add(dto);
                    }
                    st = cacheList.FirstOrDefault(e => e.Id == 2351);
                    // If symptom 2351 is not cached, continue skips the text removal below for
                    // this clause, so the phrase stays in the returned text.
                    if (st == null) continue;
                    // && binds before ||. A clause measured in "W" never meets this threshold, and
                    // because week is an integer, "月" needs 2 or more.
                    if (weekUnit == "周" && week > 6 || weekUnit == "月" && week > 1.5)
                    {
                        result.Add(st.Adapt<SymDto>());
                    }
                }
                //妊娠
                else if (unit.Equals("妊娠"))
                {
                    // For 妊娠, only symptom 2351 is added, carrying the duration in its name.
                    var st = cacheList.FirstOrDefault(e => e.Id == 2351);
                    if (st != null)
                    {
                        var dto = st.Adapt<SymDto>();
                        dto.Name = st.Name + " (" + preg + ")";
                        result.Add(dto);
                    }

                }
                // Removes the marker plus the display form. For "停经12周+3天", "停经12周+3" is removed
                // and "天" stays in the text. The removal happens only when week is above 0.
                caseText = caseText.Replace(unit + preg, "");

            }
        }

        return (result, caseText);
    }

    /// <summary>
    /// Scales each value to minutes: hours ×60, days ×1440, weeks ×10080, months ×43200 (30 days),
    /// years ×525600 (365 days). For example, 2 with "天" gives 2880. Any other unit returns an
    /// empty list.
    /// </summary>
    public List<int> OnsetTimeConvert(List<int> timeList, string unit)
    {
        List<int> minTimeList = [];
        switch (unit)
        {
            case "小时":
                minTimeList.AddRange(timeList.Select(e => e * 60));
                break;
            case "天":
                minTimeList.AddRange(timeList.Select(e => e * 24 * 60));
                break;
            case "周":
                minTimeList.AddRange(timeList.Select(e => e * 7 * 24 * 60));
                break;
            case "月":
                minTimeList.AddRange(timeList.Select(e => e * 30 * 24 * 60));
                break;
            case "年":
                minTimeList.AddRange(timeList.Select(e => e * 365 * 24 * 60));
                break;
        }
        return minTimeList;
    }
    #endregion

    #region OnsetChronologicalOrder, GetOnsetByTimeValue
    /// <summary>
    /// 根据 规则 对 发病时间列表 按时间 正序或倒序后取第一条
    /// </summary>
    /// <param name="rule">规则 1 正序 2 倒序</param>
    /// <param name="FzList">发病时间列表</param>
    public void OnsetChronologicalOrder(int rule, List<int> FzList)
    {
        // The caller's list itself is sorted and cut to its first entry.
        if (rule == 1)
            FzList.Sort();
        else if (rule == 2)
            FzList.Sort((a, b) => b.CompareTo(a));
        // Rule 1 keeps the smallest value and rule 2 the largest. Any other rule leaves the list
        // unsorted and whole. Lists with zero or one entry end up unchanged apart from sorting.
        if ((rule == 1 || rule == 2) && FzList.Count > 1)
            FzList.RemoveRange(1, FzList.Count - 1);
    }
    /// <summary>
    /// 根据时间信息判定发病情况 包括 突发 短暂 半天 半年 半月
    /// </summary>
    /// <param name="rule">规则 1 专科版 0 通用版</param>
    /// <param name="caseText">病例文本</param>
    /// <param name="caseTextProcessed">已处理病例文本</param>
    /// <param name="FzList">分钟列表</param>
    /// <param name="XsList">小时列表</param>
    /// <param name="TianList">天列表</param>
    /// <param name="ZhouList">周列表</param>
    /// <param name="YueList">月列表</param>
    /// <param name="NianList">年列表</param>
    /// <returns></returns>
    public List<SymDto> GetOnsetByTimeValue(int rule, string caseText, string caseTextProcessed, List<int> FzList, List<int> XsList, List<int> TianList, List<int> ZhouList, List<int> YueList, List<int> NianList)
    {
        //缓存中的症状
        var cacheList = _cacheHelper.GetValue<List<SymCacheDto>>(_cacheHelper.CacheSym);
        // FzList holds minute values. The minute bands are 1–60 (up to one hour) for 351, 61–20160
        // (up to 14 days) for 3, 20161–129599 for 10747, and 129600 (90 days) and above for 4 and
        // 101. Zero or negative minutes match no band. With rule 0, every matching category adds
        // its symptom. With rule above 0, the first matching category returns at once, so at most
        // one symptom is returned. It may return none if that symptom is not cached.
        List<SymDto> resultList = [];

        //ID为351的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if ((caseTextProcessed.Contains("突发") || caseTextProcessed.Contains("急发") || caseTextProcessed.Contains("半小时") || FzList.Any(e => e >= 1 && e <= 60)))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 351);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为350的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("短暂") || caseTextProcessed.Contains("短时间") || caseTextProcessed.Contains("暂时") || caseTextProcessed.Contains("一过性") || caseTextProcessed.Contains("非持续性"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 350);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为3的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("半天") || FzList.Any(e => e > 60 && e <= 20160))
        {
            // 20160 minutes is 14 × 24 × 60, so this band covers just over an hour up to two
            // weeks.
            var st = cacheList.FirstOrDefault(e => e.Id == 3);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为4的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("急性发作") || caseTextProcessed.Contains("半年") || FzList.Any(e => e >= 129600))
        {
            // This category also needs "加重" in the raw caseText, not in the processed text.
            // Without it, no return happens, even under rule above 0, and the check moves on to
            // 101 for the same long durations.
            if (caseText.Contains("加重"))
            {
                var st = cacheList.FirstOrDefault(e => e.Id == 4);
                if (st != null)
                    resultList.Add(st.Adapt<SymDto>());
                //判定规则专科版
                if (rule > 0) return resultList;
            }

        }

        //ID为101的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (FzList.Any(e => e >= 129600))
        {
            // 129600 minutes is 90 × 24 × 60. Any minute value of 90 days or more reaches this
            // category unless category 4 already returned.
            var st = cacheList.FirstOrDefault(e => e.Id == 101);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为10747的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("半月") || FzList.Any(e => e > 20160 && e < 129600))
        {
            // Covers the gap between the 14-day and 90-day bounds, both ends exclusive, plus the
            // word "半月".
            var st = cacheList.FirstOrDefault(e => e.Id == 10747);
            if (st != null)
                resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为6679的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("伤"))
        {
            // A single character is matched, so any word containing "伤" in the processed text
            // triggers this category.
            var st = cacheList.FirstOrDefault(e => e.Id == 6679);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为10647的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("吃") || caseTextProcessed.Contains("喝") || caseTextProcessed.Contains("食用") || caseTextProcessed.Contains("饮用"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 10647);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为10648的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("焦虑") || caseTextProcessed.Contains("抑郁") || caseTextProcessed.Contains("紧张") || caseTextProcessed.Contains("激动") || caseTextProcessed.Contains("情绪") || caseTextProcessed.Contains("情感") || caseTextProcessed.Contains("易怒") || caseTextProcessed.Contains("焦躁") || caseTextProcessed.Contains("不安") || caseTextProcessed.Contains("害怕") || caseTextProcessed.Contains("木讷") || caseTextProcessed.Contains("狂躁") || ((caseTextProcessed.Contains("精神") || caseTextProcessed.Contains("神情")) && (caseTextProcessed.Contains("异常") || caseTextProcessed.Contains("刺激") || caseTextProcessed.Contains("麻木"))))
        {
            // Matches any listed emotion word. 精神/神情 count only together with 异常, 刺激 or 麻木.
            var st = cacheList.FirstOrDefault(e => e.Id == 10648);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为5805的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("先天") || caseTextProcessed.Contains("遗传") || caseTextProcessed.Contains("出生时"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 5805);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为926的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("迁延"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 926);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为2530的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("反复") || caseTextProcessed.Contains("无规律") || caseTextProcessed.Contains("没有规律") || caseTextProcessed.Contains("复发"))
        {
            // "没有规律" satisfies this category, which is checked before 567. The 567 test below
            // excludes that phrase, so "有规律" inside "没有规律" does not also count as regular.
            var st = cacheList.FirstOrDefault(e => e.Id == 2530);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为567的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("周期") || (caseTextProcessed.Contains("有规律") && !caseTextProcessed.Contains("没有规律")))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 567);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为655的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("间歇") || caseTextProcessed.Contains("间断"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 655);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为2210的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("偶发") || caseTextProcessed.Contains("偶感") || caseTextProcessed.Contains("轻微"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 2210);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //ID为205的症状
        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("隐袭") || caseTextProcessed.Contains("不明显"))
        {
            var st = cacheList.FirstOrDefault(e => e.Id == 205);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            //判定规则专科版
            if (rule > 0) return resultList;
        }

        //说明分钟有值或文本包含 所有条件都满足添加 
        if (caseTextProcessed.Contains("阵发性"))
        {
            // The last check returns whatever the rule. Being last, this is the same as falling
            // through.
            var st = cacheList.FirstOrDefault(e => e.Id == 10903);
            if (st != null) resultList.Add(st.Adapt<SymDto>());
            return resultList;
        }

        return resultList;
    }
    #endregion
    #endregion

    #region IsEntrySatisfied(Entry满足性验证）
    /// <summary>
    /// Entry满足性验证
    /// </summary>
    /// <param name="item">测试数据</param>
    /// <param name="originalLongText">原始病例文本</param>
    /// <param name="tempShortText">临时副本短文本(查找缓存的唯一值，验证其他字段前会删减)</param>
    /// <returns>验证通过与否 , 若通过返回实际上需要查找的数据effectiveName，否则为空</returns>
    public (bool, string) IsEntrySatisfied(Dis_TestData item, string originalLongText, string tempShortText)
    {
        // Returns whether the entry keyword is present and which keyword text should be looked up.
        // All comparisons ignore case.
        var effectiveName = "";
        bool result = false;

        string keywordStr = item.Entry;
        // The "A/B" form applies only when the entry contains "/" and the item name does not
        // contain the whole entry. Otherwise the else branch looks for the full entry string,
        // slash included, in the short text.
        if (keywordStr.Contains("/") && !item.Name.Contains(keywordStr, StringComparison.OrdinalIgnoreCase))
        {
            var keyword = keywordStr.Split("/", StringSplitOptions.RemoveEmptyEntries);
            // Exactly two parts are needed: A in the original text and B in the short text. Three
            // or more parts fail.
            if (keyword.Length == 2 && originalLongText.Contains(keyword[0], StringComparison.OrdinalIgnoreCase) &&
                tempShortText.Contains(keyword[1], StringComparison.OrdinalIgnoreCase))
            {
                // The effective name is whichever of the two appears later in the original text.
                // If B is absent from the original text, its index is -1 and A is chosen.
                if (originalLongText.IndexOf(keyword[1], StringComparison.OrdinalIgnoreCase) >
                    originalLongText.IndexOf(keyword[0], StringComparison.OrdinalIgnoreCase))
                {
                    effectiveName = keyword[1];
                }
                else
                {
                    effectiveName = keyword[0];
                }
                tempShortText = _commonHelper.SafeRegexReplace(tempShortText, keyword[1], "", RegexOptions.IgnoreCase);
                result = true;
            }
        }
        else if (tempShortText.Contains(keywordStr, StringComparison.OrdinalIgnoreCase))
        {
            effectiveName = keywordStr;
            result = true;
        }
        return (result, effectiveName);
    }
    #endregion

    #region IsAdditionalSatisfied(附属验证）
    /// <summary>
    /// 附属验证
    /// </summary>
    /// <param name="item">测试数据</param>
    /// <param name="caseText">病例</param>
    /// <param name="intactCaseText">完整病例</param>
    /// <param name="additionalList">附属集合</param>
    /// <returns></returns>
    public bool IsAdditionalSatisfied(Dis_TestData item, string caseText, string intactCaseText, List<string> additionalList)
    {
        // Passes when the item has no additional phrase. It also passes when the phrase is found
        // and no value range is set. With a range, at least one found phrase must have a number in
        // range in some sentence; otherwise it fails.
        var tempCaseText = caseText;
        //附属不为空 开始验证附属字段
        var tempAdditional = new List<string>();
        if (!string.IsNullOrEmpty(item.Additional))
        {
            //处理用于判断的附属词组
            //附属为早产儿、孕妇 特殊处理使用完整病例
            if (item.Additional == "早产儿" || item.Additional == "孕妇")
            {
                // For 早产儿 and 孕妇, the full case text is searched, and any phrase from
                // additionalList found in it counts. Every other additional phrase must itself
                // appear in caseText.
                tempCaseText = intactCaseText;
                //选择病例中包含的附属词组
                tempAdditional = additionalList
                        .Where(e => tempCaseText.Contains(e, StringComparison.OrdinalIgnoreCase)).ToList();
            }
            else
            {
                if (tempCaseText.Contains(item.Additional, StringComparison.OrdinalIgnoreCase))
                {
                    tempAdditional.Add(item.Additional);
                }
            }
            if (tempAdditional.Count == 0)
            {
                return false;
            }

            //value附属验证
            //如果附属的值不为空 ， 开始验证附属
            if (!string.IsNullOrEmpty(item.Zhi))
            {
                //附属的值 前面是起始值 后面是结束值 通过,分割为数组
                string[] aArray = item.Zhi.Split(",", StringSplitOptions.RemoveEmptyEntries);
                //用。?;；,、符号 将病例文本简易切割为短句
                string[] result = tempCaseText.Split(new[] { '。', '?', ';', '；', ',', '、' }, StringSplitOptions.RemoveEmptyEntries);
                //对于包含任意附属词组的短句 进行处理
                //附属的值包含起始值、结束值、单位三项
                if (aArray.Length == 3)
                {
                    // Only sentences that contain a found additional phrase are examined.
                    var newResult = result.Where(e => tempAdditional.Any(a => e.Contains(a, StringComparison.OrdinalIgnoreCase))).ToList();
                    foreach (string item1 in newResult)
                    {
                        foreach (var additional in tempAdditional)
                        {
                            //截取附属后面的内容
                            string unitValue = aArray[2];
                            string slicingString = "";

                            // The 天/月 fallback applies only when the phrase is in additionalList
                            // and the sentence has 天 or 月. 天 is preferred when both appear.
                            if (!item1.Contains(unitValue, StringComparison.OrdinalIgnoreCase))
                            {
                                //不包含该单位（年、岁）时，需判断是否用天
                                if (!additionalList.Any(e => e == additional) || (!item1.Contains("天") && !item1.Contains("月")))
                                {
                                    continue;
                                }
                                else
                                {
                                    unitValue = (item1.Contains("天")) ? "天" : "月";
                                    //截取附属后面的内容
                                    slicingString = Regex.Replace(_commonHelper.SplitCentralSection(item1, additional, unitValue, StringComparison.OrdinalIgnoreCase), "[^0-9.]+", "");
                                    // The fallback number is converted to weeks before comparing.
                                    // For example, "21天" gives 21 / 7 = "3.0".
                                    slicingString = UnitConversionWeek(slicingString, unitValue);
                                }
                            }
                            else
                            {
                                slicingString = Regex.Replace(_commonHelper.SplitCentralSection(item1, additional, unitValue, StringComparison.OrdinalIgnoreCase), "[^0-9.]+", "");
                            }
                            // Both bounds are inclusive. With Zhi "28,37,周", a value of 32 passes
                            // and 38 does not.
                            if (slicingString.Length > 0 && Convert.ToDouble(aArray[0]) <= Convert.ToDouble(slicingString) && Convert.ToDouble(aArray[1]) >= Convert.ToDouble(slicingString))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            //附属的值为空 验证通过
            else
            {
                return true;
            }
        }
        else
        {
            //附属为空的情况 验证通过
            return true;
        }
        return false;
    }

    /// <summary>
    /// 转化成周
    /// </summary>
    /// <param name="value"></param>
    /// <param name="unit"></param>
    /// <returns></returns>
    public string UnitConversionWeek(string value, string unit)
    {
        // Converts to weeks with one decimal place: days ÷ 7, months × 4, years × 48. For example,
        // "10" with "天" gives "1.4". Empty input or an unknown unit returns "".
        string res = "";
        if (string.IsNullOrEmpty(value))
        {
            return res;
        }
        switch (unit)
        {
            case "天":
                res = (double.Parse(value) / 7).ToString("0.0");
                break;
            case "月":
                res = (double.Parse(value) * 4).ToString("0.0");
                break;
            case "年":
                res = (double.Parse(value) * 12 * 4).ToString("0.0");
                break;
        }
        return res;
    }
    #endregion

    #region isTypeSatisfied （类型满足性验证）
    /// <summary>
    /// 类型满足性验证
    /// </summary>
    /// <param name="item">测试数据</param>
    /// <param name="tempShortText">临时副本短文本</param>
    /// <param name="positiveTestData">临时阳性检验数据</param>
    /// <param name="negativeTestData">阴性检验数据</param>
    /// <param name="data"></param>
    /// <param name="tempEntry"></param>
    /// <returns></returns>
    public bool IsTypeSatisfied(Dis_TestData item, string tempShortText, List<TestDataDto> positiveTestData, List<TestDataDto> negativeTestData, TestDataDto data, string tempEntry)
    {
        // Returns true when the item is recorded as positive or as suspect/negative. As a side
        // effect, it adds data to the matching list if no entry with the same KEY_NO is already
        // there.
        var cacheList = _cacheHelper.GetValue<List<SymCacheDto>>(_cacheHelper.CacheSym);
        //缓存中的诊断疑似条件
        var fdbList = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheDis_Fdb);
        //一些特殊阴性判定
        var special = _cacheHelper.GetValue<List<string>>(_cacheHelper.CacheSpecialNegative);

        //处理类型的阳性/阴性(中间必须包含/)
        //包含该类型
        var tempTypes = item.Type.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)
            .Where(e => tempShortText.Contains(e, StringComparison.OrdinalIgnoreCase)).ToList();

        //验证不通过则 符合条件 为松链项类型
        if (tempTypes.Count == 0)
        {
            // None of the "/"-separated type words occur in the short text.
            return false;
        }
        //截取entry关键词后面的部分
        int entryIndex = tempShortText.IndexOf(tempEntry, StringComparison.OrdinalIgnoreCase);
        var textFromEntry = tempShortText[entryIndex..tempShortText.Length];
        // OriginalText runs from the entry up to the end of the first matched type after it, or
        // to the end of the text when every matched type stands before the entry.
        var tempType = tempTypes.FirstOrDefault(e => textFromEntry.Contains(e, StringComparison.OrdinalIgnoreCase));
        var tempOriginal = tempType == null ? textFromEntry : textFromEntry[..(textFromEntry.IndexOf(tempType, StringComparison.OrdinalIgnoreCase) + tempType.Length)];
        // OriginalText is written before any later check, so data carries it even when false is
        // returned.
        data.OriginalText = tempOriginal;

        // The later suspect-word checks see the text without "不正常", "不偏" and the entry keyword.
        var shortText = tempShortText.Replace("不正常", "").Replace("不偏", "");
        shortText = _commonHelper.SafeRegexReplace(shortText, tempEntry, "", RegexOptions.IgnoreCase);

        // Only items whose KEY_NO equals a cached symptom Id can pass. All others return false.
        if (cacheList.Any(e => e.Id == item.KEY_NO))
        {
            // && binds before ||. A name matching the special-negative list passes on its own.
            // Otherwise the type must be non-empty, contain no "阴性", and the text must hold no
            // suspect word.
            if (!string.IsNullOrEmpty(item.Type) && !item.Type.Contains("阴性") &&
                !fdbList.Any(e => shortText.Contains(e)) || special.Any(e => item.Name.Contains(e)))
            {
                // A duplicate KEY_NO is not added again, but the result is still true.
                if (!positiveTestData.Exists(e => e.KEY_NO == item.KEY_NO))
                {
                    positiveTestData.Add(data);
                }
                return true;
            }
            //疑似的添加到阴性类型中 黑小素（疑似与否都算阴性）
            if (fdbList.Any(e => shortText.Contains(e)) &&
                !negativeTestData.Exists(e => e.KEY_NO == item.KEY_NO))
            {
                // When the item is already in the negative list, this branch is skipped and the
                // method returns false.
                negativeTestData.Add(data);
                return true;
            }
        }

        return false;
    }
    #endregion

    #region IsAgeSatisfied (IsAgeSatisfied年龄符合性验证）
    /// <summary>
    ///  (IsAgeSatisfied年龄符合性验证）
    /// </summary>
    /// <param name="item">测试数据</param>
    /// <param name="age">患者年龄</param>
    /// <returns></returns>
    public bool IsAgeSatisfied(Dis_TestData item, string age)
    {
        //处理年龄条件
        if (!string.IsNullOrEmpty(item.Age))
        {
            //年龄值不为空
            //年龄值 前面是起始值 后面是结束值 第三位为单位 通过,分割为数组
            string[] aArray = item.Age.Split(',', StringSplitOptions.RemoveEmptyEntries);
            // Item.Age is "start,end,unit". An empty Age passes, and fewer than three parts fail.
            if (aArray.Length < 3)
            {
                return false;
            }
            // Only the leading number counts, and only in the range's unit: "3岁5月" gives 3 for 岁.
            string numberString = Regex.Match(age, @"^\s*(\d+)(?=" + Regex.Escape(aArray[2]) + ")").Groups[1].Value;
            //数据库年龄字段无值 或年龄内容超出范围
            if (numberString.Length == 0 || !age.Contains(aArray[2]) || Convert.ToInt32(numberString) < Convert.ToInt32(aArray[0]) || Convert.ToInt32(numberString) > Convert.ToInt32(aArray[1]))
            {
                // Both bounds are inclusive. With Age "18,60,岁", "45岁" passes, while "3月" yields
                // no number and fails.
                return false;
            }
        }
        return true;
    }

    #endregion

    #region GetValue（取得比较值）

    /// <summary>
    /// 处理数值
    /// </summary>
    /// <returns>
    /// 处理结果。
    /// 对于不同单位的处理规则如下：
    /// - 若 <paramref name="item"/> 的 Company 属性不为空：
    ///   - 若 <paramref name="tempShortText"/> 不包含 Company 或不包含 "10"，则返回空字符串。
    ///   - 若 <paramref name="tempShortText"/> 包含 Company，则尝试从相关部分提取数值并进行处理。
    ///   - 若 <paramref name="tempShortText"/> 包含 "×10" 且 Company 包含 "10^"，则尝试从特定部分提取数值。
    /// - 若 Company 为空，则提取并返回最后关键词之后剩余字符串中的数值部分。
    /// </returns>
    public string GetValueByUnit(Dis_TestData item, string tempShortText, string tempEntry, string tempShortArrayStr)
    {
        // With a Company unit, the number is read from the text around the entry and that unit, or
        // from a "×10" form. Without one, the first number within seven characters after the last
        // entry keyword is used. For example, "血糖:7.85mmol/L" with entry "血糖" gives "7.85".
        string between;
        string value = "";

        //单位不为空
        if (!string.IsNullOrEmpty(item.Company))
        {
            //单位的值
            var ct = item.Company;
            //有值且不包含c单位且不包含10 不符合
            if (!tempShortText.Contains(ct, StringComparison.OrdinalIgnoreCase) && !tempShortText.Contains("10"))
            {
                return "";
            }
            else
            {
                //有单位 c值
                if (tempShortText.Contains(ct, StringComparison.OrdinalIgnoreCase))
                {
                    // Every cached entry keyword is removed from the slice, so a number inside
                    // another test's name is not taken as the value.
                    var cacheList = _cacheHelper.GetValue<List<Dis_TestData>>(_cacheHelper.CacheDis_TestData);
                    var entryList = cacheList.Select(e => e.Entry).ToList();

                    //截取数值如：白细胞增多14.4×10^9/L，提取14.4
                    between = _commonHelper.SplitCentralSection(tempShortText, tempEntry, ct, StringComparison.OrdinalIgnoreCase);
                    entryList.ForEach(e =>
                    {
                        between = _commonHelper.SafeRegexReplace(between, e, "", RegexOptions.IgnoreCase);
                    });
                    // Splits on the ASCII colon only. A full-width colon is not treated as a
                    // ratio.
                    var valueArray = between.Split(':', StringSplitOptions.RemoveEmptyEntries);
                    if (valueArray.Length == 2)
                    {
                        //文本中包含数据形式 OO：xxxx 
                        string left = valueArray[0];
                        if (char.IsDigit(left[^1]) && char.IsDigit(valueArray[1][0]))
                        {
                            //D-二聚体 单位为mg/L 表达方式为 216:0.85
                            string le = ExtractNumber(valueArray[0]);
                            string re = ExtractNumber(valueArray[1]);
                            if (le.Length > 0 && re.Length > 0)
                            {
                                // Ratio form: "216:0.85" gives 216 / 0.85, about 254.12. The
                                // division is used only when digits stand on both sides of the
                                // colon.
                                value = (double.Parse(le) / double.Parse(re)).ToString();
                            }
                        }
                    }
                    if (value.Length == 0)
                    {
                        // Otherwise the first number in the slice is taken, such as 14.4 from
                        // "白细胞增多14.4".
                        value = ExtractNumber(between);
                    }
                }
                else if (tempShortText.Contains("×10"))
                {
                    if (ct.Contains("10^"))
                    {
                        //截取数据30、421组成304，截取10、11组成10
                        var tenStr = "";
                        int tenIndex = tempShortText.IndexOf("×10");
                        if (tempShortText.Length - tenIndex >= 3)
                            tenStr = Regex.Replace(tempShortText.Substring(tenIndex, 3), @"[^0-9]+", "");
                        else if (tempShortText.Length - tenIndex > 0)
                            tenStr = Regex.Replace(tempShortText.Substring(tenIndex, tempShortText.Length - tenIndex), @"[^0-9]+", "");

                        // The three characters read are "×10", so tenStr is always "10". This
                        // continues only when Company begins with "10".
                        if (tenStr != ct[..2])//排除 0.65×1609/L、6.3×10
                            return "";


                        //提取出检验项名称后面，检验项后面包含×10
                        //如：当前检验项D二聚体，提取出"123:5.63×10^9/L"
                        var ten = _commonHelper.SplitCentralSection(tempShortArrayStr, tempEntry, "×10", StringComparison.CurrentCulture);
                        //获取具体的值
                        MatchCollection digitMatches = Regex.Matches(ten, @"[0-9]+(\.[0-9]+)?");
                        if (digitMatches.Count > 0)
                            value = digitMatches[0].Value;
                    }
                }
            }
        }
        else
        {
            //当单位不存在取最后一个检验项目之后剩余的字符串的数值部分
            var valueStr = GetRemainingStringAfterLastKeyword(tempShortText, tempEntry);
            //截取前7位 避免下面的小数点筛选 因过长引起异常
            value = ExtractNumber(valueStr.Length > 7 ? valueStr[..7] : valueStr);
        }
        return value;
    }

    /// <summary>
    /// 过滤不是数值和小数点的字符串
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public string ExtractNumber(string input)
    {
        // Returns the first digit run with an optional fraction: "1.2.3" gives "1.2", "-3" gives
        // "3", and text without digits gives "".
        return Regex.Match(input, @"\d+(\.\d+)?").Value;
    }

    /// <summary>
    /// 转换为天
    /// </summary>
    /// <param name="value"></param>
    /// <param name="unit"></param>
    /// <returns></returns>
    public string UnitConversionDay(string value, string unit)
    {
        // Converts to days: weeks × 7, months × 30, years (岁) × 365. Expects a whole-number
        // string. Empty input or an unknown unit returns "".
        string res = "";
        if (string.IsNullOrEmpty(value))
        {
            return res;
        }
        switch (unit)
        {
            case "周":
                res = (int.Parse(value) * 7).ToString();
                break;
            case "月":
                res = (int.Parse(value) * 30).ToString();
                break;
            case "岁":
                res = (int.Parse(value) * 365).ToString();
                break;
        }
        return res;
    }


    /// <summary>
    /// 取得最后一个关键词后剩余的字符串
    /// </summary>
    /// <param name="str">所有关键词</param>
    /// <param name="word">主关键词（可能为目标词组，如：手术；可能包含该目标词组，如：诱因/病史与检查中未见明确诱因/既往患病</param>
    /// <returns>目标关键词后剩余的字符串</returns>
    public string GetRemainingStringAfterLastKeyword(string str, string word)
    {
        // Each "/"-separated keyword is located by its first occurrence, ignoring case. The one
        // found furthest right wins, and on a tie the later keyword in the list wins.
        string[] keywords = word.Split('/', StringSplitOptions.None);
        int lastIndex = -1;
        string lastKeyword = "";
        foreach (string keyword in keywords)
        {
            int index = str.IndexOf(keyword, StringComparison.OrdinalIgnoreCase);
            if (index != -1 && index >= lastIndex)
            {
                lastIndex = index;
                lastKeyword = keyword;
            }
        }
        if (lastIndex != -1)
        {
            int startIndexAfterLastKeyword = lastIndex + lastKeyword.Length;
            // When the winning keyword ends the string, "" is returned. For example,
            // "病史与检查中未见明确诱因" with "诱因/病史" picks 诱因 at index 10, which ends at the last character.
            if (startIndexAfterLastKeyword < str.Length)
            {
                return str.Substring(startIndexAfterLastKeyword);
            }
        }
        // Also reached when no keyword is found.
        return "";
    }
    #endregion

}
