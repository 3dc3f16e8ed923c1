// Part of the DevExpress stand-ins (not served): reads a dotted field name ("RecordableStream.StreamType")
// of a row through its property descriptors, as the grid columns and filter criteria name fields.
using System.ComponentModel;

namespace DevExpress.Data
{
    public static class FieldPath
    {
        /// <summary>
        /// The value of the path, or null when a step is missing or null. The first step may use the
        /// given descriptors.
        /// </summary>
        public static object GetValue(object row, string path, PropertyDescriptorCollection properties = null)
        {
            var value = row;
            foreach (var name in path.Split('.'))
            {
                if (value == null) return null;
                var property = (properties ?? TypeDescriptor.GetProperties(value)).Find(name, false);
                properties = null;
                if (property == null) return null;
                value = property.GetValue(value);
            }
            return value;
        }

        /// <summary>True when the last step of the path can be written.</summary>
        public static bool IsWritable(object row, string path)
        {
            var steps = path.Split('.');
            var owner = steps.Length == 1 ? row : GetValue(row, string.Join(".", steps, 0, steps.Length - 1));
            if (owner == null) return false;
            var property = TypeDescriptor.GetProperties(owner).Find(steps[steps.Length - 1], false);
            return property != null && !property.IsReadOnly;
        }
    }
}
