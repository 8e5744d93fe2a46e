/*
 * Drives the modal that turns off biometric sign-in, first offering the choice and then showing a
 * confirmation. NewInstance resolves the view model from the dependency container and attaches the
 * caller's options; the constructor fills texts and image from the local authentication manager.
 * Turning off clears enrollment through the manager, swaps the texts to the confirmation and
 * changes the page-view analytics id. It then tracks the screen again, so later analytics keys and
 * values come from the confirmation state. Dismissing tracks the OK action and runs the view's and
 * the options' dismiss callbacks.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
  public class DisableSignInWithBiometricsViewModel : ScreenViewModel
  {
    private readonly ILocalAuthenticationManager _localAuthenticationManager;
    private string _localInitializedAnalyticsId;
    /// <summary>
    /// Set by NewInstance; it may stay null when the view model is built another way, and
    /// DismissView allows for that.
    /// </summary>
    public DisableBiometricsOptions options;

    private string _heroImageString;
    private string _title;
    private string _message;

    public static DisableSignInWithBiometricsViewModel NewInstance(DisableBiometricsOptions options)
    {
      var viewModel = DependencyContainer.Get<DisableSignInWithBiometricsViewModel>();
      viewModel.options = options;
      return viewModel;
    }

    public DisableSignInWithBiometricsViewModel(ILocalAuthenticationManager localAuthenticationManager)
    {
      _localAuthenticationManager = localAuthenticationManager;
      _localInitializedAnalyticsId = AnalyticsConstants.EventNames.BiometricsDisablePage.PageView;
      // Android biometrics gets its own fixed message; any other type gets the OS-specific
      // authentication name formatted into the generic message.
      var message = _localAuthenticationManager.GetLocalAuthenticationType(true) == LocalAuthenticationType.AndroidBiometrics ?
        LocalizedStrings.BiometricDisable_MessageDisable_Droid : 
        string.Format(LocalizedStrings.BiometricDisable_MessageDisable, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
      HeroImageString = GetHeroImageName();
      Message = message;
      Title = LocalizedStrings.BiometricDisable_TitleDisable;
      TurnOffBiometricsButtonCallToAction = string.Format(LocalizedStrings.BiometricDisable_DisableBiometricsButtonCTA, _localAuthenticationManager.GetLocalAuthenticationTypeForOS());
      DismissModalButtonCallToAction = LocalizedStrings.BiometricDisable_DismissModalCTA;
      ScreenTitle = _localAuthenticationManager.GetLocalAuthenticationTypeForOS();
    }
    
    protected override string InitializedAnalyticsId => _localInitializedAnalyticsId;
    /// <summary>
    /// True makes TrackScreenInitialization report the render at once, since the screen has nothing
    /// to load.
    /// </summary>
    protected override bool HasOnlyPreloadedData => true;
    public string TurnOffBiometricsButtonCallToAction { get; set; }
    public string DismissModalButtonCallToAction { get; set; }
    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> DismissViewCommand => ReactiveCommand.Create(DismissView);
    public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> TurnOffBiometricsCommand => ReactiveCommand.Create(TurnOffBiometrics);
    public Action OnDismiss { get; set; }
    public Action OnBiometricsDisabled { get; set; }

    /* view properties */
    public string HeroImageString
    {
      get => _heroImageString;
      set
      {
        SetProperty(ref _heroImageString, value);
        NotifyPropertyChanged(nameof(DisableSignInWithBiometricsViewModel));
      }
    }

    public string Title
    {
      get => _title;
      set
      {
        SetProperty(ref _title, value);
        NotifyPropertyChanged(nameof(DisableSignInWithBiometricsViewModel));
      }
    }

    public string Message
    {
      get => _message;
      set
      {
        SetProperty(ref _message, value);
        NotifyPropertyChanged(nameof(DisableSignInWithBiometricsViewModel));
      }
    }

    /// <summary>
    /// No backing field: reads and writes go straight to the manager, so the enrollment flag lives
    /// there.
    /// </summary>
    public bool EnrolledInBiometrics
    {
      get => _localAuthenticationManager.EnrolledInBiometricsInApp;
      set {
        _localAuthenticationManager.EnrolledInBiometricsInApp = value;
        NotifyPropertyChanged(nameof(EnrolledInBiometrics));
      }
    }

    /// <summary>
    /// The button analytics is sent before enrollment is cleared and the texts switch, and the
    /// analytics id changes last, so the repeated initialization tracking reports the confirmation
    /// page.
    /// </summary>
    private void TurnOffBiometrics()
    {
      var values = new Dictionary<string, object>
      {
        { AnalyticsConstants.Variables.Biometrics.CurrPageElemStdName, DetermineValuesForDisableBiometricsButton() }
      };
      AnalyticsManager.Track(AnalyticsConstants.EventNames.BiometricsDisablePage.TurnOffBiometricsButtonAction, values);
      EnrolledInBiometrics = false;
      HeroImageString = "ki_checkmark_circle_f";
      Title = LocalizedStrings.BiometricDisable_TitleDisabled;
      Message = LocalizedStrings.BiometricDisable_MessageDisabled;
      if (OnBiometricsDisabled != null) 
        OnBiometricsDisabled();
      // Must follow the callback and come before TrackScreenInitialization, which reads
      // InitializedAnalyticsId to choose the event and its key and value.
      _localInitializedAnalyticsId = AnalyticsConstants.EventNames.BiometricsDisablePage.YoureAllSetPageView;
      TrackScreenInitialization();
    }

    /// <summary>
    /// The view's own callback runs first, then the one supplied in options, each only if set.
    /// </summary>
    public void DismissView()
    {
      AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, null);
      if (OnDismiss != null)
        OnDismiss();
      if (options != null && options.OnDismiss != null)
        options.OnDismiss();
    }

    private string GetHeroImageName()
    {
      return _localAuthenticationManager.GetBiometricImageName();
    }

    public override void TrackScreenInitialization()
    {
      var analyticsData = new Dictionary<string, object>
      {
        {
          AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender
        },
        {
          DetermineKeyForPageView(), DetermineValuesForPageView()
        }
      };
      AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, analyticsData);
      // Each initialization tracking therefore sends two events: initialization with NoRender,
      // then the rendered event with Complete.
      if (HasOnlyPreloadedData)
      {
        TrackScreenRendered();
      }
    }

    public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
    {
      var renderingStatus = hasError
        ? AnalyticsConstants.Values.RenderingStatus.Error
        : AnalyticsConstants.Values.RenderingStatus.Complete;
      
      // A caller's dictionary is filled in place; because Add is used, one that already holds the
      // rendering-status key or the page-view key makes this throw.
      values = values ?? new Dictionary<string, object>();
      values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
      values.Add(DetermineKeyForPageView(), DetermineValuesForPageView());
      AnalyticsManager?.Track(InitializedAnalyticsId, values);
    }

    /// <summary>
    /// The confirmation state uses the additional-info key, and the offering state uses the
    /// current-page-name key.
    /// </summary>
    string DetermineKeyForPageView()
    {
      if (InitializedAnalyticsId == AnalyticsConstants.EventNames.BiometricsDisablePage.YoureAllSetPageView)
        return AnalyticsConstants.Variables.Biometrics.PageViewAdditionalInfo;
      return AnalyticsConstants.Variables.Biometrics.CurrPageName;
    }

    string DetermineValuesForPageView()
    {
      if (InitializedAnalyticsId == AnalyticsConstants.EventNames.BiometricsDisablePage.YoureAllSetPageView)
        return AnalyticsConstants.Values.Biometrics.BiometricsOff;

      // AndroidBiometrics and TouchID share the touch value and Face has its own; any other type,
      // or a null result, yields an empty string.
      var type = _localAuthenticationManager?.GetLocalAuthenticationType(true);
      switch (type)
      {
        case LocalAuthenticationType.AndroidBiometrics:
        case LocalAuthenticationType.TouchID:
          return AnalyticsConstants.Values.Biometrics.DisableTouchBiometric;
        case LocalAuthenticationType.Face:
          return AnalyticsConstants.Values.Biometrics.DisableFaceBiometric;
      }
      
      return string.Empty;
    }

    /// <summary>
    /// Same mapping as the page-view value but with the turn-off button values, and empty for other
    /// types.
    /// </summary>
    string DetermineValuesForDisableBiometricsButton()
    {
      var type = _localAuthenticationManager?.GetLocalAuthenticationType(true);
      switch (type)
      {
        case LocalAuthenticationType.AndroidBiometrics:
        case LocalAuthenticationType.TouchID:
          return AnalyticsConstants.Values.Biometrics.TurnOffTouchBiometric;
        case LocalAuthenticationType.Face:
          return AnalyticsConstants.Values.Biometrics.TurnOffFaceBiometric;
      }
      
      return string.Empty;
    }
  }
}
