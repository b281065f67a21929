using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Norvivex.Creator.Nodes.Endpoints.ViewModels
{
    /// <summary>
    /// An entry of a check box list or tree: its text, check and enabled state and its children.
    /// The list shows the entry by its Name.
    /// </summary>
    public class CheckableItem : INotifyPropertyChanged
    {
        private bool _isChecked;
        private bool _isEnabled = true;
        private string _name;

        public CheckableItem()
        {
            Children = new ObservableCollection<CheckableItem>();
        }

        public CheckableItem(string name) : this()
        {
            _name = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when IsChecked changes.
        /// </summary>
        public event EventHandler CheckStateChanged;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// What the entry stands for.
        /// </summary>
        public object Tag { get; set; }

        public ObservableCollection<CheckableItem> Children { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
