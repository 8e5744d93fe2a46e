// Stands in for ModernHttpClient: the native handler is the plain managed HttpClientHandler.
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler { }
}
