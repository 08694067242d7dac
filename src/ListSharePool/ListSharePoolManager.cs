/*
 * Moves work-hour sheets through the shared pool: SharedAsync puts a sheet in the pool or
 * refreshes its existing entry, and AuditListSharedRequestAsync settles a pending entry. Settling
 * writes a ListShareResult audit record, removes the pool entry and, when the result is Apply,
 * asks the company sheet manager to copy the sheet. A sheet must therefore be shared before it can
 * be audited, and each audit consumes the entry, so a second audit of the same sheet throws until
 * the sheet is shared again.
 */
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using Jalrinix.WorkList.Settings;
using Microsoft.Extensions.Localization;
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Services;

namespace Jalrinix.WorkList.ListSharePool
{
    public class ListSharePoolManager : DomainService, IListSharePoolManager
    {
        private readonly IListDataRepository _listDataRepository;
        private readonly IListSharePoolDataRepository _listSharePoolDataRepository;
        private readonly IListShareResultRepository _listShareResultRepository;
        private readonly ICompanyListDataManager _companyListDataManager;
        public ListSharePoolManager(
            IListDataRepository listDatas,
            IListSharePoolDataRepository listSharePoolDatas,
            IListShareResultRepository listShareResults,
            ICompanyListDataManager companyListDataManager
            )
        {
            _listDataRepository = listDatas;
            _listSharePoolDataRepository = listSharePoolDatas;
            _listShareResultRepository = listShareResults;
            _companyListDataManager= companyListDataManager;
        }

        /// <summary>
        /// Type and name are read from the current sheet, while ShareRange comes from the pool
        /// entry. GetAsync on the sheet runs first, so a missing sheet fails before the pool is
        /// checked.
        /// </summary>
        public async  Task<ListShareResult> AuditListSharedRequestAsync(
            Guid listDataId, 
            string reason, 
            AuditListShareResultState result,
            Guid auditor)
        {
            // 审核人步骤
            // 1. 生成审核记录
            // 2. 从数据池中删除数据
            // 3. 如果是同意分享，将工时单副本添加到公司库中
            var listData = await _listDataRepository.GetAsync(listDataId);
            var sharedData = await _listSharePoolDataRepository.FindByListDataAsync(listDataId);
            // No pool entry means the sheet was never shared or was already audited; the request
            // is rejected.
            if (sharedData == null)
            {
                throw new AbpException($"数据{listDataId}不存在！");
            }
            var sharedResult = new ListShareResult(
                GuidGenerator.Create(),
                listDataId,
                listData.ListDataType,
                listData.Name,
                sharedData.ShareRange,
                reason,
                auditor,
                CurrentTenant.Id);
            // The constructor leaves Result null, so it is set here before the record is stored.
            sharedResult.SetResult(result);
            //插入审核结果
            await _listShareResultRepository.InsertAsync(sharedResult);
            //从共享数据池中删除数据
            await _listSharePoolDataRepository.DeleteAsync(sharedData);
            //插入公司库中
            if (result == AuditListShareResultState.Apply)
            {
                // Only an Apply result copies the sheet into the company library; any other result
                // just records the decision and drops the entry.
                await _companyListDataManager.CopyFromListDataAsync(listDataId);
            }
            return sharedResult;
        }

        /// <summary>
        /// Keeps at most one pool entry per sheet: an existing entry is updated in place instead of
        /// a second one being inserted.
        /// </summary>
        public async Task<ListSharePoolData> SharedAsync(
            ListData list,
            ListShareRangeType shareRange 
            )
        {
            var searchData = await _listSharePoolDataRepository.FindByListDataAsync(list.Id);
            
            if (searchData != null)
            {
                // Refreshes name and range only; the stored ListDataType keeps the value it had
                // when the entry was first created.
                searchData.SetListDataName(list.Name);
                searchData.SetShareRange(shareRange);
                searchData = await _listSharePoolDataRepository.UpdateAsync(searchData);
            }
            else
            {
                // New entries take the tenant from the current context, not from the sheet.
                searchData = new ListSharePoolData(
                    GuidGenerator.Create(),
                    list.Id,
                    list.ListDataType,
                    list.Name,
                    shareRange,
                    CurrentTenant.Id
                    );
                searchData = await _listSharePoolDataRepository.InsertAsync(searchData);
            }
            // 列入公共池,并需要通过审核
            return searchData;
        }
    }
}
