/*
 * Keeps one static DryIoc container for the whole app. Initialise builds it once and registers the
 * services and view models as singletons, taking the platform-specific services from the
 * Xamarin.Forms DependencyService. It then resolves each registration so all of them are created
 * up front. The Resolve overloads all read from the same container, so Initialise must run before
 * any of them.
 */
using System;

using DryIoc;

using VisitorCount.Services;
using VisitorCount.Services.Interfaces;
using VisitorCount.ViewModels;

using Xamarin.Forms;

namespace VisitorCount
{
    public static class Ioc
    {
        public static Container Container { get; set; }

        public static void Initialise()
        {
            // Repeated calls keep the first container and its registrations.
            if (Container != null)
                return;

            // On iOS the container interprets its expressions instead of compiling them, since iOS
            // does not allow code to be generated at run time.
            if (Device.RuntimePlatform == Device.iOS)
                Container = new Container(Rules.Default.WithUseInterpretation());
            else
                Container = new Container();

            Container.Register<ISettingsService, SettingsService>(Reuse.Singleton);
            Container.Register<IReviewService, ReviewService>(Reuse.Singleton);
            Container.Register<IDataService, DataService>(Reuse.Singleton);
            
            // The delegate runs on the first resolve, and the singleton reuse keeps whatever
            // DependencyService returned then.
            Container.RegisterDelegate<IAnalyticsService>(r => Xamarin.Forms.DependencyService.Get<IAnalyticsService>(), Reuse.Singleton);
            Container.RegisterDelegate<ILowLevelFunctionService>(r => Xamarin.Forms.DependencyService.Get<ILowLevelFunctionService>(), Reuse.Singleton);

            Container.Register<MainPageFlyoutViewModel>(Reuse.Singleton);
            Container.Register<CounterViewModel>(Reuse.Singleton);

            // Resolving each registration here creates the singletons eagerly, so construction
            // errors show up at start-up and not on first use.
            Resolve<ISettingsService>();
            Resolve<IReviewService>();
            Resolve<IDataService>();
            Resolve<IAnalyticsService>();
            Resolve<ILowLevelFunctionService>();
            Resolve<MainPageFlyoutViewModel>();
            Resolve<CounterViewModel>();
        }

        public static object Resolve(Type type)
        {
            return Resolver.Resolve(Container, type);
        }

        public static T Resolve<T>()
        {
            return Resolver.Resolve<T>(Container);
        }

        public static T Resolve<T>(object parameter)
        {
            // The parameter is put into the container before T is resolved, and it stays there
            // after this call returns.
            Container.UseInstance(parameter);

            return Resolver.Resolve<T>(Container);
        }
    }
}
