// Stand-in for LayeredSkin.Controls.HotKey (a global hotkey component of the LayeredSkin UI
// library). Under Mono/X11 a global hotkey is not available: the key is caught by an application
// message filter (WM_KEYDOWN / WM_SYSKEYDOWN), so HotKeyTrigger fires, on the UI thread, while the
// program has the keyboard focus.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LayeredSkin.Controls
{
    [Flags]
    public enum KeyModifiers { Alt = 1, Control = 2 }

    public class HotKeyEventArgs : EventArgs { }

    public class HotKey : Component, IMessageFilter
    {
        public HotKey(IContainer container)
        {
            container.Add(this);
            Application.AddMessageFilter(this);
        }

        public bool Enabled { get; set; }
        public Keys Key { get; set; }
        public KeyModifiers KeyModifier { get; set; }
        public object Tag { get; set; }
        public event EventHandler<HotKeyEventArgs> HotKeyTrigger;

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if ((m.Msg != 0x100 && m.Msg != 0x104) || !Enabled || HotKeyTrigger == null) return false;
            Keys mods = Control.ModifierKeys;
            KeyModifiers down = ((mods & Keys.Alt) != 0 ? KeyModifiers.Alt : 0) | ((mods & Keys.Control) != 0 ? KeyModifiers.Control : 0);
            if (((Keys)(int)(long)m.WParam & Keys.KeyCode) != Key || down != KeyModifier || (mods & Keys.Shift) != 0) return false;
            HotKeyTrigger(this, new HotKeyEventArgs());
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }
    }
}
