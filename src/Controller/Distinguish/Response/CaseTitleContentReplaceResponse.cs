namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 病例标题内容替换返回
/// </summary>
public class CaseTitleContentReplaceResponse
{
    /// <summary>
    /// 重新返回的病历文本
    /// </summary>
    public string NewCaseText { get; set; } = "";
}
