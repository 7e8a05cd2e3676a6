// Stand-in for LayeredSkin.Controls.LayeredListBox (a list of windowless Dui elements in the
// LayeredSkin UI library). Items are stacked top to bottom by their Height, painted, scrolled
// (wheel and a draggable bar) and hit-tested; mouse events are routed to the element under the
// pointer. Items may be changed from worker threads: repaints are marshalled to the UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LayeredSkin.DirectUI;

namespace LayeredSkin.Controls
{
    public enum ListOrientation { Vertical }

    public class LayeredListBox : Control
    {
        private readonly object sync = new object();
        private readonly List<DuiBaseControl> hovered = new List<DuiBaseControl>();
        private DuiBaseControl pressed;
        private bool redrawPosted, onBar;
        private int scroll;

        public LayeredListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Items = new ItemCollection(this);
            Borders = new DuiBaseControl.BorderSet(null);
            EnabledMouseWheel = ShowScrollBar = true;
            RollSize = 40;
            ScrollBarWidth = 8;
            ScrollBarColor = Color.FromArgb(100, 0, 0, 0);
        }

        public ItemCollection Items { get; private set; }
        public DuiBaseControl.BorderSet Borders { get; private set; }
        public bool AutoFocus { get; set; }
        public Bitmap Canvas { get; set; }
        public bool EnabledMouseWheel { get; set; }
        public Size ItemSize { get; set; }
        public int ListTop { get; set; }
        public ListOrientation Orientation { get; set; }
        public int RollSize { get; set; }
        public Color ScrollBarBackColor { get; set; }
        public Color ScrollBarColor { get; set; }
        public Color ScrollBarHoverColor { get; set; }
        public int ScrollBarWidth { get; set; }
        public bool ShowScrollBar { get; set; }
        public bool SmoothScroll { get; set; }
        public bool Ulmul { get; set; }
        public double Value { get; set; }

        /// <summary>Lays the items out again and repaints.</summary>
        public void RefreshList() { Redraw(); }

