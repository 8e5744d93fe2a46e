/*
 * Maps navigation items to view types in a given assembly by attribute, and drives presentation
 * through abstract Native members that a platform subclass supplies. Pages, alerts, deep links and
 * browser links all enter here. A deep link is resolved to a path of navigation items by a
 * breadth-first search over the embedded navigation config, then to a list of views handed to
 * NativeDeepLink. A page opened for a result parks a TaskCompletionSource keyed by its view
 * model's runtime type until CompleteViewModel receives a view model of that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using Splat;

namespace ZalvaTo.Lib.Core.Presenter
{
    public abstract class PresenterBase : IPresenter, IViewModelCompleter
    {
        private readonly Assembly _assembly;
        private readonly IAnalyticsManager _analyticsManager;
        private readonly IEmbeddedNavConfigService _navConfigService;
        /// <summary>
        /// Holds at most one pending source per view model runtime type, and every check-and-update
        /// takes a lock on the dictionary itself.
        /// </summary>
        private readonly Dictionary<Type, TaskCompletionSource<IViewModel>> _completionSources;

        public PresenterBase(Assembly assembly, IEmbeddedNavConfigService navConfigService, IAnalyticsManager analyticsManager)
        {
            _assembly = assembly;
            _navConfigService = navConfigService;
            _analyticsManager = analyticsManager;

            _completionSources = new Dictionary<Type, TaskCompletionSource<IViewModel>>();
        }

        protected abstract Task<object> NativePresentPage(Type containerType, PresentationMode mode);
        protected abstract void NativePresentAlert(AlertOptions alert);
        protected abstract Task NativeDeepLink(List<object> deepLinkPath, Dictionary<string, string> data);
        protected abstract object NativeGetView(Type type);
        public abstract Task PopToRoot();
        public abstract Task PopSelrania();
        protected abstract Task NativeLaunchBrowser(string url);
        public abstract Task PopPage();

        /// <summary>
        /// Scans every type defined in the assembly for a PresentationIdentifierAttribute,
        /// inherited ones included, and needs exactly one match. Zero or several matches throw
        /// ArgumentException, which the NavItemType deep link catches to fall back to the root
        /// view.
        /// </summary>
        protected Type GetContainerType(NavItemType navItem)
        {
            var containers = _assembly.DefinedTypes
                .Where(type =>
                {
                    var attribute = type.GetCustomAttribute<PresentationIdentifierAttribute>(true);

                    if (attribute is null)
                    {
                        return false;
                    }

                    return attribute.NavigationItemType == navItem;
                }).ToList();

            if (containers.Count == 0)
            {
                throw new ArgumentException($"No View has been defined with a {nameof(PresentationIdentifierAttribute)} with {nameof(PresentationIdentifierAttribute.NavigationItemType)} == {navItem} in {_assembly.FullName}");
            }

            if (containers.Count > 1)
            {
                throw new ArgumentException($"Multiple Views have been defined with a {nameof(PresentationIdentifierAttribute)} with {nameof(PresentationIdentifierAttribute.NavigationItemType)} == {navItem} in {_assembly.FullName}");
            }

            return containers.First().AsType();
        }

        /// <summary>
        /// Does nothing when no page is waiting on this runtime type. The entry is removed before
        /// SetResult, so a later PresentPageForResult for the same type gets a fresh source that is
        /// not yet completed.
        /// </summary>
        public void CompleteViewModel(IViewModel viewModel)
        {
            lock (_completionSources)
            {
                var key = viewModel.GetType();

                if (_completionSources.ContainsKey(key))
                {
                    var source = _completionSources[key];
                    _completionSources.Remove(key);
                    source.SetResult(viewModel);
                }
            }
        }

        public Task PresentPage(NavItemType navItem, PresentationMode mode = PresentationMode.Default)
        {
            var containerType = GetContainerType(navItem);

            return NativePresentPage(containerType, mode);
        }

        /// <summary>
        /// Before anything is shown, the container must implement IViewModelContainer&lt;T&gt; for
        /// some T that TViewModel can be assigned to.
        /// </summary>
        public async Task<TViewModel> PresentPageForResult<TViewModel>(NavItemType navItem, PresentationMode mode = PresentationMode.Default) where TViewModel : IViewModel
        {
            var containerType = GetContainerType(navItem);

            if (!containerType.GetTypeInfo().ImplementedInterfaces.Any(type => type.IsConstructedGenericType
                && type.GetGenericTypeDefinition() == typeof(IViewModelContainer<>)
                && type.GenericTypeArguments.First().GetTypeInfo().IsAssignableFrom(typeof(TViewModel).GetTypeInfo())))
            {
                // Used only for the error text: it names the first IViewModel-derived interface of
                // TViewModel, or TViewModel itself when there is none.
                var genericInterface = typeof(TViewModel).GetTypeInfo().ImplementedInterfaces.FirstOrDefault(type => typeof(IViewModel).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()));
                throw new ArgumentException(containerType.Name + " does not implement " + typeof(IViewModelContainer<>).Name + "<" + (genericInterface?.Name ?? typeof(TViewModel).Name) + ">");
            }

            var container = await NativePresentPage(containerType, mode);
            // The key is the runtime type of the presented container's ViewModel property, which
            // must equal what CompleteViewModel later gets from viewModel.GetType().
            var viewModelType = containerType.GetRuntimeProperty("ViewModel").GetMethod.Invoke(container, null).GetType();

            lock (_completionSources)
            {
                // If a source is already pending for this type, it is reused, so two callers
                // waiting on the same view model type get the same completed instance.
                if (!_completionSources.ContainsKey(viewModelType))
                {
                    _completionSources[viewModelType] = new TaskCompletionSource<IViewModel>();
                }
            }

            return (TViewModel)await _completionSources[viewModelType].Task;
        }

        public void PresentAlert(AlertOptions alert)
        {
            NativePresentAlert(alert);
        }

        /// <summary>
        /// Overwrites both button callbacks on the passed options: the primary button completes the
        /// task with true and the secondary with false. Until one of them runs, the task stays
        /// pending.
        /// </summary>
        public Task<bool> PresentAlertForResult(AlertOptions alert)
        {
            var source = new TaskCompletionSource<bool>();
            Action positiveAction = () => source.SetResult(true);
            Action negativeAction = () => source.SetResult(false);

            alert.OnPrimaryButtonCallToAction = () =>
            {
                positiveAction?.Invoke();
                return Task.CompletedTask;
            };

            alert.OnSecondaryButtonCallToAction = () =>
            {
                negativeAction?.Invoke();
                return Task.CompletedTask;
            };

            NativePresentAlert(alert);

            return source.Task;
        }

        public Task DeepLink(string uri, Dictionary<string, string> data = null)
        {
            var url = new Uri(uri);
            var navItem = NavItemType.Unknown;

            // Caller-supplied data is used only when non-empty. Otherwise query keys are
            // lower-cased and values kept; a parameter without "=" has no key and is skipped.
            if (data is null || !data.Any())
            {
                var query = url.Query;
                var queryDictionary = System.Web.HttpUtility.ParseQueryString(query);
                data = queryDictionary.AllKeys.Where(k => k != null).ToDictionary(k => k.ToLower(), k => queryDictionary[k]);
            }

            if (url.Scheme != "zalvato" || url.Host != "mobileapp.example")
            {
                navItem = NavItemType.Root;
            }

            else if (!Enum.TryParse(url.AbsolutePath.Split('/').Last(), out navItem))
            {
                navItem = NavItemType.Root;
            }

            if (!string.IsNullOrEmpty(uri))
            {
                // The raw link is tracked before navigation continues through the NavItemType
                // overload.
                var selraniaParams = new Dictionary<string, object> { { AnalyticsConstants.Variables.DeepLink.Selrania.InstanceLink, uri } };
                _analyticsManager?.Track(AnalyticsConstants.EventNames.DeepLink.Selrania.SelraniaDeepLinkStartAction, selraniaParams);
            }

            return DeepLink(navItem, data);
        }

        /// <summary>
        /// Builds the path, then the views. If any item on the path lacks exactly one matching
        /// container, the whole stack becomes the root view alone.
        /// </summary>
        public async Task DeepLink(NavItemType navItem, Dictionary<string, string> data)
        {
            EmbeddedNavConfigDTO navConfig = _navConfigService.GetEmbeddedNavFormat();
            List<NavItemType> path = GetDeepLinkPath(navConfig, navItem);
            List<object> views;

            try
            {
                views = GetDeepLinkViews(navConfig, path);
            }
            catch (ArgumentException)
            {
                views = new List<object>()
                {
                    NativeGetView(GetContainerType(NavItemType.Root))
                };
            }

            await NativeDeepLink(views, data);
        }

        /// <summary>
        /// Runs a breadth-first search from Root along each element's SubNavTypes, so the first
        /// path found has the fewest steps. Each queued path is its own copy. If the destination is
        /// never reached, the result stays [Root], and a Root destination yields [Root] at once.
        /// </summary>
        private List<NavItemType> GetDeepLinkPath(EmbeddedNavConfigDTO config, NavItemType destination)
        {
            var queue = new Queue<List<NavItemType>>();
            var path = new List<NavItemType> { NavItemType.Root };
            queue.Enqueue(path);

            while (queue.Any())
            {
                var nextPath = queue.Dequeue();
                var last = nextPath.Last();

                if (last == destination)
                {
                    path = nextPath;
                    break;
                }

                var element = config.NavElements[last];

                foreach (var subNavType in element.SubNavTypes)
                {
                    var localPath = nextPath.ToList();
                    localPath.Add(subNavType);
                    queue.Enqueue(localPath);
                }
            }


            return path;
        }

        /// <summary>
        /// Walks the path in order and creates a view per item. A sub-page item creates no view
        /// when the last view created implements IHandleSubElement; that view is given the element
        /// instead. Example: for path [Root, A, B], with B a sub-page and A's view a handler, the
        /// views are Root's and A's.
        /// </summary>
        private List<object> GetDeepLinkViews(EmbeddedNavConfigDTO navConfig, List<NavItemType> pathItemTypes)
        {
            object lastSubElementHandler = null;
            var views = new List<object>();

            foreach (var itemType in pathItemTypes)
            {
                var element = navConfig.NavElements[itemType];
                if (element.IsSubPage && (lastSubElementHandler is IHandleSubElement lastHandler))
                {
                    lastHandler.HandleSubElement(navConfig, element);
                    continue;
                }

                var type = GetContainerType(itemType);
                var view = NativeGetView(type);
                views.Add(view);

                lastSubElementHandler = view;
            }

            return views;
        }

        /// <summary>
        /// Null or empty links are ignored without tracking. Otherwise the same analytics event as
        /// deep links is recorded before the browser opens.
        /// </summary>
        public Task WebLink(string uri)
        {
            if (!string.IsNullOrEmpty(uri))
            {
                var selraniaParams = new Dictionary<string, object> { { AnalyticsConstants.Variables.DeepLink.Selrania.InstanceLink, uri } };
                _analyticsManager?.Track(AnalyticsConstants.EventNames.DeepLink.Selrania.SelraniaDeepLinkStartAction, selraniaParams);
                return NativeLaunchBrowser(uri);
            }

            return Task.CompletedTask;
        }
    }
}
