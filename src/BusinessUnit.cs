using System;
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

        public override string ToString()
        {
            return this.Name;
        }
    }
}
