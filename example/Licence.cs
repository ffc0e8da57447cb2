using System;
using VALNEVIK.Huxley.API.Core;

namespace VALNEVIK.Huxley.Report.Services.Example
{
    public class Licence : ILicence
    {
        public Guid? DataFileGuid { get; set; }
    }
}
