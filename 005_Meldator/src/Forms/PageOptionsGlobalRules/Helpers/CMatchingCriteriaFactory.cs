/*
 * Creates criterion objects from an EMatchingCriteriaTypes value, and builds the list view item
 * and tool tip text that show one criterion. Each tool tip depends on the criterion's concrete
 * type and shows that type's own values.
 */
using System;
using System.Windows.Forms;

namespace Meldator.Forms.PageOptionsGlobalRules.Helpers
{
    public class CMatchingCriteriaFactory
    {
        /// <summary>
        /// Any value not handled below returns a CNullMatchingCriterion, so callers always get an
        /// object back and never null.
        /// </summary>
        public static CMatchingCriterion CreateMatchingCriterion(EMatchingCriteriaTypes Type)
        {
            switch (Type)
            {
                case EMatchingCriteriaTypes.TEXT:
                    return new CTextMatchingCriterion();
                case EMatchingCriteriaTypes.FIELD:
                    return new CFieldMatchingCriterion();
                case EMatchingCriteriaTypes.WINDOW:
                    return new CWindowMatchingCriterion();
                case EMatchingCriteriaTypes.DISPLAYFILE:
                    return new CDisplayFileMatchingCriterion();
                default:
                    return new CNullMatchingCriterion();
            }
        }

        /// <summary>
        /// Tag carries the criterion's position in its rule, the same index that
        /// GetMatchingCriterionAt and MoveMatchingCriterion take.
        /// </summary>
        public static ListViewItem CreateMatchingCriterionListItem(int nIndex, IMatchingCriterion Criterion)
        {
            return new ListViewItem()
            {
                Tag = nIndex,
                Text = Criterion.Name,
                ToolTipText = CreateMatchingCriterionToolTipText(Criterion),
            };
        }

        public static string CreateMatchingCriterionToolTipText(IMatchingCriterion Criterion)
        {
            // The checked classes do not derive from one another, so the order of these tests does
            // not change the result. For example, text "MAIN" at row 1, column 2, length 4 with
            // matcher "equals" gives "Text matches 'MAIN' at (1, 2, length 4) using matcher
            // equals".
            if (Criterion is CTextMatchingCriterion)
            {
                CTextMatchingCriterion Text = (Criterion as CTextMatchingCriterion);
                return string.Format("Text matches '{0}' at ({1}, {2}, length {3}) using matcher {4}", Text.Text, Text.Row, Text.Column, Text.Length, Text.Matcher);
            }
            else if (Criterion is CFieldMatchingCriterion)
            {
                CFieldMatchingCriterion Field = (Criterion as CFieldMatchingCriterion);
                // A length of -1 means the length is left out, so row 5, column 10 gives "Field
                // exists at (5, 10)". A length of 8 gives "Field exists at (5, 10, length 8)".
                string FieldLengthStr = (Field.Length != -1 ? string.Format(", length {0}", Field.Length) : string.Empty);
                return string.Format("Field exists at ({0}, {1}{2})", Field.Row, Field.Column, FieldLengthStr);
            } 
            else if (Criterion is CDisplayFileMatchingCriterion)
            {
                CDisplayFileMatchingCriterion DClass = (Criterion as CDisplayFileMatchingCriterion);
                return "Qualified Display File name matches '" + DClass.Text + "' using matcher " + DClass.Matcher;
            }
            else if (Criterion is CWindowMatchingCriterion)
            {
                return "Screen is a Window";
            }

            // A null criterion, a CNullMatchingCriterion or any other type gets an empty tool tip.
            return string.Empty;
        }
    }
}
