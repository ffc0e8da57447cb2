using System.Collections.Generic;
using System.Data.SqlClient;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.API.Query.AdvanceFilters;
using VALNEVIK.Huxley.API.Query.Filters;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.RelationClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Interfaces.Repositories;
using VALNEVIK.Huxley.Utilities.Security;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class JobListRepository
    {
        /// <summary>
        /// Returns the job's full path as its ancestors' identifiers concatenated with no
        /// separator, and sets SubJobOf and Level along the way. Each parent's path is cached in
        /// GrandParent so it is worked out only once.
        /// </summary>
        public static string UpdateParentName(Dictionary<int, RptJob> jobs, RptJob currentJob)
        {
            if (currentJob.ParentPtr.HasValue)
            {
                // Throws KeyNotFoundException when the parent is not in the dictionary, and a
                // parent cycle recurses without end.
                var parentJob = jobs[currentJob.ParentPtr.Value];
                if (string.IsNullOrEmpty(parentJob.GrandParent))
                {
                    parentJob.GrandParent = UpdateParentName(jobs, parentJob);
                }

                currentJob.SubJobOf = parentJob.Identifier;
                // A top-level job is level 1, so each step down the hierarchy adds one.
                currentJob.Level = parentJob.Level + 1;

                return parentJob.GrandParent + currentJob.Identifier;        
            }

            currentJob.Level = 1;
            return currentJob.Identifier;
        }
    }
}
