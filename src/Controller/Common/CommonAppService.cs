namespace Zalvirio.Analysis.Application.Controller.Common;

/// <summary>
/// 公共模块接口
/// </summary>
[ApiDescriptionSettings("公共模块@2")]
public class CommonAppService : IDynamicApiController
{
}
