/*
 * Helpers for lists and sequences. SetupTasks refills an existing task list in place, and
 * OrEmptyIfNull lets callers enumerate a sequence that may be null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Replaces the contents of originalTasks with the non-null entries of newTasks, keeping
        /// their order. If originalTasks is null, nothing is stored.
        /// </summary>
        public static void SetupTasks(this List<Task> originalTasks, List<Task> newTasks)
        {
            // Clearing first means stale tasks are dropped rather than kept alongside the new
            // ones.
            originalTasks?.Clear();

            foreach (var newTask in newTasks)
            {
                if (newTask == null)
                    continue;
                
                originalTasks?.Add(newTask);
            }
        }

        /// <summary>
        /// A null sequence enumerates as empty.
        /// </summary>
        public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? System.Linq.Enumerable.Empty<T>();
        }
    }
}
