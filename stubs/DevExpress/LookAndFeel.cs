// Stands in for DevExpress.LookAndFeel, DevExpress.Skins and DevExpress.UserSkins: look-and-feel styles and skins.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// The style a control is drawn in.
    /// </summary>
    public enum ActiveLookAndFeelStyle
    {
        Flat,
        WindowsXP,
        Skin
    }

    /// <summary>
    /// The look and feel of one control: its skin and the style it is drawn in.
    /// </summary>
    public class UserLookAndFeel
    {
        internal string SkinName { get; set; } = DevExpress.Skins.SkinManager.DefaultSkinName;

        /// <summary>
        /// Skin when a registered skin other than the default is chosen, otherwise WindowsXP when the
        /// system draws with visual styles, else Flat.
        /// </summary>
        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                if (SkinName != DevExpress.Skins.SkinManager.DefaultSkinName && DevExpress.Skins.SkinManager.Contains(SkinName))
                {
                    return ActiveLookAndFeelStyle.Skin;
                }
                return Application.RenderWithVisualStyles ? ActiveLookAndFeelStyle.WindowsXP : ActiveLookAndFeelStyle.Flat;
            }
        }
    }
}

namespace DevExpress.Skins
{
    /// <summary>
    /// One drawn part of a skin, with the font and colours it gives its text.
    /// </summary>
    public class SkinElement
    {
        private readonly AppearanceDefault appearance;

        internal SkinElement(AppearanceDefault appearance)
        {
            this.appearance = appearance;
        }

        public AppearanceDefault GetAppearanceDefault()
        {
            return appearance;
        }
    }

    /// <summary>
    /// A named set of skin elements.
    /// </summary>
    public class Skin
    {
        private readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        internal Skin(Color captionBack, Color captionFore)
        {
            elements[NavPaneSkins.SkinCaption] = new SkinElement(
                new AppearanceDefault(captionFore, captionBack, new Font(Control.DefaultFont.FontFamily, 10f, FontStyle.Bold)));
        }

        /// <summary>
        /// The element with the given name, or null.
        /// </summary>
        public SkinElement this[string name]
        {
            get
            {
                SkinElement element;
                return elements.TryGetValue(name, out element) ? element : null;
            }
        }
    }

    /// <summary>
    /// The skins of the navigation pane view of a navigation bar.
    /// </summary>
    public static class NavPaneSkins
    {
        /// <summary>
        /// The element of the header that shows the active group's caption.
        /// </summary>
        public const string SkinCaption = "NavPaneCaption";

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return SkinManager.Get(lookAndFeel.SkinName);
        }
    }

    internal static class SkinManager
    {
        internal const string DefaultSkinName = "Default";

        private static readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>
        {
            { DefaultSkinName, new Skin(SystemColors.ActiveCaption, SystemColors.ActiveCaptionText) }
        };

        internal static bool Contains(string name)
        {
            return skins.ContainsKey(name);
        }

        internal static void Register(string name, Skin skin)
        {
            skins[name] = skin;
        }

        internal static Skin Get(string name)
        {
            Skin skin;
            return skins.TryGetValue(name ?? DefaultSkinName, out skin) ? skin : skins[DefaultSkinName];
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>
    /// The extra skins beyond the default one.
    /// </summary>
    public static class BonusSkins
    {
        /// <summary>
        /// Makes the bonus skins available by name; calling it again changes nothing.
        /// </summary>
        public static void Register()
        {
            DevExpress.Skins.SkinManager.Register("Blue", new DevExpress.Skins.Skin(Color.FromArgb(89, 126, 181), Color.White));
            DevExpress.Skins.SkinManager.Register("Green", new DevExpress.Skins.Skin(Color.FromArgb(96, 144, 96), Color.White));
            DevExpress.Skins.SkinManager.Register("Dark", new DevExpress.Skins.Skin(Color.FromArgb(64, 64, 64), Color.Gainsboro));
        }
    }
}
