namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    public class SymModel
    {
        /// <summary>
        /// Name, IsClassify and Gender get explicit defaults here. SymType stays null, while
        /// CrisisTips and OriginalText default to empty strings.
        /// </summary>
        public SymModel()
        {
            Name = "";
            IsClassify = false;
            Gender = 0;
        }

        /// <summary>
        /// 主键ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 症状名词
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否是分类
        /// </summary>
        public bool IsClassify { get; set; }

        /// <summary>
        /// 疾病性别 0全部，1男，2女
        /// </summary>
        public int Gender { get; set; }

        /// <summary>
        /// 1症状，2体征，3检查，4客观资料
        /// </summary>
        public int DerivedType { get; set; }

        /// <summary>
        /// 需要排除的症状类型
        /// </summary>
        public string SymType { get; set; }

        public string CrisisTips { get; set; } = "";

        public string OriginalText { get; set; } = "";

    }
}
