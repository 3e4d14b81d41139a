/*
 * Data record for medical material: id, CName, a classify flag, Gender and MedType text, with no
 * IsPregnancy.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 医療材料
    /// </summary>
    public class Med
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public string MedType { get; set; }
    }
}
