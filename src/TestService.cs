/*
 * Returns a fixed description through ITestService; ITransient registers TestService with a new
 * instance per resolution.
 */
using Zalvirio.Analysis.Core;
using Furion.DependencyInjection;

namespace Zalvirio.Analysis.Application
{
    public interface ITestService
    {
        string GetDescription();
    }

    public class TestService : ITestService, ITransient
    {
        public string GetDescription()
        {
            return "Zalvirio 后端API项目模板。";
        }
    }
}
