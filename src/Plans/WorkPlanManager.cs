using System;
using System.Threading.Tasks;
using Jalrinix.AbpExtensions.Users;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Settings;
using Jalrinix.WorkList.Works;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp;
using Volo.Abp.Domain.Services;
using Volo.Abp.SimpleStateChecking;
using Volo.Abp.Specifications;
using Volo.Abp.Threading;

namespace Jalrinix.WorkList.Plans
{
    /// <summary>
    /// Domain service for creating work lists from plans.
    /// </summary>
    public class WorkPlanManager : DomainService, IWorkPlanManager
    {
        public async Task CreateWorkListAsync(WorkPlan workPlan, DateTime? beginTime = null, DateTime? endTime = null)
        {

        }
    }
}
