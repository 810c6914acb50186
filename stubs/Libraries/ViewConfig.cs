// Stand-in for the maker's EVVEVAN.Web.UI.ViewConfig library, which is not served: the base view
// settings that Models/Configs derive from, with the members those classes set.
namespace EVVEVAN.Web.UI.ViewConfig
{
    public class ImageWrapViewConf
    {
    }

    public class ItemViewConf
    {
        public int HeadingSize { get; set; }
        public bool ShowImage { get; set; }
        public int ImageSpan { get; set; }
        public bool ShowText { get; set; }
        public string Target { get; set; }
        public string LinkRelationship { get; set; }
    }

    public class ListViewConf
    {
    }
}
