/*
 * One sign from test data: a nullable KEY_NO plus its Name and Entry text.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 检测数据中的体征
    /// </summary>
    public class Dis_TestData
    {
        public int? KEY_NO { get; set; }
        public string Name { get; set; }
        public string Entry { get; set; }
    }
}
