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
                var factory = new QueryFactory();
                var query = factory.Create()
                    .From(factory.Job.LeftJoin(factory.Card).On(JobFields.LinkedCustomerId == CardFields.RecordId))
                    .Select(JobFields.RecordId, JobFields.Identifier, JobFields.Name, JobFields.Description, JobFields.Contact,
                        JobFields.Manager, JobFields.PercentCompleted, JobFields.StartDate, JobFields.FinishDate,
                        JobFields.IsTrackingReimbursements, JobFields.IsHeader, JobFields.IsVisible, JobFields.ParentJobId,
                        JobFields.LinkedCustomerId, CardFields.IsIndividual, CardFields.CompanyName, CardFields.Name, CardFields.Name2)
                    .WithProjector(f => new RptJob
                    {
                        Id = f.Get<int>(0),
                        Identifier = f.Get<string>(1),
                        Name = f.Get<string>(2),
                        Description = f.Get<string>(3),
                        Contact = f.Get<string>(4),
                        Manager = f.Get<string>(5),
                        PercentCompleted = f.Get<double>(6),
                        StartDate = f.Get<DateTime?>(7),
                        EndDate = f.Get<DateTime?>(8),
                        IsTrackingReimbursements = f.Get<bool>(9),
                        IsHeader = f.Get<bool>(10),
                        IsVisible = f.Get<bool>(11),
                        ParentPtr = f.Get<int?>(12),
                        LinkedCustomerCardId = f.Get<int?>(13),
                        LinkedCustomerName = CardHelper.GetCardName(f.Get<bool?>(14), f.Get<string>(15), f.Get<string>(16), f.Get<string>(17))
                    });
                var jobs = adapter.FetchQuery(query).ToDictionary(j => j.Id);
                foreach (var job in jobs.Values)
                {
                    job.GrandParent = UpdateParentName(jobs, job);
                }
                return jobs.Values.OrderBy(j => j.GrandParent).ToList<IRptJob>();
            }
        }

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
