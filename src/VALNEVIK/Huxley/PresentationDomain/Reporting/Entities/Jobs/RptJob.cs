/*
 * Describes one job, its dates, completion, place in the job tree and linked customer, as a plain
 * serializable row.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Jobs;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Jobs
{
    [Serializable]
    public class RptJob : IRptJob
    {
        public int Id { get; set; }
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Contact { get; set; }
        public string Manager { get; set; }
        /// <summary>
        /// A double, not a decimal, and no range is checked.
        /// </summary>
        public double PercentCompleted { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsTrackingReimbursements { get; set; }
        public bool IsHeader { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// ParentPtr, SubJobOf, Level and GrandParent are set separately, and nothing here keeps
        /// them consistent with each other.
        /// </summary>
        public int? ParentPtr { get; set; }
        public string SubJobOf { get; set; }
        public int Level { get; set; }

        /// <summary>
        /// The identifiers of the job's ancestors and its own, joined.
        /// </summary>
        public string GrandParent { get; set; }
        public int? LinkedCustomerCardId { get; set; }
        public string LinkedCustomerName { get; set; }
    }
}
