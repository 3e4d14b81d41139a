namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 既往手术受伤史
    /// </summary>
    public class NLP_SurgicalTraumaHistory
    {
    }
}
