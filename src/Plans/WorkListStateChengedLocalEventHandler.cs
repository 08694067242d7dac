/*
 * Keeps a work plan's state in step with the work lists it generated. When a local state-change
 * event arrives for a list whose EntityTypeName is WorkPlan's full type name, the plan id is
 * parsed back out of the list's EntityId, the plan is loaded and its state is set to Active or
 * Completed to match the list.
 */
using System.Threading.Tasks;
using Jalrinix.WorkList.Works;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus;
using Volo.Abp.Uow;

namespace Jalrinix.WorkList.Plans
{
    public class WorkListStateChengedLocalEventHandler : ILocalEventHandler<WorkListStateChangedLocalEventData>, ITransientDependency
    {
        private readonly IWorkPlanRepository _workPlanRepository;
        protected ILogger<WorkListStateChengedLocalEventHandler> Logger { get; set; }

        public WorkListStateChengedLocalEventHandler(
            ILogger<WorkListStateChengedLocalEventHandler> logger,
            IWorkPlanRepository workPlanRepository)
        {
            Logger = logger ?? NullLogger<WorkListStateChengedLocalEventHandler>.Instance;
            _workPlanRepository = workPlanRepository;

        }
        /// <summary>
        /// Runs inside a unit of work so the plan update is saved together; the method is virtual
        /// so ABP's interception can apply the attribute.
        /// </summary>
        [UnitOfWork]
        public virtual async Task HandleEventAsync(WorkListStateChangedLocalEventData eventData)
        {
            // Lists created from other sources carry other type names and are ignored.
            if (eventData.Entity.EntityTypeName == typeof(WorkPlan).FullName)
            {
                var workPlanId = WorkPlan.GetIdFromEntityId(eventData.Entity.EntityId);
                if (workPlanId.HasValue)
                {
                    var workPlan = await _workPlanRepository.FindAsync(workPlanId.Value);
                    if (workPlan == null)
                    {
                        // A plan deleted since the list was created is skipped silently.
                        return;
                    }

                    // Only Active and Completed are mapped; any other list state leaves the plan
                    // unchanged and nothing is written.
                    if (eventData.Entity.State == WorkListState.Active)
                    {
                        workPlan.SetState(WorkPlanState.Active);
                        await _workPlanRepository.UpdateAsync(workPlan);
                    }
                    else if (eventData.Entity.State == WorkListState.Completed)
                    {
                        workPlan.SetState(WorkPlanState.Completed);
                        await _workPlanRepository.UpdateAsync(workPlan);
                    }
                }
                else
                {
                    // Reached when GetIdFromEntityId returns null, that is when the EntityId could
                    // not be parsed or held no usable plan id.
                    Logger.LogWarning("Can Not Found WorkPlan'Id From "+ eventData.Entity.EntityId);
                }
            }
        }
    }
}
