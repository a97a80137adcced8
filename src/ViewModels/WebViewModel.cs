/*
 * Holds a web page's address and its fixed loading text.
 */
namespace Almero.Mobile.ViewModels
{
    public class WebViewModel : BaseViewModel
    {
        public string Url { get; set; }
        public string LoadingMessage { get { return "... loading ..."; } }

    }
}
