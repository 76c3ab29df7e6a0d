// Stand-in for Thinktecture.IdentityModel.Client's HttpClient extension that sets Basic authentication.
using System.Net.Http.Headers;
using System.Text;

namespace System.Net.Http
{
    public static class HttpClientExtensions
    {
        public static void SetBasicAuthentication(this HttpClient client, string userName, string password)
        {
            string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
        }
    }
}
