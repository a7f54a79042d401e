/*
 * Applies localized designer resources, embedded in the object's own assembly, to an object and to
 * the objects held in its fields at runtime. load_resources first picks a culture-specific or
 * neutral .resources stream named after the type's full name and copies its keys into a table. It
 * then gathers instance fields, suspends layout on child-bearing controls, and applies resources
 * to each field under a resolved name through ComponentResourceManager, including indexed list
 * content. Finally it applies the "$this" resources to the object itself and resumes layout in
 * reverse order. Exceptions are swallowed, so a failure part-way leaves the object partly
 * localized and gives no signal.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace ResourceLoading
{
    /// <summary>
    /// Stateless holder for a single static entry point.
    /// </summary>
    public class ResourceLoader
    {
        /// <summary>
        /// Expects a constructed instance whose type's full name matches the embedded resource
        /// name, e.g. type Ns.MainForm with Ns.MainForm.de-DE.resources or Ns.MainForm.resources.
        /// It returns quietly when neither stream exists or the stream holds no entries.
        /// </summary>
        public static void load_resources(object p_object)
        {
            // The empty outer catch swallows everything, including the exception from GetType when
            // p_object is null.
            try
            {
                // Root layout is deferred here and resumed in the finally, which also runs on the
                // early returns below.
                if (p_object is Control)
                    ((Control)p_object).SuspendLayout();

                try
                {
                    Type object_type = p_object.GetType();
                    MethodInfo method_info = null;

                    // resource_set
                    CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                    // Only the exact culture name is tried, not parent cultures: under fr-CA a
                    // plain fr resource is never looked up, and the neutral file is used instead.
                    string resources_name = object_type.FullName + "." + culture.Name + ".resources";
                    System.IO.Stream s = object_type.Assembly.GetManifestResourceStream(resources_name);

                    if (s == null)
                        s = object_type.Assembly.GetManifestResourceStream(object_type.FullName + ".resources");

                    if (s == null)
                        return;

                    // Keys are copied into a Hashtable so that key presence can still be tested
                    // after the set is closed.
                    ResourceSet resource_set = new ResourceSet(s);
                    IDictionaryEnumerator enumer = resource_set.GetEnumerator();
                    Hashtable resources = new Hashtable();

                    while (enumer.MoveNext())
                        resources.Add(enumer.Key, enumer.Value);
                    resource_set.Close();

                    // An empty resource file ends the method before any field is touched.
                    if (resources.Count == 0)
                        return;

                    FieldInfo[] fields;
                    int field_count;
                    Type type;

                    // For components, fields are collected from the concrete type and from each
                    // base type in turn, stopping before Component itself. Two passes are made:
                    // the first only counts so the array can be sized exactly, and the second
                    // fills it in the same order, derived type first.
                    if (p_object is Component)
                    {
                        field_count = 0;
                        type = object_type;
                        while (type != null)
                        {
                            FieldInfo[] declared_fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                            field_count = field_count + declared_fields.Length;
                            type = type.BaseType;
                            // Component's own fields are never included, because the walk stops
                            // once the next base type is Component.
                            if (type == typeof(Component))
                            {
                                break;
                            }
                        }
                        fields = new FieldInfo[field_count];
                        type = object_type;
                        field_count = 0;
                        while (type != null)
                        {
                            FieldInfo[] declared_fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                            for (int j = 0; j < declared_fields.Length; j++)
                            {
                                fields[field_count] = declared_fields[j];
                                field_count++;
                            }
                            type = type.BaseType;
                            if (type == typeof(Component))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Objects that are not components contribute only the fields declared
                        // directly on their concrete type, not inherited ones.
                        fields = object_type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    }

                    // First pass: suspend layout on every field control that has children; the
                    // pass at the end resumes them in reverse order.
                    for (int i = 0; i < fields.Length; i++)
                    {
                        FieldInfo field = fields[i];

                        if (field.FieldType.IsClass)
                        {
                            object field_value = field.GetValue(p_object);

                            if (field_value != null && (field_value is Control))
                            {
                                Control control = (Control)field_value;

                                // Suspend the layout of Controls with child Controls
                                if (control.Controls.Count > 0)
                                    control.SuspendLayout();
                            }
                        }
                    }

                    // Apply resources to component fields.  We need this to apply resources
                    // to any top-level component references, such as menus.
                    //
                    ComponentResourceManager component_resource_manager = new ComponentResourceManager(object_type);

                    // Second pass: apply resources to each field object under a name resolved in
                    // three steps, namely its own Name property, then an owner property that
                    // returns the same instance, then the field name.
                    for (int i = 0; i < fields.Length; i++)
                    {
                        FieldInfo field = fields[i];

                        // NonSerialized fields and value-type fields are skipped.
                        if (!field.IsNotSerialized && field.FieldType.IsClass)
                        {
                            object field_value = field.GetValue(p_object);

                            if (field_value != null)
                            {
                                PropertyInfo name_prop = field_value.GetType().GetProperty("Name", typeof(string));
                                string name = null;

                                if (name_prop != null)
                                {
                                    try
                                    {
                                        name = (string)name_prop.GetValue(field_value, null);
                                    }
                                    catch
                                    {
                                        // No name
                                    }
                                }

                                // Falls back to a property declared on the concrete owner type
                                // whose getter takes no arguments, returns exactly the runtime
                                // type of the field value and yields the same reference. Each
                                // candidate getter is actually invoked.
                                if ((name == null) || (name == ""))
                                {
                                    // Try to find a property on the object
                                    PropertyInfo[] props = object_type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);

                                    for (int p = 0; p < props.Length; p++)
                                    {
                                        method_info = props[p].GetGetMethod(true);

                                        if ((method_info != null) && (method_info.ReturnType == field_value.GetType()))
                                        {
                                            ParameterInfo[] parameters = method_info.GetParameters();

                                            if (parameters.Length == 0)
                                            {
                                                object value = method_info.Invoke(p_object, null);

                                                if (value == field_value)
                                                {
                                                    name = props[p].Name;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // If we still haven't found a match use the field name.
                                if (name == null || name == "")
                                    name = field.Name;

                                // Because the field name is never empty, this always holds, and
                                // ApplyResources reads keys such as button1.Text for the name
                                // button1.
                                if (name != null && name != "")
                                {
                                    // Apply resources to the field.
                                    component_resource_manager.ApplyResources(field_value, name);

                                    // Walk through resources to find items that should be part of their parent's content
                                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(field_value);

                                    for (int j = 0; j < properties.Count; j++)
                                    {
                                        PropertyDescriptor prop = properties[j];

                                        // Content-visible list properties take indexed keys: for
                                        // comboBox1.Items, slot 0 reads comboBox1.Items, slot 1
                                        // reads comboBox1.Items1, slot 2 reads comboBox1.Items2.
                                        // Only existing slots up to the list's current Count are
                                        // replaced; no items are added.
                                        if (prop.SerializationVisibility == DesignerSerializationVisibility.Content)
                                        {
                                            object content_value = prop.GetValue(field_value);

                                            if (content_value is IList)
                                            {
                                                for (int general_index = 0; general_index < ((IList)content_value).Count; general_index++)
                                                {
                                                    // Our content can have .n suffixed on it to specify content 1 through n.
                                                    string content_name = name + '.' + prop.Name;

                                                    if (general_index > 0) content_name += general_index.ToString();

                                                    // The key test uses the stream picked by
                                                    // CurrentCulture, while ComponentResourceManager
                                                    // resolves values through its own lookup based on
                                                    // the current UI culture, so when the two cultures
                                                    // differ the test and the value can come from
                                                    // different files.
                                                    if (resources.ContainsKey(content_name))
                                                    {
                                                        object content_item = component_resource_manager.GetObject(content_name);
                                                        try
                                                        {
                                                            ((IList)content_value)[general_index] = content_item;
                                                        }
                                                        catch
                                                        {
                                                            // Some item types such as system.data.datacolumn can only be contained by one
                                                            // object.  If you use system.data.datacolumn in a resource file, the datacolumn
                                                            // is serialized as content by the datacolumn collection and also serialized by 
                                                            // the datatable.  Result: collision errors that we just swallow here.
                                                        }
                                                    }
                                                }
                                            }
                                        }                                        
                                    }
                                }
                            }
                        }
                    }

                    // Apply localizable resources to "this"
                    try
                    {
                        // "$this" is the key prefix for the root object itself. Its failure is
                        // ignored so that the scaling and resume steps still run.
                        component_resource_manager.ApplyResources(p_object, "$this");
                    }
                    catch
                    {

                    }

                    // The stored Size is converted to SizeF. The cast assumes p_object is a
                    // ContainerControl, such as a Form or UserControl; for any other type the
                    // exception leaves through the outer catch.
                    if (resources.ContainsKey("$this.AutoScaleDimensions"))
                    {
                        object auto_scale_dimensions = component_resource_manager.GetObject("$this.AutoScaleDimensions");

                        if (auto_scale_dimensions is Size)
                        {
                            ((ContainerControl)p_object).AutoScaleDimensions = new SizeF((Size)auto_scale_dimensions);
                        }
                    }
                    // Runs over the fields in reverse of the suspend order. ResumeLayout(false)
                    // defers layout, then PerformLayout forces one explicit layout per
                    // child-bearing control.
                    for (int i = fields.Length - 1; i >= 0; i--)
                    {
                        FieldInfo field = fields[i];

                        if (field.FieldType.IsClass)
                        {
                            object field_value = field.GetValue(p_object);

                            if (field_value != null && ((field_value is Control)))
                            {
                                Control control = (Control)field_value;

                                // Resume the layout of Controls with child Controls
                                if (control.Controls.Count > 0)
                                {
                                    control.ResumeLayout(false);
                                    control.PerformLayout();
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The root is resumed without an immediate layout, after its children have
                    // already been laid out.
                    if (p_object is Control)
                        ((Control)p_object).ResumeLayout(false);
                }
            }
            catch { }
        }
    }
}
