using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using TelriRo;
using TelriRo.Applications;
using TelriRo.ComponentModel;
using TelriRo.Diagnostics;
using TelriRo.Scripting;
using TelriRo.Applications.Controls;

using LanneRia.Forms;
using LanneRia.Controls;

namespace LanneRia.Controls.Scripting
{
	/// <summary>
	/// A custom scripting control.  This control takes an object as input and, through reflection,
	///  populates its controls accordingly.  This occurs each time the SetObject method is called
	///  with a new object.
    /// 
    /// The collapsed state of each group box is kept in the CollapsedCollection, which
    ///  is updated automatically when the user collapses or expands any group box within this control.
	/// </summary>
	public class AutoScriptControl : ScriptControl, IOptionsFormControl
	{
		// A delegate for handling the user editing any of this control's properties
		public delegate void ControlItemValueModifiedDelegate(
			object sender,
			AutoScriptControlItem controlItem);

		// Data members
		private ControlItemValueModifiedDelegate m_eventCtrlItemValueModified = null;
		private BalloonToolTip m_toolTip = null;
        private bool m_finalized = false;
		private AutoScriptCollapsedCollection m_collapsedCollection = new AutoScriptCollapsedCollection();

        private const string c_labelPrefix = "label_";
        private const string c_categoryPrefix = "category_";

        // A helper class for sorting categories
        public class CategorySorter : IComparable<CategorySorter>
        {
            string m_name = "Miscellaneous";
            int m_order = Int32.MaxValue;

            public CategorySorter(string name, int order)
            {
                m_name = name;
                m_order = order;
            }

            public int CompareTo(CategorySorter other)
            {
                int c = m_name.CompareTo(other.Name);
                if (c == 0)
                    return 0;

                int o = m_order.CompareTo(other.Order);
                if (o == 0)
                    o = c;

                return o;
            }

            public void UpdateOrder(int order)
            {
                m_order = Math.Min(m_order, order);
            }

            public string Name
            {
                get { return m_name; }
            }

            public int Order
            {
                get { return m_order; }
            }
        }

        // A sorted list of categories.  Each category holds a list of this object's properties
        //  that belong to that category.
        SortedList<CategorySorter, List<AutoScriptControlItem>> m_categories = new SortedList<CategorySorter,List<AutoScriptControlItem>>();

        Dictionary<string, AutoScriptControlItem> m_nameControlItemPairs = new Dictionary<string,AutoScriptControlItem>();

		/// <summary>
		/// Constructs an object of this type
		/// </summary>
		public AutoScriptControl()
		{
			m_toolTip = new BalloonToolTip();
		}

