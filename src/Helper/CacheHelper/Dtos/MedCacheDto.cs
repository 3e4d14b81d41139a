/*
 * Holds an Id, Name, classify flag, int gender code and a MedType string, without the pregnancy
 * code the sibling records carry; both strings start null.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class MedCacheDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsClassify { get; set; }

        /// <summary>
        /// 对应性别：0通用，1男，2女
        /// </summary>
        public int Gender { get; set; }

        /// <summary>
        /// 药品类型：C中成药、H化学药品、S生物制品
        /// </summary>
        public string MedType { get; set; }
    }
}
