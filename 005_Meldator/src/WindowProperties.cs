/*
 * A dialog for editing a window's starting row, starting column, height and width as integer text.
 * Each box's Validating handler parses its text and records any failure in the ErrorProvider, and
 * Save goes ahead only when no box holds an error. Saving sends the four values as a tagged string
 * to the UpdateWindowProperties script, shows any returned message, saves panel options, refreshes
 * the panel and shows a saved notice. SetWindowProperties loads the boxes from a tagged string.
 * The form's placement is kept under a registry path across closes.
 */
namespace Meldator
{
 using System;
 using System.ComponentModel;
 using System.Drawing;
 using System.Threading.Tasks;
 using System.Windows.Forms;
 using WebViewManager;

 public class WindowProperties : Form
 {
  private IContainer components;
  private Label label1;
  private Label label2;
  private Label label3;
  private Label label4;
  public TextBox textBoxStartingRow;
  public TextBox textBoxWindowHeight;
  public TextBox textBoxStartingColumn;
  public TextBox textBoxWindowWidth;
  public Button buttonApply;
  private ErrorProvider errorProvider;
  private Label labelSaved;

  /// <summary>
  /// The controls must exist before the form is centered and its saved settings are restored.
  /// Restoring runs after centering.
  /// </summary>
  public WindowProperties(Form ParentForm)
  {
   InitializeComponent();
   CUtilityApi.CenterForm(this, ParentForm);
   RestoreFormSetting();
  }

  private void SaveFormSetting()
  {
   string sRegPath = @"HKEY_CURRENT_USER\Software\ExampleSoft\Presto\windowproperties";
   CUtilityApi.SaveFormSetting(this, sRegPath);
  }

  private void RestoreFormSetting()
  {
   string sRegPath = @"HKEY_CURRENT_USER\Software\ExampleSoft\Presto\windowproperties";
   CUtilityApi.RestoreFormSetting(this, sRegPath, false);    
  }

  /// <summary>
  /// Placement is saved on every close attempt. A user close is cancelled and the form is hidden,
  /// so the same instance can be shown again.
  /// </summary>
  private void WindowProperties_FormClosing(object sender, FormClosingEventArgs e)
  {
   SaveFormSetting();

   if (e.CloseReason == CloseReason.UserClosing)
   {
    e.Cancel = true;
    this.Hide();
   }
  }

  /// <summary>
  /// Input is checked here and again inside SaveWindowProperties. The form closes only after the
  /// awaited save finishes.
  /// </summary>
  private async void buttonApply_Click(object sender, EventArgs e)
  {
   if (ValidateWindowInput())
   {
    await SaveWindowProperties();
    this.Close();
   }
  }

  /// <summary>
  /// Only reads errors that the Validating handlers left. A box that was never validated counts as
  /// valid, even when it is empty.
  /// </summary>
  private bool ValidateWindowInput()
  {
   if (errorProvider.GetError(textBoxStartingRow).Length > 0)
   {
    return false;
   }

   if (errorProvider.GetError(textBoxStartingColumn).Length > 0)
   {
    return false;
   }

   if (errorProvider.GetError(textBoxWindowWidth).Length > 0)
   {
    return false;
   }

   if (errorProvider.GetError(textBoxWindowHeight).Length > 0)
   {
    return false;
   }

   return true;
  }

