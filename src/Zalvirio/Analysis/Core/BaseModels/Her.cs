/*
 * Data record for a Chinese herb: the common id, CName, classify, Gender and IsPregnancy fields,
 * plus HerType, MinDosage, MaxDosage and DefaultDosage as doubles, and DosageUnit text. These are
 * plain settable properties with no checks.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 中草药
    /// </summary>
    public class Her
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
        public string HerType { get; set; }
        public double MaxDosage { get; set; }
        public double MinDosage { get; set; }
        public string DosageUnit { get; set; }
        public double DefaultDosage { get; set; }
    }
}
