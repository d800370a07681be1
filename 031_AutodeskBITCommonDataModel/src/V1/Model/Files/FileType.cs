/*
 * Represents a file type by its extension, kept without a leading dot, and finds a readable
 * description for it in a fixed table. Equality and hashing use only the extension, so instances
 * built from "rvt" and ".rvt" are equal. DisplayText joins the description and the extension when
 * a description exists.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

#endregion

namespace Autodesk.BIT.Common.DataModel.V1.Model.Files;

[DebuggerDisplay("{DisplayText}")]
public class FileType : IEquatable<FileType>
{
    public FileType(string? fileExtension)
    {
        // Null or whitespace input gives an empty extension and a null description.
        if (string.IsNullOrWhiteSpace(fileExtension))
        {
            FileExtension = string.Empty;
        }
        else
        {
            // Only one leading dot is removed, so "..rvt" is stored as ".rvt".
            if (fileExtension.StartsWith(".", StringComparison.Ordinal))
            {
                fileExtension = fileExtension.Remove(0, 1);
            }

            FileExtension = fileExtension;
            // The default dictionary comparer is case-sensitive, so "RVT" finds no description and
            // FileDescription stays null.
            DescriptionDictionary.TryGetValue(FileExtension, out var fileDescription);
            FileDescription = fileDescription;
        }
    }

    private FileType()
    {
        FileExtension = string.Empty;
    }

    private static readonly IReadOnlyDictionary<string, string> DescriptionDictionary =
        new ReadOnlyDictionary<string, string>(new Dictionary<string, string>
        {
            {
                "rvt", "Revit Model File"
            },
            {
                "pdf", "PDF Document"
            },
            {
                "dwg", "AutoCAD Drawing "
            },
            {
                "xls", "Excel File"
            },
            {
                "xlsx", "Excel File"
            },
            {
                "doc", "Word Document"
            },
            {
                "docx", "Word Document"
            },
            {
                "txt", "Text File"
            },
            {
                "log", "Log File"
            },
            {
                "json", "JSON file"
            },
            {
                "xml", "XML File"
            }
        });

    public static FileType None { get; } = new();
    public static FileType Revit { get; } = new("rvt");
    /// <summary>
    /// For Revit this gives "Revit Model File (rvt)"; for None it gives an empty string.
    /// </summary>
    public string DisplayText => !string.IsNullOrWhiteSpace(FileDescription) ? $"{FileDescription} ({FileExtension})" : FileExtension;
    public string? FileDescription { get; }
    public string FileExtension { get; }

    public static string GetFileNameWithExtension(string fileName, string? fileExtension)
    {
        // For "plan" and "rvt" this returns "plan.rvt"; an empty or whitespace extension returns
        // the name unchanged.
        return !string.IsNullOrWhiteSpace(fileExtension) ? $"{fileName}.{fileExtension}" : fileName;
    }

    #region IEquatable

    public bool Equals(FileType? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // This is an ordinal, case-sensitive comparison, which matches the hash code below.
        return FileExtension == other.FileExtension;
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type check means a base instance and a derived instance are never equal here.
        return obj.GetType() == GetType() && Equals((FileType)obj);
    }

    public string GetFileNameWithExtension(string fileName) => GetFileNameWithExtension(fileName, FileExtension);

    public override int GetHashCode()
    {
        return FileExtension.GetHashCode();
    }

    #endregion
}
