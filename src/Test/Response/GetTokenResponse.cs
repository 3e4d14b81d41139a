/*
 * Holds the id and the access token that GetToken returns.
 */
namespace Zalvirio.Analysis.Application.Test.Response
{
    public class GetTokenResponse
    {
        public int Id { get; set; }

        public string AccessToken { get; set; }
    }
}
