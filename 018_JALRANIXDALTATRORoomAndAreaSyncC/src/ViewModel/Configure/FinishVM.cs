/*
 * Summarises the finished wizard and exports the configuration to an XML file. It reads the
 * wizard's page view models directly and raises change notifications for its summary texts when
 * the other-parameter list changes or when the rooms/areas flags change. Export asks for a target
 * path and sets the shared parameter file's display root to that folder before writing
 * CurrentConfig through the repository; failures are reported in a message box.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure
{
	public class FinishVM : NotifyBase
	{
		private readonly OtherParametersVM _otherParametersSettings;
		private readonly IConfigurationRepository<RoomAndAreaSyncConfig> _configurationRepository;

		/// <summary>
		/// Shared parameter settings
		/// </summary>
		public SelectSharedParameterFileVM SharedParameterSettings { get; }

		/// <summary>
		/// Select parameter settings
		/// </summary>
		public SelectParametersVM SelectParametersSettings { get; }

		/// <summary>
		/// Current configuration
		/// </summary>
		public RoomAndAreaSyncConfig? CurrentConfig { get; set; }

		/// <summary>
		/// Lists rooms before areas, joined by the lower-cased "and" label; with both flags set it
		/// yields the two labels around that word, with one flag just that label, and with neither
		/// an empty string.
		/// </summary>
		public string AppliedToDisplay
		{
			get
			{
				List<string> appliedTo = new List<string>();

				if (SelectParametersSettings.ApplyRooms)
				{
					appliedTo.Add(CommonResources.Label_Rooms);
				}

				if (SelectParametersSettings.ApplyAreas)
				{
					appliedTo.Add(CommonResources.Label_Areas);
				}

				return string.Join($" {CommonResources.Label_And.ToLower()} ", appliedTo);
			}
		}

		public string OtherParametersDisplay => string.Format(RoomAndAreaSyncResources.Label_TotalParameters,
			_otherParametersSettings.Parameters.Count);

		/// <summary>
		/// Only settings with a non-empty DefaultValue are counted, so a setting whose default is
		/// the empty string does not count.
		/// </summary>
		public string DefaultValuesDisplay => string.Format(RoomAndAreaSyncResources.Label_TotalDefaultValues, 
			_otherParametersSettings.Parameters.AsEnumerable().Count(x => !string.IsNullOrEmpty(x.DefaultValue)));

		/// <summary>
		/// Export config file
		/// </summary>
		public ICommand CmdExport { get; }

		public FinishVM(SelectSharedParameterFileVM sharedParameterSettings, SelectParametersVM selectParametersSettings, 
			OtherParametersVM otherParametersSettings, IConfigurationRepository<RoomAndAreaSyncConfig> configurationRepository)
		{
			SharedParameterSettings = sharedParameterSettings ?? throw new ArgumentNullException(nameof(sharedParameterSettings));
			SelectParametersSettings = selectParametersSettings ?? throw new ArgumentNullException(nameof(selectParametersSettings));
			_otherParametersSettings = otherParametersSettings ?? throw new ArgumentNullException(nameof(otherParametersSettings));
			_configurationRepository = configurationRepository ?? throw new ArgumentNullException(nameof(configurationRepository));

			CmdExport = new RelayCommand(_ => Export());

			// These counts depend only on the other-parameter list, so any add, remove or clear
			// refreshes both texts.
			_otherParametersSettings.Parameters.CollectionChanged += (_, _) =>
			{
				OnPropertyChanged(nameof(OtherParametersDisplay));
				OnPropertyChanged(nameof(DefaultValuesDisplay));
			};

			SelectParametersSettings.PropertyChanged += (_, e) =>
			{
				// Property names are compared as plain strings; only the two flag changes affect
				// AppliedToDisplay, and all other changes are ignored.
				if (e.PropertyName != "ApplyAreas" && e.PropertyName != "ApplyRooms")
				{
					return;
				}
				OnPropertyChanged(nameof(AppliedToDisplay));
			};
		}

		private void Export()
		{
			SaveFileDialog dialog = new SaveFileDialog
			{
				AddExtension = true,
				CheckPathExists = true,
				DefaultExt = ".xml",
				DereferenceLinks = true,
				Filter = @"Spatial Data Configuration Files (*.xml)|*.xml",
				OverwritePrompt = true,
				Title = CommonResources.Title_ConfigSaveLocation
			};

			// A cancelled or closed dialog returns false or null, and nothing is written.
			if (!dialog.ShowDialog().GetValueOrDefault())
			{
				return;
			}

			try
			{
				// The folder of the file being saved becomes the shared parameter file's display
				// root, just as ConfigureVM uses a loaded config's folder as RelativePathRoot.
				string root = Path.GetDirectoryName(dialog.FileName);

				// CurrentConfig is null until ConfigureVM leaves the OtherParameters page, so it
				// is checked together with the folder.
				if (string.IsNullOrWhiteSpace(root) || CurrentConfig?.SharedParameterFile == null)
				{
					throw new InvalidOperationException(CommonResources.Error_InvalidDirectoryOrSharedParameterFile);
				}

				CurrentConfig.SharedParameterFile.SetDisplayRootPath(root);

				// A save failure is caught below and shown, and the dialog stays open so the user
				// can try another location.
				_configurationRepository.SaveConfig(CurrentConfig, dialog.FileName);
			}
			catch (Exception ex)
			{
				AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short,
					RoomAndAreaSyncResources.Error_ConfigSaveFailed, ex.Message);
			}
		}
	}
}
