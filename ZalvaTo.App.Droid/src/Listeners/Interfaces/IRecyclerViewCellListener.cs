/*
 * Callback that receives the position of a clicked RecyclerView cell.
 */
namespace ZalvaTo.App.Droid.Listeners.Interfaces
{
    public interface IRecyclerViewCellListener
    {
        void OnItemClick(int position);
    }
}
