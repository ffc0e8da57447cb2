using SD.LLBLGen.Pro.ORMSupportClasses;

namespace VALNEVIK.Huxley.Domain.LLBLGen.EntityClasses
{
    /// <summary>
    /// The company file's one row of fiscal settings.
    /// </summary>
    public class AccountingPropertyEntity : EntityBase2
    {
        public int CurrentFiscalYear { get; set; }
        public int LastFiscalMonth { get; set; }
    }
}
