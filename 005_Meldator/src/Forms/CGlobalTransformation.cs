using System.Collections.Generic;

namespace Meldator.Forms
{
    /// <summary>
    /// One global transformation as GlobalTransforms keeps it in global_transformations/global.json:
    /// what to find (text, match type, case, element type, rows and columns), what to replace it
    /// with, which element the change applies to, and the element transformations to apply.
    /// </summary>
    public class CGlobalTransformation
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// "" for any element type.
        /// </summary>
        public string ElementType { get; set; }

        /// <summary>
        /// "" for the found element, "next" or "previous" for its neighbours.
        /// </summary>
        public string ApplyTo { get; set; }
        public string ApplyToElementType { get; set; }

        /// <summary>
        /// "screen" (first match on the screen) or "element" (every match).
        /// </summary>
        public string RestrictType { get; set; }

        /// <summary>
        /// "contains", "begins", "ends", "matches" or "regex".
        /// </summary>
        public string MatchType { get; set; }
        public bool MatchCase { get; set; }
        public string FindText { get; set; }

        public bool ReplaceEnabled { get; set; }
        public string ReplaceText { get; set; }
        public bool ReplaceAll { get; set; }

        /// <summary>
        /// Insert a new element instead of transforming the found one.
        /// </summary>
        public bool Insert { get; set; }

        /// <summary>
        /// Start and end both 0 means every row (or column).
        /// </summary>
        public int StartRow { get; set; }
        public int EndRow { get; set; }
        public int StartCol { get; set; }
        public int EndCol { get; set; }

        /// <summary>
        /// The element transformation objects, as parsed JSON.
        /// </summary>
        public List<object> Transformations { get; set; }

        public CGlobalTransformation()
        {
            Name = string.Empty;
            Description = string.Empty;
            Enabled = true;
            ElementType = string.Empty;
            ApplyTo = string.Empty;
            ApplyToElementType = string.Empty;
            RestrictType = "screen";
            MatchType = "contains";
            FindText = string.Empty;
            ReplaceText = string.Empty;
        }
    }
}
