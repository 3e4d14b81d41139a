using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Core.BaseModels;

namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    /// <summary>
    /// 自定义缓存操作类
    /// </summary>
    public interface ICustomCacheHelperExtender
    {
        /// <summary>
        /// 数据项详情顺序
        /// </summary>
        void DataPositionReplace(List<SynonymsDetailsCacheDto> list);

        /// <summary>
        /// 数据项详情顺序 - 病例
        /// </summary>
        void DataPositionReplace(List<Dis_TestData> list);

        /// <summary>
        /// 根据树id，获取子树列表
        /// </summary>
        List<int> GetChildListByTblId(int tblId, string tblName);
    }
}
