// Stand-in for the department's database: one in-memory table per entity type, seeded from SeedData.xml
// (each element names a contract type; its attributes are property values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Common.SmartePDSService
{
    public static class Store
    {
        private static readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();

        static Store()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedData.xml");
            if (File.Exists(path))
                Load(XDocument.Load(path));
        }

        public static List<T> Table<T>()
        {
            lock (tables)
            {
                IList table;
                if (!tables.TryGetValue(typeof(T), out table))
                    tables[typeof(T)] = table = new List<T>();
                return (List<T>)table;
            }
        }

        private static readonly Dictionary<Type, int> lastIds = new Dictionary<Type, int>();

        /// <summary>The next id of a table: one more than the highest id stored or given before (a deleted row's id is not reused).</summary>
        public static int NextId<T>(Func<T, int?> id)
        {
            int last;
            lastIds.TryGetValue(typeof(T), out last);
            return lastIds[typeof(T)] = Math.Max(last, Table<T>().Select(id).Select(v => v ?? 0).DefaultIfEmpty(0).Max()) + 1;
        }

        /// <summary>Replaces the row whose id matches, or adds it when none does.</summary>
        public static void Save<T>(T row, Func<T, int?> id)
        {
            var table = Table<T>();
            int index = table.FindIndex(r => id(r) == id(row));
            if (index < 0) table.Add(row); else table[index] = row;
        }

        private static void Load(XDocument document)
        {
            var assembly = typeof(Store).Assembly;
            foreach (var element in document.Root.Elements())
            {
                Type type = assembly.GetType("Common.SmartePDSService." + element.Name.LocalName)
                         ?? assembly.GetType("Common.WCFDataServiceRefrence." + element.Name.LocalName);
                if (type == null)
                    throw new InvalidDataException("SeedData.xml names an unknown type " + element.Name.LocalName);
                object row = Activator.CreateInstance(type);
                foreach (var attribute in element.Attributes())
                {
                    var property = type.GetProperty(attribute.Name.LocalName);
                    if (property == null)
                        throw new InvalidDataException("SeedData.xml: " + type.Name + " has no property " + attribute.Name.LocalName);
                    Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(row, TypeDescriptor.GetConverter(target).ConvertFromString(null, CultureInfo.InvariantCulture, attribute.Value));
                }
                ((IList)typeof(Store).GetMethod("Table").MakeGenericMethod(type).Invoke(null, null)).Add(row);
            }
        }
    }
}
