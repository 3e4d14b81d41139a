/*
 * Shared case-insensitive matching settings: ordinal ignore-case string comparison and ignore-case
 * regular expressions.
 */
using System;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Helper.Consts
{
    public static class DistinguishConsts
    {
        public const StringComparison ComparisonType    = StringComparison.OrdinalIgnoreCase;
        public const RegexOptions RegexOption           = RegexOptions.IgnoreCase;
    }
}
