using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 分析各表入口
/// </summary>
public class AnalysisAllTableEntriesResponse
{
    #region CZSy_心身同调

    /// <summary>
    /// 主诉症状
    /// </summary>
    public List<AnalysisTableDto> ChiefComplaintSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 现病史症状
    /// </summary>
    public List<AnalysisTableDto> NowIllHistorySym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 中医主诉症状
    /// </summary>
    public List<AnalysisTableDto> ChineseChiefComplaintSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史症状
    /// </summary>
    public List<AnalysisTableDto> HistorySym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史症状
    /// </summary>
    public List<AnalysisTableDto> PreviousHistorySym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 生命体征症状
    /// </summary>
    public List<AnalysisTableDto> VitalSignsSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 健康体检症状
    /// </summary>
    public List<AnalysisTableDto> HealthCheckupSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 辅助检查症状
    /// </summary>
    public List<AnalysisTableDto> AuxiliaryExaminationSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 临床检查症状
    /// </summary>
    public List<AnalysisTableDto> ClinicalExaminationSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 中医症状
    /// </summary>
    public List<AnalysisTableDto> TCMSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 舌诊症状
    /// </summary>
    public List<AnalysisTableDto> TongueDiagnosisSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 脉诊症状
    /// </summary>
    public List<AnalysisTableDto> PulseDiagnosisSym { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 中医体质症状
    /// </summary>
    public List<AnalysisTableDto> TCMConstitutionSym { get; set; } = new List<AnalysisTableDto>();

    #endregion  CZSy_心身同调

    #region CZylsfk_医理事法库

    /// <summary>
    /// 现病史可能疾病
    /// </summary>
    public List<AnalysisTableDto> DiagnosisIll { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveChk { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveDru { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 辅助检查
    /// </summary>
    public List<AnalysisTableDto> PositiveFmu { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveHer { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 实验室检查
    /// </summary>
    public List<AnalysisTableDto> PositiveLab { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 理化检查
    /// </summary>
    public List<AnalysisTableDto> PositiveMed { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveWop { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositivePre { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveSyn { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveSnf { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史疾病
    /// </summary>
    public List<AnalysisTableDto> PositiveTre { get; set; } = new List<AnalysisTableDto>();

    #endregion CZylsfk_医理事法库

    #region CZJg_中医诘疑

    /// <summary>
    /// 现病史中西医辩证
    /// </summary>
    public List<AnalysisTableDto> NowPositiveIll { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 现病史中医治则治法
    /// </summary>
    public List<AnalysisTableDto> NowPositiveWop { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 现病史中西药
    /// </summary>
    public List<AnalysisTableDto> NowPositiveLab { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 现病史西医治疗
    /// </summary>
    public List<AnalysisTableDto> NowPositiveChk { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 现病史中药
    /// </summary>
    public List<AnalysisTableDto> NowPositiveDru { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史中西医辩证
    /// </summary>
    public List<AnalysisTableDto> PastPositiveIll { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史中医治则治法
    /// </summary>
    public List<AnalysisTableDto> PastPositiveWop { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史中西药
    /// </summary>
    public List<AnalysisTableDto> PastPositiveLab { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史西医治疗
    /// </summary>
    public List<AnalysisTableDto> PastPositiveChk { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 既往史中药
    /// </summary>
    public List<AnalysisTableDto> PastPositiveDru { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史中西医辩证
    /// </summary>
    public List<AnalysisTableDto> HistoryPositiveIll { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史中医治则治法
    /// </summary>
    public List<AnalysisTableDto> HistoryPositiveWop { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史中西药
    /// </summary>
    public List<AnalysisTableDto> HistoryPositiveLab { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史西医治疗
    /// </summary>
    public List<AnalysisTableDto> HistoryPositiveChk { get; set; } = new List<AnalysisTableDto>();

    /// <summary>
    /// 病史中药
    /// </summary>
    public List<AnalysisTableDto> HistoryPositiveDru { get; set; } = new List<AnalysisTableDto>();

    #endregion  CZJg_中医诘疑
}
