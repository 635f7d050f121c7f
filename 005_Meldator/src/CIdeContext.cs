using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Docking;

namespace Meldator
{
	/// <summary>
	/// This class represents the context for the IDE for a portion of the decision graph.
	/// </summary>
	public class CIdeContext
	{
		#region Inner Classes

		/// <summary>
		/// Pairs one tool window with its menu item and its saved layout config for a single
		/// context.
		/// </summary>
		private class CAttachedWindow
		{
			#region Members

			private string m_sContextName;
			private Form m_Form;
			private CDockedWinConfig m_Config;
			private ToolStripMenuItem m_MenuItem;
			public CGlobalConstants.EWindowType m_eWindowType;

			#endregion //Members
			#region Accessors

			public Form Form { get { return m_Form; } }
			public CDockedWinConfig Config { get { return m_Config; } }
			public ToolStripMenuItem MenuItem { get { return m_MenuItem; } }
			#endregion //Accessors
			#region Constructors / Destructors

			//-------------------------------------------------------------------------
			/// <summary>
			/// Initializes a new instance of the <see cref="CAttachedWindow"/> class.
			/// </summary>
			/// <param name="sContextName">Name of the context the window belongs to.</param>
			/// <param name="Form">The form once created.</param>
			/// <param name="eWindowType">Type of the window.</param>
			/// <param name="MenuItem">The menu item that refers to this form in the IDE.</param>
			//-------------------------------------------------------------------------
			public CAttachedWindow(string sContextName, Form Form, CGlobalConstants.EWindowType eWindowType, ToolStripMenuItem MenuItem)
			{
				m_sContextName = sContextName;
				m_Form = Form;
				m_eWindowType = eWindowType;
				// The config is fetched once here, so later layout edits go to this shared object
				// rather than to a copy held by the window.
				m_Config = CIdeConfigManager.LoadedConfig.GetConfig(m_sContextName, eWindowType);
				m_MenuItem = MenuItem;
			}
			#endregion //Constructors / Destructors
		}
		#endregion //Inner Classes
		#region Members

		/// <summary>
		/// Static, so one lock covers context switches across every CIdeContext instance, not just
		/// this one.
		/// </summary>
		private static readonly object m_pLock = new object();

		private bool m_bActive;
		private string m_sContextId;
		private DockingManager m_DockingManager;
		private List<CAttachedWindow> m_AttachedWindows;
		/// <summary>
		/// Snapshot of the docking layout taken when this context is disabled. Null means no layout
		/// has been captured yet, and the next enable reads it from file instead.
		/// </summary>
		private byte[] m_config;
		private List<ToolStripMenuItem> m_MenuItemList;
		/// <summary>
		/// Holds the first nested content added per dock side, so later nested windows join that
		/// same zone. Entries are cleared whenever the contents are cleared.
		/// </summary>
		private Dictionary<eDockType, WindowContent> m_WindowContentCache;

		#endregion //Members
		#region Constructors / Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CIdeContext"/> class.
		/// </summary>
		/// <param name="DockingManager">The docking manager being used in the IDE.</param>
		/// <param name="ContextId">The context identifier.</param>
		public CIdeContext(DockingManager DockingManager, string ContextId)
		{
			m_bActive = false;
			m_sContextId = ContextId;
			m_DockingManager = DockingManager;
			m_AttachedWindows = new List<CAttachedWindow>();
			m_MenuItemList = new List<ToolStripMenuItem>();
			m_WindowContentCache = new Dictionary<eDockType, WindowContent>();

			// Every context subscribes, so each switch reaches all of them, and each handler has
			// to check whether it is the target.
			CMainForm.Main.ContextSwitched += Main_ContextSwitched;
		}
		#endregion //Constructors / Destructors
		#region Methods

		public override string ToString()
		{
			return m_sContextId;
		}
		/// <summary>
		/// Loads the dock information from a file stored in the correct spot, called once per context.
		/// </summary>
		public void LoadConfigFromFile()
		{
			// A missing or unreadable layout file is ignored, and the manager keeps whatever
			// layout it already had.
			try
			{
				m_DockingManager.LoadConfigFromFile(BuildConfigFilename());
			}
			catch (Exception e)
			{
				e.ToString();
			}

			// Always taken, even after a failed load, so m_config is non-null from here on and
			// later enables restore from memory.
			m_config = m_DockingManager.SaveConfigToArray();
		}
		/// <summary>
		/// Close all forms and release resources, called once per context
		/// </summary>
		public void DestroyContext()
		{
			// Windows with no content in the docking manager are skipped, so their forms are left
			// open and undisposed.
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				DestroyContent(Window);
			}
		}

