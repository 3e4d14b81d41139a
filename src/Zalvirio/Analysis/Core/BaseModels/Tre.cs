/*
 * Data record for a treatment: id, CName, a classify flag, and integer Gender and IsPregnancy
 * codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 处置
    /// </summary>
    public class Tre
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
