// Stand-in for CCWin's CCSkinMain (the skinned form base of the CCWin UI library).
// A plain Form: the skin members are stored only. A borderless window (FormBorderStyle None)
// gets drawn close/maximize/minimize boxes and can be dragged by its own surface. A framed one
// gets the designed size as its client area, which the skin's own caption shares with the layout.
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    public enum TitleType { EffectTitle }
    public enum MobileStyle { Mobile }

    public class CCSkinMain : Form
    {
        private bool canResize = true;
        private Point dragStart, dragLocation;
        private bool dragging;

        public Image Back { get; set; }
        public bool BackLayout { get; set; }
        public Image BackPalace { get; set; }
        public Rectangle BackRectangle { get; set; }
        public bool BackShade { get; set; }
        public bool BackToColor { get; set; }
        public Rectangle BorderRectangle { get; set; }
        public Font CaptionFont { get; set; }
        public int CaptionHeight { get; set; }
        public Size CloseBoxSize { get; set; }
        public Image CloseDownBack { get; set; }
        public Image CloseMouseBack { get; set; }
        public Image CloseNormlBack { get; set; }
        public Point ControlBoxOffset { get; set; }
        public int ControlBoxSpace { get; set; }
        public bool DropBack { get; set; }
        public TitleType EffectCaption { get; set; }
        public int EffectWidth { get; set; }
        public Image MaxDownBack { get; set; }
        public Image MaxMouseBack { get; set; }
        public Image MaxNormlBack { get; set; }
        public Size MaxSize { get; set; }
        public Image MiniDownBack { get; set; }
        public Image MiniMouseBack { get; set; }
        public Image MiniNormlBack { get; set; }
        public Size MiniSize { get; set; }
        public MobileStyle Mobile { get; set; }
        public int Radius { get; set; }
        public Image RestoreDownBack { get; set; }
        public Image RestoreMouseBack { get; set; }
        public Image RestoreNormlBack { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowWidth { get; set; }
        public bool ShowBorder { get; set; }
        public bool ShowDrawIcon { get; set; }
        public bool ShowSystemMenu { get; set; }
        public double SkinOpacity { get; set; }
        public bool Special { get; set; }
        public Color TitleColor { get; set; }
        public Point TitleOffset { get; set; }

        /// <summary>False locks the window size (a sizable frame becomes a fixed one).</summary>
        public bool CanResize
        {
            get { return canResize; }
            set
            {
                canResize = value;
                if (!value && FormBorderStyle == FormBorderStyle.Sizable) FormBorderStyle = FormBorderStyle.FixedSingle;
            }
        }

        // Boxes drawn on a borderless window, right to left: 0 close, 1 maximize, 2 minimize.
        private Rectangle Box(int i) { return new Rectangle(ClientSize.Width - 30 * (i + 1) - 2, 2, 28, 22); }
        private bool HasBox(int i) { return i == 0 || (i == 1 ? MaximizeBox : MinimizeBox); }
        private bool Borderless { get { return FormBorderStyle == FormBorderStyle.None; } }

        protected override void OnLoad(System.EventArgs e)
        {
            if (!Borderless) ClientSize = Size;
            base.OnLoad(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Borderless) return;
            // The boxes are plain DimGray strokes, and the same square is drawn while maximized;
            // the Close, Max, Mini and Restore images set on the form are not used, whereas CCWin
            // paints its control box from those images.
            for (int i = 0; i < 3; i++)
            {
                if (!HasBox(i)) continue;
                Rectangle r = Box(i);
                using (var pen = new Pen(Color.DimGray, 2))
                {
                    int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
                    if (i == 0) { e.Graphics.DrawLine(pen, cx - 5, cy - 5, cx + 5, cy + 5); e.Graphics.DrawLine(pen, cx - 5, cy + 5, cx + 5, cy - 5); }
                    else if (i == 1) e.Graphics.DrawRectangle(pen, cx - 5, cy - 5, 10, 10);
                    else e.Graphics.DrawLine(pen, cx - 5, cy + 5, cx + 5, cy + 5);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Borderless || e.Button != MouseButtons.Left) return;
            for (int i = 0; i < 3; i++)
            {
                if (!HasBox(i) || !Box(i).Contains(e.Location)) continue;
                if (i == 0) Close();
                else if (i == 1) WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                else WindowState = FormWindowState.Minimized;
                return;
            }
            // A left press anywhere outside a box starts a drag here, whatever Mobile is set to;
            // in CCWin the Mobile setting decides whether the window can be dragged and from
            // where.
            dragging = true;
            dragStart = Cursor.Position;
            dragLocation = Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging && e.Button == MouseButtons.Left)
                Location = new Point(dragLocation.X + Cursor.Position.X - dragStart.X, dragLocation.Y + Cursor.Position.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            if (Borderless) Invalidate(new Rectangle(ClientSize.Width - 96, 0, 96, 26));
        }
    }
}
