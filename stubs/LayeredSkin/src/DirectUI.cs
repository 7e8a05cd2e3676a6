// Stand-in for LayeredSkin.DirectUI (windowless "Dui" elements of the LayeredSkin UI library).
// Elements are plain objects hosted, laid out, painted and hit-tested by a LayeredListBox.
// Setters only store state and ask the hosting list to repaint (safe from worker threads).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using LayeredSkin.Controls;

namespace LayeredSkin.DirectUI
{
    public class DuiBaseControl
    {
        private Rectangle bounds;
        private bool visible = true;
        private Color backColor = Color.Empty;
        private Image backgroundImage;
        private ImageLayout backgroundImageLayout = ImageLayout.Tile;
        internal LayeredListBox host;

        public DuiBaseControl()
        {
            Controls = new ControlCollection(this);
            Borders = new BorderSet(this);
        }

        public ControlCollection Controls { get; private set; }
        public BorderSet Borders { get; private set; }
        public DuiBaseControl Parent { get; internal set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public Cursor Cursor { get; set; }

        public event EventHandler<MouseEventArgs> MouseClick;
        public event EventHandler<MouseEventArgs> MouseDoubleClick;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        public int Left { get { return bounds.X; } set { bounds.X = value; Changed(); } }
        public int Top { get { return bounds.Y; } set { bounds.Y = value; Changed(); } }
        public int Width { get { return bounds.Width; } set { bounds.Width = value; Changed(); } }
        public int Height { get { return bounds.Height; } set { bounds.Height = value; Changed(); } }
        public Point Location { get { return bounds.Location; } set { bounds.Location = value; Changed(); } }
        public Size Size { get { return bounds.Size; } set { bounds.Size = value; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Changed(); } }
        public Image BackgroundImage { get { return backgroundImage; } set { backgroundImage = value; Changed(); } }
        public ImageLayout BackgroundImageLayout { get { return backgroundImageLayout; } set { backgroundImageLayout = value; Changed(); } }

        /// <summary>Top-left corner on the screen, after the hosting list's scrolling.</summary>
        public Point LocationToScreen
        {
            get
            {
                if (Parent != null)
                {
                    Point p = Parent.LocationToScreen;
                    return new Point(p.X + Left, p.Y + Top);
                }
                return host == null ? Location : host.ItemToScreen(this);
            }
        }

        internal void SetTop(int y) { bounds.Y = y; }

        protected void Changed()
        {
            DuiBaseControl root = this;
            while (root.Parent != null) root = root.Parent;
            if (root.host != null) root.host.Redraw();
        }

        // Mouse routing from the host list. A click goes to the deepest element that handles it
        // and bubbles up to its parents otherwise. Coordinates are relative to the element.
        internal virtual bool OnClick(MouseEventArgs e)
        {
            if (MouseClick == null) return false;
            MouseClick(this, e);
            return true;
        }

        internal virtual bool OnDoubleClick(MouseEventArgs e)
        {
            if (MouseDoubleClick == null) return false;
            MouseDoubleClick(this, e);
            return true;
        }

        internal void OnEnter() { if (MouseEnter != null) MouseEnter(this, EventArgs.Empty); }
        internal void OnLeave() { if (MouseLeave != null) MouseLeave(this, EventArgs.Empty); }
        internal virtual void OnPress(bool pressed) { }

        /// <summary>Visible child under p (p relative to this element), topmost first.</summary>
        internal DuiBaseControl ChildAt(Point p)
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                DuiBaseControl c = Controls[i];
                if (c.visible && c.bounds.Contains(p)) return c;
            }
            return null;
        }

        /// <summary>Paints the element with its children; g is translated to the element's corner.</summary>
        internal void Paint(Graphics g)
        {
            var r = new Rectangle(0, 0, Width, Height);
            if (backColor.A > 0)
                using (var b = new SolidBrush(backColor)) g.FillRectangle(b, r);
            if (backgroundImage != null) DrawImage(g, backgroundImage, r, backgroundImageLayout);
            PaintContent(g, r);
            Borders.Paint(g, r);
            foreach (DuiBaseControl c in Controls.ToArray())
            {
                if (!c.visible) continue;
                var state = g.Save();
                g.TranslateTransform(c.Left, c.Top);
                g.IntersectClip(new Rectangle(0, 0, c.Width, c.Height));
                c.Paint(g);
                g.Restore(state);
            }
        }

        protected virtual void PaintContent(Graphics g, Rectangle r) { }

