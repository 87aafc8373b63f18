using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace ALLATIA.Core
{
    /// <summary>
    /// Base of the ALLATIA data objects: edit state, GUID identity and the reflective ALLATIA XML
    /// reader/writer. WriteXML appends an element named m_XMLName with one attribute per public
    /// property listed in m_XMLWriteOrder, in that order (with no order, per public property that
    /// ReadXML can set); ReadXML sets each public property from the attribute of the same name
    /// (case ignored). Enum properties are written with the display strings of the owner's static
    /// string[] "&lt;Enum&gt;Strings" table where it has one.
    /// </summary>
    public class ALLATIABaseObject
    {
        /// <summary>
        /// Edit state. Added and Deleted are sticky: a later Updated leaves them as they are.
        /// </summary>
        public enum ObjectStateType
        {
            Unchanged,
            Updated,
            Added,
            Deleted
        }

        private static bool s_GlobalReadingXML;
        private static bool s_GlobalWritingXML;
        private static int s_ReadDepth;
        private static int s_WriteDepth;

        private ObjectStateType m_ObjectState = ObjectStateType.Unchanged;
        private Guid m_GUID = Guid.Empty;

        /// <summary>Element name the writer creates.</summary>
        protected string m_XMLName = "";
        /// <summary>Names of the public properties written, in order.</summary>
        protected string[] m_XMLWriteOrder = new string[0];
        /// <summary>While true the reader/writer uses the properties of the class right below ALLATIABaseObject.</summary>
        protected bool m_bUseBaseType = false;

        /// <summary>True while an ALLATIA XML read is in progress.</summary>
        public static bool ReadingXML
        {
            get { return s_GlobalReadingXML || s_ReadDepth > 0; }
        }

        /// <summary>True while an ALLATIA XML write is in progress.</summary>
        public static bool WritingXML
        {
            get { return s_GlobalWritingXML || s_WriteDepth > 0; }
        }

        /// <summary>Raises or lowers the reading flag for a whole file load.</summary>
        public static void GlobalReadingXML(bool reading)
        {
            s_GlobalReadingXML = reading;
        }

        /// <summary>Raises or lowers the writing flag for a whole file save.</summary>
        public static void GlobalWritingXML(bool writing)
        {
            s_GlobalWritingXML = writing;
        }

        /// <summary>
        /// Current edit state. Updated does not replace Added or Deleted, and is ignored while
        /// XML is being read.
        /// </summary>
        [XmlIgnore]
        public ObjectStateType ObjectState
        {
            get { return m_ObjectState; }
            set
            {
                if (value == ObjectStateType.Updated &&
                    (ReadingXML || m_ObjectState == ObjectStateType.Added || m_ObjectState == ObjectStateType.Deleted))
                    return;
                m_ObjectState = value;
            }
        }

        /// <summary>Sets the state whatever it was.</summary>
        public void OverrideDeleteState(ObjectStateType state)
        {
            m_ObjectState = state;
        }

        public virtual bool IsEdited()
        {
            return m_ObjectState != ObjectStateType.Unchanged;
        }

        public bool IsDeleted()
        {
            return m_ObjectState == ObjectStateType.Deleted;
        }

        #region GUID identity

        /// <summary>Identity, written as the property "GUID". Not shown in grids.</summary>
        [Browsable(false)]
        public string GUID
        {
            get { return GetGUID(); }
            set { SetGUID(value); }
        }

        public string GetGUID()
        {
            return m_GUID.ToString();
        }

        /// <summary>An unreadable string leaves the nil GUID.</summary>
        public void SetGUID(string guid)
        {
            Guid parsed;
            m_GUID = Guid.TryParse(guid, out parsed) ? parsed : Guid.Empty;
        }

        public bool Nil()
        {
            return m_GUID == Guid.Empty;
        }

        public void MakeUnique()
        {
            m_GUID = Guid.NewGuid();
        }

        public virtual void Nullify()
        {
            m_GUID = Guid.Empty;
        }

        public virtual void ChangeIdentity()
        {
            MakeUnique();
        }

        #endregion

        #region XML

        /// <summary>Parses the text and reads its root element.</summary>
        public virtual bool ReadXML(string xml)
        {
            XmlNode node = XmlStringToNode(xml);
            if (node == null)
                return false;
            return ReadXML(node);
        }

        /// <summary>
        /// Sets each public property from the attribute of the same name on node. Reading clears
        /// an Updated state.
        /// </summary>
        public virtual bool ReadXML(XmlNode node)
        {
            if (node == null || node.Attributes == null)
                return false;
            Interlocked.Increment(ref s_ReadDepth);
            try
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    PropertyInfo property = FindProperty(attribute.Name);
                    if (property == null || !property.CanWrite)
                        continue;
                    object value = FromXmlString(property, attribute.Value);
                    if (value != null)
                        property.SetValue(this, value, null);
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Interlocked.Decrement(ref s_ReadDepth);
            }
            if (m_ObjectState == ObjectStateType.Updated)
                m_ObjectState = ObjectStateType.Unchanged;
            return true;
        }

        /// <summary>Rewrites, in place, the value of each attribute of node that names a public property.</summary>
        public virtual bool UpdateXML(XmlNode node)
        {
            if (node == null || node.Attributes == null)
                return false;
            Interlocked.Increment(ref s_WriteDepth);
            try
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    PropertyInfo property = FindProperty(attribute.Name);
                    if (property != null && property.CanRead)
                        attribute.Value = ToXmlString(property);
                }
            }
            finally
            {
                Interlocked.Decrement(ref s_WriteDepth);
            }
            return true;
        }

        /// <summary>
        /// Appends an m_XMLName element under node with one attribute per m_XMLWriteOrder entry, or,
        /// when no order is set, per public property of the class that ReadXML can set.
        /// </summary>
        public virtual bool WriteXML(XmlNode node)
        {
            XmlDocument doc = (node as XmlDocument) ?? node.OwnerDocument;
            Interlocked.Increment(ref s_WriteDepth);
            try
            {
                XmlNode element = doc.CreateNode(XmlNodeType.Element, m_XMLName, null);
                foreach (string name in m_XMLWriteOrder.Length > 0 ? m_XMLWriteOrder : ReadableProperties())
                {
                    PropertyInfo property = FindProperty(name);
                    if (property == null || !property.CanRead)
                        continue;
                    AddXMLAttribute(element, name.ToLowerInvariant(), ToXmlString(property));
                }
                node.AppendChild(element);
            }
            finally
            {
                Interlocked.Decrement(ref s_WriteDepth);
            }
            return true;
        }

        public void AddXMLAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attribute = node.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }

        /// <summary>Reads the doubles held, space separated, in the element node.</summary>
        protected double[] ReadXMLDoubleArray(XmlNode node)
        {
            string[] items = node.InnerText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double[] values = new double[items.Length];
            for (int i = 0; i < items.Length; i++)
                values[i] = double.Parse(items[i], CultureInfo.InvariantCulture);
            return values;
        }

        /// <summary>Appends an element called name under node holding the doubles, space separated.</summary>
        protected void WriteXMLDoubleArray(XmlNode node, string name, double[] values)
        {
            XmlNode element = node.OwnerDocument.CreateNode(XmlNodeType.Element, name, null);
            string[] items = new string[values == null ? 0 : values.Length];
            for (int i = 0; i < items.Length; i++)
                items[i] = values[i].ToString("R", CultureInfo.InvariantCulture);
            element.InnerText = string.Join(" ", items);
            node.AppendChild(element);
        }

        /// <summary>Root element of the XML text, or null when it does not parse.</summary>
        public static XmlNode XmlStringToNode(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                return doc.DocumentElement;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>Enum value whose display string (or name) is text; null when none matches.</summary>
        public static object StringToEnum(string[] strings, Type enumType, string text)
        {
            Array values = Enum.GetValues(enumType);
            if (strings != null)
            {
                for (int i = 0; i < strings.Length && i < values.Length; i++)
                {
                    if (string.Equals(strings[i], text, StringComparison.OrdinalIgnoreCase))
                        return values.GetValue(i);
                }
            }
            foreach (object value in values)
            {
                if (string.Equals(value.ToString(), text, StringComparison.OrdinalIgnoreCase))
                    return value;
            }
            return null;
        }

        /// <summary>Display string of an enum value of owner's property, from owner's strings table.</summary>
        public static string EnumToString(object owner, Enum value, string propertyName)
        {
            string[] strings = FindEnumStrings(owner.GetType(), value.GetType(), propertyName);
            int index = Array.IndexOf(Enum.GetValues(value.GetType()), value);
            if (strings != null && index >= 0 && index < strings.Length)
                return strings[index];
            return value.ToString();
        }

        private static string[] FindEnumStrings(Type ownerType, Type enumType, string propertyName)
        {
            string[] names = new string[] { enumType.Name + "Strings", propertyName + "Strings", propertyName + "TypeStrings" };
            Type[] holders = new Type[] { ownerType, enumType.DeclaringType };
            foreach (Type holder in holders)
            {
                if (holder == null)
                    continue;
                foreach (string name in names)
                {
                    FieldInfo field = holder.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                    if (field != null && field.FieldType == typeof(string[]))
                        return (string[])field.GetValue(null);
                }
            }
            return null;
        }

        /// <summary>
        /// Names of the settable public properties that the class and its bases declare (not
        /// ALLATIABaseObject's own GUID and state) and whose values ReadXML reads from text.
        /// </summary>
        private string[] ReadableProperties()
        {
            List<string> names = new List<string>();
            Type type = GetType();
            if (m_bUseBaseType)
            {
                while (type.BaseType != null && type.BaseType != typeof(ALLATIABaseObject))
                    type = type.BaseType;
            }
            for (; type != null && type != typeof(ALLATIABaseObject); type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 &&
                        typeof(IConvertible).IsAssignableFrom(property.PropertyType) && !names.Contains(property.Name))
                        names.Add(property.Name);
                }
            }
            return names.ToArray();
        }

        private PropertyInfo FindProperty(string name)
        {
            Type type = GetType();
            if (m_bUseBaseType)
            {
                while (type.BaseType != null && type.BaseType != typeof(ALLATIABaseObject))
                    type = type.BaseType;
            }
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            return null;
        }

        private string ToXmlString(PropertyInfo property)
        {
            object value = property.GetValue(this, null);
            if (value == null)
                return "";
            if (value is Enum)
                return EnumToString(this, (Enum)value, property.Name);
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private object FromXmlString(PropertyInfo property, string text)
        {
            Type type = property.PropertyType;
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return StringToEnum(FindEnumStrings(GetType(), type, property.Name), type, text);
            if (type == typeof(bool))
            {
                if (text == "1")
                    return true;
                if (text == "0")
                    return false;
                return bool.Parse(text);
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            return null;
        }

        #endregion
    }
}
