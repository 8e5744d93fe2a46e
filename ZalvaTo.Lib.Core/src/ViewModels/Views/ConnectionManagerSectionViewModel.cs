/*
 * Presents the connection manager settings section: fixed localized title, description and status
 * headings, a status line that reads on in green or off in red, and a single tappable row.
 * NewInstance resolves the view model from the dependency container and applies the initial
 * status. Later status changes go through UpdateConnectionManagerStatusText, whose setters go
 * through SetProperty. Tapping the row calls SetConnectionManager, which forwards to the
 * OnSetConnectionManager callback set by the owner and then tracks an analytics event.
 */
using System;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ConnectionManagerSectionViewModel : BaseViewModel
    {
        #region Lifecycle

        /// <summary>
        /// The container supplies the instance, so the parameterless constructor has already set
        /// the status heading that UpdateConnectionManagerStatusText puts into the accessibility
        /// text.
        /// </summary>
        public static ConnectionManagerSectionViewModel NewInstance(bool? connectionManagerStatus)
        {
            var viewModel = DependencyContainer.Get<ConnectionManagerSectionViewModel>();
            viewModel.UpdateConnectionManagerStatusText(connectionManagerStatus);

            return viewModel;
        }

        public ConnectionManagerSectionViewModel()
        {
            ConnectionManagerTitleText = LocalizedStrings.Settings_ConnectionManager;
            ConnectionManagerDescriptionText = LocalizedStrings.Settings_ConnectionManagerDescription;
            ConnectionManagerStatusTitle = LocalizedStrings.Settings_ConnectionManagerStatus;
            // The row's OnElementSelected is bound to the SetConnectionManager method rather than
            // to the callback itself. A tap therefore reaches whatever OnSetConnectionManager
            // holds at that moment, even if it was assigned after construction.
            SetConnectionManagerSingleElementViewModel = new SingleElementViewModel(LocalizedStrings.Settings_SetConnectionManager,
                                                                                    string.Empty,
                                                                                    true,
                                                                                    true)
            {
                OnElementSelected = SetConnectionManager
            };
        }

        #endregion

        #region Properties

        public string ConnectionManagerTitleText
        {
            get; set;
        }

        public string ConnectionManagerDescriptionText
        {
            get; set;
        }

        public string ConnectionManagerStatusTitle
        {
            get; set;
        }
        public Action OnSetConnectionManager
        {
            get; set;
        }

        public SingleElementViewModel SetConnectionManagerSingleElementViewModel
        {
            get; set;
        }

        private string _connectionManagerStatusText;
        public string ConnectionManagerStatusText
        {
            get => _connectionManagerStatusText;
            set => this.SetProperty(ref _connectionManagerStatusText, value);
        }

        private string _setConnectionManagerAccessibility;
        public string SetConnectionManagerAccessibility
        {
            get => _setConnectionManagerAccessibility;
            set => this.SetProperty(ref _setConnectionManagerAccessibility, value);
        }

        private TextColorType _connectionManagerStatusColor;
        public TextColorType ConnectionManagerStatusColor
        {
            get => _connectionManagerStatusColor;
            set => this.SetProperty(ref _connectionManagerStatusColor, value);
        }

        #endregion

        #region Methods

        void SetConnectionManager()
        {
            // The callback runs before tracking, so an exception thrown from it skips the
            // analytics event.
            OnSetConnectionManager?.Invoke();
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.Settings.Home.SetConnectionManagerButtonAction);
        }

        public void UpdateConnectionManagerStatusText(bool? connectionManagerStatus)
        {
            // Only an explicit true counts as on; both null and false show the off text in red.
            if (connectionManagerStatus.HasValue && connectionManagerStatus.Value)
            {
                ConnectionManagerStatusText = LocalizedStrings.Settings_ConnectionManagerOn;
                ConnectionManagerStatusColor = TextColorType.Green;
            }
            else
            {
                ConnectionManagerStatusText = LocalizedStrings.Settings_ConnectionManagerOff;
                ConnectionManagerStatusColor = TextColorType.Red;
            }

            // Built last so it joins the status heading and the text just chosen with one space,
            // giving screen readers both in a single label.
            SetConnectionManagerAccessibility = $"{ConnectionManagerStatusTitle} {ConnectionManagerStatusText}";
        }
        #endregion
    }
}
