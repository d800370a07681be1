/*
 * Describes a project along with a flattened copy of its hub's id, name and region. The short
 * constructor unpacks a Hub into the full one, so all validation sits in a single place. HubType
 * is not stored but derived from ProjectType, and IsBim360Project picks out the same two project
 * types that map to the B360 hub type.
 */
using System;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class Project
    {
        /// <summary>
        /// Only the hub's fields are copied, not the Hub itself, and hub must not be null when they
        /// are read.
        /// </summary>
        public Project(string id, string name, string rootDirectoryId, Hub hub, string imageUrl, ProjectType projectType)
            : this(id, name, rootDirectoryId, hub.Id, hub.Name, hub.Region, imageUrl, projectType)
        {
        }

        /// <summary>
        /// Both System.Text.Json and Newtonsoft.Json build a Project through this constructor, so
        /// its parameter names must match the property names.
        /// </summary>
        [JsonConstructor]
        [Newtonsoft.Json.JsonConstructor]
        public Project(
            string id,
            string name,
            string rootDirectoryId,
            string hubId,
            string hubName,
            string hubRegion,
            string imageUrl,
            ProjectType projectType)
        {
            // The ids and names reject whitespace-only values.
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException($@"Value cannot be null or whitespace.", nameof(id));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException($@"Value cannot be null or whitespace.", nameof(name));
            }

            if (string.IsNullOrWhiteSpace(rootDirectoryId))
            {
                throw new ArgumentException($@"Value cannot be null or whitespace.", nameof(rootDirectoryId));
            }

            if (string.IsNullOrWhiteSpace(hubId))
            {
                throw new ArgumentException($@"Value cannot be null or whitespace.", nameof(hubId));
            }

            if (string.IsNullOrWhiteSpace(hubName))
            {
                throw new ArgumentException($@"Value cannot be null or whitespace.", nameof(hubName));
            }

            // The region check uses IsNullOrEmpty, so a whitespace-only region passes.
            if (string.IsNullOrEmpty(hubRegion))
            {
                throw new ArgumentException($@"'{nameof(hubRegion)}' cannot be null or empty.", nameof(hubRegion));
            }

            Id = id;
            Name = name;
            RootDirectoryId = rootDirectoryId;
            HubId = hubId;
            HubName = hubName;
            HubRegion = hubRegion;
            // The image URL is not checked and may be null.
            ImageUrl = imageUrl;
            ProjectType = projectType;
        }

        public string HubId { get; }

        public string HubName { get; }

        public string HubRegion { get; }

        public HubType HubType
        {
            get
            {
                // Both B360Docs and ACC map to HubType.B360, and any value not listed gives
                // HubType.Unknown.
                return ProjectType switch
                {
                    ProjectType.A360 => HubType.A360,
                    ProjectType.B360Team => HubType.B360Team,
                    ProjectType.B360Docs => HubType.B360,
                    ProjectType.ACC => HubType.B360,
                    _ => HubType.Unknown,
                };
            }
        }

        public  string Id { get; }

        public  string Name { get; }

        public  string RootDirectoryId { get; }

        public  string ImageUrl { get; }

        public  ProjectType ProjectType { get; }

        /// <summary>
        /// True only for B360Docs and ACC; an undefined value falls to default and gives false.
        /// </summary>
        public bool IsBim360Project
        {
            get
            {
                switch (ProjectType)
                {
                    case ProjectType.B360Docs:
                    case ProjectType.ACC:
                        return true;

                    case ProjectType.Unknown:
                    case ProjectType.A360:
                    case ProjectType.B360Team:
                    default:
                        return false;
                }
            }
        }
    }
}
