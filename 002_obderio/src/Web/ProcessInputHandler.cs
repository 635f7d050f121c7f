/*
 * Applies one converted browser action to the emulated screens. The target screen and field are
 * found by ID on the active or master screen, focus is moved, including the current cell of a data
 * grid, and the screen's output variables are assigned. The action text is then dispatched: text
 * in parentheses names an event raised through the event queue, and text in braces is parsed as a
 * key and issued to the screen. Event handlers can veto the later steps, and a veto is reported as
 * a false return that stops the key step.
 */
using System;
using System.Linq;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Utilities;
using IDataGridCell = ixrinia.Fields.IDataGridCell;
using IField = ixrinia.Fields.IField;
using IScreen = ixrinia.Fields.IScreen;

namespace obderio.Web
{
	public class ProcessInputHandler : IProcessInputHandler
	{
		/// <summary>
		/// Inclusive range of screen property codes that TriggerScreenEvent is allowed to raise.
		/// </summary>
		private const int FirstScreenEventCode = 209;
		private const int LastScreenEventCode = 212;

		private IKeyIssuer KeyIssuer { get; }

		private IDisplayManager DisplayManager { get; }

		private IEventQueue EventQueue { get; }

		public ProcessInputHandler(IDisplayManager displayManager, IEventQueue eventQueue, IKeyIssuer keyIssuer)
		{
			DisplayManager = displayManager;
			EventQueue = eventQueue;
			KeyIssuer = keyIssuer;
		}

		public void ProcessFields(ActionConversionResult action)
		{
			Field inputField;
			var targetScreen = FindTargetScreen(action.InputScreen, action.InputFieldID, out inputField);

			if (targetScreen == null)
			{
				return;
			}

			// Transitional screens accept no input, so the action is dropped before focus or
			// variables change.
			if (targetScreen.Transitional) return;
			ApplyFocusToScreen(action);

			//  Set the output variables for the screen before sending the key.
			targetScreen.AssignVariables();

			if (inputField != null)
			{
				SendKey(targetScreen, inputField, action);
			}
			else
			{
				SendKey(targetScreen, action);
			}
		}

		public Screen FindTargetScreen(InputScreenType inputScreen, int fieldID, out Field inputField)
		{
			var activeScreen = DisplayManager.ActiveScreen;
			var masterScreen = DisplayManager.MasterScreen;

			inputField = null;

			// An explicit choice of active or master screen wins whenever that screen exists, even
			// if the field ID is not on it, and inputField is then null. Otherwise the active
			// screen is searched first, then the master screen, and null is returned if neither
			// has the field.
			if (inputScreen == InputScreenType.ActiveScreen && activeScreen != null)
			{
				inputField = (Field)activeScreen.FindFieldById((uint)fieldID);
				return (Screen)activeScreen;
			}
			if (inputScreen == InputScreenType.MasterScreen && masterScreen != null)
			{
				inputField = (Field)masterScreen.FindFieldById((uint)fieldID);
				return (Screen)masterScreen;
			}
			if (activeScreen != null)
			{
				inputField = (Field)activeScreen.FindFieldById((uint)fieldID);
			}
			if (inputField != null)
			{
				return (Screen)activeScreen;
			}
			if (masterScreen != null)
			{
				inputField = (Field)masterScreen.FindFieldById((uint)fieldID);
			}
			if (inputField != null)
			{
				return (Screen)masterScreen;
			}

			return null;
		}

		public void ApplyFocusToScreen(ActionConversionResult action)
		{
			Field focusField = null;

			// A focus ID of -1 means the action carries no focus change.
			if (-1 == action.InputFocusID)
			{
				return;
			}

			var screen = FindTargetScreen(action.FocusScreen, action.InputFocusID, out focusField);

			if (screen == null)
			{
				return;
			}

			var focusedDataGrid = focusField as DataGridField;
			if (focusedDataGrid != null)
			{
				var focusedCell = GetCellByAction(focusedDataGrid, action);

				if (focusedCell != null)
				{
					focusedDataGrid.RowIndex = focusedCell.RowIndex;
					focusedDataGrid.ColIndex = focusedCell.ColumnPtr.Index;
				}
			}

			screen.ActiveControl = focusField;
		}

