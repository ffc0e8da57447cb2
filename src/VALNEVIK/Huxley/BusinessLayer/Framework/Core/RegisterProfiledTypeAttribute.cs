using System;
using VALNEVIK.Huxley.API.Configuration;

namespace VALNEVIK.Huxley.BusinessLayer.Framework.Core
{
    /// <summary>
    /// Registers a class as the implementation of a contract for a product and compliance region.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RegisterProfiledTypeAttribute : Attribute
    {
        public RegisterProfiledTypeAttribute(Type contract, ProductCode productCode, ComplianceRegion complianceRegion)
        {
            Contract = contract;
            ProductCode = productCode;
            ComplianceRegion = complianceRegion;
        }

        public Type Contract { get; }
        public ProductCode ProductCode { get; }
        public ComplianceRegion ComplianceRegion { get; }
    }
}
