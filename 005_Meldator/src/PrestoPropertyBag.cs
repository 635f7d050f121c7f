/*
 * Supplies property-grid editing helpers. PrestoComboBoxControl builds a checkable list from the
 * property spec's default value, given as "text:tag" pairs separated by ';'. It checks entries
 * whose tag appears in the current ';'-separated value and rebuilds that value whenever a check
 * changes, so GetValue returns it. SkinEditorFontFamily offers a fixed drop-down of font families
 * read from an XML file and cached in a static list. CSkinEditorImage holds an image path but
 * shows only its file-name part. CSkinEditorImageEditor opens a modal file dialog and wraps the
 * chosen path in a new CSkinEditorImage.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Meldator.HelperClasses;
using System.Drawing;
#endregion

namespace Meldator
{
	/// <summary>
	/// Drop-down control listing checkable values for a string property
	/// </summary>
    public class PrestoComboBoxControl : UserControl
	{
		#region Private Members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ListView listViewItems;
		/// <summary>
		/// Current value as tags joined by ';'. SetData sets it and BuildValue rewrites it after
		/// each check change.
		/// </summary>
		private string m_sValue = string.Empty;

		#endregion

		#region Private Methods
		/// <summary>
		/// Constructor
		/// </summary>
		public PrestoComboBoxControl( )
		{
			this.InitializeComponent( );
		}
		/// <summary>
		/// Makes the final output generaed through values selected
		/// </summary>
		private void BuildValue( )
		{
			m_sValue = string.Empty;
			// The flag puts ';' only between tags: checked items tagged "a" and "c" give "a;c",
			// and no checked items give an empty string.
			bool bNoSeperator = true;
			foreach ( ListViewItem item in listViewItems.CheckedItems )
			{
				if ( !bNoSeperator )
					m_sValue += ";";

				m_sValue += item.Tag as string;
				bNoSeperator = false;
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Gets the data added in the component
		/// </summary>
		/// <returns></returns>
		public string GetValue( )
		{
			return m_sValue;
		}

		/// <summary>
		/// Synchronise column width with owner
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewItems_SizeChanged( object sender, EventArgs e )
		{
			// The header is hidden, so the single column is kept as wide as the list to give item
			// text the full row.
			listViewItems.Columns[ 0 ].Width = listViewItems.Width;
			this.listViewItems.Invalidate( );
			this.Invalidate( );
		}

		/// <summary>
		/// Called to build the data to be added in list view
		/// </summary>
		/// <param name="selected"></param>
		public void SetData( ITypeDescriptorContext context, IWindowsFormsEditorService editorService, Object selected )
		{
			// The selected object must be a CPrestoString. A null value leaves the list empty of
			// preselected tags, so nothing starts checked.
			m_sValue = ( selected as CPrestoString ).Value;
			listViewItems.Items.Clear( );
			PropertyBag.PropertySpecDescriptor item = context.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
			List<string> selectedValues = new List<string>( );
			if ( m_sValue != null )
				selectedValues.AddRange( m_sValue.Split( ';' ) );

			// The spec's default value holds the choices: "Red:r;Blue:b" gives items "Red" and
			// "Blue" tagged "r" and "b". Pairs without exactly one ':' are skipped.
			string[] sValues = ( item.GetItem( ).DefaultValue as string ).Split( ';' );
			foreach ( string sPair in sValues )
			{
				string[] values = sPair.Split( ':' );
				if ( values.Length == 2 )
				{
					ListViewItem itemTmp = new ListViewItem( );
					itemTmp.Text = values[ 0 ];
					itemTmp.Tag = values[ 1 ];
					if ( selectedValues.Contains( itemTmp.Tag as string ) )
					{
						itemTmp.Checked = true;
					}
					listViewItems.Items.Add( itemTmp );
				}
			}
			// Because of the break, only the first selected item, if any, is scrolled into view.
			foreach ( ListViewItem item2 in listViewItems.SelectedItems )
			{
				item2.Selected = true;
				item2.EnsureVisible( );
				break;
			}

			// The control only shrinks to fit its items and never grows. For example, five rows of
			// 17 pixels total 85, which is below 150, so both the list and the control become 85
			// high.
			int nHeight = listViewItems.Height;
			int nTotalItemHeight = 0;

			foreach ( ListViewItem listItem in listViewItems.Items )
			{
				if ( listItem != null )
				{
					nTotalItemHeight += listItem.Bounds.Height;
				}
			}
			if( nTotalItemHeight > 0 && nTotalItemHeight < nHeight )
			{
				listViewItems.Height = nTotalItemHeight;
				this.Height = nTotalItemHeight;
			}
		}

		/// <summary>
		/// Called in case of any change in checked value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewItems_ItemChecked( object sender, ItemCheckedEventArgs e )
		{
			BuildValue( );
		}

		/// <summary>
		/// Called in the case of mouse click on list view item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewItems_MouseClick( object sender, MouseEventArgs e )
		{
			// The first 20 pixels of each row are excluded, so a click there is not toggled here.
			// Toggling Checked raises ItemChecked, which rebuilds the value.
			Point p = e.Location;
			foreach ( ListViewItem item in listViewItems.Items )
			{
				Rectangle itemRect = item.Bounds;
				itemRect.X += 20;
				itemRect.Width -= 20;
				if ( itemRect.Contains( p ) )
				{
					item.Checked = !item.Checked;
					break;
				}
			}
		}
		#endregion

		#region Windows Forms Designer generated code
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( this.components != null ) )
			{
				this.components.Dispose( );
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The two designer items are placeholders, removed when SetData clears Items.
		/// </summary>
		private void InitializeComponent( )
		{
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem( "Item1" );
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem( "Item2" );
			this.listViewItems = new System.Windows.Forms.ListView( );
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader( );
			this.SuspendLayout( );
			// 
			// listViewItems
			// 
			this.listViewItems.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.listViewItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewItems.CheckBoxes = true;
			this.listViewItems.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
			this.listViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewItems.FullRowSelect = true;
			this.listViewItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			listViewItem1.StateImageIndex = 0;
			listViewItem2.StateImageIndex = 0;
			this.listViewItems.Items.AddRange( new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2} );
			this.listViewItems.Location = new System.Drawing.Point( 0, 0 );
			this.listViewItems.MultiSelect = false;
			this.listViewItems.Name = "listViewItems";
			this.listViewItems.ShowGroups = false;
			this.listViewItems.Size = new System.Drawing.Size( 150, 150 );
			this.listViewItems.TabIndex = 0;
			this.listViewItems.UseCompatibleStateImageBehavior = false;
			this.listViewItems.View = System.Windows.Forms.View.Details;
			this.listViewItems.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler( this.listViewItems_ItemChecked );
			this.listViewItems.SizeChanged += new EventHandler( this.listViewItems_SizeChanged );
			this.listViewItems.MouseClick += new System.Windows.Forms.MouseEventHandler( this.listViewItems_MouseClick );
			// 
			// PrestoComboBoxControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.listViewItems );
			this.Name = "PrestoComboBoxControl";
			this.ResumeLayout( false );
		}
		#endregion
    }

    #region Font Family Editor
    /// <summary>
    /// Summary description for SkinEditorFontFamily.
    /// </summary>
    class SkinEditorFontFamily : StringConverter
    {
        /// <summary>
        /// Static cache shared by all instances and filled on first use.
        /// </summary>
        static List<string> m_FontFamiliesList = new List<string>( );
        public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
        {
            return true;
        }

        /// <summary>
        /// Returning true makes the grid accept only values from the list.
        /// </summary>
        public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
        {
            LoadFontFamilies( );
            return new StandardValuesCollection( m_FontFamiliesList );
        }

        private void LoadFontFamilies( )
        {
            // Loading happens only while the list is empty. If the file yields no names, it is
            // read again on every call.
            if ( m_FontFamiliesList.Count > 0 )
                return;
            // get file path
            XmlFileLoader loader = new XmlFileLoader( "Visual Editor" );
            XmlDocument document = loader.GetXmlFromFile( "elementBase.xml" );
            // The alttypes attribute is split on ';', each entry is trimmed and blanks are
            // dropped. For example, "Arial; Verdana;" gives Arial and Verdana.
            string sFontFamiliesNode =
                document.SelectSingleNode( "//category[@id='font']/attr[@name='font-family']/@alttypes" ).Value;
            string[] sFontFamilies = sFontFamiliesNode.Split( new char[] { ';' } );
            foreach ( string sFontFamily in sFontFamilies )
            {
                string sTempFontFamily = sFontFamily.Trim( );
                if ( sTempFontFamily.Length > 0 )
                    m_FontFamiliesList.Add( sTempFontFamily );
            }

        }
    }

    #endregion

    #region Image Editor
    /// <summary>
    /// Image value shown in the property grid.
    /// </summary>
    [TypeConverter( typeof( CSkinEditorImageConverter ) )]
    class CSkinEditorImage : IGridProperty
    {
        #region Constructor
        private string m_sImagePath;

        public string ImagePath
        {
            get { return m_sImagePath; }
            set { m_sImagePath = value; }
        }


        /// <summary>
        /// Returns the text after the last '/' or '\'. For example, "img/logo.png" gives
        /// "logo.png". A separator only at index 0 leaves the path unchanged.
        /// </summary>
        public string ImageFile
        {
            get
            {
                if ( m_sImagePath.Length == 0 )
                {
                    return m_sImagePath;
                }
                else
                {
                    string sTempString = m_sImagePath;
                    int temp = sTempString.LastIndexOfAny( new char[] { '/', '\\' } );
                    if ( temp > 0 )
                        sTempString = sTempString.Substring( temp + 1 );
                    return sTempString;
                }
            }
        }
        public CSkinEditorImage( )
        {
            m_sImagePath = string.Empty;
        }

        public CSkinEditorImage( string sPath )
        {
            m_sImagePath = sPath;
        }
        #endregion

        #region IGridProperty Methods
        /// <summary>
        /// Only CPrestoImage values are shortened, and the file name is also written back into
        /// EventArg.Value. A value with no separator past index 0, such as "logo.png", yields an
        /// empty string. Other value types yield an empty string as well.
        /// </summary>
        public string GetPropertyValue( PropertySpecEventArgs EventArg )
        {
            string sGridText = string.Empty;
            if ( EventArg.Value is CPrestoImage )
            {
                sGridText = EventArg.Value.ToString( );
                if ( sGridText == string.Empty )
                {
                    return sGridText;
                }
                int temp = sGridText.LastIndexOfAny( new char[] { '/', '\\' } );
                if ( temp > 0 )
                {
                    sGridText = sGridText.Substring( temp + 1 );
                    EventArg.Value = sGridText;
                }
                else
                {
                    return string.Empty;
                }
            }
            return sGridText;
        }
        #endregion

        /// <summary>
        /// The grid shows just the file name rather than the full path.
        /// </summary>
        public override string ToString( )
        {
            return this.ImageFile;
        }
    }
    /// <summary>
    /// Description of SkinEditorImageEditor.
    /// </summary>
    public class CSkinEditorImageEditor : UITypeEditor
    {
        /// <summary>
        /// Only PNG files are offered in the dialog.
        /// </summary>
        private string m_sCustomFilter = "Image files(*.png)|*.png";
        #region Public Properties
        private string CustomFilter
        {
            get { return m_sCustomFilter; }
            set { m_sCustomFilter = value; }
        }
        #endregion

        #region Public Methods
        public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object oValue )
        {
            using ( OpenFileDialog dialog = new OpenFileDialog( ) )
            {
                dialog.Filter = CustomFilter;

                // The dialog is owned by CMainForm.Main. On cancel, the incoming oValue is
                // returned unchanged.
                if ( dialog.ShowDialog( CMainForm.Main ) == DialogResult.OK )
                {
                    oValue = new CSkinEditorImage( dialog.FileName );
                }
            }
            return oValue;
        }
        #endregion
    }
    #endregion
}
