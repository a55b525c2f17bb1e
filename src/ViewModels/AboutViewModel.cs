/*
 * Exposes the application's product version and company name, read from WinForms Application
 * metadata, as bindable properties that raise change notifications.
 */
using GalraBex;
using GalraBexCommon.ViewModels;
using System.Windows.Forms;

namespace GalraBex.ViewModels
{
    public class AboutViewModel :ViewModelBase
    {
        public string appVersion;
        public string developer;

        public AboutViewModel()
        {
            // ProductVersion and CompanyName come from the entry assembly's attributes.
            AppVersion = Application.ProductVersion;
            Developer = Application.CompanyName;
        }

        public string AppVersion
        {
            get { return appVersion; }
            set
            {
                appVersion = value;
                // The string must match the property name exactly, or bindings will not refresh.
                OnPropertyChanged("AppVersion");
            }
        }
        public string Developer
        {
            get { return developer; }
            set
            {
                developer = value;
                OnPropertyChanged("Developer");
            }
        }
    }
}
