/*
 * Relays a Request, passed by reference across .NET Remoting, to the handlers subscribed to
 * callEvent and returns their Response. A handler must subscribe before Call is used.
 */
using System;
using System.Threading;
namespace DigiSaveRemoting {
    public class Message: MarshalByRefObject {
        public delegate Response CallDelegate(Request request); 
        private CallDelegate _callEvent; 

        public event CallDelegate callEvent {
            add {
                CallDelegate incoming, original;
                // The add and remove accessors update the field without a lock. The combine is
                // retried whenever another thread changed _callEvent between the read and the
                // CompareExchange.
                do {
                   incoming = _callEvent;
                   original = (CallDelegate)CallDelegate.Combine(incoming, value);
                } while (Interlocked.CompareExchange(ref _callEvent, original, incoming) != incoming);
            }
            remove {
                CallDelegate incoming, original;
                do {
                    incoming = _callEvent;
                    original = (CallDelegate)CallDelegate.Remove(incoming, value);
                } while (Interlocked.CompareExchange(ref _callEvent, original, incoming) != incoming);
            }
        }

        public Response Call(Request request)
        {
            // With several handlers, only the last handler's Response is returned. With none, the
            // field is null and this throws.
            return _callEvent(request);
        }

        // Returning null keeps the remoted object alive for as long as the host runs.
        public override object InitializeLifetimeService() {
            return null;
        }

    }

}
