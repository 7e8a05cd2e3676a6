// Stand-in for the CCWin UI library's skinned controls (CCWin.SkinControl, CCWin.SkinClass).
// Each control is the matching WinForms control; skin members (colours, images, radii) are
// stored only. All accept a transparent BackColor.
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinClass
{
    public enum ControlState { Normal }
    public enum RoundStyle { None, All }
}

namespace CCWin.SkinControl
{
    public enum AnimationType { Transparent }
    public enum DrawStyle { None, Img }
    public enum ArtTextStyle { None }

    public static class GeneralUtil
    {
        public static bool IsNullOrEmpty(string s) { return string.IsNullOrEmpty(s); }
        public static bool IsNull(object o) { return o == null; }
    }

    public class SkinPanel : Panel
    {
        public ControlState ControlState { get; set; }
        public Image DownBack { get; set; }
        public Image MouseBack { get; set; }
        public Image NormlBack { get; set; }
    }

    public class SkinButton : Button
    {
        public Rectangle BackRectangle { get; set; }
        public Color BaseColor { get; set; }
        public ControlState ControlState { get; set; }
        public bool Create { get; set; }
        public Image DownBack { get; set; }
        public DrawStyle DrawType { get; set; }
        public bool FadeGlow { get; set; }
        public Color GlowColor { get; set; }
        public Size ImageSize { get; set; }
        public bool InheritColor { get; set; }
        public Image MouseBack { get; set; }
        public Image NormlBack { get; set; }
        public bool Palace { get; set; }
        public RoundStyle RoundStyle { get; set; }

        // The skin button draws its own text: Button paints the face with no text (Mono's drops a
        // line that does not fit), then Text is drawn whole, centred (or as TextAlign puts it), "&O"
        // as an underlined O.
        bool painting;
        public override string Text { get { return painting ? "" : base.Text; } set { base.Text = value; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            painting = true;
            try { base.OnPaint(e); }
            finally { painting = false; }
            const ContentAlignment left = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
            const ContentAlignment right = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                format.Alignment = (TextAlign & left) != 0 ? StringAlignment.Near : (TextAlign & right) != 0 ? StringAlignment.Far : StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.HotkeyPrefix = UseMnemonic ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
        }
    }

    public class SkinLabel : Label
    {
        public ArtTextStyle ArtTextStyle { get; set; }
        public Color BorderColor { get; set; }
        public int BorderSize { get; set; }
    }

    public class SkinPictureBox : PictureBox { }

    /// <summary>A text box with a placeholder text (stored only).</summary>
    public class SkinWaterTextBox : TextBox
    {
        public Color WaterColor { get; set; }
        public string WaterText { get; set; }
    }

    /// <summary>A panel holding a docked inner text box, SkinTxt.</summary>
    public class SkinTextBox : UserControl
    {
        private readonly SkinWaterTextBox txt = new SkinWaterTextBox();

        public SkinTextBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            txt.Dock = DockStyle.Fill;
            Controls.Add(txt);
        }

        public SkinWaterTextBox SkinTxt { get { return txt; } }
        public Image DownBack { get; set; }
        public Image Icon { get; set; }
        public bool IconIsButton { get; set; }
        public ControlState IconMouseState { get; set; }
        public Image MouseBack { get; set; }
        public ControlState MouseState { get; set; }
        public Image NormlBack { get; set; }
    }

    /// <summary>A progress bar that takes a transparent back colour and clamps Value to its range.</summary>
    public class SkinProgressBar : ProgressBar
    {
        public SkinProgressBar() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }

        public new int Value
        {
            get { return base.Value; }
            // Clamping keeps base.Value from throwing the ArgumentOutOfRangeException that the
            // WinForms ProgressBar raises outside Minimum..Maximum; with Maximum 100, setting 130
            // stores 100.
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public Image Back { get; set; }
        public Image BarBack { get; set; }
        public bool BarGlass { get; set; }
        public Color Border { get; set; }
        public string FormatString { get; set; }
        public bool Glass { get; set; }
        public Color InnerBorder { get; set; }
        public RoundStyle RadiusStyle { get; set; }
        public Color TrackBack { get; set; }
        public Color TrackFore { get; set; }
    }

