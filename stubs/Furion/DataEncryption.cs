// Stand-in for the Furion framework's JWT helper: signs HS256 tokens with the key, issuer,
// audience and lifetime (minutes) of the "JWTSettings" section; the start validates them with the
// same parameters.
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Furion.DataEncryption;

public static class JWTEncryption
{
    public static string Encrypt(IDictionary<string, object> payload) =>
        Encrypt(payload, App.Configuration.GetValue<int>("JWTSettings:ExpiredTime"));

    /// <summary>
    /// A token valid for <paramref name="expiredTime"/> minutes, bound to the access token by its
    /// hash.
    /// </summary>
    public static string GenerateRefreshToken(string accessToken, int expiredTime) =>
        Encrypt(new Dictionary<string, object>
        {
            ["AccessTokenHash"] = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(accessToken)))
        }, expiredTime);

    public static TokenValidationParameters GetValidationParameters(IConfiguration configuration)
    {
        var settings = configuration.GetSection("JWTSettings");
        return new TokenValidationParameters
        {
            ValidIssuer = settings["ValidIssuer"],
            ValidAudience = settings["ValidAudience"],
            IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(settings["IssuerSigningKey"]))
        };
    }

    private static string Encrypt(IDictionary<string, object> payload, int expiredTime)
    {
        var parameters = GetValidationParameters(App.Configuration);
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Claims = payload,
            Issuer = parameters.ValidIssuer,
            Audience = parameters.ValidAudience,
            Expires = DateTime.UtcNow.AddMinutes(expiredTime),
            SigningCredentials = new SigningCredentials(parameters.IssuerSigningKey, SecurityAlgorithms.HmacSha256)
        });
    }
}
