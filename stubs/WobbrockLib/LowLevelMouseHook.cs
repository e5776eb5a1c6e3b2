// Stand-in for the Windows global low-level mouse hook, which Linux lacks. While installed, a timer on the UI
// thread reads the pointer's screen position every 10 ms and raises OnMouseMove when it changed, and raises
// OnMouseClick when a button goes down (as far as the windowing system reports buttons to this program).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WobbrockLib.Devices
{
    public class LowLevelMouseHook
    {
        private readonly string _name;
        private readonly Timer _timer;
        private Point _lastPosition;
        private MouseButtons _lastButtons;

        public event MouseEventHandler OnMouseMove;
        public event MouseEventHandler OnMouseClick;

        public LowLevelMouseHook(string name)
        {
            _name = name;
            _timer = new Timer();
            _timer.Interval = 10;
            _timer.Tick += OnTick;
        }

        public bool IsActive
        {
            get { return _timer.Enabled; }
        }

        public void Install()
        {
            _lastPosition = Cursor.Position;
            _lastButtons = Control.MouseButtons;
            _timer.Start();
            Console.WriteLine("{0} installed", _name);
        }

        public void Uninstall()
        {
            _timer.Stop();
            Console.WriteLine("{0} uninstalled", _name);
        }

        private void OnTick(object sender, EventArgs e)
        {
            Point pt = Cursor.Position;
            MouseButtons buttons = Control.MouseButtons;

            if (pt != _lastPosition && OnMouseMove != null)
                OnMouseMove(this, new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0));
            if (_lastButtons == MouseButtons.None && buttons != MouseButtons.None && OnMouseClick != null)
                OnMouseClick(this, new MouseEventArgs(buttons, 1, pt.X, pt.Y, 0));

            _lastPosition = pt;
            _lastButtons = buttons;
        }
    }
}
