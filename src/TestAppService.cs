/*
 * Exposes sample endpoints as a dynamic API controller that needs authorization unless a method
 * allows anonymous access. The endpoints read a cached value, issue a JWT and refresh token for an
 * id, and throw sample errors. Others create the database and Test1Model table, generate model
 * classes from a tenant database, read and write Test1Model rows, map them to Test1ModelDto and
 * send a test mail. All database work goes through the one injected SqlSugar client.
 */
using Zalvirio.Analysis.Application.Helper.CacheHelper;
using Zalvirio.Analysis.Application.Helper.MailHelper;
using Zalvirio.Analysis.Application.Test.Response;
using Zalvirio.Analysis.Core;
using Zalvirio.Analysis.Core.DbModels;
using Furion;
using Furion.DataEncryption;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using MailKit;
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using MimeKit;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application
{
    [Authorize]
    public class TestAppService : IDynamicApiController
    {
        private readonly ITestService _systemService;
        private readonly ISqlSugarClient _db;
        private readonly IMemoryCache _memoryCache;
        private readonly ICustomCacheHelper _cacheHelper;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly ISendMailHelper _sendMailHelper;

        public TestAppService(
            IHttpContextAccessor contextAccessor,
            ISendMailHelper sendMailHelper,
            ITestService systemService,
            ISqlSugarClient db,
            IMemoryCache memoryCache,
            ICustomCacheHelper cacheHelper)
        {
            _contextAccessor = contextAccessor;

            _systemService = systemService;
            _db = db;
            _memoryCache = memoryCache;
            _cacheHelper = cacheHelper;

            _sendMailHelper = sendMailHelper;
        }

        [AllowAnonymous]
        public object GetCacheValue()
        {
            // Looks up the entry stored under the helper's own CacheName key.
            return _cacheHelper.GetValue<object>(_cacheHelper.CacheName);
        }

        [AllowAnonymous]
        public GetTokenResponse GetToken(int id)
        {
            var dic = new Dictionary<string, object>();
            // The id is the only payload entry, under the claim name UserId.
            dic.Add("UserId", id);

            string token = JWTEncryption.Encrypt(dic);
            // The refresh token is bound to this access token; 30 * 24 * 60 = 43200 minutes, which
            // is thirty days.
            string reToken = JWTEncryption.GenerateRefreshToken(token, 30 * 24 * 60);

            // Both tokens also go out as response headers, the refresh token as x-access-token,
            // while the body carries only the access token.
            _contextAccessor.HttpContext.Response.Headers["access-token"] = token;
            _contextAccessor.HttpContext.Response.Headers["x-access-token"] = reToken;

            return new GetTokenResponse { Id = id, AccessToken = token };
        }

        public string GetDescription()
        {
            return _systemService.GetDescription();
        }

        [AllowAnonymous]
        public string GetExpectionCode1(string content)
        {
            // Raises a Furion friendly exception with error code -1 and the given content as its
            // argument, so the method never returns normally.
            throw Oops.Oh(-1, content);
        }

        [AllowAnonymous]
        public string GetExpectionCode2()
        {
            throw Oops.Oh(-2);
        }

        [AllowAnonymous]
        public string GetExpectionCode3()
        {
            // A plain exception rather than a friendly one, to show how the framework treats an
            // ordinary error beside the two coded ones.
            throw new NullReferenceException();
        }

        [AllowAnonymous]
        public async Task<bool> GenerateDataTable()
        {
            // The database is created first, since the table needs it; then InitTables creates or
            // updates the Test1Model table from the class.
            _db.DbMaintenance.CreateDatabase();
            _db.CodeFirst.InitTables<Test1Model>();
            return await Task.FromResult(true);
        }

        [AllowAnonymous]
        public async Task<bool> GenerateModels(GenerateModelsRequest generateModelsRequest)
        {
            // Switches to the tenant connection whose config id equals dataBaseName.
            var newdb = _db.AsTenant().GetConnection(generateModelsRequest.dataBaseName);
            // Doubled braces leave single-brace placeholders such as {ClassName}, which SqlSugar
            // fills for each table; only dataBaseName is filled in now, in the Tenant attribute.
            var classTemplate = @$"{{using}}
namespace {{Namespace}}
{{
{{ClassDescription}}{{SugarTable}}
    [Tenant(""{generateModelsRequest.dataBaseName}"")]
    public partial class {{ClassName}}
    {{
           public {{ClassName}}(){{
{{Constructor}}
           }}
{{PropertyName}}
    }}
}}
";

            // The namespace Zalvirio.Analysis.Application becomes Zalvirio.Analysis. after the
            // replace. For modelNamespaceName Models, this gives folder
            // ..\Zalvirio.Analysis.Core\Models, relative to the working directory, and namespace
            // Zalvirio.Analysis.Core.Models.
            newdb.DbFirst.IsCreateAttribute(true).IsCreateDefaultValue(true)
           .SettingClassTemplate(old => {
               return classTemplate;
           })
           .CreateClassFile("..\\" + GetType().Namespace.Replace("Application", "") + "Core\\" + generateModelsRequest.modelNamespaceName, GetType().Namespace.Replace("Application", "") + "Core." + generateModelsRequest.modelNamespaceName);//命名空间

            return await Task.FromResult(true);
        }

        [AllowAnonymous]
        public async Task<bool> AddTest1Model(Test1Model test1Model)
        {
            // True only when at least one row was inserted.
            return await _db.Insertable(test1Model).ExecuteCommandAsync()>0;
        }

        [AllowAnonymous]
        public async Task<List<Test1Model>> GetAllTest1Model()
        {
            // Loads the whole table with no filter or paging.
            return await _db.Queryable<Test1Model>().ToListAsync();
        }

        [AllowAnonymous]
        public async Task SendMail()
        {
            // The outer await waits for the inner work, so the exception thrown inside reaches
            // this method's caller.
            await Task.Run(async ()=> {

                // SendMail logs a failure and gives false; the caller then gets an error answer.
                if (!await _sendMailHelper.SendMail("测试","测试内容",MessagePriority.Normal))
                {
                    throw new InvalidOperationException("邮件发送失败");
                }
            });
        }

        [AllowAnonymous]
        public async Task<List<Test1ModelDto>> GetAllTest1ModelDto()
        {
            var models = await _db.Queryable<Test1Model>().ToListAsync();
            // Mapster builds a new list, copying members whose names match the DTO's Id and Name.
            return models.Adapt<List<Test1ModelDto>>();
        }

        /// <summary>
        /// Unlike the other data endpoints, delete and update keep the class-level authorization;
        /// both match the row by the entity's primary key.
        /// </summary>
        public async Task<bool> DeleteTest1Model(Test1Model test1Model)
        {
            return await _db.Deleteable(test1Model).ExecuteCommandAsync()>0;
        }

        public async Task<bool> UpdateTest1Model(Test1Model test1Model)
        {
            return await _db.Updateable(test1Model).ExecuteCommandAsync() > 0;
        }
    }
}
