/*
 * Category lookups used by XmlSerializer: the supported categories that "*" stands for in a
 * mapping, and category settings rebuilt from a stored id and three room options.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.Services
{
    public interface ICategoryDataService
    {
        IEnumerable<CategoryData> GetCategories();
        CategoryData GetCategoryDataById(long bicId, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun);
    }
}
