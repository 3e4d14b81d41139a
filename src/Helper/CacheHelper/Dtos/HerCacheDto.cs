namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    /// <summary>
    /// Herb record with dosage limits. A limit of 0 means no limit, so any check must test for 0
    /// before comparing a dose.
    /// </summary>
    public class HerCacheDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsClassify { get; set; }

        /// <summary>
        /// 对应性别：0通用，1男，2女
        /// </summary>
        public int Gender { get; set; }

        /// <summary>
        /// 是否妊娠：0例外，1重要
        /// </summary>
        public int IsPregnancy { get; set; }

        /// <summary>
        /// 草药类型， M：毒性；C：解毒剂；P：炮制品；H：含有毒药
        /// </summary>
        public string HerType { get; set; }

        /// <summary>
        /// 最大剂量，无限制的为0
        /// </summary>
        public double MaxDosage { get; set; }

        /// <summary>
        ///  最小剂量，无限制的为0
        /// </summary>
        public double MinDosage { get; set; }
        /// <summary>
        /// 剂量单位
        /// </summary>
        public string DosageUnit { get; set; }

        /// <summary>
        /// 默认剂量
        /// </summary>
        public double DefaultDosage { get; set; }
    }
}
