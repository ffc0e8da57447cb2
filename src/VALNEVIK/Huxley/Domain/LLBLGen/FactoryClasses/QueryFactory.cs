using SD.LLBLGen.Pro.QuerySpec;
using VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.FactoryClasses
{
    public class QueryFactory
    {
        public DynamicQuery Create()
        {
            return new DynamicQuery();
        }

        public EntityQuery<CardEntity> Card => new EntityQuery<CardEntity>();
        public EntityQuery<CardCustomListValueEntity> CardCustomListValue => new EntityQuery<CardCustomListValueEntity>();
        public EntityQuery<CustomListEntity> CustomList => new EntityQuery<CustomListEntity>();
        public EntityQuery<CustomListValueEntity> CustomListValue => new EntityQuery<CustomListValueEntity>();
        public EntityQuery<EmployeePayrollRegisterEntity> EmployeePayrollRegister => new EntityQuery<EmployeePayrollRegisterEntity>();
        public EntityQuery<PayrollCategoryEntity> PayrollCategory => new EntityQuery<PayrollCategoryEntity>();
    }
}
