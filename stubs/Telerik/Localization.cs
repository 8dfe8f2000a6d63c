// Stand-in for the commercial grid/page control library: the texts its grid shows, which a caller
// may replace with a provider of its own. Written from the callers in 003_ZennoNorMeltaLia.
namespace Telerik.WinControls.Localization
{
    /// <summary>Holds the provider in use for a kind of control.</summary>
    public static class LocalizationProvider<T> where T : class, new()
    {
        private static T _currentProvider;

        public static T CurrentProvider
        {
            get { return _currentProvider ?? (_currentProvider = new T()); }
            set { _currentProvider = value; }
        }
    }
}

namespace Telerik.WinControls.UI.Localization
{
    /// <summary>The grid's texts; "AddNewRowString" is the prompt in the line for a new row.</summary>
    public class RadGridLocalizationProvider
    {
        public virtual string GetLocalizedString(string id)
        {
            return id == "AddNewRowString" ? "Type here to add a row" : string.Empty;
        }
    }
}
