/*
 * Synonym metadata tied to TblName and TblId, with TblCName, two strings SynonymsFrontStr and
 * SynonymsLaterStr, and an integer SpecialTag.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 同义词元数据
    /// </summary>
    public class SynonymsDetails
    {
        public string TblName { get; set; }
        public int TblId { get; set; }
        public string TblCName { get; set; }
        public string SynonymsFrontStr { get; set; }
        public string SynonymsLaterStr { get; set; }
        public int SpecialTag { get; set; }
    }
}
