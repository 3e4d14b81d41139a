/*
 * Holds one special word by its Pycodebf value alone, with no id.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 疾病典中特定名词
    /// </summary>
    public class Dis_SpecialWord
    {
        public string Pycodebf { get; set; }
    }
}
