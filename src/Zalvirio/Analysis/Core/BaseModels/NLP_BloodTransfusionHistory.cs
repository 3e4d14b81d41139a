namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 输血史
    /// </summary>
    public class NLP_BloodTransfusionHistory
    {
    }
}
