/*
 * Declares a cache contract: string properties that hold key names, one integer CacheTime, a
 * generic GetValue lookup by key name, and parameterless Set methods that fill entries. Readers
 * pass a key string to GetValue. The Set methods receive no data, so what they store comes from
 * the implementation itself. Nothing in this contract requires a Set method to run before its key
 * is read.
 */
namespace Zalvirio.Analysis.Application.Helper.CacheHelper
{
    public interface IDistinguishCacheHelper
    {
        string CacheAllergicHistory { get; }
        string CacheAllSym { get; }
        string CacheBloodTransfusionHistory { get; }
        string CacheCleanSym { get; }
        string CacheDirectionPart { get; }
        string CacheDis_Fdb { get; }
        string CacheDis_SpecialWord { get; }
        string CacheDis_TestData { get; }
        string CacheDiseaseHistory { get; }
        string CacheFamilyHistory { get; }
        string CacheIll { get; }
        string CacheInfectiousHistory { get; }
        string CacheMedicationHistory { get; }
        string CachePersonalHistory { get; }
        string CacheReproductiveHistory { get; }
        string CacheSpecialNegative { get; }
        string CacheSurgicalTraumaHistory { get; }
        string CacheSym { get; }
        string CacheSynonyms { get; }
        string CacheSynonyms_Sym { get; }
        string CacheSynonymsDetails { get; }
        string CacheSynonymsDetailsSpecial { get; }
        string CacheSynonymsDetailsThree { get; }
        string CacheTCMFourDiagnosis { get; }
        /// <summary>
        /// This is the only numeric property here, and the contract fixes no unit for it.
        /// </summary>
        int CacheTime { get; }
        string CacheVitalSignsTitle { get; }
        string CacheVitalSignsUnit { get; }
        string CacheAidShield { get; }
        string CacheIllConstitution { get; }
        string CacheTongueDiagnosis { get; }
        string CachePulseDiagnosis { get; }
        string CacheTitleName { get; }
        string CacheHerHandling { get; }
        string CacheShield_Sex { get; }
        string CacheShield_ageIll { get; }

        /// <summary>
        /// The constraint limits T to reference types with a public parameterless constructor, so
        /// an implementation can create a T itself. keyName is a plain string, so any text is
        /// accepted, not only the properties above.
        /// </summary>
        T GetValue<T>(string keyName) where T : class, new();

        /// <summary>
        /// The setters return void, so a caller learns nothing through this contract about whether
        /// loading succeeded.
        /// </summary>
        void SetCacheAidShield();

        void SetCacheAllergicHistory();

        void SetCacheAllSym();

        void SetCacheBloodTransfusionHistory();

        void SetCacheCleanSym();

        void SetCacheDirectionPart();

        void SetCacheDiseaseHistory();

        void SetCacheDis_Fdb();

        void SetCacheDis_SpecialWord();

        void SetCacheDis_TestData();

        void SetCacheFamilyHistory();

        void SetCacheHerHandling();

        void SetCacheIll();

        void SetCacheIllConstitution();

        void SetCacheInfectiousHistory();

        void SetCacheMedicationHistory();

        void SetCachePersonalHistory();

        void SetCacheReproductiveHistory();

        void SetCacheSpecialNegative();

        void SetCacheSurgicalTraumaHistory();

        void SetCacheSym();

        void SetCacheSynonyms();

        void SetCacheSynonymsDetails();

        void SetCacheSynonymsDetailsSpecial();

        void SetCacheSynonymsDetailsThree();

        void SetCacheSynonyms_Sym();

        void SetCacheTCMFourDiagnosis();

        void SetCacheTitleName();

        void SetCacheTongueDiagnosis();

        void SetCacheVitalSignsTitle();

        void SetCacheVitalSignsUnit();

        /// <summary>
        /// This setter lacks the Cache prefix, though its key property is named CacheShield_ageIll;
        /// the same holds for SetShield_Sex.
        /// </summary>
        void SetShield_ageIll();

        void SetShield_Sex();
    }
}
