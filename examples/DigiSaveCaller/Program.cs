// Example caller of DigiSaveRemoting: asks the running DigiSave.exe to open its SD card
// initialisation for a driver and prints Response.data (0 opened, 170 a dialog is busy,
// 1170 no card drive set).
using System;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using DigiSaveRemoting;

namespace DigiSaveCaller
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: DigiSaveCaller.exe <driver id> <driver name>");
                return 2;
            }
            ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            Message message = (Message)Activator.GetObject(typeof(Message), "ipc://ZalviVio/DigiSave");
            Response response = message.Call(new Request { driverId = args[0], driverName = args[1] });
            Console.WriteLine(response.data);
            return 0;
        }
    }
}
