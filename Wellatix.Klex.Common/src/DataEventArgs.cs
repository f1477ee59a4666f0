/*
 * Event argument classes that hand one payload to event handlers, either untyped as object or
 * typed through the generic parameter T.
 */
using System;

namespace Wellatix.Klex.Common
{
    public class DataEventArgs : EventArgs
    {
        public DataEventArgs(object data)
        {
            this.Data = data;
        }

        public object Data { get; set; }
    }

    public class GenericDataEventArgs<T> : EventArgs
    {
        public GenericDataEventArgs(T data)
        {
            this.Data = data;
        }

        public T Data { get; set; }
    }
}
