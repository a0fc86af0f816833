/*
 * Runs a PipeServer on a unique name and checks that messages arrive in order from both the
 * one-shot static send and a client kept open for several sends. After Close, sending fails and
 * nothing more arrives.
 */
namespace ZalleNor.Engine.Tests
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using Xunit;
    using ZalleNor.Engine.Interface;

    public class PipeTests
    {
        [Fact]
        public void MessagesSentToTheServerArriveUntilItCloses()
        {
            string pipeName = "zallenor-" + Guid.NewGuid().ToString("N");
            // The handler may run on another thread, so messages are handed over through a
            // blocking collection that TryTake waits on, up to 5000 ms.
            BlockingCollection<string> messages = new BlockingCollection<string>();
            PipeServer server = new PipeServer(pipeName);
            server.EventPipeDataReceived += (sender, message) => messages.Add(message);
            server.BeginWaitForConnection();

            InterfaceInfo info = new InterfaceInfo();
            info.AddData("cmd", "move");
            info.AddData("x", 3.5);
            Assert.True(PipeClient.SendMessage(pipeName, new List<string> { info.GetInfo() }));

            string received;
            Assert.True(messages.TryTake(out received, 5000));
            CommandHelper helper = new CommandHelper(received);
            Assert.Equal("move", helper.GetString("cmd"));
            Assert.Equal(3.5, helper.GetDouble("x"));

            // One client sends two messages over a single connection before it is disposed.
            using (PipeClient client = new PipeClient(pipeName))
            {
                Assert.True(client.SendMessage(new List<string> { "{cmd:wait};" }));
                Assert.True(messages.TryTake(out received, 5000));
                Assert.Equal("wait", new CommandHelper(received)["cmd"]);

                Assert.True(client.SendMessage(new List<string> { "{cmd:stop};" }));
            }

            Assert.True(messages.TryTake(out received, 5000));
            Assert.Equal("stop", new CommandHelper(received)["cmd"]);

            server.Close();
            // After Close the static send is expected to return false, and a 500 ms wait sees no
            // message.
            Assert.False(PipeClient.SendMessage(pipeName, new List<string> { "{cmd:late};" }));
            Assert.False(messages.TryTake(out received, 500));
        }

        [Fact]
        public void SendToAPipeNobodyListensOnFails()
        {
            // The unique name has no listener, so sending is expected to return false rather than
            // throw.
            Assert.False(PipeClient.SendMessage("zallenor-" + Guid.NewGuid().ToString("N"), new List<string> { "{a:1};" }));
        }
    }
}
