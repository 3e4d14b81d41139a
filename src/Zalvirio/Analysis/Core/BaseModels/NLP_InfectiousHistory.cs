namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 传染史
    /// </summary>
    public class NLP_InfectiousHistory
    {
    }
}
