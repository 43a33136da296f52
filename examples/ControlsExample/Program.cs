/*
 * Builds one Form at a fixed place and size and adds each library control to it. Every control is
 * configured through a style object whose images are drawn at run time by Gradient and Glyph, so
 * no image files are needed. Control events update labels or remove controls through closures over
 * local variables. The hover strip is shown only once the form is on screen. Application.Run then
 * drives the message loop until the form closes; an optional timer closes it by itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;
using Velnetix.Ehc.UI;
using Velnetix.Ehc.UI.Controls;

namespace Velnetix.Ehc.Examples
{
    /// <summary>
    /// One window with the controls of Velnetix.Ehc.UI.Controls: an auto-complete drop-down, a
    /// normal and a compare tab header, an image button, an image panel, and the hover control
    /// strip over the window. "--close-after N" closes the window after N seconds.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "Velnetix Ehc controls";
            // Manual start position makes Windows Forms use the Location below instead of choosing
            // a place itself.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(60, 80);
            form.ClientSize = new Size(640, 400);
            form.BackColor = Color.WhiteSmoke;

            // Auto-complete drop-down: the first headword carries a highlight mark.
            AutoComplete autoComplete = new AutoComplete();
            ACVStyle acStyle = ACVStyle.Empty;
            acStyle.Padding = new Padding(1);
            acStyle.Width = 320;
            acStyle.BgColor = Color.White;
            // Each row is 24 pixels high, so three words give a list three rows tall.
            acStyle.ItemStyle.Height = 24;
            // The style is applied before the data is bound, so the rows are built with these
            // sizes and colours.
            autoComplete.SetVisualStyle(acStyle);
            autoComplete.Location = new Point(20, 20);
            // As the tests show, the part marked in "{#*app*$}le" ("app") is painted in the
            // highlight colour, and SelectedText gives plain "apple".
            autoComplete.BindData(new HW[]
            {
                new HW { V = "{#*app*$}le", DEF = "n. the round fruit of a tree of the rose family" },
                new HW { V = "application", DEF = "n. a formal request" },
                new HW { V = "apply", DEF = "v. to make a request" },
            });
            // The handler is attached only below, so the label's first text is filled in by hand
            // from this selection, "application".
            autoComplete.SelectedIndex = 1;
            Label selected = new Label { Location = new Point(20, 120), AutoSize = true };
            selected.Text = "Selected: " + autoComplete.SelectedText;
            autoComplete.SelectedIndexChanged += delegate { selected.Text = "Selected: " + autoComplete.SelectedText; };
            form.Controls.Add(autoComplete);
            form.Controls.Add(selected);

            // Tab headers: a normal tab and a compare tab, made from the Core's virtual tabs.
            TabItemStyle tabStyle = TabItemStyle.Empty;
            // Each tab state gets its own 32x32 gradient as background: normal, hover and
            // selected.
            tabStyle.NormalBG = new BGImageFiller { Image = Gradient(Color.Gainsboro, Color.Silver) };
            tabStyle.HoverBG = new BGImageFiller { Image = Gradient(Color.AliceBlue, Color.LightSkyBlue) };
            tabStyle.SelectedBG = new BGImageFiller { Image = Gradient(Color.White, Color.LightSteelBlue) };
            // Close and split buttons use the same glyph shape in two colours, grey normally and
            // red on hover.
            tabStyle.CloseBtnStyle = new ImgBtnVStyle { NormalImage = Glyph(Color.DimGray, false), HoverImage = Glyph(Color.Red, false) };
            tabStyle.SplitBtnStyle = new ImgBtnVStyle { NormalImage = Glyph(Color.DimGray, true), HoverImage = Glyph(Color.Red, true) };
            // A single ToolTip is shared by both tabs.
            ToolTip toolTip = new ToolTip();

            VirtualTab normal = new VirtualTab { TabID = Guid.NewGuid(), CurrentQuery = "internationalization", CanCompare = true };
            TabItem normalTab = new TabItem(TabDesc.CreateTabDataFromEhcVirtualTab(normal), tabStyle, toolTip);
            // As the tests show, a normal tab shows its close button on hover only when closable.
            // The compare tab shows its split button without this flag.
            normalTab.Canclose = true;
            normalTab.Selected = true;
            // 130 by 27 at x 360. The compare tab at x 492 sits right after it, with a 2-pixel
            // gap.
            normalTab.SetBounds(360, 20, 130, 27);

            CompareVirtualTab compare = new CompareVirtualTab
            {
                TabID = Guid.NewGuid(),
                LeftTab = new VirtualTab { CurrentQuery = "affect" },
                RightTab = new VirtualTab { CurrentQuery = "effect" },
            };
            TabItem compareTab = new TabItem(TabDesc.CreateTabDataFromEhcVirtualTab(compare), tabStyle, toolTip);
            compareTab.SetBounds(492, 20, 130, 27);
            // One handler serves both tabs; sender is the tab whose button was clicked (or that
            // was double-clicked, per the tests), and that tab is taken off the form.
            EventHandler closed = delegate(object sender, EventArgs e) { form.Controls.Remove((Control)sender); };
            normalTab.CloseClicked += closed;
            compareTab.CloseClicked += closed;
            form.Controls.Add(normalTab);
            form.Controls.Add(compareTab);

            // Image button: a colour for each state.
            ImageButton button = new ImageButton(new ImgBtnVStyle
            {
                NormalImage = Gradient(Color.SteelBlue, Color.RoyalBlue, 80, 28),
                HoverImage = Gradient(Color.DeepSkyBlue, Color.DodgerBlue, 80, 28),
                DownImage = Gradient(Color.Navy, Color.MidnightBlue, 80, 28),
            });
            // Bounds match the 80x28 gradients, so each state image covers the whole button.
            button.SetBounds(360, 70, 80, 28);
            Label clicks = new Label { Location = new Point(450, 76), AutoSize = true, Text = "Clicks: 0" };
            int count = 0;
            // The closure keeps count alive, so each click raises it by one: the label reads 1, 2,
            // 3 and so on.
            button.Click += delegate { clicks.Text = "Clicks: " + (++count); };
            form.Controls.Add(button);
            form.Controls.Add(clicks);

            // Image panel: a background image under a two-pixel border.
            EhcImagePanel panel = new EhcImagePanel();
            // As the tests show, the 2-pixel border is drawn over the outer edge and the gradient
            // fills the inside.
            panel.SetBounds(360, 120, 260, 140);
            panel.BGImage = new BGImageFiller { Image = Gradient(Color.LightYellow, Color.Orange) };
            panel.BorderColor = Color.SaddleBrown;
            panel.BorderWidth = 2;
            form.Controls.Add(panel);

            // Hover control strip over the window's top right.
            HoverCtrlDecorator decorator = new HoverCtrlDecorator(form);
            // Shown fires once the form is on screen with its final bounds, so the strip is placed
            // against real coordinates.
            form.Shown += delegate
            {
                decorator.Show();
                decorator.UpdateLocation();
            };

            int seconds;
            // Only the exact pair of arguments starts the timer. For example, "--close-after 5"
            // gives a 5000 ms interval; N must be at least 1 because Timer rejects an interval
            // below 1.
            if (args.Length == 2 && args[0] == "--close-after" && int.TryParse(args[1], out seconds))
            {
                Timer timer = new Timer { Interval = seconds * 1000 };
                // The timer is stopped first so the close runs only once.
                timer.Tick += delegate { timer.Stop(); form.Close(); };
                timer.Start();
            }

            // Shows the form and returns when it closes.
            Application.Run(form);
        }

        /// <summary>
        /// A vertical gradient bitmap for backgrounds and button states.
        /// </summary>
        static Bitmap Gradient(Color top, Color bottom, int width = 32, int height = 32)
        {
            // The caller owns the returned bitmap. The brush rectangle matches the bitmap size, so
            // the blend runs from top to bottom over the full height. Without arguments the size
            // is 32x32.
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, width, height), top, bottom, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, 0, 0, width, height);
            }
            return bitmap;
        }

        /// <summary>
        /// A 12x12 close cross, or a split bar, for the tab buttons.
        /// </summary>
        static Bitmap Glyph(Color color, bool split)
        {
            // 12x12 with a 2-pixel pen. The split glyph is a square outline from 1 to 11 with a
            // vertical bar at x 6; the close glyph is two diagonals, from (2,2) to (10,10) and
            // from (10,2) to (2,10).
            Bitmap bitmap = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color, 2))
            {
                if (split)
                {
                    g.DrawRectangle(pen, 1, 1, 10, 10);
                    g.DrawLine(pen, 6, 1, 6, 11);
                }
                else
                {
                    g.DrawLine(pen, 2, 2, 10, 10);
                    g.DrawLine(pen, 10, 2, 2, 10);
                }
            }
            return bitmap;
        }
    }
}
