/*
 * Pairs two Length values as an X,Y pair in which each component keeps its own unit. Arithmetic,
 * equality, Min, Max and Abs work per component through the Length operators. Unit conversion
 * therefore happens per component, and each result component usually takes the unit of the left
 * operand's matching component. Parse splits "x,y" text into two Length.Parse calls, and the
 * nested converter exposes that parsing to the component model. Two further methods turn nanometre
 * or millimetre pairs into millimetre pairs.
 */
using System;
using System.Globalization;
using System.ComponentModel;

namespace Welvaren.Metric
{
    [TypeConverter(typeof(Length2.Length2Converter))]
    public struct Length2
    {
        public static Length2 Zero { get { return new Length2(Length.Zero, Length.Zero); } }
        public Length2(Decimal x, Decimal y, LengthUnit unit) : this(new Length(x, unit), new Length(y, unit)) { }
        /// <summary>
        /// Takes the X and Y of the decimal2 as the two raw values, both in the given unit.
        /// </summary>
        public Length2(decimal2 value, LengthUnit unit) : this(new Length(value.X, unit), new Length(value.Y, unit)) { }
        /// <summary>
        /// Puts the same length into both components.
        /// </summary>
        public Length2(Length value) : this(value, value) { }
        public Length2(Length x, Length y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Index 0 is X and 1 is Y; any other index throws ArgumentOutOfRangeException on both get
        /// and set.
        /// </summary>
        public Length this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return x;

                    case 1:
                        return y;

                    default:
                        throw new ArgumentOutOfRangeException("index");
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        x = value;
                        break;

                    case 1:
                        y = value;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("index");
                }
            }
        }

        public Length X
        {
            get { return x; }
            set { x = value; }
        }

        public Length Y
        {
            get { return y; }
            set { y = value; }
        }


        /// <summary>
        /// Combines the per-component hashes, which are computed in kilometres, so equal pairs in
        /// different units hash alike; swapping X and Y gives the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return ((obj is Length2) && (this == (Length2)obj));
        }

        public static Length2 operator +(Length2 value1, Length2 value2)
        {
            return new Length2(value1.x + value2.x, value1.y + value2.y);
        }

        /// <summary>
        /// Adds the same Length to both components; each result component keeps value1's unit for
        /// that component.
        /// </summary>
        public static Length2 operator +(Length2 value1, Length value2)
        {
            return new Length2(value1.x + value2, value1.y + value2);
        }

        /// <summary>
        /// Here the single Length is the left operand, so both result components come out in
        /// value1's unit.
        /// </summary>
        public static Length2 operator +(Length value1, Length2 value2)
        {
            return new Length2(value1 + value2.x, value1 + value2.y);
        }

        public static Length2 operator -(Length2 value1, Length2 value2)
        {
            return new Length2(value1.x - value2.x, value1.y - value2.y);
        }

        public static Length2 operator -(Length2 value1, Length value2)
        {
            return new Length2(value1.x - value2, value1.y - value2);
        }

        /// <summary>
        /// Scales each component by the matching X or Y of the decimal2.
        /// </summary>
        public static Length2 operator *(Length2 value1, decimal2 value2)
        {
            return new Length2(value1.x * value2.X, value1.y * value2.Y);
        }

        public static Length2 operator *(Length2 value1, Decimal value2)
        {
            return new Length2(value1.x * value2, value1.y * value2);
        }

        public static Length2 operator *(Decimal value1, Length2 value2)
        {
            return new Length2(value1 * value2.x, value1 * value2.y);
        }

        /// <summary>
        /// Divides component by component into unitless ratios; a zero component in value2 throws
        /// DivideByZeroException.
        /// </summary>
        public static decimal2 operator /(Length2 value1, Length2 value2)
        {
            return new decimal2(value1.x / value2.x, value1.y / value2.y);
        }

        public static Length2 operator /(Length2 value1, Decimal value2)
        {
            return new Length2(value1.x / value2, value1.y / value2);
        }

        public static Length2 operator +(Length2 value)
        {
            return value;
        }

        public static Length2 operator -(Length2 value)
        {
            return new Length2(-value.x, -value.y);
        }

        /// <summary>
        /// Uses the Length inequality per component, so the units may differ: (1 m, 1 cm) equals
        /// (100 cm, 10 mm).
        /// </summary>
        public static bool operator ==(Length2 value1, Length2 value2)
        {
            if (value1.x != value2.x)
                return false;

            if (value1.y != value2.y)
                return false;

            return true;
        }

        public static bool operator !=(Length2 value1, Length2 value2)
        {
            return !(value1 == value2);
        }

        /// <summary>
        /// Picks the minimum per component, so the result can mix components from a and b and need
        /// not equal either.
        /// </summary>
        public static Length2 Min(Length2 a, Length2 b)
        {
            return new Length2(Length.Min(a.X, b.x), Length.Min(a.Y, b.Y));
        }

        public static Length2 Max(Length2 a, Length2 b)
        {
            return new Length2(Length.Max(a.X, b.x), Length.Max(a.Y, b.Y));
        }

        public Length2 Abs()
        {
            return new Length2(X.Abs(), Y.Abs());
        }

        public override string ToString()
        {
            // Each component is printed by Length.ToString, for example "5mm,2cm", which Parse
            // reads back.
            return String.Format(CultureInfo.CurrentCulture, "{0},{1}", x, y);
        }

        /// <summary>
        /// Needs exactly one comma, so "1m,2m,3m" throws FormatException; Length.Parse allows
        /// whitespace around each half, so "1m, 2m" is accepted.
        /// </summary>
        public static Length2 Parse(string value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var ss = value.Split(',');

            if (ss.Length != 2)
                throw new FormatException();

            var x = Length.Parse(ss[0]);
            var y = Length.Parse(ss[1]);

            return new Length2(x, y);
        }

        /// <summary>
        /// Reads the raw values without checking Unit and divides them by 1,000,000, treating both
        /// as nanometres: 2500000 nm becomes 2.5 mm.
        /// </summary>
        public Length2 NanometerToMillimeter()
        {
            return new Length2(X.Value / 1000000, Y.Value / 1000000, LengthUnit.Millimeter);
        }

        /// <summary>
        /// Handles only nanometre and millimetre components and converts each nanometre component
        /// by dividing by 1,000,000: (3000000 nm, 4 mm) becomes (3 mm, 4 mm). Any other
        /// combination, such as a component in metres, is returned unchanged.
        /// </summary>
        public Length2 FormatToMillimeter()
        {
            if (X.Unit == LengthUnit.Millimeter && Y.Unit == LengthUnit.Millimeter)
            {
                return this;
            }

            if (X.Unit == LengthUnit.Nanometer && Y.Unit == LengthUnit.Nanometer)
            {
                return new Length2(X.Value / 1000000, Y.Value / 1000000, LengthUnit.Millimeter);
            }

            if (X.Unit == LengthUnit.Millimeter && Y.Unit == LengthUnit.Nanometer)
            {
                return new Length2(X.Value, Y.Value / 1000000, LengthUnit.Millimeter);
            }

            if (X.Unit == LengthUnit.Nanometer && Y.Unit == LengthUnit.Millimeter)
            {
                return new Length2(X.Value / 1000000, Y.Value, LengthUnit.Millimeter);
            }
            else
            {
                return this;
            }
        }



        /// <summary>
        /// Lets designers and other component-model users build a Length2 from text in the "x,y"
        /// form.
        /// </summary>
        private class Length2Converter : TypeConverter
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
                // Parse errors surface as the FormatException or ArgumentNullException thrown by
                // Length2.Parse.
                if (value is string)
                    return Length2.Parse((string)value);

                return base.ConvertFrom(context, culture, value);
            }
        }

        private Length x;
        private Length y;
    }
}
