/*
 * Pairs a case's text with its patient details; both start as new objects, so a fresh response
 * never holds null.
 */
using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 病例标题内容抽取返回
/// </summary>
public class CaseTitleContentExtractionResponse
{
    /// <summary>
    /// PatientInfo gets its instance from its own initializer, which runs before this body.
    /// </summary>
    public CaseTitleContentExtractionResponse() {
        RecordText = new CaseTextDto();
    }

    /// <summary>
    /// 病历文本
    /// </summary>
    public CaseTextDto RecordText { get; set; }

    /// <summary>
    /// 病人信息
    /// </summary>
    public PatientInfoDto PatientInfo { get; set; } = new PatientInfoDto();
}
