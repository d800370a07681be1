/*
 * Holds a hub's id, name, region and type, with the three strings required at construction.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class Hub
    {
        public Hub(string id, string name, string region, HubType hubType)
        {
            // IsNullOrEmpty rejects null or "" but lets a whitespace-only value through.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException($@"'{nameof(id)}' cannot be null or empty.", nameof(id));
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException($@"'{nameof(name)}' cannot be null or empty.", nameof(name));
            }

            if (string.IsNullOrEmpty(region))
            {
                throw new ArgumentException($@"'{nameof(region)}' cannot be null or empty.", nameof(region));
            }

            Id = id;
            Name = name;
            Region = region;
            // The hub type is not checked, so any enum value, including undefined ones, is stored.
            HubType = hubType;
        }

        public string Id { get; }

        public string Name { get; }

        public string Region { get; }

        public HubType HubType { get; }
    }
}
