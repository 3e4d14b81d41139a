namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
    /// <summary>
    /// One illness entry. Gender uses the same coding as SymModel: 0 for all, 1 for male, 2 for
    /// female.
    /// </summary>
    public class IllModel
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 疾病名称
        /// </summary>
        public string Name { get; set; }

        public int TWType { get; set; }

        /// <summary>
        /// 性别 0全部 1男 2女
        /// </summary>
        public int Gender { get; set; }
    }
}
