/*
 * Shows a captured terminal screen as green-on-black text in a read-only text box and lets the
 * user select a region and drag out a placeholder naming it by row, column and length.
 * ShowGreenScreen rebuilds the form's controls, fills the text box and sizes it from fixed
 * per-character pixel metrics. It then calls DisplayScreenElements, which lays disabled
 * TransparentBox overlays over the panel's window, table, table header and each field. Every
 * overlay sends its mouse events to the same handlers as the text box, and those handlers share
 * the selection index fields and the bDragging and bSelecting flags.
 */
namespace Meldator {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Xml;
    using Meldator.HelperClasses;

    using Newtonsoft.Json.Linq;


    /// <summary>
    /// Summary description for CGreenScreenForm.
    /// </summary>
    public class CGreenScreenForm : System.Windows.Forms.Form {
        #region Private variables
        private const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// Set only while the MouseDown handler is running DoDragDrop, so MouseMove shows a drag
        /// status instead of changing the selection.
        /// </summary>
        bool bDragging;
        /// <summary>
        /// Set when a press lands outside the current selection and cleared on MouseUp; while set,
        /// MouseMove grows the selection.
        /// </summary>
        bool bSelecting;

        /// <summary>
        /// Character index where the press began; the selection grows from here in either
        /// direction, which keeps m_nSelectionStart no greater than m_nSelectionEnd.
        /// </summary>
        int m_nSelectionOrigin;
        int m_nSelectionStart;
        int m_nSelectionEnd;
        /// <summary>
        /// Pixel height of one text line, measured once in the constructor; PointWithinSelection
        /// adds it so a one-line selection still has a hit area with height.
        /// </summary>
        int m_nLineHeight;

        CEnvConfiguration m_Configuration;

        private IContainer components;
        private TextBox textBox1;
        private StatusBar m_statusBar;
        private StatusBarPanel m_pnlStatus;

        #endregion

        #region Construction

