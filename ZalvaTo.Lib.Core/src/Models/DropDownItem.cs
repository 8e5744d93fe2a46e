/*
 * Pairs a typed key with its display text; both are set once in the constructor and are read-only
 * afterwards.
 */
namespace ZalvaTo.Lib.Core.Models
{
	/// <summary>
	/// Drop down item.
	/// </summary>
	public class DropDownItem<T>
    {
		public DropDownItem(T key, string display)
        {
            Key = key;
            Display = display;
        }

		public T Key { get; private set; }
		public string Display { get; private set; }
    }
}
