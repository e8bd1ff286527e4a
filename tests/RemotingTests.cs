/*
 * Checks that DigiSaveRemoting's Message hands each Call to its callEvent handlers and returns
 * their Response, both across an IPC channel and in process. The IPC test hosts an instance under
 * a fresh port name and calls it through a transparent proxy. Afterwards it disconnects the
 * instance and unregisters both channels, even on failure.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using DigiSaveRemoting;
using Xunit;

namespace Tests
{
    public class RemotingTests
    {
        [Fact]
        public void CallCrossesTheIpcChannelAndReturnsTheHostsResponse()
        {
            string portName = "RemotingTests" + Guid.NewGuid().ToString("N");
            IpcServerChannel server = new IpcServerChannel(portName);
            IpcClientChannel client = new IpcClientChannel(new Hashtable { { "name", "client" } }, null);
            ChannelServices.RegisterChannel(server, false);
            ChannelServices.RegisterChannel(client, false);
            Message hosted = new Message();
            try
            {
                // The handler answers with the summed lengths of the two strings, 10 + 2 = 12, so
                // the result shows the request reached the host intact.
                hosted.callEvent += request => new Response { data = request.driverId.Length + request.driverName.Length };
                RemotingServices.Marshal(hosted, "DigiSave", typeof(Message));

                Message proxy = (Message)Activator.GetObject(typeof(Message), "ipc://" + portName + "/DigiSave");
                Response response = proxy.Call(new Request { driverId = "0000000001", driverName = "山田" });

                Assert.True(RemotingServices.IsTransparentProxy(proxy));
                Assert.Equal(12, response.data);
            }
            finally
            {
                RemotingServices.Disconnect(hosted);
                ChannelServices.UnregisterChannel(client);
                ChannelServices.UnregisterChannel(server);
            }
        }

        [Fact]
        public void WithTwoHandlersTheLastOnesResponseComesBack()
        {
            Message message = new Message();
            message.callEvent += request => new Response { data = 1 };
            message.callEvent += request => new Response { data = 2 };

            // A multicast delegate returns the result of its last handler, so the response from
            // the first handler is lost.
            Assert.Equal(2, message.Call(new Request()).data);
        }
    }
}
