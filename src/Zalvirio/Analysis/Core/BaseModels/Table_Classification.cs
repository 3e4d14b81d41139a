namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 表分类
    /// </summary>
    public class Table_Classification
    {
    }
}
