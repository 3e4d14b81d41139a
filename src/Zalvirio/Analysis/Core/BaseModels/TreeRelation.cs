/*
 * Relation row: an Id, the row given by TblName and TblId, and two integers, Left and Right.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 父子关系
    /// </summary>
    public class TreeRelation
    {
        public int Id { get; set; }
        public string TblName { get; set; }
        public int TblId { get; set; }
        public int Left { get; set; }
        public int Right { get; set; }
    }
}