		/// <summary>
		/// Closes the windows and saves off the conifg for the context
		/// </summary>
		public void DisableIfActive()
		{
			// Disabling first captures the live layout into m_config, so the file write below
			// saves the current arrangement.
			if(m_bActive)
			{
				DisableContext();
			}

			SaveContextToFile();
		}
		/// <summary>
		/// Adds a window that the context knows about
		/// </summary>
        /// <param name="Form">The form to add.</param>
        /// <param name="eWindowType">Type of the window.</param>
        /// <param name="MenuItem">The menu item.</param>
		public void AddWindow(Form Form, CGlobalConstants.EWindowType eWindowType, ToolStripMenuItem MenuItem)
		{
			m_AttachedWindows.Add(new CAttachedWindow(m_sContextId, Form, eWindowType, MenuItem));
			// The menu item stays unchecked and disabled until EnableContext runs for this
			// context.
			MenuItem.Checked = false;
			MenuItem.Enabled = false;
		}
		private void Main_ContextSwitched(CContextSwitchEventArgs Args)
		{
			// Disabling the old context and enabling the new one happen together under the lock,
			// so two switches cannot interleave.
			lock (m_pLock)
			{
				//I'm not sure why this can happen...
				if (Args.NewContext != this || m_bActive)
				{
					return;
				}
				if (Args.CurrentContext != null)
				{
					Args.CurrentContext.DisableContext();
				}
				Args.NewContext.EnableContext();
			}
		}
		private void EnableContext()
		{
			// Content must exist under each unique name before the layout is applied, because the
			// saved layout refers to contents by that name.
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				if (m_DockingManager.Contents.FindUniqueName(Window.Config.UniqueName) == null)
				{
					CreateContent(Window);
				}
			}

			// On the first enable there is no snapshot, so the layout comes from the context's
			// file and is also captured into m_config.
			if (m_config == null)
			{
				LoadConfigFromFile();
			}
			else
			{
				m_DockingManager.LoadConfigFromArray(m_config);
			}

