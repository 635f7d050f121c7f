/*
 * Represents a ushort setting that either has its own value or inherits one from elsewhere. While
 * Inherit is true, equality and hashing ignore the stored Value, so all inheriting instances
 * compare equal. The type converter attribute connects the class to CUShortWithInheritConverter
 * for display and editing.
 */
using System;
using System.ComponentModel;
using System.Xml;
using Meldator.HelperClasses.TypeConverters;
using Meldator.HelperClasses.TypeEditors;

namespace Meldator.HelperClasses.Types
{
    [TypeConverter(typeof(CUShortWithInheritConverter))]
    public class CUShortWithInherit : IEquatable<CUShortWithInherit>
    {
        public bool Inherit { get; set; }
        public ushort Value { get; set; }

        public CUShortWithInherit()
        {
            
            Inherit = true;
            Value = 0;
            
        }

        public CUShortWithInherit(ushort nValue)
        {
            Inherit = false;
            Value = nValue;
        }

        /// <summary>
        /// An absent element means inherit. A present one must hold a number from 0 to 65535, or
        /// Convert.ToUInt16 throws, for example on "abc" or "70000".
        /// </summary>
        public CUShortWithInherit(XmlNode Node)
        {
            Inherit = true;
            Value = 0;
            if (Node != null)
            {
                Inherit = false;
                Value = Convert.ToUInt16(Node.InnerText);
            }
        }

        public bool Equals(CUShortWithInherit Parm)
        {
            // Check if the parameter is null
            if (Parm == (object)null) { return false; }

            // Check for same reference
            if (ReferenceEquals(this, Parm)) { return true; }

            // Check for different type
            if (GetType() != Parm.GetType()) { return false; }

            // Compare properties
            if (Inherit != Parm.Inherit) { return false; }
            // The Inherit flags already match here, so Value matters only for non-inheriting
            // pairs. Two inheriting instances holding 5 and 9 are equal, but explicit values of 5
            // and 9 are not.
            if (!Inherit && Value != Parm.Value) { return false; }

            return true;
        }



        // Overriding the == operator
        public static bool operator ==(CUShortWithInherit LHS, CUShortWithInherit RHS)
        {
            // Comparing through object avoids calling this operator recursively. Two nulls are
            // equal, and a null left side never equals a non-null right side.
            if (LHS == (object)null)
            {
                if (RHS == (object)null) { return true; }
                return false;
            }
            return LHS.Equals(RHS);
        }

        // Overriding the != operator
        public static bool operator !=(CUShortWithInherit lhs, CUShortWithInherit rhs)
        {
            return !(lhs == rhs);
        }

        // Overriding the Equals method
        public override bool Equals(object obj)
        {
            return Equals(obj as CUShortWithInherit);
        }

        // Overriding GetHashCode
        public override int GetHashCode()
        {
            // The hash ignores Value while inheriting, so two equal inheriting instances with
            // different Values hash the same.
            return Inherit ? Inherit.GetHashCode() : (Inherit, Value).GetHashCode();
        }



    }
}
