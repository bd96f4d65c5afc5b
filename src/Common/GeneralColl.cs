using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    /// <summary>Copies of contract rows, property by property, so that an edit can be cancelled.</summary>
    public static class GeneralColl<T> where T : class, new()
    {
        /// <summary>Copies every readable and writable public property of source onto target.</summary>
        public static void CopyObject(T source, T target)
        {
            if (source == null || target == null) return;
            foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(target, property.GetValue(source, null), null);
            }
        }

        /// <summary>Replaces target's rows with a copy of each row of source.</summary>
        public static void CopyCollection(ICollection<T> source, ICollection<T> target)
        {
            if (source == null || target == null) return;
            target.Clear();
            foreach (T row in source)
            {
                T copy = new T();
                CopyObject(row, copy);
                target.Add(copy);
            }
        }
    }
}
