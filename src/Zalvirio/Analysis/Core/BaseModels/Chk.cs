/*
 * Data record for a check: id, CName, a classify flag, and integer Gender and IsPregnancy codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 检查
    /// </summary>
    public class Chk
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
