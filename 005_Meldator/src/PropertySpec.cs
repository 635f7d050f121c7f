using System;
using System.Collections;

namespace Meldator
{
    /// <summary>
    /// One property offered by a PropertyBag: its name, type, category and description for the
    /// grid, the default value, the editor and converter the grid uses for it, and the element
    /// transformation it stands for (object type, attribute name, kind of value, inclusion rule).
    /// </summary>
    public class PropertySpec : IExtendedPropertySpec
    {
        private Attribute[] m_Attributes;
        private string m_sCategory;
        private string m_sConverterTypeName;
        private object m_DefaultValue;
        private string m_sDescription;
        private string m_sEditorTypeName;
        private string m_sName;
        private string m_sTypeName;

        public PropertySpec(string name, string type)
            : this(name, type, null, null, null)
        {
        }

        public PropertySpec(string name, Type type)
            : this(name, type.AssemblyQualifiedName, null, null, null)
        {
        }

        public PropertySpec(string name, Type type, string category, string description)
            : this(name, type.AssemblyQualifiedName, category, description, null)
        {
        }

        public PropertySpec(string name, string type, string category, string description, object defaultValue)
        {
            m_sName = name;
            m_sTypeName = type;
            m_sCategory = category;
            m_sDescription = description;
            m_DefaultValue = defaultValue;
            m_Attributes = null;

            TypeOf = string.Empty;
            ObjType = string.Empty;
            HelpUrl = string.Empty;
            CategoryUrl = string.Empty;
            TransformationName = name;
            TransformationValue = string.Empty;
            IncludeAttribute = string.Empty;
            IncludeValue = string.Empty;
            ChangeEvent = string.Empty;
            Pattern = string.Empty;
        }

        /// <summary>
        /// An empty or null editor or converter name means the grid's default for the type.
        /// </summary>
        public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editorTypeName, string typeConverterTypeName)
            : this(name, type.AssemblyQualifiedName, category, description, defaultValue)
        {
            m_sEditorTypeName = editorTypeName;
            m_sConverterTypeName = typeConverterTypeName;
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editor, string typeConverterTypeName)
            : this(name, type, category, description, defaultValue, editor?.AssemblyQualifiedName, typeConverterTypeName)
        {
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue, string editorTypeName, Type typeConverter)
            : this(name, type, category, description, defaultValue, editorTypeName, typeConverter?.AssemblyQualifiedName)
        {
        }

        public PropertySpec(string name, Type type, string category, string description, object defaultValue, Type editor, Type typeConverter)
            : this(name, type, category, description, defaultValue, editor?.AssemblyQualifiedName, typeConverter?.AssemblyQualifiedName)
        {
        }

        #region Grid properties
        public Attribute[] Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        public string Category
        {
            get { return m_sCategory; }
            set { m_sCategory = value; }
        }

        public string ConverterTypeName
        {
            get { return m_sConverterTypeName; }
            set { m_sConverterTypeName = value; }
        }

        public object DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        public string Description
        {
            get { return m_sDescription; }
            set { m_sDescription = value; }
        }

        public string EditorTypeName
        {
            get { return m_sEditorTypeName; }
            set { m_sEditorTypeName = value; }
        }

        /// <summary>
        /// The display name: what the grid shows and what the collection is searched by.
        /// </summary>
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public string TypeName
        {
            get { return m_sTypeName; }
            set { m_sTypeName = value; }
        }
        #endregion

        #region Transformation properties
        /// <summary>
        /// The kind of value ("color", "point", "size", "image", "option", "event", "longtext",
        /// "sql"), empty for plain text.
        /// </summary>
        public string TypeOf { get; set; }

        /// <summary>
        /// The JSON object the attribute is written in (for example "css"); empty for the top
        /// level.
        /// </summary>
        public string ObjType { get; set; }

        /// <summary>
        /// The raw attribute name written in the transformation.
        /// </summary>
        public string TransformationName { get; set; }

        /// <summary>
        /// The value recorded for the attribute when no element JSON holds it.
        /// </summary>
        public string TransformationValue { get; set; }

        public string HelpUrl { get; set; }
        public string CategoryUrl { get; set; }

        /// <summary>
        /// The property is only applied when IncludeAttribute holds IncludeValue.
        /// </summary>
        public string IncludeAttribute { get; set; }
        public string IncludeValue { get; set; }

        public bool RequiredForInsertedElement { get; set; }
        public bool NoTransformation { get; set; }
        public string ChangeEvent { get; set; }
        public string Pattern { get; set; }
        #endregion

        /// <summary>
        /// The values a list property offers; null for a property without a list.
        /// </summary>
        public virtual ICollection GetList()
        {
            return null;
        }
    }
}
