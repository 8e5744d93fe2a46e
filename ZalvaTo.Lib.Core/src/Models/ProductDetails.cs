/*
 * A flat product description covering name, price, category and device attributes, with flags for
 * device, BYOD, NDEL and customer-supplied SIM cases. It carries no serialization attributes.
 */
namespace ZalvaTo.Lib.Core.Models
{
	public class ProductDetails
	{
        public string Name { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        /// <summary>
        /// Decimal, so prices keep exact cents with no binary rounding.
        /// </summary>
        public decimal Price { get; set; }

        public string DeviceType { get; set; }

        public bool IsDevice { get; set; }

        public string Brand { get; set; }

        public string Color { get; set; }

        public string Capacity { get; set; }

        public string ImageUrl { get; set; }

        public bool IsBYOD { get; set; }

        public bool IsNDEL { get; set; }

		public bool CustomerProvidedSIM { get; set;}
	}
}
