namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 过敏史
    /// </summary>
    public class NLP_AllergicHistory
    {
    }
}