		private void RequestOpenAccessDataSourcesRange(DataGridField dataGridField, int pageNumber)
		{
			if (dataGridField.DataGridSource == null)
			{
				return;
			}

			if (pageNumber < 0)
			{
				return;
			}

			dataGridField.OpenAccessDataSource.ActivePage = pageNumber;
			// The data source is asked for the block that starts at the page's first row; for
			// example page 2 with BlockSize 50 requests from row 100.
			dataGridField.DataGridSource.Request(pageNumber * dataGridField.BlockSize);
		}

		private static DataGridCell GetCellByRowIndexColumnIndex(DataGridField dataGridField, int rowIndex, int columnIndex)
		{
			// Out-of-range indexes return null instead of throwing, so callers can try several
			// index pairs.
			if (rowIndex < 0 || rowIndex >= dataGridField.Rows.Count)
			{
				return null;
			}
			if (columnIndex < 0 || columnIndex >= dataGridField.Columns.Count)
			{
				return null;
			}

			return dataGridField.Rows[rowIndex]?.FindCellByColumnIndex(columnIndex);
		}

		private static IDataGridCell GetCellByAction(DataGridField dataGridField, ActionConversionResult action)
		{
			// The focus row and column are tried first, then the input row and column, and last
			// the first editable cell of the input row.
			IDataGridCell cell = GetCellByRowIndexColumnIndex(dataGridField, action.InputFocusRow, action.InputFocusColumn);
			if (cell != null)
			{
				return cell;
			}

			cell = GetCellByRowIndexColumnIndex(dataGridField, action.InputRow, action.InputColumn);

			if (cell == null && action.InputRow >= 0 && action.InputRow < dataGridField.Rows.Count)
			{
				cell =  dataGridField.Rows[action.InputRow].FirstOrDefault(c => !c.ReadOnly);
			}

			return cell;
		}

		private void SendKey(Screen targetScreen, ActionConversionResult action)
		{
			SendKey(targetScreen, null, action);
		}

		private void TriggerScreenEvent(Screen targetScreen, ActionConversionResult action)
		{
			var actionEvent = action.InputAction.Trim('(', ')');

			var meta = ObjectMetaInfoRegistry.Get(typeof(Screen));
			// Names the Screen metadata does not know map to -1 and raise no event.
			var actionEventProperty = meta.Properties[actionEvent]?.PropertyCode ?? -1;

			if (actionEventProperty >= FirstScreenEventCode && actionEventProperty <= LastScreenEventCode)
			{
				EventQueue.TriggerEvent(targetScreen, null, (ScreenPropertyCodes)actionEventProperty);
			}
		}

		private bool TriggerActionFieldEvent(Screen targetScreen, Field actionField, int eventCode)
		{
			//  Actually packaged events
			var result = TriggerResult.None;
			result = EventQueue.TriggerEvent(targetScreen, actionField, (FieldPropertyCodes)eventCode);

			// Any result other than None means a handler took or refused the event, so the buddy
			// value is not set and the key step is skipped.
			if (result != TriggerResult.None)
			{
				return false;
			}

			var field = actionField as IBuddyFacet;
			field?.SetBuddyValue();
			return true;
		}

