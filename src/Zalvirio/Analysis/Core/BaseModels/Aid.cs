/*
 * Data record for an auxiliary check: id, CName, a classify flag, integer Gender and IsPregnancy
 * codes, and AidType text.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 辅助检查
    /// </summary>
    public class Aid
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
        public string AidType { get; set; }
    }
}
