/*
 * Turns the fields of a control canvas into view models, one per recognised field, and keeps them
 * in a dictionary keyed by field ID. The constructor stores the browser capabilities first and
 * then walks the canvas children. Each field is matched by interface to a concrete view model that
 * receives the same capabilities and HTTP settings. Panel, content placeholder, smart navigation
 * and tab control fields also receive the child form passed in.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using obderio.Web;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.ViewModels.Session.Controls;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using ixrinia.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace obderio.ViewModels.Session {
	public class CanvasViewModel {
		/// <summary>
		/// Set before the child controls are built, because CreateControlViewModel reads it for
		/// every field.
		/// </summary>
		HttpBrowserCapabilitiesBase BrowserCapabilities { get; }

		public IDictionary<int, FieldViewModelBase> ChildControls { get; }

		public CanvasViewModel( HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IControlCanvas controlCanvas, FormViewModel childForm ) {
			BrowserCapabilities = browserCapabilities;
			ChildControls = CreateChildControls( httpSettings, controlCanvas, childForm );
		}

		/// <summary>
		/// Fields that match no case produce null and are skipped, so the dictionary can hold fewer
		/// entries than the canvas has children. Two children with the same ID make Dictionary.Add
		/// throw ArgumentException and abort construction.
		/// </summary>
		private IDictionary<int, FieldViewModelBase> CreateChildControls( IHttpSettings httpSettings, IControlCanvas controlCanvas, FormViewModel childForm ) {
			var childControls = new Dictionary<int, FieldViewModelBase>();
			foreach( IField field in controlCanvas.Children ) {
				FieldViewModelBase childControl = CreateControlViewModel( field, httpSettings, childForm );
				if( childControl != null ) {
					childControls.Add( field.ID, childControl );
				}
			}
			return childControls;
		}

		private FieldViewModelBase CreateControlViewModel( IField field, IHttpSettings httpSettings, FormViewModel childForm )
		{
			// Cases are tested top to bottom and the first matching interface wins. A field
			// implementing several of these interfaces gets the view model of the earliest case,
			// so reordering the cases can change which view model is built.
			switch( field )
			{
				case ILabelField labelField:
					return new LabelViewModel( BrowserCapabilities, httpSettings, labelField );

				case IComboBoxField comboBoxField:
					return new DropDownComboBoxViewModel( BrowserCapabilities, httpSettings, comboBoxField );

				case ICommandButtonField commandButtonField:
					return new CommandButtonViewModel( BrowserCapabilities, httpSettings, commandButtonField );

				case ICheckBoxField checkBoxField:
					return new CheckBoxViewModel( BrowserCapabilities, httpSettings, checkBoxField );

				case IDataField dataField:
					return new DataViewModel( BrowserCapabilities, httpSettings, dataField );

				case IDataGridField dataGridField:
					// The same field type yields one of two view models: the grid with columns
					// when ShowColumns is true, otherwise the columnless variant.
					if (dataGridField.ShowColumns)
						return new DataGridViewModel(BrowserCapabilities, httpSettings, dataGridField);
					else
						return new DataGridColumnlessViewModel(BrowserCapabilities, httpSettings, dataGridField);

                case IDateComboField dateComboField:
					return new DateComboBoxViewModel( BrowserCapabilities, httpSettings, dateComboField );

				case IFrameField frameField:
					return new FrameViewModel( BrowserCapabilities, httpSettings, frameField );

				case IGoogleMapField googleMapField:
					return new GoogleMapViewModel( BrowserCapabilities, httpSettings, googleMapField );

				case IGoogleBarChartField googleBarChartField:
					return new GoogleBarChartViewModel( BrowserCapabilities, httpSettings, googleBarChartField );

				case IGooglePieChartField googlePieChartField:
					return new GooglePieChartViewModel( BrowserCapabilities, httpSettings, googlePieChartField );

				case IHtmlField htmlField:
					return new HtmlViewModel( BrowserCapabilities, httpSettings, htmlField );

				case IIframeField iframeField:
					return new IframeViewModel( BrowserCapabilities, httpSettings, iframeField );

				case IListBoxField listBoxField:
					return new ListBoxViewModel( BrowserCapabilities, httpSettings, listBoxField );

				case IMenuButtonField menuButtonField:
					return new MenuButtonViewModel( BrowserCapabilities, httpSettings, menuButtonField );

				case INumericComboField numericComboField:
					return new NumericComboViewModel( BrowserCapabilities, httpSettings, numericComboField );

				case IOptionButtonField optionButtonField:
					return new OptionButtonViewModel( BrowserCapabilities, httpSettings, optionButtonField );

				case IPanelField panelField:
					return new PanelViewModel( BrowserCapabilities, httpSettings, panelField, childForm );

				case IPictureBoxField pictureBoxField:
					return new PictureBoxViewModel( BrowserCapabilities, httpSettings, pictureBoxField );

				case IContentPlaceholderField contentPlaceholderField:
					return new ContentPlaceHolderViewModel( BrowserCapabilities, httpSettings, contentPlaceholderField, childForm );

				case IProgressBarField progressBarField:
					return new ProgressBarViewModel( BrowserCapabilities, httpSettings, progressBarField );

				case ISmartNavField smartNavField:
					return new SmartNavViewModel( BrowserCapabilities, httpSettings, smartNavField, childForm );

				case ITabControlField tabControlField:
                    return new TabControlViewModel( BrowserCapabilities, httpSettings, tabControlField, childForm );

				case ITextBoxField textBoxField:
					return new TextBoxViewModel( BrowserCapabilities, httpSettings, textBoxField );

				case ITrackBarField trackBarField:
					return new TrackBarViewModel( BrowserCapabilities, httpSettings, trackBarField );

				case IUpDownField upDownField:
					return new UpDownViewModel( BrowserCapabilities, httpSettings, upDownField );
			}
			// Reached for any field type not listed above; CreateChildControls drops it.
			return null;
		}
	}
}
