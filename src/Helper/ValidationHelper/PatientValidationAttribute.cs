/*
 * Validates an optional numeric field: empty or null passes, otherwise the text must be a plain
 * signed integer or decimal strictly between start and end.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace Zalvirio.Analysis.Application.Helper.ValidationHelper
{
    public class PatientValidationAttribute : ValidationAttribute
    {
        private readonly double _start;
        private readonly double _end;
        private readonly string _description;
        public PatientValidationAttribute(double start, double end, string description = "")
        {
            this._start = start;
            this._end = end;
            this._description = description;
        }
        public override string FormatErrorMessage(string name)
        {
            return string.Format($"{name} {_description}必须为纯数字且值在{_start}-{_end}之间！");
        }
        public override bool IsValid(object value)
        {
            if (string.IsNullOrEmpty(value?.ToString()))
            {
                return true;
            }
            // Accepts forms like "-12" and "3.5"; "+1", ".5" and "1e3" fail.
            var regex = new Regex("^-?\\d+$|^(-?\\d+)(\\.\\d+)?$");
            if (!regex.IsMatch(value.ToString()))
            {
                return false;
            }
            // Both bounds are exclusive: with 0 and 100, "0" and "100" fail while "0.5" passes.
            if (double.Parse(value.ToString()) > _start && double.Parse(value.ToString()) < _end)
            {
                return true;
            }
            return false;
        }
    }
}
