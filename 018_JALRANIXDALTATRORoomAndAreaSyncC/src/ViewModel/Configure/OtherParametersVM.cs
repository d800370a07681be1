/*
 * View model for the page that sets the group, default value and classification value of each
 * synced parameter. The group options are read once from the service at construction. One command
 * opens the standardized-data manager limited to its first tab in single-apply mode and writes the
 * chosen entry into the row's ParameterSetting. The other command clears that value.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure
{
	/// <summary>
	/// Page for the settings of the synced parameters: Revit group, default value and a
	/// classification value. ConfigureVM fills Parameters and their units.
	/// </summary>
	public class OtherParametersVM : NotifyBase
	{
		/// <summary>
		/// Separator passed together with a chosen key and description; clearing a value passes an
		/// empty separator instead.
		/// </summary>
		private const string _separator = ":";
		private readonly IManagerService _managerService;

		public ObservableCollection<ParameterSetting> Parameters { get; }

		public ObservableCollection<RevitParameterGroupData> GroupOptions { get; }

		public ICommand CmdSelectFromStD { get; }

		public ICommand CmdClearStDValue { get; }

		public OtherParametersVM(IRevitParameterGroupService revitParameterGroupService, IManagerService managerService)
		{
			if (revitParameterGroupService == null) throw new ArgumentNullException(nameof(revitParameterGroupService));
			_managerService = managerService ?? throw new ArgumentNullException(nameof(managerService));
			// The groups are sorted by DisplayName for display and loaded only here, in the
			// constructor.
			GroupOptions = new ObservableCollection<RevitParameterGroupData>(revitParameterGroupService.GetAllUserVisibleGroups().OrderBy(x => x.DisplayName));
			Parameters = new ObservableCollection<ParameterSetting>();

			// The command parameter is expected to be the row's ParameterSetting; any other value
			// is ignored.
			CmdSelectFromStD = new RelayCommand(parameter =>
			{
				if (parameter is ParameterSetting setting) SelectFromStandardizedData(setting);
			});
			CmdClearStDValue = new RelayCommand(parameter =>
			{
				// Empty key, description and separator clear the value; true is passed as the last
				// argument, as in the selection path.
				if (parameter is ParameterSetting setting) setting.SetNewClassificationValue(string.Empty, string.Empty, string.Empty, true);
			});
		}

		private void SelectFromStandardizedData(ParameterSetting setting)
		{
			try
			{
				var manager = _managerService.GetManager();
				_managerService.UpdateTabSelection(manager, null);
				// Rooms and areas take their value from the spaces tab, one value at a time.
				manager.SetTabEnable(true, false, false, false, false, false);
				manager.SingleApplyMode = true;
				var dlg = new Wnd_Manager(manager);
				// Any result other than false, meaning true or null, is taken as acceptance.
				if (dlg.ShowDialog() != false)
				{
					// If no system or value is selected, this throw goes to the catch below, which
					// shows the error message, and nothing is written.
					var selectedEntry = manager.SelectedSystem?.SelectedValue ?? throw new Exception("No value was selected");
					setting.SetNewClassificationValue(selectedEntry.Key, selectedEntry.Description, _separator, true);
				}
				// Single-apply mode is switched back off whether the dialog was accepted or
				// cancelled.
				manager.SingleApplyMode = false;
			}
			catch (Exception ex)
			{
				AutodeskMessagebox.Show(CommonResources.Label_Error, CommonResources.Error_SelectFromCMFailed, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
			}
		}
	}
}
