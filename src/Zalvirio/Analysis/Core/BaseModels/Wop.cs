/*
 * Data record for a treatment method: id, CName, a classify flag, and integer Gender and
 * IsPregnancy codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 西医中医疗方法
    /// </summary>
    public class Wop
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
