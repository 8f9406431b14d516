using System;
using System.ComponentModel;

namespace EvneRex
{
    public static class EnumHelper
    {
        // The text of the value's [Description], else its name.
        public static string GetDescription(this Enum value)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(
                value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
