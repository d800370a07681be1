/*
 * Concrete Options tab, the one kind GenericTab's constructor accepts. It adds the IsVisible state
 * that MainTab requires, starting visible and raising PropertyChanged only when the value actually
 * changes.
 */
namespace JALRANIX.DALTATRO.StandardizedData.Core.DataModel
{
    public class GenericTabOptions : GenericTab
    {
        private bool _visible = true;
        public override bool IsVisible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public GenericTabOptions() : base(API.Enums.GenericTabs.Options)
        {
        }
    }
}
