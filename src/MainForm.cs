/*
 * Watches cursor movement through a low-level mouse hook and sets the system pointer speed from
 * how scattered the recent movement directions are. Each accepted move goes to the front of a
 * point queue, and consecutive points become angles. A Gaussian-weighted circular mean and
 * deviation of those angles, taken relative to a running maximum, first picks the width of the
 * next weighting curve and then a gain between MinGain and MaxGain, which is written to
 * ControlPanel.MouseGain. Clicks or an idle gap clear the queue. The options in _o are shared by
 * the presets tab, the custom tab and the tray menu. SetMouseHook installs the hook or restores
 * the pointer settings captured at Load. At close the options, window bounds and hide flag are
 * saved with BinaryFormatter to a file beside the executable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using WobbrockLib;
using WobbrockLib.Controls;
using WobbrockLib.Devices;
using WobbrockLib.Extensions;

namespace AngleMouse
{
    /// <summary>
    /// Implements ISerializable so that only the options, the window bounds and the hide flag are
    /// written, not the control tree; the protected constructor reads them back.
    /// </summary>
    [Serializable]
    public class MainForm : Form, ISerializable
    {
        /// <summary>
        /// Idle gap, in the units of TimeEx.NowMs, after which the next hooked move clears the
        /// queue as a click would.
        /// </summary>
        private const long TDelayReset = 500;
    
        /// <summary>
        /// Appended directly to Application.StartupPath, so the leading backslash supplies the path
        /// separator.
        /// </summary>
        public const string SerializationFile = @"\settings.ini";
        /// <summary>
        /// Two equal weights for the first computation, which happens at three queued points (two
        /// angles); every reset puts this array back.
        /// </summary>
        private static readonly double[] InitialWeights = { 0.5, 0.5 };
        
        private IContainer components = null;
        private NotifyIcon sysIcon;
        private ContextMenuStrip cmnuMain;
        private ToolStripMenuItem mniActive;
        private TabControl tabMain;
        private TabPage tbpgCustom;
        private TabPage tbpgOutput;
        private Button cmdMouse;
        private CheckBox chkActivate;
        private NumericUpDown numMinGain;
        private NumericUpDown numMaxGain;
        private Graph grfWeights;
        private CheckBox chkUsePA;
        private Button cmdTray;
        private NumericUpDown numDistanceThreshold;
        private NumericUpDown numQueueLength;
        private NumericUpDown numMaxGauss;
        private NumericUpDown numMinGauss;
        private Button cmdExit;
        private ToolStripMenuItem mniExit;
        private LinkLabel lklblDistanceThreshold;
        private LinkLabel lklblMaxGauss;
        private LinkLabel lklblQueueLength;
        private LinkLabel lklblMinGauss;
        private LinkLabel lklblMinGain;
        private LinkLabel lklblMaxGain;
        private LinkLabel lklblActivate;
        private LinkLabel lklblUsePA;
        private Graph grfCurve;
        private TextBox txtAngles;
        private TextBox txtMouseSpeed;
        private TextBox txtPercent;
        private TextBox txtMaxDeviation;
        private TextBox txtDeviation;
        private TextBox txtMean;
        private LinkLabel lklblMouseSpeed;
        private LinkLabel lklblPercent;
        private LinkLabel lklblMaxDeviation;
        private LinkLabel lklblDeviation;
        private LinkLabel lklblMean;
        private LinkLabel lklblAngles;
        private Button cmdAbout;
        private TabPage tbpgPresets;
        private ToolStripMenuItem mniOpen;
        private TextBox txtPrompt;
        private RadioButton optDeactivate;
        private RadioButton optWayTooMany;
        private RadioButton optMany;
        private RadioButton optSome;
        private RadioButton optAFew;
        private RadioButton optHardlyAny;
        private LinkLabel lklblWayTooMany;
        private LinkLabel lklblMany;
        private LinkLabel lklblSome;
        private LinkLabel lklblAFew;
        private LinkLabel lklblHardlyAny;
        private CheckBox chkHide;

        /// <summary>
        /// System pointer speed and acceleration setting captured at Load and written back when the
        /// hook is removed or the form closes.
        /// </summary>
        private uint _savedGain = 0;
        private bool _savedUsePA = false;
        /// <summary>
        /// Limits the tray balloon tip to the first move to the tray; Load clears it again after an
        /// automatic hide.
        /// </summary>
        private bool _showedTrayTipThisRun = false;

        /// <summary>
        /// Created in CtorCommon but installed only by SetMouseHook(true); its move and click
        /// events drive the whole gain calculation.
        /// </summary>
        private LowLevelMouseHook _mhook;
        /// <summary>
        /// Accepted cursor positions, newest at index 0, at most _o.QueueLength of them; n points
        /// give n-1 angles.
        /// </summary>
        private List<PointF> _moves;
        /// <summary>
        /// Time of the previous hooked move; 0 means there has been none since the last reset.
        /// </summary>
        private long _tLastMove;

        /// <summary>
        /// Carried from one move to the next. The length must equal the angle count at the next
        /// computation, and OnHookMouseMove sizes it one larger than the current count to match.
        /// </summary>
        private double[] _weights;
        /// <summary>
        /// Largest weighted deviation seen so far among random angle sets. It only grows until a
        /// queue-length or Gaussian option change resets it to 0, and it is not kept separately per
        /// angle count.
        /// </summary>
        private double _maxAngularStdev;

        /// <summary>
        /// Current settings, read and written by both tabs, the tray menu and serialization;
        /// choosing a preset replaces the whole object.
        /// </summary>
        private Options _o;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tray icon and context menu that InitializeComponent created with
            // it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.sysIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmnuMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniActive = new System.Windows.Forms.ToolStripMenuItem();
            this.mniOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mniExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tbpgPresets = new System.Windows.Forms.TabPage();
            this.lklblWayTooMany = new System.Windows.Forms.LinkLabel();
            this.lklblMany = new System.Windows.Forms.LinkLabel();
            this.lklblSome = new System.Windows.Forms.LinkLabel();
            this.lklblAFew = new System.Windows.Forms.LinkLabel();
            this.lklblHardlyAny = new System.Windows.Forms.LinkLabel();
            this.optDeactivate = new System.Windows.Forms.RadioButton();
            this.optWayTooMany = new System.Windows.Forms.RadioButton();
            this.optMany = new System.Windows.Forms.RadioButton();
            this.optSome = new System.Windows.Forms.RadioButton();
            this.optAFew = new System.Windows.Forms.RadioButton();
            this.optHardlyAny = new System.Windows.Forms.RadioButton();
            this.txtPrompt = new System.Windows.Forms.TextBox();
            this.tbpgCustom = new System.Windows.Forms.TabPage();
            this.lklblMinGauss = new System.Windows.Forms.LinkLabel();
            this.lklblMinGain = new System.Windows.Forms.LinkLabel();
            this.lklblMaxGain = new System.Windows.Forms.LinkLabel();
            this.lklblMaxGauss = new System.Windows.Forms.LinkLabel();
            this.lklblQueueLength = new System.Windows.Forms.LinkLabel();
            this.lklblUsePA = new System.Windows.Forms.LinkLabel();
            this.lklblActivate = new System.Windows.Forms.LinkLabel();
            this.lklblDistanceThreshold = new System.Windows.Forms.LinkLabel();
            this.chkUsePA = new System.Windows.Forms.CheckBox();
            this.numDistanceThreshold = new System.Windows.Forms.NumericUpDown();
            this.numMinGain = new System.Windows.Forms.NumericUpDown();
            this.chkActivate = new System.Windows.Forms.CheckBox();
            this.numMaxGauss = new System.Windows.Forms.NumericUpDown();
            this.numMinGauss = new System.Windows.Forms.NumericUpDown();
            this.numQueueLength = new System.Windows.Forms.NumericUpDown();
            this.numMaxGain = new System.Windows.Forms.NumericUpDown();
            this.grfWeights = new WobbrockLib.Controls.Graph();
            this.tbpgOutput = new System.Windows.Forms.TabPage();
            this.lklblMouseSpeed = new System.Windows.Forms.LinkLabel();
            this.lklblPercent = new System.Windows.Forms.LinkLabel();
            this.lklblMaxDeviation = new System.Windows.Forms.LinkLabel();
            this.lklblDeviation = new System.Windows.Forms.LinkLabel();
            this.lklblMean = new System.Windows.Forms.LinkLabel();
            this.lklblAngles = new System.Windows.Forms.LinkLabel();
            this.txtMouseSpeed = new System.Windows.Forms.TextBox();
            this.txtPercent = new System.Windows.Forms.TextBox();
            this.txtMaxDeviation = new System.Windows.Forms.TextBox();
            this.txtDeviation = new System.Windows.Forms.TextBox();
            this.txtMean = new System.Windows.Forms.TextBox();
            this.txtAngles = new System.Windows.Forms.TextBox();
            this.grfCurve = new WobbrockLib.Controls.Graph();
            this.cmdMouse = new System.Windows.Forms.Button();
            this.cmdTray = new System.Windows.Forms.Button();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdAbout = new System.Windows.Forms.Button();
            this.chkHide = new System.Windows.Forms.CheckBox();
            this.cmnuMain.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tbpgPresets.SuspendLayout();
            this.tbpgCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxGauss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinGauss)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQueueLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxGain)).BeginInit();
            this.tbpgOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysIcon
            // 
            this.sysIcon.ContextMenuStrip = this.cmnuMain;
            this.sysIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("sysIcon.Icon")));
            this.sysIcon.Text = "Angle Mouse";
            this.sysIcon.Visible = true;
            this.sysIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysIcon_MouseClick);
            // 
            // cmnuMain
            // 
            this.cmnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniActive,
            this.mniOpen,
            this.mniExit});
            this.cmnuMain.Name = "cmnuMain";
            this.cmnuMain.Size = new System.Drawing.Size(108, 70);
            this.cmnuMain.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuMain_Opening);
            // 
            // mniActive
            // 
            this.mniActive.Name = "mniActive";
            this.mniActive.Size = new System.Drawing.Size(107, 22);
            this.mniActive.Text = "&Active";
            this.mniActive.Click += new System.EventHandler(this.mniActive_Click);
            // 
            // mniOpen
            // 
            this.mniOpen.Name = "mniOpen";
            this.mniOpen.Size = new System.Drawing.Size(107, 22);
            this.mniOpen.Text = "&Open";
            this.mniOpen.Click += new System.EventHandler(this.mniOpen_Click);
            // 
            // mniExit
            // 
            this.mniExit.Name = "mniExit";
            this.mniExit.Size = new System.Drawing.Size(107, 22);
            this.mniExit.Text = "E&xit";
            this.mniExit.Click += new System.EventHandler(this.mniExit_Click);
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tbpgPresets);
            this.tabMain.Controls.Add(this.tbpgCustom);
            this.tabMain.Controls.Add(this.tbpgOutput);
            this.tabMain.HotTrack = true;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(613, 307);
            this.tabMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabMain.TabIndex = 0;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            // 
            // tbpgPresets
            // 
            this.tbpgPresets.BackColor = System.Drawing.Color.White;
            this.tbpgPresets.Controls.Add(this.lklblWayTooMany);
            this.tbpgPresets.Controls.Add(this.lklblMany);
            this.tbpgPresets.Controls.Add(this.lklblSome);
            this.tbpgPresets.Controls.Add(this.lklblAFew);
            this.tbpgPresets.Controls.Add(this.lklblHardlyAny);
            this.tbpgPresets.Controls.Add(this.optDeactivate);
            this.tbpgPresets.Controls.Add(this.optWayTooMany);
            this.tbpgPresets.Controls.Add(this.optMany);
            this.tbpgPresets.Controls.Add(this.optSome);
            this.tbpgPresets.Controls.Add(this.optAFew);
            this.tbpgPresets.Controls.Add(this.optHardlyAny);
            this.tbpgPresets.Controls.Add(this.txtPrompt);
            this.tbpgPresets.Location = new System.Drawing.Point(4, 22);
            this.tbpgPresets.Name = "tbpgPresets";
            this.tbpgPresets.Size = new System.Drawing.Size(605, 281);
            this.tbpgPresets.TabIndex = 2;
            this.tbpgPresets.Text = "Presets";
            // 
            // lklblWayTooMany
            // 
            this.lklblWayTooMany.AutoSize = true;
            this.lklblWayTooMany.Location = new System.Drawing.Point(507, 108);
            this.lklblWayTooMany.Name = "lklblWayTooMany";
            this.lklblWayTooMany.Size = new System.Drawing.Size(78, 13);
            this.lklblWayTooMany.TabIndex = 9;
            this.lklblWayTooMany.TabStop = true;
            this.lklblWayTooMany.Text = "Way too many!";
            this.lklblWayTooMany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblWayTooMany_LinkClicked);
            // 
            // lklblMany
            // 
            this.lklblMany.AutoSize = true;
            this.lklblMany.Location = new System.Drawing.Point(404, 108);
            this.lklblMany.Name = "lklblMany";
            this.lklblMany.Size = new System.Drawing.Size(33, 13);
            this.lklblMany.TabIndex = 7;
            this.lklblMany.TabStop = true;
            this.lklblMany.Text = "Many";
            this.lklblMany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMany_LinkClicked);
            // 
            // lklblSome
            // 
            this.lklblSome.AutoSize = true;
            this.lklblSome.Location = new System.Drawing.Point(292, 108);
            this.lklblSome.Name = "lklblSome";
            this.lklblSome.Size = new System.Drawing.Size(34, 13);
            this.lklblSome.TabIndex = 5;
            this.lklblSome.TabStop = true;
            this.lklblSome.Text = "Some";
            this.lklblSome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblSome_LinkClicked);
            // 
            // lklblAFew
            // 
            this.lklblAFew.AutoSize = true;
            this.lklblAFew.Location = new System.Drawing.Point(171, 108);
            this.lklblAFew.Name = "lklblAFew";
            this.lklblAFew.Size = new System.Drawing.Size(34, 13);
            this.lklblAFew.TabIndex = 3;
            this.lklblAFew.TabStop = true;
            this.lklblAFew.Text = "A few";
            this.lklblAFew.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblAFew_LinkClicked);
            // 
            // lklblHardlyAny
            // 
            this.lklblHardlyAny.AutoSize = true;
            this.lklblHardlyAny.Location = new System.Drawing.Point(36, 108);
            this.lklblHardlyAny.Name = "lklblHardlyAny";
            this.lklblHardlyAny.Size = new System.Drawing.Size(57, 13);
            this.lklblHardlyAny.TabIndex = 1;
            this.lklblHardlyAny.TabStop = true;
            this.lklblHardlyAny.Text = "Hardly any";
            this.lklblHardlyAny.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblHardlyAny_LinkClicked);
            // 
            // optDeactivate
            // 
            this.optDeactivate.AutoSize = true;
            this.optDeactivate.Location = new System.Drawing.Point(9, 260);
            this.optDeactivate.Name = "optDeactivate";
            this.optDeactivate.Size = new System.Drawing.Size(178, 17);
            this.optDeactivate.TabIndex = 11;
            this.optDeactivate.TabStop = true;
            this.optDeactivate.Tag = "0";
            this.optDeactivate.Text = "Or, deactivate the Angle Mouse.";
            this.optDeactivate.UseVisualStyleBackColor = true;
            this.optDeactivate.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            // 
            // optWayTooMany
            // 
            this.optWayTooMany.Appearance = System.Windows.Forms.Appearance.Button;
            this.optWayTooMany.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optWayTooMany.BackgroundImage")));
            this.optWayTooMany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.optWayTooMany.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.optWayTooMany.FlatAppearance.BorderSize = 3;
            this.optWayTooMany.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.optWayTooMany.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.optWayTooMany.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.optWayTooMany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optWayTooMany.Location = new System.Drawing.Point(483, 124);
            this.optWayTooMany.Name = "optWayTooMany";
            this.optWayTooMany.Size = new System.Drawing.Size(113, 113);
            this.optWayTooMany.TabIndex = 10;
            this.optWayTooMany.TabStop = true;
            this.optWayTooMany.Tag = "5";
            this.optWayTooMany.UseVisualStyleBackColor = true;
            this.optWayTooMany.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            this.optWayTooMany.MouseEnter += new System.EventHandler(this.optPreset_MouseEnter);
            this.optWayTooMany.MouseLeave += new System.EventHandler(this.optPreset_MouseLeave);
            // 
            // optMany
            // 
            this.optMany.Appearance = System.Windows.Forms.Appearance.Button;
            this.optMany.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optMany.BackgroundImage")));
            this.optMany.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.optMany.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.optMany.FlatAppearance.BorderSize = 3;
            this.optMany.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.optMany.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.optMany.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.optMany.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optMany.Location = new System.Drawing.Point(364, 124);
            this.optMany.Name = "optMany";
            this.optMany.Size = new System.Drawing.Size(113, 113);
            this.optMany.TabIndex = 8;
            this.optMany.TabStop = true;
            this.optMany.Tag = "4";
            this.optMany.UseVisualStyleBackColor = true;
            this.optMany.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            this.optMany.MouseEnter += new System.EventHandler(this.optPreset_MouseEnter);
            this.optMany.MouseLeave += new System.EventHandler(this.optPreset_MouseLeave);
            // 
            // optSome
            // 
            this.optSome.Appearance = System.Windows.Forms.Appearance.Button;
            this.optSome.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optSome.BackgroundImage")));
            this.optSome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.optSome.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.optSome.FlatAppearance.BorderSize = 3;
            this.optSome.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.optSome.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.optSome.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.optSome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optSome.Location = new System.Drawing.Point(245, 124);
            this.optSome.Name = "optSome";
            this.optSome.Size = new System.Drawing.Size(113, 113);
            this.optSome.TabIndex = 6;
            this.optSome.TabStop = true;
            this.optSome.Tag = "3";
            this.optSome.UseVisualStyleBackColor = true;
            this.optSome.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            this.optSome.MouseEnter += new System.EventHandler(this.optPreset_MouseEnter);
            this.optSome.MouseLeave += new System.EventHandler(this.optPreset_MouseLeave);
            // 
            // optAFew
            // 
            this.optAFew.Appearance = System.Windows.Forms.Appearance.Button;
            this.optAFew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optAFew.BackgroundImage")));
            this.optAFew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.optAFew.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.optAFew.FlatAppearance.BorderSize = 3;
            this.optAFew.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.optAFew.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.optAFew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.optAFew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optAFew.Location = new System.Drawing.Point(126, 124);
            this.optAFew.Name = "optAFew";
            this.optAFew.Size = new System.Drawing.Size(113, 113);
            this.optAFew.TabIndex = 4;
            this.optAFew.TabStop = true;
            this.optAFew.Tag = "2";
            this.optAFew.UseVisualStyleBackColor = true;
            this.optAFew.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            this.optAFew.MouseEnter += new System.EventHandler(this.optPreset_MouseEnter);
            this.optAFew.MouseLeave += new System.EventHandler(this.optPreset_MouseLeave);
            // 
            // optHardlyAny
            // 
            this.optHardlyAny.Appearance = System.Windows.Forms.Appearance.Button;
            this.optHardlyAny.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optHardlyAny.BackgroundImage")));
            this.optHardlyAny.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.optHardlyAny.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.optHardlyAny.FlatAppearance.BorderSize = 3;
            this.optHardlyAny.FlatAppearance.CheckedBackColor = System.Drawing.Color.White;
            this.optHardlyAny.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.optHardlyAny.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.optHardlyAny.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.optHardlyAny.Location = new System.Drawing.Point(7, 124);
            this.optHardlyAny.Name = "optHardlyAny";
            this.optHardlyAny.Size = new System.Drawing.Size(113, 113);
            this.optHardlyAny.TabIndex = 2;
            this.optHardlyAny.TabStop = true;
            this.optHardlyAny.Tag = "1";
            this.optHardlyAny.UseVisualStyleBackColor = true;
            this.optHardlyAny.CheckedChanged += new System.EventHandler(this.optPreset_CheckedChanged);
            this.optHardlyAny.MouseEnter += new System.EventHandler(this.optPreset_MouseEnter);
            this.optHardlyAny.MouseLeave += new System.EventHandler(this.optPreset_MouseLeave);
            // 
            // txtPrompt
            // 
            this.txtPrompt.BackColor = System.Drawing.Color.White;
            this.txtPrompt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPrompt.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtPrompt.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtPrompt.Location = new System.Drawing.Point(0, 0);
            this.txtPrompt.Multiline = true;
            this.txtPrompt.Name = "txtPrompt";
            this.txtPrompt.ReadOnly = true;
            this.txtPrompt.Size = new System.Drawing.Size(605, 87);
            this.txtPrompt.TabIndex = 0;
            this.txtPrompt.Text = resources.GetString("txtPrompt.Text");
            // 
            // tbpgCustom
            // 
            this.tbpgCustom.BackColor = System.Drawing.Color.White;
            this.tbpgCustom.Controls.Add(this.lklblMinGauss);
            this.tbpgCustom.Controls.Add(this.lklblMinGain);
            this.tbpgCustom.Controls.Add(this.lklblMaxGain);
            this.tbpgCustom.Controls.Add(this.lklblMaxGauss);
            this.tbpgCustom.Controls.Add(this.lklblQueueLength);
            this.tbpgCustom.Controls.Add(this.lklblUsePA);
            this.tbpgCustom.Controls.Add(this.lklblActivate);
            this.tbpgCustom.Controls.Add(this.lklblDistanceThreshold);
            this.tbpgCustom.Controls.Add(this.chkUsePA);
            this.tbpgCustom.Controls.Add(this.numDistanceThreshold);
            this.tbpgCustom.Controls.Add(this.numMinGain);
            this.tbpgCustom.Controls.Add(this.chkActivate);
            this.tbpgCustom.Controls.Add(this.numMaxGauss);
            this.tbpgCustom.Controls.Add(this.numMinGauss);
            this.tbpgCustom.Controls.Add(this.numQueueLength);
            this.tbpgCustom.Controls.Add(this.numMaxGain);
            this.tbpgCustom.Controls.Add(this.grfWeights);
            this.tbpgCustom.Location = new System.Drawing.Point(4, 22);
            this.tbpgCustom.Name = "tbpgCustom";
            this.tbpgCustom.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgCustom.Size = new System.Drawing.Size(605, 281);
            this.tbpgCustom.TabIndex = 0;
            this.tbpgCustom.Text = "Custom";
            // 
            // lklblMinGauss
            // 
            this.lklblMinGauss.AutoSize = true;
            this.lklblMinGauss.Location = new System.Drawing.Point(217, 31);
            this.lklblMinGauss.Name = "lklblMinGauss";
            this.lklblMinGauss.Size = new System.Drawing.Size(124, 13);
            this.lklblMinGauss.TabIndex = 8;
            this.lklblMinGauss.TabStop = true;
            this.lklblMinGauss.Text = "Minimum Gaussian stdev";
            this.lklblMinGauss.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMinGauss_LinkClicked);
            // 
            // lklblMinGain
            // 
            this.lklblMinGain.AutoSize = true;
            this.lklblMinGain.Location = new System.Drawing.Point(412, 57);
            this.lklblMinGain.Name = "lklblMinGain";
            this.lklblMinGain.Size = new System.Drawing.Size(114, 13);
            this.lklblMinGain.TabIndex = 14;
            this.lklblMinGain.TabStop = true;
            this.lklblMinGain.Text = "Minimum mouse speed";
            this.lklblMinGain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMinGain_LinkClicked);
            // 
            // lklblMaxGain
            // 
            this.lklblMaxGain.AutoSize = true;
            this.lklblMaxGain.Location = new System.Drawing.Point(412, 31);
            this.lklblMaxGain.Name = "lklblMaxGain";
            this.lklblMaxGain.Size = new System.Drawing.Size(117, 13);
            this.lklblMaxGain.TabIndex = 12;
            this.lklblMaxGain.TabStop = true;
            this.lklblMaxGain.Text = "Maximum mouse speed";
            this.lklblMaxGain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMaxGain_LinkClicked);
            // 
            // lklblMaxGauss
            // 
            this.lklblMaxGauss.AutoSize = true;
            this.lklblMaxGauss.Location = new System.Drawing.Point(217, 57);
            this.lklblMaxGauss.Name = "lklblMaxGauss";
            this.lklblMaxGauss.Size = new System.Drawing.Size(127, 13);
            this.lklblMaxGauss.TabIndex = 10;
            this.lklblMaxGauss.TabStop = true;
            this.lklblMaxGauss.Text = "Maximum Gaussian stdev";
            this.lklblMaxGauss.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMaxGauss_LinkClicked);
            // 
            // lklblQueueLength
            // 
            this.lklblQueueLength.AutoSize = true;
            this.lklblQueueLength.Location = new System.Drawing.Point(6, 57);
            this.lklblQueueLength.Name = "lklblQueueLength";
            this.lklblQueueLength.Size = new System.Drawing.Size(122, 13);
            this.lklblQueueLength.TabIndex = 6;
            this.lklblQueueLength.TabStop = true;
            this.lklblQueueLength.Text = "Movement queue length";
            this.lklblQueueLength.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblQueueLength_LinkClicked);
            // 
            // lklblUsePA
            // 
            this.lklblUsePA.AutoSize = true;
            this.lklblUsePA.Location = new System.Drawing.Point(473, 6);
            this.lklblUsePA.Name = "lklblUsePA";
            this.lklblUsePA.Size = new System.Drawing.Size(122, 13);
            this.lklblUsePA.TabIndex = 3;
            this.lklblUsePA.TabStop = true;
            this.lklblUsePA.Text = "Use pointer acceleration";
            this.lklblUsePA.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblUsePA_LinkClicked);
            // 
            // lklblActivate
            // 
            this.lklblActivate.AutoSize = true;
            this.lklblActivate.Location = new System.Drawing.Point(24, 6);
            this.lklblActivate.Name = "lklblActivate";
            this.lklblActivate.Size = new System.Drawing.Size(129, 13);
            this.lklblActivate.TabIndex = 1;
            this.lklblActivate.TabStop = true;
            this.lklblActivate.Text = "Activate the Angle Mouse";
            this.lklblActivate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblActivate_LinkClicked);
            // 
            // lklblDistanceThreshold
            // 
            this.lklblDistanceThreshold.AutoSize = true;
            this.lklblDistanceThreshold.Location = new System.Drawing.Point(6, 31);
            this.lklblDistanceThreshold.Name = "lklblDistanceThreshold";
            this.lklblDistanceThreshold.Size = new System.Drawing.Size(143, 13);
            this.lklblDistanceThreshold.TabIndex = 4;
            this.lklblDistanceThreshold.TabStop = true;
            this.lklblDistanceThreshold.Text = "Minimum movement distance";
            this.lklblDistanceThreshold.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblDistanceThreshold_LinkClicked);
            // 
            // chkUsePA
            // 
            this.chkUsePA.AutoSize = true;
            this.chkUsePA.Location = new System.Drawing.Point(458, 6);
            this.chkUsePA.Name = "chkUsePA";
            this.chkUsePA.Size = new System.Drawing.Size(15, 14);
            this.chkUsePA.TabIndex = 2;
            this.chkUsePA.UseVisualStyleBackColor = true;
            this.chkUsePA.CheckedChanged += new System.EventHandler(this.chkUsePA_CheckedChanged);
            // 
            // numDistanceThreshold
            // 
            this.numDistanceThreshold.DecimalPlaces = 1;
            this.numDistanceThreshold.Location = new System.Drawing.Point(155, 29);
            this.numDistanceThreshold.Name = "numDistanceThreshold";
            this.numDistanceThreshold.Size = new System.Drawing.Size(56, 20);
            this.numDistanceThreshold.TabIndex = 5;
            this.numDistanceThreshold.Value = new decimal(new int[] {
            80,
            0,
            0,
            65536});
            this.numDistanceThreshold.ValueChanged += new System.EventHandler(this.numDistanceThreshold_ValueChanged);
            // 
            // numMinGain
            // 
            this.numMinGain.Location = new System.Drawing.Point(535, 55);
            this.numMinGain.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numMinGain.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinGain.Name = "numMinGain";
            this.numMinGain.Size = new System.Drawing.Size(56, 20);
            this.numMinGain.TabIndex = 15;
            this.numMinGain.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numMinGain.ValueChanged += new System.EventHandler(this.numMinGain_ValueChanged);
            // 
            // chkActivate
            // 
            this.chkActivate.AutoSize = true;
            this.chkActivate.Location = new System.Drawing.Point(9, 6);
            this.chkActivate.Name = "chkActivate";
            this.chkActivate.Size = new System.Drawing.Size(15, 14);
            this.chkActivate.TabIndex = 0;
            this.chkActivate.UseVisualStyleBackColor = true;
            this.chkActivate.CheckedChanged += new System.EventHandler(this.chkActivate_CheckedChanged);
            // 
            // numMaxGauss
            // 
            this.numMaxGauss.Location = new System.Drawing.Point(350, 55);
            this.numMaxGauss.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.numMaxGauss.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxGauss.Name = "numMaxGauss";
            this.numMaxGauss.Size = new System.Drawing.Size(56, 20);
            this.numMaxGauss.TabIndex = 11;
            this.numMaxGauss.Value = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.numMaxGauss.ValueChanged += new System.EventHandler(this.numMaxGauss_ValueChanged);
            // 
            // numMinGauss
            // 
            this.numMinGauss.Location = new System.Drawing.Point(350, 29);
            this.numMinGauss.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.numMinGauss.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinGauss.Name = "numMinGauss";
            this.numMinGauss.Size = new System.Drawing.Size(56, 20);
            this.numMinGauss.TabIndex = 9;
            this.numMinGauss.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numMinGauss.ValueChanged += new System.EventHandler(this.numMinGauss_ValueChanged);
            // 
            // numQueueLength
            // 
            this.numQueueLength.Location = new System.Drawing.Point(155, 55);
            this.numQueueLength.Maximum = new decimal(new int[] {
            35,
            0,
            0,
            0});
            this.numQueueLength.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numQueueLength.Name = "numQueueLength";
            this.numQueueLength.Size = new System.Drawing.Size(56, 20);
            this.numQueueLength.TabIndex = 7;
            this.numQueueLength.Value = new decimal(new int[] {
            17,
            0,
            0,
            0});
            this.numQueueLength.ValueChanged += new System.EventHandler(this.numQueueLength_ValueChanged);
            // 
            // numMaxGain
            // 
            this.numMaxGain.Location = new System.Drawing.Point(535, 29);
            this.numMaxGain.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numMaxGain.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxGain.Name = "numMaxGain";
            this.numMaxGain.Size = new System.Drawing.Size(56, 20);
            this.numMaxGain.TabIndex = 13;
            this.numMaxGain.Value = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.numMaxGain.ValueChanged += new System.EventHandler(this.numMaxGain_ValueChanged);
            // 
            // grfWeights
            // 
            this.grfWeights.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grfWeights.BackColor = System.Drawing.Color.White;
            this.grfWeights.GraphMargin = new System.Windows.Forms.Padding(40, 40, 20, 40);
            this.grfWeights.Location = new System.Drawing.Point(0, 81);
            this.grfWeights.Name = "grfWeights";
            this.grfWeights.Size = new System.Drawing.Size(605, 204);
            this.grfWeights.TabIndex = 16;
            this.grfWeights.Text = "Angle Weighting Curves";
            this.grfWeights.Title = "Angle Weighting Curves";
            this.grfWeights.XAxisDecimals = 0;
            this.grfWeights.XAxisName = "Angle Queue Position";
            this.grfWeights.YAxisDecimals = 3;
            this.grfWeights.YAxisName = "Weight";
            // 
            // tbpgOutput
            // 
            this.tbpgOutput.BackColor = System.Drawing.Color.White;
            this.tbpgOutput.Controls.Add(this.lklblMouseSpeed);
            this.tbpgOutput.Controls.Add(this.lklblPercent);
            this.tbpgOutput.Controls.Add(this.lklblMaxDeviation);
            this.tbpgOutput.Controls.Add(this.lklblDeviation);
            this.tbpgOutput.Controls.Add(this.lklblMean);
            this.tbpgOutput.Controls.Add(this.lklblAngles);
            this.tbpgOutput.Controls.Add(this.txtMouseSpeed);
            this.tbpgOutput.Controls.Add(this.txtPercent);
            this.tbpgOutput.Controls.Add(this.txtMaxDeviation);
            this.tbpgOutput.Controls.Add(this.txtDeviation);
            this.tbpgOutput.Controls.Add(this.txtMean);
            this.tbpgOutput.Controls.Add(this.txtAngles);
            this.tbpgOutput.Controls.Add(this.grfCurve);
            this.tbpgOutput.Location = new System.Drawing.Point(4, 22);
            this.tbpgOutput.Name = "tbpgOutput";
            this.tbpgOutput.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgOutput.Size = new System.Drawing.Size(605, 281);
            this.tbpgOutput.TabIndex = 1;
            this.tbpgOutput.Text = "Output";
            // 
            // lklblMouseSpeed
            // 
            this.lklblMouseSpeed.AutoSize = true;
            this.lklblMouseSpeed.Location = new System.Drawing.Point(495, 6);
            this.lklblMouseSpeed.Name = "lklblMouseSpeed";
            this.lklblMouseSpeed.Size = new System.Drawing.Size(73, 13);
            this.lklblMouseSpeed.TabIndex = 10;
            this.lklblMouseSpeed.TabStop = true;
            this.lklblMouseSpeed.Text = "Mouse Speed";
            this.lklblMouseSpeed.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMouseSpeed_LinkClicked);
            // 
            // lklblPercent
            // 
            this.lklblPercent.AutoSize = true;
            this.lklblPercent.Location = new System.Drawing.Point(397, 6);
            this.lklblPercent.Name = "lklblPercent";
            this.lklblPercent.Size = new System.Drawing.Size(44, 13);
            this.lklblPercent.TabIndex = 8;
            this.lklblPercent.TabStop = true;
            this.lklblPercent.Text = "Percent";
            this.lklblPercent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblPercent_LinkClicked);
            // 
            // lklblMaxDeviation
            // 
            this.lklblMaxDeviation.AutoSize = true;
            this.lklblMaxDeviation.Location = new System.Drawing.Point(299, 6);
            this.lklblMaxDeviation.Name = "lklblMaxDeviation";
            this.lklblMaxDeviation.Size = new System.Drawing.Size(75, 13);
            this.lklblMaxDeviation.TabIndex = 6;
            this.lklblMaxDeviation.TabStop = true;
            this.lklblMaxDeviation.Text = "Max Deviation";
            this.lklblMaxDeviation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMaxDeviation_LinkClicked);
            // 
            // lklblDeviation
            // 
            this.lklblDeviation.AutoSize = true;
            this.lklblDeviation.Location = new System.Drawing.Point(201, 6);
            this.lklblDeviation.Name = "lklblDeviation";
            this.lklblDeviation.Size = new System.Drawing.Size(52, 13);
            this.lklblDeviation.TabIndex = 4;
            this.lklblDeviation.TabStop = true;
            this.lklblDeviation.Text = "Deviation";
            this.lklblDeviation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblDeviation_LinkClicked);
            // 
            // lklblMean
            // 
            this.lklblMean.AutoSize = true;
            this.lklblMean.Location = new System.Drawing.Point(103, 6);
            this.lklblMean.Name = "lklblMean";
            this.lklblMean.Size = new System.Drawing.Size(34, 13);
            this.lklblMean.TabIndex = 2;
            this.lklblMean.TabStop = true;
            this.lklblMean.Text = "Mean";
            this.lklblMean.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblMean_LinkClicked);
            // 
            // lklblAngles
            // 
            this.lklblAngles.AutoSize = true;
            this.lklblAngles.Location = new System.Drawing.Point(5, 6);
            this.lklblAngles.Name = "lklblAngles";
            this.lklblAngles.Size = new System.Drawing.Size(39, 13);
            this.lklblAngles.TabIndex = 0;
            this.lklblAngles.TabStop = true;
            this.lklblAngles.Text = "Angles";
            this.lklblAngles.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklblAngles_LinkClicked);
            // 
            // txtMouseSpeed
            // 
            this.txtMouseSpeed.Location = new System.Drawing.Point(496, 22);
            this.txtMouseSpeed.Multiline = true;
            this.txtMouseSpeed.Name = "txtMouseSpeed";
            this.txtMouseSpeed.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMouseSpeed.Size = new System.Drawing.Size(92, 53);
            this.txtMouseSpeed.TabIndex = 11;
            // 
            // txtPercent
            // 
            this.txtPercent.Location = new System.Drawing.Point(398, 22);
            this.txtPercent.Multiline = true;
            this.txtPercent.Name = "txtPercent";
            this.txtPercent.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPercent.Size = new System.Drawing.Size(92, 53);
            this.txtPercent.TabIndex = 9;
            // 
            // txtMaxDeviation
            // 
            this.txtMaxDeviation.Location = new System.Drawing.Point(300, 22);
            this.txtMaxDeviation.Multiline = true;
            this.txtMaxDeviation.Name = "txtMaxDeviation";
            this.txtMaxDeviation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMaxDeviation.Size = new System.Drawing.Size(92, 53);
            this.txtMaxDeviation.TabIndex = 7;
            // 
            // txtDeviation
            // 
            this.txtDeviation.Location = new System.Drawing.Point(202, 22);
            this.txtDeviation.Multiline = true;
            this.txtDeviation.Name = "txtDeviation";
            this.txtDeviation.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDeviation.Size = new System.Drawing.Size(92, 53);
            this.txtDeviation.TabIndex = 5;
            // 
            // txtMean
            // 
            this.txtMean.Location = new System.Drawing.Point(104, 22);
            this.txtMean.Multiline = true;
            this.txtMean.Name = "txtMean";
            this.txtMean.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMean.Size = new System.Drawing.Size(92, 53);
            this.txtMean.TabIndex = 3;
            // 
            // txtAngles
            // 
            this.txtAngles.Location = new System.Drawing.Point(6, 22);
            this.txtAngles.Multiline = true;
            this.txtAngles.Name = "txtAngles";
            this.txtAngles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAngles.Size = new System.Drawing.Size(92, 53);
            this.txtAngles.TabIndex = 1;
            // 
            // grfCurve
            // 
            this.grfCurve.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grfCurve.BackColor = System.Drawing.Color.White;
            this.grfCurve.GraphMargin = new System.Windows.Forms.Padding(40, 40, 20, 40);
            this.grfCurve.Location = new System.Drawing.Point(0, 81);
            this.grfCurve.Name = "grfCurve";
            this.grfCurve.Size = new System.Drawing.Size(605, 204);
            this.grfCurve.TabIndex = 12;
            this.grfCurve.Text = "Current Weighting Curve";
            this.grfCurve.Title = "Current Weighting Curve";
            this.grfCurve.XAxisDecimals = 0;
            this.grfCurve.XAxisName = "Angle Queue Position";
            this.grfCurve.YAxisDecimals = 3;
            this.grfCurve.YAxisName = "Weight";
            // 
            // cmdMouse
            // 
            this.cmdMouse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdMouse.Location = new System.Drawing.Point(355, 313);
            this.cmdMouse.Name = "cmdMouse";
            this.cmdMouse.Size = new System.Drawing.Size(87, 23);
            this.cmdMouse.TabIndex = 3;
            this.cmdMouse.Text = "&Mouse Options";
            this.cmdMouse.UseVisualStyleBackColor = true;
            this.cmdMouse.Click += new System.EventHandler(this.cmdMouse_Click);
            // 
            // cmdTray
            // 
            this.cmdTray.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdTray.Location = new System.Drawing.Point(448, 313);
            this.cmdTray.Name = "cmdTray";
            this.cmdTray.Size = new System.Drawing.Size(100, 23);
            this.cmdTray.TabIndex = 4;
            this.cmdTray.Text = "To System &Tray";
            this.cmdTray.UseVisualStyleBackColor = true;
            this.cmdTray.Click += new System.EventHandler(this.cmdTray_Click);
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.Location = new System.Drawing.Point(554, 313);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(55, 23);
            this.cmdExit.TabIndex = 5;
            this.cmdExit.Text = "E&xit";
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdAbout
            // 
            this.cmdAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAbout.Location = new System.Drawing.Point(294, 313);
            this.cmdAbout.Name = "cmdAbout";
            this.cmdAbout.Size = new System.Drawing.Size(55, 23);
            this.cmdAbout.TabIndex = 2;
            this.cmdAbout.Text = "&About";
            this.cmdAbout.UseVisualStyleBackColor = true;
            this.cmdAbout.Click += new System.EventHandler(this.cmdAbout_Click);
            // 
            // chkHide
            // 
            this.chkHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkHide.AutoSize = true;
            this.chkHide.Location = new System.Drawing.Point(5, 313);
            this.chkHide.Name = "chkHide";
            this.chkHide.Size = new System.Drawing.Size(269, 30);
            this.chkHide.TabIndex = 1;
            this.chkHide.Text = "&Hide this window when the Angle Mouse starts.\r\nThe Angle Mouse can be found in th" +
                "e System Tray.";
            this.chkHide.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(613, 348);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdTray);
            this.Controls.Add(this.cmdMouse);
            this.Controls.Add(this.cmdAbout);
            this.Controls.Add(this.chkHide);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(629, 386);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Angle Mouse";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.cmnuMain.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tbpgPresets.ResumeLayout(false);
            this.tbpgPresets.PerformLayout();
            this.tbpgCustom.ResumeLayout(false);
            this.tbpgCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDistanceThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxGauss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinGauss)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQueueLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxGain)).EndInit();
            this.tbpgOutput.ResumeLayout(false);
            this.tbpgOutput.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Starts from the Some preset; whatever IsActive value that carries decides, in Load,
        /// whether the hook is installed.
        /// </summary>
        public MainForm()
        {
            // Fresh instance.
            _o = new Options(PresetType.Some);
            // CtorCommon needs _o already set, because it sizes the move list from _o.QueueLength.
            CtorCommon();
        }

        // The special deserialization constructor is ONLY called by .NET.
        protected MainForm(SerializationInfo info, StreamingContext context)
        {
            // Deserialized instance.
            _o = new Options(info, context);
            CtorCommon();

            // Applied after CtorCommon so that InitializeComponent's ClientSize does not overwrite
            // them and chkHide exists; each key must match a name written in GetObjectData.
            Left = info.GetInt32("Left");
            Top = info.GetInt32("Top");
            Width = info.GetInt32("Width");
            Height = info.GetInt32("Height");
            chkHide.Checked = info.GetBoolean("HideWindow");
        }

        private void CtorCommon()
        {
            InitializeComponent();

            _showedTrayTipThisRun = false;
            // The capacity is only a size hint; OnHookMouseMove enforces the queue limit.
            _moves = new List<PointF>(_o.QueueLength);
            _weights = InitialWeights;
            _tLastMove = 0;

            // Events only arrive after SetMouseHook installs the hook; both handlers update form
            // controls directly.
            _mhook = new LowLevelMouseHook("Angle Mouse Hook");
            _mhook.OnMouseMove += OnHookMouseMove;
            _mhook.OnMouseClick += OnHookMouseClick;
        }

        /// <summary>
        /// Writes this form, through GetObjectData, with BinaryFormatter, creating or overwriting
        /// the file. A failure is logged and reported in a warning box but not rethrown, so a close
        /// that calls this goes on.
        /// </summary>
        public void Serialize(string file)
        {
            Stream stream = null;

            try
            {
                IFormatter formatter = new BinaryFormatter();
                stream = new FileStream(file, FileMode.Create, FileAccess.Write);
                formatter.Serialize(stream, this);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MessageBox.Show(this, String.Format("The settings could not be saved to {0}.\r\n{1}", file, e.Message),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The null check covers a FileStream constructor that threw before stream was
                // assigned.
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Rebuilds a form through the protected serialization constructor. Any failure, a missing
        /// file included, is only written to the console and returns null, so a caller must handle
        /// null.
        /// </summary>
        public static MainForm Deserialize(string file)
        {
            MainForm mainForm = null;
            Stream stream = null;

            try
            {
                IFormatter formatter = new BinaryFormatter();
                stream = new FileStream(file, FileMode.Open, FileAccess.Read);
                mainForm = (MainForm)formatter.Deserialize(stream);
            }
            catch (FileNotFoundException fnfe)
            {
                Console.WriteLine(fnfe);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            return mainForm;
        }

        /// <summary>
        /// The options add their own entries first, then the bounds and hide flag; the protected
        /// constructor reads these back by the same names.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            _o.GetObjectData(info, context);

            info.AddValue("Left", Left);
            info.AddValue("Top", Top);
            info.AddValue("Width", Width);
            info.AddValue("Height", Height);
            info.AddValue("HideWindow", chkHide.Checked);
        }

        #endregion

        #region Form events

        /// <summary>
        /// Captures the user's pointer settings, applies the stored activation and optionally hides
        /// to the tray.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Load -= MainForm_Load; // once, as on Windows: Mono raises Load again each time ShowInTaskbar recreates the window
            // Read before any SetMouseHook call changes them, so deactivating or closing can put
            // the user's own values back.
            _savedGain = ControlPanel.MouseGain;
            _savedUsePA = ControlPanel.EnhancePointingPrecision;

            // When a preset matches, checking its radio button fires optPreset_CheckedChanged,
            // which installs the hook, and when inactive, checking optDeactivate turns it off;
            // only the no-match case needs this direct call.
            if (CheckForPreset() == PresetType.None)
            {
                SetMouseHook(_o.IsActive);
            }

            if (chkHide.Checked)
            {
                BeginInvoke((MethodInvoker)delegate // after the window is shown: Mono hangs if ShowInTaskbar changes before
                {
                    cmdTray_Click(sender, e);
                    // Cleared after the automatic hide, whose balloon has just been shown, so the
                    // tip appears again the first time the user sends the window to the tray.
                    _showedTrayTipThisRun = false;
                });
            }
            else
            {
                BringToFront();
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A minimized window reports the Windows off-screen placeholder position, so it is
            // restored first to save real bounds.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            // Every path that closes the form, including the tray Exit item and the Exit button,
            // comes through here.
            Serialize(Application.StartupPath + SerializationFile);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // SetMouseHook(false) restores the settings itself when the hook was installed; when
            // it was not, they are restored here, so they are written back on either path.
            if (!SetMouseHook(false))
            {
                ControlPanel.MouseGain = _savedGain;
                ControlPanel.EnhancePointingPrecision = _savedUsePA;
            }
            sysIcon.Dispose(); // leave the tray while the display is open, not in the finalizer after it has closed
        }

        #endregion

        #region Mouse event handlers and graphing

        /// <summary>
        /// Resets movement state on each hooked click and after an idle gap: the queue, the carried
        /// weights and the idle timer go back to their start values and the output boxes are
        /// emptied.
        /// </summary>
        private void OnHookMouseClick(object sender, MouseEventArgs e)
        {
            _moves.Clear();
            _weights = InitialWeights;
            _tLastMove = 0;
            txtAngles.Clear();
            txtMean.Clear();
            txtDeviation.Clear();
            txtMaxDeviation.Clear();
            txtPercent.Clear();
            txtMouseSpeed.Clear();

            // The current-curve graph survives right clicks and is cleared for any other button
            // value.
            if (e.Button != MouseButtons.Right)
            {
                grfCurve.ClearSeries();
                grfCurve.Invalidate();
            }
        }

        /// <summary>
        /// Per move: queue the point, and with three or more points make two passes. The first pass
        /// uses the carried weights to turn the scatter into a Gaussian width. The second pass
        /// re-weights with that width to get the gain, then sizes the weights for the next move.
        /// </summary>
        private void OnHookMouseMove(object sender, MouseEventArgs e)
        {
            long tNow = TimeEx.NowMs;
            // Because 0 means no previous move, the first move after a reset never triggers
            // another reset.
            if (_tLastMove != 0 && tNow - _tLastMove > TDelayReset)
                OnHookMouseClick(sender, e); // reset after idle
            _tLastMove = tNow;

            PointF pt = new PointF(e.X, e.Y);
            // The first point only anchors the queue; no angle exists yet.
            if (_moves.Count == 0)
            {
                // add first point if no moves
                _moves.Add(pt);
                return;
            }

            // Distance is measured from the newest accepted point, not the previous raw position,
            // so small moves add up until the cursor is far enough away; rejected positions are
            // not stored.
            PointF ptLast = _moves[0];
            double d = GeotrigEx.Distance(ptLast, pt);

            if (d >= _o.DistanceThreshold) // add if far-enough away
            {               
                // When full, the oldest point (the last element) is dropped before the new one
                // goes to the front.
                if (_moves.Count == _o.QueueLength)
                    _moves.RemoveAt(_moves.Count - 1);

                _moves.Insert(0, pt);

                // Three points give two angles, matching the two InitialWeights.
                if (_moves.Count >= 3)
                {
                    double[] angles = GetAngles(_moves);

                    // calculate mean and std dev using _weights from previous movement
                    double amean = GetAngularMean(angles, _weights);
                    double stdev = GetAngularStdev(angles, _weights, amean);
                    // The denominator is a running maximum over random angle sets, so the ratio
                    // can exceed 1; PinValue bounds it.
                    double maxStdev = GetMaxAngularStdev(angles.Length, _weights);

                    // low angular dev (0) = straight line = good; high angular dev (1) = scattered = bad
                    double pstdev = GeotrigEx.PinValue(stdev / maxStdev, 0, 1); // % of max possible angular deviation

                    // this yields a value from minGauss to maxGauss, directly related to pstdev
                    // so low angular deviation has a low stdev, high angular deviation has a high stdev
                    double gausstdev = GeotrigEx.MapValue(pstdev, 0.0, 1.0, _o.MinGaussianStdev, _o.MaxGaussianStdev, true);

                    // we regenerate weights using the just calculated gausstdev, passed into this method
                    _weights = GetAngleWeights(angles.Length, gausstdev);

                    // recalc the mean and deviation using the new _weights
                    amean = GetAngularMean(angles, _weights);
                    stdev = GetAngularStdev(angles, _weights, amean);
                    maxStdev = GetMaxAngularStdev(angles.Length, _weights);

                    // this is the opposite of above: low value (0) = scattered = bad; high value (1) = straight line = good
                    pstdev = GeotrigEx.PinValue(1 - (stdev / maxStdev), 0, 1); // % of max possible angular deviation

                    // this yields a value from minGain to maxGain, directly related to pstdev
                    double gain = GeotrigEx.MapValue(pstdev, 0.0, 1.0, _o.MinGain, _o.MaxGain, true);
                    // Math.Round rounds halves to even: a gain of 10.5 becomes 10 and 11.5 becomes
                    // 12.
                    ControlPanel.MouseGain = (uint)Math.Round(gain);

                    // this method takes the NEW gausstdev above, but generates weights according to numPoints one smaller than the queue size,
                    // because angles are one less than arrays of points
                    _weights = GetAngleWeights(Math.Min(angles.Length + 1, _o.QueueLength - 1), gausstdev);

                    // real-time output of stats
                    txtAngles.AppendText(String.Format("\r\n{0}", _moves.Count - 1));
                    // Angles are radians internally and shown in degrees; Percent shows the
                    // second-pass pstdev, where 1 means a straight line.
                    txtMean.AppendText(String.Format("\r\n{0:f2}°", amean.Radians2Degrees()));
                    txtDeviation.AppendText(String.Format("\r\n{0:f2}°", stdev.Radians2Degrees()));
                    txtMaxDeviation.AppendText(String.Format("\r\n{0:f2}°", maxStdev.Radians2Degrees()));
                    txtPercent.AppendText(String.Format("\r\n{0:f2}", pstdev));
                    txtMouseSpeed.AppendText(String.Format("\r\n{0:f2}", gain));

                    // Keeps the newest line visible in each scrolling box.
                    txtAngles.ScrollToCaret();
                    txtMean.ScrollToCaret();
                    txtDeviation.ScrollToCaret();
                    txtMaxDeviation.ScrollToCaret();
                    txtPercent.ScrollToCaret();
                    txtMouseSpeed.ScrollToCaret();

                    // Plots the weights this result was computed with, not the ones just sized for
                    // the next move.
                    GraphCurrentCurve(angles.Length, gausstdev);
                }
            }
        }

        /// <summary>
        /// Draws the normalized Gaussian weights for one width, using the same formula as
        /// GetAngleWeights.
        /// </summary>
        private void GraphCurrentCurve(int numAngles, double gausstdev)
        {
            // With numAngles positions from 1 to numAngles, numAngles - 1 ticks give one tick per
            // position.
            grfCurve.XAxisTicks = numAngles - 1;
            grfCurve.ClearSeries();

            Graph.Series xaxis = new Graph.Series("X-Axis", Color.Black, Color.Black, false, false);
            xaxis.AddPoint(1, 0);
            xaxis.AddPoint(numAngles, 0);
            grfCurve.AddSeries(xaxis);

            Graph.Series yaxis = new Graph.Series("Y-Axis", Color.Black, Color.Black, false, false);
            yaxis.AddPoint(1, 0f);
            // The y axis is a black line at x = 1 from 0 to 0.3, drawn as a series because the
            // graph has no built-in axes here.
            yaxis.AddPoint(1, 0.3f);
            grfCurve.AddSeries(yaxis);

            PointF[] pts = new PointF[numAngles];
            float sum = 0;
            for (int i = 1; i <= numAngles; i++) // integers for Gaussian
            {
                // The density is sampled at whole positions 1..n; the float sum can differ
                // slightly from GetAngleWeights' double sum.
                double d = (1 / (gausstdev * Math.Sqrt(2 * Math.PI))) * Math.Pow(Math.E, -((i * i) / (2 * gausstdev * gausstdev)));
                pts[i - 1] = new PointF(i, (float)d);
                sum += (float)d;
            }

            for (int i = 0; i < numAngles; i++)
                pts[i].Y /= sum;

            // The fill color is random, so it changes on every redraw.
            Graph.Series series = new Graph.Series(String.Format("stdev={0:f2}", gausstdev),
                                                   Color.Black, RandomEx.Color(0, 200), false, true);
            series.AddPoints(pts);
            grfCurve.AddSeries(series);
            grfCurve.Invalidate();
        }

        /// <summary>
        /// Needs at least one point, because an empty list gives a negative array length;
        /// OnHookMouseMove calls it only with three or more.
        /// </summary>
        private double[] GetAngles(List<PointF> pts)
        {
            double[] angles = new double[pts.Count - 1];

            for (int i = 1; i < pts.Count; i++)
                angles[i - 1] = GeotrigEx.Angle(pts[i], pts[i - 1], true); // Cartesian

            return angles;
        }

        /// <summary>
        /// Gets the average angle under the given weighting scheme.
        /// </summary>
        public double GetAngularMean(double[] angles, double[] wgts)
        {
            // Angles are averaged as unit vectors. For 350° and 10° with equal weights, the mean
            // cosine is about 0.985 and the mean sine is 0, giving 0°, where a plain average would
            // give 180°.
            double[] cos = new double[angles.Length];
            double[] sin = new double[angles.Length];

            for (int i = 0; i < angles.Length; i++)
            {
                // project unit vector at angle theta[i] onto x and y
                PointF pto = GeotrigEx.PointFromVector(PointF.Empty, 1, angles[i]);
                cos[i] = pto.X;
                sin[i] = pto.Y;
            }

            // find weighted average of each
            double mcos = StatsEx.Mean(cos, wgts);
            double msin = StatsEx.Mean(sin, wgts);

            // reconstruct angle from mean cos and mean sin
            PointF ptm = new PointF((float)mcos, (float)msin);
            // Only the direction of the mean vector is used; its length is discarded.
            return GeotrigEx.Angle(PointF.Empty, ptm, true); // Cartesian
        }

        /// <summary>
        /// Gets the circular standard deviation for given angles (radians) and weights.
        /// </summary>
        public double GetAngularStdev(double[] angles, double[] wgts, double wmean)
        {
            // One or no angle has no spread.
            if (angles.Length <= 1)
                return 0.0; // no variance yet

            double n1 = 0.0, n22 = 0.0, d = 0.0;
            for (int i = 0; i < angles.Length; i++)
            {
                double arc = GeotrigEx.RadiansBetween(wmean, angles[i]); // Cartesian
                // d sums weighted squared arc distances from the mean; n1 and n22 collect the
                // weight sum and the sum of squared weights for the bias correction below.
                d += wgts[i] * (arc * arc);
                n22 += wgts[i] * wgts[i];
                n1 += wgts[i];
            }

            // Weights summing to 1 give n1 = 1. Two weights of 0.5 give n22 = 0.5, a factor of
            // 1/(1 - 0.5) = 2. Arcs of ±0.1 rad give d = 0.01, r = 0.02 and a stdev of about 0.141
            // rad.
            double r = (n1 / (n1 * n1 - n22)) * d;
            double stdev = Math.Sqrt(r);

            return stdev;
        }
        
        /// <summary>
        /// Gets weights for the angle queue based on a distribution with given Gaussian standard deviation.
        /// Weights will be normalized to sum to 1.0.
        /// </summary>
        private double[] GetAngleWeights(int numAngles, double gausstdev)
        {
            // Right half of a Gaussian centered at 0, sampled at positions 1..n, so the weight
            // falls from index 0 on. With n = 2 and width 1, the raw values 0.2420 and 0.0540
            // normalize to 0.8176 and 0.1824.
            double[] wgts = new double[numAngles];

            double sum = 0.0;
            for (int i = 1; i <= wgts.Length; i++)
            {
                wgts[i - 1] = (1 / (gausstdev * Math.Sqrt(2 * Math.PI))) * Math.Pow(Math.E, -((i * i) / (2 * gausstdev * gausstdev)));
                sum += wgts[i - 1];
            }

            // The leading 1/(σ√2π) factor cancels here, so only the exponential shape matters.
            for (int i = 0; i < wgts.Length; i++)
                wgts[i] /= sum;

            return wgts;
        }

        /// <summary>
        /// Finds what the maximum possible angular deviation could be for the given number of angles.
        /// </summary>
        private double GetMaxAngularStdev(int numAngles, double[] wgts)
        {
            // One random set of whole-degree angles is drawn per call, and its weighted deviation
            // is compared with the stored maximum.
            double[] angles = new double[numAngles]; // random angles
            for (int i = 0; i < angles.Length; i++)
            {
                int degrees = RandomEx.Integer(0, 359); // radians: min = 0, max = 2 * PI
                angles[i] = GeotrigEx.Degrees2Radians(degrees);
            }
            double mean = GetAngularMean(angles, wgts);
            double maxStdev = GetAngularStdev(angles, wgts, mean);

            // The result only ever grows until an option handler resets _maxAngularStdev to 0.
            if (maxStdev > _maxAngularStdev)
                _maxAngularStdev = maxStdev;

            return _maxAngularStdev;
        }

        #endregion

        #region Events

        /// <summary>
        /// Index 0 is Presets and index 1 is Custom; each is refreshed from _o on entry, and the
        /// Output tab needs no refresh.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabMain.SelectedIndex == 0)
            {
                CheckForPreset();
            }
            else if (tabMain.SelectedIndex == 1)
            {
                UpdateCustomWidgets();
            }
        }

        /// <summary>
        /// Hover border for the image preset buttons.
        /// </summary>
        private void optPreset_MouseEnter(object sender, EventArgs e)
        {
            RadioButton opt = (RadioButton)sender;
            opt.FlatAppearance.BorderColor = Color.Yellow;
        }

        private void optPreset_MouseLeave(object sender, EventArgs e)
        {
            RadioButton opt = (RadioButton)sender;
            // Off hover, the border goes back to orange for the checked preset or white otherwise.
            opt.FlatAppearance.BorderColor = (opt.Checked) ? Color.Orange : Color.White;
        }

        /// <summary>
        /// Applies a preset, or deactivates, when its radio button becomes checked.
        /// </summary>
        private void optPreset_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton opt = (RadioButton)sender;
            // Tag 0 is the plain deactivate radio; tags 1 to 5 are cast straight to PresetType, so
            // they must match that enum's numeric values.
            int which = int.Parse((string)opt.Tag);

            if (which != 0)
                opt.FlatAppearance.BorderColor = (opt.Checked) ? Color.Orange : Color.White;

            // A change fires twice, once for the radio being unchecked and once for the one being
            // checked; only the checked call changes options.
            if (opt.Checked)
            {
                if (which == 0)
                {
                    // Deactivating keeps the current option values and only clears IsActive.
                    _o.IsActive = false;
                }
                else
                {
                    _o = new Options((PresetType)which);
                    _o.IsActive = true;
                }

                SetMouseHook(_o.IsActive);
            }
        }

        /// <summary>
        /// Selects the radio button matching the current options and returns the matched preset, or
        /// None when nothing matches or the mouse is inactive.
        /// </summary>
        private PresetType CheckForPreset()
        {
            if (_o.IsActive)
            {
                PresetType preset = _o.TestForPreset();

                switch (preset)
                {
                    // Unchecking fires optPreset_CheckedChanged, which for an unchecked radio only
                    // resets the border color.
                    case PresetType.None:
                        optHardlyAny.Checked = false;
                        optAFew.Checked = false;
                        optSome.Checked = false;
                        optMany.Checked = false;
                        optWayTooMany.Checked = false;
                        optDeactivate.Checked = false;
                        break;

                    case PresetType.HardlyAny:
                        optHardlyAny.Checked = true;
                        break;

                    case PresetType.AFew:
                        optAFew.Checked = true;
                        break;

                    case PresetType.Some:
                        optSome.Checked = true;
                        break;

                    case PresetType.Many:
                        optMany.Checked = true;
                        break;

                    case PresetType.WayTooMany:
                        optWayTooMany.Checked = true;
                        break;
                }

                return preset;
            }

            // Checking optDeactivate fires its handler, which clears IsActive and removes the hook
            // if it is installed.
            optDeactivate.Checked = true;
            return PresetType.None;
        }

        private void chkActivate_CheckedChanged(object sender, EventArgs e)
        {
            // Also called indirectly by mniActive_Click; a repeated SetMouseHook with an unchanged
            // state does nothing.
            _o.IsActive = chkActivate.Checked;
            SetMouseHook(_o.IsActive);
        }

        private void chkUsePA_CheckedChanged(object sender, EventArgs e)
        {
            _o.UsePointerAcceleration = chkUsePA.Checked;
            // Applied to the system at once, even while the hook is not installed.
            ControlPanel.EnhancePointingPrecision = chkUsePA.Checked;
        }

        private void numDistanceThreshold_ValueChanged(object sender, EventArgs e)
        {
            // Read on the next hooked move; the queue is kept.
            _o.DistanceThreshold = (double)numDistanceThreshold.Value;
        }

        private void numQueueLength_ValueChanged(object sender, EventArgs e)
        {
            // The queue and the running maximum are cleared because the angle count they relate to
            // changes.
            _o.QueueLength = (int)numQueueLength.Value;
            _moves.Clear();
            _maxAngularStdev = 0; // have to recalculate once angle changes, otherwise will miscalculate
            UpdateGraphOfWeights(_o.QueueLength - 1, _o.MinGaussianStdev, _o.MaxGaussianStdev);
        }

        private void numMaxGauss_ValueChanged(object sender, EventArgs e)
        {
            _o.MaxGaussianStdev = (int)numMaxGauss.Value;
            // Each Gaussian limit bounds the other control, so the UI keeps min ≤ max.
            numMinGauss.Maximum = numMaxGauss.Value;
            _moves.Clear();
            _maxAngularStdev = 0; // have to recalculate once weights change, otherwise will miscalculate
            UpdateGraphOfWeights(_o.QueueLength - 1, _o.MinGaussianStdev, _o.MaxGaussianStdev);
        }

        private void numMinGauss_ValueChanged(object sender, EventArgs e)
        {
            _o.MinGaussianStdev = (int)numMinGauss.Value;
            numMaxGauss.Minimum = numMinGauss.Value;
            _moves.Clear();
            _maxAngularStdev = 0; // have to recalculate once weights change, otherwise will miscalculate
            UpdateGraphOfWeights(_o.QueueLength - 1, _o.MinGaussianStdev, _o.MaxGaussianStdev);
        }

        private void numMaxGain_ValueChanged(object sender, EventArgs e)
        {
            // Gain limits bound each other the same way; the new values take effect at the next
            // computed move.
            _o.MaxGain = (uint)numMaxGain.Value;
            numMinGain.Maximum = numMaxGain.Value;
        }

        private void numMinGain_ValueChanged(object sender, EventArgs e)
        {
            _o.MinGain = (uint)numMinGain.Value;
            numMaxGain.Minimum = numMinGain.Value;
        }

        /// <summary>
        /// Returns true only when the hook state actually changed, so a caller can tell whether the
        /// restore already happened.
        /// </summary>
        private bool SetMouseHook(bool on)
        {
            bool success = false;

            if (on && !_mhook.IsActive)
            {
                // Movement starts at full speed until the first computed gain.
                ControlPanel.MouseGain = _o.MaxGain;
                ControlPanel.EnhancePointingPrecision = _o.UsePointerAcceleration;
                _mhook.Install();
                success = true;
            }
            else if (!on && _mhook.IsActive)
            {
                // The hook is removed before the saved values are written, so the restored gain is
                // the last one set.
                _mhook.Uninstall();
                ControlPanel.MouseGain = _savedGain;
                ControlPanel.EnhancePointingPrecision = _savedUsePA;
                success = true;
            }

            return success;
        }

        private void UpdateCustomWidgets()
        {
            // read first: a limit below may move a value, whose handler writes it into _o
            int minGauss = _o.MinGaussianStdev, maxGauss = _o.MaxGaussianStdev;
            uint minGain = _o.MinGain, maxGain = _o.MaxGain;

            // Limits are set to the stored counterpart values before the values themselves, so
            // with min 5 and max 17 both assignments fit without clamping.
            numMaxGauss.Minimum = minGauss;
            numMinGauss.Maximum = maxGauss;

            numMaxGain.Minimum = minGain;
            numMinGain.Maximum = maxGain;

            // Each assignment fires its ValueChanged or CheckedChanged handler, which writes the
            // same value back into _o.
            chkActivate.Checked = _o.IsActive;
            numDistanceThreshold.Value = (decimal)_o.DistanceThreshold;
            numQueueLength.Value = _o.QueueLength;
            numMaxGauss.Value = maxGauss;
            numMinGauss.Value = minGauss;
            numMaxGain.Value = maxGain;
            numMinGain.Value = minGain;
            chkUsePA.Checked = _o.UsePointerAcceleration;
            UpdateGraphOfWeights(_o.QueueLength - 1, _o.MinGaussianStdev, _o.MaxGaussianStdev);
        }

        /// <summary>
        /// Draws one normalized weighting curve for each whole Gaussian width from minGauss to
        /// maxGauss inclusive, so 5 to 17 gives 13 curves.
        /// </summary>
        private void UpdateGraphOfWeights(int numAngles, int minGauss, int maxGauss)
        {
            grfWeights.XAxisTicks = numAngles - 1;
            grfWeights.ClearSeries();

            Graph.Series xaxis = new Graph.Series("X-Axis", Color.Black, Color.Black, false, false);
            xaxis.AddPoint(1, 0);
            xaxis.AddPoint(numAngles, 0);
            grfWeights.AddSeries(xaxis);

            Graph.Series yaxis = new Graph.Series("Y-Axis", Color.Black, Color.Black, false, false);
            yaxis.AddPoint(1, 0f);
            yaxis.AddPoint(1, 0.3f);
            grfWeights.AddSeries(yaxis);

            for (int s = minGauss; s <= maxGauss; s++)
            {
                PointF[] pts = new PointF[numAngles];
                float sum = 0;
                for (int i = 1; i <= numAngles; i++) // integers for Gaussian
                {
                    // s and i are ints here, so the 2.0 keeps the exponent from becoming integer
                    // division.
                    double d = (1 / (s * Math.Sqrt(2 * Math.PI))) * Math.Pow(Math.E, -((i * i) / (2.0 * s * s)));
                    pts[i - 1] = new PointF(i, (float)d);
                    sum += (float)d;
                }

                for (int i = 0; i < numAngles; i++)
                    pts[i].Y /= sum;

                Graph.Series series = new Graph.Series(String.Format("stdev={0}", s), Color.Black, RandomEx.Color(0, 200), false, true);
                series.AddPoints(pts);
                grfWeights.AddSeries(series);
            }

            grfWeights.Invalidate();
        }

        private void cmdMouse_Click(object sender, EventArgs e)
        {
            ControlPanel.OpenMouseControlPanel(2);
        }

        /// <summary>
        /// Minimizing and leaving the taskbar leaves the tray icon as the way back.
        /// </summary>
        private void cmdTray_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            if (!_showedTrayTipThisRun)
            {
                // The 2000 passed here is the balloon timeout in milliseconds.
                sysIcon.ShowBalloonTip(2000, "The Angle Mouse is here.",
                    "The Angle Mouse is still running and can be accessed via this System Tray icon.", ToolTipIcon.Info);
                _showedTrayTipThisRun = true;
            }
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.ShowDialog(this);
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A right click opens cmnuMain through the icon's ContextMenuStrip, so only the left
        /// button is handled here.
        /// </summary>
        private void sysIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Options may have changed from the tray menu while hidden, so the preset
                // selection is refreshed before showing.
                if (tabMain.SelectedIndex == 0)
                    CheckForPreset();

                ShowInTaskbar = true;
                WindowState = FormWindowState.Normal;
                BringToFront();
            }
        }

        private void cmnuMain_Opening(object sender, CancelEventArgs e)
        {
            // Syncs the checkmark with options that either tab may have changed.
            mniActive.Checked = _o.IsActive;
        }

        private void mniActive_Click(object sender, EventArgs e)
        {
            _o.IsActive = !_o.IsActive;
            // Setting the checkbox fires chkActivate_CheckedChanged, which already applies the
            // hook, so the next call finds the state unchanged and does nothing.
            chkActivate.Checked = _o.IsActive;
            SetMouseHook(_o.IsActive);
            if (tabMain.SelectedIndex == 0)
                CheckForPreset();
        }

        private void mniOpen_Click(object sender, EventArgs e)
        {
            if (tabMain.SelectedIndex == 0)
                CheckForPreset();

            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
            BringToFront();
        }

        private void mniExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lklblHardlyAny_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each help box opens at the form's top-right corner and is captioned with the clicked
            // link's text.
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Choose this preset if you hardly make any corrections when pointing. You probably do not\r\nneed the Angle Mouse, but it will not harm your pointing performance and may improve it\r\nslightly in some cases.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblAFew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Choose this preset if you often make a few corrections when pointing. The Angle Mouse\r\nwill have only a subtle effect, but should make small targets easier to acquire.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblSome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Choose this preset if you often make some corrections when pointing. The Angle Mouse\r\nwill not dramatically affect the mouse, but it will make small targets easier to acquire.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Choose this preset if you often make many corrections when pointing. The Angle Mouse\r\nwill make small targets easier to acquire by lowering the mouse speed as you try to place\r\nyour cursor inside them.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblWayTooMany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Choose this preset if you feel you make way too many corrections when pointing. The Angle\r\nMouse will dramatically lower the mouse speed as you try to place your mouse cursor inside\r\ntargets on the screen.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblActivate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "When checked, the Angle Mouse is active, and the mouse speed, known as gain,\r\nwill be adjusted as the mouse moves to improve pointing performance.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblUsePA_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Pointer acceleration is a Windows feature that is enabled with the\r\nEnhance pointer precision checkbox on the mouse control panel.\r\nIt makes short movements easy without making long movements\r\nmore difficult. This feature's interaction with the Angle Mouse has\r\nnot been formally studied.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblDistanceThreshold_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "This threshold indicates the distance, in pixels, that the mouse must move before\r\neach additional angle is calculated. Increasing this value will cause fewer angles\r\nto be calculated during movement, making gain changes less frequent. Decreasing\r\nthis value will cause more angles to be calculated during movement, making the\r\nAngle Mouse more sensitive.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblQueueLength_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "The queue length indicates the number of moves remembered by the Angle Mouse.\r\nSince two moves are required to form one angle, this value also indicates the number\r\nof angles remembered, which is always one less than the number of moves. Increasing\r\nthis value could introduce some lag. Decreasing this value could cause the Angle\r\nMouse to fail to change the gain advantageously.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMaxGauss_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "The maximum Gaussian standard deviation determines how flat the angle weighting\r\ncurve becomes. The higher this value, the flatter the bottom curve, giving equal\r\nweight to all angles in the queue. This weighting kicks in when movement is most\r\ndivergent.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMinGauss_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "The minimum Gaussian standard deviation determines how peaked the angle weighting\r\ncurve becomes. The lower this value, the higher the top curve, giving more weight to\r\nonly the most recent angles. This weighting kicks in when movement is most coherent.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMaxGain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "The maximum mouse speed (1-20) indicates how fast the mouse cursor is allowed\r\nto move when movement is most coherent. This value is based on the pointer speed\r\nslider on the mouse control panel.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMinGain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "The minimum mouse speed (1-20) indicates how slow the mouse cursor is allowed\r\nto move when movement is most divergent. This value is based on the pointer speed\r\nslider on the mouse control panel.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblAngles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the number of angles currently in the angle queue. The maximum\r\nvalue is governed by the movement queue length option.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMean_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the average, or most central, angle at which the cursor is currently\r\nmoving. Moving right is 0°, down is 90°, left is 180°, and up is 270°.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblDeviation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the angular deviation, or spread of angles, at which the cursor is currently\r\nmoving. The more spread, the lower the mouse speed. The less spread, the higher\r\nthe mouse speed.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMaxDeviation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the maximum possible angular deviation for the number of angles in\r\nthe queue.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblPercent_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the percentage of mouse speed retained based on the ratio of deviation\r\nto maximum deviation. The higher the percent, the greater the mouse speed. The\r\nlower the percent, the lower the mouse speed.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        private void lklblMouseSpeed_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PositionableMessageBox.Show(this, new Point(Right, Top), false, "Indicates the current mouse speed setting, which is bound by the minimum and\r\nmaximum mouse speed options. When movement is coherent, mouse speed will\r\nbe higher. When movement is divergent, mouse speed will be lower.", ((LinkLabel)sender).Text, true, MessageBoxIcon.Asterisk, true);
        }

        #endregion
    }
}
