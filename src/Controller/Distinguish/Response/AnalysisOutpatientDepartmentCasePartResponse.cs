/*
 * Holds an outpatient case's symptoms in three lists: negative, positive in the past, and positive
 * at present.
 */
using Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.Response;

public class AnalysisOutpatientDepartmentCasePartResponse
{
    /// <summary>
    /// Starts all three lists empty, so callers can add items without null checks.
    /// </summary>
    public AnalysisOutpatientDepartmentCasePartResponse() {
        NegativeSym = new List<SymDto>();
        PositiveSymPast = new List<SymDto>();
        PositiveSymPresent = new List<SymDto>();
    }

    public List<SymDto> NegativeSym { get; set; }

    public List<SymDto> PositiveSymPast { get; set; }

    public List<SymDto> PositiveSymPresent { get; set; }
}
