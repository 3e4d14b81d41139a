/*
 * Holds an Id, Name, classify flag, gender code, an int DerivedType code and a SymType string,
 * with a constructor that presets only some of them.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    public class SymCacheDto
    {
        /// <summary>
        /// Name starts as an empty string rather than null, while SymType stays null and
        /// DerivedType and Id stay at 0.
        /// </summary>
        public SymCacheDto() {
            Name = "";
            IsClassify = false;
            Gender = 0;
        }
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsClassify { get; set; }

        /// <summary>
        /// 对应性别：0通用，1男，2女
        /// </summary>
        public int Gender { get; set; }

        /// <summary>
        /// 衍生疾病类型：0-未知语义，1-实体DOID:4，2-过程PATO:0000001，3-挑战性概念MONDO:0000001，4-疾病相关，5-医学档案概念，6-系统属性RXNORM:V-SENSITIVE
        /// </summary>
        public int DerivedType { get; set; }

        /// <summary>
        /// 症状类型
        /// </summary>
        public string SymType { get; set; }

    }
}