        /// <summary>
        /// The line height is measured from the text box font after settings are restored.
        /// m_Configuration supplies IncludeWindowDimensionsInHash to DisplayScreenElements.
        /// </summary>
        public CGreenScreenForm(Form ParentForm) {
            InitializeComponent();

            CUtilityApi.CenterForm(this, ParentForm);
            RestoreFormSetting();

            m_nLineHeight = TextRenderer.MeasureText("X", this.textBox1.Font).Height;
            m_Configuration = new CEnvConfiguration(null);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.textBox1 = new TextBox();
            this.m_statusBar = new StatusBar();
            this.m_pnlStatus = new StatusBarPanel();
            ((ISupportInitialize)(this.m_pnlStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.AllowDrop = true;
            this.textBox1.BackColor = Color.Black;
            this.textBox1.BorderStyle = BorderStyle.FixedSingle;
            this.textBox1.Cursor = Cursors.IBeam;
            this.textBox1.Font = new Font("Courier New", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = Color.LimeGreen;
            this.textBox1.HideSelection = false;
            this.textBox1.Location = new Point(0, 0);
            this.textBox1.Margin = new Padding(0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(827, 406);
            this.textBox1.TabIndex = 3;
            this.textBox1.TabStop = false;
            this.textBox1.WordWrap = false;
            this.textBox1.DragDrop += new DragEventHandler(this.textBox1_DragDrop);
            this.textBox1.MouseDown += new MouseEventHandler(this.textBox1_MouseDown);
            this.textBox1.MouseMove += new MouseEventHandler(this.textBox1_MouseMove);
            this.textBox1.MouseUp += new MouseEventHandler(this.textBox1_MouseUp);
            // 
            // m_statusBar
            // 
            this.m_statusBar.Font = new Font("Tahoma", 9F);
            this.m_statusBar.Location = new Point(0, 550);
            this.m_statusBar.Margin = new Padding(0);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new StatusBarPanel[] { this.m_pnlStatus });
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new Size(921, 20);
            this.m_statusBar.SizingGrip = false;
            this.m_statusBar.TabIndex = 4;
            // 
            // m_pnlStatus
            // 
            this.m_pnlStatus.AutoSize = StatusBarPanelAutoSize.Contents;
            this.m_pnlStatus.Name = "m_pnlStatus";
            this.m_pnlStatus.Text = "Row 0, Column 0";
            this.m_pnlStatus.Width = 108;
            // 
            // CGreenScreenForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(921, 570);
            this.Controls.Add(this.m_statusBar);
            this.Controls.Add(this.textBox1);
            this.Name = "CGreenScreenForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Green Screen";
            this.FormClosing += new FormClosingEventHandler(this.CGreenScreenForm_FormClosing);
            this.Enter += new EventHandler(this.CGreenScreenForm_Enter);
            ((ISupportInitialize)(this.m_pnlStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Form Settings

        /// <summary>
        /// Writes the form placement under a fixed HKEY_CURRENT_USER key; RestoreFormSetting reads
        /// the same string, so the two keys must stay identical.
        /// </summary>
        private void SaveFormSetting() {
            string sKey = "HKEY_CURRENT_USER\\Software\\Esdi\\Presto\\greenscreenform";
            CUtilityApi.SaveFormSetting(this, sKey);
        }

        private void RestoreFormSetting() {
            string sKey = "HKEY_CURRENT_USER\\Software\\Esdi\\Presto\\greenscreenform";
            CUtilityApi.RestoreFormSetting(this, sKey, false);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Settings are saved on every close, but a close by the user is cancelled and the form
        /// only hidden, so the same instance can be shown again; other close reasons let it close.
        /// </summary>
        private void CGreenScreenForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            SaveFormSetting();
            if(e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                this.Hide();
            }
        }

        #endregion

        #region Display and Source Code methods
        /// <summary>
        /// ShowGreenScreen replaces textBox1 with a new instance, so a reference taken from here
        /// before that call no longer points at the displayed box.
        /// </summary>
        public TextBox TextBoxObject {
            get { return this.textBox1; }
        }

        /// <summary>
        /// Reports focus of the text box rather than the form itself.
        /// </summary>
        public bool Focused {
            get { return textBox1.Focused; }
        }

        /// <summary>
        /// Fixed cell size in pixels used for all sizing and overlay placement; it is not measured
        /// from the font, so a font change in InitializeComponent needs these changed too.
        /// </summary>
        private int m_nFontWidth = 10;
        private int m_nFontHeight = 18;

        /// <summary>
        /// Widths under 80 are raised to 80 on the caller's object; 80 gives 24 rows, any wider
        /// width 27. Example: width 132 gives a text box of 132*10+20 = 1340 by 27*18+12 = 498
        /// pixels.
        /// </summary>
        public void ShowGreenScreen(PanelOptions screenData) {
            int nHorizontalBorder = 20;
            int nVerticalBorder = 12;
            int nScreenHeight = 0;

            if (screenData.ScreenWidth < 80) {
                screenData.ScreenWidth = 80;
            }

            if (screenData.ScreenWidth == 80) {
                nScreenHeight = 24;
            }
            else {
                nScreenHeight = 27;
            }

            //We have to clear all controls, or else the controls on this form that we hide for panel windows get saved by the
            // layout manager and the layout system crashes.
            Font oldTextFont = textBox1.Font;
            Font oldStatusFont = m_statusBar.Font;
            // The controls are copied to an array first because disposing them while enumerating
            // Controls would change the collection during the loop.
            Control[] oldControls = new Control[Controls.Count];
            Controls.CopyTo(oldControls, 0);
            Controls.Clear();
            foreach (Control c in oldControls) {
                c.Dispose();
            }
            // InitializeComponent creates new fonts, so the old ones are disposed here rather than
            // left behind.
            oldTextFont.Dispose();
            oldStatusFont.Dispose();
            // InitializeComponent subscribes these handlers again; removing them first keeps each
            // one attached once.
            this.FormClosing -= new FormClosingEventHandler(this.CGreenScreenForm_FormClosing);
            this.Enter -= new EventHandler(this.CGreenScreenForm_Enter);
            // Recreates the text box and status bar; every overlay from a previous screen is gone
            // at this point.
            InitializeComponent();

            textBox1.Text = TextHelpers.AddLinesToRawScreen(screenData.ScreenWidth, screenData.RawScreen);

            //we need to adjust the size of the textbox so the user can see all the lines.
            int nWidthOfTextbox = (screenData.ScreenWidth * m_nFontWidth) + nHorizontalBorder;
            int nHeightOfTextbox = (nScreenHeight * m_nFontHeight) + nVerticalBorder;
            textBox1.Size = new Size(nWidthOfTextbox, nHeightOfTextbox);
            BackColor = SystemColors.Control;

            DisplayScreenElements(screenData);
        }

        /// <summary>
        /// Rows and columns are 1-based, so a cell's pixel position is ((col-1)*m_nFontWidth,
        /// (row-1)*m_nFontHeight). Called on its own, it adds overlays on top of any already
        /// present. Example: a window from column 5 to 24 is (24-5+1)*10+6 = 206 pixels wide at x =
        /// 40.
        /// </summary>
        public void DisplayScreenElements(PanelOptions screenData) {
            int nHorizontalBorder = 6;
            int nVerticalBorder = 4;

            string strTablekey = "";
            string strCustomizations = "";

            CPanelWindowSettings objWindow = null;
            CPanelTableSettings objTable = null;

            //Get the table and window settings for this screen.  
            CPrestoConv.Instance.GetPanelInfo(screenData.PageId, ref objWindow, ref objTable, ref strTablekey);
            strCustomizations = screenData.PageCustomizations;

            if (objWindow != null) {   //then there is an auto-window to highlight
                int nWindowWidth = (objWindow.endcol - objWindow.startcol + 1) * m_nFontWidth + nHorizontalBorder;
                int nWindowHeight = (objWindow.endrow - objWindow.startrow + 1) * m_nFontHeight + nVerticalBorder;

                TransparentBox tbWindow = new TransparentBox();
                tbWindow.Name = "WindowBox";
                tbWindow.DragDrop += new DragEventHandler(this.textBox1_DragDrop);
                tbWindow.MouseDown += new MouseEventHandler(textBox1_MouseDown);
                tbWindow.MouseMove += new MouseEventHandler(textBox1_MouseMove);
                tbWindow.MouseUp += new MouseEventHandler(textBox1_MouseUp);
                tbWindow.Parent = textBox1;
                tbWindow.Visible = true;
                tbWindow.Size = new Size(nWindowWidth, nWindowHeight);
                tbWindow.Location = new Point((objWindow.startcol - 1) * m_nFontWidth, (objWindow.startrow - 1) * m_nFontHeight);
                tbWindow.Enabled = false;
                // Adding to the form's Controls moves the box out of textBox1, so its location is
                // in form coordinates; these match the text box's because it sits at 0,0.
                this.Controls.Add(tbWindow);
                // Puts the overlay above the text box so it is drawn over the text.
                tbWindow.BringToFront();
            }

            if (objTable != null) {
                if (objTable.tablekey != null) {  //then there is an auto-table to highlight
                    // The table width runs from the first cell offset to endcol, with no border
                    // added.
                    int nTableWidth = (objTable.endcol - objTable.CellOffsets[0] + 1) * m_nFontWidth;
                    int nTableHeight = ((objTable.endrow - objTable.startrow + 1) * m_nFontHeight);
                    int startrow = objTable.startrow;
                    int startcol = objTable.CellOffsets[0];

                    // Table rows and columns are relative to the window. Example: window startrow
                    // 3 and table startrow 2 give screen row 4.
                    if (objWindow != null) {
                        startrow += (objWindow.startrow - 1);
                        startcol += (objWindow.startcol - 1);
                    }

                    // Header rows get their own box, and the table box loses their height.
                    if (objTable.header > 0) {
                        nTableHeight -= (objTable.header * m_nFontHeight);

                        TransparentBox tbHeader = new TransparentBox();
                        tbHeader.Name = "TableHeaderBox";
                        tbHeader.TabIndex = 0;
                        tbHeader.TabStop = false;
                        tbHeader.DragDrop += new DragEventHandler(this.textBox1_DragDrop);
                        tbHeader.MouseDown += new MouseEventHandler(textBox1_MouseDown);
                        tbHeader.MouseMove += new MouseEventHandler(textBox1_MouseMove);
                        tbHeader.MouseUp += new MouseEventHandler(textBox1_MouseUp);
                        tbHeader.Visible = true;
                        tbHeader.Size = new Size(nTableWidth, objTable.header * m_nFontHeight);
                        tbHeader.Location = new Point((startcol - 1) * m_nFontWidth, ((startrow - 1) * m_nFontHeight) + 2);
                        tbHeader.Parent = textBox1;
                        tbHeader.Enabled = false;
                        this.Controls.Add(tbHeader);
                        tbHeader.BringToFront();

                        // Moves the table box to start below the header rows.
                        startrow += objTable.header;   //for the table we don't want the header
                    }

                    TransparentBox tb = new TransparentBox();
                    tb.Name = "TableBox";
                    tb.DragDrop += new DragEventHandler(this.textBox1_DragDrop);
                    tb.MouseDown += new MouseEventHandler(textBox1_MouseDown);
                    tb.MouseMove += new MouseEventHandler(textBox1_MouseMove);
                    tb.MouseUp += new MouseEventHandler(textBox1_MouseUp);
                    tb.Visible = true;
                    tb.Size = new Size(nTableWidth, nTableHeight);
                    tb.Location = new Point((startcol - 1) * m_nFontWidth, (startrow - 1) * m_nFontHeight);
                    tb.Parent = textBox1;
                    tb.Enabled = false;
                    this.Controls.Add(tb);
                    tb.BringToFront();
                }
            }

            bool bCustomizedFields = false;
            //now we highlight the fields.
            //Need to account for window offset unless we are using screen size fields.
            if (objWindow != null && m_Configuration.IncludeWindowDimensionsInHash) {
                XmlNode ndAutoWindowSetting = null;
                if (strCustomizations != String.Empty) {
                    //we load the xml customization into an xml doc so we can run xpath against 
                    //it to look for parm specific for this call.
                    XmlDocument doc = new XmlDocument();
                    // A malformed customization string throws out of this method.
                    doc.LoadXml(strCustomizations);
                    ndAutoWindowSetting = doc.SelectSingleNode("/paneloptions/autowindows");
                }

                if (ndAutoWindowSetting != null && ndAutoWindowSetting.InnerXml == "Custom") {
                    bCustomizedFields = true;
                }

                if (!bCustomizedFields) {
                    if (strTablekey.Length >= 7) {
                        //We remove the screen hash assuming that it was included. If it is not there we wind up with an incorrect 
                        //row/col for the field.  We include the old hash for backward-compatibility.
                        strTablekey = strTablekey.Substring(7);
                    }
                }
            }

            // The key is a run of 9-digit groups, three digits each for row, start column and
            // length, with one character between groups. Example: "005010020" with a window at row
            // 3, column 5 gives row 8, column 15, length 20.
            while (strTablekey.Length >= 9) {
                int nRow = 0;
                int nStartCol = 0;
                int nFieldLength = 0;
                try {
                    nRow = Convert.ToInt32(strTablekey.Substring(0, 3));
                    nStartCol = Convert.ToInt32(strTablekey.Substring(3, 3));
                    nFieldLength = Convert.ToInt32(strTablekey.Substring(6, 3));

                    // For customized fields the positions are taken as screen positions and get no
                    // window offset.
                    if (objWindow != null && !bCustomizedFields) {
                        //we compensate for locations being relative to the window's 0,0 if bCustomizedFields is false
                        nRow += objWindow.startrow;
                        nStartCol += objWindow.startcol;
                    }

                    // Clips a field that runs past the right edge. Example: width 80, column 70,
                    // length 20 gives 80-70+1 = 11, covering columns 70 to 80.
                    if ((nStartCol + nFieldLength) >= screenData.ScreenWidth) {
                        nFieldLength = screenData.ScreenWidth - nStartCol + 1;
                    }
                }
                catch (Exception) {
                }

                TransparentBox tbNew = new TransparentBox();
                // The 4 and 2 pixel offsets nudge the box onto the text inside the text box
                // border; the height is one pixel short of a line so boxes on adjacent rows do not
                // touch.
                tbNew.Location = new Point(((nStartCol - 1) * m_nFontWidth) + 4, ((nRow - 1) * m_nFontHeight) + 2);
                tbNew.Size = new Size(nFieldLength * m_nFontWidth, m_nFontHeight - 1);
                tbNew.Name = "Field";
                tbNew.Visible = true;
                tbNew.DragDrop += new DragEventHandler(this.textBox1_DragDrop);
                tbNew.MouseDown += new MouseEventHandler(textBox1_MouseDown);
                tbNew.MouseMove += new MouseEventHandler(textBox1_MouseMove);
                tbNew.MouseUp += new MouseEventHandler(textBox1_MouseUp);
                tbNew.Parent = textBox1;
                tbNew.Enabled = false;

                if (!this.Controls.Contains(tbNew)) {
                    this.Controls.Add(tbNew);
                    tbNew.BringToFront();
                }

                // Skips the group and its following separator; a key of exactly 9 characters ends
                // the loop.
                if (strTablekey.Length >= 10) {  //then we are going to reset to the remaining tablekey
                    strTablekey = strTablekey.Substring(10);
                }
                else {
                    strTablekey = "";
                }
            }
        }


        /// <summary>
        /// Only replaces the text; no sizing or overlays are applied.
        /// </summary>
        public void ShowOAScreen(int nScreenWidth, string sText) {
            textBox1.Text = sText;
        }
        #endregion

        #region Copy and Select All methods

        /// <summary>
        /// The clipboard is left alone when nothing is selected.
        /// </summary>
        public void Copy() {
            string sSelection = textBox1.SelectedText;
            if(sSelection != "")
                Clipboard.SetDataObject(sSelection);
        }

        public void SelectAll() {
            textBox1.SelectAll();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// RebuildTransparentControls runs first so the overlays redraw over the text box. A left
        /// press inside the stored selection starts a drag; anywhere else starts a new selection at
        /// the pressed character.
        /// </summary>
        private async void textBox1_MouseDown(object sender, MouseEventArgs e) {
            RebuildTransparentControls();
            if(e.Button == MouseButtons.Left) {
                Point ptClicked = new Point();
                ptClicked.X = e.X;
                ptClicked.Y = e.Y;

                //For some reason, our GreenScreenTransparentBox is not being hit by the mouse events.
                //Instead, textbox1_MouseDown is being called and our GreenScreenTransparentBox* is the
                //sender. This is why we have to add up the bounds of our transparent box.
                if (sender.GetType() == typeof(TransparentBox)) {
                    // Overlay events arrive with the overlay as sender and coordinates local to
                    // it, so its location is added to get text box coordinates.
                    ptClicked.X += ((Control)sender).Bounds.Location.X;
                    ptClicked.Y += ((Control)sender).Bounds.Location.Y;
                }

                int i = textBox1.GetCharIndexFromPosition(ptClicked);

                if(PointWithinSelection(ptClicked)) {
                    // Restores the stored range, since the press may have changed the text box's
                    // own selection.
                    textBox1.Select(m_nSelectionStart, m_nSelectionEnd - m_nSelectionStart);
                    bDragging = true;

                    int nIndex = textBox1.SelectionStart;
                    int nLine = textBox1.GetLineFromCharIndex(nIndex);
                    int nLineStart = textBox1.GetFirstCharIndexFromLine(nLine);
                    int nColumn = nIndex - nLineStart;

                    var clipboardText = new StringBuilder();
                    object[] args = new object[3] { nLine + 1, nColumn + 1, textBox1.SelectedText.Length };
                    var result = await CPrestoWebBrowser.InvokePrestoScript("GetScreenPlaceholder", args);
                    if (result != null) {
                        clipboardText.AppendFormat(result.ToString(), Array.Empty<object>());
                    }
                    else {
                        clipboardText.AppendFormat("<%=screen({0},{1},{2})%>", nLine + 1, nColumn + 1, textBox1.SelectedText.Length);
                    }

                    // DoDragDrop returns only when the drag ends, after which bDragging is
                    // cleared.
                    textBox1.DoDragDrop(clipboardText.ToString(), DragDropEffects.Copy | DragDropEffects.Move);

                    bDragging = false;
                }
                else {
                    m_nSelectionOrigin = i;
                    m_nSelectionStart = i;
                    m_nSelectionEnd = i;
                    bSelecting = true;
                }
            }
        }

        /// <summary>
        /// The status panel always shows the 1-based row and column under the mouse, except during
        /// a drag.
        /// </summary>
        private void textBox1_MouseMove(object sender, MouseEventArgs e) {
            if(bDragging) {
                m_pnlStatus.Text = "Dragging Selection...";
                return;
            }

            Point ptMouse = new Point();
            ptMouse.X = e.X;
            ptMouse.Y = e.Y;

            //For some reason, our GreenScreenTransparentBox is not being hit by the mouse events.
            //Instead, textbox1_MouseDown is being called and our GreenScreenTransparentBox* is the
            //sender. This is why we have to add up the bounds of our transparent box.
            if (sender.GetType() == typeof(TransparentBox)) {
                ptMouse.X = ptMouse.X + ((Control)sender).Bounds.Location.X;
                ptMouse.Y = ptMouse.Y + ((Control)sender).Bounds.Location.Y;
            }

            int i = textBox1.GetCharIndexFromPosition(ptMouse);
            int iLine = textBox1.GetLineFromCharIndex(i);
            int iLineStart = textBox1.GetFirstCharIndexFromLine(iLine);
            int iColumn = i - iLineStart;
            m_pnlStatus.Text = string.Format("Row {0}, Column {1}", iLine + 1, iColumn + 1);

            // When not selecting, the hand cursor marks that the selection under the mouse can be
            // dragged.
            if(!bSelecting) {
                if(PointWithinSelection(ptMouse))
                    textBox1.Cursor = Cursors.Hand;
                else
                    textBox1.Cursor = Cursors.IBeam;
            }
            else {
                // The selection is ordered around the origin. Example: origin 100 and mouse at 90
                // give start 90, end 100.
                if(i != m_nSelectionOrigin) {
                    if(i < m_nSelectionOrigin) {
                        m_nSelectionStart = i;
                        m_nSelectionEnd = m_nSelectionOrigin;
                    }
                    else {
                        m_nSelectionStart = m_nSelectionOrigin;
                        m_nSelectionEnd = i;
                    }
                    textBox1.Select(m_nSelectionStart, m_nSelectionEnd - m_nSelectionStart);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// The selection indexes are kept after release, so the next press inside them starts a
        /// drag.
        /// </summary>
        private void textBox1_MouseUp(object sender, MouseEventArgs e) {

            RebuildTransparentControls();
            if(bSelecting)
                bSelecting = false;
        }

        /// <summary>
        /// Invalidates the text box and then every overlay so the overlays repaint over freshly
        /// drawn text; overlays are direct children of the form, which is why the form's Controls
        /// are scanned.
        /// </summary>
        private void RebuildTransparentControls() {
            this.SuspendLayout();

            // Loop throught the controls collection invalidating the transparentboxes
            textBox1.Invalidate();
            foreach (Control c in Controls) {
                if(c.GetType() == typeof(TransparentBox) )
                    c.Invalidate();
            }
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Utility

        /// <summary>
        /// Builds a rectangle from the pixel position of the start character to that of the end
        /// character, one line tall plus the vertical distance between them. Example: start at
        /// (40,18), end at (120,18) and a line height of 18 give an 80 by 18 area.
        /// </summary>
        private bool PointWithinSelection(Point TestPoint) {
            Point startPtr = new Point();

            startPtr = textBox1.GetPositionFromCharIndex(m_nSelectionStart);
            Point endPtr = textBox1.GetPositionFromCharIndex(m_nSelectionEnd);

            int nHeight = (endPtr.Y - startPtr.Y) + m_nLineHeight;
            int nWidth = endPtr.X - startPtr.X;
            Size regionSize = new Size(nWidth, nHeight);
            Rectangle region = new Rectangle(startPtr, regionSize);
            if(region.Contains(TestPoint))
                return true;
            else
                return false;
        }

        #endregion
        /// <summary>
        /// Entering the form clears any selection in the text box and puts the caret at the start.
        /// </summary>
        private void CGreenScreenForm_Enter(object sender, EventArgs e) {
            textBox1.Select(0, 0);

        }

        private void textBox1_DragDrop(object sender, DragEventArgs e) {
        }
    }
}
