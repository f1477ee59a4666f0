/*
 * Base for the data-access classes that holds the created, read, updated and deleted entity
 * events, each with a protected virtual raiser. Subclasses call a raiser to notify subscribers,
 * and the null-conditional invoke makes raising an event with no subscribers do nothing.
 */
using Wellatix.Klex.Common;
using Wellatix.Klex.DataAccess;
using System;

namespace Wellatix.Klex.BasicDataAccess
{
    internal abstract class EntityAccessBase : INotifyingEntityAccess
    {

        #region Event Methods

        protected virtual void OnEntityCreated(DataEventArgs e)
        {
            this.EntityCreated?.Invoke(this, e);
        }

        public event EventHandler<DataEventArgs> EntityCreated;

        protected virtual void OnEntityRead(DataEventArgs e)
        {
            this.EntityRead?.Invoke(this, e);
        }

        public event EventHandler<DataEventArgs> EntityRead;

        protected virtual void OnEntityUpdated(DataEventArgs e)
        {
            this.EntityUpdated?.Invoke(this, e);
        }

        public event EventHandler<DataEventArgs> EntityUpdated;

        protected virtual void OnEntityDeleted(DataEventArgs e)
        {
            this.EntityDeleted?.Invoke(this, e);
        }

        public event EventHandler<DataEventArgs> EntityDeleted;

        #endregion
    }
}
