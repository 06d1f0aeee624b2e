/*
 * Checks Length2, a pair of lengths, with xUnit facts and theories: parsing and printing,
 * arithmetic per component with Length, decimal and decimal2, comparisons, Min, Max and Abs,
 * indexing, nanometre-to-millimetre conversion and the TypeDescriptor converter. Most tests check
 * their results through ToString, so they also depend on the printed form that the first test pins
 * down. Several start from the shared 1mm,2mm pair, and their expected strings are worked out from
 * those two values.
 */
using System;
using System.ComponentModel;
using Welvaren.Metric;
using Xunit;

public class Length2Tests
{
    private static readonly Length2 OneAndTwoMillimetres = new Length2(1m, 2m, LengthUnit.Millimeter);

    [Fact]
    public void ParseReadsTwoLengthsAndToStringWritesThem()
    {
        // Parse accepts a space after the comma and a bracketed unit. ToString writes both lengths
        // back with no space and bare units, and parsing that text again gives the same string.
        var pair = Length2.Parse("5mm, 3[cm]");

        Assert.Equal("5mm,3cm", pair.ToString());
        Assert.Equal("5mm,3cm", Length2.Parse(pair.ToString()).ToString());
    }

    [Fact]
    public void ParseRejectsNullAndAnythingButOneComma()
    {
        // Null raises ArgumentNullException rather than FormatException. One length, three lengths
        // and an unknown unit each raise FormatException.
        Assert.Throws<ArgumentNullException>(() => Length2.Parse(null));
        Assert.Throws<FormatException>(() => Length2.Parse("5mm"));
        Assert.Throws<FormatException>(() => Length2.Parse("5mm,3cm,1m"));
        Assert.Throws<FormatException>(() => Length2.Parse("5mm,3 furlongs"));
    }

    [Fact]
    public void ArithmeticWorksPerComponent()
    {
        var centimetre = new Length(1m, LengthUnit.Centimeter);

        Assert.Equal("11mm,22mm", (OneAndTwoMillimetres + new Length2(1m, 2m, LengthUnit.Centimeter)).ToString());
        // A single Length is added to both components, and the result keeps the pair's unit:
        // 1mm+10mm=11mm and 2mm+10mm=12mm. With the Length on the left, on the next line, the
        // result is in centimetres: 1cm+0.1cm=1.1cm.
        Assert.Equal("11mm,12mm", (OneAndTwoMillimetres + centimetre).ToString());
        Assert.Equal("1.1cm,1.2cm", (centimetre + OneAndTwoMillimetres).ToString());
        Assert.Equal("0mm,0mm", (OneAndTwoMillimetres - OneAndTwoMillimetres).ToString());
        // Subtracting 1cm gives 1-10=-9 and 2-10=-8 millimetres.
        Assert.Equal("-9mm,-8mm", (OneAndTwoMillimetres - centimetre).ToString());
        Assert.Equal("-1mm,-2mm", (-OneAndTwoMillimetres).ToString());
        Assert.Equal("1mm,2mm", (+OneAndTwoMillimetres).ToString());
        Assert.Equal("3mm,6mm", (OneAndTwoMillimetres * 3m).ToString());
        Assert.Equal("3mm,6mm", (3m * OneAndTwoMillimetres).ToString());
        // A decimal2 scales each component by its own factor: 1×3=3 and 2×4=8.
        Assert.Equal("3mm,8mm", (OneAndTwoMillimetres * new decimal2(3m, 4m)).ToString());
        Assert.Equal("0.5mm,1mm", (OneAndTwoMillimetres / 2m).ToString());
        Assert.Equal("3um,4um", new Length2(new decimal2(3m, 4m), LengthUnit.Micrometer).ToString());

        // Dividing one pair by another gives a unitless ratio for each component: 10mm/1mm=10 and
        // 10mm/2mm=5.
        var ratios = new Length2(1m, 1m, LengthUnit.Centimeter) / OneAndTwoMillimetres;
        Assert.Equal(10m, ratios.X);
        Assert.Equal(5m, ratios.Y);
    }

