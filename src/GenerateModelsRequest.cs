using System.ComponentModel.DataAnnotations;

namespace Zalvirio.Analysis.Application
{
    public class GenerateModelsRequest
    {
        [Required(ErrorMessage = "{0} 是必须的！")]
        public string dataBaseName { get; set; }

        [Required(ErrorMessage = "{0} 是必须的！")]
        public string modelNamespaceName { get; set; }
    }
}
