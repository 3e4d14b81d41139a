namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 药物史
    /// </summary>
    public class NLP_MedicationHistory
    {
    }
}
