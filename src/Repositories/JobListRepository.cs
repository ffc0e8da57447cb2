/*
 * Lists jobs for the job report and works out each job's place in the job tree. UpdateParentName
 * builds each job's path by joining its ancestors' identifiers, with no separator. GetJobList
 * sorts jobs by that path, GrandParent, so a parent's path is a prefix of its sub-jobs' paths and
 * sorts before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.API.Enums;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;
using SD.LLBLGen.Pro.ORMSupportClasses;

using VALNEVIK.Huxley.Report.Services.Repositories.Helpers;

namespace VALNEVIK.Huxley.Report.Services.Repositories
{
    internal static class JobListRepository
    {
        /// <summary>
        /// Every job, with its linked customer's name, its level and its parent's identifier, in the
        /// order of the jobs' full paths, so that each header comes before its sub-jobs.
        /// </summary>
        public static IEnumerable<IRptJob> GetJobList(IAdapterContext context)
        {
            using (var adapter = new HuxleyAdapter(context.DbConnection))
            {
                var jobs = JobHelper.GetJobs(adapter);
                return jobs.Values.OrderBy(j => j.GrandParent).ToList<IRptJob>();
            }
        }

        /// <summary>
        /// If the parent's path is still empty, this first computes it recursively and stores it in
        /// the parent's GrandParent. It then sets this job's SubJobOf and Level and returns the
        /// parent's path plus its own identifier. For root A, child B and grandchild C, C gets
        /// level 3 and path "ABC". A ParentPtr missing from the dictionary makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static string UpdateParentName(Dictionary<int, RptJob> jobs, RptJob currentJob)
        {
            if (currentJob.ParentPtr.HasValue)
            {
                var parentJob = jobs[currentJob.ParentPtr.Value];
                if (string.IsNullOrEmpty(parentJob.GrandParent))
                {
                    parentJob.GrandParent = UpdateParentName(jobs, parentJob);
                }

                currentJob.SubJobOf = parentJob.Identifier;
                currentJob.Level = parentJob.Level + 1;

                return parentJob.GrandParent + currentJob.Identifier;        
            }

            currentJob.Level = 1;
            return currentJob.Identifier;
        }
    }
}
