/*
 * Builds and serves in-memory lookup data for text recognition: symptom, illness, synonym,
 * history-section and vital-sign dictionaries, read from a base-data tenant connection or written
 * out in code. Each cache key equals the name of the public parameterless method that fills it, so
 * GetValue can turn a miss into a reflective call of that method and then read the entry it
 * stored. Loaders call GetValue for the keys they depend on, so one miss can fill a chain of
 * entries. Entries expire a fixed number of days after they are set and expire independently, so a
 * derived list is not rebuilt when its sources reload.
 */
using Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos;
using Zalvirio.Analysis.Application.Helper.CommonHelper;
using Zalvirio.Analysis.Core;
using Zalvirio.Analysis.Core.BaseModels;
using Furion.DatabaseAccessor;
using Furion.DependencyInjection;
using Mapster;
using Microsoft.Extensions.Caching.Memory;
using SqlSugar;
using System.Reflection;

namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    /// <summary>
    /// 缓存辅助类
    /// </summary>
    public class DistinguishCacheHelper : IDistinguishCacheHelper, ITransient
    {
        /// <summary>
        /// Used only for DataPositionReplace and GetChildListByTblId, which reorder a loaded list
        /// or return child ids under a dictionary node.
        /// </summary>
        private readonly ICustomCacheHelperExtender _helperExtender;
        private readonly ICustomCommonHelper _commonHelper;
        private readonly IMemoryCache _memoryCache;
        /// <summary>
        /// Every database query in this class goes through this connection, which the constructor
        /// narrows to the base-data tenant.
        /// </summary>
        private readonly ISqlSugarClient _db;
        public DistinguishCacheHelper(IMemoryCache memoryCache, ISqlSugarClient db,
            ICustomCacheHelperExtender helperExtender,
            ICustomCommonHelper commonHelper)
        {
            _helperExtender = helperExtender;
            _memoryCache = memoryCache;
            // The injected client is switched to one tenant connection here, so the loaders never
            // query the default connection.
            _db = db.AsTenant().GetConnection("Zalvirio_BaseData");
            _commonHelper = commonHelper;
        }

        //默认缓存时间
        public int CacheTime => 30;
        /// <summary>
        /// Each key is the nameof its loader, and GetValue depends on this to find the loader by
        /// reflection. Renaming a loader changes its key. Entries stay for CacheTime days (30),
        /// counted from when they were set. The two Shield keys follow the same rule, so their
        /// values are "SetShield_Sex" and "SetShield_ageIll", without the SetCache prefix.
        /// </summary>
        public string CacheTitleName => nameof(SetCacheTitleName);
        public string CacheAllSym => nameof(SetCacheAllSym);
        public string CacheSym => nameof(SetCacheSym);
        public string CacheIll => nameof(SetCacheIll);
        public string CacheSynonyms => nameof(SetCacheSynonyms);
        public string CacheSynonyms_Sym => nameof(SetCacheSynonyms_Sym);
        public string CacheSynonymsDetails => nameof(SetCacheSynonymsDetails);
        public string CacheSynonymsDetailsSpecial => nameof(SetCacheSynonymsDetailsSpecial);
        public string CacheDis_Fdb => nameof(SetCacheDis_Fdb);
        public string CacheDis_SpecialWord => nameof(SetCacheDis_SpecialWord);
        public string CacheDirectionPart => nameof(SetCacheDirectionPart);
        public string CacheDis_TestData => nameof(SetCacheDis_TestData);
        public string CacheCleanSym => nameof(SetCacheCleanSym);
        public string CacheVitalSignsTitle => nameof(SetCacheVitalSignsTitle);
        public string CacheVitalSignsUnit => nameof(SetCacheVitalSignsUnit);
        public string CacheSynonymsDetailsThree => nameof(SetCacheSynonymsDetailsThree);
        public string CacheAllergicHistory => nameof(SetCacheAllergicHistory);
        public string CacheBloodTransfusionHistory => nameof(SetCacheBloodTransfusionHistory);
        public string CacheDiseaseHistory => nameof(SetCacheDiseaseHistory);
        public string CacheFamilyHistory => nameof(SetCacheFamilyHistory);
        public string CacheInfectiousHistory => nameof(SetCacheInfectiousHistory);
        public string CacheMedicationHistory => nameof(SetCacheMedicationHistory);
        public string CachePersonalHistory => nameof(SetCachePersonalHistory);
        public string CacheReproductiveHistory => nameof(SetCacheReproductiveHistory);
        public string CacheSurgicalTraumaHistory => nameof(SetCacheSurgicalTraumaHistory);
        public string CacheTCMFourDiagnosis => nameof(SetCacheTCMFourDiagnosis);
        public string CacheSpecialNegative => nameof(SetCacheSpecialNegative);
        public string CacheAidShield => nameof(SetCacheAidShield);
        public string CacheIllConstitution => nameof(SetCacheIllConstitution);
        public string CacheTongueDiagnosis => nameof(SetCacheTongueDiagnosis);
        public string CachePulseDiagnosis => nameof(SetCachePulseDiagnosis);
        public string CacheHerHandling => nameof(SetCacheHerHandling);
        public string CacheShield_Sex => nameof(SetShield_Sex);
        public string CacheShield_ageIll => nameof(SetShield_ageIll);
        /// <summary>
        /// 获取缓存，没有则创建缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public T GetValue<T>(string keyName) where T : class, new()
        {
            // T must match the type that the loader stores. A lookup with a different list type
            // does not find the entry.
            var isWork = _memoryCache.TryGetValue(keyName, out T t);
            if (isWork == false)//没有找到
            {
                //实例化对象
                Scoped.Create((_, scope) =>
                {
                    // The loader runs on a helper resolved from a new scope, not on this instance.
                    // The read below finds the value only if that helper wrote to the same memory
                    // cache as this one.
                    var services = scope.ServiceProvider;
                    // A key that names no public parameterless method on the helper makes
                    // GetMethod return null, and the Invoke call then fails. A loader that asked,
                    // directly or through other loaders, for its own key would recurse without
                    // end, because the key is stored only after the loader returns. No loader
                    // shown does that. Two callers that miss the same key at the same time each
                    // run the loader, and the later Set replaces the earlier entry.
                    var cacheService = (IDistinguishCacheHelper)services.GetService(typeof(IDistinguishCacheHelper));
                    //通过反射执行方法
                    cacheService.GetType().GetMethod(keyName ?? "").Invoke(cacheService, null);
                    // A second read is needed because the loader returns nothing and only
                    // stores its result. If the loader throws here, no entry is stored, the
                    // error goes on to the caller, and the next call tries to load again.
                    t = _memoryCache.Get<T>(keyName);//执行完以后再重新获取
                });
            }
            if (t != null)
            {
                return t;
            }
            // An empty T is returned when the loader stored null, so callers never receive null.
            return new T();
        }

        #region SetCache(ClassAndMethodName)
        /// <summary>
        /// 设置子类的标题名称的缓存
        /// </summary>
        public void SetCacheTitleName()
        {
            // The fixed section titles come first in the list, and the illness-constitution names
            // are appended after them. The list keeps that order and is not deduplicated.
            List<string> TitleNameList = new List<string>() { "基本信息", "初步诊断", "诊断", "主诉", "现病史", "既往史", "中医四诊", "望闻问切(舌/脉)", "望闻问切", "望诊", "切诊", "闻诊", "舌诊", "脉诊", "体格检查", "生命体征", "专科检查", "专科查体", "专科体检", "体检", "查体", "体质", "辅助检查化验及其他检查", "实验室及特殊检查", "实验室及器械检查", "检验及其他检查", "实验室检查", "辅助检查", "临床检验", "临床检查", "检验项", "化验", "检查计划", "治疗计划", "治疗经过", "诊疗经过", "一般状况", "一般情况", "首次病程志", "精神检查", "精神病史", "系统回顾", "个人史", "婚姻史", "婚育史", "生育史", "家族史", "月经史", "过敏史", "用药史", "疾病史", "新近病史", "新近药史", "住院医师", "医师签名", "主治医师", "病史", "现症见", "病史提示", "症状补充" };
            // Loading this pulls in CacheIllConstitution, which in turn pulls in CacheIll.
            var IllNameList = GetValue<List<IllCacheDto>>(CacheIllConstitution).Select(e => e.Name).ToList();
            TitleNameList.AddRange(IllNameList);
            _memoryCache.Set(CacheTitleName, TitleNameList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 设置所有症状的缓存
        /// </summary>
        public void SetCacheAllSym()
        {
            //设置所有症状缓存
            var AllSym = _db.Queryable<Sym>()
                                .Select<SymCacheDto>(e => new SymCacheDto()
                                {
                                    Name = e.CName.Replace(" #", "").Replace(" ", ""),
                                }, true).ToList();
            // The row whose Id is 250 gets a fixed name that overrides the cleaned database name.
            // If no such row exists, nothing changes. The true flag tells SqlSugar to fill the
            // other DTO properties by name, while Name is built from the expression. For example,
            // "头痛 #" becomes "头痛" and "头 痛" also becomes "头痛".
            var chills = AllSym.FirstOrDefault(e => e.Id == 250);
            if (chills != null) chills.Name = "恶寒";
            _memoryCache.Set(CacheAllSym, AllSym, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 设置识别的症状的缓存
        /// </summary>
        public void SetCacheSym()
        {
            var tempList = GetValue<List<string>>(CacheSpecialNegative);//获取特殊否定词的缓存
            // Recognized symptoms drop DerivedType 3 and 4 and all classification rows. The
            // DerivedType 3 rows from the same source make up CacheCleanSym, so no name appears in
            // both lists.
            var data = GetValue<List<SymCacheDto>>(CacheAllSym).Where(e => e.DerivedType != 3 && e.DerivedType != 4 && e.IsClassify == false).ToList();//获取所有症状的缓存
            // The first character must not be "无" unless the whole name is a listed special
            // negative. An empty Name fails Substring here, and the whole load then fails.
            data = data.Where(e => e.Name.Substring(0, 1) != "无" || tempList.Contains(e.Name)).ToList();//屏蔽前面有"无"的症状
            //将数据存入缓存中
            _memoryCache.Set(CacheSym, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 设置所有疾病的缓存
        /// </summary>
        public void SetCacheIll()
        {
            // The true flag fills the other IllCacheDto properties by name, while Name is taken
            // from CName.
            var allIllList = _db.Queryable<Ill>().Select<IllCacheDto>(e => new IllCacheDto() { Name = e.CName }, true).ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheIll, allIllList, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 设置同义词的缓存
        /// </summary>
        public void SetCacheSynonyms()
        {
            // Synonym names are cleaned the same way as symptom names: " #" is removed, then every
            // space.
            var data = _db.Queryable<Synonyms>()
                           .Select<SynonymsCacheDto>(e => new SynonymsCacheDto() { TblCName = e.TblCName.Replace(" #", "").Replace(" ", "") }, true)
                           .ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheSynonyms, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 设置同义词中所有症状的缓存
        /// </summary>
        public void SetCacheSynonyms_Sym()
        {
            // This key's load pulls in four other keys: synonyms, recognized symptoms (which need
            // all symptoms and special negatives), and the special details (which need the synonym
            // details).
            var SynonymsList = GetValue<List<SynonymsCacheDto>>(CacheSynonyms);//获取所有的同义词的缓存
            var IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();//获取症状的id集合
            // Only synonyms of recognized symptoms are kept, with the table name compared
            // case-insensitively to "sym". The longest names come first: a four-character synonym
            // sorts before a two-character one.
            var data = SynonymsList.Where(e => e.TblName.ToLower() == "sym" && IdList.Contains(e.TblId)).OrderByDescending(e => e.TblCName.Length).ToList();

            //单独处理的症状Id
            var detailsIdList = GetValue<List<SynonymsDetailsCacheDto>>(CacheSynonymsDetailsSpecial).Select(e => e.TblId).Distinct().ToList();
            // 44612 is added to the special symptom ids together with the TblIds from the special
            // details.
            detailsIdList.Add(44612);
            // The rows for special ids are moved to the end, and their own longest-first order is
            // kept. Example: [A len 5 id 1, B len 4 id 44612, C len 2 id 3] becomes [A, C, B].
            var detailsData = data.Where(e => detailsIdList.Contains(e.TblId)).ToList();//取出单独处理的症状同义词
            data.RemoveAll(e => detailsIdList.Contains(e.TblId));
            data.AddRange(detailsData);

            //数据未排序前的数据位置调整
            _helperExtender.DataPositionReplace(data);

            // The name for TblId 250 is replaced after the sort and the repositioning, so the new
            // length does not change the order.
            var chills = data.FirstOrDefault(e => e.TblId == 250);
            if (chills != null) chills.TblCName = "恶寒";
            _memoryCache.Set(CacheSynonyms_Sym, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 设置同义词详情的缓存
        /// </summary>
        public void SetCacheSynonymsDetails()
        {
            var IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();//获取症状的id集合
            // Select with no expression maps the entity columns onto the DTO by name.
            var data = _db.Queryable<SynonymsDetails>().Select<SynonymsDetailsCacheDto>().ToList();
            // A row is kept only if it belongs to a recognized symptom and has both a front and a
            // later part. An empty part drops the row. The list is then sorted longest TblCName
            // first.
            data = data.Where(e => IdList.Contains(e.TblId) && e.TblName.ToLower() == "sym" && e.SynonymsFrontStr.Length > 0 && e.SynonymsLaterStr.Length > 0).OrderByDescending(e => e.TblCName.Length).ToList();

            // Upper-casing runs after filtering and sorting. It changes neither the order nor
            // which rows are kept.
            data.ForEach(e =>
            {
                e.TblName = e.TblName.ToUpper();
                e.SynonymsFrontStr = e.SynonymsFrontStr.ToUpper();
                e.SynonymsLaterStr = e.SynonymsLaterStr.ToUpper();
            });

            //数据未排序前的数据位置调整
            _helperExtender.DataPositionReplace(data);
            //将数据存入缓存中
            _memoryCache.Set(CacheSynonymsDetails, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 设置特殊同义词详情的缓存
        /// </summary>
        public void SetCacheSynonymsDetailsSpecial()
        {
            // The source list is already filtered to recognized symptoms and upper-cased. This
            // keeps only SpecialTag 1 and keeps the source order.
            var data = GetValue<List<SynonymsDetailsCacheDto>>(CacheSynonymsDetails).Where(e => e.SpecialTag == 1).ToList();
            data.ForEach(e =>
            {
                e.TblName = e.TblName.ToUpper();
                e.SynonymsFrontStr = e.SynonymsFrontStr.ToUpper();
                e.SynonymsLaterStr = e.SynonymsLaterStr.ToUpper();
            });
            //将数据存入缓存中
            _memoryCache.Set(CacheSynonymsDetailsSpecial, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 病性症状词收录表的缓存
        /// </summary>
        public void SetCacheDis_Fdb()
        {
            // Only the FDName column is loaded. Duplicates and empty values are kept as the table
            // returns them.
            var data = _db.Queryable<Dis_Fdb>().Select(e => e.FDName).ToList();
            _memoryCache.Set(CacheDis_Fdb, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 特殊词典的缓存
        /// </summary>
        public void SetCacheDis_SpecialWord()
        {
            var data = _db.Queryable<Dis_SpecialWord>().Select(e => e.Pycodebf).ToList();
            // The four fixed words are added to the database words. Distinct then removes any
            // repeats, keeping each word's first position.
            data.Add("精神");
            data.Add("食欲");
            data.Add("饮食");
            data.Add("睡眠");
            data = data.Distinct().ToList();
            _memoryCache.Set(CacheDis_SpecialWord, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 方位词的缓存
        /// </summary>
        public void SetCacheDirectionPart()
        {
            // This reads the special-word table directly, so the four fixed words that
            // SetCacheDis_SpecialWord adds are not included here.
            var data = new List<string>();
            //添加特殊词典的缓存
            var SpecialWord = _db.Queryable<Dis_SpecialWord>().Select(e => e.Pycodebf).ToList();
            // Each word yields four prefixed forms, with the longer prefix first. For example "膝"
            // gives "左侧膝", "右侧膝", "左膝", "右膝".
            foreach (var item in SpecialWord)
            {
                data.Add("左侧" + item);
                data.Add("右侧" + item);
                data.Add("左" + item);
                data.Add("右" + item);
            }
            // The bare words follow all prefixed forms, and the four bare direction words come
            // last. Duplicates are not removed.
            data.AddRange(SpecialWord);
            //添加基础的方位词
            data.Add("左侧");
            data.Add("右侧");
            data.Add("左");
            data.Add("右");
            _memoryCache.Set(CacheDirectionPart, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 测试数据的缓存
        /// </summary>
        public void SetCacheDis_TestData()
        {
            var IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();//获取症状的id集合
            var data = _db.Queryable<Dis_TestData>().ToList();
            // Rows without KEY_NO are dropped before the conversion, so Convert.ToInt32 never sees
            // null. The sort uses Entry length, while only Name is transformed below.
            data = data.Where(e => e.KEY_NO.HasValue && IdList.Contains(Convert.ToInt32(e.KEY_NO))).OrderByDescending(e => e.Entry.Length).ToList();
            data.ForEach(e =>
            {
                e.Name = _commonHelper.ToUpperAsciiOnly(e.Name);
            });
            //数据未排序前的数据位置调整
            _helperExtender.DataPositionReplace(data);
            //将数据存入缓存中
            _memoryCache.Set(CacheDis_TestData, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 清洗症状的缓存
        /// </summary>
        public void SetCacheCleanSym()
        {
            // Built from all symptoms, not from the recognized list, which leaves out DerivedType
            // 3.
            var data = GetValue<List<SymCacheDto>>(CacheAllSym).Where(e => e.DerivedType == 3).Select(e => e.Name).ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheCleanSym, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 生命体征症状名称症状与符号缓存
        /// </summary>
        public void SetCacheVitalSignsTitle()
        {
            // Every value of this map is a key of the CacheVitalSignsUnit map, so a looked-up name
            // can be used to find its units. A duplicate key in this initializer would throw and
            // the load would fail.
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                //添加数据
                { "T", "体温" }, { "BP", "血压" }, { "SO2", "血氧饱和度" },{ "SPO2", "血氧" }, { "SAO2", "血氧@" }, { "GLU", "血糖" }, { "P", "心率" },{ "P@", "心律" }, { "P$", "脉搏" }, { "R", "呼吸" }
            };
            //将数据存入缓存中
            _memoryCache.Set(CacheVitalSignsTitle, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 生命体征对应单位缓存
        /// </summary>
        public void SetCacheVitalSignsUnit()
        {
            // The keys must stay in step with the values of CacheVitalSignsTitle. Each list holds
            // the units accepted for that sign.
            Dictionary<string, List<string>> data = new Dictionary<string, List<string>>
            {
                //添加数据
                { "体温", new List<string>(){ "℃", "摄氏度", "度" } },
                { "血压", new List<string>(){ "MMHG", "KPA" } },
                { "血氧饱和度", new List<string>(){ "%" } },
                { "血氧", new List<string>(){ "%" } },
                { "血氧@", new List<string>(){ "%" } },
                { "血糖", new List<string>(){ "MMOL/L" } },
                { "心率", new List<string>(){ "次/分" } },
                { "心律", new List<string>(){ "次/分" } },
                { "脉搏", new List<string>(){ "次/分" } },
                { "呼吸", new List<string>(){ "次/分" } }
            };
            //将数据存入缓存中
            _memoryCache.Set(CacheVitalSignsUnit, data, TimeSpan.FromDays(CacheTime));
        }
        
        /// <summary>
        /// 设置三段式同义词详情的缓存
        /// </summary>
        public void SetCacheSynonymsDetailsThree()
        {
            var IdList = GetValue<List<SymCacheDto>>(CacheSym).Select(e => e.Id).ToList();//获取症状的id集合
            var data = _db.Queryable<SynonymsDetails_Three>().Select<SynonymsDetails_ThreeCacheDto>().ToList();
            // All three parts must be non-empty. Unlike the two-part details, no position
            // adjustment runs afterwards, so the list stays in longest-TblCName-first order.
            data = data.Where(e => IdList.Contains(e.TblId) && e.TblName.ToLower() == "sym" && e.SynonymsFrontStr.Length > 0
            && e.SynonymsCentreStr.Length > 0 && e.SynonymsLaterStr.Length > 0).OrderByDescending(e => e.TblCName.Length).ToList();

            // The centre part is upper-cased too, along with the same fields as the two-part
            // details.
            data.ForEach(e =>
            {
                e.TblName = e.TblName.ToUpper();
                e.SynonymsFrontStr = e.SynonymsFrontStr.ToUpper();
                e.SynonymsCentreStr = e.SynonymsCentreStr.ToUpper();
                e.SynonymsLaterStr = e.SynonymsLaterStr.ToUpper();
            });
            //将数据存入缓存中
            _memoryCache.Set(CacheSynonymsDetailsThree, data, TimeSpan.FromDays(CacheTime));
        }
        
        /// <summary>
        /// 区分词典-过敏史缓存
        /// </summary>
        public void SetCacheAllergicHistory()
        {
            // The whole table is loaded as entity objects. Callers must ask for this key with a
            // list of the entity type as T. The same holds for the other history tables below.
            var data = _db.Queryable<NLP_AllergicHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheAllergicHistory, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 区分词典-输血史缓存
        /// </summary>
        public void SetCacheBloodTransfusionHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_BloodTransfusionHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheBloodTransfusionHistory, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 区分词典-疾病史缓存
        /// </summary>
        public void SetCacheDiseaseHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_DiseaseHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheDiseaseHistory, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 区分词典-家族史缓存
        /// </summary>
        public void SetCacheFamilyHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_FamilyHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheFamilyHistory, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 区分词典-传染史缓存
        /// </summary>
        public void SetCacheInfectiousHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_InfectiousHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheInfectiousHistory, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 区分词典-用药史缓存
        /// </summary>
        public void SetCacheMedicationHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_MedicationHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheMedicationHistory, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 区分词典-个人史缓存
        /// </summary>
        public void SetCachePersonalHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_PersonalHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CachePersonalHistory, data, TimeSpan.FromDays(CacheTime));
        }
        /// <summary>
        /// 区分词典-生殖史缓存
        /// </summary>
        public void SetCacheReproductiveHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_ReproductiveHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheReproductiveHistory, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 区分词典-手术、外伤史缓存
        /// </summary>
        public void SetCacheSurgicalTraumaHistory()
        {
            // Whole table loaded. T must be a list of the entity type.
            var data = _db.Queryable<NLP_SurgicalTraumaHistory>().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheSurgicalTraumaHistory, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 中医四诊缓存
        /// </summary>
        public void SetCacheTCMFourDiagnosis()
        {
            // The source is the recognized symptom list, so child ids that were filtered out there
            // (derived types 3 and 4, classification rows) are left out here too.
            var AllSym = GetValue<List<SymCacheDto>>(CacheSym).ToList();//获取识别的症状的缓存
            //查找症状字典下子节点的id值集合
            var IdList = _helperExtender.GetChildListByTblId(10638, "sym");
            var data = AllSym.Where(e => IdList.Contains(e.Id)).ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheTCMFourDiagnosis, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 特殊否定词缓存
        /// </summary>
        public void SetCacheSpecialNegative()
        {
            // Distinct runs in the query, so each negative word appears once.
            var data = _db.Queryable<Dis_SpecialNegative>().Select(e => e.Name).Distinct().ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheSpecialNegative, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 辅助词屏蔽词缓存
        /// </summary>
        public void SetCacheAidShield()
        {
            // The child-id list is stored as returned. Callers must use that list type as T.
            var data = _helperExtender.GetChildListByTblId(113, "aid");
            //将数据存入缓存中
            _memoryCache.Set(CacheAidShield, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 不是症状的体质的缓存
        /// </summary>
        public void SetCacheIllConstitution()
        {
            // The result feeds SetCacheTitleName, whose names are appended to the section titles.
            var AllIll = GetValue<List<IllCacheDto>>(CacheIll).ToList();
            //查找疾病字典下子节点的id值集合
            var IdList = _helperExtender.GetChildListByTblId(630, "ill");
            var data = AllIll.Where(e => IdList.Contains(e.Id)).ToList();

            //将数据存入缓存中
            _memoryCache.Set(CacheIllConstitution, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 不是症状的舌诊的缓存
        /// </summary>
        public void SetCacheTongueDiagnosis()
        {
            // The source is all symptoms rather than the recognized list, so entries that the
            // recognized list drops can still match here. Ids from two subtrees are joined, and a
            // repeated id does no harm because it is only tested with Contains.
            var AllSym = GetValue<List<SymCacheDto>>(CacheAllSym).ToList();//获取所有症状的缓存
            //查找症状字典下子节点的id值集合
            var IdList = _helperExtender.GetChildListByTblId(11044, "sym");
            IdList.AddRange(_helperExtender.GetChildListByTblId(14403, "sym"));
            var data = AllSym.Where(e => IdList.Contains(e.Id)).ToList();
            //将数据存入缓存中
            _memoryCache.Set(CacheTongueDiagnosis, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// 不是症状的脉诊的缓存
        /// </summary>
        public void SetCachePulseDiagnosis()
        {
            // As for tongue diagnosis, all symptoms are the source, and two subtrees are joined
            // before the match.
            var AllSym = GetValue<List<SymCacheDto>>(CacheAllSym).ToList();//获取所有症状的缓存
            //查找症状字典下子节点的id值集合
            var IdList = _helperExtender.GetChildListByTblId(7381, "sym");
            IdList.AddRange(_helperExtender.GetChildListByTblId(14405, "sym"));
            var data = AllSym.Where(e => IdList.Contains(e.Id)).ToList();
            //将数据存入缓存中
            _memoryCache.Set(CachePulseDiagnosis, data, TimeSpan.FromDays(CacheTime));
        }



        /// <summary>
        /// Her_Handling处理数据的缓存
        /// </summary>
        public void SetCacheHerHandling()
        {
            // The full table is read first and then mapped to DTOs with Mapster. The stored type
            // is the DTO list, which callers must use as T.
            var data = _db.Queryable<Her_Handling>().ToList().Adapt<List<HerHandlingDto>>();
            //将数据存入缓存中
            _memoryCache.Set(CacheHerHandling, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// sex的屏蔽缓存
        /// </summary>
        public void SetShield_Sex()
        {
            // Stored as a Shield_SexDto list, and its key has no SetCache prefix.
            var data = _db.Queryable<Shield_Sex>().ToList().Adapt<List<Shield_SexDto>>();
            //将数据存入缓存中
            _memoryCache.Set(CacheShield_Sex, data, TimeSpan.FromDays(CacheTime));
        }

        /// <summary>
        /// age疾病的屏蔽缓存
        /// </summary>
        public void SetShield_ageIll()
        {
            // Stored as a Shield_ageIllDto list, and its key has no SetCache prefix.
            var data = _db.Queryable<Shield_ageIll>().ToList().Adapt<List<Shield_ageIllDto>>();
            //将数据存入缓存中
            _memoryCache.Set(CacheShield_ageIll, data, TimeSpan.FromDays(CacheTime));
        }
        #endregion

    }
}
