using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 用于象素门诊分析
/// </summary>
public class AnalysisClinicCaseResponse
{
    /// <summary>
    /// 阳性症状
    /// </summary>
    public List<SymDto> PositiveSym { get; set; }

    /// <summary>
    /// 阴性症状
    /// </summary>
    public List<SymDto> NegativeSym { get; set; }

    /// <summary>
    /// 辩证疾病
    /// </summary>
    public List<IllDto> IllConstitution { get; set; }

    /// <summary>
    /// 用于提示无分析结果的文本列表  
    /// 该列表支持同时包含多种情况，例如：  
    /// - 未获取到阳性症状  
    /// - 未获取到阴性症状  
    /// - 未辩证出阳证疾病  
    /// - 未辩证出阴证疾病等  
    /// </summary>
    public List<string> NoResultTextList { get; set; }

    /// <summary>
    /// 给卡片用的
    /// </summary>
    public string TipsText { get; set; }

    /// <summary>
    /// 理算冲突的提示
    /// </summary>
    public string ConflictTipsText { get; set; } = "";
}
