/*
 * Maps job directory and job file records onto the lightweight directory and file DTOs, copying
 * only the id, project id and hub id. The set version applies the single-file mapping to each
 * element and gathers the results into a set. Each method rejects a null receiver with
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel
{
    public static class Extensions
    {
        public static DirectoryDto ToDirectoryDto(this JobDirectory d, bool recursive)
        {
            if (d == null)
            {
                throw new ArgumentNullException(nameof(d));
            }

            // The recursive flag is not stored on the job directory, so the caller supplies it for
            // each conversion.
            return new DirectoryDto(
                id: d.Id,
                projectId: d.ProjectId,
                hubId: d.HubId,
                recursive: recursive);
        }

        public static FileDto ToFileDto(this JobFile f)
        {
            if (f == null)
            {
                throw new ArgumentNullException(nameof(f));
            }

            return new FileDto(id: f.Id, projectId: f.ProjectId, hubId: f.HubId);
        }

        public static HashSet<FileDto> ToFileDtos(this IEnumerable<JobFile> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            // Files whose DTOs are equal under FileDto's equality appear once in the result. A
            // null element makes ToFileDto throw partway through.
            return files.Select(f => f.ToFileDto()).ToHashSet();
        }
    }
}
