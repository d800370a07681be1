using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Configure
{
	/// <summary>
	/// Page for choosing the synced parameters of the shared parameter file. A parameter's tick
	/// (IsSelected) and its presence in SelectedParameters are kept in step by parameter id.
	/// </summary>
	public class SelectParametersVM : NotifyBase
	{
		private bool _applyAreas;
		private bool _applyRooms;
		private List<System.Guid> _selectedIds = new List<System.Guid>();

		public ObservableCollection<SharedParameterData> SelectedParameters { get; }

		public ObservableCollection<SharedParameterGroupData> Groups { get; }

		public bool ApplyAreas
		{
			get => _applyAreas;
			set
			{
				if (_applyAreas == value) return;
				_applyAreas = value;
				OnPropertyChanged(nameof(ApplyAreas));
			}
		}

		public bool ApplyRooms
		{
			get => _applyRooms;
			set
			{
				if (_applyRooms == value) return;
				_applyRooms = value;
				OnPropertyChanged(nameof(ApplyRooms));
			}
		}

		public SelectParametersVM()
		{
			SelectedParameters = new ObservableCollection<SharedParameterData>();
			Groups = new ObservableCollection<SharedParameterGroupData>();

			SelectedParameters.CollectionChanged += (_, _) =>
			{
				foreach (SharedParameterData parameter in Groups.SelectMany(x => x.Parameters))
				{
					parameter.IsSelected = SelectedParameters.Any(x => x.Id == parameter.Id);
				}
			};

			Groups.CollectionChanged += (_, e) =>
			{
				// Groups are cleared when a file is (re)chosen: the selection is kept by id and given
				// to the parameters of the groups added next, so ids missing from the file drop out.
				if (e.Action == NotifyCollectionChangedAction.Reset)
				{
					_selectedIds = SelectedParameters.Select(x => x.Id).ToList();
					SelectedParameters.Clear();
					return;
				}

				foreach (SharedParameterData parameter in e.NewItems?.OfType<SharedParameterGroupData>().SelectMany(x => x.Parameters) ?? [])
				{
					parameter.PropertyChanged -= Parameter_PropertyChanged;
					parameter.PropertyChanged += Parameter_PropertyChanged;
					parameter.IsSelected = _selectedIds.Contains(parameter.Id);
					if (parameter.IsSelected && !SelectedParameters.Contains(parameter)) SelectedParameters.Add(parameter);
				}
			};
		}

		private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != nameof(SharedParameterData.IsSelected) || !(sender is SharedParameterData parameter)) return;

			SharedParameterData listed = SelectedParameters.FirstOrDefault(x => x.Id == parameter.Id);
			if (parameter.IsSelected && listed == null) SelectedParameters.Add(parameter);
			else if (!parameter.IsSelected && listed != null) SelectedParameters.Remove(listed);
		}
	}
}
