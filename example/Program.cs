using System;
using System.ComponentModel;

namespace Welvaren.Metric.Example
{
    /// <summary>
    /// Reads each argument as a property editor would, through the type's TypeConverter, and
    /// prints it as read and in millimetres. A comma makes the argument a Length2.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (var arg in args)
            {
                var isPair = arg.Contains(",");
                var converter = TypeDescriptor.GetConverter(isPair ? typeof(Length2) : typeof(Length));

                try
                {
                    var read = converter.ConvertFromInvariantString(arg);

                    if (isPair)
                    {
                        var pair = (Length2)read;
                        Console.WriteLine("{0} is {1},{2}", pair, pair.X.ConverTo(LengthUnit.Millimeter), pair.Y.ConverTo(LengthUnit.Millimeter));
                    }
                    else
                    {
                        Console.WriteLine("{0} is {1}", read, ((Length)read).ConverTo(LengthUnit.Millimeter));
                    }
                }
                catch (FormatException)
                {
                    Console.WriteLine("\"{0}\" is not a length", arg);
                }
            }
        }
    }
}