        internal void Redraw()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (!InvokeRequired) { Invalidate(); return; }
            lock (sync) { if (redrawPosted) return; redrawPosted = true; }
            try { BeginInvoke((Action)(() => { lock (sync) redrawPosted = false; Invalidate(); })); }
            catch (InvalidOperationException) { }
        }

        /// <summary>Stacks the visible items; returns them and the content height.</summary>
        private DuiBaseControl[] Arrange(out int height)
        {
            DuiBaseControl[] rows = Items.ToArray();
            height = 0;
            foreach (DuiBaseControl r in rows)
            {
                if (!r.Visible) continue;
                r.SetTop(height);
                height += r.Height;
            }
            scroll = Math.Max(0, Math.Min(scroll, height - ClientSize.Height));
            return rows;
        }

        /// <summary>Element's top-left corner in list coordinates (after Arrange).</summary>
        private Point Origin(DuiBaseControl el)
        {
            int x = 0, y = 0;
            for (; el.Parent != null; el = el.Parent) { x += el.Left; y += el.Top; }
            return new Point(x + el.Left, y + el.Top - scroll);
        }

        internal Point ItemToScreen(DuiBaseControl row)
        {
            int h;
            Arrange(out h);
            return PointToScreen(Origin(row));
        }

        /// <summary>The item under p and its descendants under p, outermost first.</summary>
        private List<DuiBaseControl> ChainAt(Point p)
        {
            var chain = new List<DuiBaseControl>();
            int h;
            foreach (DuiBaseControl r in Arrange(out h))
            {
                if (!r.Visible || !new Rectangle(Origin(r), r.Size).Contains(p)) continue;
                for (DuiBaseControl c = r; c != null; )
                {
                    chain.Add(c);
                    Point o = Origin(c);
                    c = c.ChildAt(new Point(p.X - o.X, p.Y - o.Y));
                }
                break;
            }
            return chain;
        }

        private void Hover(List<DuiBaseControl> chain)
        {
            var old = new List<DuiBaseControl>(hovered);
            hovered.Clear();
            hovered.AddRange(chain);
            for (int i = old.Count - 1; i >= 0; i--) if (!chain.Contains(old[i])) old[i].OnLeave();
            foreach (DuiBaseControl c in chain) if (!old.Contains(c)) c.OnEnter();
            Cursor cursor = Cursors.Default;
            foreach (DuiBaseControl c in chain) if (c.Cursor != null) cursor = c.Cursor;
            Cursor = cursor;
        }

        /// <summary>Raises the click on the deepest element that handles it, else on its parents.</summary>
        private void Route(MouseEventArgs e, bool dbl)
        {
            List<DuiBaseControl> chain = ChainAt(e.Location);
            Hover(chain);
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                Point o = Origin(chain[i]);
                var args = new MouseEventArgs(e.Button, e.Clicks, e.X - o.X, e.Y - o.Y, e.Delta);
                if (dbl ? chain[i].OnDoubleClick(args) : chain[i].OnClick(args)) break;
            }
        }

        private Rectangle Bar(int height)
        {
            if (!ShowScrollBar || height <= ClientSize.Height) return Rectangle.Empty;
            int ch = ClientSize.Height, th = Math.Max(20, ch * ch / height);
            return new Rectangle(ClientSize.Width - ScrollBarWidth, (ch - th) * scroll / (height - ch), ScrollBarWidth, th);
        }

        private void ScrollTo(int value)
        {
            scroll = value;
            int h;
            Arrange(out h);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int height;
            foreach (DuiBaseControl r in Arrange(out height))
            {
                Point o = Origin(r);
                if (!r.Visible || o.Y > ClientSize.Height || o.Y + r.Height < 0) continue;
                var state = g.Save();
                g.TranslateTransform(o.X, o.Y);
                g.IntersectClip(new Rectangle(0, 0, r.Width, r.Height));
                r.Paint(g);
                g.Restore(state);
            }
            Borders.Paint(g, ClientRectangle);
            Rectangle bar = Bar(height);
            if (bar.IsEmpty) return;
            using (var b = new SolidBrush(ScrollBarBackColor)) g.FillRectangle(b, bar.X, 0, bar.Width, ClientSize.Height);
            using (var b = new SolidBrush(ScrollBarColor)) g.FillRectangle(b, bar);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (AutoFocus) Focus();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (onBar && e.Button == MouseButtons.Left)
            {
                int h;
                Arrange(out h);
                ScrollTo((h - ClientSize.Height) * e.Y / Math.Max(1, ClientSize.Height));
            }
            else Hover(ChainAt(e.Location));
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Hover(new List<DuiBaseControl>());
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            int h;
            Arrange(out h);
            Rectangle bar = Bar(h);
            onBar = !bar.IsEmpty && e.X >= bar.X;
            if (!onBar)
            {
                List<DuiBaseControl> chain = ChainAt(e.Location);
                pressed = chain.Count > 0 ? chain[chain.Count - 1] : null;
                if (pressed != null) pressed.OnPress(true);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (pressed != null) pressed.OnPress(false);
            pressed = null;
            base.OnMouseUp(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!onBar) Route(e, false);
            onBar = false;
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (!onBar) Route(e, true);
            base.OnMouseDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (EnabledMouseWheel) ScrollTo(scroll - Math.Sign(e.Delta) * RollSize);
            base.OnMouseWheel(e);
        }

        /// <summary>The list's items, in display order.</summary>
        public class ItemCollection : IEnumerable<DuiBaseControl>
        {
            private readonly LayeredListBox owner;
            private readonly List<DuiBaseControl> list = new List<DuiBaseControl>();
            internal ItemCollection(LayeredListBox owner) { this.owner = owner; }

            public int Count { get { lock (list) return list.Count; } }

            public void Add(DuiBaseControl item) { Insert(-1, item); }

            public void Insert(int index, DuiBaseControl item)
            {
                lock (list)
                {
                    if (index < 0) list.Add(item); else list.Insert(index, item);
                    item.host = owner;
                }
                owner.Redraw();
            }

            public void Remove(DuiBaseControl item)
            {
                lock (list)
                {
                    list.Remove(item);
                    if (item.host == owner) item.host = null;
                }
                owner.Redraw();
            }

            public void Clear()
            {
                lock (list)
                {
                    foreach (DuiBaseControl item in list) if (item.host == owner) item.host = null;
                    list.Clear();
                }
                owner.Redraw();
            }

            internal DuiBaseControl[] ToArray() { lock (list) return list.ToArray(); }
            public IEnumerator<DuiBaseControl> GetEnumerator() { return ((IEnumerable<DuiBaseControl>)ToArray()).GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }
}
