/*
 * Carries a single name, FDName, with no id or other field.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 完整云肺备份
    /// </summary>
    public class Dis_Fdb
    {
        public string FDName { get; set; }
    }
}
