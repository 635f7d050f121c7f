// Stand-in for the session engine (ixrinia.*) that obderio runs on: a screen, which holds its fields and the keys typed into it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using ixrinia.Objects;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace ixrinia.ApplicationContext
{
    public class ScreenId : IScreenID
    {
        public ScreenId(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>A key typed into a screen: the key (or None for plain text), its text, and the field it was typed in.</summary>
    public class ScreenInputKey
    {
        public ScreenInputKey(VirtualKey key, string text, IField field)
        {
            Key = key;
            Text = text;
            Field = field;
        }

        public VirtualKey Key { get; }
        public string Text { get; }
        public IField Field { get; }
    }

    public class ControlCollection : IControlCollection
    {
        private readonly Screen m_Screen;

        internal ControlCollection(Screen screen)
        {
            m_Screen = screen;
        }

        /// <summary>Creates a field of the type on the screen, with its text and position.</summary>
        public IField Add(string name, ControlType type, string text, int left, int top, int width, int height)
        {
            Field field = FieldFactory.Create(type);
            field.Name = name;
            field.Text = text;
            field.Left = left;
            field.Top = top;
            field.Width = width;
            field.Height = height;
            m_Screen.Register(field);
            m_Screen.Children.Add(field);
            return field;
        }

        public IEnumerator<IField> GetEnumerator()
        {
            return m_Screen.AllFields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A screen: its fields, function keys, title and message, and the queue of keys typed into it.</summary>
    public class Screen : IScreen
    {
        private readonly Queue<ScreenInputKey> m_InputKeys = new Queue<ScreenInputKey>();
        private int m_NextFieldId = 1;

        public Screen(string name, int width, int height)
        {
            Name = name;
            ScreenID = new ScreenId(name);
            Width = width;
            Height = height;
            Controls = new ControlCollection(this);
            FieldFactory.EnsureRegistered();
        }

        internal List<IField> AllFields { get; } = new List<IField>();

        public string Name { get; set; }
        public string Title { get; set; } = string.Empty;
        public string CssClass { get; set; } = string.Empty;
        public IScreenID ScreenID { get; set; }
        public bool Popup { get; set; }
        public bool MasterForm { get; set; }
        public bool Transitional { get; set; }
        public IField ActiveControl { get; set; }
        public IControlCollection Controls { get; }
        public IList<IField> Children { get; } = new List<IField>();
        public List<IFunctionKeyField> FunctionKeyFields { get; } = new List<IFunctionKeyField>();
        public IEnumerable FunctionKeys => FunctionKeyFields;
        public LookColor BackColor { get; set; }
        public string Message { get; set; } = string.Empty;
        public LookColor MessageColor { get; set; }
        public bool HasScrollDown { get; set; }
        public bool HasScrollUp { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int CCSID { get; set; } = 37;
        public int PsCols { get; set; } = 80;
        public string Picture { get; set; }
        public PictureColor PictureColor { get; set; }
        public int PictureOpacity { get; set; } = 100;
        public ScreenLayout ScreenLayout { get; } = new ScreenLayout();
        public string OnLoad { get; set; }
        public string OnUnload { get; set; }
        public string OnActivate { get; set; }
        public string OnDeactivate { get; set; }

        /// <summary>The keys typed into the screen and not yet taken by the host side.</summary>
        public IReadOnlyCollection<ScreenInputKey> InputKeys
        {
            get { lock (m_InputKeys) return m_InputKeys.ToList(); }
        }

        public void QueueKey(VirtualKey key, IField field)
        {
            lock (m_InputKeys)
                m_InputKeys.Enqueue(new ScreenInputKey(key, null, field));
        }

        /// <summary>Queues a key string such as "abc{ENTER}".</summary>
        public void QueueKeys(string keys, IField field)
        {
            foreach (KeyValuePair<VirtualKey, string> key in VirtualKeyDescriptions.Split(keys))
            {
                lock (m_InputKeys)
                    m_InputKeys.Enqueue(new ScreenInputKey(key.Key, key.Value, field));
            }
        }

        internal void Register(Field field)
        {
            field.ID = m_NextFieldId++;
            field.Screen = this;
            field.ZOrder = AllFields.Count;
            AllFields.Add(field);
        }

        public IField FindFieldById(uint id)
        {
            return AllFields.FirstOrDefault(f => f.ID == id);
        }

        public IField FindFieldByName(string name)
        {
            return AllFields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Writes each bound field's text to its variable.</summary>
        public void AssignVariables()
        {
            foreach (Field field in AllFields.OfType<Field>().Where(f => f.BoundVariable != null))
                field.BoundVariable.Value = new Value(field.Text);
        }

        public bool HasPropertyValue(string propertyName)
        {
            object value;
            return ObjectMetaInfo.TryGetProperty(this, propertyName, out value) && value != null && !(value is string text && text.Length == 0);
        }

        public object GetPropertyValue(PropertyMetaInfo property)
        {
            return property.GetValue(this);
        }

        public bool HasPropertyValue(ushort propertyCode)
        {
            PropertyMetaInfo property = ObjectMetaInfoRegistry.Get(this).Properties.Find(p => p.PropertyCode == propertyCode);
            return property != null && HasPropertyValue(property.Name);
        }

        public void SetPropertyValue(PropertyMetaInfo property, object value)
        {
            property.SetValue(this, value);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
