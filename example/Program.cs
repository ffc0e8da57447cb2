/*
 * Runs one report service method from the command line, as the hosting program would. The service
 * type is the first one in the services assembly that matches by class name or by endpoint
 * contract name. Each argument after the method name is deserialized from JSON into the matching
 * parameter type. Form filters without company details get them from the company file. The service
 * is constructed with the company file, and the result is printed as indented JSON with enums
 * written as names.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using VALNEVIK.Huxley.Report.API.FilterProperties.Form;
using VALNEVIK.Huxley.Report.Services.Services;
using VALNEVIK.Huxley.ServiceModel;
using VALNEVIK.Huxley.Services.Core;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    /// <summary>
    /// Does what the hosting program does for one report: opens the company file, creates the
    /// service, calls the method and prints the result.
    /// Usage: COMPANYFILE SERVICE METHOD [ARG ...], each ARG the JSON of one parameter.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                return Fail("usage: COMPANYFILE SERVICE METHOD [ARG ...]");
            }

            // Only types that derive from Service are considered, and the first type that matches
            // either name is used.
            var serviceType = typeof(CustomValuesService).Assembly.GetTypes().Where(t => typeof(Service).IsAssignableFrom(t))
                .FirstOrDefault(t => t.Name == args[1] || t.GetCustomAttribute<EndpointContractAttribute>()?.Contract.Name == args[1]);
            if (serviceType == null)
            {
                return Fail("unknown service: " + args[1]);
            }

            // Overloads are not told apart: the first public declared method with this name is
            // chosen. A wrong argument count then fails below instead of trying another overload.
            var method = serviceType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == args[2]);
            if (method == null)
            {
                return Fail("unknown method: " + serviceType.Name + "." + args[2]);
            }

            var parameters = method.GetParameters();
            if (parameters.Length != args.Length - 3)
            {
                return Fail(string.Format("{0}.{1} takes {2} argument(s): {3}", serviceType.Name, method.Name, parameters.Length,
                    string.Join(", ", parameters.Select(p => p.ParameterType.Name + " " + p.Name))));
            }

            // Parameter i is read from args[i + 3]. For example, a method with two parameters
            // needs exactly five command-line arguments.
            var arguments = parameters.Select((p, i) => JsonConvert.DeserializeObject(args[i + 3], p.ParameterType)).ToArray();
            var companyFile = new CompanyFile(args[0]);
            // The host hands a form its company's details.
            foreach (var form in arguments.OfType<FormFilterParameters>().Where(f => f.CompanyInfo == null))
            {
                form.CompanyInfo = companyFile.Company;
            }

            var service = Activator.CreateInstance(serviceType, companyFile);
            var result = method.Invoke(service, arguments);
            Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented, new StringEnumConverter()));
            return 0;
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            // Every usage or lookup error exits with 2, and a successful run exits with 0.
            return 2;
        }
    }
}
