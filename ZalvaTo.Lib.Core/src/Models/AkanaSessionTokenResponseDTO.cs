/*
 * Holds the single token string returned by a session-token response.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class AkanaSessionTokenResponseDTO
    {
        public string Token { get; set; }
    }
}
