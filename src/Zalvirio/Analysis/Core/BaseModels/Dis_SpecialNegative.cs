/*
 * Holds one special negative term in its only field, Name.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 特殊阴性
    /// </summary>
    public class Dis_SpecialNegative
    {
        public string Name { get; set; }
    }
}
