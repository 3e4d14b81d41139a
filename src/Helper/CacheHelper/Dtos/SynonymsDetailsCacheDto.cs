namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    /// <summary>
    /// One synonym matching entry. The front and later strings are the targets that SpecialTag
    /// selects how to match.
    /// </summary>
    public class SynonymsDetailsCacheDto
    {
        public SynonymsDetailsCacheDto()
        {

        }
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
        /// 同义词后面Str(目标字符串，会替换同义词)，对于目标字符做匹配替换的需要
        /// </summary>
        public string SynonymsLaterStr { get; set; }

        /// <summary>
        /// 特殊标志， 0-普通匹配，1-前缀，2-后缀，3-精准匹配
        /// </summary>
        public int SpecialTag { get; set; } = 0;

        public string TblName { get; set; }
    }
}
