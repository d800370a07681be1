/*
 * Pairs the id that a batch delete could not remove with its error text.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V2.Responses
{
    public class BatchDeleteError
    {
        public BatchDeleteError(string id, string error)
        {
            // Both values must be non-empty, but whitespace-only values pass.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentException($"'{nameof(id)}' cannot be null or empty.", nameof(id));
            }

            if (string.IsNullOrEmpty(error))
            {
                throw new ArgumentException($"'{nameof(error)}' cannot be null or empty.", nameof(error));
            }

            Id = id;
            Error = error;
        }

        public string Id { get; }

        public string Error { get; }
    }
}
