namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System;

    /// <summary>
    ///     A CKS object contains information about a CSV file which contains a set of checks.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{" + nameof(Name) + "}")]
    public class CheckSet
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="CheckSet"/> class.
        /// </summary>
        /// <param name="id">The ID of the CKS.</param>
        /// <param name="name">The user friendly name of the CKS.</param>
        /// <param name="author">The name of the author of the CKS.</param>
        /// <param name="description">The description of the CKS.</param>
        /// <param name="source">The source of this CKS file.</param>
        /// <param name="url">The URL for the CKS, if it comes from an external source.</param>
        /// <param name="s3Key">The S3 key to locate the object in the persistent CKS bucket.</param>
        /// <param name="imagePath">
        ///     A relative URL for the thumbnail image representing this CKS.
        /// </param>
        /// <param name="lastUpdate">The CKS last update time [stored as "yyyyMMddHHmmss"].</param>
        /// <param name="allowRequired">Indicating whether to allow "Required" checks.</param>
        public CheckSet(
            string id,
            string name,
            string author,
            string description,
            CheckSetSource source,
            string url,
            string s3Key,
            string imagePath,
            DateTime lastUpdate,
            bool allowRequired)
        {
            // No argument is validated, so any of these may be null; callers reading Url, S3Key or
            // ImagePath must allow for that.
            this.Id = id;
            this.Name = name;
            this.Author = author;
            this.Description = description;
            this.Source = source;
            this.Url = url;
            this.S3Key = s3Key;
            this.ImagePath = imagePath;
            // The value is kept as the DateTime passed in; the "yyyyMMddHHmmss" form concerns
            // storage and is not parsed or checked here.
            this.LastUpdate = lastUpdate;
            this.AllowRequired = allowRequired;
        }

        /// <summary>
        ///     Gets the ID of the CKS.
        /// </summary>
        public string Id { get; }

        /// <summary>
        ///     Gets the user friendly name of the CKS.
        /// </summary>
        public string Name { get; }

        /// <summary>
        ///     Gets the name of the author of the CKS.
        /// </summary>
        public string Author { get; }

        /// <summary>
        ///     Gets the description of the CKS.
        /// </summary>
        public string Description { get; }

        /// <summary>
        ///     Gets the source of this CKS file.
        /// </summary>
        public CheckSetSource Source { get; }

        /// <summary>
        ///     Gets the URL for the CKS, if it comes from an external source.
        /// </summary>
        public string Url { get; }

        /// <summary>
        ///     Gets the S3 key to locate the object in the persistent CKS bucket.
        /// </summary>
        public string S3Key { get; }

        /// <summary>
        ///     Gets a relative URL for the thumbnail image representing this CKS.
        /// </summary>
        public string ImagePath { get; }

        /// <summary>
        ///     Gets the CKS last update time [stored as "yyyyMMddHHmmss"].
        /// </summary>
        public DateTime LastUpdate { get; }

        /// <summary>
        ///     Gets a value indicating whether to allow "Required" checks.
        /// </summary>
        public bool AllowRequired { get; }
    }
}
