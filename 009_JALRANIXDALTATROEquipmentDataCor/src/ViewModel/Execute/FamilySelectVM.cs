/*
 * Holds the list of family files chosen on the wizard's family page. The add command opens a
 * multi-select dialog for .rfa files and appends each chosen path that is not yet listed. The
 * remove command drops the family passed as its command parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;
public class FamilySelectVM : NotifyBase
{
    #region Properties
    public ObservableCollection<FamilyData> Families { get; }
    #endregion
    #region Commands
    public ICommand CmdAdd { get; }
    public ICommand CmdRemove { get; }
    #endregion
    #region Constructor
    public FamilySelectVM()
    {
        Families = new ObservableCollection<FamilyData>();

        CmdAdd = new RelayCommand(parameter => Add());
        CmdRemove = new RelayCommand(parameter =>
        {
            // A null parameter also fails this pattern, so it throws here before Remove's own null
            // check.
            if (parameter is not FamilyData family)
            {
                throw new InvalidOperationException("Parameter was not of type FamilyData");
            }
            Remove(family);
        });
    }
    #endregion
    #region Support
    private void Add()
    {
        OpenFileDialog fileDialog = new()
        {
            AddExtension = true,
            CheckFileExists = true,
            CheckPathExists = true,
            DefaultExt = ".rfa",
            Filter = "Revit Families (*.rfa)|*.rfa",
            Multiselect = true,
            Title = EquipmentDataResources.Title_SelectFamilies
        };

        if (fileDialog.ShowDialog() != true)
        {
            return;
        }

        // Paths already in Families are skipped by plain string comparison, so re-picking a listed
        // file adds nothing.
        foreach (string path in fileDialog.FileNames.Where(x => Families.All(y => y.FilePath != x)))
        {
            // The display name is the file name without folder or extension, e.g.
            // "C:\Fam\Pump.rfa" gives "Pump".
            Families.Add(new FamilyData(path, System.IO.Path.GetFileNameWithoutExtension(path)));
        }
    }
    private void Remove(FamilyData family)
    {
        if (family is null)
        {
            throw new ArgumentNullException(nameof(family));
        }

        Families.Remove(family);
    }
    #endregion
}