    [Fact]
    public void ComparisonsMinMaxAndAbsWorkPerComponent()
    {
        // Equality compares physical length, so 1cm equals 10mm and 0.1cm equals 1mm. Changing
        // either component alone makes the pairs unequal.
        Assert.True(new Length2(1m, 1m, LengthUnit.Centimeter) == new Length2(10m, 10m, LengthUnit.Millimeter));
        Assert.True(OneAndTwoMillimetres != new Length2(1m, 3m, LengthUnit.Millimeter));
        Assert.True(OneAndTwoMillimetres != new Length2(3m, 2m, LengthUnit.Millimeter));
        Assert.False(OneAndTwoMillimetres != new Length2(0.1m, 0.2m, LengthUnit.Centimeter));
        Assert.True(OneAndTwoMillimetres.Equals(Length2.Parse("0.1cm,2mm")));
        Assert.True(Length2.Zero == new Length2(0m, 0m, LengthUnit.Kilometer));

        var other = new Length2(3m, 0.1m, LengthUnit.Millimeter);
        // Min and Max choose per component, so the result can mix both inputs: min(1,3)=1 and
        // min(2,0.1)=0.1.
        Assert.Equal("1mm,0.1mm", Length2.Min(OneAndTwoMillimetres, other).ToString());
        Assert.Equal("3mm,2mm", Length2.Max(OneAndTwoMillimetres, other).ToString());
        Assert.Equal("1mm,2mm", (-OneAndTwoMillimetres).Abs().ToString());
    }

    [Fact]
    public void IndexerReachesXAndYOnly()
    {
        var pair = OneAndTwoMillimetres;
        pair[0] = new Length(7m, LengthUnit.Meter);
        // Adding 7m and 2mm keeps metres, the left operand's unit, which gives 7.002m. Only
        // indices 0 and 1 are valid, for both get and set.
        pair[1] = pair[0] + pair[1];

        Assert.Equal("7m,7.002m", pair.ToString());
        Assert.Throws<ArgumentOutOfRangeException>(() => pair[2]);
        Assert.Throws<ArgumentOutOfRangeException>(() => pair[-1] = Length.Zero);
    }

    [Fact]
    public void NanometerToMillimeterDividesBothValues()
    {
        // 2500000nm is 2.5mm and 1000nm is 0.001mm.
        Assert.Equal("2.5mm,0.001mm", new Length2(2500000m, 1000m, LengthUnit.Nanometer).NanometerToMillimeter().ToString());
    }

    /// <summary>
    /// Nanometre components come back in millimetres whether one or both of them are nanometres.
    /// The cm,nm pair comes back unchanged, its nanometres included.
    /// </summary>
    [Theory]
    [InlineData("2mm,3mm", "2mm,3mm")]
    [InlineData("2000000nm,3000000nm", "2mm,3mm")]
    [InlineData("2mm,3000000nm", "2mm,3mm")]
    [InlineData("2000000nm,3mm", "2mm,3mm")]
    [InlineData("2cm,3nm", "2cm,3nm")]
    public void FormatToMillimeterHandlesMillimetresAndNanometres(string text, string expected)
    {
        Assert.Equal(expected, Length2.Parse(text).FormatToMillimeter().ToString());
    }

    [Fact]
    public void TypeDescriptorConvertsTextAndLength2()
    {
        var converter = TypeDescriptor.GetConverter(typeof(Length2));

        Assert.True(converter.CanConvertFrom(typeof(string)));
        // The converter reads text with the same tolerance as Parse for spaces and brackets. A
        // decimal source raises NotSupportedException.
        Assert.Equal("1mm,2nm", ((Length2)converter.ConvertFromInvariantString("1mm, 2[nm]")).ToString());
        Assert.Equal("1mm,2mm", converter.ConvertToInvariantString(OneAndTwoMillimetres));
        Assert.Throws<NotSupportedException>(() => converter.ConvertFrom(7m));
    }
}
