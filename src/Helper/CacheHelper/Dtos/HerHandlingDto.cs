namespace Zalvirio.Analysis.Application.Helper.CacheHelper.Dtos
{
    /// <summary>
    /// Pairs an integer Id with a Name, with no other fields or logic.
    /// </summary>
    public class HerHandlingDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
