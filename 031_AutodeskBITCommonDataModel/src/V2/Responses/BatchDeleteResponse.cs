/*
 * Splits a batch delete's outcome into ids that failed, each with its error, and ids that
 * succeeded.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.BIT.Common.DataModel.V2.Responses
{
    public class BatchDeleteResponse
    {
        public BatchDeleteResponse(IReadOnlyList<BatchDeleteError> failedIds, IReadOnlyList<string> successfulIds)
        {
            // Both lists must be non-null, but either may be empty.
            FailedIds = failedIds ?? throw new ArgumentNullException(nameof(failedIds));
            SuccessfulIds = successfulIds ?? throw new ArgumentNullException(nameof(successfulIds));
        }

        public IReadOnlyList<BatchDeleteError> FailedIds { get; }

        public IReadOnlyList<string> SuccessfulIds { get; }
    }
}
