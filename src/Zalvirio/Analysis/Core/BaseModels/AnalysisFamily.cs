namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 病因
    /// </summary>
    public class AnalysisFamily
    {
    }
}
