/*
 * Locates a stored object by bucket and key, with its version id, size and ETag.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    public class S3ItemInfo
    {
        public S3ItemInfo(string bucket, string key, string versionId, long size, string eTag)
        {
            // The bucket, key and ETag must be non-empty, but whitespace-only values pass.
            if (string.IsNullOrEmpty(bucket))
            {
                throw new ArgumentException($@"'{nameof(bucket)}' cannot be null or empty.", nameof(bucket));
            }

            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException($@"'{nameof(key)}' cannot be null or empty.", nameof(key));
            }

            if (string.IsNullOrEmpty(eTag))
            {
                throw new ArgumentException($@"'{nameof(eTag)}' cannot be null or empty.", nameof(eTag));
            }

            Bucket = bucket;
            Key = key;
            // The version id is not checked and may be null.
            VersionId = versionId;
            // Size is not range-checked, so a negative value is stored as given.
            Size = size;
            ETag = eTag;
        }

        public string Bucket { get; }

        public string Key { get; }

        public string VersionId { get; }

        public long Size { get; }

        public string ETag { get; }
    }
}
