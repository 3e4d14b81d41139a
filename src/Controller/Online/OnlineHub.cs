/*
 * A SignalR hub served at /hubs/OnlineHub that gets the memory cache and the SqlSugar client
 * through dependency injection. Its connect and disconnect handlers add nothing and just hand the
 * call on to the base Hub.
 */
using Zalvirio.Analysis.Application.Helper.Filter;
using Furion.InstantMessaging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Caching.Memory;
using SqlSugar;
using System.Threading.Tasks;

namespace Zalvirio.Analysis.Application.Controller.Online
{
    [MapHub("/hubs/OnlineHub")]
    [TypeFilter(typeof(LoggerActionFilter))]
    public class OnlineHub : Hub
    {
        private readonly IMemoryCache _memoryCache;
        private readonly SqlSugarClient _db;

        public OnlineHub(IMemoryCache memoryCache, ISqlSugarClient db)
        {
            this._memoryCache = memoryCache;
            // The cast needs the injected ISqlSugarClient to be a SqlSugarClient instance; any
            // other implementation throws InvalidCastException when the hub is built.
            this._db = (SqlSugarClient)db;
        }

        public override Task OnConnectedAsync()
        {
            return base.OnConnectedAsync();
        }

        public override Task OnDisconnectedAsync(System.Exception exception)
        {
            return base.OnDisconnectedAsync(exception);
        }
    }
}
