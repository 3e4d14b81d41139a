/*
 * Holds an Id, Name, classify flag and an int pregnancy code, with no Gender field; Name stays
 * null until it is set.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class AnaCacheDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsClassify { get; set; }

        /// <summary>
        /// 是否妊娠：0例外，1重要
        /// </summary>
        public int IsPregnancy { get; set; }
    }
}
