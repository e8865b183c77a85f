/*
 * Wraps a CRM businessunit record as a plain object holding its id and name, and loads every
 * business unit through a single RetrieveMultiple query on the caching service. ToString returns
 * the name, so lists and combo boxes display units by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CRMAdminDashboard.CrmSvc;

namespace CRMAdminDashboard
{
    public class BusinessUnit
    {
        public Guid Id { get; set; }
        public string Name { get; set; }

        public BusinessUnit(businessunit crmBusinessUnit)
        {
            this.Id = crmBusinessUnit.businessunitid.Value;
            this.Name = crmBusinessUnit.name;
        }

        /// <summary>
        /// Every business unit of the organization, by name.
        /// </summary>
        public static List<BusinessUnit> GetAllBusinessUnits(CachingCrmService svcHandle)
        {
            QueryExpression query = new QueryExpression();
            query.EntityName = EntityName.businessunit.ToString();
            query.ColumnSet = new AllColumns();

            // Each returned entity is cast to businessunit, then the list is sorted by name with
            // the default string comparer.
            return svcHandle.RetrieveMultiple(query).BusinessEntities
                .Select(bu => new BusinessUnit((businessunit)bu)).OrderBy(bu => bu.Name).ToList();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
