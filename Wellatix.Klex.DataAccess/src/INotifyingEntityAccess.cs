/*
 * Declares four events, one each for create, read, update and delete, each carrying DataEventArgs
 * for implementers to raise.
 */
using System;
using Wellatix.Klex.Common;

namespace Wellatix.Klex.DataAccess
{
    public interface INotifyingEntityAccess
    {
        event EventHandler<DataEventArgs> EntityCreated;
        event EventHandler<DataEventArgs> EntityRead;
        event EventHandler<DataEventArgs> EntityUpdated;
        event EventHandler<DataEventArgs> EntityDeleted;
    }
}
