/*
 * Wraps a single ContentDTO payload with no JSON attribute mapping.
 */
namespace ZalvaTo.Lib.Core.DTOs
{
    public class SupportOverviewDTO
    {
        public ContentDTO Content { get; set; }
    }
}
