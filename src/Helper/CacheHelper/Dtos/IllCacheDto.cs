/*
 * Holds one record with an ICD code, name, gender and pregnancy codes, an age window, a TWType
 * code, an IllType string and a Forbid flag; the constructor fills every field but Id, so a
 * freshly built instance has no null strings.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class IllCacheDto
    {
        public IllCacheDto()
        {
            ICD = "";
            Name = "";
            IsClassify = false;
            Gender = 0;
            IsPregnancy = 0;
            MinAge = 0;
            // MinAge 0 and MaxAge 72000 give a wide default window; on the scale of the 70*360
            // example below, 72000 is 200*360.
            MaxAge = 72000;
            TWType = 0;
            // IllType starts as the string "0" rather than null, so string checks on a new
            // instance do not meet a null.
            IllType = "0";
            Forbid = false;
        }
        public int Id { get; set; }

        public string ICD { get; set; }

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
        /// 适应年龄：最小值
        /// </summary>
        public int MinAge { get; set; }

        /// <summary>
        /// 适应年龄：最大值，比如可传入：70*360 = 25200 
        /// </summary>
        public int MaxAge { get; set; }

        /// <summary>
        /// 中西药门诊住院类型：
        /// 0无，1西药门诊，2西药住院，3中药门诊，4中药住院，5中西药门诊，6中西药住院，7西药门诊&住院，8中药门诊&住院，9中西药门诊&住院
        /// </summary>
        public int TWType { get; set; }

        /// <summary>
        /// 诊断类型：W门诊 Z住院
        /// </summary>
        public string IllType { get; set; }

        /// <summary>
        /// 不予推荐标
        /// </summary>
        public bool Forbid { get; set; }

    }
}
