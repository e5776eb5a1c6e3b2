// Part of the replacement for the outside WobbrockLib library: a modal message box shown at a given place
// on the screen, with an icon, a caption, the text and an OK button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WobbrockLib.Controls
{
    public static class PositionableMessageBox
    {
        /// <summary>
        /// Shows the box with its top-left corner at location, or its center there when centered.
        /// With keepOnScreen, the box is moved inside the screen's working area; with topMost, it stays above other windows.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Point location, bool centered, string text, string caption,
                                        bool keepOnScreen, MessageBoxIcon icon, bool topMost)
        {
            using (Form box = new Form())
            {
                PictureBox picture = new PictureBox();
                Label label = new Label();
                Button ok = new Button();

                picture.Location = new Point(12, 12);
                picture.Size = new Size(32, 32);
                picture.Image = GetIcon(icon);

                label.AutoSize = true;
                label.Location = new Point(picture.Image != null ? 56 : 12, 12);
                label.Text = text;
                Size textSize = TextRenderer.MeasureText(text, label.Font);

                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Size = new Size(75, 23);
                int width = Math.Max(label.Left + textSize.Width + 12, ok.Width + 24);
                int height = Math.Max(textSize.Height, picture.Height) + 12 + 12 + ok.Height + 12;
                ok.Location = new Point(width - ok.Width - 12, height - ok.Height - 12);

                box.Controls.Add(picture);
                box.Controls.Add(label);
                box.Controls.Add(ok);
                box.AcceptButton = ok;
                box.Text = caption;
                box.ClientSize = new Size(width, height);
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.ShowInTaskbar = false;
                box.TopMost = topMost;
                box.StartPosition = FormStartPosition.Manual;

                if (centered)
                    location = new Point(location.X - box.Width / 2, location.Y - box.Height / 2);
                if (keepOnScreen)
                {
                    Rectangle area = Screen.FromPoint(location).WorkingArea;
                    location.X = Math.Max(area.Left, Math.Min(location.X, area.Right - box.Width));
                    location.Y = Math.Max(area.Top, Math.Min(location.Y, area.Bottom - box.Height));
                }
                box.Location = location;

                return box.ShowDialog(owner);
            }
        }

        private static Image GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Asterisk: return SystemIcons.Information.ToBitmap();
                case MessageBoxIcon.Exclamation: return SystemIcons.Warning.ToBitmap();
                case MessageBoxIcon.Hand: return SystemIcons.Error.ToBitmap();
                case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                default: return null;
            }
        }
    }
}
