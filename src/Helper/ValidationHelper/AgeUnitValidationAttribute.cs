/*
 * Accepts an age written as a number before 岁, 月 or 天, or as 岁月天, 岁月 or 月天 in that order, with
 * years 1–200, months 1–12 and days 1–31. Null input, text with no unit, and 岁 with 天 but no 月 all
 * fail. A number that does not parse makes int.Parse throw, and the catch turns that into false.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalvirio.Analysis.Application.Helper.ValidationHelper
{
    /// <summary>
    /// 年龄字段单位校验
    /// </summary>
    public class AgeUnitValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// 年龄单位
        /// </summary>
        private readonly List<string> _ageUnit = new List<string> { "岁", "月", "天" };
        /// <summary>
        /// Builds the message from the member name and the unit list joined with commas, giving
        /// "岁,月,天".
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            return string.Format(name + " 年龄值部分必须在1~200，单位只能为 " + string.Join(",", _ageUnit) + "！");
        }

        public override bool IsValid(object value)
        {
            // Null fails here, so a missing value is rejected by this attribute itself.
            if (value == null)
            {
                return false;
            }

            string strValue = value.ToString();
            try
            {
                if (strValue.Contains("岁") && strValue.Contains("月") && strValue.Contains("天"))
                {
                    // Example "3岁2月10天": the year is the text before 岁 ("3"), the month lies
                    // between 岁 and 月 ("2"), the day between 月 and 天 ("10"); all are in range, so
                    // it passes.
                    int age = int.Parse(strValue.Substring(0, strValue.IndexOf("岁")));
                    int ageMonth = int.Parse(strValue.Substring(strValue.IndexOf("岁") + 1, strValue.IndexOf("月") - strValue.IndexOf("岁") - 1));
                    int ageDay = int.Parse(strValue.Substring(strValue.IndexOf("月") + 1, strValue.IndexOf("天") - strValue.IndexOf("月") - 1));
                    // Zero in any part fails, so "2岁0月" is rejected even though the year is valid.
                    if (ageMonth > 12 || age > 200 || ageDay > 31 || ageDay <= 0 || ageMonth <= 0 || age <= 0)
                    {
                        return false;
                    }
                }
                else if (strValue.Contains("岁") && strValue.Contains("月"))
                {
                    int age = int.Parse(strValue.Substring(0, strValue.IndexOf("岁")));
                    int ageMonth = int.Parse(strValue.Substring(strValue.IndexOf("岁") + 1, strValue.IndexOf("月") - strValue.IndexOf("岁") - 1));
                    if (ageMonth > 12 || age > 200 || ageMonth <= 0 || age <= 0)
                    {
                        return false;
                    }
                }
                else if (strValue.Contains("月") && strValue.Contains("天"))
                {
                    // With no 岁, IndexOf returns -1, so the start is 0 and the length is
                    // IndexOf("月"): "6月15天" reads "6" as months and "15" as days.
                    int ageMonth = int.Parse(strValue.Substring(strValue.IndexOf("岁") + 1, strValue.IndexOf("月") - strValue.IndexOf("岁") - 1));
                    int ageDay = int.Parse(strValue.Substring(strValue.IndexOf("月") + 1, strValue.IndexOf("天") - strValue.IndexOf("月") - 1));
                    if (ageMonth > 12 || ageDay > 31 || ageDay <= 0 || ageMonth <= 0)
                    {
                        return false;
                    }
                }
                else if (strValue.Contains("岁") && !strValue.Contains("月") && !strValue.Contains("天"))
                {
                    int age = int.Parse(strValue.Substring(0, strValue.IndexOf("岁")));
                    if (age > 200 || age <= 0)
                    {
                        return false;
                    }
                }
                else if (!strValue.Contains("岁") && strValue.Contains("月") && !strValue.Contains("天"))
                {
                    int ageMonth = int.Parse(strValue.Substring(0, strValue.IndexOf("月")));
                    if (ageMonth > 12 || ageMonth <= 0)
                    {
                        return false;
                    }
                }
                else if (!strValue.Contains("岁") && !strValue.Contains("月") && strValue.Contains("天"))
                {
                    int ageDay = int.Parse(strValue.Substring(0, strValue.IndexOf("天")));
                    if (ageDay > 31 || ageDay <= 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
    }
}
