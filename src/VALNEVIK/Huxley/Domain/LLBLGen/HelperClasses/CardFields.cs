/*
 * Field descriptors for the Card entity, each built on every read from the field name, the entity
 * name "Card" and a .NET type taken from System, the API enums or the built-in types.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using VALNEVIK.Huxley.API.Enums;

namespace VALNEVIK.Huxley.Domain.LLBLGen.HelperClasses
{
    public static class CardFields
    {
        public static EntityField2 RecordId => new EntityField2("RecordId", "Card", typeof(int));
        /// <summary>
        /// CardType is typed int, unlike TermsPaymentType, which uses an enum.
        /// </summary>
        public static EntityField2 CardType => new EntityField2("CardType", "Card", typeof(int));
        public static EntityField2 CardIdentifier => new EntityField2("CardIdentifier", "Card", typeof(string));
        public static EntityField2 Name => new EntityField2("Name", "Card", typeof(string));
        public static EntityField2 Name2 => new EntityField2("Name2", "Card", typeof(string));
        public static EntityField2 CompanyName => new EntityField2("CompanyName", "Card", typeof(string));
        public static EntityField2 IsIndividual => new EntityField2("IsIndividual", "Card", typeof(bool));
        public static EntityField2 Notes => new EntityField2("Notes", "Card", typeof(string));
        public static EntityField2 TermsPaymentType => new EntityField2("TermsPaymentType", "Card", typeof(TermsPaymentType));
        /// <summary>
        /// DiscountForEarlyPayment and VolumeDiscount are double, so they carry binary rounding,
        /// where 0.1 is not held exactly, unlike the decimal amounts at the end.
        /// </summary>
        public static EntityField2 DiscountForEarlyPayment => new EntityField2("DiscountForEarlyPayment", "Card", typeof(double));
        public static EntityField2 NumberOfDaysForDiscount => new EntityField2("NumberOfDaysForDiscount", "Card", typeof(int));
        public static EntityField2 NumberOfDaysForBalanceDue => new EntityField2("NumberOfDaysForBalanceDue", "Card", typeof(int));
        public static EntityField2 VolumeDiscount => new EntityField2("VolumeDiscount", "Card", typeof(double));
        public static EntityField2 TaxIdNumber => new EntityField2("TaxIdNumber", "Card", typeof(string));
        /// <summary>
        /// SupplierSince is the only DateTime field in this set.
        /// </summary>
        public static EntityField2 SupplierSince => new EntityField2("SupplierSince", "Card", typeof(DateTime));
        public static EntityField2 AverageDaysToPay => new EntityField2("AverageDaysToPay", "Card", typeof(int));
        /// <summary>
        /// HighestBillAmount and HighestPayablesBalance are decimal, while AverageDaysToPay and the
        /// day counts above are int.
        /// </summary>
        public static EntityField2 HighestBillAmount => new EntityField2("HighestBillAmount", "Card", typeof(decimal));
        public static EntityField2 HighestPayablesBalance => new EntityField2("HighestPayablesBalance", "Card", typeof(decimal));
    }
}
