using System;
using VALNEVIK.Huxley.API.ApplicationServices.Popeye;
using VALNEVIK.Huxley.API.Core;
using VALNEVIK.Huxley.Popeye;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    /// <summary>
    /// The host's services: the online invoice payment service is the stand-in of stubs/Popeye.
    /// </summary>
    public class Application : IApplication
    {
        public T CreateService<T>(ICompanyFile companyFile)
        {
            if (typeof(T) == typeof(IPopeyeService))
            {
                return (T)(object)new PopeyeService();
            }
            throw new NotSupportedException("The host has no " + typeof(T).Name + ".");
        }
    }
}
