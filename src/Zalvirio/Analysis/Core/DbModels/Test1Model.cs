/*
 * SqlSugar entity with an auto-incremented primary key Id, plus Name.
 */
using SqlSugar;

namespace Zalvirio.Analysis.Core.DbModels
{
    public class Test1Model
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
