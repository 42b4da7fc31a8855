/*
 * Turns an enum type into a dictionary from each member to its description text, for binding
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ComponentModel;

namespace MelvoVan.Core
{
    public static class EnumExtensions
    {
        public static System.Collections.IDictionary GetBindingDictionary(this Enum enumeration)
        {
            System.Collections.IDictionary bdGeneric = new Dictionary<Object, string>();

            System.Array arr = System.Enum.GetValues(enumeration.GetType());
            foreach (Object o in arr)
            {
                // The argument is used only for its type. Each member maps to its first
                // Description attribute text, or to null when it has none.
                bdGeneric.Add(o, enumeration.GetType().GetField(o.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).Cast<System.ComponentModel.DescriptionAttribute>().Select(d => d.Description).FirstOrDefault());
            }
            return bdGeneric;
        }
    }
}
