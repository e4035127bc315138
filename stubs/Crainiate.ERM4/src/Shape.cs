// Stands in for the Crainiate ERM4 diagram library (not served by any registry): a diagram shape
// with the stencil item it was drawn from and the tag the program keeps on it.
namespace Crainiate.ERM4
{
    public class StencilItem
    {
        public StencilItem(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    public class Shape
    {
        public StencilItem StencilItem { get; set; }

        public object Tag { get; set; }
    }
}
