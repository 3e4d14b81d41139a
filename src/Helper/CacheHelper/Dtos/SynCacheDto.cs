/*
 * Holds an Id, the synonym Name, classify flag, gender and pregnancy codes, and a SynType string
 * whose values nothing here restricts; both strings start null.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class SynCacheDto
    {
        public int Id { get; set; }

        /// <summary>
        /// 具体同义词
        /// </summary>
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

        public string SynType { get; set; }
    }
}
