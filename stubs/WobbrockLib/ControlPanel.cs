// Stand-in for the Windows mouse control panel settings, which Linux lacks. It keeps the pointer speed and
// the "enhance pointer precision" setting in memory and writes each change to standard output, so that a run
// shows what Windows would receive.
using System;
using System.Windows.Forms;

namespace WobbrockLib.Devices
{
    public static class ControlPanel
    {
        private static uint _mouseGain = 10; // Windows' default pointer speed
        private static bool _enhancePointingPrecision = true; // Windows' default

        /// <summary>
        /// The pointer speed, 1-20.
        /// </summary>
        public static uint MouseGain
        {
            get { return _mouseGain; }
            set
            {
                if (value != _mouseGain)
                    Console.WriteLine("mouse speed {0}", value);
                _mouseGain = value;
            }
        }

        public static bool EnhancePointingPrecision
        {
            get { return _enhancePointingPrecision; }
            set
            {
                if (value != _enhancePointingPrecision)
                    Console.WriteLine("enhance pointer precision {0}", value ? "on" : "off");
                _enhancePointingPrecision = value;
            }
        }

        public static void OpenMouseControlPanel(int tab)
        {
            MessageBox.Show(String.Format("Tab {0}\r\nPointer speed: {1}\r\nEnhance pointer precision: {2}",
                tab, _mouseGain, _enhancePointingPrecision ? "on" : "off"), "Mouse Properties");
        }
    }
}
