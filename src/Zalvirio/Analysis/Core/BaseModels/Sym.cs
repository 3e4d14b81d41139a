/*
 * Data record for a sign: id, CName, a classify flag, Gender, an integer DerivedType and SymType
 * text, with no IsPregnancy.
 */
namespace Zalvirio.Analysis.Core.BaseModels
{
    /// <summary>
    /// 体征
    /// </summary>
    public class Sym
    {
        public int Id { get; set; }
        public string CName { get; set; }
        public bool IsClassify { get; set; }
        public int Gender { get; set; }
        public int DerivedType { get; set; }
        public string SymType { get; set; }
    }
}
