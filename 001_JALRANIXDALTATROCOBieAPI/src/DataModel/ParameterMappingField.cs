using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// One part of a mapped value: plain text copied as it is, or the name of a parameter.
    /// </summary>
    public class ParameterMappingField : NotifyBase
    {
        private string _text = string.Empty;
        private bool _plainText;

        public string Text
        {
            get => _text;
            set
            {
                if (_text == value)
                    return;
                _text = value;
                OnPropertyChanged();
            }
        }

        public bool IsPlainText
        {
            get => _plainText;
            set
            {
                if (_plainText == value)
                    return;
                _plainText = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsParameter));
            }
        }

        public bool IsParameter => !_plainText;
    }
}
