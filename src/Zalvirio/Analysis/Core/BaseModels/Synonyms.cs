/*
 * Ties a synonym Id to the row given by TblName and TblId, along with its TblCName text.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 同义词
    /// </summary>
    public class Synonyms
    {
        public int Id { get; set; }
        public string TblName { get; set; }
        public int TblId { get; set; }
        public string TblCName { get; set; }
    }
}
