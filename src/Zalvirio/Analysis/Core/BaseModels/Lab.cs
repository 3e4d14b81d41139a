/*
 * Data record for a lab test: id, CName, a classify flag, and integer Gender and IsPregnancy
 * codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 化验
    /// </summary>
    public class Lab
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
