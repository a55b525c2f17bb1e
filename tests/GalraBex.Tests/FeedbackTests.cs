/*
 * Runs FeedbackManager against a StubServer on the configured MessageServer address. Feedback must
 * reach the webhook with the username "tester (ID:<client id>)". Two messages sent to a registered
 * client must count as unread, be returned once in order, and then count as zero, while the
 * history still holds both.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GalraBex.Utilities;
using ServerStub;
using Xunit;

namespace GalraBex.Tests
{
    public class FeedbackTests
    {
        private static readonly string Server = ConfigurationManager.AppSettings["MessageServer"];

        [Fact]
        public async Task FeedbackReachesTheWebhookAndDirectMessagesAreReadOnce()
        {
            var clientId = Guid.NewGuid();
            // An HttpListener prefix must end with a slash, hence the "/" added to the server
            // address.
            using (var stub = new StubServer(Server + "/", null))
            using (var client = new WebClient())
            {
                Assert.True(FeedbackManager.Notify("Key 3 sticks", "tester", clientId));
                Assert.Equal(($"tester (ID:{clientId})", "Key 3 sticks"), stub.WebhookPosts.Single());

                await FeedbackManager.Register(clientId, "tester");
                foreach (var message in new[] { "Hello", "Don't press key 3" })
                {
                    // Each message is posted straight to the stub's SendMessage route as form
                    // fields, and each one raises this client's unread count by one.
                    client.UploadValues(Server + "/message/SendMessage", new NameValueCollection { { "clientId", clientId.ToString() }, { "message", message } });
                }

                Assert.Equal(2, await FeedbackManager.GetUnreadMessageCount(clientId));
                Assert.Equal(new[] { "Hello", "Don't press key 3" }, (await FeedbackManager.GetNotifications(clientId)).Select(n => n.Message));
                Assert.Equal(0, await FeedbackManager.GetUnreadMessageCount(clientId));
                Assert.Equal(new[] { "Hello", "Don't press key 3" }, (await FeedbackManager.GetNotificationHistory(clientId)).Select(n => n.Message));
            }
        }

        [Fact]
        public void FeedbackWithoutAServerIsNotSent()
        {
            // No StubServer is started here, so nothing listens at MessageServer and Notify must
            // report failure.
            Assert.False(FeedbackManager.Notify("Key 3 sticks", "tester", Guid.NewGuid()));
        }
    }
}
