using System;

namespace Welvaren.Metric
{
    /// <summary>
    /// A pair of unitless values, such as the ratios of Length2 / Length2 or the factors of
    /// Length2 * decimal2.
    /// </summary>
    public struct decimal2
    {
        public decimal2(Decimal x, Decimal y)
        {
            this.x = x;
            this.y = y;
        }

        public Decimal X { get { return x; } }

        public Decimal Y { get { return y; } }

        private Decimal x;
        private Decimal y;
    }
}