    public class SkinContextMenuStrip : ContextMenuStrip
    {
        public Color Arrow { get; set; }
        public Color Back { get; set; }
        public int BackRadius { get; set; }
        public Color Base { get; set; }
        public Color DropDownImageSeparator { get; set; }
        public Color Fore { get; set; }
        public Color HoverFore { get; set; }
        public bool ItemAnamorphosis { get; set; }
        public Color ItemBorder { get; set; }
        public bool ItemBorderShow { get; set; }
        public Color ItemHover { get; set; }
        public Color ItemPressed { get; set; }
        public int ItemRadius { get; set; }
        public RoundStyle ItemRadiusStyle { get; set; }
        public Color ItemSplitter { get; set; }
        public RoundStyle RadiusStyle { get; set; }
        public bool SkinAllColor { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public Color TitleColor { get; set; }
        public int TitleRadius { get; set; }
        public RoundStyle TitleRadiusStyle { get; set; }
    }

    public class SkinToolStrip : ToolStrip
    {
        public Color Arrow { get; set; }
        public Color Back { get; set; }
        public int BackRadius { get; set; }
        public Rectangle BackRectangle { get; set; }
        public Color Base { get; set; }
        public Color BaseFore { get; set; }
        public bool BaseForeAnamorphosis { get; set; }
        public int BaseForeAnamorphosisBorder { get; set; }
        public Color BaseForeAnamorphosisColor { get; set; }
        public Point BaseForeOffset { get; set; }
        public Color BaseHoverFore { get; set; }
        public bool BaseItemAnamorphosis { get; set; }
        public Color BaseItemBorder { get; set; }
        public bool BaseItemBorderShow { get; set; }
        public Image BaseItemDown { get; set; }
        public Color BaseItemHover { get; set; }
        public Image BaseItemMouse { get; set; }
        public Image BaseItemNorml { get; set; }
        public Color BaseItemPressed { get; set; }
        public int BaseItemRadius { get; set; }
        public RoundStyle BaseItemRadiusStyle { get; set; }
        public Color BaseItemSplitter { get; set; }
        public TabControl BindTabControl { get; set; }
        public Color DropDownImageSeparator { get; set; }
        public Color Fore { get; set; }
        public Color HoverFore { get; set; }
        public bool ItemAnamorphosis { get; set; }
        public Color ItemBorder { get; set; }
        public bool ItemBorderShow { get; set; }
        public Color ItemHover { get; set; }
        public Color ItemPressed { get; set; }
        public int ItemRadius { get; set; }
        public RoundStyle ItemRadiusStyle { get; set; }
        public RoundStyle RadiusStyle { get; set; }
        public bool SkinAllColor { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public Color TitleColor { get; set; }
        public int TitleRadius { get; set; }
        public RoundStyle TitleRadiusStyle { get; set; }
    }

    /// <summary>Tab-switch animation settings (stored only).</summary>
    public class Animation
    {
        public bool AnimateOnlyDifferences { get; set; }
        public PointF BlindCoeff { get; set; }
        public float LeafCoeff { get; set; }
        public float MaxTime { get; set; }
        public float MinTime { get; set; }
        public PointF MosaicCoeff { get; set; }
        public PointF MosaicShift { get; set; }
        public int MosaicSize { get; set; }
        public Padding Padding { get; set; }
        public float RotateCoeff { get; set; }
        public float RotateLimit { get; set; }
        public PointF ScaleCoeff { get; set; }
        public PointF SlideCoeff { get; set; }
        public float TimeCoeff { get; set; }
        public float TransparencyCoeff { get; set; }
    }

    /// <summary>A tab control that draws its own tab captions when owner-drawn.</summary>
    public class SkinTabControl : TabControl
    {
        public enum ePageImagePosition { Left }

        public Animation Animation { get; set; }
        public bool AnimationStart { get; set; }
        public AnimationType AnimatorType { get; set; }
        public Rectangle CloseRect { get; set; }
        public Image HeadBack { get; set; }
        public Rectangle HeadBackRectangle { get; set; }
        public bool HeadPalace { get; set; }
        public Point ImgTxtOffset { get; set; }
        public int ImgTxtSpace { get; set; }
        public int Interval { get; set; }
        public Image PageArrowDown { get; set; }
        public Image PageArrowHover { get; set; }
        public bool PageArrowVisble { get; set; }
        public Color PageBaseColor { get; set; }
        public Color PageBorderColor { get; set; }
        public Image PageCloseHover { get; set; }
        public Image PageCloseNormal { get; set; }
        public Image PageDown { get; set; }
        public Image PageHover { get; set; }
        public ePageImagePosition PageImagePosition { get; set; }
        public Image PageNorml { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = e.Index == SelectedIndex;
            using (var back = new SolidBrush(selected ? Color.White : Color.FromArgb(235, 235, 235)))
                e.Graphics.FillRectangle(back, e.Bounds);
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, Color.Black,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnDrawItem(e);
        }
    }
}