  private async Task SaveWindowProperties()
  {
   if (!ValidateWindowInput())
   {
    return;
   }

  // The tags go in the order row, height, column, width. For example, 1, 20, 2 and 30 give
  // <StartingRow>1</StartingRow><WindowHeight>20</WindowHeight><StartingColumn>2</StartingColumn><WindowWidth>30</WindowWidth>.
  string sparams = "<StartingRow>" + this.textBoxStartingRow.Text +
     "</StartingRow><WindowHeight>" + this.textBoxWindowHeight.Text +
     "</WindowHeight><StartingColumn>" + this.textBoxStartingColumn.Text +
     "</StartingColumn><WindowWidth>" + this.textBoxWindowWidth.Text + "</WindowWidth>";

  string sResult = await CPrestoWebBrowser.InvokePrestoScript("UpdateWindowProperties", new object[] { sparams }) as string;

  if (sResult != null && sResult.Length > 0)
  {
   // A non-empty result is only displayed, and saving and refreshing still follow.
   await MessageBoxAsync.Show(this.Handle, sResult, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
  }

  await FormProvider.Instance.ElementProperties.SavePanelOptions();
  await CPrestoWebBrowser.InvokePrestoScript("RefreshPanel", new object[0]);

  this.labelSaved.Visible = true;
 }

  private string GetWindowProperties()
  {
   return "<StartingRow>" + this.textBoxStartingRow.Text +
     "</StartingRow><WindowHeight>" + this.textBoxWindowHeight.Text +
     "</WindowHeight><StartingColumn>" + this.textBoxStartingColumn.Text +
     "</StartingColumn><WindowWidth>" + this.textBoxWindowWidth.Text + "</WindowWidth>";
  }

  /// <summary>
  /// Text that Convert.ToInt32 rejects, such as empty, "12a" or "9999999999", stores the exception
  /// message as the box's error, and a valid number clears it. The other three handlers do the same
  /// for their boxes.
  /// </summary>
  private void textBoxStartingRow_Validating(object sender, CancelEventArgs e)
  {
   try
   {
    Convert.ToInt32(this.textBoxStartingRow.Text);
    errorProvider.SetError(this.textBoxStartingRow, "");
   }
   catch (Exception exception)
   {
    errorProvider.SetError(this.textBoxStartingRow, exception.Message);
   }
  }

  private void textBoxStartingColumn_Validating(object sender, CancelEventArgs e)
  {
   try
   {
    Convert.ToInt32(this.textBoxStartingColumn.Text);
    errorProvider.SetError(this.textBoxStartingColumn, "");
   }
   catch (Exception exception)
   {
    errorProvider.SetError(this.textBoxStartingColumn, exception.Message);
   }
  }

  private void textBoxWindowHeight_Validating(object sender, CancelEventArgs e)
  {
   try
   {
    Convert.ToInt32(this.textBoxWindowHeight.Text);
    errorProvider.SetError(this.textBoxWindowHeight, "");
   }
   catch (Exception exception)
   {
    errorProvider.SetError(this.textBoxWindowHeight, exception.Message);
   }
  }

  private void textBoxWindowWidth_Validating(object sender, CancelEventArgs e)
  {
   try
   {
    Convert.ToInt32(this.textBoxWindowWidth.Text);
    errorProvider.SetError(this.textBoxWindowWidth, "");
   }
   catch (Exception exception)
   {
    errorProvider.SetError(this.textBoxWindowWidth, exception.Message);
   }
  }

  /// <summary>
  /// Reads the four tags from a string shaped like the one SaveWindowProperties sends.
  /// </summary>
  public void SetWindowProperties(string option)
  {
   this.textBoxStartingRow.Text = CUtilityApi.GetValueFromTag("StartingRow", option);
   this.textBoxWindowHeight.Text = CUtilityApi.GetValueFromTag("WindowHeight", option);
   this.textBoxStartingColumn.Text = CUtilityApi.GetValueFromTag("StartingColumn", option);
   this.textBoxWindowWidth.Text = CUtilityApi.GetValueFromTag("WindowWidth", option);
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null)
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.label1 = new System.Windows.Forms.Label();
   this.label2 = new System.Windows.Forms.Label();
   this.label3 = new System.Windows.Forms.Label();
   this.label4 = new System.Windows.Forms.Label();
   this.textBoxStartingRow = new System.Windows.Forms.TextBox();
   this.textBoxWindowHeight = new System.Windows.Forms.TextBox();
   this.textBoxStartingColumn = new System.Windows.Forms.TextBox();
   this.textBoxWindowWidth = new System.Windows.Forms.TextBox();
   this.buttonApply = new System.Windows.Forms.Button();
   this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
   this.labelSaved = new System.Windows.Forms.Label();
   ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
   this.SuspendLayout();
   //
   // label1
   //
   this.label1.AutoSize = true;
   this.label1.Location = new System.Drawing.Point(21, 18);
   this.label1.Name = "label1";
   this.label1.Size = new System.Drawing.Size(71, 13);
   this.label1.TabIndex = 5;
   this.label1.Text = "Starting Row:";
   //
   // label2
   //
   this.label2.AutoSize = true;
   this.label2.Location = new System.Drawing.Point(12, 77);
   this.label2.Name = "label2";
   this.label2.Size = new System.Drawing.Size(83, 13);
   this.label2.TabIndex = 1;
   this.label2.Text = "Window Height:";
   //
   // label3
   //
   this.label3.AutoSize = true;
   this.label3.Location = new System.Drawing.Point(12, 49);
   this.label3.Name = "label3";
   this.label3.Size = new System.Drawing.Size(84, 13);
   this.label3.TabIndex = 2;
   this.label3.Text = "Starting Column:";
   //
   // label4
   //
   this.label4.AutoSize = true;
   this.label4.Location = new System.Drawing.Point(12, 105);
   this.label4.Name = "label4";
   this.label4.Size = new System.Drawing.Size(80, 13);
   this.label4.TabIndex = 3;
   this.label4.Text = "Window Width:";
   //
   // textBoxStartingRow
   //
   this.textBoxStartingRow.AcceptsTab = true;
   this.textBoxStartingRow.Location = new System.Drawing.Point(102, 15);
   this.textBoxStartingRow.Name = "textBoxStartingRow";
   this.textBoxStartingRow.Size = new System.Drawing.Size(76, 20);
   this.textBoxStartingRow.TabIndex = 0;
   this.textBoxStartingRow.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxStartingRow_Validating);
   //
   // textBoxWindowHeight
   //
   this.textBoxWindowHeight.Location = new System.Drawing.Point(101, 74);
   this.textBoxWindowHeight.Name = "textBoxWindowHeight";
   this.textBoxWindowHeight.Size = new System.Drawing.Size(76, 20);
   this.textBoxWindowHeight.TabIndex = 2;
   this.textBoxWindowHeight.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxWindowHeight_Validating);
   //
   // textBoxStartingColumn
   //
   this.textBoxStartingColumn.Location = new System.Drawing.Point(102, 46);
   this.textBoxStartingColumn.Name = "textBoxStartingColumn";
   this.textBoxStartingColumn.Size = new System.Drawing.Size(76, 20);
   this.textBoxStartingColumn.TabIndex = 1;
   this.textBoxStartingColumn.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxStartingColumn_Validating);
   //
   // textBoxWindowWidth
   //
   this.textBoxWindowWidth.Location = new System.Drawing.Point(101, 100);
   this.textBoxWindowWidth.Name = "textBoxWindowWidth";
   this.textBoxWindowWidth.Size = new System.Drawing.Size(76, 20);
   this.textBoxWindowWidth.TabIndex = 3;
   this.textBoxWindowWidth.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxWindowWidth_Validating);
   //
   // buttonApply
   //
   this.buttonApply.Location = new System.Drawing.Point(103, 128);
   this.buttonApply.Name = "buttonApply";
   this.buttonApply.Size = new System.Drawing.Size(75, 23);
   this.buttonApply.TabIndex = 4;
   this.buttonApply.Text = "Save";
   this.buttonApply.UseVisualStyleBackColor = true;
   this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
   //
   // errorProvider
   //
   this.errorProvider.ContainerControl = this;
   //
   // labelSaved
   //
   this.labelSaved.AutoSize = true;
   this.labelSaved.ForeColor = System.Drawing.Color.Green;
   this.labelSaved.Location = new System.Drawing.Point(48, 162);
   this.labelSaved.Name = "labelSaved";
   this.labelSaved.Size = new System.Drawing.Size(133, 13);
   this.labelSaved.TabIndex = 6;
   this.labelSaved.Text = "Window Properties Saved.";
   this.labelSaved.Visible = false;
   //
   // WindowProperties
   //
   this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
   this.ClientSize = new System.Drawing.Size(196, 188);
   this.Controls.Add(this.labelSaved);
   this.Controls.Add(this.buttonApply);
   this.Controls.Add(this.textBoxWindowWidth);
   this.Controls.Add(this.textBoxStartingColumn);
   this.Controls.Add(this.textBoxWindowHeight);
   this.Controls.Add(this.textBoxStartingRow);
   this.Controls.Add(this.label4);
   this.Controls.Add(this.label3);
   this.Controls.Add(this.label2);
   this.Controls.Add(this.label1);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
   this.MaximizeBox = false;
   this.MinimizeBox = false;
   this.Name = "WindowProperties";
   this.ShowIcon = false;
   this.ShowInTaskbar = false;
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
   this.Text = "Window Properties";
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WindowProperties_FormClosing);
   ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();

  }
 }
}
