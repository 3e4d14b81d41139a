/*
 * Like SynonymsDetails but with a third string, SynonymsCentreStr, declared between the front and
 * later strings, and with no SpecialTag.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 特征同义词扩展三
    /// </summary>
    public class SynonymsDetails_Three
    {
        public string TblName { get; set; }
        public int TblId { get; set; }
        public string TblCName { get; set; }
        public string SynonymsFrontStr { get; set; }
        public string SynonymsCentreStr { get; set; }
        public string SynonymsLaterStr { get; set; }
    }
}
