/*
 * Narrows a fetched package to one group and stores it as the current package and group in
 * ConfigStore.
 */
using Almero.Mobile.Models;
using System.Linq;
using Xamarin.Forms;

namespace Almero.Mobile.Services
{
    public class PackageService
    {
        public PackageService()
        {

        }

        public static void FilterByGroupId(string GroupId, Package package)
        {
            ConfigStore.CurrentPackage = package;
            var grp = package.Groups.FirstOrDefault(x => x.GroupId == GroupId);
            if (grp != null) { ConfigStore.CurrentGroup = grp; }
            // Where is lazy, so every enumeration of Events reruns this filter over the original
            // sequence.
            var evnts = package.Events.Where(x => x.GroupId == GroupId);
            ConfigStore.CurrentPackage.Events = evnts;
        }
    }
}
