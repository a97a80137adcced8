// Stand-in for FFImageLoading.Forms, which no registry here serves: a plain Xamarin.Forms Image
// shows the picture, without the library's cache.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
