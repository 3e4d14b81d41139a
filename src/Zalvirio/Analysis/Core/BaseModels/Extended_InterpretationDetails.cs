namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 推荐数据-指标多值拓展
    /// </summary>
    public class Extended_InterpretationDetails
    {
    }
}
