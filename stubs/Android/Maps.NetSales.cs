// Stand-in for Google Maps marker icons (the network map colours its equipment by free ports, the
// hospital map uses its own pin): a marker keeps the name of the drawable its icon was made from.
namespace Android.Gms.Maps.Model
{
    public partial class BitmapDescriptor
    {
        internal string Name;
    }

    public partial class MarkerOptions
    {
        internal BitmapDescriptor icon;
    }

    public partial class Marker
    {
        public BitmapDescriptor Icon { get; internal set; }
    }
}

namespace Android.Graphics
{
    public partial class Bitmap
    {
        internal string Source;
    }
}
