/*
 * Reorders cached synonym lists in place and reads descendant ids from a nested-set tree table.
 * Every reordering is built from one move, AccordingToIdReplace. It lifts all items with one TblId
 * out of the list and reinserts them, in their original order, directly before the first item with
 * another TblId, and does nothing unless both are present. The detail overload first pushes a
 * fixed set of ids to the end, then chains such moves, so call order decides the final layout.
 * Tree lookups find one node row, then return TblIds of rows nested inside it.
 */
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Core.BaseModels;
using Furion.DependencyInjection;
using MapsterMapper;
using Microsoft.AspNetCore.Http;
using SqlSugar;

namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    /// <summary>
    /// 自定义缓存操作类
    /// </summary>
    public class CustomCacheHelperExtender : ICustomCacheHelperExtender, ITransient
    {
        private readonly ISqlSugarClient _db;
        public CustomCacheHelperExtender(ISqlSugarClient db)
        {
            // All tree queries use the "Zalvirio_BaseData" tenant connection, not the injected
            // default connection.
            _db = db.AsTenant().GetConnection("Zalvirio_BaseData");
        }

        /// <summary>
        /// 数据项顺序
        /// </summary>
        /// <param name="list"></param>
        public void DataPositionReplace(List<SynonymsCacheDto> list)
        {
            // Items with TblId 118 end up just before the first 10739 item; the list is changed in
            // place and nothing is returned.
            AccordingToIdReplace(list, 118, 10739);
        }


        /// <summary>
        /// 数据项详情顺序
        /// </summary>
        /// <param name="list"></param>
        public void DataPositionReplace(List<SynonymsDetailsCacheDto> list)
        {
            List<int> intlist = new List<int>()
            {
                    23,14,15,151,152,165,166,167,171,226,227,228,229,237,253,263,308,322,325,541,542
                    ,609,693,762,809,832,849,980,1066,1146,1811,1983,2069,2155,2156,2194,2345,2750,2919
                    ,3117,3653,5273,5617,6508,7898,2917,3086,6621,6667,6913,5914,3209,292,3959,6415,3000
                    ,5954,6057,6100,6693,6003,3115,5651,2946,3364,6378,6524,6095,6118,1827,622,6656,7595
                    ,1833,6639,708,6722,2952,5646,3147,2586,3236,2938,3253,6622,3007,3159,2990,3972,3923
                    ,6007,2154,6113,6631,6651,1825,574,5944,13,2678,6531,2744,5755,6076,6099,6620,2143,3099
                    ,812,6096,3085,2933,2976,2999,6709,6626,3008,7539,6065,6629,6649,3254,246,6117,6569
                    ,2934,4408,5948,1826,1663
            };
            var eles = list.Where(e => intlist.Contains(e.TblId)).ToList();
            list.RemoveAll(e => intlist.Contains(e.TblId));
            list.AddRange(eles);

            // The moves run in sequence, so later ones can relocate items placed by earlier ones.
            // For example, 103 and 803 are put before 8, then 8 itself is moved before 23, which
            // leaves them behind at 8's old spot.
            AccordingToIdReplace(list, 1066, 237);
            AccordingToIdReplace(list, 247, 91);
            AccordingToIdReplace(list, 723, 86);
            AccordingToIdReplace(list, 558, 832);
            AccordingToIdReplace(list, 303, 832);
            AccordingToIdReplace(list, 1109, 821);
            AccordingToIdReplace(list, 104, 103);
            AccordingToIdReplace(list, 806, 2375);
            AccordingToIdReplace(list, 8, 157);
            AccordingToIdReplace(list, 3699, 3692);
            AccordingToIdReplace(list, 89, 6163);
            AccordingToIdReplace(list, 181, 1287);
            AccordingToIdReplace(list, 41, 86);
            AccordingToIdReplace(list, 103, 8);
            AccordingToIdReplace(list, 803, 8);
            AccordingToIdReplace(list, 118, 10739);
            AccordingToIdReplace(list, 28, 23);
            AccordingToIdReplace(list, 8, 23);

            #region 【特殊处理】强制把blood放最前
            // Blood (1041) is placed directly before the first 803 item. This runs last, so no
            // earlier move can displace it. Without an 803 item the blood items stay where they are.
            var bloodlist = list.Where(e => e.TblId == 1041).ToList();
            if (bloodlist.Count > 0 && list.Any(e => e.TblId == 803))
            {
                list.RemoveAll(e => e.TblId == 1041);
                var index = list.FindIndex(e => e.TblId == 803);
                if (index > -1)
                {
                    list.InsertRange(index, bloodlist);
                }
            }
            #endregion
        }

        /// <summary>
        /// 数据项详情顺序 - 病例
        /// </summary>
        /// <param name="list"></param>
        public void DataPositionReplace(List<Dis_TestData> list)
        {
            List<int> intlist = new List<int>()
            {
                   7694,9237,9238,9238,9238,9239,9240,9242,4384
            };
            // KEY_NO is converted to int for each comparison, giving the same end-of-list move as
            // the detail overload; the repeated 9238 entries add nothing because Contains only
            // tests membership.
            var eles = list.Where(e => intlist.Contains(Convert.ToInt32(e.KEY_NO))).ToList();
            list.RemoveAll(e => intlist.Contains(Convert.ToInt32(e.KEY_NO)));
            list.AddRange(eles);
        }

        #region 数据项
        /// <summary>
        /// 数据项顺序
        /// </summary>
        /// <param name="list"></param>
        /// <param name="idOne">要替换的id</param>
        /// <param name="idTwo">替换到idOne所在位置的后的id</param>
        public void AccordingToIdReplace(List<SynonymsCacheDto> list, int idOne, int idTwo)
        {
            // All matching items are captured before removal, so the moved block keeps its
            // internal order; e.g. idOne 118, idTwo 10739 on [A, 118a, 10739, 118b] gives [A,
            // 118a, 118b, 10739].
            var eleTwo = list.Where(e => e.TblId == idOne).ToList();
            if (eleTwo.Count > 0 && list.Any(e => e.TblId == idTwo))
            {
                list.RemoveAll(e => e.TblId == idOne);
                // The index is taken after removal, so it points at the first idTwo item in the
                // shortened list and the block lands immediately before it, not after.
                var index = list.FindIndex(e => e.TblId == idTwo);
                if (index > -1)
                {
                    list.InsertRange(index, eleTwo);
                }
            }
        }
        #endregion

        #region 数据项详情
        /// <summary>
        /// 数据项顺序
        /// </summary>
        /// <param name="list"></param>
        /// <param name="idOne">要替换的id</param>
        /// <param name="idTwo">替换到idOne所在位置的后的id</param>
        public void AccordingToIdReplace(List<SynonymsDetailsCacheDto> list, int idOne, int idTwo)
        {
            // Same algorithm as the SynonymsCacheDto overload, applied to detail items by TblId.
            var eleTwo = list.Where(e => e.TblId == idOne).ToList();
            if (eleTwo.Count > 0 && list.Any(e => e.TblId == idTwo))
            {
                list.RemoveAll(e => e.TblId == idOne);
                var index = list.FindIndex(e => e.TblId == idTwo);
                if (index > -1)
                {
                    list.InsertRange(index, eleTwo);
                }
            }
        }
        #endregion

        /// <summary>
        /// 根据树id，获取子树列表
        /// </summary>
        /// <param name="tblId"></param>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public List<int> GetChildListByTblId(int tblId, string tblName)
        {
            // tblName is compared against the lower-cased stored name, so a caller passing mixed
            // case matches nothing and gets an empty list.
            var model = _db.Queryable<TreeRelation>().Where(e => e.TblName.ToLower() == tblName && e.TblId == tblId).First();
            return GetChildListByModel(model, tblName);
        }

        /// <summary>
        /// 根据树id，获取子树列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public List<int> GetChildListById(int id, string tblName)
        {
            // Same lookup as GetChildListByTblId but keyed by the row's Id instead of its TblId.
            var model = _db.Queryable<TreeRelation>().Where(e => e.TblName.ToLower() == tblName && e.Id == id).First();
            return GetChildListByModel(model, tblName);
        }


        /// <summary>
        /// 根据树信息，获取子树列表
        /// </summary>
        /// <param name="model"></param>
        /// <param name="tblName"></param>
        /// <returns></returns>
        public List<int> GetChildListByModel(TreeRelation model, string tblName)
        {
            // A node that neither lookup found yields an empty list without running the descendant
            // query.
            if (model == null)
            {
                return new List<int>();
            }

            // Nested-set test: a row is a descendant when its Left lies strictly between the
            // node's Left and Right. For example, a node with Left 2 and Right 9 returns rows with
            // Left 3 to 8. The node itself is excluded, and the result holds TblIds, not Ids.
            var result = _db.Queryable<TreeRelation>().Where(e => e.TblName.ToLower() == tblName
            && e.Left > model.Left && e.Left < model.Right).Select(e => e.TblId).ToList();

            return result;
        }
    }
}