		/// <summary>
		/// This event notifies the owner that one of the controls on this form has
		///  been modified by the user
		/// </summary>
		public event ControlItemValueModifiedDelegate ControlItemValueModified
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				lock( this )
				{
					m_eventCtrlItemValueModified += value;
				}
			}
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				lock( this )
				{
					m_eventCtrlItemValueModified -= value;
				}
			}
		}

        /// <summary>
        /// The dictionary of controls on this control
        /// </summary>
        public Dictionary<string, AutoScriptControlItem> NameControlItemPairs
        {
            get { return m_nameControlItemPairs; }
        }

        /// <summary>
        /// Gets an array of names of controls on this control.
        /// </summary>
        public string[] ControlNames
        {
            get
            {
                List<string> names = new List<string>();
                foreach (String name in m_nameControlItemPairs.Keys)
                    names.Add(name);
                return names.ToArray();
            }
        }

		/// <summary>
		/// Returns the object that was last set into the SetObject method
		/// </summary>
		/// <returns>The last object set into SetObject, null if no object has been set</returns>
		public object GetObject()
		{
			return m_obj;
		}

        private object m_obj;

		/// <summary>
		/// Sets the current object into this control
		/// </summary>
		/// <param name="obj">The object to inspect and place within this control</param>
		public void SetObject(object obj)
		{
			if( m_obj != obj )
			{
				this.SuspendLayout();

				m_mainPanel.Controls.Clear();
				m_nameControlPairs.Clear();
				m_nameControlItemPairs.Clear();
				m_categories.Clear();
				m_obj = obj;
				if( m_obj != null )
				{
                    try
                    {
                        // For each property of the current object
                        foreach( PropertyInfo propInfo in obj.GetType().GetProperties() )
                        {
							object [] attributes = propInfo.GetCustomAttributes(
								typeof(BrowsableAttribute),false);

							if ( attributes.Length > 0 )
							{
								// Skip the property if it has the Browsable( false ) attribute
								if ( !((BrowsableAttribute) attributes[0]).Browsable )
								{
									continue;
								}
							}
                            // Get the various attributes for the property
                            string name = propInfo.Name;
                            string displayName = "";
                            string description = "";
                            string category = "";
                            int displayOrder = Int32.MaxValue;
                            int categoryOrder = Int32.MaxValue;
                            object initialValue = Convert.ToString(propInfo.GetValue(obj, null));
                            string filter = "";
                            string[] items = null;
                            decimal minValue = decimal.MinValue;
                            decimal maxValue = decimal.MaxValue;
                            int decimalPlaces = 0;
                            decimal increment = 1;

                            attributes = propInfo.GetCustomAttributes( typeof( DisplayNameAttribute ), false );
                            if( attributes.Length > 0 )
                            {
                                displayName = ((DisplayNameAttribute)attributes[0]).DisplayName;
                            }

                            attributes = propInfo.GetCustomAttributes( typeof( CategoryAttribute ), false );
                            if( attributes.Length > 0 )
                            {
                                category = ((CategoryAttribute)attributes[0]).Category;
                            }

                            attributes = propInfo.GetCustomAttributes( typeof( DescriptionAttribute ), false );
                            if( attributes.Length > 0 )
                            {
                                description = ((DescriptionAttribute)attributes[0]).Description;
                            }

								// Based on the property type, determine the control type
								string controlType;
								if( propInfo.PropertyType == typeof( bool ) || propInfo.PropertyType.IsSubclassOf( typeof( bool ) ) )
								{
									controlType = "BooleanComboControl";
								}
								else if( propInfo.PropertyType == typeof( Enum ) || propInfo.PropertyType.IsSubclassOf( typeof( Enum ) ) )
								{
									controlType = "ComboControl";
									items = Enum.GetNames( propInfo.PropertyType );
								}
                                else if (propInfo.PropertyType == typeof(Enum2) || propInfo.PropertyType.IsSubclassOf(typeof(Enum2)))
                                {
                                    controlType = "ComboControl";
                                    items = Enum2.GetNames(propInfo.PropertyType);
                                }
								else if( propInfo.PropertyType == typeof( Int32 ) ||
                                         propInfo.PropertyType.IsSubclassOf( typeof( Int32 ) ) ||
										 propInfo.PropertyType == typeof( Int64 ) ||
                                         propInfo.PropertyType.IsSubclassOf( typeof( Int64 ) ) ||
										 propInfo.PropertyType == typeof( Single ) ||
                                         propInfo.PropertyType.IsSubclassOf( typeof( Single ) ) )
								{
                                    controlType = "RangeControl";

                                    attributes = propInfo.GetCustomAttributes( typeof(DecimalRangeAttribute), false );
                                    if( attributes.Length > 0 )
                                    {
                                        minValue = ((DecimalRangeAttribute)attributes[0]).MinValue;
                                        maxValue = ((DecimalRangeAttribute)attributes[0]).MaxValue;
                                        increment = ((DecimalRangeAttribute)attributes[0]).Increment;
                                        decimalPlaces = ((DecimalRangeAttribute)attributes[0]).DecimalPlaces;
                                    }
								}
								else if( propInfo.PropertyType == typeof( Color ) ||
										 propInfo.PropertyType.IsSubclassOf( typeof( Color ) ) )
								{
									controlType = "ColorControl";
									filter = "%R, %G, %B";
									initialValue = propInfo.GetValue( obj, null );
								}
								else if( propInfo.PropertyType == typeof( String ) ||
										 propInfo.PropertyType.IsSubclassOf( typeof( String ) ) )
								{
                                    attributes = propInfo.GetCustomAttributes(typeof(FileChooserAttribute), false);
                                    if (attributes.Length > 0)
                                    {
                                        filter = ((FileChooserAttribute)attributes[0]).Filter;

                                        if (((FileChooserAttribute)attributes[0]).IsFolderChooser)
                                        {
                                            if (((FileChooserAttribute)attributes[0]).MultiSelection)
                                            {
                                                controlType = "MultiLineMultiFolderBrowserControl";
                                            }
                                            else
                                            {
                                                controlType = "FolderBrowserControl";
                                            }
                                        }
                                        else
                                        {
                                            if (((FileChooserAttribute)attributes[0]).IsSaver)
                                            {
                                                controlType = "FileSaverControl";
                                            }
                                            else if (((FileChooserAttribute)attributes[0]).MultiSelection)
                                            {
                                                controlType = "MultiLineMultiFileBrowserControl";
                                            }
                                            else
                                            {
                                                controlType = "FileBrowserControl";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        controlType = "TextControl";
                                    }
								}
								else
								{
									controlType = "TextControl";
								}

								// Add this control item to our control collection
								AutoScriptControlItem controlItem = new AutoScriptControlItem(
									name,
									controlType,
									displayName,
									description,
									category,
									displayOrder,
									categoryOrder,
									initialValue,
									filter,
									items,
									minValue,
									maxValue,
                                    decimalPlaces,
									increment );

								AddAutoScriptControlItem( controlItem );
                        }
                    }
                    catch( Exception e )
                    {
                        Trace2.WriteLine( e.ToString() );
                    }
                }

                this.ResumeLayout( false );

                FinalizeLayout(new AutoScriptCollapsedCollection());
            }
        }

        /// <summary>
        /// Adds an AutoScriptControlItem to the dictionary of categories and control items
        /// </summary>
        /// <param name="controlItem"></param>
        public void AddAutoScriptControlItem(AutoScriptControlItem controlItem)
        {
            string category_name = controlItem.Category;

            if (String2.IsEmpty(category_name))
                category_name = "Miscellaneous";

            CategorySorter category = new CategorySorter(category_name, controlItem.CategoryOrder);

            int index = m_categories.IndexOfKey(category);
            if (index >= 0)
            {
                // Update the category to the minimum of the two order numbers
                m_categories.Keys[index].UpdateOrder(controlItem.CategoryOrder);

                List<AutoScriptControlItem> list = m_categories[category];
                list.Add(controlItem);
                m_categories[category] = list;
            }
            else
            {
                List<AutoScriptControlItem> list = new List<AutoScriptControlItem>();
                list.Add(controlItem);
                m_categories.Add(category, list);
            }

            m_nameControlItemPairs.Add(controlItem.Name, controlItem);
        }

        /// <summary>
        /// This method may be called to construct the UI controls after the object has been set in
        /// </summary>
        public void FinalizeLayout(AutoScriptCollapsedCollection collapsedCollection)
        {
            if (collapsedCollection == null)
                throw new ArgumentNullException("collapsedCollection");

            m_collapsedCollection = collapsedCollection;

            int width = m_mainPanel.Width - m_mainPanel.Margin.Left - m_mainPanel.Margin.Right;
            int labelWidth = (int)(0.40f * width) - 6;
            int autoScriptWidth = (int)(0.05f * width) - 6;

            int labelWidth2 = width - labelWidth - 6 - 6 - 8;
            int autoScriptWidth2 = width - autoScriptWidth - 6 - 6 - 8;

            labelWidth2 -= 24;
            autoScriptWidth2 -= 24;

            foreach (CategorySorter category in m_categories.Keys)
            {
                string name = String2.BuildString(c_categoryPrefix, category.Name);
                if (!m_collapsedCollection.Contains(name))
                    m_collapsedCollection.Add(new AutoScriptCollapsedItem(name, false));

                AddGroupBox( name, category.Name, true );
                m_currentGroupBox.CollapseBoxClickedEvent += new LanneRia.CustomControls.CustomGroupBox.CollapseBoxClickedEventHandler(m_currentGroupBox_CollapseBoxClickedEvent);
                
                List<AutoScriptControlItem> items = m_categories[category];
                items.Sort(); // sort the AutoScriptControlItems

                foreach (AutoScriptControlItem asci in items)
                {
                    IScriptControl sc = AddAutoScriptControl(asci);
                    if (!sc.Name.StartsWith(c_labelPrefix))
                    {
                        Control c = (Control)m_nameControlPairs[String2.BuildString(c_labelPrefix, sc.Name)];

                        c.Width = sc.LabelRequired ? labelWidth : autoScriptWidth;
                        ((Control)sc).Width = sc.LabelRequired ? labelWidth2 : autoScriptWidth2;
                    }
                }

                EndGroupBox(m_collapsedCollection[name].Collapsed, labelWidth2 + labelWidth + 24);
            }

            m_finalized = true;
        }

		/// <summary>
		/// Collapses all controls within this control
		/// </summary>
		public override void CollapseAll()
		{
			foreach( Control control in m_mainPanel.Controls )
			{
                LanneRia.CustomControls.CustomGroupBox ctrl = control as LanneRia.CustomControls.CustomGroupBox;
                if (ctrl != null)
                {
					ctrl.IsCollapsed = true;
                    m_collapsedCollection[ctrl.Name].Collapsed = ctrl.IsCollapsed;
				}
			}
		}

		/// <summary>
		/// Expands all controls within this control
		/// </summary>
		public override void ExpandAll()
		{
			foreach( Control control in m_mainPanel.Controls )
			{
                LanneRia.CustomControls.CustomGroupBox ctrl = control as LanneRia.CustomControls.CustomGroupBox;
                if (ctrl != null)
                {
					ctrl.IsCollapsed = false;
                    m_collapsedCollection[ctrl.Name].Collapsed = ctrl.IsCollapsed;
				}
			}
		}

		/// <summary>
		/// Inverts all collapsed/expanded controls within this control
		/// </summary>
		public override void Invert()
		{
			foreach( Control control in m_mainPanel.Controls )
			{
                LanneRia.CustomControls.CustomGroupBox ctrl = control as LanneRia.CustomControls.CustomGroupBox;
                if (ctrl != null)
                {
					ctrl.IsCollapsed = !ctrl.IsCollapsed;
                    m_collapsedCollection[ctrl.Name].Collapsed = ctrl.IsCollapsed;
				}
			}
		}

        private void m_currentGroupBox_CollapseBoxClickedEvent(object sender)
        {
            LanneRia.CustomControls.CustomGroupBox s = sender as LanneRia.CustomControls.CustomGroupBox;

            m_collapsedCollection[s.Name].Collapsed = s.IsCollapsed;
        }

        /// <summary>
        /// Returns true if this form can close, false otherwise.
        /// </summary>
        /// <param name="dialogResult"></param>
        /// <returns></returns>
        public bool CanClose(DialogResult dialogResult)
        {
            if (m_obj != null && dialogResult == DialogResult.OK)
            {
                // For each property of the current object
                foreach (PropertyInfo propInfo in m_obj.GetType().GetProperties())
                {
                    // If the value has been modified
                    if (m_nameControlItemPairs.ContainsKey(propInfo.Name) && m_nameControlItemPairs[propInfo.Name].ValueModified)
                    {
                        try
                        {
                            object value;
                            if(propInfo.PropertyType.IsEnum)
                            {
                                value = Enum.Parse(propInfo.PropertyType, ((object)m_nameControlItemPairs[propInfo.Name].Value).ToString());
                            }
                            else if (propInfo.PropertyType.IsSubclassOf(typeof(Enum2)))
                                value = Enum2.Parse(propInfo.PropertyType, ((object)m_nameControlItemPairs[propInfo.Name].Value).ToString());
                            else
                                value = Convert.ChangeType(m_nameControlItemPairs[propInfo.Name].Value, propInfo.PropertyType);

                            // if the conversion doesn't throw an exception, set it in
                            propInfo.SetValue(m_obj, value, null);
                        }
                        catch (Exception e)
                        {
                            string error;
                            if (e.InnerException != null)
                                error = e.InnerException.Message;
                            else
                                error = e.Message;

                            CustomMessageForm.Show(String2.BuildString("Error Setting \"", m_nameControlItemPairs[propInfo.Name].Label, "\"\n\n", error), "Error Setting Property",
								MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return false;
                        }
                    }
                }
            }

            return true;
        }

		/// <summary>
		/// Returns the collapsed collection in use by this AutoScriptControl
		/// </summary>
		/// <returns>The collapsed AutoScriptCollapsedCollection currently in use by this object</returns>
		public AutoScriptCollapsedCollection CollapsedCollection
		{
			get { return m_collapsedCollection; }
		}

		/// <summary>
		/// Adds an AutoScriptControl to this control
		/// </summary>
		/// <param name="controlItem">The description of the control to add</param>
		private IScriptControl AddAutoScriptControl( AutoScriptControlItem controlItem )
		{
			AddRow();

			// Get an instance of this type of control
			IScriptControl sc = GetIScriptControl( controlItem.ControlType );

			// Some controls need a label, other don't
			if( sc.LabelRequired )
			{
				Label lbl = (Label)AddControl(
					String2.BuildString( c_labelPrefix, controlItem.Name ),
					"LabelControl",
					controlItem.Label );
                lbl.AutoEllipsis = true;
                m_toolTip.SetToolTip(lbl, String2.BuildString(controlItem.Label, ":\n", controlItem.Description));
            }
			else
			{
				AddControl( String2.BuildString(c_labelPrefix, controlItem.Name),
					"LabelControl",
					"" );
			}
				
			// Add the control
			sc = AddControl(
				controlItem.Name,
				sc,
				controlItem.Value,
				controlItem.Items,
				controlItem.Filter,
				controlItem.Minimum,
				controlItem.Maximum,
                controlItem.DecimalPlaces,
				controlItem.Increment, -1, -1 );

			// We need to add an event handler so that we know when the user has changed any of the controls
			//  on this AutoScriptControl.  This way, if someone edits a property of this object,
			//  tab to the next property, and then closes, the code will know that the previous 
			//  property was modified and the object can be updated
			sc.ValueModified += new ValueModifiedDelegate( scriptControl_ValueModified );

            if (!sc.LabelRequired)
                m_toolTip.SetToolTip(((Control)sc), String2.BuildString(controlItem.Label, ":\n", controlItem.Description ));

			EndRow();

            return sc;
		}

		// This method is called when the user has changed the value of any one of the controls
		//  on this AutoScriptControl
		private void scriptControl_ValueModified( object sender )
		{
			IScriptControl sc = (IScriptControl)sender;
			Control label;
			if( sc.LabelRequired )
			{
				label = (Control)m_nameControlPairs[String2.BuildString( c_labelPrefix, sc.Name )];
			}
			else
			{
				label = (Control)sc;
			}

			label.Font = new Font( label.Font, FontStyle.Bold );

            AutoScriptControlItem asci = m_nameControlItemPairs[sc.Name];
            asci.UpdateValue(sc.TheValue);
            asci.SetValueModified();
            m_nameControlItemPairs[sc.Name] = asci;
			if( m_eventCtrlItemValueModified != null )
			{
				m_eventCtrlItemValueModified( sender, asci );
			}
		}

        protected override void OnLoad(EventArgs e)
        {
            if (!m_finalized)
            {
                FinalizeLayout(new AutoScriptCollapsedCollection());
            }
            
            base.OnLoad(e);
        }
	}
}
