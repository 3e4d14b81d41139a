/*
 * Carries only Id and Name, filled from Test1Model by Mapster.
 */
namespace Zalvirio.Analysis.Core.DbModels
{
    public class Test1ModelDto
    {
        public int Id { get; set; }
        public  string Name { get; set;}
    }
}
