using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Xunit;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.Logon;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Tests
{
    public class HttpHandlerClientTests
    {
        [Fact]
        public void Post_SendsJsonRequestAndReadsAnswerOrServerError()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://localhost:" + port + "/QueryMetaData.ashx/";

            using (var http = new HttpListener())
            {
                http.Prefixes.Add(url);
                http.Start();
                // The local handler reads the request the way the handlers do (the JSON under the
                // request's UrlParam) and answers the repositories of its user, or an error.
                Task handler = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = http.GetContext();
                        string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                        string json = HttpUtility.ParseQueryString(form)["MetaDataRequest.LogOn"];
                        var request = (RequestDefinitionBase)new DataContractJsonSerializer(typeof(RequestDefinitionBase))
                            .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
                        var response = request.UserName == "alice"
                            ? new RepositoriesResponseDefinition { Repositories = new List<string> { "Main", request.Repository } }
                            : new RepositoriesResponseDefinition { Exception = new JsonException { Message = "Logon failed" } };
                        new DataContractJsonSerializer(typeof(RepositoriesResponseDefinition)).WriteObject(context.Response.OutputStream, response);
                        context.Response.Close();
                    }
                });

                var client = new HttpHandlerClient(url);
                var answer = client.Post<RepositoriesResponseDefinition>(new LogonRequestDefinition { UserName = "alice", Password = "pw", Repository = "Test" });
                Assert.Equal(new[] { "Main", "Test" }, answer.Repositories);

                var error = Assert.Throws<Exception>(() => client.Post<RepositoriesResponseDefinition>(new LogonRequestDefinition { UserName = "bob" }));
                Assert.Equal("Logon failed", error.Message);
                handler.Wait(10000);
            }
        }

        [Fact]
        public void AServerErrorOfTheNotLoggedInTypeBecomesAnExceptionWithItsMessage()
        {
            // The client turns the answer's error into an exception this way; the type has no parameterless constructor.
            var error = (Exception)new JsonException { Message = "Not logged in", Type = typeof(UserIsNotLoggedInException).FullName };

            Assert.Equal("Not logged in", error.Message);
        }
    }
}
