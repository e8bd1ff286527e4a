/*
 * Serializable result copied back from Call, holding one integer.
 */
using System;
namespace DigiSaveRemoting
{
    [Serializable]
    public class Response
    {
        public int data;
    }
}
