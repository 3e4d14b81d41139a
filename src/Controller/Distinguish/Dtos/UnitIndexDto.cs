/*
 * Plain data holder pairing a unit's name with an integer index.
 */
namespace Zalvirio.Analysis.Application.Controller.Distinguish.Dtos;

public class UnitIndexDto
{
    /// <summary>
    /// 单位名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Any int value is accepted here, since nothing checks its range.
    /// </summary>
    public int Index { get; set; }
}
