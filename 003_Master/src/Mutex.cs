using System;
using System.Threading;

namespace Master
{
    public class Mutex : IDisposable
    {
        private System.Threading.Mutex mutex;

        /// <summary>
        /// True while this instance owns the mutex, so that only an owner releases it.
        /// </summary>
        private bool owned;

        /// <summary>
        /// Takes the lock on construction. If the named mutex already existed, initial ownership
        /// isn't granted, so this blocks until the current holder releases it.
        /// </summary>
        public Mutex(string name)
        {
            bool createdNew;
            this.mutex = new System.Threading.Mutex(true, name, out createdNew);
            this.owned = true;
            if (!createdNew)
            {
                try
                {
                    this.mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                }
            }
        }

        /// <summary>
        /// Ownership is granted only when createdNew comes back true; this overload never waits.
        /// </summary>
        public Mutex(string name, out bool createdNew)
        {
            this.mutex = new System.Threading.Mutex(true, name, out createdNew);
            this.owned = createdNew;
        }

        ~Mutex()
        {
            // The finalizer thread never owns the mutex, so only the handle is closed.
            this.owned = false;
            Dispose();
        }

        public void Dispose()
        {
            if (this.mutex != null)
            {
                if (this.owned)
                {
                    this.mutex.ReleaseMutex();
                }
                this.mutex.Close();
                this.mutex = null;
            }
        }

        public bool WaitOne()
        {
            this.owned = this.mutex.WaitOne();
            return this.owned;
        }
    }
}
