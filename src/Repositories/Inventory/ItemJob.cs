/*
 * Holds a job's names, contact, manager, flags, optional start and end dates and completion
 * percentage; SubJobOf and LinkedCustomerCardId are nullable ints, so a job can carry neither
 * reference.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    using System;

    public class ItemJob
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Identifier { get; set; }

        public string Description { get; set; }

        public string Contact { get; set; }

        public string Manager { get; set; }

        public bool IsTrackingReimbursements { get; set; }

        public bool IsHeader { get; set; }

        public bool IsVisible { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public decimal PercentCompleted { get; set; }

        public int? SubJobOf { get; set; }

        public int? LinkedCustomerCardId { get; set; }
    }
}
