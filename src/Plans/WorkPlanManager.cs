/*
 * Expands a work plan into concrete work lists: CreateWorkListAsync loads the plan's template
 * sheet with its items and, for every plan member, inserts a work list plus one work list item per
 * template item. Each list stores WorkPlan's full type name and the plan's GetEntityId string,
 * which is how later list state changes are traced back to the plan.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.AbpExtensions.Users;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Settings;
using Jalrinix.WorkList.Works;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Services;
using Volo.Abp.SimpleStateChecking;
using Volo.Abp.Specifications;
using Volo.Abp.Threading;

namespace Jalrinix.WorkList.Plans
{
    public class WorkPlanManager : DomainService, IWorkPlanManager
    {
        private readonly IListDataRepository _listDataRepository;
        private readonly IWorkListRepository _workListRepository;
        private readonly IWorkListItemRepository _workListItemRepository;

        public WorkPlanManager(
            IListDataRepository listDatas,
            IWorkListRepository workLists,
            IWorkListItemRepository workListItems)
        {
            _listDataRepository = listDatas;
            _workListRepository = workLists;
            _workListItemRepository = workListItems;
        }

        /// <summary>
        /// One work list per member, each with the items of the plan's template. The lists are keyed
        /// to the plan, so their creation event marks the plan Active.
        /// </summary>
        public async Task CreateWorkListAsync(WorkPlan workPlan, DateTime? beginTime = null, DateTime? endTime = null)
        {
            // Without explicit times the lists start now and last as long as the plan window: a
            // plan of 08:00-12:00 with beginTime 14:00 gives end 18:00; an explicit endTime
            // overrides the derived duration.
            var begin = beginTime ?? DateTime.Now;
            var end = endTime ?? begin + (workPlan.EndDate - workPlan.BeginDate);
            var listData = await _listDataRepository.GetWithDetailsAsync(workPlan.ListDataId);
            // A missing template raises EntityNotFoundException before any list is written.
            if (listData.IsNull())
            {
                throw new EntityNotFoundException(typeof(ListData), workPlan.ListDataId);
            }

            // A plan with no members creates nothing.
            foreach (var member in workPlan.Members)
            {
                var workList = new Works.WorkList(GuidGenerator.Create(), workPlan.Title, begin, end, listData.List.Description,
                    typeof(WorkPlan).FullName, workPlan.GetEntityId(), member.UserId, member.UserName,
                    workPlan.ListDataId, workPlan.TenantId);
                if (workPlan.WorkIdentityId.HasValue)
                {
                    workList.SetWorkIdentityId(workPlan.WorkIdentityId.Value);
                }

                // The list is inserted before its items, which reference its Id.
                await _workListRepository.InsertAsync(workList);
                foreach (var item in listData.Items)
                {
                    // Each item becomes a new entity with its own id; ResultDataType and
                    // ListOptionId are copied through the initializer because the constructor does
                    // not take them.
                    await _workListItemRepository.InsertAsync(new WorkListItem(GuidGenerator.Create(), workList.Id, item.Name,
                        item.Description, null, item.EntityTypeName, item.EntityId, item.Group, sort: item.Sort)
                    {
                        ResultDataType = item.ResultDataType,
                        ListOptionId = item.ListOptionId
                    });
                }
            }
        }
    }
}
