/*
 * Loads reference data from one tenant database connection, plus a few fixed lookup tables, into
 * IMemoryCache. Each entry sits under a string key equal to the name of the public parameterless
 * method that fills it. Most Set… methods query a table, sometimes filter or project rows into
 * small cache DTOs, and store the result for CacheTime days. GetValue reads an entry and, on a
 * miss, invokes the method named by the key through reflection on a freshly resolved helper, so
 * entries load lazily. Several loaders read other entries through GetValue: CacheSpecialNegative
 * feeds CacheSym, CacheSym feeds the synonym, test-data and SetTCMFourDiagnosis loaders, and
 * CacheSynonymsDetails feeds its special subset, so prerequisites load on demand. The only state
 * shared between instances is the memory cache itself.
 */
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Core.BaseModels;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Reflection;

namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    /// <summary>
    /// Registered through Furion's ITransient marker, so each resolution gets a new instance with
    /// its own key properties and lists. Cached data lives in the injected IMemoryCache, and
    /// GetValue depends on that cache being the one every instance writes to.
    /// </summary>
    public class CustomCacheHelper : ICustomCacheHelper, ITransient
    {
        /// <summary>
        /// Supplies DataPositionReplace, applied to two lists before caching, and
        /// GetChildListByTblId, used by SetTCMFourDiagnosis.
        /// </summary>
        private readonly ICustomCacheHelperExtender _helperExtender;
        private readonly IMemoryCache _memoryCache;
        private readonly ISqlSugarClient _db;
        /// <summary>
        /// Both fixed lists are rebuilt on every construction, so changes made to them on one
        /// instance do not reach others.
        /// </summary>
        public CustomCacheHelper(IMemoryCache memoryCache, ISqlSugarClient db, ICustomCacheHelperExtender helperExtender)
        {
            _helperExtender = helperExtender;
            _memoryCache = memoryCache;
            // Every query in this class runs against the "Zalvirio_BaseData" tenant connection, not
            // against the default connection that was injected.
            _db = db.AsTenant().GetConnection("Zalvirio_BaseData");
            // Fixed integer list with a private setter; nothing in this class reads it after it is
            // assigned here.
            keylist = new List<int>() { 740, 1664, 1965, 2166, 2181, 2210, 2521, 2522, 2627, 2668, 4412, 4805, 5041, 5042, 5043, 5196, 6725, 5735, 5844, 6519 };
            // Fixed list of heading strings; the setter is public, so a caller may replace the
            // whole list on this instance.
            titleNameList = new List<string>
            { "基本信息", "初步诊断", "诊断", "主诉", "现病史", "既往史", "中医四诊", "望闻问切(舌/脉)", "望闻问切", "体格检查", "专科检查", "专科查体" ,"专科体检","体检", "查体", "辅助检查化验及其他检查", "实验室及特殊检查", "实验室及器械检查", "检验及其他检查", "实验室检查", "辅助检查", "临床检验", "临床检查", "检验项", "化验", "检查计划", "治疗计划", "一般状况", "一般情况", "首次病程志", "精神检查", "精神病史", "系统回顾", "个人史", "婚姻史", "婚育史", "生育史", "家族史", "月经史", "过敏史", "住院医师", "医师签名", "主治医师" };
        }
        /// <summary>
        /// Backing field for CacheName, preset to the name of the SetCacheName method so GetValue
        /// can find a loader for it.
        /// </summary>
        private string _cacheName = "SetCacheName";
        public string CacheName
        {
            get => _cacheName;
            // The setter throws away the assigned value, so the key is always "SetCacheName" and
            // always matches the SetCacheName loader.
            set { _cacheName = "SetCacheName"; }
        }
        public List<string> titleNameList { get; set; }
        public List<int> keylist { get; private set; }
        /// <summary>
        /// Lifetime in days for every entry. Each Set passes TimeSpan.FromDays(CacheTime) as an
        /// expiry relative to now, so an entry written now disappears 30 days later, and the next
        /// GetValue reloads it.
        /// </summary>
        public int CacheTime { get; private set; } = 30;
        /// <summary>
        /// Every key string below must equal the name of a public parameterless method of this
        /// class. On a miss, GetValue calls GetMethod with the key, so renaming either side without
        /// the other makes a cold read throw.
        /// </summary>
        public string CacheAllSym { get; private set; } = "SetCacheAllSym";
        public string CacheSym { get; private set; } = "SetCacheSym";
        public string CacheIll { get; private set; } = "SetCacheIll";
        public string CacheSynonyms { get; private set; } = "SetCacheSynonyms";
        public string CacheSynonyms_Sym { get; private set; } = "SetCacheSynonyms_Sym";
        public string CacheSynonymsDetails { get; private set; } = "SetCacheSynonymsDetails";
        public string CacheSynonymsDetailsSpecial { get; private set; } = "SetCacheSynonymsDetailsSpecial";
        public string CacheDis_Fdb { get; private set; } = "SetCacheDis_Fdb";
        public string CacheDis_SpecialWord { get; private set; } = "SetCacheDis_SpecialWord";
        public string CacheDirectionPart { get; private set; } = "SetCacheDirectionPart";
        public string CacheDis_TestData { get; private set; } = "SetCacheDis_TestData";
        public string CacheCleanSym { get; private set; } = "SetCacheCleanSym";
        public string CacheInferSymToIll { get; private set; } = "SetCacheInferSymToIll";
        public string CacheInferSymToSyn { get; private set; } = "SetCacheInferSymToSyn";
        public string CacheInferTreeRelation { get; private set; } = "SetCacheInferTreeRelation";
        public string CacheInferTableClass { get; private set; } = "SetCacheInferTableClass";
        public string CacheAid { get; private set; } = "SetCacheAid";
        public string CacheAna { get; private set; } = "SetCacheAna";
        public string CacheChk { get; private set; } = "SetCacheChk";
        public string CacheDru { get; private set; } = "SetCacheDru";
        public string CacheFmu { get; private set; } = "SetCacheFmu";
        public string CacheFoo { get; private set; } = "SetCacheFoo";
        public string CacheHel { get; private set; } = "SetCacheHel";
        public string CacheHer { get; private set; } = "SetCacheHer";
        public string CacheLab { get; private set; } = "SetCacheLab";
        public string CacheMed { get; private set; } = "SetCacheMed";
        public string CacheNur { get; private set; } = "SetCacheNur";
        public string CachePre { get; private set; } = "SetCachePre";
        public string CacheTop { get; private set; } = "SetCacheTop";
        public string CacheTre { get; private set; } = "SetCacheTre";
        public string CacheWop { get; private set; } = "SetCacheWop";
        public string CacheInferExtendenInterpre { get; private set; } = "SetCacheInferExtendenInterpre";

        /// <summary>
        /// These keys have public setters. Assigning a value that does not name a loader method
        /// leaves GetValue unable to fill that key on a miss. The loaders also write under the new
        /// value, so old and new readers would see different entries.
        /// </summary>
        public string CacheAnalysisFamily { get; set; } = "SetCacheAnalysisFamily";
        public string CacheVitalSignsTitle { get; set; } = "SetVitalSignsTitle";
        public string CacheVitalSignsUnit { get; set; } = "SetVitalSignsUnit";
        public string CacheSynonymsDetailsThree { get; set; } = "SetCacheSynonymsDetailsThree";

        /// <summary>
        /// Key for the fixed id list that SetCachePastAbandonIdList writes.
        /// </summary>
        public string CachePastAbandonIdList { get; set; } = "SetCachePastAbandonIdList";

        /// <summary>
        /// 所有体征
        /// </summary>
        /// <returns></returns>
        public void SetCacheAllSym()
        {
            // The query is only built here; the projection on the next statement runs as SQL that
            // selects just the mapped columns, and ToList executes it.
            var tempList = _db.Queryable<Sym>();
            var list = tempList.Select(e => new SymCacheDto
            {
                Id = e.Id,
                Name = e.CName,
                DerivedType = e.DerivedType,
                Gender = e.Gender,
                IsClassify = e.IsClassify,
                SymType = e.SymType
            }).ToList();
            // Set replaces any entry already under this key and restarts its expiry. Unlike
            // CacheSym, this list has no filtering.
            _memoryCache.Set(CacheAllSym, list, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 通过派生类型获取体征,为特征时去除(无)
        /// </summary>
        /// <returns></returns>
        public void SetCacheSym()
        {
            // Refreshes the special-negative entry first, so the GetValue call on the next line
            // hits the list just written instead of triggering a reflective load. The filter
            // therefore always uses current table data.
            SetSpecialNegative();
            List<string> tempList = GetValue<List<string>>(CacheSpecialNegative);
            // A row is kept only when all three tests pass. Example: a name whose one-character
            // substring from the start is 无 is dropped unless that exact name is in the
            // special-negative list. Any row with DerivedType 3 or 4 is dropped whatever its name.
            // Any row with IsClassify set is dropped. tempList.Contains becomes an IN over the
            // special names in SQL.
            var list = _db.Queryable<Sym>().Where(e => (SqlFunc.Substring(e.CName, 0, 1) != "无" || tempList.Contains(e.CName)) && (e.DerivedType != 3 && e.DerivedType != 4) && !e.IsClassify).Select(e => new SymCacheDto
            {
                Id = e.Id,
                Name = e.CName,
                DerivedType = e.DerivedType,
                Gender = e.Gender,
                IsClassify = e.IsClassify,
                SymType = e.SymType
            }).ToList();
            _memoryCache.Set(CacheSym, list, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 疾病缓存 暂时不考虑性别
        /// </summary>
        /// <returns></returns>
        public void SetCacheIll()
        {
            var illList = _db.Queryable<Zalvirio.Analysis.Core.BaseModels.Ill>()
            .Select(e => new IllCacheDto
            {
                Id = e.Id,
                Name = e.CName,
                Gender = e.Gender,
                Forbid = e.Forbid,
                ICD = e.ICD,
                IllType = e.IllType,
                IsClassify = e.IsClassify,
                IsPregnancy = e.IsPregnancy,
                MaxAge = e.MaxAge,
                MinAge = e.MinAge,
                TWType = e.TWType
            }).ToList();
            _memoryCache.Set(CacheIll, illList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 同义词缓存
        /// </summary>
        /// <returns></returns>
        public void SetCacheSynonyms()
        {
            var synonymsList = _db.Queryable<Synonyms>().ToList();
            _memoryCache.Set(CacheSynonyms, synonymsList, TimeSpan.FromDays(CacheTime));
        }
        public void SetCacheSynonyms_Sym()
        {
            // Reads the CacheSym ids. If that entry is missing, GetValue first runs SetCacheSym,
            // which in turn refreshes special negatives. The same prerequisite applies to the
            // other loaders that start this way.
            List<int> IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e=>e.Id).ToList();
            // TblName is matched case-insensitively by lowering it in SQL. Rows come back with the
            // longest TblCName first; for lengths 7, 4 and 2 the list is ordered 7, 4, 2. That
            // order is kept in the cache, except for the rows moved to the end below.
            var tempList = _db.Queryable<Synonyms>().Where(e => e.TblName.ToLower() == "sym").OrderBy(e => e.TblCName.Length,OrderByType.Desc).ToList();
            // The id filter runs in memory after the query, so every "sym" synonym row is loaded
            // before those whose TblId is not in CacheSym are discarded.
            tempList.RemoveAll(e => !IdList.Contains(e.TblId));
            // The mu character is swapped for a Latin placeholder before upper-casing, so ToUpper
            // leaves it alone. Afterwards the upper-cased placeholder SPECIAL becomes µ and the
            // name is trimmed. Example: "μg" becomes "Specialg", then "SPECIALG", then "µG".
            tempList.ForEach(e => 
            {
                e.TblCName = e.TblCName.Replace("μ", "Special");
                e.TblCName = e.TblCName.ToUpper();
                e.TblCName = e.TblCName.Replace("SPECIAL", "µ").Trim();
            });
            // Rows whose Id is in this list are moved from their length-sorted position to the
            // end, keeping their relative order. Example: [A len 6, B listed len 5, C len 3]
            // becomes [A, C, B].
            List<int> intlist = new List<int>() { 44612 };
            List<Synonyms> outList = tempList.Where(e => intlist.Contains(e.Id)).ToList();
            tempList.RemoveAll(e => intlist.Contains(e.Id));
            tempList.AddRange(outList);
            _memoryCache.Set(CacheSynonyms_Sym, tempList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 缓存同义词元数据  非特殊别名
        /// </summary>
        public void SetCacheSynonymsDetails()
        {
            // Same prerequisite as the other CacheSym readers; the id filter here runs inside the
            // SQL IN clause rather than in memory.
            List<int> IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();
            // Requires both the front and later parts to be non-empty; rows where either is NULL
            // fail the SQL comparison and are excluded too. Mapster's Adapt then copies the
            // entities into cache DTOs, keeping the longest-TblCName-first order.
            var tblCName = _db.Queryable<SynonymsDetails>()
                .Where(e =>  IdList.Contains(e.TblId) && e.TblName.ToLower() == "sym" && e.SynonymsFrontStr.Length > 0 && e.SynonymsLaterStr.Length > 0).OrderBy(e => e.TblCName.Length,OrderByType.Desc).ToList().Adapt<List<SynonymsDetailsCacheDto>>();
            // Upper-cases the table name and both fragments on each DTO so that text compared
            // against them must also be upper case. TblCName itself is left as stored.
            tblCName.ForEach(e => 
            {
                e.TblName = SqlFunc.ToUpper(e.TblName);
                e.SynonymsFrontStr = SqlFunc.ToUpper(e.SynonymsFrontStr);
                e.SynonymsLaterStr = SqlFunc.ToUpper(e.SynonymsLaterStr);
            });
            //给这个集合中的数据赋值
            _helperExtender.DataPositionReplace(tblCName);
            // The list handed to DataPositionReplace is the same object cached here, so any
            // in-place change the extender makes is what readers receive.
            _memoryCache.Set(CacheSynonymsDetails, tblCName, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 缓存同义词元数据  特殊别名
        /// </summary>
        public void SetCacheSynonymsDetailsSpecial()
        {
            // Builds its subset from the cached CacheSynonymsDetails entry, loading that entry
            // first on a miss, and keeps only rows with SpecialTag equal to 1. It does not query
            // the database itself.
            var tblCName = GetValue<List<SynonymsDetailsCacheDto>>(CacheSynonymsDetails).Where(e => e.SpecialTag == 1).ToList();
            // Applies the same upper-casing as SetCacheSynonymsDetails; values already upper-cased
            // there stay the same.
            tblCName.ForEach(e =>
            {
                e.TblName = SqlFunc.ToUpper(e.TblName);
                e.SynonymsFrontStr = SqlFunc.ToUpper(e.SynonymsFrontStr);
                e.SynonymsLaterStr = SqlFunc.ToUpper(e.SynonymsLaterStr);
            });
            _memoryCache.Set(CacheSynonymsDetailsSpecial, tblCName, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 完整云肺备份
        /// </summary>
        /// <returns></returns>
        public void SetCacheDis_Fdb()
        {
            // The local variable has the same name as the key property, which is why the next line
            // needs this. to reach the key. The same pattern repeats in many loaders below.
            var CacheDis_Fdb = _db.Queryable<Dis_Fdb>().Select(e => e.FDName).ToList();
            _memoryCache.Set(this.CacheDis_Fdb, CacheDis_Fdb, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 疾病典中特定名词
        /// </summary>
        /// <returns></returns>
        public void SetCacheDis_SpecialWord()
        {
            // Only the Pycodebf column is cached, as plain strings.
            var CacheDis_SpecialWord = _db.Queryable<Dis_SpecialWord>().Select(e => e.Pycodebf).ToList();
            // Four fixed words are appended after the database values. No duplicate check is made,
            // so a word already in the table appears twice.
            CacheDis_SpecialWord.Add("精神");
            CacheDis_SpecialWord.Add("食欲");
            CacheDis_SpecialWord.Add("饮食");
            CacheDis_SpecialWord.Add("睡眠");
            _memoryCache.Set(this.CacheDis_SpecialWord, CacheDis_SpecialWord, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 身体部位
        /// </summary>
        public void SetCacheDirectionPart()
        {
            // Reads the same table and column as SetCacheDis_SpecialWord but without its four
            // appended words.
            List<string> CacheDirectionPart = new List<string>();
            List<string> temp = _db.Queryable<Dis_SpecialWord>().Select(e => e.Pycodebf).ToList();
            // For n names, the result holds 5n + 4 strings: the four prefixed forms of every name,
            // then the bare names, then the four bare direction words. Example: ["X"] gives
            // ["左侧X", "右侧X", "左X", "右X", "X", "左侧", "右侧", "左", "右"].
            foreach (var item in temp)
            {
                CacheDirectionPart.Add("左侧" + item);
                CacheDirectionPart.Add("右侧" + item);
                CacheDirectionPart.Add("左" + item);
                CacheDirectionPart.Add("右" + item);
            }
            CacheDirectionPart.AddRange(temp);
            CacheDirectionPart.Add("左侧");
            CacheDirectionPart.Add("右侧");
            CacheDirectionPart.Add("左");
            CacheDirectionPart.Add("右");
            _memoryCache.Set(this.CacheDirectionPart, CacheDirectionPart, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 缓存检测数据中的体征 
        /// </summary>
        public void SetCacheDis_TestData()
        {
            List<int> IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();
            // KEY_NO is checked for null and then converted to int inside the SQL, so only rows
            // whose converted key is one of the CacheSym ids survive. Results are ordered by Entry
            // length, longest first.
            var tempList = _db.Queryable<Dis_TestData>().Where(e => e.KEY_NO != null && IdList.Contains(Convert.ToInt32(e.KEY_NO)))
            .OrderBy(e => e.Entry.Length,OrderByType.Desc)
            .ToList();
            // Same mu-preserving upper-casing as the synonym loader, applied to Name; unlike that
            // loader, no Trim is done.
            tempList.ForEach(e => 
            {
                e.Name = e.Name.Replace("μ", "Special");
                e.Name = e.Name.ToUpper();
                e.Name = e.Name.Replace("SPECIAL", "µ");
            });
            // As in SetCacheSynonymsDetails, the extender works on the list object that is then
            // cached.
            _helperExtender.DataPositionReplace(tempList);
            _memoryCache.Set(CacheDis_TestData, tempList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 获取数据库干净的体征存入缓存
        /// </summary>
        /// <returns></returns>
        public void SetCacheCleanSym()
        {
            // Caches only names of DerivedType 3 rows, the type SetCacheSym excludes. No
            // IsClassify or leading-character filter applies here.
            var CacheCleanSym = _db.Queryable<Sym>().Where(e => e.DerivedType == 3).Select(e => e.CName).ToList();
            _memoryCache.Set(this.CacheCleanSym, CacheCleanSym, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 体征关联疾病
        /// </summary>
        /// <returns></returns>
        public void SetCacheInferSymToIll()
        {
            // Whole entities, unfiltered; this and the other table-wide loaders below cache every
            // row and column.
            var CacheInferSymToIll = _db.Queryable<SymToIll>().ToList();
            _memoryCache.Set(this.CacheInferSymToIll, CacheInferSymToIll, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 父子关系
        /// </summary>
        /// <returns></returns>
        public void SetCacheInferTreeRelation()
        {
            //父子关系
            var CacheInferTreeRelation = _db.Queryable<TreeRelation>().ToList();
            _memoryCache.Set(this.CacheInferTreeRelation, CacheInferTreeRelation, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 表分类
        /// </summary>
        /// <returns></returns>
        public void SetCacheInferTableClass()
        {
            //表分类
            var CacheInferTableClass = _db.Queryable<Table_Classification>().ToList();
            _memoryCache.Set(this.CacheInferTableClass, CacheInferTableClass, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 体征关联同义词
        /// </summary>
        /// <returns></returns>
        public void SetCacheInferSymToSyn()
        {
            var CacheInferSymToSyn = _db.Queryable<SymToSyn>().ToList();
            _memoryCache.Set(this.CacheInferSymToSyn, CacheInferSymToSyn, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 辅助检查
        /// </summary>
        /// <returns></returns>
        public void SetCacheAid()
        {
            // Projects each row into a cache DTO carrying the id, CName as Name, and the flags
            // used for filtering. The set of flags differs per table: Ana has no Gender, Med has
            // MedType but no IsPregnancy, and Her adds dosage fields.
            var CacheAid = _db.Queryable<Aid>().Select(t => new AidCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy,
                AidType = t.AidType
            }).ToList();
            _memoryCache.Set(this.CacheAid, CacheAid, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 分析项
        /// </summary>
        /// <returns></returns>
        public void SetCacheAna()
        {
            var CacheAna = _db.Queryable<Ana>().Select(t => new AnaCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheAna, CacheAna, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 检查
        /// </summary>
        /// <returns></returns>
        public void SetCacheChk()
        {
            var CacheChk = _db.Queryable<Chk>().Select(t => new ChkCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheChk, CacheChk, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 药品
        /// </summary>
        /// <returns></returns>
        public void SetCacheDru()
        {
            var CacheDru = _db.Queryable<Dru>().Select(t => new DruCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheDru, CacheDru, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 食物
        /// </summary>
        /// <returns></returns>
        public void SetCacheFmu()
        {
            var CacheFmu = _db.Queryable<Fmu>().Select(t => new FmuCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheFmu, CacheFmu, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 食物原料
        /// </summary>
        /// <returns></returns>
        public void SetCacheFoo()
        {
            // Unlike its neighbours, this projects into the entity type Foo itself, so the cached
            // items are Foo objects with only five properties filled and the rest at defaults. A
            // reader must request List<Foo>, because GetValue casts the stored value to the
            // requested type.
            var CacheFoo = _db.Queryable<Foo>().Select(t => new Foo
            {
                Id = t.Id,
                CName = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheFoo, CacheFoo, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 健康宣教
        /// </summary>
        /// <returns></returns>
        public void SetCacheHel()
        {
            var CacheHel = _db.Queryable<Hel>().Select(t => new HelCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheHel, CacheHel, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 中草药
        /// </summary>
        /// <returns></returns>
        public void SetCacheHer()
        {
            var CacheHer = _db.Queryable<Her>().Select(t => new HerCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy,
                HerType = t.HerType,
                MaxDosage = t.MaxDosage,
                MinDosage = t.MinDosage,
                DosageUnit = t.DosageUnit,
                DefaultDosage = t.DefaultDosage,
            }).ToList();
            _memoryCache.Set(this.CacheHer, CacheHer, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 化验
        /// </summary>
        /// <returns></returns>
        public void SetCacheLab()
        {
            var CacheLab = _db.Queryable<Lab>().Select(t => new LabCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheLab, CacheLab, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 医療材料
        /// </summary>
        /// <returns></returns>
        public void SetCacheMed()
        {
            var CacheMed = _db.Queryable<Med>().Select(t => new MedCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                MedType = t.MedType,
            }).ToList();
            _memoryCache.Set(this.CacheMed, CacheMed, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 护理
        /// </summary>
        /// <returns></returns>
        public void SetCacheNur()
        {
            var CacheNur = _db.Queryable<Nur>().Select(t => new NurCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheNur, CacheNur, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 出院医嘱
        /// </summary>
        /// <returns></returns>
        public void SetCachePre()
        {
            var CachePre = _db.Queryable<Pre>().Select(t => new PreCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CachePre, CachePre, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 手术
        /// </summary>
        /// <returns></returns>
        public void SetCacheTop()
        {
            var CacheTop = _db.Queryable<Top>().Select(t => new TopCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy,
            }).ToList();
            _memoryCache.Set(this.CacheTop, CacheTop, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 处置
        /// </summary>
        /// <returns></returns>
        public void SetCacheTre()
        {
            var CacheTre = _db.Queryable<Tre>().Select(t => new TreCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy,
            }).ToList();
            _memoryCache.Set(this.CacheTre, CacheTre, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 西医中医疗方法
        /// </summary>
        /// <returns></returns>
        public void SetCacheWop()
        {
            var CacheWop = _db.Queryable<Wop>().Select(t => new WopCacheDto
            {
                Id = t.Id,
                Name = t.CName,
                IsClassify = t.IsClassify,
                Gender = t.Gender,
                IsPregnancy = t.IsPregnancy
            }).ToList();
            _memoryCache.Set(this.CacheWop, CacheWop, TimeSpan.FromDays(CacheTime));

        }
        /// <summary>
        /// 推荐数据-指标多值拓展
        /// </summary>
        /// <returns></returns>
        public void SetCacheInferExtendenInterpre()
        {
            // Whole table, unfiltered.
            var CacheInferExtendenInterpre = _db.Queryable<Extended_InterpretationDetails>().ToList();
            _memoryCache.Set(this.CacheInferExtendenInterpre, CacheInferExtendenInterpre, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 体征标题
        /// </summary>
        public void SetVitalSignsTitle()
        {
            // Built in code, not from the database. Dictionary.Add throws on a repeated key, so
            // each code must stay unique; the P, P@ and P$ variants are distinct keys.
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            keyValuePairs.Add("T", "体温");
            keyValuePairs.Add("BP", "血压");
            keyValuePairs.Add("SO2", "血氧饱和度");
            keyValuePairs.Add("SPO2", "血氧");
            keyValuePairs.Add("SAO2", "血氧@");
            keyValuePairs.Add("GLU", "血糖");
            keyValuePairs.Add("P", "心率");
            keyValuePairs.Add("P@", "心律");
            keyValuePairs.Add("P$", "脉搏");
            keyValuePairs.Add("R", "呼吸");
            _memoryCache.Set(CacheVitalSignsTitle, keyValuePairs, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 体征单位
        /// </summary>
        public void SetVitalSignsUnit()
        {
            // Keyed by the title values from SetVitalSignsTitle. Every title there except 脉搏 has a
            // unit list here, so a lookup by that title finds nothing. The Latin units are stored
            // in upper case, so they match only upper-cased text.
            Dictionary<string, List<string>> keyValuePairList = new Dictionary<string, List<string>>();
            keyValuePairList.Add("体温", new List<string>() { "℃", "摄氏度" });
            keyValuePairList.Add("血压", new List<string>() { "MMHG" });
            keyValuePairList.Add("血氧饱和度", new List<string>() { "%" });
            keyValuePairList.Add("血氧", new List<string>() { "%" });
            keyValuePairList.Add("血氧@", new List<string>() { "%" });
            keyValuePairList.Add("血糖", new List<string>() { "MMOL/L" });
            keyValuePairList.Add("心率", new List<string>() { "次/分" });
            keyValuePairList.Add("心律", new List<string>() { "次/分" });
            keyValuePairList.Add("呼吸", new List<string>() { "次/分" });
            _memoryCache.Set(CacheVitalSignsUnit, keyValuePairList, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 病因
        /// </summary>
        public void SetCacheAnalysisFamily()
        {
            // Whole table, unfiltered.
            var analysisFamilyList = _db.Queryable<AnalysisFamily>().ToList();
            _memoryCache.Set(CacheAnalysisFamily, analysisFamilyList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 特征同义词扩展三
        /// </summary>
        /// <returns></returns>
        public void SetCacheSynonymsDetailsThree()
        {
            // Like SetCacheSynonymsDetails, but with three required fragments (front, centre and
            // later). It caches the SynonymsDetails_Three entities directly, with no Adapt, and
            // skips DataPositionReplace.
            List<int> IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();
            var tblCName = _db.Queryable<SynonymsDetails_Three>()
                .Where(e => IdList.Contains(e.TblId) && e.TblName.ToLower() == "sym" && e.SynonymsFrontStr.Length > 0 && e.SynonymsCentreStr.Length > 0 && e.SynonymsLaterStr.Length > 0).OrderBy(e => e.TblCName.Length, OrderByType.Desc).ToList();
            tblCName.ForEach(e =>
            {
                e.TblName = SqlFunc.ToUpper(e.TblName);
                e.SynonymsFrontStr = SqlFunc.ToUpper(e.SynonymsFrontStr);
                e.SynonymsCentreStr = SqlFunc.ToUpper(e.SynonymsCentreStr);
                e.SynonymsLaterStr = SqlFunc.ToUpper(e.SynonymsLaterStr);
            });
            _memoryCache.Set(CacheSynonymsDetailsThree, tblCName, TimeSpan.FromDays(CacheTime));
        }
        public void SetCachePastAbandonIdList()
        {
            List<int> PastAbandonIdList = new List<int>();
            // Fixed ids stored without any database lookup.
            PastAbandonIdList.Add(172); PastAbandonIdList.Add(121);
            _memoryCache.Set(CachePastAbandonIdList, PastAbandonIdList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 过敏史
        /// </summary>
        public void SetAllergicHistory()
        {
            // Each history loader below caches its whole NLP table under a key from a getter-only
            // property whose literal equals the loader's own name, which is what lets GetValue
            // find it.
            var NLP_AllergicHistoryList = _db.Queryable<NLP_AllergicHistory>().ToList();
            _memoryCache.Set(CacheAllergicHistory, NLP_AllergicHistoryList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// Getter-only, so unlike the keys above this one cannot be reassigned.
        /// </summary>
        public string CacheAllergicHistory
        {
            get
            {
                return "SetAllergicHistory";
            }
        }
        /// <summary>
        /// 输血史
        /// </summary>
        public void SetBloodTransfusionHistory()
        {
            var NLP_BloodTransfusionHistoryList = _db.Queryable<NLP_BloodTransfusionHistory>().ToList();
            _memoryCache.Set(CacheBloodTransfusionHistory, NLP_BloodTransfusionHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheBloodTransfusionHistory
        {
            get
            {
                return "SetBloodTransfusionHistory";
            }
        }
        /// <summary>
        /// 疾病史
        /// </summary>
        public void SetDiseaseHistory()
        {
            var NLP_DiseaseHistoryList = _db.Queryable<NLP_DiseaseHistory>().ToList();
            _memoryCache.Set(CacheDiseaseHistory, NLP_DiseaseHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheDiseaseHistory
        {
            get
            {
                return "SetDiseaseHistory";
            }
        }
        /// <summary>
        /// 家族史
        /// </summary>
        public void SetFamilyHistory()
        {
            var NLP_FamilyHistoryList = _db.Queryable<NLP_FamilyHistory>().ToList();
            _memoryCache.Set(CacheFamilyHistory, NLP_FamilyHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheFamilyHistory
        {
            get
            {
                return "SetFamilyHistory";
            }
        }
        /// <summary>
        /// 传染史
        /// </summary>
        public void SetInfectiousHistory()
        {
            var NLP_InfectiousHistoryList = _db.Queryable<NLP_InfectiousHistory>().ToList();
            _memoryCache.Set(CacheInfectiousHistory, NLP_InfectiousHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheInfectiousHistory
        {
            get
            {
                return "SetInfectiousHistory";
            }
        }
        /// <summary>
        /// 药物史
        /// </summary>
        public void SetMedicationHistory()
        {
            var NLP_MedicationHistoryList = _db.Queryable<NLP_MedicationHistory>().ToList();
            _memoryCache.Set(CacheMedicationHistory, NLP_MedicationHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheMedicationHistory
        {
            get
            {
                return "SetMedicationHistory";
            }
        }
        /// <summary>
        /// 个人史
        /// </summary>
        public void SetPersonalHistory()
        {
            var NLP_PersonalHistoryList = _db.Queryable<NLP_PersonalHistory>().ToList();
            _memoryCache.Set(CachePersonalHistory, NLP_PersonalHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CachePersonalHistory
        {
            get
            {
                return "SetPersonalHistory";
            }
        }
        /// <summary>
        /// 月经及生育史
        /// </summary>
        public void SetReproductiveHistory()
        {
            var NLP_ReproductiveHistoryList = _db.Queryable<NLP_ReproductiveHistory>().ToList();
            _memoryCache.Set(CacheReproductiveHistory, NLP_ReproductiveHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheReproductiveHistory
        {
            get
            {
                return "SetReproductiveHistory";
            }
        }

        /// <summary>
        /// 既往手术受伤史
        /// </summary>
        public void SetSurgicalTraumaHistory()
        {
            var NLP_SurgicalTraumaHistoryList = _db.Queryable<NLP_SurgicalTraumaHistory>().ToList();
            _memoryCache.Set(CacheSurgicalTraumaHistory, NLP_SurgicalTraumaHistoryList, TimeSpan.FromDays(CacheTime));
        }
        public string CacheSurgicalTraumaHistory
        {
            get
            {
                return "SetSurgicalTraumaHistory";
            }
        }

        /// <summary>
        /// 特殊阴性
        /// </summary>
        public void SetSpecialNegative()
        {
            // Distinct runs in SQL, so each name appears once; SetCacheSym uses this list as the
            // exceptions to its leading-character filter.
            var CacheSpecialNegative = _db.Queryable<Dis_SpecialNegative>().Select(e => e.Name).Distinct().ToList();
            _memoryCache.Set(this.CacheSpecialNegative, CacheSpecialNegative, TimeSpan.FromDays(CacheTime));
        }
        public string CacheSpecialNegative
        {
            get
            {
                return "SetSpecialNegative";
            }
        }

        /// <summary>
        /// 缓存中医四诊体征
        /// </summary>
        /// <returns></returns>
        public void SetTCMFourDiagnosis()
        {
            // Filters the CacheSym list, loading it on a miss, so only entries already passing the
            // CacheSym filters can appear. The result keeps CacheSym order.
            var symList = GetValue<List<SymCacheDto>>(CacheSym);
            // The extender returns the integer ids for the fixed id and the table name "sym"; this
            // list decides which CacheSym entries are kept.
            List<int> IdList = _helperExtender.GetChildListByTblId(10638, "sym");
            var list = symList.Where(e => IdList.Contains(e.Id)).ToList();
            _memoryCache.Set(CacheTCMFourDiagnosis, list, TimeSpan.FromDays(CacheTime));
        }
        public string CacheTCMFourDiagnosis
        {
            get
            {
                return "SetTCMFourDiagnosis";
            }
        }

        /// <summary>
        /// 根据key值获取缓存
        /// </summary>
        /// <param name="keyName">函数名称</param>
        /// <returns></returns>
        public T GetValue<T>(string keyName) where T : class,new()
        {
            // On a hit, the stored value is returned without any database work. The code takes no
            // lock, so concurrent misses on one key each run the loader, and each Set replaces the
            // previous one.
            if (_memoryCache.TryGetValue(keyName, out T value) == false)
            {
                //  条件：缓存不存在
                Scoped.Create((_, scope) =>
                {
                    // The resolved helper writes into the IMemoryCache that this instance then
                    // reads from; that shared cache is how the loaded data gets back here.
                    var con = scope.ServiceProvider.GetService<ICustomCacheHelper>();
                    // A key with no matching method, a null key, or a loader that throws all
                    // end in an exception, which goes on to the caller. Nothing is
                    // cached, so the next call tries again.
                    con.GetType().GetMethod(keyName ?? "").Invoke(con, null);
                    // Get<T> casts the stored value. If the loader stored a different type,
                    // the cast throws, and that exception goes on to the caller as well.
                    value = _memoryCache.Get<T>(keyName);
                });
            }
            if (value is not null)
            {
                return value;
            }
            else
            {
                // Callers never get null. A loader that stored null gives an empty T.
                return new T();
            }
        }
        /// <summary>
        /// Writes three fixed strings under CacheName, which is always "SetCacheName", so
        /// GetValue&lt;List&lt;string&gt;&gt;(CacheName) can always load it.
        /// </summary>
        public void SetCacheName()
        {
            _memoryCache.Set(CacheName, new List<string>() { "1", "2", "3" }, TimeSpan.FromDays(CacheTime));
        }
    }
}
