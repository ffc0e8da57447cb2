/*
 * Numbers a sequence's elements 1, 2, 3 and so on in enumeration order by passing each element and
 * its index to idSetter; the setter's return value is discarded, and an empty sequence does
 * nothing.
 */
namespace VALNEVIK.Huxley.Report.Services.Repositories.Inventory
{
    using System;
    using System.Collections.Generic;

    using VALNEVIK.Huxley.Presentation.API.PresentationEntities;

    public static class InventoryReportRepositoryExtensions
    {
        public static void Autonumber<TReport, TProp>(this IEnumerable<TReport> list, Func<TReport, int, TProp> idSetter) where TReport : ILookupKey
        {
            var index = 1;
            foreach (var r in list)
            {
                idSetter(r, index);
                index++;
            }
        }
    }
}
