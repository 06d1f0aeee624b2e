/*
 * Checks Length, a value with a unit, with xUnit: parsing and printing, unit conversion,
 * arithmetic, comparison, sorting, Min, Max, Abs and the TypeDescriptor converter. Results are
 * checked for value and unit separately through AssertLength, because equality ignores the unit.
 * One test switches the current culture to a comma-decimal one and restores it in a finally block.
 * That way, tests that run later on the same thread start with their own culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Welvaren.Metric;
using Xunit;

public class LengthTests
{
    /// <summary>
    /// Compares Value and Unit directly, because == treats 1cm and 10mm as equal and would not
    /// catch a result in the wrong unit.
    /// </summary>
    private static void AssertLength(decimal value, LengthUnit unit, Length actual)
    {
        Assert.Equal(value, actual.Value);
        Assert.Equal(unit, actual.Unit);
    }

    [Fact]
    public void ParseReadsBareAndBracketedUnitsInAnyCase()
    {
        AssertLength(5m, LengthUnit.Millimeter, Length.Parse("5mm"));
        AssertLength(5m, LengthUnit.Millimeter, Length.Parse("5[mm]"));
        // Units match in any case, bare or inside brackets. Surrounding spaces are trimmed, and a
        // sign and a decimal point are read.
        AssertLength(2m, LengthUnit.Kilometer, Length.Parse("2[KM]"));
        AssertLength(-1.5m, LengthUnit.Meter, Length.Parse("  -1.5m  "));
    }

    [Theory]
    [InlineData("5 furlongs")]
    [InlineData("5")]
    [InlineData("")]
    public void ParseRejectsTextThatIsNotALength(string text)
    {
        // A missing unit, an unknown unit and empty text each raise FormatException.
        Assert.Throws<FormatException>(() => Length.Parse(text));
    }

    [Fact]
    public void ToStringPrintsWhatParseReadsBack()
    {
        var length = new Length(-1.25m, LengthUnit.Micrometer);
        var culture = CultureInfo.CurrentCulture;
        // A comma-decimal culture must not change the text either way.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");

        try
        {
            // The output uses a point and the bare unit, and it parses back to the same value and
            // unit.
            Assert.Equal("-1.25um", length.ToString());
            AssertLength(-1.25m, LengthUnit.Micrometer, Length.Parse(length.ToString()));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ConverToChangesTheUnit()
    {
        // 2km is 2 × 1,000,000 = 2000000mm.
        AssertLength(2000000m, LengthUnit.Millimeter, new Length(2m, LengthUnit.Kilometer).ConverTo(LengthUnit.Millimeter));
    }

    [Fact]
    public void ArithmeticKeepsTheLeftUnit()
    {
        var metre = new Length(1m, LengthUnit.Meter);
        var fiveMillimetres = new Length(5m, LengthUnit.Millimeter);

        // Sums and differences take the left operand's unit: 1m + 0.005m = 1.005m. Dividing one
        // Length by another drops the unit: 10mm/5mm = 2.
        AssertLength(1.005m, LengthUnit.Meter, metre + fiveMillimetres);
        AssertLength(0.995m, LengthUnit.Meter, metre - fiveMillimetres);
        AssertLength(-5m, LengthUnit.Millimeter, -fiveMillimetres);
        AssertLength(5m, LengthUnit.Millimeter, +fiveMillimetres);
        AssertLength(15m, LengthUnit.Millimeter, fiveMillimetres * 3m);
        AssertLength(15m, LengthUnit.Millimeter, 3m * fiveMillimetres);
        AssertLength(2.5m, LengthUnit.Millimeter, fiveMillimetres / 2m);
        Assert.Equal(2m, new Length(1m, LengthUnit.Centimeter) / fiveMillimetres);
    }

    [Fact]
    public void ComparisonsWorkAcrossUnits()
    {
        var centimetre = new Length(1m, LengthUnit.Centimeter);
        var tenMillimetres = new Length(10m, LengthUnit.Millimeter);
        var nineMillimetres = new Length(9m, LengthUnit.Millimeter);

        Assert.True(centimetre == tenMillimetres);
        Assert.False(centimetre != tenMillimetres);
        Assert.True(centimetre != nineMillimetres);
        Assert.True(centimetre.Equals(tenMillimetres));
        // A Length never equals a bare decimal, even one with the same number. The HashSet lookup
        // finds 10mm in a set that holds 1cm, so hash codes agree across units.
        Assert.False(centimetre.Equals(10m));
        Assert.Contains(tenMillimetres, new HashSet<Length> { centimetre });
        Assert.True(nineMillimetres < centimetre && !(centimetre < tenMillimetres));
        Assert.True(nineMillimetres <= centimetre && centimetre <= tenMillimetres);
        Assert.True(centimetre > nineMillimetres && !(centimetre > tenMillimetres));
        Assert.True(centimetre >= nineMillimetres && centimetre >= tenMillimetres);
        // Equal lengths in different units compare as 0, and Zero equals zero in any unit.
        Assert.Equal(0, centimetre.CompareTo(tenMillimetres));
        Assert.True(Length.Zero == new Length(0m, LengthUnit.Nanometer));
    }

    [Fact]
    public void SortMinMaxAndAbsOrderByLength()
    {
        var list = new List<Length> { Length.Parse("1m"), Length.Parse("-2cm"), Length.Parse("5mm"), Length.Parse("1km") };
        // Sorting goes by physical length, not by the number, so 1m comes before 1km and -2cm
        // comes first.
        list.Sort();
        Assert.Equal(new[] { "-2cm", "5mm", "1m", "1km" }, list.ConvertAll(l => l.ToString()));

        var metre = new Length(1m, LengthUnit.Meter);
        var hundredCentimetres = new Length(100m, LengthUnit.Centimeter);
        var centimetre = new Length(1m, LengthUnit.Centimeter);
        AssertLength(1m, LengthUnit.Centimeter, Length.Min(metre, centimetre));
        AssertLength(1m, LengthUnit.Meter, Length.Max(centimetre, metre));
        // For equal lengths, both Min and Max return the first argument, 1m rather than 100cm.
        AssertLength(1m, LengthUnit.Meter, Length.Min(metre, hundredCentimetres));
        AssertLength(1m, LengthUnit.Meter, Length.Max(metre, hundredCentimetres));
        // Abs keeps the unit.
        AssertLength(2m, LengthUnit.Centimeter, Length.Parse("-2cm").Abs());
    }

    [Fact]
    public void TypeDescriptorConvertsTextAndLength()
    {
        var converter = TypeDescriptor.GetConverter(typeof(Length));

        // GetConverter returns LengthConverter, which reads bracketed units and writes bare ones.
        // A decimal source raises NotSupportedException.
        Assert.IsType<LengthConverter>(converter);
        AssertLength(7m, LengthUnit.Micrometer, (Length)converter.ConvertFromInvariantString("7[um]"));
        Assert.Equal("7um", converter.ConvertToInvariantString(new Length(7m, LengthUnit.Micrometer)));
        Assert.Throws<NotSupportedException>(() => converter.ConvertFrom(7m));
    }
}
