/*
 * Pairs a table name and an integer TblId with a TblCName string; the empty constructor sets
 * nothing, so both strings start null and TblId starts at 0.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class SynonymsCacheDto
    {
        public SynonymsCacheDto()
        {

        }

        /// <summary>
        /// 表名：ill（诊断），abdDiseases（疾病），clinicSign（症状）
        /// </summary>
        public string TblName { get; set; }

        /// <summary>
        /// 表ID，比如诊断ID
        /// </summary>
        public int TblId { get; set; }

        /// <summary>
        /// 标准表名
        /// </summary>
        public string TblCName { get; set; }
    }
}
