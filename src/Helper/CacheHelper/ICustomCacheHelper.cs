using System.Collections.Generic;

namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    /// <summary>
    /// 共用緩存管理
    /// <para>用於包含共同邏輯的通用服務</para>
    /// </summary>
    public interface ICustomCacheHelper
    {
        #region 属性
        /// <summary>
        /// 當前緩存的KeyName 前綴
        /// </summary>
        public string CacheName { get; set; }

        /// <summary>
        /// 顏色卡 緩存key
        /// </summary>
        public string CacheSym { get; }

        /// <summary>
        /// 異常症狀 緩存key
        /// </summary>
        public string CacheFoo { get; }

        /// <summary>
        /// 舌象 緩存key
        /// </summary>
        public string CacheTre { get; }

        /// <summary>
        /// 既往病症状 緩存key
        /// </summary>
        public string CacheChk { get; }

        /// <summary>
        /// 疾病史 緩存key
        /// </summary>
        public string CacheIll { get; }

        /// <summary>
        /// 一般項目 緩存key
        /// </summary>
        public string CacheWop { get; }

        /// <summary>
        /// 特殊檢查 緩存key
        /// </summary>
        public string CacheAna { get; }

        /// <summary>
        /// 处方前检查 緩存key
        /// </summary>
        public string CachePre { get; }

        /// <summary>
        /// 體溫 緩存key
        /// </summary>
        public string CacheTop { get; }

        /// <summary>
        /// 生命體徵 标题栏 緩存key
        /// </summary>
        public string CacheVitalSignsTitle { get; set; }

        /// <summary>
        /// 生命體徵 单位行 緩存key
        /// </summary>
        public string CacheVitalSignsUnit { get; set; }

        /// <summary>
        /// 檢驗項目 緩存key
        /// </summary>
        public string CacheLab { get; }

        /// <summary>
        /// 尿便項目 緩存key
        /// </summary>
        public string CacheAid { get; }

        /// <summary>
        /// 方劑 緩存key
        /// </summary>
        public string CacheFmu { get; }

        /// <summary>
        /// 高危藥品 緩存key
        /// </summary>
        public string CacheDru { get; }

        /// <summary>
        /// Get-only key; the implementation decides its value, and SetCacheMed loads the data
        /// stored under it.
        /// </summary>
        public string CacheMed { get; }

        /// <summary>
        /// Get-only key, loaded by SetCacheNur.
        /// </summary>
        public string CacheNur { get; }

        /// <summary>
        /// Both getter and setter are declared, so this key can be replaced after construction;
        /// code that stored the old key string will keep reading the old entry.
        /// </summary>
        public string CacheAnalysisFamily { get; set; }

        /// <summary>
        /// Both getter and setter are declared, so this key can be replaced at runtime, unlike the
        /// get-only keys; readers should fetch it fresh rather than keep a copy.
        /// </summary>
        public string CachePastAbandonIdList { get; set; }

        /// <summary>
        /// Only the getter is declared, so callers cannot swap the list itself, but the list stays
        /// mutable; anything added or removed here is seen by every holder of this helper.
        /// </summary>
        public List<int> keylist { get; }

        /// <summary>
        /// 体温标题 列表
        /// </summary>
        public List<string> titleNameList { get; set; }

        /// <summary>
        /// 同义词典 緩存key （基础转化）
        /// </summary>
        public string CacheSynonyms { get; }

        /// <summary>
        /// 同义词典 緩存key （基础转化）
        /// </summary>
        public string CacheSynonyms_Sym { get; }

        /// <summary>
        /// 同义词典 包含应用范围和神经网络范围(第一次筛选) 緩存key  (_Synonyms1;Symptom1;Symptom2)
        /// </summary>
        public string CacheSynonymsDetails { get; }

        /// <summary>
        /// 同义词典woei可能 包含应用范围和神经网络范围(第二次筛选) 緩存key  
        /// </summary>
        public string CacheSynonymsDetailsSpecial { get; }

        /// <summary>
        /// 同义词典 包含应用范围和神经网络范围(第二次筛选) 緩存key  (_Synonyms1;Symptom1;Symptom2)
        /// </summary>
        public string CacheSynonymsDetailsThree { get; set; }

        /// <summary>
        /// 全部症状 緩存key
        /// </summary>
        public string CacheAllSym { get; }

        /// <summary>
        /// 清洗Ont症数据，得到 其他症状 緩存key
        /// </summary>
        public string CacheCleanSym { get; }

        /// <summary>
        /// 分词差异化词库 
        /// <para>用于存放下列差异化分词</para>
        /// </summary>        
        public string CacheDis_SpecialWord { get; }


        /// <summary>
        /// 分词差异化测试数据
        /// </summary>
        public string CacheDis_TestData { get; }

        /// <summary>
        /// 分词差异化后 得到的 设置固定部位词库
        /// </summary>
        public string CacheDis_Fdb { get; }

        /// <summary>
        /// 方向和部位 联合
        /// </summary>
        public string CacheDirectionPart { get; }

        /// <summary>
        /// Get-only key, loaded by SetCacheHel.
        /// </summary>
        public string CacheHel { get; }

        /// <summary>
        /// Get-only key, loaded by SetCacheHer.
        /// </summary>
        public string CacheHer { get; }

        /// <summary>
        /// Key for an inference table, loaded by SetCacheInferExtendenInterpre.
        /// </summary>
        public string CacheInferExtendenInterpre { get; }

        /// <summary>
        /// Key for an inference table, loaded by SetCacheInferSymToIll.
        /// </summary>
        public string CacheInferSymToIll { get; }

        /// <summary>
        /// Key for an inference table, loaded by SetCacheInferSymToSyn.
        /// </summary>
        public string CacheInferSymToSyn { get; }

        /// <summary>
        /// Key for an inference table, loaded by SetCacheInferTableClass.
        /// </summary>
        public string CacheInferTableClass { get; }

        /// <summary>
        /// Key for an inference table, loaded by SetCacheInferTreeRelation.
        /// </summary>
        public string CacheInferTreeRelation { get; }

        /// <summary>
        /// 过敏史 緩存key
        /// </summary>
        public string CacheAllergicHistory { get; }

        /// <summary>
        /// 疾病史 緩存key
        /// </summary>
        public string CacheDiseaseHistory { get; }

        /// <summary>
        /// 传染病史 緩存key
        /// </summary>
        public string CacheInfectiousHistory { get; }

        /// <summary>
        /// 个人史 緩存key
        /// </summary>
        public string CachePersonalHistory { get; }

        /// <summary>
        /// 手术外伤史 緩存key
        /// </summary>
        public string CacheSurgicalTraumaHistory { get; }

        /// <summary>
        /// 生育史 緩存key
        /// </summary>
        public string CacheReproductiveHistory { get; }

        /// <summary>
        /// 用药史 緩存key
        /// </summary>
        public string CacheMedicationHistory { get; }

        /// <summary>
        /// 输血史 緩存key
        /// </summary>
        public string CacheBloodTransfusionHistory { get; }

        /// <summary>
        /// 家族史 緩存key
        /// </summary>
        public string CacheFamilyHistory { get; }

        /// <summary>
        /// Get-only key, loaded by SetSpecialNegative.
        /// </summary>
        public string CacheSpecialNegative { get; }

        /// <summary>
        /// 中医四诊 緩存key
        /// </summary>
        public string CacheTCMFourDiagnosis { get; }

        #endregion


        #region 方法

        /// <summary>
        /// 获取 当前 病种 设置的缓存过期时间
        /// </summary>
        /// <returns></returns>
        public int CacheTime { get;}

        /// <summary>
        /// 得到缓存key指向的Valu值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetValue<T>(string keyName) where T : class, new();
        

        /// <summary>
        /// 设置本病种的 同义词典
        /// </summary>
        public void SetCacheSynonyms();

        /// <summary>
        /// Loads the data for CacheSynonymsDetails, the first screening pass.
        /// </summary>
        public void SetCacheSynonymsDetails();

        /// <summary>
        /// Loads the data for CacheSynonymsDetailsThree, whose key is settable, so the target key
        /// is whatever it holds at call time.
        /// </summary>
        public void SetCacheSynonymsDetailsThree();

        /// <summary>
        /// Loads the data for CacheSynonymsDetailsSpecial, the second screening pass.
        /// </summary>
        public void SetCacheSynonymsDetailsSpecial();

        /// <summary>
        /// Loads the data for CacheSynonyms_Sym.
        /// </summary>
        public void SetCacheSynonyms_Sym();

        /// <summary>
        /// Each Set method from here on returns nothing and takes no arguments, so it works only
        /// from this helper's own state, such as the key prefix; the result is read back through
        /// GetValue with the matching key.
        /// </summary>
        public void SetAllergicHistory();

        public void SetCacheAid();

        public void SetCacheAllSym();

        public void SetCacheAna();

        public void SetCacheAnalysisFamily();

        public void SetCacheChk();

        public void SetCacheCleanSym();

        public void SetCacheDirectionPart();

        public void SetCacheDis_Fdb();

        public void SetCacheDis_SpecialWord();

        public void SetCacheDis_TestData();

        public void SetCacheDru();

        public void SetCacheFmu();

        public void SetCacheFoo();

        public void SetCacheHel();

        public void SetCacheHer();

        public void SetCacheIll();

        public void SetCacheInferExtendenInterpre();

        public void SetCacheInferSymToIll();

        public void SetCacheInferSymToSyn();

        public void SetCacheInferTableClass();

        public void SetCacheInferTreeRelation();

        public void SetCacheLab();

        public void SetCacheMed();

        public void SetCacheNur();

        /// <summary>
        /// Loads the data for CachePastAbandonIdList, using that key's current value.
        /// </summary>
        public void SetCachePastAbandonIdList();

        public void SetCachePre();

        public void SetCacheSym();

        public void SetCacheTop();

        public void SetCacheTre();

        public void SetCacheWop();

        /// <summary>
        /// Fills CacheName, the key prefix. Since the prefix is settable, call this before the
        /// other Set methods if the keys are built from it.
        /// </summary>
        public void SetCacheName();

        public void SetDiseaseHistory();

        public void SetInfectiousHistory();

        public void SetPersonalHistory();

        public void SetSpecialNegative();

        public void SetSurgicalTraumaHistory();

        public void SetTCMFourDiagnosis();

        /// <summary>
        /// Loads the header row for vital signs; the key is settable.
        /// </summary>
        public void SetVitalSignsTitle();

        /// <summary>
        /// Loads the unit row for vital signs; the key is settable.
        /// </summary>
        public void SetVitalSignsUnit();
        #endregion

    }
}
