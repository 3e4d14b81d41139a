namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 体征关联疾病
    /// </summary>
    public class SymToIll
    {
    }
}
