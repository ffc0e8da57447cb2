/*
 * Builds one bundle of custom lists, list values and custom fields for the requested list types.
 * All three are read through a single data-access context opened on the company file's connection.
 * The list types are also converted by number into field types, so the same selection drives the
 * field query.
 */
using System;
using System.Linq;
using VALNEVIK.Huxley.API.Configuration;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.BusinessLayer.Framework.Core;
using VALNEVIK.Huxley.DataAccessLayer.LLBLGen.Repositories;
using VALNEVIK.Huxley.Services.Core;
using System.Collections.Generic;
using VALNEVIK.Huxley.API.Entities;
using VALNEVIK.Huxley.Report.API.Entities;
using VALNEVIK.Huxley.Report.API.Services;
using VALNEVIK.Huxley.Report.Services.Entities;
using VALNEVIK.Huxley.Report.Services.Repositories;
using VALNEVIK.Huxley.ServiceModel;

namespace VALNEVIK.Huxley.Report.Services.Services
{
	[RegisterProfiledType(typeof(ICustomValuesService), ProductCode.Unknown, ComplianceRegion.Unknown)]
	[EndpointContract(typeof(ICustomValuesService))]
	public class CustomValuesService : Service, ICustomValuesService
	{
		public CustomValuesService(ICompanyFile cf) : base(cf)
		{
		}

		public IRptCustomValues GetCustomValues(CustomListType[] listTypes)
		{
			using (IAdapterContext context = AdapterContextFactory.CreateAdapterContext(CompanyFile.Connection))
			{
			    // The field query takes CustomFieldType values, while the two list queries below
			    // take the list types as given.
			    var customFieldTypes = ToCustomFieldTypes(listTypes);
                var customLists = CustomValuesRepository.GetCustomLists(context, listTypes);
                var customListValues = CustomValuesRepository.GetCustomListValues(context, listTypes);
                var customFields = CustomValuesRepository.GetCustomFields(context, customFieldTypes);

				var customValues = new RptCustomValues
				{
					CustomLists = customLists,
					CustomListValues = customListValues,
                    CustomFields = customFields
				};
				return customValues;
			}
		}

	    /// <summary>
	    /// Maps each list type to the field type with the same underlying integer, so a list type
	    /// whose value is 3 becomes field type 3. Enum.ToObject does not check that the number
	    /// names a defined member. Null input returns null, and that null is passed to
	    /// GetCustomFields unchanged.
	    /// </summary>
	    private CustomFieldType[] ToCustomFieldTypes(IEnumerable<CustomListType> listTypes)
	    {
	        if (listTypes != null)
                return listTypes.Select(t => (CustomFieldType) Enum.ToObject(typeof (CustomFieldType), (int) t)).ToArray();
            return null;
	    }
	}
}
