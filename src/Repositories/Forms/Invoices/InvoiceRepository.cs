using System.Linq;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories.Utilities;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses;
using VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses;
using VALNEVIK.Huxley.Report.Services.Entities.Forms.Invoices.Base;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.QuerySpec;
using SD.LLBLGen.Pro.QuerySpec.Adapter;

namespace VALNEVIK.Huxley.Report.Services.Repositories.Forms.Invoices
{
	internal static class InvoiceRepository
	{
		public static short GetGSTReportingFreq(IDataAccessAdapter adapter, QueryFactory factory)
		{
			var baslinkOption = factory.BaslinkOption.Include(BaslinkOptionFields.GstreportingFreq);
			var nzGstReturnOption = factory.NzgstreturnOption.Include(NzgstreturnOptionFields.ReportingFrequency);
			var licence = factory.Licence.Include(LicenceFields.ComplianceRegion);

			// If there is no licence row, the region is 0, which takes the second branch.
			var complianceRegion = adapter.FetchQuery(licence).OfType<LicenceEntity>().Select(x => x.ComplianceRegion).FirstOrDefault();

			// Region 61 reads the frequency from BaslinkOption. Any other region reads
			// NzgstreturnOption and returns 0 when no row exists.
			return complianceRegion == 61
				? adapter.FetchQuery(baslinkOption).OfType<BaslinkOptionEntity>().Select(x => x.GstreportingFreq).FirstOrDefault()
				: adapter.FetchQuery(nzGstReturnOption).OfType<NzgstreturnOptionEntity>().Select(x => (short?)x.ReportingFrequency).FirstOrDefault() ?? 0;

		}

		private static readonly int[] FreightLineComponentType =
		{
			2,
			3,
			4
		};

		private static readonly int[] TaxLineComponentType =
		{
			2,
			3
		};

	}
}
