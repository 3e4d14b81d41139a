namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 体征关联同义词
    /// </summary>
    public class SymToSyn
    {
    }
}
