/*
 * Serializable data copied to Call that names one driver.
 */
using System;
namespace DigiSaveRemoting
{
    [Serializable]
    public class Request
    {
        public string driverId;
        public string driverName;
    }
}
