/*
 * Holds a single session id string.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class RennotorSession
    {
        public string SessionId { get; set; }
    }
}
