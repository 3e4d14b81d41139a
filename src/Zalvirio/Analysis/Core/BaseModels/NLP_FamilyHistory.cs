namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 家族史
    /// </summary>
    public class NLP_FamilyHistory
    {
    }
}
