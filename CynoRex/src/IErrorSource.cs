/*
 * Contract for objects that raise ErrorReported events carrying ErrorEventArgs to subscribers.
 */
using System;

namespace CynoRex
{
    public interface IErrorSource
    {
        event EventHandler<ErrorEventArgs> ErrorReported;
    }
}
