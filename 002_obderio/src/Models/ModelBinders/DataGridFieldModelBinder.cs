/*
 * Copies posted values into the cells of a data grid field, then runs the inherited property
 * binding on the field itself. Keys under the model name plus ".Cell" are enumerated, and each one
 * is matched for a "row,column" pair. The matching cell receives the posted text. A text-facet
 * value that fails validation, and then fails parsing or revalidation, is still stored and marked
 * as manual input.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using ixrinia.Fields;
using ixrinia.Objects;

namespace obderio.Models.ModelBinders
{
    public class DataGridFieldModelBinder : FieldModelBinder
    {
        #region Overrides of FieldModelBinder

        protected override object BindFieldModel(ModelBindingContext bindingContext, IField field)
        {
            var dataGridField = field as IDataGridField;
            // Any field that is not a data grid yields null rather than falling back to the
            // inherited binding.
            if (dataGridField == null) return null;

            var cellPrefix = $"{bindingContext.ModelName}.Cell";
            // When no cell keys were posted, or keys cannot be enumerated below, only the
            // inherited binding runs.
            if (!bindingContext.ValueProvider.ContainsPrefix(cellPrefix)) return base.BindFieldModel(bindingContext, field);

            var enumerableValueProvider = bindingContext.ValueProvider as IEnumerableValueProvider;
            if (enumerableValueProvider == null) return base.BindFieldModel(bindingContext, field);

            // Each entry maps a key below the prefix to the full posted name. The full name is
            // what is read and what model errors are recorded against.
            var keys = enumerableValueProvider.GetKeysFromPrefix(cellPrefix) as IDictionary<string, string>;
            var regex = new Regex(@"(?<Row>[0-9]+),(?<Column>[0-9]+)");

            foreach( var key in keys )
            {
                // The first digits-comma-digits run in the key is used, so a key containing "4,7"
                // targets row 4, column 7. Without a match both groups have empty values, TryParse
                // fails and the key is skipped.
                var match = regex.Match(key.Key);
                var rowMatch = match.Groups["Row"];
                var columnMatch = match.Groups["Column"];

                int row, column;
                if( rowMatch != null && columnMatch != null && int.TryParse(rowMatch.Value, out row) && int.TryParse(columnMatch.Value, out column) )
                {
                    var dataGridCell = (dataGridField).Rows[row].FindCellByColumnIndex(column);
                    var valueProviderResult = bindingContext.ValueProvider.GetValue(key.Value);

                    if ( dataGridCell != null && valueProviderResult != null )
                    {
                        var attempt = valueProviderResult.AttemptedValue;
                        var textFacet = dataGridCell as ITextFacet;

                        // Parsing runs only after the facet rejects the raw value. Accepted
                        // values, and cells without a text facet, take the original posted text.
                        if (textFacet != null && !textFacet.Validate(ref attempt))
                        {
                                var parsedSuccess = textFacet.TryParse(ref attempt);

                                if (parsedSuccess && textFacet.Validate(ref attempt))
                                {
                                    dataGridCell.Text = attempt;
                                }
                                else
                                {
                                    // The error is only added when the facet supplies a message,
                                    // but the rejected text is stored either way and the cell is
                                    // flagged with ManualInput.
                                    if (!string.IsNullOrEmpty(textFacet.NonParsableString))
                                    {
                                        bindingContext.ModelState.AddModelError(key.Value, textFacet.NonParsableString);
                                    }

                                    dataGridCell.Text = attempt;
                                    dataGridCell.AsDependent().ManualInput = true;
                                }
                        }
                        else
                        {
                            dataGridCell.Text = valueProviderResult.AttemptedValue;
                        }
                    }
                }
            }

            return base.BindFieldModel(bindingContext, field);
        }

        #endregion
    }
}
