/*
 * Represents a metric length as a decimal value tagged with one of seven units, and lets lengths
 * in different units be compared and combined. The static constructor builds three things: a list
 * of unit names, a parse pattern and a 7x7 table of conversion factors. ConverTo reads that table
 * by the enum values of the two units. Every binary operator first converts the right operand into
 * the left operand's unit, so results keep the left unit. Parse and ToString use the same short
 * unit names, and the TypeConverter attribute hands text conversion to LengthConverter.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace Welvaren.Metric
{
    [TypeConverter(typeof(LengthConverter))]
    public struct Length : IComparable<Length>
    {
        /// <summary>
        /// Short unit names in LengthUnit order; Parse turns a matched name into the enum by its
        /// position here, and ToString picks the name by position.
        /// </summary>
        private static readonly string[] unitNames;
        /// <summary>
        /// Holds converters[from, to], the factor that turns a value in unit "from" into the same
        /// length in unit "to".
        /// </summary>
        private static readonly Decimal[,] converters;
        private static readonly Regex formatRegex;

        /// <summary>
        /// Builds the unit list, the parse pattern and the conversion table once. Everything else
        /// indexes these by the numeric value of LengthUnit, so the order of unitNames and
        /// coefficients must match the enum order, from nanometre up to kilometre.
        /// </summary>
        static Length()
        {
            unitNames = new string[] { "nm", "um", "mm", "cm", "dm", "m", "km" };

            // Joins the names into the alternation "nm|um|mm|cm|dm|m|km"; the loop stops one short
            // and the last name is appended after it, so there is no trailing bar.
            var unit = new StringBuilder();
            int i;
            for (i = 0; i < unitNames.Length - 1; i++)
            {
                unit.Append(unitNames[i]);
                unit.Append("|");
            }
            unit.Append(unitNames[i]);

            // Accepts an optional minus sign, digits and an optional fraction with at least one
            // digit after the point, so "-2.5" matches but "+2", ".5" and "1e3" do not.
            var valueRegex = @"(?<v>[-]?[0-9]+(?:[.][0-9]+)?)";
            // The unit may stand bare or in square brackets, so "5mm" and "5[mm]" both capture
            // "mm" in group u.
            var unitRegex = string.Format(@"(?:\[(?<u>{0})\]|(?<u>{0}))", unit.ToString());

            // No whitespace is allowed between number and unit ("5 mm" fails), only around the
            // whole text; IgnoreCase lets "5MM" match, which is why Parse lowercases the unit.
            formatRegex = new Regex(string.Format(@"^\s*{0}{1}\s*$", valueRegex, unitRegex), RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

            var coefficients = new Decimal[] {
                0.000000001m,               // nm to m
                0.000001m,                  // um to m
                0.001m,                     // mm to m
                0.01m,                      // cm to m
                0.1m,                       // dm to m
                1m,                         // m to m
                1000m };                    // km to m

            converters = new Decimal[coefficients.Length, coefficients.Length];

            for (int x = 0; x < coefficients.Length; x++)
            {
                for (int y = 0; y < coefficients.Length; y++)
                {
                    // Each factor is a ratio of two powers of ten, so it is exact in decimal:
                    // converters[km, m] = 1000 / 1 = 1000, and converters[nm, km] = 0.000000001 /
                    // 1000 = 0.000000000001.
                    converters[x, y] = coefficients[x] / coefficients[y];
                }
            }
        }

        public Length(Decimal value, LengthUnit unit)
        {
            this.value = value;
            this.unit = unit;
        }

        /// <summary>
        /// Zero is stored in metres, but because comparisons convert units it equals a zero length
        /// in any unit.
        /// </summary>
        public static Length Zero { get { return new Length(0.0m, LengthUnit.Meter); } }

        public Decimal Value { get { return value; } }

        public LengthUnit Unit { get { return unit; } }

        public override int GetHashCode()
        {
            // Hashed in kilometres, so lengths that compare equal across units hash alike.
            return ConverTo(LengthUnit.Kilometer).value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is Length) && (this == (Length)obj);
        }

        public override string ToString()
        {
            // Prints the number followed by the short unit name, for example "5mm", which Parse
            // reads back. The invariant culture keeps "." as the decimal point that Parse expects.
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", value, unitNames[(int)unit]);
        }

        /// <summary>
        /// Returns a new Length and leaves this one unchanged; for example 2.5 km to metres
        /// multiplies by converters[6, 5] = 1000, giving 2500 m.
        /// </summary>
        public Length ConverTo(LengthUnit destUnit)
        {
            Decimal newValue;

            if (destUnit == unit)
                newValue = value;
            else
                newValue = converters[(int)unit, (int)destUnit] * value;

            return new Length(newValue, destUnit);
        }

        public static Length Parse(string s)
        {
            var m = formatRegex.Match(s);

            if (!m.Success)
                throw new FormatException();

            var v = Decimal.Parse(m.Groups["v"].Value, CultureInfo.InvariantCulture);
            // IndexOf is case-sensitive, so the lowercasing is needed for "5KM" to find "km" at
            // index 6, which maps to Kilometer.
            var u = Array.IndexOf(unitNames, m.Groups["u"].Value.ToLower());

            return new Length(v, (LengthUnit)u);
        }

        /// <summary>
        /// Converts b into a's unit and compares values; 1 m == 100 cm holds because 100 × 0.01
        /// gives 1.00, and decimal equality ignores trailing zeros.
        /// </summary>
        public static bool operator ==(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value == b.value;
        }

        public static bool operator !=(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return (a.value != b.value);
        }

        /// <summary>
        /// The sum keeps a's unit: 1 m + 50 cm converts the 50 cm to 0.50 m and gives 1.50 m.
        /// </summary>
        public static Length operator +(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return new Length(a.value + b.value, a.unit);
        }

        public static Length operator -(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return new Length(a.value - b.value, a.unit);
        }

        public static Length operator -(Length a)
        {
            return new Length(-a.value, a.unit);
        }

        public static Length operator +(Length a)
        {
            return a;
        }

        public static bool operator >(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value > b.value;
        }

        public static bool operator >=(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value >= b.value;
        }

        public static bool operator <(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value < b.value;
        }

        public static bool operator <=(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value <= b.value;
        }

        public static Length operator *(Decimal times, Length length)
        {
            return length * times;
        }

        public static Length operator *(Length length, Decimal times)
        {
            return new Length(length.value * times, length.unit);
        }

        /// <summary>
        /// Dividing by a decimal zero throws DivideByZeroException.
        /// </summary>
        public static Length operator /(Length a, Decimal b)
        {
            return new Length(a.value / b, a.unit);
        }

        /// <summary>
        /// Gives a unitless ratio: 1 km / 500 m converts 500 m to 0.5 km and returns 2; a zero
        /// divisor throws.
        /// </summary>
        public static Decimal operator /(Length a, Length b)
        {
            b = b.ConverTo(a.unit);

            return a.value / b.value;
        }

        public Length Abs()
        {
            return new Length(Math.Abs(value), unit);
        }

        /// <summary>
        /// When the two are equal, a is returned with its own unit.
        /// </summary>
        public static Length Min(Length a, Length b)
        {
            return a <= b ? a : b;
        }

        public static Length Max(Length a, Length b)
        {
            return a >= b ? a : b;
        }

        public int CompareTo(Length other)
        {
            other = other.ConverTo(unit);
            return this.value.CompareTo(other.value);
        }

        private Decimal value;
        private LengthUnit unit;
    }

    /// <summary>
    /// The numeric values index unitNames and the conversion table, so the order here must match
    /// both.
    /// </summary>
    public enum LengthUnit
    {
        Nanometer = 0,
        Micrometer,
        Millimeter,
        Centimeter,
        Decimeter,
        Meter,
        Kilometer
    }
}
