using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 病例标题内容拼接返回
/// </summary>
public class CaseTitleContentJoinResponse
{
    /// <summary>
    /// 病历文本
    /// </summary>
    public string CaseText { get; set; } = "";

    /// <summary>
    /// 病人信息
    /// </summary>
    public PatientInfoDto PatientInfo { get; set; } = new PatientInfoDto();
}
