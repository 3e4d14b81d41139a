/*
 * Holds an Id, Name, classify flag and int gender and pregnancy codes, with no logic; values
 * outside the documented codes are stored as given, and Name starts null.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class FmuCacheDto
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
    }
}
