using System.Collections.ObjectModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// The type or instance parameters of a category.
    /// </summary>
    public class ParamList
    {
        public ParameterTypes ParamType { get; }
        public ObservableCollection<ParameterData> Params { get; set; } = new ObservableCollection<ParameterData>();

        public ParamList(ParameterTypes paramType)
        {
            ParamType = paramType;
        }
    }
}
