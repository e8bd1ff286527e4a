using System;
using System.Threading;

namespace Master
{
    public class Mutex : IDisposable
    {
        private System.Threading.Mutex mutex;

        /// <summary>
        /// Takes the lock on construction. If the named mutex already existed, initial ownership
        /// isn't granted, so this blocks until the current holder releases it.
        /// </summary>
        public Mutex(string name)
        {
            bool createdNew;
            this.mutex = new System.Threading.Mutex(true, name, out createdNew);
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
        }

        ~Mutex()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (this.mutex != null)
            {
                this.mutex.ReleaseMutex();
                this.mutex.Close();
                this.mutex = null;
            }
        }

        public bool WaitOne()
        {
            return this.mutex.WaitOne();
        }
    }
}
