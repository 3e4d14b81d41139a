using System.ComponentModel.DataAnnotations;

namespace Zalvirio.Analysis.Application
{
    public class GenerateModelsRequest
    {
        /// <summary>
        /// This is the tenant connection id, and it is also written into each generated class's
        /// Tenant attribute.
        /// </summary>
        [Required(ErrorMessage = "{0} 是必须的！")]
        public string dataBaseName { get; set; }

        // A dotted C# name: it becomes the namespace and the folder under Core, so it cannot leave that folder.
        [Required(ErrorMessage = "{0} 是必须的！")]
        [RegularExpression(@"^[A-Za-z_]\w*(\.[A-Za-z_]\w*)*$", ErrorMessage = "{0} 必须是命名空间名称！")]
        public string modelNamespaceName { get; set; }
    }
}
