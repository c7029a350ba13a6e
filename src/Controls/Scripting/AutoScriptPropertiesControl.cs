/*
 * Shows a set of script control items in a property grid and writes user edits back to them.
 * Callers add each item with AddAutoScriptControlItem, which wraps it as a CustomProperty in a
 * CustomPropertyClass and records it by name. They then call FinalizeLayout to bind that class to
 * the grid and apply saved collapsed states per category. CustomPropertyClass answers the grid's
 * type-descriptor queries with one CustomPropertyDescriptor per stored property, so the grid reads
 * and writes the CustomProperty values. When the grid reports a change, the matching item is
 * updated, flagged as modified, stored back by name and passed to ControlItemValueModified
 * subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LanneRia.Controls.Scripting
{
    public class AutoScriptPropertiesControl : OptionsFormPropertiesBox
    {
        /// <summary>
        /// Collection the grid displays once FinalizeLayout assigns it as SelectedObject.
        /// </summary>
        private CustomPropertyClass m_propertyClass;
        /// <summary>
        /// Starts empty and is replaced by the collection given to FinalizeLayout.
        /// </summary>
        private TelriRo.Applications.Controls.AutoScriptCollapsedCollection m_collapsedCollection = new TelriRo.Applications.Controls.AutoScriptCollapsedCollection();
        /// <summary>
        /// Maps each property name to its control item so grid change events can find the item to
        /// update.
        /// </summary>
        private Dictionary<string, TelriRo.Scripting.AutoScriptControlItem> m_nameControlItemPairs = new Dictionary<string, TelriRo.Scripting.AutoScriptControlItem>();

        public delegate void ControlItemValueModifiedDelegate(object sender, TelriRo.Scripting.AutoScriptControlItem controlItem);
        private ControlItemValueModifiedDelegate m_controlItemValueModifiedDelegate;
        public event ControlItemValueModifiedDelegate ControlItemValueModified { add { m_controlItemValueModifiedDelegate += value; } remove { m_controlItemValueModifiedDelegate -= value; } }

        public AutoScriptPropertiesControl()
        {
            m_propertyClass = new CustomPropertyClass();

            // All edits made in the grid arrive through this handler.
            PropertyGrid.PropertyValueChanged += PropertyGrid_PropertyValueChanged;
        }

        public Dictionary<string, TelriRo.Scripting.AutoScriptControlItem> NameControlItemPairs
        {
            get { return m_nameControlItemPairs; }
        }

        /// <summary>
        /// Snapshot of the dictionary keys; later additions do not change an array already
        /// returned.
        /// </summary>
        public string[] ControlNames
        {
            get
            {
                List<string> tmp = new List<string>();

                foreach(string key in m_nameControlItemPairs.Keys)
                { tmp.Add(key); }

                return tmp.ToArray();
            }
        }

        /// <summary>
        /// Must be called before FinalizeLayout, because the grid reads the property list when it
        /// is bound.
        /// </summary>
        public void AddAutoScriptControlItem(TelriRo.Scripting.AutoScriptControlItem controlItem, Type controlType, TypeConverter typeConverter, EditorType editorType, bool readOnly)
        {
            // === the control item's category may be null because it wasn't initialized ===
            string category = controlItem.Category;
            // An empty or missing category is shown under "Miscellaneous".
            if(TelriRo.String2.IsEmpty(category) == true)
            { category = "Miscellaneous"; }

            // The item's Name becomes the descriptor name that the change handler uses as the
            // dictionary key.
            CustomProperty property = new CustomProperty(controlItem.Name, controlItem.Label, controlItem.Description, category, controlItem.Value, controlType, typeConverter, editorType, readOnly, true);

            m_propertyClass.Add(property);

            // Dictionary.Add throws on a name that was already added.
            m_nameControlItemPairs.Add(controlItem.Name, controlItem);
        }

        /// <summary>
        /// Binds the grid, then sets each top-level category's expansion from the collection,
        /// adding an expanded entry for any category it lacks.
        /// </summary>
        public void FinalizeLayout(TelriRo.Applications.Controls.AutoScriptCollapsedCollection collapsedCollection)
        {
            if((collapsedCollection == null) == true)
            { throw new ArgumentNullException("collapsedCollection"); }

            m_collapsedCollection = collapsedCollection;

            PropertyGrid.SelectedObject = m_propertyClass;

            // The selected item may sit anywhere in the tree, so the loop climbs to the root whose
            // children are the categories.
            GridItem parent = PropertyGrid.SelectedGridItem;

            // === just get the root item ===
            while(parent != null && parent.Parent != null)
            { parent = parent.Parent; }

            if(parent != null)
            {
                // === only look at the children ===
                foreach(GridItem child in parent.GridItems)
                {
                    if(child.GridItemType == GridItemType.Category)
                    {
                        // A category seen for the first time is recorded as not collapsed, so the
                        // lookup below always finds an entry.
                        if((m_collapsedCollection.Contains(child.Label) == false) == true)
                        { m_collapsedCollection.Add(new TelriRo.Applications.Controls.AutoScriptCollapsedItem(child.Label, false)); }

                        // Collapsed is inverted: a saved Collapsed of true gives Expanded false.
                        child.Expanded = !m_collapsedCollection[child.Label].Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the collection from the grid before returning it, so it reflects what the user
        /// has expanded or collapsed since FinalizeLayout.
        /// </summary>
        public TelriRo.Applications.Controls.AutoScriptCollapsedCollection CollapsedCollection
        {
            get
            {
                GridItem parent = PropertyGrid.SelectedGridItem;

                // === just get the root item ===
                while(parent != null && parent.Parent != null)
                { parent = parent.Parent; }

                if(parent != null)
                {
                    // === only look at the children ===
                    foreach(GridItem child in parent.GridItems)
                    {
                        if(child.GridItemType == GridItemType.Category)
                        {
                            // Reverse of FinalizeLayout: Expanded false is stored as Collapsed
                            // true.
                            m_collapsedCollection[child.Label].Collapsed = !child.Expanded;
                        }
                    }
                }
                return m_collapsedCollection;
            }
        }

        private void PropertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // The descriptor name equals the control item's Name, so it matches the dictionary
            // key.
            string name = e.ChangedItem.PropertyDescriptor.Name;
            object value = e.ChangedItem.Value;

            // === cache this ===
            TelriRo.Scripting.AutoScriptControlItem controlItem = m_nameControlItemPairs[name];

            // The item receives the value first and is then marked as modified.
            controlItem.UpdateValue(value);
            controlItem.SetValueModified();

            // === copy the struct back ===
            m_nameControlItemPairs[name] = controlItem;

            // Subscribers are invoked only when at least one is attached.
            if(m_controlItemValueModifiedDelegate != null)
            { m_controlItemValueModifiedDelegate.Invoke(sender, controlItem); }
        }

        /// <summary>
        /// Property list the grid inspects through ICustomTypeDescriptor instead of reflection.
        /// </summary>
        public class CustomPropertyClass : CollectionBase, ICustomTypeDescriptor
        {
            public void Add(CustomProperty value)
            {
                this.List.Add(value);
            }
            /// <summary>
            /// Removes only the first property with a matching name and returns at once, so the
            /// list is not enumerated after it changes; an unknown name does nothing.
            /// </summary>
            public void Remove(string name)
            {
                // === find the index from the name ===
                foreach(CustomProperty property in this.List)
                {
                    if(property.Name == name)
                    {
                        this.List.Remove(property);
                        return;
                    }
                }
            }

            public CustomProperty this[int index]
            {
                get { return (CustomProperty)this.List[index]; }
                set { this.List[index] = value; }
            }

            #region Implementation of ICustomTypeDescriptor

            /// <summary>
            /// The members below delegate to TypeDescriptor with noCustomTypeDesc true, which
            /// describes the class itself and does not call back into this implementation.
            /// </summary>
            public String GetClassName()
            {
                return TypeDescriptor.GetClassName(this, true);
            }

            public AttributeCollection GetAttributes()
            {
                return TypeDescriptor.GetAttributes(this, true);
            }

            public String GetComponentName()
            {
                return TypeDescriptor.GetComponentName(this, true);
            }

            public TypeConverter GetConverter()
            {
                return TypeDescriptor.GetConverter(this, true);
            }

            public EventDescriptor GetDefaultEvent()
            {
                return TypeDescriptor.GetDefaultEvent(this, true);
            }

            public PropertyDescriptor GetDefaultProperty()
            {
                return TypeDescriptor.GetDefaultProperty(this, true);
            }

            public object GetEditor(Type editorBaseType)
            {
                return TypeDescriptor.GetEditor(this, editorBaseType, true);
            }

            public EventDescriptorCollection GetEvents(Attribute[] attributes)
            {
                return TypeDescriptor.GetEvents(this, attributes, true);
            }

            public EventDescriptorCollection GetEvents()
            {
                return TypeDescriptor.GetEvents(this, true);
            }

            // Loops through the list of custom properties, and adds them
            // to a PropertyDescriptorCollection.
            public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // One descriptor per stored property, in list order; the attributes are passed to
                // each descriptor and not used to filter.
                PropertyDescriptor[] descriptors = new PropertyDescriptor[this.Count];

                for(int i = 0; i < this.Count; i++)
                {
                    CustomProperty property = this[i];

                    descriptors[i] = new CustomPropertyDescriptor(ref property, attributes);
                }
                return new PropertyDescriptorCollection(descriptors);
            }

            /// <summary>
            /// This overload returns the class's reflected properties, not the custom list; only
            /// the overload taking attributes exposes the CustomProperty entries.
            /// </summary>
            public PropertyDescriptorCollection GetProperties()
            {
                return TypeDescriptor.GetProperties(this, true);
            }

            /// <summary>
            /// The collection owns every property; descriptors ignore the component argument and
            /// work on their own CustomProperty.
            /// </summary>
            public object GetPropertyOwner(PropertyDescriptor pd)
            {
                return this;
            }

            #endregion
        }

        /// <summary>
        /// One grid entry: its metadata plus a current value that the grid can change and a value
        /// fixed at construction for reset.
        /// </summary>
        public class CustomProperty
        {
            private string m_name = string.Empty;
            private string m_displayName = string.Empty;
            private string m_description = string.Empty;
            private string m_category = string.Empty;
            private bool m_visible = true;
            private object m_value;
            /// <summary>
            /// Same object as the constructor's value; it is the target of ResetValue.
            /// </summary>
            private object m_initialValue;
            private Type m_type;
            private TypeConverter m_typeConverter;
            private EditorType m_editorType;
            private bool m_readOnly;

            public CustomProperty(string name, string displayName, string description, string category, object value, Type type, TypeConverter typeConverter, EditorType editorType, bool readOnly, bool visible)
            {
                m_name = name;
                m_displayName = displayName;
                m_description = description;
                m_category = category;
                m_value = value;
                m_initialValue = value;
                m_type = type;
                m_typeConverter = typeConverter;
                m_editorType = editorType; 
                m_readOnly = readOnly;
                m_visible = visible;
            }

            public EditorType EditorType
            { get { return m_editorType; } }

            public TypeConverter TypeConverter
            { get { return m_typeConverter; } }

            public Type Type
            { get { return m_type; } }

            public bool ReadOnly
            { get { return m_readOnly; } }

            public string Name
            { get { return m_name; } }

            public string DisplayName
            { get { return m_displayName; } }

            public string Description
            { get { return m_description; } }

            public string Category
            { get { return m_category; } }

            public bool Visible
            { get { return m_visible; } }

            public object Value
            {
                get { return m_value; }
                set { m_value = value; }
            }

            public object InitialValue
            { get { return m_initialValue; } }
        }

        /// <summary>
        /// Adapts a CustomProperty to the grid, reading and writing its Value through the reference
        /// held here, so edits are visible in the CustomPropertyClass list.
        /// </summary>
        public class CustomPropertyDescriptor : PropertyDescriptor
        {
            private CustomProperty m_property;

            public CustomPropertyDescriptor(ref CustomProperty property, Attribute[] attributes) : base(property.Name, attributes)
            {
                m_property = property;
            }

            /// <summary>
            /// FileOpen, FileSave and Folder get a dedicated editor; None and any other value fall
            /// back to the base editor for the property type.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                switch(m_property.EditorType)
                {
                    case EditorType.FileOpen: return new FilePropertyEditor();
                    case EditorType.FileSave: return new FileSavePropertyEditor();
                    case EditorType.Folder: return new FolderPropertyEditor();
                    case EditorType.None:
                    default: return base.GetEditor(editorBaseType);
                }
            }

            /// <summary>
            /// Reset is always offered, and ResetValue restores the value the property was created
            /// with.
            /// </summary>
            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override Type ComponentType
            {
                // No component type is given; values come from the stored CustomProperty.
                get { return null; }
            }

            public override object GetValue(object component)
            {
                return m_property.Value;
            }

            public override string Description
            {
                get { return m_property.Description; }
            }

            public override string Category
            {
                get { return m_property.Category; }
            }

            public override string DisplayName
            {
                get { return m_property.DisplayName; }
            }

            public override bool IsReadOnly
            {
                get { return m_property.ReadOnly; }
            }

            public override void ResetValue(object component)
            {
                m_property.Value = m_property.InitialValue;
            }

            /// <summary>
            /// With false, the grid never draws these values in bold as changed from default.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }

            public override void SetValue(object component, object value)
            {
                m_property.Value = value;
            }

            public override Type PropertyType
            {
                get { return m_property.Type; }
            }

            public override string Name
            {
                get { return m_property.Name; }
            }

            /// <summary>
            /// A converter supplied with the property takes precedence; otherwise the base
            /// converter for PropertyType is used.
            /// </summary>
            public override TypeConverter Converter
            {
                get
                {
                    if(m_property.TypeConverter == null)
                    { return base.Converter; }

                    return m_property.TypeConverter;
                }
            }
        }

        // === extend the StringConverter to support a list of user supplied items ===
        public class EnumList : StringConverter
        {
            private List<string> m_items = null;

            public EnumList()
            {
                m_items = new List<string>();
            }

            public void Add(string item)
            {
                m_items.Add(item);
            }

            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(m_items);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive means only listed items can be chosen; with items "A" and "B", typing "C"
            /// is not offered as a standard value.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
        }

        /// <summary>
        /// Selects which editor CustomPropertyDescriptor.GetEditor returns.
        /// </summary>
        public enum EditorType
        {
            None,
            FileOpen,
            FileSave,
            Folder
        }
    }
}
