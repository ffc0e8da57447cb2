/*
 * An immutable location whose id, identifier and name are fixed by the constructor.
 */
using System;
using VALNEVIK.Huxley.Presentation.API.Reporting.Reports.Locations;

namespace VALNEVIK.Huxley.PresentationDomain.Reporting.Entities.Locations
{
    [Serializable]
    public class RptLocation : IRptLocation
    {
        /// <summary>
        /// The only constructor; there is no parameterless one and no setter afterwards.
        /// </summary>
        public RptLocation(int id, string identifier, string name)
        {
            Id = id;
            Identifier = identifier;
            Name = name;
        }

        public int Id { get; }
        public string Identifier { get; }
        public string Name { get; }
    }
}
