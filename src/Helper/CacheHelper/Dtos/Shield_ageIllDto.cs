/*
 * Holds KEY_NO, tab, CVOCABLE, company and two nullable ints, age and ages; the empty constructor
 * leaves the strings null and both ints null, so a missing value never reads as 0.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class Shield_ageIllDto
    {
        public Shield_ageIllDto()
        {

        }

        public int KEY_NO 
        { 
            get; 
            set; 
        }
        public string tab
        {
            get;
            set;
        }
        public string CVOCABLE
        {
            get;
            set;
        }
        public int? age
        {
            get;
            set;
        }
        public int? ages
        {
            get;
            set;
        }
        public string company
        {
            get;
            set;
        }
    }
}
