/*
 * Exercises the Windows Forms controls by calling their protected OnXxx handlers and TabDesc's
 * non-public methods through reflection, as window messages would. Results are read from
 * properties and from pixels: DrawToBitmap renders a control, and Xs collects the columns whose
 * colour is close to a given colour. Tests that need real windows show a form at a fixed place and
 * dispose it in finally. Static state is shared across tests, so any test that changes it restores
 * it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velnetix.Ehc.Core;
using Velnetix.Ehc.Core.EhcAPI;
using Velnetix.Ehc.UI;
using Velnetix.Ehc.UI.Controls;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    /// <summary>
    /// The Windows Forms controls driven as a form would drive them (needs an X display).
    /// </summary>
    public class ControlsTests
    {
        #region helpers
        /// <summary>Calls a protected Control.OnXxx handler, as the window's messages would.</summary>
        static void Raise(Control c, string handler, EventArgs e) =>
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        /// <summary>
        /// Left button, one click, wheel delta 0.
        /// </summary>
        static MouseEventArgs Left(int x, int y) => new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);

        /// <summary>
        /// The method is looked up on TabDesc only, so the target must be a TabDesc.
        /// </summary>
        static object Call(object target, string method, params object[] args) =>
            typeof(TabDesc).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        /// <summary>
        /// Solid colour, 4x4 unless a size is given. Each call makes a new bitmap, so Assert.Same
        /// can tell the images apart.
        /// </summary>
        static Bitmap Fill(Color color, int width = 4, int height = 4)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
            return bitmap;
        }

        /// <summary>
        /// Renders the control as it paints itself, without needing it on screen.
        /// </summary>
        static Bitmap Paint(Control c)
        {
            Bitmap bitmap = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bitmap, new Rectangle(0, 0, c.Width, c.Height));
            return bitmap;
        }

        /// <summary>X of every pixel near the colour.</summary>
        static int[] Xs(Bitmap b, Color c) =>
            (from x in Enumerable.Range(0, b.Width) from y in Enumerable.Range(0, b.Height) let p = b.GetPixel(x, y)
             where Math.Abs(p.R - c.R) + Math.Abs(p.G - c.G) + Math.Abs(p.B - c.B) < 90 select x).ToArray();

        /// <summary>
        /// Each word gets the definition "def of " plus the word.
        /// </summary>
        static HW[] Words(params string[] words) => words.Select(w => new HW { V = w, DEF = "def of " + w }).ToArray();

        /// <summary>
        /// DoEvents processes the pending messages from Show, so the form has its handle and bounds
        /// before anything is asserted.
        /// </summary>
        static Form ShowForm(int x, int y)
        {
            Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(x, y), Size = new Size(400, 300) };
            form.Show();
            Application.DoEvents();
            return form;
        }
        #endregion

        #region AutoComplete
        [Fact]
        public void AutoComplete_BindsRowsSelectionFollowsMouseClickAndRebind()
        {
            ACVStyle style = ACVStyle.Empty;
            style.Padding = new Padding(1);
            style.Width = 300;
            style.BorderColor = Color.Red;
            style.BorderWidth = 2;
            style.ItemStyle.Height = 22;
            AutoComplete ac = new AutoComplete();
            ac.SetVisualStyle(style);
            // SetVisualStyle carries the width, border colour, border width and padding over onto
            // the control itself.
            Assert.Equal(new object[] { 300, Color.Red, 2, new Padding(1) }, new object[] { ac.Width, ac.BorderColor, ac.BorderWidth, ac.Padding });

            ac.BindData(Words("{#*app*$}le", "application", "apply"));
            // The rows are the children of the control's first child.
            AutoCompleteItem[] rows = ac.Controls[0].Controls.Cast<AutoCompleteItem>().ToArray();
            Assert.Equal(3, ac.Count);
            // Rows stack at the item height: 0, 22 and 44.
            Assert.Equal(new[] { 0, 22, 44 }, rows.Select(r => r.Top));
            // Three rows of 22 give 73 with this style; the single-row case further down gives 29.
            Assert.Equal(2 + 3 * 22 + 5, ac.Height);

            int changes = 0;
            ac.SelectedIndexChanged += delegate { changes++; };
            // Entering a row selects it and raises SelectedIndexChanged. SelectedText drops the
            // markup, so the result is "apple".
            Raise(rows[0], "OnMouseEnter", EventArgs.Empty);
            Assert.Equal(0, ac.SelectedIndex);
            Assert.Equal("apple", ac.SelectedText);
            Raise(rows[2], "OnMouseEnter", EventArgs.Empty);
            Assert.Equal("apply", ac.SelectedText);
            Assert.Equal(new[] { false, false, true }, rows.Select(r => r.IsSelected));
            // One change for each row entered.
            Assert.Equal(2, changes);

            object clicked = null;
            ac.Click += (s, e) => clicked = s;
            Raise(rows[2], "OnClick", EventArgs.Empty);
            // A click on a row comes out as the AutoComplete's own Click, with the AutoComplete as
            // sender.
            Assert.Same(ac, clicked);

            // Same count: the rows stay and take the new words, unselected.
            ac.BindData(Words("b", "c", "d"));
            Assert.Equal(rows, ac.Controls[0].Controls.Cast<AutoCompleteItem>());
            Assert.Equal(new[] { "b", "c", "d" }, rows.Select(r => r.Word));
            Assert.Equal(-1, ac.SelectedIndex);
            Assert.False(rows[2].IsSelected);

            // A different count: the old rows are removed and disposed, and the height shrinks to
            // 2 + 22 + 5.
            ac.BindData(Words("x"));
            Assert.Equal(2 + 22 + 5, ac.Height);
            Assert.DoesNotContain(rows[0], ac.Controls[0].Controls.Cast<Control>());
            Assert.All(rows, r => Assert.True(r.IsDisposed));
        }

        [Fact]
        public void AutoCompleteItem_PaintsHighlightWordAndFittedDefinitionInStyleColours()
        {
            ACItemVStyle style = ACItemVStyle.Empty;
            style.HlForeColor = Color.Red;
            style.WordForeColor = Color.Blue;
            style.DeForefColor = Color.Green;
            style.SelectedBackColor = Color.Black;
            // All colours are distinct, so Xs can tell the highlight, the rest of the word and the
            // definition apart.
            style.SelectedForeColor = Color.Yellow;
            AutoCompleteItem item = new AutoCompleteItem(style) { Size = new Size(260, 24) };
            item.ACItem = new HW { V = "{#*app*$}le", DEF = "n. the round fruit of a tree of the rose family" };

            Bitmap plain = Paint(item);
            int[] hl = Xs(plain, Color.Red), word = Xs(plain, Color.Blue), def = Xs(plain, Color.Green);
            // Unselected background is white.
            Assert.Equal(Color.White.ToArgb(), plain.GetPixel(1, 1).ToArgb());
            Assert.True(hl.Length > 10 && word.Length > 10 && def.Length > 10);
            // "app" then "le", then the definition shortened to end inside the right margin.
            Assert.True(hl.Max() < word.Min() && word.Max() < def.Min());
            // The definition's last ink falls between x 200 and the right edge minus Margin.Right
            // minus 1, so it is cut to fit and not left short.
            Assert.InRange(def.Max(), 200, 260 - item.Margin.Right - 1);

            item.IsSelected = true;
            Bitmap selected = Paint(item);
            Assert.Equal(Color.Black.ToArgb(), selected.GetPixel(1, 1).ToArgb());
            Assert.Empty(Xs(selected, Color.Red));
            // When selected, the background is black and all text is yellow; the highlight red is
            // not used at all.
            Assert.True(Xs(selected, Color.Yellow).Length > 30);
        }
        #endregion

        #region TabItem
        /// <summary>
        /// Shared 16x16 images, so tests can check by reference which one a button shows.
        /// </summary>
        static readonly Bitmap CloseImage = Fill(Color.Red, 16, 16), SplitImage = Fill(Color.Blue, 16, 16);

        static TabItem NewTab(VirtualTab tab, int width)
        {
            TabItemStyle style = TabItemStyle.Empty;
            style.CloseBtnStyle = new ImgBtnVStyle { NormalImage = CloseImage };
            style.SplitBtnStyle = new ImgBtnVStyle { NormalImage = SplitImage };
            // A 1x8 white background laid out 10 in from the left and 2 down.
            style.NormalBG = new BGImageFiller { Image = Fill(Color.White, 1, 8), BGLayout = new BGLayout { Left = 10, Top = 2 } };
            TabItem item = new TabItem(TabDesc.CreateTabDataFromEhcVirtualTab(tab), style, new ToolTip());
            item.Width = width;
            return item;
        }

        /// <summary>
        /// Compare tabs are built with BadRequest set.
        /// </summary>
        static CompareVirtualTab Compare(string left, string right) =>
            new CompareVirtualTab { BadRequest = true, LeftTab = new VirtualTab { CurrentQuery = left }, RightTab = new VirtualTab { CurrentQuery = right } };

        /// <summary>
        /// GetTitleString only needs a Graphics to measure text, so a 1x1 bitmap serves. The title
        /// rectangle starts at x 8 and is 27 high.
        /// </summary>
        static string TitleFor(TabItem tab, int width)
        {
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                return (string)Call(tab.TabDesc, "GetTitleString", g, (Font)tab.VisualStyle.NormalFont, new Rectangle(8, 0, width, 27));
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void TabItem_TitleFittedBeforeTheButton(bool compare, bool badRequest)
        {
            VirtualTab vt = compare ? Compare("internationalization", "localization")
                : new VirtualTab { CurrentQuery = "internationalization", BadRequest = badRequest };
            TabItem tab = NewTab(vt, 130);
            // BadRequest is carried from the virtual tab into TabDesc.
            Assert.Equal(badRequest, tab.TabDesc.BadRequest);

            // Width 130, button 16 and 8 from the right, background inset 10: the title runs from
            // x 18 to 106, over the background.
            Bitmap painted = Paint(tab);
            int[] ink = Xs(painted, Color.Black);
            Assert.Equal(Color.White.ToArgb(), painted.GetPixel(1, 1).ToArgb());
            Assert.True(ink.Length > 50);
            // Looser than the 18 to 106 traced above, because glyph edges do not sit exactly on
            // the layout bounds.
            Assert.InRange(ink.Min(), 18, 30);
            Assert.InRange(ink.Max(), 80, 105);
        }

        /// <summary>
        /// Cases: a long left beside a short right cuts only the left; two long sides cut both; two
        /// short sides stay whole, joined by " 对比 ".
        /// </summary>
        [Theory]
        [InlineData("internationalization", "b", @"^internationaliz\w*\.\.\. 对比 b$")]
        [InlineData("internationalization", "institutionalization", @"^inter\w*\.\.\. 对比 insti\w*\.\.\.$")]
        [InlineData("apple", "pear", @"^apple 对比 pear$")]
        public void CompareTitle_ShortensTheLongerSideFirst(string left, string right, string pattern)
        {
            // The tab is 200 wide, but the title gets 160.
            Assert.Matches(pattern, TitleFor(NewTab(Compare(left, right), 200), 160));
        }

        /// <summary>
        /// A normal tab that cannot close shows no button; a closable one does; a compare tab
        /// always shows its split button.
        /// </summary>
        [Theory]
        [InlineData(false, false, false)]
        [InlineData(false, true, true)]
        [InlineData(true, false, true)]
        public void TabItem_ButtonWhileHoveredAndCloseClicked(bool compare, bool closable, bool shown)
        {
            Form form = ShowForm(300, 300);
            try
            {
                TabItem tab = NewTab(compare ? Compare("a", "b") : new VirtualTab { CurrentQuery = "a" }, 130);
                tab.Canclose = closable;
                form.Controls.Add(tab);
                // Exactly one ImageButton child, used as either the close or the split button.
                ImageButton button = tab.Controls.OfType<ImageButton>().Single();
                int closes = 0;
                tab.CloseClicked += delegate { closes++; };

                Assert.False(button.Visible);
                Raise(tab, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(shown, button.Visible);
                // The image is set whether or not the button is shown.
                Assert.Same(compare ? SplitImage : CloseImage, button.Image);
                // Worked: x is 130 - 16 - 8 = 106, and y centres the 16-pixel image in the tab's
                // height.
                Assert.Equal(new Point(130 - 16 - 8, (tab.Height - 16) / 2), button.Location);

                button.PerformClick();
                Raise(tab, "OnDoubleClick", EventArgs.Empty);
                // With the button shown, its click and the double-click each count, giving 2; with
                // it hidden, only the double-click counts, giving 1.
                Assert.Equal(shown ? 2 : 1, closes);

                // The pointer is put off the tab before the leave is raised, as a real leave would
                // find it.
                Cursor.Position = new Point(5, 5);
                Raise(tab, "OnMouseLeave", EventArgs.Empty);
                Assert.False(button.Visible);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Cases: the query is trimmed and compared without case; "apples" does not match "apple";
        /// a compare tab matches either side, or both sides joined by " 对比 " in either order, but
        /// not a pair with a side it lacks.
        /// </summary>
        [Theory]
        [InlineData(false, " Apple ", true)]
        [InlineData(false, "apples", false)]
        [InlineData(true, "Pear", true)]
        [InlineData(true, "pear 对比 apple", true)]
        [InlineData(true, "apple 对比 plum", false)]
        public void TabDesc_ContainQuery(bool compare, string query, bool expected)
        {
            TabDesc desc = TabDesc.CreateTabDataFromEhcVirtualTab(compare ? Compare("apple", "pear") : new VirtualTab { CurrentQuery = "apple" });
            Assert.Equal(expected, Call(desc, "ContainQuery", query));
        }
        #endregion

        #region HoverCtrlDecorator
        [Fact]
        public void HoverCtrlDecorator_SitsOverTargetFollowsItPinsStylesAndHides()
        {
            Form target = ShowForm(200, 200);
            HoverCtrlDecorator deco = new HoverCtrlDecorator(target);
            try
            {
                deco.Show();
                Application.DoEvents();
                // The strip's right edge lines up with the target's right edge, and its bottom
                // sits FORM_MARGIN above the target's top.
                Action placed = () => Assert.Equal(new[] { target.DesktopBounds.Right, target.DesktopBounds.Top - HoverCtrlDecorator.FORM_MARGIN }, new[] { deco.Right, deco.Bottom });
                placed();
                // Checked again after a move and after a resize with no call in between, so the
                // strip follows the target on its own.
                target.Location = new Point(120, 150);
                placed();
                target.Width += 60;
                placed();

                Point o = deco.Location;
                // Contain takes in a strip REFINE_WIDTH wide to the left and the Bottom row
                // itself. One pixel past that strip, FORM_MARGIN below the bottom, and the Right
                // column are all outside.
                Assert.True(deco.Contain(new Point(o.X - 5, o.Y + 2)) && deco.Contain(new Point(o.X + 2, deco.Bottom)));
                Assert.False(deco.Contain(new Point(o.X - HoverCtrlDecorator.REFINE_WIDTH - 1, o.Y + 2)));
                Assert.False(deco.Contain(new Point(o.X + 2, deco.Bottom + HoverCtrlDecorator.FORM_MARGIN)));
                Assert.False(deco.Contain(new Point(deco.Right, o.Y + 2)));

                // The tooltip is a private field, so it is read by reflection.
                ToolTip tip = (ToolTip)typeof(HoverCtrlDecorator).GetField("tpMiniCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(deco);
                // Pinned shows the true set's normal image with tooltip "解除固定"; unpinned shows the
                // false set's with "点击固定".
                deco.SetPinButtonStatus(true);
                Assert.Same(deco.btnPin.TrueNormalImage, deco.btnPin.Image);
                Assert.Equal("解除固定", tip.GetToolTip(deco.btnPin));
                deco.SetPinButtonStatus(false);
                Assert.Same(deco.btnPin.FalseNormalImage, deco.btnPin.Image);
                Assert.Equal("点击固定", tip.GetToolTip(deco.btnPin));

                Func<Color, ImgBtnVStyle> btn = c => new ImgBtnVStyle { NormalImage = Fill(c) };
                HoverCtrlPanelStyle style = new HoverCtrlPanelStyle
                {
                    FormMargin = 4, ControlPanelWidth = 150, ControlPanelHeight = 30,
                    SearchBtnStyle = btn(Color.Red), CopyBtnStyle = btn(Color.Green), CloseBtnStyle = btn(Color.Blue),
                    PinBtnStyle = new ImgStatusBtnVStyle { TrueStyle = btn(Color.Black), FalseStyle = btn(Color.Gray) },
                    SearchBtnLocation = new Point(0, 1), CopyBtnLocation = new Point(30, 1), PinBtnLocation = new Point(60, 1), CloseBtnLocation = new Point(90, 1),
                };
                // Applying the style resizes the strip to ControlPanelWidth by ControlPanelHeight
                // and places it again with FormMargin 4, so its bottom sits 4 above the target.
                deco.SetVisualStyle(style);
                Assert.Equal(new Size(150, 30), deco.Size);
                placed();
                Assert.Equal(target.DesktopBounds.Top - 4, deco.Bottom);
                Assert.Equal(new[] { style.SearchBtnLocation, style.CopyBtnLocation, style.PinBtnLocation, style.CloseBtnLocation },
                    new[] { deco.btnSearch.Location, deco.btnCopy.Location, deco.btnPin.Location, deco.btnClose.Location });
                // The pin button shows its false set because it was unpinned just before.
                Assert.Equal(new Image[] { style.SearchBtnStyle.NormalImage, style.CopyBtnStyle.NormalImage, style.PinBtnStyle.FalseStyle.NormalImage, style.CloseBtnStyle.NormalImage },
                    new[] { deco.btnSearch.Image, deco.btnCopy.Image, deco.btnPin.Image, deco.btnClose.Image });

                target.Hide();
                // Hiding the target hides the strip.
                Assert.False(deco.Visible);
            }
            finally
            {
                // SetVisualStyle wrote 4 into the static FORM_MARGIN, so it is set back to 1 for
                // the tests that follow.
                HoverCtrlDecorator.FORM_MARGIN = 1;
                deco.Dispose();
                target.Dispose();
            }
        }
        #endregion

        #region Image buttons
        [Fact]
        public void ImageButton_ImageFollowsMouseAndEnabledAndClicksLikeAButton()
        {
            Bitmap normal = Fill(Color.Gray), hover = Fill(Color.White), down = Fill(Color.Black), inactive = Fill(Color.Silver);
            ImageButton button = new ImageButton(new ImgBtnVStyle { NormalImage = normal, HoverImage = hover, DownImage = down, InactiveImage = inactive });
            Assert.Same(normal, button.Image);
            Raise(button, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(hover, button.Image);
            Raise(button, "OnMouseDown", Left(2, 2));
            Assert.Same(down, button.Image);
            // Dragged off while pressed: still down; released there: normal.
            Raise(button, "OnMouseMove", Left(60, 60));
            Assert.Same(down, button.Image);
            // Released off the button, it returns to the normal image, not the hover image.
            Raise(button, "OnMouseUp", Left(60, 60));
            Assert.Same(normal, button.Image);
            Raise(button, "OnMouseEnter", EventArgs.Empty);
            button.Enabled = false;
            // Disabled shows the inactive image even while the pointer is over the button.
            Assert.Same(inactive, button.Image);
            button.InactiveImage = null;
            // With no inactive image, a disabled button falls back to the normal image.
            Assert.Same(normal, button.Image);

            Form form = ShowForm(10, 10);
            try
            {
                button.Enabled = true;
                button.DialogResult = DialogResult.OK;
                form.Controls.Add(button);
                int clicks = 0;
                button.Click += delegate { clicks++; };
                button.PerformClick();
                Assert.Equal(1, clicks);
                // PerformClick raises Click once and, because the button is on the form, passes
                // its DialogResult to the form.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ImageStatusBtn_SwitchesImageSetWithIsTrue()
        {
            // The true set has no down image, so pressing while IsTrue falls back to the true
            // normal image.
            Bitmap tn = Fill(Color.Black), th = Fill(Color.Blue), fn = Fill(Color.Gray), fh = Fill(Color.White), fd = Fill(Color.Red);
            ImageStatusBtn pin = new ImageStatusBtn();
            pin.SetVisualStyle(new ImgStatusBtnVStyle
            {
                TrueStyle = new ImgBtnVStyle { NormalImage = tn, HoverImage = th },
                FalseStyle = new ImgBtnVStyle { NormalImage = fn, HoverImage = fh, DownImage = fd },
            });
            Assert.Same(fn, pin.Image);
            pin.IsTrue = true;
            Assert.Same(tn, pin.Image);
            Raise(pin, "OnMouseEnter", EventArgs.Empty);
            Assert.Same(th, pin.Image);
            pin.IsTrue = false;
            // Switching sets keeps the hover status, so the false set's hover image appears.
            Assert.Same(fh, pin.Image);
            Raise(pin, "OnMouseDown", Left(1, 1));
            Assert.Same(fd, pin.Image);
            pin.IsTrue = true;
            // Still pressed, and the true set has no down image, so the true normal image is
            // shown.
            Assert.Same(tn, pin.Image);
        }
        #endregion

        #region EhcImagePanel
        [Fact]
        public void EhcImagePanel_PaintsBackgroundUnderTheBorder()
        {
            // A 40x30 panel with a 2-pixel red border.
            EhcImagePanel panel = new EhcImagePanel { Size = new Size(40, 30), BackColor = Color.White, BorderColor = Color.Red, BorderWidth = 2 };
            panel.BGImage = new BGImageFiller { Image = Fill(Color.Lime, 1, 8) };
            Bitmap b = Paint(panel);
            // The corners, the full 2-pixel edge and the far edge are all border red.
            foreach (Point p in new[] { new Point(0, 0), new Point(1, 1), new Point(20, 0), new Point(39, 29), new Point(38, 15) })
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(p.X, p.Y).ToArgb());
            // The inside, from 2 to 37 across and 2 to 27 down, shows the lime image.
            foreach (Point p in new[] { new Point(2, 2), new Point(20, 15), new Point(37, 27) })
                Assert.Equal(Color.Lime.ToArgb(), b.GetPixel(p.X, p.Y).ToArgb());

            panel.BorderWidth = 0;
            // With no border, the image reaches the corner pixel.
            Assert.Equal(Color.Lime.ToArgb(), Paint(panel).GetPixel(0, 0).ToArgb());
        }
        #endregion
    }
}
