/*
 * A shipping recipient's name and postal address, with a second address line for unit or suite
 * details.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class ShippingAddress
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }
    }
}
