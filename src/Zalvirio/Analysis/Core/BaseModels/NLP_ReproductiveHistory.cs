namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 月经及生育史
    /// </summary>
    public class NLP_ReproductiveHistory
    {
    }
}
