/*
 * Holds the error code string from a failed authentication response.
 */
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class AuthenticationError
    {
        public string Code { get; set; }
    }
}
