namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    /// <summary>
    /// Like SynonymsDetailsCacheDto but with a centre part as well and no SpecialTag.
    /// </summary>
    public class SynonymsDetails_ThreeCacheDto
    {
        public SynonymsDetails_ThreeCacheDto()
        {

        }
        /// <summary>
        /// 表名
        /// </summary>
        public string TblName { get; set; }
        /// <summary>
        /// 表ID
        /// </summary>
        public int TblId { get; set; }
        /// <summary>
        /// 标准表名
        /// </summary>
        public string TblCName { get; set; }

        /// <summary>
        /// 同义词前缀(目标字符串，会替换同义词)，对于目标字符做匹配替换的需要
        /// </summary>
        public string SynonymsFrontStr { get; set; }

        /// <summary>
        /// 同义词中部(目标字符串，会替换同义词)，对于目标字符做匹配替换的需要
        /// </summary>
        public string SynonymsCentreStr { get; set; }

        /// <summary>
        /// 同义词后面Str(目标字符串，会替换同义词)，对于目标字符做匹配替换的需要
        /// </summary>
        public string SynonymsLaterStr { get; set; }
    }
}
