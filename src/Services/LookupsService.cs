/*
 * Serves the card lookup. It returns the cards of one type together with one user's preference for
 * searching customers by identifier. Both are read through one data-access context opened on the
 * company file's connection.
 */
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.BusinessLayer;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Services.Core;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.API.Entities;
using Repositories = VALNEVIK.Huxley.Report.Services.Repositories;
using System.Linq.Expressions;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.ServiceModel;

namespace VALNEVIK.Huxley.Report.Services.Services
{
    [RegisterProfiledType(typeof(ILookupsService), ProductCode.Unknown, ComplianceRegion.Unknown)]
    [EndpointContract(typeof(ILookupsService))]
    public class LookupsService : Service, ILookupsService
    {
        public LookupsService(ICompanyFile cf)
            : base(cf)
        {
        }

        public IRptCardComposite GetCardList(CardType type, int userId)
        {
            using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
            {
                var list = CardLookupRepository.GetCardList(context, type);
                // Reads the preference for the given user through the same context as the card
                // query, so the list and the flag come from one connection.
                return new RptCardComposite() { Cards = list , SearchCustomersById = UserPreferenceHelper.SearchCustomersById(context, userId)};
            }
        }
    }
}
