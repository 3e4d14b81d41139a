// Stand-in for the Furion framework's API-document login form.
namespace Furion.SpecificationDocument;

public class SpecificationAuth
{
    public string UserName { get; set; }

    public string Password { get; set; }
}
