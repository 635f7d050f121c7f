using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// A PropertyGrid that exposes the labels of its description area, an image behind that area,
    /// the width of its name column, and can size the name column to the longest property name.
    /// The grid's own inner parts are reached by their field names, which differ between the
    /// .NET Framework ("gridView", "doccomment") and Mono ("property_grid_view", "help_panel").
    /// </summary>
    public class PropertyGridEx : PropertyGrid
    {
        private const BindingFlags INNER = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private Label m_DocCommentTitle;
        private Label m_DocCommentDescription;
        private Image m_DocCommentImage;
        private bool m_bAutoSizeProperties;

        public PropertyGridEx()
        {
            Control DocComment = GetInnerField(this, "doccomment", "help_panel") as Control;

            // The Framework keeps the labels in the description control, Mono in the grid itself.
            m_DocCommentTitle = (GetInnerField(DocComment, "m_labelTitle") ?? GetInnerField(this, "help_title_label")) as Label ?? new Label();
            m_DocCommentDescription = (GetInnerField(DocComment, "m_labelDesc") ?? GetInnerField(this, "help_description_label")) as Label ?? new Label();
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Label DocCommentTitle
        {
            get { return m_DocCommentTitle; }
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Label DocCommentDescription
        {
            get { return m_DocCommentDescription; }
        }

        /// <summary>
        /// Drawn behind the description area, at its top left.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        public Image DocCommentImage
        {
            get { return m_DocCommentImage; }
            set
            {
                m_DocCommentImage = value;
                Control DocComment = GetInnerField(this, "doccomment", "help_panel") as Control;
                if (DocComment != null)
                {
                    DocComment.BackgroundImage = value;
                    DocComment.BackgroundImageLayout = ImageLayout.None;
                }
            }
        }

        /// <summary>
        /// When set, the name column is sized to the longest property name each time the selected
        /// object changes or the grid is resized.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool AutoSizeProperties
        {
            get { return m_bAutoSizeProperties; }
            set
            {
                m_bAutoSizeProperties = value;
                if (value)
                {
                    AutoSizeLabelColumn();
                }
            }
        }

        /// <summary>
        /// Width in pixels of the property name column.
        /// </summary>
        public int GetInternalLabelWidth()
        {
            object GridView = GetGridView();
            if (GridView != null)
            {
                PropertyInfo LabelWidth = GridView.GetType().GetProperty("InternalLabelWidth", INNER);
                if (LabelWidth != null)
                {
                    return (int)LabelWidth.GetValue(GridView, null);
                }
                PropertyInfo SplitterLocation = GridView.GetType().GetProperty("SplitterLocation", INNER);
                if (SplitterLocation != null)
                {
                    return Convert.ToInt32(SplitterLocation.GetValue(GridView, null));
                }
            }
            return Width / 2;
        }

        /// <summary>
        /// Moves the line between the name and value columns to nX pixels from the left.
        /// </summary>
        public void MoveSplitterTo(int nX)
        {
            object GridView = GetGridView();
            if (GridView == null)
            {
                return;
            }

            MethodInfo MoveSplitter = GridView.GetType().GetMethod("MoveSplitterTo", INNER, null, new Type[] { typeof(int) }, null);
            if (MoveSplitter != null)
            {
                MoveSplitter.Invoke(GridView, new object[] { nX });
                return;
            }

            // Mono places the splitter by a fraction of the grid width.
            PropertyInfo SplitterPercent = GridView.GetType().GetProperty("SplitterPercent", INNER);
            Control GridViewControl = GridView as Control;
            if (SplitterPercent != null && SplitterPercent.CanWrite && GridViewControl != null && GridViewControl.Width > 0)
            {
                double dPercent = Math.Max(0.0, Math.Min(1.0, (double)nX / GridViewControl.Width));
                SplitterPercent.SetValue(GridView, Convert.ChangeType(dPercent, SplitterPercent.PropertyType), null);
                GridViewControl.Invalidate();
            }
        }

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            base.OnSelectedObjectsChanged(e);
            if (m_bAutoSizeProperties)
            {
                AutoSizeLabelColumn();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_bAutoSizeProperties)
            {
                AutoSizeLabelColumn();
            }
        }

        private void AutoSizeLabelColumn()
        {
            GridItem Root = SelectedGridItem;
            while (Root != null && Root.Parent != null)
            {
                Root = Root.Parent;
            }
            if (Root == null)
            {
                return;
            }

            int nWidest = MeasureLabels(Root, 0);
            if (nWidest <= 0)
            {
                return;
            }

            // Room for the expand glyph and a little space; the value column keeps at least a third.
            int nWidth = Math.Min(nWidest + 24, Width * 2 / 3);
            MoveSplitterTo(nWidth);
        }

        private int MeasureLabels(GridItem Parent, int nDepth)
        {
            int nWidest = 0;
            foreach (GridItem Item in Parent.GridItems)
            {
                if (Item.GridItemType == GridItemType.Property && Item.Label != null)
                {
                    nWidest = Math.Max(nWidest, TextRenderer.MeasureText(Item.Label, Font).Width + nDepth * 10);
                }
                if (Item.Expanded || Item.GridItemType == GridItemType.Category)
                {
                    nWidest = Math.Max(nWidest, MeasureLabels(Item, nDepth + 1));
                }
            }
            return nWidest;
        }

        private object GetGridView()
        {
            return GetInnerField(this, "gridView", "property_grid_view");
        }

        private static object GetInnerField(object Owner, params string[] sNames)
        {
            if (Owner == null)
            {
                return null;
            }

            for (Type OwnerType = Owner.GetType(); OwnerType != null; OwnerType = OwnerType.BaseType)
            {
                foreach (string sName in sNames)
                {
                    FieldInfo Field = OwnerType.GetField(sName, INNER | BindingFlags.DeclaredOnly);
                    if (Field != null)
                    {
                        return Field.GetValue(Owner);
                    }
                }
            }
            return null;
        }
    }
}
