using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// One part of a constructed name: a name field, with the text it needs (fixed text or a
    /// parameter name).
    /// </summary>
    public class NamingFieldData : NotifyBase
    {
        private NameFields _value;
        private string _text = string.Empty;

        public NameFields FieldValue
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;
                _value = value;
                OnPropertyChanged();
            }
        }

        public string FieldText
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
    }
}
