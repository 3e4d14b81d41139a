/*
 * Data record for a discharge order: id, CName, a classify flag, and integer Gender and
 * IsPregnancy codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 出院医嘱
    /// </summary>
    public class Pre
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