		public bool TriggerActionFieldEvent(Screen targetScreen, Field actionField, ActionConversionResult action)
		{
			var actionEvent = action.InputAction;
			switch (actionEvent)
			{
				case "(OnOpenAccessPaging)":
					if (actionField is DataGridField dataGridField)
					{
						// For paging, OldOptionValue carries the page number.
						RequestOpenAccessDataSourcesRange(dataGridField, Convert.ToInt32(action.OldOptionValue));
					}
					break;

				case "(OnSelChanged)":
					var parentMeta = ObjectMetaInfoRegistry.Get(actionField.FieldParent);
					var propertyMetaChanging = parentMeta.Properties["OnSelChanging"];
					var propertyMetaChanged = parentMeta.Properties["OnSelChanged"];
					var result = EventQueue.TriggerEvent(targetScreen, actionField.FieldParent, propertyMetaChanging.PropertyCode);

					// A veto on OnSelChanging stops the change before the tab page or navigation
					// group index is moved.
					if (result != TriggerResult.None)
						break;

					if (actionField is ITabPageField && actionField.FieldParent is ITabControlField tabControl)
					{
						tabControl.ActivePageIndex = ((ITabPageField)actionField).Index;
					}
					else if (actionField is ISmartNavGroupField && actionField.FieldParent is ISmartNavField)
					{
						((ISmartNavField)actionField.FieldParent).ActiveGroupIndex = ((ISmartNavGroupField)actionField).Index;
					}

					// OnSelChanged and then OnClick are raised on the parent only while no handler
					// stops the chain.
					result = EventQueue.TriggerEvent(targetScreen, actionField.FieldParent, propertyMetaChanged.PropertyCode);

					if (result != TriggerResult.None)
						break;

					EventQueue.TriggerEvent(targetScreen, actionField.FieldParent, FieldPropertyCodes.OnClick);
					break;

				default:
					var chars = new[] { '(', ')' };

					var actionEventName = action.InputAction.Trim(chars);

					var meta = ObjectMetaInfoRegistry.Get(actionField.Type);
					var actionEventProperty = meta.Properties[actionEventName]?.PropertyCode ?? -1;

					switch ((FieldPropertyCodes)actionEventProperty)
					{
						case FieldPropertyCodes.OnActionF7:
						case FieldPropertyCodes.OnActionQueryF7:
							// Function-key actions send their key to the field first and then
							// raise the matching event.
							actionField.SendActionKey(Actions.HelpKeys);
							EventQueue.TriggerEvent(targetScreen, actionField, (FieldPropertyCodes)actionEventProperty);
							break;

						case FieldPropertyCodes.OnClick:
							// A click raises OnAction first, and OnClick then goes through the
							// helper, whose veto result is returned.
							EventQueue.TriggerEvent(targetScreen, actionField, FieldPropertyCodes.OnAction);
							return TriggerActionFieldEvent(targetScreen, actionField, actionEventProperty);

						case FieldPropertyCodes.OnActionF8:
						case FieldPropertyCodes.OnActionQueryF8:
							actionField.SendActionKey(Actions.FindKeys);
							EventQueue.TriggerEvent(targetScreen, actionField, (FieldPropertyCodes)actionEventProperty);
							break;

						case FieldPropertyCodes.OnActionF9:
							actionField.SendActionKey(Actions.GoToKeys);
							EventQueue.TriggerEvent(targetScreen, actionField, (FieldPropertyCodes)actionEventProperty);
							break;

						case FieldPropertyCodes.OnActionF12:
							actionField.SendActionKey(Actions.JumpNextKeys);
							EventQueue.TriggerEvent(targetScreen, actionField, (FieldPropertyCodes)actionEventProperty);
							break;

						case FieldPropertyCodes.OnEditOpen:
							// OnEditOpen is only raised by data grids; the cell briefly gets the
							// old value so handlers see it during the event.
							var field = (DataGridField) actionField;
							field.GridOptions.LastOption = action.LastOption;

							var cell = GetCellByAction(field, action);
							if (cell != null)
							{
								cell.Text = action.OldOptionValue;
							}

							var actionResult = EventQueue.TriggerEvent(targetScreen, actionField, FieldPropertyCodes.OnEditOpen);
							// Unless a handler denies the edit, the new option value is written
							// and a Return key update follows.
							if (TriggerResult.Denied != actionResult && TriggerResult.DeniedActiveX != actionResult)
							{
								if (cell != null)
								{
									cell.Text = action.LastOption;
								}
								DisplayManager.Update(VirtualKey.Return, actionField, null);
							}
							break;

						default:
							// Other known field events go through the helper; an unknown name
							// yields -1 and raises nothing.
							if (actionEventProperty > 0)
								return TriggerActionFieldEvent(targetScreen, actionField, actionEventProperty);
							break;
					}
					break;
			}
			return true;
		}

		private bool TriggerEvents(Screen targetScreen, Field actionField, ActionConversionResult action)
		{
			if (actionField == null)
			{
				TriggerScreenEvent(targetScreen, action);
			}
			else
			{
				return TriggerActionFieldEvent(targetScreen, actionField, action);
			}
			return true;
		}

		private void SendKey(Screen targetScreen, Field actionField, ActionConversionResult action)
		{
			// Event actions come first, and a false result ends processing; an action that starts
			// with neither "(" nor "{" does nothing.
			if (action.InputAction.StartsWith("(", StringComparison.Ordinal) && !TriggerEvents(targetScreen, actionField, action))
			{
				return;
			}

			if (action.InputAction.StartsWith("{", StringComparison.Ordinal))
			{
				var key = VirtualKeyDescriptions.Parse(action.InputAction);
				KeyIssuer.IssueKey(targetScreen, key);
			}
		}
	}
}
