/*
 * Lets the component model turn text such as "5mm" into a Length by passing strings to
 * Length.Parse, and leaves every other source or destination type to the base TypeConverter.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace Welvaren.Metric
{
    public class LengthConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Text that does not match the pattern fails with the FormatException thrown by
            // Length.Parse.
            if (value is string)
                return Length.Parse(value as string);

            return base.ConvertFrom(context, culture, value);
        }
    }
}
