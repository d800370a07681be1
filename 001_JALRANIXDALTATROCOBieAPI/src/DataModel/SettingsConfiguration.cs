/*
 * Observable description of a saved settings configuration: an image path, title, date, author,
 * description and file path. Each setter returns early when the value is unchanged; otherwise it
 * stores the value and raises a change notification. There is no dirty tracking, unlike the
 * settings manager.
 */
using JALRANIX.DALTATRO.Common.API;
using System;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    public class SettingsConfiguration : NotifyBase
    {
        /// <summary>
        /// None of the string fields are initialised, so each stays null until first set.
        /// </summary>
        private string _imagePath;
        private string _title;
        private string _author;
        private string _description;
        private string _filePath;
        /// <summary>
        /// Holds `DateTime.MinValue` until a date is assigned.
        /// </summary>
        private DateTime _date;

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                // String `==` compares contents, so assigning an equal string raises no
                // notification.
                if (_imagePath == value)
                    return;
                _imagePath = value;
                OnPropertyChanged();
            }
        }
        public string Title
        {
            get => _title;
            set
            {
                if (_title == value)
                    return;
                _title = value;
                OnPropertyChanged();
            }
        }
        public DateTime Date
        {
            get => _date;
            set
            {
                if (_date == value)
                    return;
                _date = value;
                OnPropertyChanged();
            }
        }
        public string Author
        {
            get => _author;
            set
            {
                if (_author == value)
                    return;
                _author = value;
                OnPropertyChanged();
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                if (_description == value)
                    return;
                _description = value;
                OnPropertyChanged();
            }
        }

        public string FilePath
        {
            get => _filePath;
            set
            {
                if (_filePath == value)
                    return;
                _filePath = value;
                OnPropertyChanged();
            }
        }
    }
}
