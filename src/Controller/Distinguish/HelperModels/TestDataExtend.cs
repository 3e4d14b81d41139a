/*
 * Extends Dis_TestData with one extra property holding the original text, which defaults to empty.
 */
using Zalvirio.Analysis.Core.BaseModels;

namespace Zalvirio.Analysis.Application.Controller.Distinguish.HelperModels
{
	public class TestDataExtend : Dis_TestData
	{
        /// <summary>
        /// 原始文本
        /// </summary>
        public string OriginalText { get; set; } = "";
    }
}
