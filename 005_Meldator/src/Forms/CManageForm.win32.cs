/*
 * Shows one management window whose four tabs each host an embedded child form, for pages,
 * customizations, macros and SQL queries. The window is a lazily created singleton owned by the
 * main form. The main form's import and close-page events drive tab reloads and closing. Closing
 * any child closes the whole window. On close the singleton is cleared, so the next Instance
 * access builds a fresh window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Web;

namespace Meldator.Forms
{
  public class CManageForm : System.Windows.Forms.Form
  {
    CManagePagesForm m_formPages;
    ManageCustomizationsForm m_formCustomizations;
    CManageMacros  m_formMacros;
    ManageSqlQueries m_formQueries;

    private static CManageForm instance;
    /// <summary>
    /// The constructor is private, so callers always go through this property, which builds the
    /// window on first access and again after OnClosing has cleared it.
    /// </summary>
    public static CManageForm Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new CManageForm();
        }
        return instance;
      }
    }


    private CManageForm()
    {
      // The main form must already exist before Instance is first read, since it is both the owner
      // here and the source of the events subscribed below.
      Owner = CMainForm.Main;

      InitializeComponent();

      m_formPages = new CManagePagesForm();

      CMainForm.Main.PagesImportedEvent += new CMainForm.PagesImportedHandler(PagesImported);
      CMainForm.Main.ClosePages += new CMainForm.ClosePagesHandler(ClosePage);


      m_formCustomizations = new ManageCustomizationsForm();
      m_formCustomizations.CustomizationChangedEvent += new ManageCustomizationsForm.CustomizationChangedDelegate(CustomizationDeleted);
      m_formMacros = new CManageMacros();
      m_formQueries = new ManageSqlQueries();

      formWrapperPages.EmbedForm(m_formPages);
      formWrapperCustomizations.EmbedForm(m_formCustomizations);
      formWrapperQueries.EmbedForm(m_formQueries);
      formWrapperMacros.EmbedForm(m_formMacros);


      FormClosing += new FormClosingEventHandler(OnClosing);
      // Catch any wrapper form closings and take them to be same as our own OnClosing.
      m_formPages.FormClosing += new FormClosingEventHandler(OnChildClosing);
      m_formCustomizations.FormClosing += new FormClosingEventHandler(OnChildClosing);
      m_formMacros.FormClosing += new FormClosingEventHandler(OnChildClosing);
      m_formQueries.FormClosing += new FormClosingEventHandler(OnChildClosing);

    }

    private void CustomizationDeleted()
    {
      m_formPages.LoadPages();
    }


    /// <summary>
    /// Pages reload on every import; each other tab reloads only when the status reports a nonzero
    /// count for its kind. For example, nMacrosCount 0 leaves the macros tab untouched, while
    /// nStoredQueriesCount 2 reloads the queries tab.
    /// </summary>
    private void PagesImported(ChangeManagementStatus Status)
    {
      m_formPages.ReloadPages();
      if (Status.nCustomJavascriptCount > 0 || Status.nTransformationsCount > 0 || Status.nCustomPagesCount > 0)
      {
        m_formCustomizations.ReloadCustomizations();
      }
      if (Status.nMacrosCount > 0)
      {
        m_formMacros.ReloadMacros();
      }
      if (Status.nStoredQueriesCount > 0)
      {
        m_formQueries.ReloadQueries();
      }
    }


    private void ClosePage()
    {
      Close();
    }


    private void OnChildClosing(object o, FormClosingEventArgs e)
    {
      // The result is set to OK before closing, so a caller showing this window as a dialog sees
      // OK whichever child closed.
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    private async void OnClosing(object o, FormClosingEventArgs e)
    {
      // Detaching from the import event keeps the closed window from reloading. Clearing the
      // static reference makes the next Instance call build a new window instead of returning this
      // closed one.
      CMainForm.Main.PagesImportedEvent -= PagesImported;
      instance = null;

      // The handler is async void, so WinForms regains control at this await and closing goes on
      // without waiting for the panel refresh to finish.
      await CMainForm.Main.SoftRefreshPanel();
    }

    /// <summary>
    /// Indices follow the order the pages were added to the tab control (Pages 0, Customizations 1,
    /// Macros 2, SQL Queries 3), not their TabIndex values. Any other string, "Pages" included,
    /// leaves the selection unchanged.
    /// </summary>
    public void SelectTab(string sTab)
    {
      if (sTab == "Customizations")
      {
        this.tabControlManage.SelectedIndex = 1;
      }
      else if (sTab == "Macros")
      {
        this.tabControlManage.SelectedIndex = 2;
      }
      else if (sTab == "SQL Queries")
      {
        this.tabControlManage.SelectedIndex = 3;
      }

    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControlManage = new System.Windows.Forms.TabControl();
      this.tabPagePages = new System.Windows.Forms.TabPage();
      this.tabPageCustomizations = new System.Windows.Forms.TabPage();
      this.tabPageMacros = new System.Windows.Forms.TabPage();
      this.tabPageSql = new System.Windows.Forms.TabPage();
      this.formWrapperPages = new FormWrapperUserControl();
      this.formWrapperCustomizations = new FormWrapperUserControl();
      this.formWrapperMacros = new FormWrapperUserControl();
      this.formWrapperQueries = new FormWrapperUserControl();
      this.tabControlManage.SuspendLayout();
      this.tabPagePages.SuspendLayout();
      this.tabPageCustomizations.SuspendLayout();
      this.tabPageMacros.SuspendLayout();
      this.tabPageSql.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlManage
      // 
      this.tabControlManage.Controls.Add(this.tabPagePages);
      this.tabControlManage.Controls.Add(this.tabPageCustomizations);
      this.tabControlManage.Controls.Add(this.tabPageMacros);
      this.tabControlManage.Controls.Add(this.tabPageSql);
      this.tabControlManage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlManage.Location = new System.Drawing.Point(5, 5);
      this.tabControlManage.Name = "tabControlManage";
      this.tabControlManage.SelectedIndex = 0;
      this.tabControlManage.Size = new System.Drawing.Size(1174, 720);
      this.tabControlManage.TabIndex = 0;
      // 
      // tabPagePages
      // 
      this.tabPagePages.Controls.Add(this.formWrapperPages);
      this.tabPagePages.Location = new System.Drawing.Point(4, 22);
      this.tabPagePages.Name = "tabPagePages";
      this.tabPagePages.Padding = new System.Windows.Forms.Padding(3);
      this.tabPagePages.Size = new System.Drawing.Size(1166, 694);
      this.tabPagePages.TabIndex = 0;
      this.tabPagePages.Text = "Pages";
      this.tabPagePages.UseVisualStyleBackColor = true;
      // 
      // tabPageCustomizations
      // 
      this.tabPageCustomizations.Controls.Add(this.formWrapperCustomizations);
      this.tabPageCustomizations.Location = new System.Drawing.Point(4, 22);
      this.tabPageCustomizations.Name = "tabPageCustomizations";
      this.tabPageCustomizations.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCustomizations.Size = new System.Drawing.Size(1046, 676);
      this.tabPageCustomizations.TabIndex = 5;
      this.tabPageCustomizations.Text = "Customizations";
      this.tabPageCustomizations.UseVisualStyleBackColor = true;
      // 
      // tabPageMacros
      // 
      this.tabPageMacros.Controls.Add(this.formWrapperMacros);
      this.tabPageMacros.Location = new System.Drawing.Point(4, 22);
      this.tabPageMacros.Name = "tabPageMacros";
      this.tabPageMacros.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageMacros.Size = new System.Drawing.Size(1046, 676);
      this.tabPageMacros.TabIndex = 4;
      this.tabPageMacros.Text = "Macros";
      this.tabPageMacros.UseVisualStyleBackColor = true;
      // 
      // tabPageSql
      // 
      this.tabPageSql.Controls.Add(this.formWrapperQueries);
      this.tabPageSql.Location = new System.Drawing.Point(4, 22);
      this.tabPageSql.Name = "tabPageSql";
      this.tabPageSql.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageSql.Size = new System.Drawing.Size(1046, 676);
      this.tabPageSql.TabIndex = 6;
      this.tabPageSql.Text = "SQL Queries";
      this.tabPageSql.UseVisualStyleBackColor = true;
      // 
      // formWrapperPages
      // 
      this.formWrapperPages.AutoScroll = true;
      this.formWrapperPages.AutoSize = true;
      this.formWrapperPages.Dock = DockStyle.Fill;
      this.formWrapperPages.Location = new System.Drawing.Point(3, 3);
      this.formWrapperPages.Margin = new System.Windows.Forms.Padding(0);
      this.formWrapperPages.Name = "formWrapperPages";
      this.formWrapperPages.Size = new System.Drawing.Size(1160, 688);
      this.formWrapperPages.TabIndex = 0;
      // 
      // formWrapperCustomizations
      // 
      this.formWrapperCustomizations.AutoScroll = true;
      this.formWrapperCustomizations.AutoSize = true;
      this.formWrapperCustomizations.Dock = DockStyle.Fill;
      this.formWrapperCustomizations.Location = new System.Drawing.Point(3, 3);
      this.formWrapperCustomizations.Margin = new System.Windows.Forms.Padding(0);
      this.formWrapperCustomizations.Name = "formWrapperCustomizations";
      this.formWrapperCustomizations.Size = new System.Drawing.Size(1040, 670);
      this.formWrapperCustomizations.TabIndex = 0;
      // 
      // formWrapperMacros
      // 
      this.formWrapperMacros.AutoScroll = true;
      this.formWrapperMacros.AutoSize = true;
      this.formWrapperMacros.Dock = DockStyle.Fill;
      this.formWrapperMacros.Location = new System.Drawing.Point(3, 3);
      this.formWrapperMacros.Margin = new System.Windows.Forms.Padding(0);
      this.formWrapperMacros.Name = "formWrapperMacros";
      this.formWrapperMacros.Size = new System.Drawing.Size(1040, 670);
      this.formWrapperMacros.TabIndex = 1;
      // 
      // formWrapperQueries
      // 
      this.formWrapperQueries.AutoScroll = true;
      this.formWrapperQueries.AutoSize = true;
      this.formWrapperQueries.Dock = DockStyle.Fill;
      this.formWrapperQueries.Location = new System.Drawing.Point(3, 3);
      this.formWrapperQueries.Margin = new System.Windows.Forms.Padding(0);
      this.formWrapperQueries.Name = "formWrapperQueries";
      this.formWrapperQueries.Size = new System.Drawing.Size(1040, 670);
      this.formWrapperQueries.TabIndex = 0;
      // 
      // CManageForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1184, 730);
      this.Controls.Add(this.tabControlManage);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CManageForm";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Manage Pages, Customizations and Macros";
      this.tabControlManage.ResumeLayout(false);
      this.tabPagePages.ResumeLayout(false);
      this.tabPagePages.PerformLayout();
      this.tabPageCustomizations.ResumeLayout(false);
      this.tabPageCustomizations.PerformLayout();
      this.tabPageMacros.ResumeLayout(false);
      this.tabPageMacros.PerformLayout();
      this.tabPageSql.ResumeLayout(false);
      this.tabPageSql.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabControl tabControlManage;
    private System.Windows.Forms.TabPage tabPagePages;
    private FormWrapperUserControl formWrapperPages;
    private System.Windows.Forms.TabPage tabPageMacros;
    private FormWrapperUserControl formWrapperMacros;
    private System.Windows.Forms.TabPage tabPageCustomizations;
    private FormWrapperUserControl formWrapperCustomizations;
    private System.Windows.Forms.TabPage tabPageSql;
    private FormWrapperUserControl formWrapperQueries;


  }
}
