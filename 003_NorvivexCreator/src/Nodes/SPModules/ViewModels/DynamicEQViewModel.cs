/*
 * Presents a DynamicEQ node to the view. It holds the node, a list of speakers to choose from, and
 * flags that enable either the calibrate button or the speaker menu, depending on whether the IDE
 * is online. A speaker is selected through CurrentSpeaker, or by name through SetCurrentSpeaker.
 * If CalibrationChanged is set, the user must confirm the change first. Once confirmed,
 * SpeakerChanged is raised with the speaker's name and the flag is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Endpoints.ViewModels;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.LegoLib;

namespace Norvivex.Creator.Nodes.SPModules.ViewModels
{
    public class DynamicEQViewModel : SpViewModel
    {
        private Speaker _currentSpeaker;
        private bool _enableSpeakersMenu;
        private bool _enableCalibrateButton;

        public DynamicEQ MyNode { get; set; }
        public ObservableCollection<Speaker> SpeakerList { get; set; }
        public ObservableCollection<string> ImpedanceList { get; set; }

        public Speaker CurrentSpeaker
        {
            get { return _currentSpeaker; }
            set
            {
                Speaker origValue = this._currentSpeaker;
                if (this._currentSpeaker != value)
                {
                    MessageBoxResult result = MessageBoxResult.OK;
                    if (CalibrationChanged)
                    {
                        result = MessageBox.Show(
                            "You are about to select a new speaker.  Selecting a new speaker will delete current calibration data.  Do you wish to continue?",
                            "WARNING", MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel);
                    }

                    // The field takes the new value before the answer is checked. On cancel it
                    // keeps that value until the queued revert runs.
                    this._currentSpeaker = value;

                    if (result != MessageBoxResult.OK)
                    {
                        // The revert is queued on the dispatcher rather than done inline, so it
                        // runs after this setter returns and the bound control has finished its
                        // own update. The notification then makes the view show the old speaker
                        // again.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                            _currentSpeaker = origValue; NotifyPropertyChanged("CurrentSpeaker"); }));
                        return;
                    }

                    NotifyPropertyChanged("CurrentSpeaker");

                    // CalibrationChanged is cleared only when something handles SpeakerChanged.
                    // With no subscriber the flag stays set, and the next change asks again.
                    if (SpeakerChanged != null)
                    {
                        CalibrationChanged = false;
                        SpeakerChanged(this, new SpeakerChangedEventArgs(this._currentSpeaker.Name));
                    }
                }
            }
        }

        public bool CalibrationChanged
        {
            get;
            set;
        }

        public bool EnableSpeakersMenu
        {
            get => _enableSpeakersMenu;
            set
            {
                _enableSpeakersMenu = value;
                NotifyPropertyChanged("EnableSpeakersMenu");
            }
        }

        public bool EnableCalibrateButton
        {
            get => _enableCalibrateButton;
            set
            {
                _enableCalibrateButton = value;
                NotifyPropertyChanged("EnableCalibrateButton");
            }
        }

        public event EventHandler<SpeakerChangedEventArgs> SpeakerChanged;


        public DynamicEQViewModel(DynamicEQ node) : base(node)
        {
            MyNode = node;
            SpeakerList = new ObservableCollection<Speaker>();
            CalibrationChanged = false;
            // When online only calibration is enabled; when offline only the speaker menu is.
            EnableCalibrateButton = IDEForm.Instance.IsOnline;
            EnableSpeakersMenu = !IDEForm.Instance.IsOnline;
        }

        public void SetCurrentSpeaker(string name)
        {
            Speaker spk;
            try
            {
                // Single throws when no speaker has this name, or when more than one does. Either
                // way the failure is logged and the selection is left unchanged.
                spk = SpeakerList.Single(item => item.Name == name);
            }
            catch (Exception ex)
            {
                ApplicationLog.Debug("DynamicEQ - Invalid speaker selection. {0}", ex.Message);
                return;
            }

            CurrentSpeaker = spk;
        }
    }
}
