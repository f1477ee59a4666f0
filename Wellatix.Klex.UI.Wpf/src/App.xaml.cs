using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using Autofac;
using Wellatix.Klex.Client;
using Wellatix.Klex.Common;
using Wellatix.Klex.UI.Wpf.Properties;

namespace Wellatix.Klex.UI.Wpf
{
    /// <summary>
    /// The program's start: language and report font from the user's settings, the container from
    /// the client's and the views' modules, then the shell as main window and the client started.
    /// </summary>
    public partial class App : Application
    {
        protected override async void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var settings = Settings.Default;
            if (!string.IsNullOrWhiteSpace(settings.Culture))
            {
                var culture = Translator.Instance.TrySetLanguage(new CultureInfo(settings.Culture));
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                // Bindings format and parse numbers and dates in this culture too.
                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(culture.IetfLanguageTag)));
            }

            // On the first run the suggested font goes into the setting too, so the configuration
            // shows it selected.
            Fonts.ReportFont = settings.ReportFont = string.IsNullOrEmpty(settings.ReportFont) ? Fonts.GetSuggestedFont() : settings.ReportFont;

            var builder = new ContainerBuilder();
            builder.RegisterModule<ClientModule>();
            builder.RegisterModule<UIModule>();
            var container = builder.Build();

            // Shell.Current casts the main window, so the shell is made main window before any
            // other window exists.
            this.MainWindow = (Window)container.Resolve<IShell>();
            await container.Resolve<KlexClient>().Start();
        }
    }
}
