namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 疾病史
    /// </summary>
    public class NLP_DiseaseHistory
    {
    }
}
