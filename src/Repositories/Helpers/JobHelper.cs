/*
 * Loads every job, joined to its linked customer card, into a dictionary by job id. It then walks
 * the dictionary once and hands each job, together with the whole map, to UpdateParentName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Helpers
{
    internal static class JobHelper
    {
        /// <summary>
        /// Every job by its id, with its linked customer's name, and its level, parent identifier
        /// and full path set.
        /// </summary>
        public static Dictionary<int, RptJob> GetJobs(HuxleyAdapter adapter)
        {
            var factory = new QueryFactory();
            // The left join keeps jobs that have no linked customer or whose card is missing.
            // Their card columns come back null, so IsIndividual is read as bool?.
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
            // The keys are job record ids, and a repeated id would make ToDictionary throw.
            var jobs = adapter.FetchQuery(query).ToDictionary(j => j.Id);
            // This pass starts only after the fetch, so every job is already in the dictionary,
            // including parents that come later in the result.
            foreach (var job in jobs.Values)
            {
                // The result of UpdateParentName is stored in GrandParent.
                job.GrandParent = JobListRepository.UpdateParentName(jobs, job);
            }
            return jobs;
        }
    }
}
