/*
 * Settable creation and last-modification timestamps shared by stored entities.
 */
using System;

namespace RD.Data.Common;

public interface IDbEntity
{
    DateTime CreatedDate { get; set; }
    DateTime ModifiedDate { get; set; }
}
