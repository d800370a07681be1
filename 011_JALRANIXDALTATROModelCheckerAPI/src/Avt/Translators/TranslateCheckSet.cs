/*
 * Maps the set-level fields between the domain CheckSet and the service DTO in both directions,
 * with the DTO's name mapped to Title and its URL to FilePath.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using Autodesk.ValidationTool.DataModel.V1.Dto;

namespace JALRANIX.DALTATRO.ModelChecker.API.Avt.Translators;

/// <summary>
/// Translates a set's description (not its checks) to and from the validation service's form.
/// </summary>
internal static class TranslateCheckSet
{
    public static CheckSet GetCheckSetFromApi(CheckSetDto apiCheckSet)
    {
        var checkSet = new CheckSet
        {
            Title = apiCheckSet.Name,
            Author = apiCheckSet.Author,
            Description = apiCheckSet.Description,
            ImagePath = apiCheckSet.ImagePath,
            LastUpdate = apiCheckSet.LastUpdate,
            AllowRequired = apiCheckSet.AllowRequired,
            FilePath = apiCheckSet.Url,
            HasRead = true
        };
        // The property setters mark the set dirty, so it is cleaned here to make a freshly read
        // set count as unchanged.
        checkSet.CleanAll();
        return checkSet;
    }

    public static CheckSetDto GetApiFromCheckSet(CheckSet checkSet)
    {
        return new CheckSetDto
        {
            Id = string.Empty,
            Name = checkSet.Title,
            Author = checkSet.Author,
            Description = checkSet.Description,
            ImagePath = checkSet.ImagePath,
            LastUpdate = checkSet.LastUpdate,
            AllowRequired = checkSet.AllowRequired,
            Url = checkSet.FilePath
        };
    }
}
