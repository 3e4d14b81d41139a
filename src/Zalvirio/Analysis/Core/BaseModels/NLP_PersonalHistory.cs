namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 个人史
    /// </summary>
    public class NLP_PersonalHistory
    {
    }
}
