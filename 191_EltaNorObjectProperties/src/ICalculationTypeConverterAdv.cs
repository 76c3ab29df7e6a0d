/*
 * Builds the advanced property-grid entries for a calculation and supplies the descriptors and the
 * modal viewer behind them. GetProperties starts from the base converter's collection, climbs from
 * the calculation's hierarchy to its database alias, and adds descriptors according to the alias
 * type. It then appends the MDX, Definition and Expression entries. Editable descriptors write the
 * new value to the calculation and then call Update so the change takes effect. Most entries are
 * locked or unlocked by the converter's CachedPermission, while MDX and Definition are always
 * read-only and open MdxEditor, which shows their text in a dialog without changing it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

using Mdx = Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;
using EltaNor.FormulaEditor;
using EltaNor.Controls;
using INamedObject = AlnoLix.ObjectModel.INamedObject;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Adds alias-dependent advanced entries on top of whatever the base converter reports for a
    /// calculation.
    /// </summary>
    internal sealed class ICalculationTypeConverterAdv : ICalculationTypeConverter
    {
        #region Public Methods

        /// <summary>
        /// Returns the collection the base produced, with extra descriptors added to that same
        /// object rather than to a copy.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection baseCollection = base.GetProperties(context, value, attributes);

            // Anything other than CalculationProperties, including a null instance, gets the base
            // entries unchanged, because every added descriptor needs the calculation.
            CalculationProperties calculationProperties = context.Instance as CalculationProperties;
            if (calculationProperties == null)
                return baseCollection;

            // The database alias sits three Parent steps above the calculation's hierarchy; if
            // that step yields null, none of the extra entries are added, not even MDX, Definition
            // or Expression.
            Mdx.IDatabaseAlias databaseAlias = calculationProperties.ICalculation.Hierarchy.Parent.Parent.Parent;
            if (databaseAlias == null)
                return baseCollection;

            // Alias types form nested cut-offs. Excel2010 gets nothing from this block, DB2Alias
            // gets only Parent Member, and Excel2007 gets everything except Format String. Any
            // other type gets all five. For example, a DB2Alias calculation ends up with the base
            // entries plus Parent Member, MDX, Definition and Expression.
            if (databaseAlias.Type != Mdx.DatabaseAliasType.Excel2010)
            {
                baseCollection.Add(new ParentMemberPropertyDescriptor(this, calculationProperties.ICalculation));
                if (databaseAlias.Type != Mdx.DatabaseAliasType.DB2Alias)
                {
                    baseCollection.Add(new SolveOrderPropertyDescriptor(this, calculationProperties.ICalculation));
                    baseCollection.Add(new CreationOrderPropertyDescriptor(this, calculationProperties.ICalculation));
                    if (databaseAlias.Type != Mdx.DatabaseAliasType.Excel2007)
                    {
                        baseCollection.Add(new FormatStringPropertyDescriptor(this, calculationProperties.ICalculation));
                    }
                    baseCollection.Add(new VisiblePropertyDescriptor(this, calculationProperties.ICalculation));
                }
            }

            // These three are added for every alias that got this far; MDX and Definition take no
            // constructor arguments because they read the calculation from the component at call
            // time.
            baseCollection.Add(new MdxPropertyDescriptor());
            baseCollection.Add(new DefinitionPropertyDescriptor());
            baseCollection.Add(new ExpressionPropertyDescriptor(this, calculationProperties.ICalculation));

            return baseCollection;
        }

        #endregion
        
        #region Nested type: MdxEditor

        #region TCMdxEditor

        /// <summary>
        /// Modal viewer used by the MDX and Definition entries; it opens the shared custom-data
        /// dialog and returns the incoming value untouched, so the grid never receives a change
        /// from it.
        /// </summary>
        public class MdxEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Modal style makes the grid offer a button that calls EditValue rather than a
                // drop-down.
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Without a CalculationProperties instance no dialog opens and the value passes
                // straight through.
                CalculationProperties calculationProperties = context.Instance as CalculationProperties;
                if (calculationProperties != null)
                {
                    using (CustomDataDialog customDataDialog = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                    {
                        CustomData customData = new CustomData();
                        customData.ID = "";

                        // The mode is chosen by comparing the property's name with the same
                        // resource strings the MDX and Definition descriptors use as their names,
                        // so the two must stay in step. A name matching neither leaves the dialog
                        // style and the item's Type and Text unset.
                        if (context.PropertyDescriptor.Name.Equals(TheResources.GetString("SW_Name_MDX")))
                        {
                            customDataDialog.SetStyleMDXEditor(true);
                            customData.Type = CustomDataType.MDX;
                            customData.Text = calculationProperties.ICalculation.MDXStatement;
                        }
                        else if (context.PropertyDescriptor.Name.Equals(TheResources.GetString("Name_Definition")))
                        {
                            customDataDialog.SetStyleXmlViewer();
                            customData.Type = CustomDataType.XML;
                            customData.Text = calculationProperties.ICalculation.Definition;
                        }


                        // The dialog takes a collection, so the single item is wrapped in one.
                        CustomDataCollection customDataCollection = new CustomDataCollection();
                        customDataCollection.Add(customData);
                        customDataDialog.CustomDataCollection = customDataCollection;

                        // Shown modally over the application's main window; the using block
                        // disposes the dialog once it closes, and nothing is read back from it.
                        customDataDialog.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                    }
                }
                return value;
                
            }
        }

        #endregion

        #endregion

        #region Nested type: ParentMemberPropertyDescriptor

        #region TCPMParentMemberPropertyDescriptor

        /// <summary>
        /// Editable Parent Member entry that refuses to make a member with no cardinality the
        /// parent.
        /// </summary>
        private class ParentMemberPropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// _parent supplies the permission check and _type is the calculation being edited;
            /// both are fixed at construction.
            /// </summary>
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            /// <summary>
            /// Registers under ICalculationPropertiesBase with the localized Parent Member name and
            /// a string value type.
            /// </summary>
            public ParentMemberPropertyDescriptor(ICalculationTypeConverter _parent,
                Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_ParentMember"), typeof (string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_ParentMember"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                // Read-only unless the cached permission flags include every bit of
                // ReadDefinition; for example, flags lacking ReadDefinition give true and lock the
                // field.
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetValue(object component)
            {
               // Reads the stored calculation, not the component argument.
               return _type.ParentMember;
            }
            
            
            public override void SetValue(object component, object value)
            {

                // With no calculation the assignment is silently dropped.
                if (_type != null)
                {
                    int cardinality = 0;
                    // GetMemberCardinality reports whether the named member exists and passes back
                    // a cardinality; with no hierarchy the member counts as not found.
                    bool memberFound = _type.Hierarchy != null ? _type.Hierarchy.GetMemberCardinality((string)value, out cardinality) : false;
                    // A found member with cardinality 0 or below raises an error and is not
                    // assigned. For example, cardinality 0 is rejected, 3 is accepted, and a name
                    // the hierarchy does not find is accepted as is.
                    if (memberFound && cardinality <= 0)
                    {
                        ObjectProperties.ApplicationConnection.Parent.Messages.Error(Resources.Strings.LeafMemberCannotBeParent, (string)value);
                    }
                    else
                    {
                        // Update follows the assignment so the calculation applies the new parent;
                        // its result is not checked here.
                        _type.ParentMember = (string)value;
                        _type.Update();
                    }
                }
            }
    
            #endregion
        }

        #endregion

        #endregion

        #region Nested type: SolveOrderPropertyDescriptor

        #region TCPMSolveOrderPropertyDescriptor

        /// <summary>
        /// Editable integer Solve Order entry, locked by the same ReadDefinition rule as the other
        /// editable advanced entries.
        /// </summary>
        private class SolveOrderPropertyDescriptor : SimplePropertyDescriptor
        {
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            public SolveOrderPropertyDescriptor(ICalculationTypeConverter _parent,
                Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_SolveOrder"), typeof (int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_SolveOrder"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetValue(object component)
            {
                return _type.SolveOrder;
            }

            public override void SetValue(object component, object value)
            {
                // The cast unboxes, so the grid must deliver an actual int; Update then applies
                // the change.
                _type.SolveOrder = (int) value;
                _type.Update();
            }
        
            #endregion
        }
        #endregion

        #endregion

        #region Nested type: CreationOrderPropertyDescriptor

        #region TCPMCreationOrderPropertyDescriptor

        /// <summary>
        /// Editable integer Creation Order entry that matches Solve Order except for the
        /// calculation member it reads and writes.
        /// </summary>
        private class CreationOrderPropertyDescriptor : SimplePropertyDescriptor
        {
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            public CreationOrderPropertyDescriptor(ICalculationTypeConverter _parent,
               Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_CreationOrder"), typeof (int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_CreationOrder"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetValue(object component)
            {
                return _type.CreationOrder;
            }

            public override void SetValue(object component, object value)
            {
                // Same unbox-then-Update sequence as Solve Order, applied to CreationOrder.
                _type.CreationOrder = (int) value;
                _type.Update();
            }
    
            #endregion
        }

        #endregion

        #endregion

        #region Nested type: FormatStringPropertyDescriptor

        #region TCPMFormatStringPropertyDescriptor

        /// <summary>
        /// Editable string Format String entry; GetProperties leaves it out for Excel2010, DB2Alias
        /// and Excel2007 aliases.
        /// </summary>
        private class FormatStringPropertyDescriptor : SimplePropertyDescriptor
        {
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            public FormatStringPropertyDescriptor(ICalculationTypeConverter _parent,
               Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_FormatString"), typeof (string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_FormatString"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetValue(object component)
            {
                return _type.Format;
            }

            public override void SetValue(object component, object value)
            {
                // Writes Format and calls Update; a null value casts to a null string without
                // error.
                _type.Format = (string) value;
                _type.Update();
            }
    
            #endregion
        }
        #endregion

        #endregion

        #region Nested type: VisiblePropertyDescriptor

        #region TCPMVisiblePropertyDescriptor

        /// <summary>
        /// Editable Visible entry whose value passes through BooleanTypeConverter in the grid.
        /// </summary>
        private class VisiblePropertyDescriptor : SimplePropertyDescriptor
        {
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            public VisiblePropertyDescriptor(ICalculationTypeConverter _parent,
               Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_Visible"), typeof (bool))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_Visible"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region TypeConverterAttribute Members

            public override TypeConverter Converter
            {
                // A new converter is created on every access and governs how the grid shows and
                // parses the flag.
                get { return new BooleanTypeConverter(); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetValue(object component)
            {
                return _type.Visible;
            }

            public override void SetValue(object component, object value)
            {
                // The incoming value is taken as a TBoolean and turned into bool through that
                // type's explicit conversion before Update runs.
                _type.Visible = (bool) (value as TBoolean);
                _type.Update();
            }
            #endregion
        }

        #endregion

        #endregion

        #region Nested type: MdxPropertyDescriptor

        #region TVPMdxPropertyDescriptor

        /// <summary>
        /// Read-only MDX entry that shows the calculation's MDX statement and offers MdxEditor.
        /// </summary>
        private class MdxPropertyDescriptor : SimplePropertyDescriptor
        {
            public MdxPropertyDescriptor()
                : base(typeof(ICalculationPropertiesBase),
                       TheResources.GetString("SW_Name_MDX"), typeof(string))
            {
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("SW_Description_MDX"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                // Always read-only, whatever the cached permissions.
                get { return true; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetEditor(Type editorBaseType)
            {
                // Returns a fresh MdxEditor whatever editor base type is requested.
                return new MdxEditor();
            }

           
            public override object GetValue(object component)
            {
                // Reads the statement from the component passed in, which must be a
                // CalculationProperties.
                return (component as CalculationProperties).ICalculation.MDXStatement;
            }


            /// <summary>
            /// Writes are ignored; the statement cannot be changed through this entry.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }

            #endregion PropertyDescriptor Members

        }

        #endregion

        #endregion

        #region  Nested type: DefinitionPropertyDescriptor

        #region TVPDefinitionPropertyDescriptor

        /// <summary>
        /// Read-only Definition entry; MdxEditor shows its text in the XML viewer style because its
        /// name matches the Name_Definition resource.
        /// </summary>
        private class DefinitionPropertyDescriptor : SimplePropertyDescriptor
        {
            public DefinitionPropertyDescriptor()
                : base(typeof(ICalculationPropertiesBase),
                       TheResources.GetString("Name_Definition"), typeof(string))
            {
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_Definition"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return true; }
            }

            #endregion

            #region PropertyDescriptor Members

            public override object GetEditor(Type editorBaseType)
            {
                return new MdxEditor();
            }

            
            public override object GetValue(object component)
            {
                // Reads the definition text from the component's calculation at call time.
                return (component as CalculationProperties).ICalculation.Definition;
            }


            public override void SetValue(object component, object value)
            {
            }

            #endregion PropertyDescriptor Members

        }

        #endregion

        #endregion

        #region Nested type: ExpressionPropertyDescriptor

        #region  TCPMExpressionPropertyDescriptor

        /// <summary>
        /// Editable Expression entry, present for every alias type, that reports failed updates to
        /// the user.
        /// </summary>
        private class ExpressionPropertyDescriptor : SimplePropertyDescriptor
        {
            private ICalculationTypeConverter _parent;
            private Torvodex.Olap.ObjectModel.ICalculation _type;

            public ExpressionPropertyDescriptor(ICalculationTypeConverter _parent,
               Torvodex.Olap.ObjectModel.ICalculation _type) :
                base(typeof (ICalculationPropertiesBase),
                     TheResources.GetString("Name_Expression"), typeof (string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            #region DescriptionAttribute Members

            public override string Description
            {
                get { return TheResources.GetString("Description_Expression"); }
            }

            #endregion

            #region CategoryAttribute Members

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            #endregion

            #region ReadOnlyAttribute Members

            public override bool IsReadOnly
            {
                get { return (_parent.CachedPermission & RdlPermissions.ReadDefinition) != RdlPermissions.ReadDefinition; }
            }

            #endregion
            #region PropertyDescriptor Members
            public override object GetValue(object component)
            {
                // Reads from the component rather than from the stored calculation, unlike
                // GetValue in the other editable entries.
                return (component as CalculationProperties).ICalculation.Expression;
            }

            public override void SetValue(object component, object value)
            {
                // The component is cast directly, so it must be a CalculationProperties.
                Torvodex.Olap.ObjectModel.ICalculation iCalculationValue = ((CalculationProperties)component).ICalculation;
                iCalculationValue.Expression = (string)value;
                // Update returns false on failure, which is reported through the application's
                // message service; the new expression stays assigned to the calculation either
                // way.
                if (!iCalculationValue.Update())
                {
                    ObjectProperties.ApplicationConnection.Parent.Messages.Error(TheResources.GetString("SW_Error_Calculation_Execute"));
                }
            }

            #endregion
        }

        #endregion

        #endregion
    }
}
