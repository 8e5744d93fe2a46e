/*
 * Shows a chat entry card with localized title, description, launch text and an icon, and opens
 * chat when its command runs. The command calls the injected chat handler and then tracks a launch
 * analytics event.
 */
using System.Reactive;
using System.Reactive.Disposables;
using ReactiveUI;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SELRANIAChatViewModel : BaseViewModel
    {
        public SELRANIAChatViewModel(CompositeDisposable parentDisposables, IChatHandler chatHandler)
        {
            // Registers the parent's disposables with the base view model, following the pattern
            // the other view models here use.
            InheritedParentDisposables = parentDisposables;
            ChatHandler = chatHandler;

            Title = LocalizedStrings.SELRANIA_Title;
            Description = LocalizedStrings.SELRANIA_Description;
            LaunchAlbetoText = LocalizedStrings.SELRANIA_LaunchText;
            ImageName = "ki_ivr_chat";

            SelraniaLaunchCommand = ReactiveCommand.Create(LaunchChat);
        }

        /// <summary>
        /// Exposed as a public field rather than a property; it is assigned once in the
        /// constructor.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SelraniaLaunchCommand;

        public string Title { get; set; }

        public string Description { get; set; }

        public string LaunchAlbetoText { get; set; }

        public string ImageName { get; set; }

        /// <summary>
        /// The analytics event is tracked even when no chat handler is set and nothing opens.
        /// </summary>
        private void LaunchChat()
        {
            ChatHandler?.OpenChat();
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.DeepLink.Selrania.AsaapLaunchStartAction, null);
        }
    }
}
