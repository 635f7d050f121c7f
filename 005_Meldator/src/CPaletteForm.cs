using System.Drawing;
using System.Windows.Forms;

namespace Meldator
{
	/// <summary>
	/// Palette form containing palette tree control.
	/// </summary>
	public partial class CPaletteForm : Form
	{
		#region Members

		/// <summary>
		/// Static colors shared by all category rows.
		/// </summary>
		private static System.Drawing.Color CategoryNodeBackColor = System.Drawing.Color.FromArgb(200, 200, 200);
		private static System.Drawing.Color CategoryNodeForeColor = System.Drawing.Color.FromArgb(0, 0, 0);

		private CPalette m_Palette;
		private string m_sSelectedTemplateId;
		#endregion //Members
		#region Constructors / Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CPaletteForm"/> class.
		/// </summary>
		/// <param name="ParentForm">The parent form.</param>
		public CPaletteForm(Form ParentForm)
		{
			InitializeComponent();
			CUtilityApi.CenterForm(this, ParentForm);

			// Empty until a template node is dragged.
			m_sSelectedTemplateId = string.Empty;
			treeViewPalette.ShowLines = false;
			treeViewPalette.ShowPlusMinus = false;
			treeViewPalette.ShowRootLines = false;
		}
		#endregion //Constructors / Destructors

		#region Methods

		/// <summary>
		/// Makes the palette available to the user. This is called after an
		/// intervention has been loaded and rendered.
		/// </summary>
		public void EnablePalette()
		{
			treeViewPalette.Enabled = true;
		}

		/// <summary>
		/// Disables the palette tree, so the user cannot click on or drag templates.
		/// This should be called whenever a palette action is being executed on the
		/// intervention, so the user cannot create duplicate work.
		/// </summary>
		public void DisablePalette()
		{
			treeViewPalette.Enabled = false;
		}

		/// <summary>
		/// Loads the palette info.
		/// </summary>
		/// <param name="Palette">Palette info, files and such.</param>
		public void LoadPalette(CPalette Palette)
		{
			m_Palette = Palette;

			treeViewPalette.Nodes.Clear();

			// Built-in keys are added after the palette images, and only when the palette has
			// images. With no images, the tree has no ImageList at all.
			if (m_Palette.Images.Count > 0)
			{
				treeViewPalette.ImageList = new ImageList();

				foreach (var ImageKvp in m_Palette.Images)
				{
					treeViewPalette.ImageList.Images.Add(ImageKvp.Key, ImageKvp.Value);
				}

				treeViewPalette.ImageList.Images.Add("Category", Properties.Resources.folder);
				treeViewPalette.ImageList.Images.Add("ImageNotFound", Properties.Resources.imagenotfound);
			}

			foreach (var kvp in m_Palette.Categories)
			{
				CPaletteCategory Category = kvp.Value;
				AddCategory(Palette, Category);
			}
		}
		private void AddCategory(CPalette Palette, CPaletteCategory PaletteCategory)
		{
			if (!PaletteCategory.Visible)
			{
				return;
			}
			TreeNode CategoryNode = new TreeNode(PaletteCategory.Title);
			CategoryNode.Tag = PaletteCategory.Id;

			// Categories without an image keep the tree's default image rather than
			// "ImageNotFound".
			if (PaletteCategory.ImageId != string.Empty)
			{
				CategoryNode.ImageKey = PaletteCategory.ImageId;
				CategoryNode.SelectedImageKey = PaletteCategory.ImageId;
			}
			CategoryNode.BackColor = CategoryNodeBackColor;
			CategoryNode.ForeColor = CategoryNodeForeColor;
			if (PaletteCategory.Expanded)
			{
				CategoryNode.Expand();
			}

			for (int i = 0; i < PaletteCategory.TemplateIds.Count; i++)
			{
				string sTemplateId = PaletteCategory.TemplateIds[i];
				// Template ids with no matching template are skipped.
				if (Palette.Templates.ContainsKey(sTemplateId))
				{
					CPaletteTemplate PaletteTemplate = Palette.Templates[sTemplateId];
					TreeNode TemplateNode = new TreeNode(PaletteTemplate.Title);
					TemplateNode.Tag = PaletteTemplate.Id;

					if (PaletteTemplate.ImageId != string.Empty)
					{
						TemplateNode.SelectedImageKey = TemplateNode.ImageKey = PaletteTemplate.ImageId;
					}
					else
					{
						TemplateNode.SelectedImageKey = TemplateNode.ImageKey = "ImageNotFound";
					}

					CategoryNode.Nodes.Add(TemplateNode);
				}
			}

			// A category whose templates are all missing or absent is not shown.
			if (CategoryNode.Nodes.Count > 0)
			{
				treeViewPalette.Nodes.Add(CategoryNode);
			}
		}

		private void treeViewPalette_ItemDrag(object sender, ItemDragEventArgs e)
		{
			var SelNode = e.Item as TreeNode;
			// Level 0 nodes are categories, and only templates can be dragged.
			if (SelNode.Level == 0)
			{
				return;
			}
			treeViewPalette.SelectedNode = SelNode;
			m_sSelectedTemplateId = SelNode.Tag.ToString();
			this.Cursor = System.Windows.Forms.Cursors.Hand;

			// The undo id is reserved before the drag message goes out, so the drop can be grouped
			// under this id.
			CMainForm.Main.UndoId = FormProvider.Instance.ElementProperties.GetNextUndoId();

			//Send the message to the web page to pass us the appropriate node transformation object
			CPaletteTemplate PaletteTemplate = m_Palette.Templates[m_sSelectedTemplateId];
			var message = new PrestoWebView.PaletteDragMessage(FormProvider.Instance.ElementProperties.GetTransformationTemplate(PaletteTemplate));

			// The web view answers with the node transformation object that it needs for the drop.
			CPrestoWebBrowser.WebMessagePoster.PostMessage(message);
		}

		private void treeViewPalette_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Do not allow categories to be selected.
			TreeNode SelNode = e.Node;
			if (SelNode.Level == 0)
			{
				e.Cancel = true;
			}
		}

		private void treeViewPalette_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			TreeNode SelNode = e.Node;
			// First level nodes should be collapsed and expanded
			if (SelNode.Level == 0)
			{
				if (SelNode.IsExpanded)
				{
					SelNode.Collapse();
				}
				else
				{
					SelNode.Expand();
				}				
			}
		}
		#endregion //Methods
	}
}
