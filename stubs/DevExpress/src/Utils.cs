// Stand-in for the DevExpress WinForms controls (DevExpress.Utils: appearances, formats, image
// collections, tool tips), built on WinForms and written from the program's callers only.
// Appearance settings are plain holders: the Designers set them, nothing paints from them.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum DefaultBoolean { True, False, Default }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>
    /// Colours, font and alignment the Designers set on a control or part of it. The appearance
    /// of a whole control passes its back colour, fore colour and font on to that control.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Func<Control> target;
        private Color backColor, foreColor;
        private Font font;

        public AppearanceObject() { }
        internal AppearanceObject(Func<Control> target) { this.target = target; }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Apply(c => { if (value.A == 255) c.BackColor = value; }); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Apply(c => c.ForeColor = value); }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; Apply(c => { if (value != null) c.Font = value; }); }
        }

        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        private void Apply(Action<Control> set)
        {
            Control c = target?.Invoke();
            if (c != null) set(c);
        }
    }

    /// <summary>How a value is turned into display text (a .NET format string).</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        public string Format(object value)
        {
            if (value == null) return string.Empty;
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString)) return value.ToString();
            if (FormatString.Contains("{0")) return string.Format(FormatString, value);
            if (value is IFormattable f) return f.ToString(FormatString, null);
            return value.ToString();
        }
    }

    /// <summary>Serialized images of an ImageCollection, as a Designer resource holds them.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public Image[] Images { get; set; } = new Image[0];
    }

    public class ImageCollectionImages : System.Collections.Generic.List<Image>
    {
        private readonly System.Collections.Generic.Dictionary<int, string> keys = new System.Collections.Generic.Dictionary<int, string>();

        public void SetKeyName(int index, string name) { keys[index] = name; }
    }

    /// <summary>A list of images that buttons and trees pick by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer { Images = Images.ToArray() }; }
            set
            {
                Images.Clear();
                if (value?.Images != null) Images.AddRange(value.Images);
                if (imageList != null) Fill(imageList);
            }
        }

        private ImageList imageList;

        /// <summary>The images as one WinForms ImageList, kept up to date when ImageStream is set.</summary>
        internal ImageList ToImageList()
        {
            if (imageList == null) { imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit }; Fill(imageList); }
            return imageList;
        }

        private void Fill(ImageList list)
        {
            list.Images.Clear();
            if (Images.Count > 0) list.ImageSize = Images[0].Size;
            foreach (var img in Images) list.Images.Add(img);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Base of the localizers that give the controls' texts.</summary>
    public abstract class XtraLocalizer
    {
    }
}
