namespace Zalvirio.Analysis.Application.Controller.Distinguish;

/// <summary>
/// 文本分析模块
/// </summary>
[ApiDescriptionSettings("文本分析模块@3")]
public class DistinguishAppService : IDynamicApiController
{
}
