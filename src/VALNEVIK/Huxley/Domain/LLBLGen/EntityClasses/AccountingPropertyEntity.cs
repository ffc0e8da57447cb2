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

        /// <summary>
        /// The first day of the month the company file began in, when it was converted from an
        /// earlier file.
        /// </summary>
        public System.DateTime? ConversionDate { get; set; }
    }
}
