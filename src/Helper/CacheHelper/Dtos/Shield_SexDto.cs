/*
 * Holds tab, KEY_NO, CVOCABLE and a nullable SexMark whose null stays distinct from 0; the
 * constructor sets nothing.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class Shield_SexDto
    {
        public Shield_SexDto() 
        {
        }
        public string tab { get; set; }
        public int KEY_NO { get; set; } 
        public string CVOCABLE {  get; set; }
        public int? SexMark { get; set; }

    }
}
