/*
 * A shipping option with a display name, a decimal price and a code.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class ShippingMethod
    {
        public string Name { get; set; }

        public decimal Price { get; set; }

        public string Code { get; set; }
    }
}