			m_bActive = true;
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				Window.MenuItem.Enabled = true;
			}
			// Checks are set only after the layout is applied, so they show the restored
			// visibility rather than the creation state.
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				Content TargetContent = m_DockingManager.Contents.FindUniqueName(Window.Config.UniqueName);
				if (TargetContent != null && TargetContent.Visible == true)
				{
					Window.MenuItem.Checked = true;
				}
			}
			foreach (ToolStripMenuItem MenuItem in m_MenuItemList)
			{
				MenuItem.Enabled = true;
			}
		}
		private string BuildConfigFilename()
		{
			// The file name depends on the config version and the context id, so a new version
			// starts with fresh layouts instead of reading old files.
			return CSystemConstant.CONFIG_FILE_PATH + @"context_" + CSystemConstant.CONFIG_FILE_VERSION + @"_" + m_sContextId + @".xml";
		}
		private void DisableContext()
		{
			// Must run before Contents.Clear below, or the snapshot would hold an empty layout.
			m_config = m_DockingManager.SaveConfigToArray();

			m_bActive = false;
			//Disable all menu items
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				Window.MenuItem.Enabled = false;
				Window.MenuItem.Checked = false;
			}
			foreach (ToolStripMenuItem MenuItem in m_MenuItemList)
			{
				MenuItem.Enabled = false;
			}
			// Removes the contents but leaves the forms alive, so the next enable can wrap the
			// same forms again.
			m_DockingManager.Contents.Clear();
			m_WindowContentCache.Clear();
		}
		private void SaveContextToFile()
		{
			// Writing to the file path would fail if the directory did not exist.
			if (!System.IO.Directory.Exists(CSystemConstant.CONFIG_FILE_PATH))
			{
				System.IO.Directory.CreateDirectory(CSystemConstant.CONFIG_FILE_PATH);
			}
			// A context that was never enabled has no snapshot, and nothing is written, so its
			// existing file stays as it is.
			if (m_config != null)
			{
				m_DockingManager.Contents.Clear();
				m_WindowContentCache.Clear();

				//This is gross, but because of how DotNetMagic works I have to fully recreate the contents
				//in order to properly save the config (otherwise some things get wiped)
				foreach (CAttachedWindow Window in m_AttachedWindows)
				{
					this.CreateContent(Window);
				}
				string sFilename = this.BuildConfigFilename();
				// The snapshot is applied onto the rebuilt contents first, so the file gets the
				// captured layout rather than the defaults from CreateContent.
				m_DockingManager.LoadConfigFromArray(m_config);
				m_DockingManager.SaveConfigToFile(sFilename);
			}
		}
		/// <summary>
		/// Wraps the window's form in a new Content, sized and docked from its saved config. Any
		/// stored dimension below the form's MinimumSize is raised to that minimum.
		/// </summary>
		private void CreateContent(CAttachedWindow Window)
		{
			Content DockableContent = new Content(m_DockingManager, Window.Form);

			m_DockingManager.Contents.Add(DockableContent);

			DockableContent.Title = Window.Form.Text;
			DockableContent.FullTitle = Window.Form.Text;
			DockableContent.UniqueName = Window.Config.UniqueName;
			DockableContent.DisplayLocation = new System.Drawing.Point(Window.Config.XCoord, Window.Config.YCoord);
			DockableContent.DisplaySize = new System.Drawing.Size(Window.Config.PinnedWidth, Window.Config.PinnedHeight);
			DockableContent.AutoHideSize = new System.Drawing.Size(Window.Config.DockedWidth, Window.Config.DockedHeight);
			DockableContent.FloatingSize = new System.Drawing.Size(Window.Config.FloatingWidth, Window.Config.FloatingHeight);

			eDockType DockType = Window.Config.DockType;

			switch (DockType)
			{
				case eDockType.NONE:
					// Each axis is clamped on its own. For example, a stored floating size of
					// 100x400 with a minimum of 200x150 becomes 200x400.
					if (DockableContent.FloatingSize.Height < Window.Form.MinimumSize.Height ||
						DockableContent.FloatingSize.Width < Window.Form.MinimumSize.Width)
					{
						var sizeTotal = new System.Drawing.Size(
							 DockableContent.FloatingSize.Width < Window.Form.MinimumSize.Width ? Window.Form.MinimumSize.Width : DockableContent.FloatingSize.Width,
							 DockableContent.FloatingSize.Height < Window.Form.MinimumSize.Height ? Window.Form.MinimumSize.Height : DockableContent.FloatingSize.Height
							 );

						DockableContent.FloatingSize = sizeTotal;
					}

					m_DockingManager.AddContentWithState(DockableContent, State.Floating);

					break;
				case eDockType.TOP:
				case eDockType.BOTTOM:
					// Top and bottom docks only constrain height, so width is left as stored.
					if (DockableContent.DisplaySize.Height < Window.Form.MinimumSize.Height)
					{
						DockableContent.DisplaySize = new System.Drawing.Size(DockableContent.DisplaySize.Width, Window.Form.MinimumSize.Height);
					}
					if (DockableContent.AutoHideSize.Height < Window.Form.MinimumSize.Height)
					{
						DockableContent.AutoHideSize = new System.Drawing.Size(DockableContent.AutoHideSize.Width, Window.Form.MinimumSize.Height);
					}

					State TargetPanelState;
					if (Window.Config.DockType == eDockType.TOP)
					{
						TargetPanelState = State.DockTop;
					}
					else
					{
						TargetPanelState = State.DockBottom;
					}
					AddContent(Window, DockableContent, TargetPanelState);
					break;
				case eDockType.LEFT:
				case eDockType.RIGHT:
					// Left and right docks only constrain width, so height is left as stored.
					if (DockableContent.DisplaySize.Width < Window.Form.MinimumSize.Width)
					{
						DockableContent.DisplaySize = new System.Drawing.Size(Window.Form.MinimumSize.Width, DockableContent.DisplaySize.Height);
					}
					if (DockableContent.AutoHideSize.Width < Window.Form.MinimumSize.Width)
					{
						DockableContent.AutoHideSize = new System.Drawing.Size(Window.Form.MinimumSize.Width, DockableContent.AutoHideSize.Height);
					}

					State TargetPanelState2;
					if (Window.Config.DockType == eDockType.LEFT)
					{
						TargetPanelState2 = State.DockLeft;
					}
					else
					{
						TargetPanelState2 = State.DockRight;
					}
					AddContent(Window, DockableContent, TargetPanelState2);
					break;
			}

			// Auto-hide is applied only after the content has been placed in a dock state.
			if (Window.Config.Hidden)
			{
				m_DockingManager.ToggleContentAutoHide(DockableContent);
			}
		}
		/// <summary>
		/// Nested windows share one zone per dock side. The first creates the zone, and later ones
		/// are inserted at index 0 of that zone.
		/// </summary>
		private void AddContent(CAttachedWindow Window, Content DockableContent, State DockState)
		{
			if (Window.Config.Nested)
			{
				if (!m_WindowContentCache.ContainsKey(Window.Config.DockType))
				{
					m_WindowContentCache[Window.Config.DockType] = m_DockingManager.AddContentWithState(DockableContent, DockState);
				}
				else
				{
					m_DockingManager.AddContentToZone(DockableContent, m_WindowContentCache[Window.Config.DockType].ParentZone, 0);
				}
			}
			else
			{
				m_DockingManager.AddContentWithState(DockableContent, DockState);
			}
		}
		private void DestroyContent(CAttachedWindow Window)
		{
			Content TargetContent = m_DockingManager.Contents.FindUniqueName(Window.Config.UniqueName);
			if (TargetContent != null)
			{
				m_DockingManager.Contents.Remove(TargetContent);
				// The form is closed and disposed only when its content was found.
				if (Window.Form != null)
				{
					Window.Form.Close();
					Window.Form.Dispose();
				}
			}
		}
		private void ShowContent(CAttachedWindow Window)
		{
			Content TargetContent = m_DockingManager.Contents.FindUniqueName(Window.Config.UniqueName);
			if (TargetContent == null)
			{
				CreateContent(Window);
			}
			else
			{
				m_DockingManager.ShowContent(TargetContent);
			}

			Window.MenuItem.Checked = true;
			Window.Config.Displayed = true;
		}
		/// <summary>
		/// Before hiding, copies the live dock side, auto-hide flag, position and sizes into the
		/// config, so the next CreateContent restores them.
		/// </summary>
		private void HideContent(CAttachedWindow Window)
		{
			Content TargetContent = m_DockingManager.Contents.FindUniqueName(Window.Config.UniqueName);
			if (TargetContent != null)
			{
				if (TargetContent.Visible)
				{
					// States not listed here leave the stored DockType unchanged.
					switch (TargetContent.ParentWindowContent.State)
					{
						case State.Floating:
							Window.Config.DockType = eDockType.NONE;
							break;
						case State.DockTop:
							Window.Config.DockType = eDockType.TOP;
							break;
						case State.DockBottom:
							Window.Config.DockType = eDockType.BOTTOM;
							break;
						case State.DockLeft:
							Window.Config.DockType = eDockType.LEFT;
							break;
						case State.DockRight:
							Window.Config.DockType = eDockType.RIGHT;
							break;
					}
					Window.Config.Hidden = TargetContent.IsAutoHidden;
					Window.Config.XCoord = TargetContent.DisplayLocation.X;
					Window.Config.YCoord = TargetContent.DisplayLocation.Y;
					Window.Config.FloatingWidth = TargetContent.FloatingSize.Width;
					Window.Config.FloatingHeight = TargetContent.FloatingSize.Height;
					Window.Config.DockedWidth = TargetContent.AutoHideSize.Width;
					Window.Config.DockedHeight = TargetContent.AutoHideSize.Height;
					Window.Config.PinnedWidth = TargetContent.DisplaySize.Width;
					Window.Config.PinnedHeight = TargetContent.DisplaySize.Height;
					m_DockingManager.HideContent(TargetContent);
				}
			}
			// Unchecked even when no content was found or it was already hidden.
			Window.MenuItem.Checked = false;
		}
		/// <summary>
		/// Shows the window.
		/// </summary>
		/// <param name="sUniqueName">Name of the s unique.</param>
		public void ShowWindow(string sUniqueName)
		{
			// Resolves the type from the unique name, and then shows the first attached window of
			// that type.
			CGlobalConstants.EWindowType eWindowType = CDockedWinConfig.GetWindowType(sUniqueName);

			ShowWindow(eWindowType);
		}

		public void ShowWindow(CGlobalConstants.EWindowType eWindowType)
		{
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				// Only the first window of a matching type is affected. If no type matches,
				// nothing happens.
				if (Window.m_eWindowType == eWindowType)
				{
					ShowContent(Window);
					return;
				}
			}
		}
		/// <summary>
		/// Closes the window.
		/// </summary>
		/// <param name="eWindowType">Type of the window.</param>
		public void CloseWindow(CGlobalConstants.EWindowType eWindowType)
		{
			foreach (CAttachedWindow Window in m_AttachedWindows)
			{
				if (Window.m_eWindowType == eWindowType)
				{
					// Cleared before hiding, and only for a matching window.
					Window.Config.Displayed = false;
					HideContent(Window);
					return;
				}
			}
		}
		/// <summary>
		/// Closes the window.
		/// </summary>
		/// <param name="sUniqueName">Name of the s unique.</param>
		public void CloseWindow(string sUniqueName)
		{
			CGlobalConstants.EWindowType eWindowType = CDockedWinConfig.GetWindowType(sUniqueName);

			CloseWindow(eWindowType);
		}

		/// <summary>
		/// Adds the menu item that can bring to the front any windows in this context
		/// </summary>
		/// <param name="MenuItem">The menu item.</param>
		public void AddMenuItem(ToolStripMenuItem MenuItem)
		{
			// These items are enabled and disabled together with this context's activation.
			m_MenuItemList.Add(MenuItem);
		}
		#endregion //Methods
	}
}
