/*
 * Holds the encrypted card number and CVV together with the crypt card value and the key ID and
 * phase strings.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class EncryptedResults
    {
        public string EncryptedCardNumber { get; set; }
        public string EncryptedCvv { get; set; }
        public string CryptCard { get; set; }
        public string KeyID { get; set; }
        public string KeyPhase { get; set; }
    }
}