        internal static void DrawImage(Graphics g, Image img, Rectangle r, ImageLayout layout)
        {
            if (layout == ImageLayout.Stretch) g.DrawImage(img, r);
            else if (layout == ImageLayout.Center) g.DrawImage(img, (r.Width - img.Width) / 2, (r.Height - img.Height) / 2, img.Width, img.Height);
            else if (layout == ImageLayout.Zoom)
            {
                float s = Math.Min((float)r.Width / img.Width, (float)r.Height / img.Height);
                g.DrawImage(img, (r.Width - img.Width * s) / 2, (r.Height - img.Height * s) / 2, img.Width * s, img.Height * s);
            }
            else g.DrawImage(img, 0, 0, img.Width, img.Height);
        }

        /// <summary>Children in the order they were added.</summary>
        public class ControlCollection
        {
            private readonly DuiBaseControl owner;
            private readonly List<DuiBaseControl> list = new List<DuiBaseControl>();
            internal ControlCollection(DuiBaseControl owner) { this.owner = owner; }

            public DuiBaseControl this[int index] { get { lock (list) return list[index]; } }
            internal int Count { get { lock (list) return list.Count; } }

            public void Add(DuiBaseControl c)
            {
                lock (list) list.Add(c);
                c.Parent = owner;
                owner.Changed();
            }

            internal DuiBaseControl[] ToArray() { lock (list) return list.ToArray(); }
        }

        /// <summary>Border colours and widths of each side; an empty colour draws nothing.</summary>
        public class BorderSet
        {
            private readonly DuiBaseControl owner;
            private Color top, bottom, left, right;
            internal BorderSet(DuiBaseControl owner) { this.owner = owner; TopWidth = BottomWidth = LeftWidth = RightWidth = 1; }

            public Color TopColor { get { return top; } set { top = value; Changed(); } }
            public Color BottomColor { get { return bottom; } set { bottom = value; Changed(); } }
            public Color LeftColor { get { return left; } set { left = value; Changed(); } }
            public Color RightColor { get { return right; } set { right = value; Changed(); } }
            public int TopWidth { get; set; }
            public int BottomWidth { get; set; }
            public int LeftWidth { get; set; }
            public int RightWidth { get; set; }

            private void Changed() { if (owner != null) owner.Changed(); }

            internal void Paint(Graphics g, Rectangle r)
            {
                Side(g, top, new Rectangle(r.X, r.Y, r.Width, TopWidth));
                Side(g, bottom, new Rectangle(r.X, r.Bottom - BottomWidth, r.Width, BottomWidth));
                Side(g, left, new Rectangle(r.X, r.Y, LeftWidth, r.Height));
                Side(g, right, new Rectangle(r.Right - RightWidth, r.Y, RightWidth, r.Height));
            }

            private static void Side(Graphics g, Color c, Rectangle r)
            {
                if (c.A == 0 || r.Width <= 0 || r.Height <= 0) return;
                using (var b = new SolidBrush(c)) g.FillRectangle(b, r);
            }
        }
    }

    public class DuiLabel : DuiBaseControl
    {
        private string text;
        public DuiLabel()
        {
            StringFormat = new StringFormat();
            ForeColor = Color.Black;
            Font = Control.DefaultFont;
        }

        public string Text { get { return text; } set { text = value; Changed(); } }
        public StringFormat StringFormat { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public TextRenderingHint TextRenderMode { get; set; }

        protected override void PaintContent(Graphics g, Rectangle r)
        {
            if (string.IsNullOrEmpty(text)) return;
            g.TextRenderingHint = TextRenderMode;
            using (var b = new SolidBrush(ForeColor)) g.DrawString(text, Font, b, r, StringFormat);
        }
    }

    public class DuiButton : DuiBaseControl
    {
        private bool pressed;
        public Image NormalImage { get; set; }
        public Image PressedImage { get; set; }

        internal override void OnPress(bool down) { pressed = down; Changed(); }

        protected override void PaintContent(Graphics g, Rectangle r)
        {
            Image img = pressed && PressedImage != null ? PressedImage : NormalImage;
            if (img != null) g.DrawImage(img, r);
        }
    }

    public class DuiCheckBox : DuiBaseControl
    {
        private bool isChecked;
        public DuiCheckBox() { CheckRectColor = Color.Gray; }

        public Color CheckRectColor { get; set; }
        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Changed();
                if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
            }
        }

        public CheckState CheckState { get { return isChecked ? CheckState.Checked : CheckState.Unchecked; } }

        /// <summary>A left click toggles the box; other clicks bubble as usual.</summary>
        internal override bool OnClick(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return base.OnClick(e);
            Checked = !Checked;
            base.OnClick(e);
            return true;
        }

        protected override void PaintContent(Graphics g, Rectangle r)
        {
            using (var pen = new Pen(CheckRectColor)) g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
            if (isChecked)
                using (var b = new SolidBrush(Color.FromArgb(0, 120, 215))) g.FillRectangle(b, 2, 2, r.Width - 4, r.Height - 4);
        }
    }
}
