namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

/// <summary>
/// 用于检查指标是否重复
/// </summary>
public class VitalSignIsInspectRepeatResponse
{
    /// <summary>
    /// RepeatList starts empty; a response with no repeats still serializes an empty list rather
    /// than null.
    /// </summary>
    public VitalSignIsInspectRepeatResponse() {
        RepeatList = new List<VitalSignIsInspectRepeatResponseSon>();
    }

    /// <summary>
    /// 指标名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 重复的列表
    /// </summary>
    public List<VitalSignIsInspectRepeatResponseSon> RepeatList { get; set; }
}

/// <summary>
/// One occurrence of a repeated indicator: the title it appeared under, the matched text and the
/// full source sentence.
/// </summary>
public class VitalSignIsInspectRepeatResponseSon
{
    /// <summary>
    /// 标题名称
    /// </summary>
    public string TitleName { get; set; }

    /// <summary>
    /// 重复的原始文字
    /// </summary>
    public string CaseText { get; set; }

    /// <summary>
    /// 原文句子
    /// </summary>
    public string OriginalSentence { get; set; }
}
