/*
 * Data record for a disease: the common id, CName, classify, Gender and IsPregnancy fields, plus
 * ICD and IllType text, a Forbid flag, integer MinAge and MaxAge, and an integer TWType.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 疾病
    /// </summary>
    public class Ill
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
        public string ICD { get; set; }
        public string IllType { get; set; }
        public bool Forbid { get; set; }
        public int MinAge { get; set; }
        public int MaxAge { get; set; }
        public int TWType { get; set; }
    }
}
