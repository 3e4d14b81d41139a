/*
 * Data record for an analysis item: id, CName, a classify flag and an integer IsPregnancy, with no
 * Gender.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 分析项
    /// </summary>
    public class Ana
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int IsPregnancy { get; set; }
    }
}
