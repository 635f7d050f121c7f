// Replaces Crownwood.DotNetMagic.Docking.DockingManager (the outside docking library's manager):
// plain stand-in over WinForms panels and tabs. Contents are shown in tab pages of zones docked to the
// sides of the managed container, or in a small floating form; they can be shown, hidden, moved between
// states, and their layout saved to and restored from XML. A middle click on a tab closes that content
// (ContentHiding is raised first and can cancel it). Auto-hide is only a flag here: contents stay pinned.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
    public class DockingManager
    {
        public delegate void ContentHidingHandler(Content c, CancelEventArgs cea);

        public event ContentHidingHandler ContentHiding;

        private readonly Control m_Container;
        private readonly Dictionary<Content, TabPage> m_Pages = new Dictionary<Content, TabPage>();

        /// <summary>
        /// The visual style argument is ignored in this stub; the library uses it to choose how
        /// docking windows are drawn.
        /// </summary>
        public DockingManager(Control container, VisualStyle vs)
        {
            m_Container = container;
            Contents = new ContentCollection(this);
        }

        public Icon FloatingTaskBarIcon { get; set; }
        public ContentCollection Contents { get; private set; }

        public WindowContent AddContentWithState(Content c, State newState)
        {
            if (!Contents.Contains(c))
                Contents.Add(c);
            Detach(c);
            WindowContent wc = new WindowContent(CreateZone(c, newState));
            wc.MouseUp += WindowContent_MouseUp;
            Attach(c, wc, wc.TabCount);
            return wc;
        }

        public void AddContentToZone(Content c, Zone z, int index)
        {
            if (!Contents.Contains(c))
                Contents.Add(c);
            Detach(c, z);
            z.Visible = true;
            if (z.FindForm() is Form f && f.TopLevel && !f.Visible)
                f.Show();
            Attach(c, z.WindowContent, Math.Min(index, z.WindowContent.TabCount));
        }

        public void ShowContent(Content c)
        {
            if (c.Visible)
                return;
            if (c.ParentWindowContent != null && !c.ParentWindowContent.IsDisposed)
                AddContentToZone(c, c.ParentWindowContent.ParentZone, c.ParentWindowContent.TabCount);
            else
                AddContentWithState(c, State.DockRight);
        }

        public void HideContent(Content c)
        {
            if (!c.Visible)
                return;
            WindowContent wc = c.ParentWindowContent;
            wc.TabPages.Remove(m_Pages[c]);
            c.Visible = false;
            if (wc.TabCount == 0)
                HideZone(wc.ParentZone);
        }

        public void ToggleContentAutoHide(Content c)
        {
            c.IsAutoHidden = !c.IsAutoHidden;
        }

        public byte[] SaveConfigToArray()
        {
            MemoryStream ms = new MemoryStream();
            using (XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                w.WriteStartElement("DockingConfig");
                foreach (Content c in Contents)
                {
                    w.WriteStartElement("Content");
                    w.WriteAttributeString("UniqueName", c.UniqueName ?? "");
                    w.WriteAttributeString("State", (c.ParentWindowContent != null ? c.ParentWindowContent.State : State.DockRight).ToString());
                    w.WriteAttributeString("Visible", c.Visible.ToString());
                    w.WriteAttributeString("AutoHidden", c.IsAutoHidden.ToString());
                    w.WriteAttributeString("Location", c.DisplayLocation.X + "," + c.DisplayLocation.Y);
                    w.WriteAttributeString("DisplaySize", c.DisplaySize.Width + "," + c.DisplaySize.Height);
                    w.WriteAttributeString("AutoHideSize", c.AutoHideSize.Width + "," + c.AutoHideSize.Height);
                    w.WriteAttributeString("FloatingSize", c.FloatingSize.Width + "," + c.FloatingSize.Height);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return ms.ToArray();
        }

        public void LoadConfigFromArray(byte[] buffer)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(buffer));
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Content"))
            {
                Content c = Contents.FindUniqueName(e.GetAttribute("UniqueName"));
                if (c == null)
                    continue;
                int[] loc = Pair(e.GetAttribute("Location"));
                c.DisplayLocation = new Point(loc[0], loc[1]);
                c.DisplaySize = ToSize(Pair(e.GetAttribute("DisplaySize")));
                c.AutoHideSize = ToSize(Pair(e.GetAttribute("AutoHideSize")));
                c.FloatingSize = ToSize(Pair(e.GetAttribute("FloatingSize")));
                c.IsAutoHidden = bool.Parse(e.GetAttribute("AutoHidden"));
                State state = (State)Enum.Parse(typeof(State), e.GetAttribute("State"));
                if (c.ParentWindowContent == null || c.ParentWindowContent.State != state)
                    AddContentWithState(c, state);
                if (bool.Parse(e.GetAttribute("Visible")))
                    ShowContent(c);
                else
                    HideContent(c);
            }
        }

        public void SaveConfigToFile(string filename)
        {
            File.WriteAllBytes(filename, SaveConfigToArray());
        }

        public void LoadConfigFromFile(string filename)
        {
            LoadConfigFromArray(File.ReadAllBytes(filename));
        }

        internal void Detach(Content c, Zone keep = null)
        {
            TabPage page;
            if (!m_Pages.TryGetValue(c, out page))
                return;
            m_Pages.Remove(c);
            page.Controls.Remove(c.Control);
            WindowContent wc = c.ParentWindowContent;
            if (wc.TabPages.Contains(page))
                wc.TabPages.Remove(page);
            page.Dispose();
            c.Visible = false;
            c.ParentWindowContent = null;
            if (wc.TabCount == 0 && !HasPages(wc) && wc.ParentZone != keep)
                DisposeZone(wc.ParentZone);
        }

        private bool HasPages(WindowContent wc)
        {
            foreach (Content c in m_Pages.Keys)
            {
                if (c.ParentWindowContent == wc)
                    return true;
            }
            return false;
        }

        private void Attach(Content c, WindowContent wc, int index)
        {
            TabPage page = new TabPage(c.Title ?? c.UniqueName ?? "");
            Control control = c.Control;
            if (control is Form form)
            {
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
            }
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            control.Show();
            wc.TabPages.Insert(index, page);
            wc.SelectedTab = page;
            m_Pages[c] = page;
            c.ParentWindowContent = wc;
            c.Visible = true;
        }

        private Zone CreateZone(Content c, State state)
        {
            Zone zone = new Zone(state);
            if (state == State.Floating)
            {
                Form floating = new Form();
                floating.Text = c.FullTitle ?? c.Title;
                floating.Icon = FloatingTaskBarIcon;
                floating.ShowInTaskbar = false;
                floating.StartPosition = FormStartPosition.Manual;
                floating.Location = c.DisplayLocation;
                floating.Size = c.FloatingSize;
                floating.Owner = m_Container.FindForm();
                zone.Dock = DockStyle.Fill;
                floating.Controls.Add(zone);
                floating.FormClosing += Floating_FormClosing;
                floating.Show();
            }
            else
            {
                switch (state)
                {
                    case State.DockTop: zone.Dock = DockStyle.Top; zone.Height = c.DisplaySize.Height; break;
                    case State.DockBottom: zone.Dock = DockStyle.Bottom; zone.Height = c.DisplaySize.Height; break;
                    case State.DockLeft: zone.Dock = DockStyle.Left; zone.Width = c.DisplaySize.Width; break;
                    default: zone.Dock = DockStyle.Right; zone.Width = c.DisplaySize.Width; break;
                }
                m_Container.Controls.Add(zone);
                zone.SendToBack();
            }
            return zone;
        }

        private void HideZone(Zone zone)
        {
            if (zone.Parent is Form floating && floating.TopLevel)
                floating.Hide();
            else
                zone.Visible = false;
        }

        private void DisposeZone(Zone zone)
        {
            if (zone.Parent is Form floating && floating.TopLevel)
            {
                floating.FormClosing -= Floating_FormClosing;
                floating.Dispose();
            }
            else
            {
                zone.Dispose();
            }
        }

        private void Floating_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            WindowContent wc = ((Zone)((Form)sender).Controls[0]).WindowContent;
            foreach (Content c in new List<Content>(m_Pages.Keys))
            {
                if (c.ParentWindowContent == wc && c.Visible)
                    UserHide(c);
            }
        }

        private void WindowContent_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Middle)
                return;
            WindowContent wc = (WindowContent)sender;
            for (int i = 0; i < wc.TabCount; i++)
            {
                if (!wc.GetTabRect(i).Contains(e.Location))
                    continue;
                foreach (KeyValuePair<Content, TabPage> pair in m_Pages)
                {
                    if (pair.Value == wc.TabPages[i])
                    {
                        UserHide(pair.Key);
                        return;
                    }
                }
            }
        }

        private void UserHide(Content c)
        {
            CancelEventArgs cea = new CancelEventArgs();
            ContentHiding?.Invoke(c, cea);
            if (!cea.Cancel)
                HideContent(c);
        }

        private static int[] Pair(string s)
        {
            string[] parts = s.Split(',');
            return new int[] { int.Parse(parts[0]), int.Parse(parts[1]) };
        }

        private static Size ToSize(int[] pair)
        {
            return new Size(pair[0], pair[1]);
        }
    }
}
