using System;

namespace VALNEVIK.Huxley.ServiceModel
{
    /// <summary>
    /// Names the contract under which the host exposes a service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EndpointContractAttribute : Attribute
    {
        public EndpointContractAttribute(Type contract)
        {
            Contract = contract;
        }

        public Type Contract { get; }
    }
}
