/*
 * Data record for a food ingredient: id, CName, a classify flag, and integer Gender and
 * IsPregnancy codes.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 食物原料
    /// </summary>
    public class Foo
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int IsPregnancy { get; set; }
    }
}
