/*
 * Anonymous POST endpoints return bare status-like integers for a document login: the check
 * endpoint always answers 401, while the submit endpoint compares form-posted credentials with
 * configured ones and answers 200 on a match, otherwise 401.
 */
namespace Zalvirio.Analysis.Application.Controller.Register;

/// <summary>
/// 登录模块
/// </summary>
[ApiDescriptionSettings("登录模块@1")]
public class RegisterAppService : IDynamicApiController
{
    /// <summary>
    /// 文档登录-检查
    /// </summary>
    /// <returns></returns>
    [HttpPost]
    [NonUnify]
    [AllowAnonymous]
    public int CheckUrl() => 401;

    /// <summary>
    /// 文档登录-提交
    /// </summary>
    /// <param name="auth"></param>
    /// <returns></returns>
    [HttpPost]
    [NonUnify]
    [AllowAnonymous]
    public int SubmitUrl([FromForm] SpecificationAuth auth)
    {
        var userName = App.Configuration[$"SpecificationDocumentSettings:LoginInfo:UserName"];
        var password = App.Configuration[$"SpecificationDocumentSettings:LoginInfo:Password"];

        // String equality is exact and case-sensitive, and both fields must match.
        if (auth.UserName == userName && auth.Password == password)
            return 200;
        else
            return 401;
    }
}
