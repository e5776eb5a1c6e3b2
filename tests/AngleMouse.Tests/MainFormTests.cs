/*
 * Exercises MainForm through its controls, and reaches private fields and handlers by reflection.
 * Synthetic mouse moves and clicks are fed straight to the hook handlers, and results are read
 * from the text boxes, the graphs and ControlPanel's speed and precision values. Most tests open
 * the form through Start, which first resets ControlPanel to speed 10 with precision on, so checks
 * on the restored speed compare against 10. Tests run one at a time, as set at assembly level,
 * because they share ControlPanel's static state and the settings file beside the executable. The
 * last two tests call Options and MainForm's angle helpers directly.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WobbrockLib.Controls;
using WobbrockLib.Devices;
using WobbrockLib.Extensions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AngleMouse.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Finds MainForm's private instance members. A renamed member makes GetField or GetMethod
        /// return null, and the test then fails with a NullReferenceException.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        // Shows the form as the program does, so that its Load runs.
        private static MainForm Start(MainForm form = null)
        {
            // ControlPanel is static and shared by all tests, so it is reset before each form
            // starts.
            ControlPanel.MouseGain = 10;
            ControlPanel.EnhancePointingPrecision = true;
            form = form ?? new MainForm();
            form.Show();
            return form;
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // The true argument searches nested controls as well. Index 0 throws when no control
            // has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static bool HookActive(MainForm form)
        {
            return ((LowLevelMouseHook)typeof(MainForm).GetField("_mhook", Private).GetValue(form)).IsActive;
        }

        private static void Invoke(MainForm form, string handler, object sender, EventArgs e)
        {
            typeof(MainForm).GetMethod(handler, Private).Invoke(form, new object[] { sender, e });
        }

        private static void Move(MainForm form, int x, int y)
        {
            // Calls the handler directly instead of waiting for the hook's timer, so each move is
            // processed at once and in order.
            Invoke(form, "OnHookMouseMove", null, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        private static void ShowTab(MainForm form, int index)
        {
            Get<TabControl>(form, "tabMain").SelectedIndex = index;
        }

        private static int Lines(TextBox box)
        {
            // Empty entries are dropped, so a trailing CRLF adds no line and an empty box counts
            // 0.
            return box.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        [Fact]
        public void StartShowsTabsAndPresetSomeInactive()
        {
            MainForm form = Start();
            Assert.Equal(3, Get<TabControl>(form, "tabMain").TabCount);
            Assert.True(Get<RadioButton>(form, "optDeactivate").Checked);
            Assert.False(HookActive(form));
            ShowTab(form, 1);
            // MinGain 8 is the value of preset Some, even though the form starts deactivated.
            Assert.Equal(8, Get<NumericUpDown>(form, "numMinGain").Value); // preset Some
            form.Close();
        }

        [Fact]
        public void PresetTurnsHookOnAndDeactivatePutsSpeedBack()
        {
            // The speed is set to 7 before the form exists and Start is not used, since Start
            // would reset it to 10. Deactivation must then bring back 7.
            ControlPanel.MouseGain = 7;
            MainForm form = new MainForm();
            form.Show();
            Get<RadioButton>(form, "optMany").Checked = true;
            Assert.True(HookActive(form));
            // Activating sets the speed to MaxGain, 14, and turns pointer precision off.
            Assert.Equal(14u, ControlPanel.MouseGain);
            Assert.False(ControlPanel.EnhancePointingPrecision);
            ShowTab(form, 1);
            Assert.Equal(5, Get<NumericUpDown>(form, "numMinGain").Value);
            Assert.True(Get<CheckBox>(form, "chkActivate").Checked);

            ShowTab(form, 0);
            Assert.True(Get<RadioButton>(form, "optMany").Checked);
            Get<RadioButton>(form, "optDeactivate").Checked = true;
            Assert.False(HookActive(form));
            Assert.Equal(7u, ControlPanel.MouseGain);
            form.Close();
        }

        [Fact]
        public void CustomLimitsFollowEachOtherAndLeaveNoPreset()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optSome").Checked = true;
            ShowTab(form, 1);
            NumericUpDown minGain = Get<NumericUpDown>(form, "numMinGain"), maxGain = Get<NumericUpDown>(form, "numMaxGain");
            // The gain limits bound each other: a minimum of 11 raises the maximum's Minimum to
            // 11, and a maximum of 20 sets the minimum's Maximum to 20.
            minGain.Value = 11;
            Assert.Equal(11, maxGain.Minimum);
            maxGain.Value = 20;
            Assert.Equal(20, minGain.Maximum);
            Get<NumericUpDown>(form, "numMinGauss").Value = 9;
            Assert.Equal(9, Get<NumericUpDown>(form, "numMaxGauss").Minimum);
            Get<NumericUpDown>(form, "numQueueLength").Value = 12;
            Assert.Equal(10, Get<Graph>(form, "grfWeights").XAxisTicks); // 11 angles

            ShowTab(form, 0);
            // The custom values match no preset, so no radio button stays checked, not even
            // Deactivate.
            Assert.False(Get<RadioButton>(form, "optSome").Checked);
            Assert.False(Get<RadioButton>(form, "optDeactivate").Checked);
            ShowTab(form, 1); // the custom values were kept
            Assert.Equal(11, minGain.Value);
            Assert.Equal(20, maxGain.Value);
            Assert.Equal(12, Get<NumericUpDown>(form, "numQueueLength").Value);

            // back to a preset whose limits lie below the custom ones
            minGain.Value = 16;
            // The maximum goes up first because a NumericUpDown throws when Value is set above its
            // Maximum, and the minimum's Maximum follows the other control, as shown for the gain
            // pair.
            Get<NumericUpDown>(form, "numMaxGauss").Value = 30;
            Get<NumericUpDown>(form, "numMinGauss").Value = 25;
            ShowTab(form, 0);
            Get<RadioButton>(form, "optSome").Checked = true;
            ShowTab(form, 1);
            // Choosing Some again must lower every limit below the custom ones (16 to 8, 25 to 5)
            // without the paired bounds rejecting the new values.
            Assert.Equal(8, minGain.Value);
            Assert.Equal(14, maxGain.Value);
            Assert.Equal(5, Get<NumericUpDown>(form, "numMinGauss").Value);
            Assert.Equal(17, Get<NumericUpDown>(form, "numMaxGauss").Value);
            ShowTab(form, 0);
            Assert.True(Get<RadioButton>(form, "optSome").Checked);
            form.Close();
        }

        [Fact]
        public void StraightMovesKeepMaxSpeedZigzagLowersItClickResets()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optMany").Checked = true;
            // Twenty equal steps of 10 px to the right all share one direction, so the speed stays
            // at MaxGain.
            for (int i = 0; i < 20; i++)
                Move(form, 100 + 10 * i, 100);
            Assert.Equal(14u, ControlPanel.MouseGain);

            // x alternates between 300 and 312 while y rises 3 px per move. Each step is
            // sqrt(12²+3²), about 12.4 px, which is above the 8 px threshold, so every move
            // counts. The directions flip nearly 180° each time, which pulls the speed down toward
            // MinGain 5.
            for (int i = 0; i < 20; i++)
                Move(form, 300 + (i % 2) * 12, 100 + 3 * i);
            Assert.InRange(ControlPanel.MouseGain, 5u, 12u);

            TextBox angles = Get<TextBox>(form, "txtAngles");
            Assert.NotEqual("", angles.Text);
            // A click must clear the output boxes.
            Invoke(form, "OnHookMouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal("", angles.Text);
            Assert.Equal("", Get<TextBox>(form, "txtMouseSpeed").Text);
            form.Close();
        }

        [Fact]
        public void IdleAndShortMovesDoNotCompute()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optSome").Checked = true;
            TextBox angles = Get<TextBox>(form, "txtAngles");
            Move(form, 100, 100);
            Move(form, 105, 100); // under the 8 pixel threshold
            Move(form, 110, 100);
            Assert.Equal("", angles.Text);
            Move(form, 120, 100);
            Assert.Equal(1, Lines(angles));

            // The wait is real time, so this test takes at least 600 ms.
            Thread.Sleep(600);
            Move(form, 130, 100); // after 500 ms idle the queue starts again
            Assert.Equal("", angles.Text);
            form.Close();
        }

        [Fact]
        public void OutputHasALinePerComputedMoveAndTheCurve()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optSome").Checked = true;
            ShowTab(form, 2);
            // Twenty-five diagonal steps of (10,10), each about 14.1 px, all point at 45°. The
            // mean should be 45° and the deviation 0.
            for (int i = 0; i < 25; i++)
                Move(form, 100 + 10 * i, 100 + 10 * i);

            foreach (string box in new[] { "txtAngles", "txtMean", "txtDeviation", "txtMaxDeviation", "txtPercent", "txtMouseSpeed" })
                Assert.Equal(23, Lines(Get<TextBox>(form, box)));
            string[] angles = Get<TextBox>(form, "txtAngles").Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("2", angles[0]);
            Assert.Equal("16", angles[22]); // the queue holds 17 moves
            Assert.EndsWith("45.00°", Get<TextBox>(form, "txtMean").Text);
            Assert.EndsWith("0.00°", Get<TextBox>(form, "txtDeviation").Text);
            // There are 15 intervals, one fewer than the 16 angles a 17-move queue holds, just as
            // a 12-move queue gave 10 above.
            Assert.Equal(15, Get<Graph>(form, "grfCurve").XAxisTicks);
            form.Close();
        }

        [Fact]
        public void TrayHidesAndRestoresAndActiveToggles()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optSome").Checked = true;
            ShowTab(form, 2);
            // The tray menu item is private, so it is fetched by reflection. Each PerformClick
            // toggles activity.
            ToolStripMenuItem active = (ToolStripMenuItem)typeof(MainForm).GetField("mniActive", Private).GetValue(form);
            active.PerformClick();
            Assert.False(HookActive(form));
            // Deactivating from the menu brings back 10, the speed Start set before activation.
            Assert.Equal(10u, ControlPanel.MouseGain);
            active.PerformClick();
            Assert.True(HookActive(form));
            Assert.True(Get<CheckBox>(form, "chkActivate").Checked);

            Get<Button>(form, "cmdTray").PerformClick(); // without a window manager the window is not minimized
            Assert.False(form.ShowInTaskbar);
            // A right click must leave the window in the tray; only the left click below brings it
            // back to the taskbar.
            Invoke(form, "sysIcon_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.False(form.ShowInTaskbar);
            Invoke(form, "sysIcon_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(form.ShowInTaskbar);
            form.Close();
        }

        [Fact]
        public void ExitSavesSettingsAndPutsSpeedBackNextStartRestores()
        {
            MainForm form = Start();
            Get<RadioButton>(form, "optAFew").Checked = true;
            ShowTab(form, 1);
            Get<CheckBox>(form, "chkUsePA").Checked = true;
            Get<NumericUpDown>(form, "numDistanceThreshold").Value = 12.5m;
            Get<CheckBox>(form, "chkHide").Checked = true;
            form.Bounds = new Rectangle(30, 40, 700, 400);
            string file = Application.StartupPath + MainForm.SerializationFile;
            // Deleting first makes sure the file read below is the one this exit writes.
            File.Delete(file);
            Get<Button>(form, "cmdExit").PerformClick();
            // Exit must put back the speed and precision that Start set.
            Assert.Equal(10u, ControlPanel.MouseGain);
            Assert.True(ControlPanel.EnhancePointingPrecision);

            // Restores the form through the same Deserialize call Program.Main uses, then shows it
            // through Start.
            MainForm next = Start(MainForm.Deserialize(file));
            Application.DoEvents(); // the hide flag sends the window to the tray once it is shown
            Assert.Equal(new Rectangle(30, 40, 700, 400), next.Bounds);
            Assert.True(Get<CheckBox>(next, "chkHide").Checked);
            Assert.False(next.ShowInTaskbar);
            // The saved settings were active, so the restored form must have the hook running.
            Assert.True(HookActive(next));
            ShowTab(next, 1);
            Assert.Equal(12.5m, Get<NumericUpDown>(next, "numDistanceThreshold").Value);
            // 10 is preset AFew's MinGain, kept alongside the custom threshold and the pointer
            // acceleration setting.
            Assert.Equal(10, Get<NumericUpDown>(next, "numMinGain").Value);
            Assert.True(Get<CheckBox>(next, "chkUsePA").Checked);
            next.Close();
            File.Delete(file);

            // With the file gone, Deserialize must return null, which Program.Main takes as the
            // cue to build a fresh form.
            Assert.Null(MainForm.Deserialize(file));
        }

        [Fact]
        public void PresetsAreRecognizedAndCustomValuesAreNot()
        {
            for (PresetType preset = PresetType.HardlyAny; preset <= PresetType.WayTooMany; preset++)
                Assert.Equal(preset, new Options(preset).TestForPreset());
            Options o = new Options(PresetType.Many);
            o.IsActive = true;
            // IsActive has no effect on the match, but a QueueLength one higher than the preset's
            // gives None.
            Assert.Equal(PresetType.Many, o.TestForPreset());
            o.QueueLength = 18;
            Assert.Equal(PresetType.None, o.TestForPreset());
        }

        [Fact]
        public void AngularMeanWrapsAndStdevGrowsWithSpread()
        {
            MainForm form = new MainForm();
            // There are three weights for two values, so the expected results hold only if the
            // extra weights are ignored.
            double[] weights = { 0.5, 0.5, 0.5 };
            double mean = form.GetAngularMean(new[] { GeotrigEx.Degrees2Radians(350), GeotrigEx.Degrees2Radians(10) }, weights);
            // 350° and 10° must average to 0° on the circle, not to the 180° an arithmetic mean
            // gives. RadiansBetween also accepts a result reported as 2π.
            Assert.Equal(0.0, GeotrigEx.RadiansBetween(mean, 0.0), 4);

            double[] same = { 1.0, 1.0, 1.0 };
            Assert.Equal(0.0, form.GetAngularStdev(same, weights, form.GetAngularMean(same, weights)), 6);
            // A single value has zero spread.
            Assert.Equal(0.0, form.GetAngularStdev(new[] { 2.0 }, weights, 2.0));
            double[] narrow = { 0.9, 1.0, 1.1 }, wide = { 0.5, 1.0, 1.5 };
            double narrowStdev = form.GetAngularStdev(narrow, weights, form.GetAngularMean(narrow, weights));
            double wideStdev = form.GetAngularStdev(wide, weights, form.GetAngularMean(wide, weights));
            // A spread of ±0.5 rad must give a larger deviation than ±0.1 rad.
            Assert.True(narrowStdev > 0 && wideStdev > narrowStdev);
            form.Dispose();
        }
    }
}
