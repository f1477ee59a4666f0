/*
 * Wraps an observable collection with a record of items added and removed since the last
 * AcceptChanges; callers read these records through GetAddedEntities and GetRemovedEntities. Each
 * insert, removal or replacement updates the two lists, and an add cancels a pending removal of
 * the same item and vice versa. RejectChanges undoes the recorded edits with tracking switched
 * off. Backup and Restore save the IBackupable items' own backups by position and rebuild the list
 * to the saved length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Wellatix.Klex.Entities
{
  internal class ObservableReferenceCollection<T> : ObservableCollection<T>, IReferenceCollection<T>, IBackupable
  {
    private List<T> addedItems;
    private List<T> removedItems;
    /// <summary>
    /// While true, the overridden insert, remove and replace methods skip bookkeeping, so
    /// RejectChanges can undo edits without recording new ones.
    /// </summary>
    private bool isRejectingChanges = false;

    public ObservableReferenceCollection()
    {
      this.addedItems = new List<T>();
      this.removedItems = new List<T>();
    }

    protected override void InsertItem(int index, T item)
    {
      base.InsertItem(index, item);
      if (!this.isRejectingChanges)
      {
        // Re-inserting an item removed since the last accept cancels that removal instead of
        // counting as an addition.
        if (this.removedItems.Contains(item))
        {
          this.removedItems.Remove(item);
        }
        else
        {
          this.addedItems.Add(item);
        }
      }
    }
    protected override void RemoveItem(int index)
    {
      T item = this[index];
      base.RemoveItem(index);
      if (!this.isRejectingChanges)
      {
        // Removing an item that was only added since the last accept simply drops it from the
        // added list.
        if (this.addedItems.Contains(item))
        {
          this.addedItems.Remove(item);
        }
        else
        {
          this.removedItems.Add(item);
        }
      }
    }
    protected override void ClearItems()
    {
      // Every current item is recorded as removed before the base clear, and the added list is
      // then emptied.
      foreach (T item in this)
      {
        this.removedItems.Add(item);
      }
      base.ClearItems();

      this.addedItems.Clear();
    }

    protected override void SetItem(int index, T item)
    {
      T oldItem = this[index];

      base.SetItem(index, item);
      if (!this.isRejectingChanges)
      {
        // The replaced item is always recorded as removed, and the new one is recorded as added
        // unless it is already listed.
        this.removedItems.Add(oldItem);
        if (!this.addedItems.Contains(item))
        {
          this.addedItems.Add(item);
        }
      }
    }

    /// <summary>
    /// Stores, position by position, each item's own backup alongside the item.
    /// </summary>
    private class CollectionBackup
    {
      private object[] itemBackups;
      private object[] items;
      public CollectionBackup(ObservableReferenceCollection<T> collection)
      {
        this.itemBackups = new object[collection.Count];
        this.items = new object[collection.Count];
        for (int i = 0; i < collection.Count; i++)
        {
          IBackupable backupable = collection[i] as IBackupable;
          if (backupable != null)
          {
            this.itemBackups[i] = backupable.Backup();
          }
          this.items[i] = backupable;
        }
      }

      public object[] ItemBackups
      {
        get { return this.itemBackups; }
      }

      public object[] Items
      {
        get { return this.items; }
      }
    }

    #region IBackupable Members

    public object Backup()
    {
      return new CollectionBackup(this);
    }

    public void Restore(object backup)
    {
      CollectionBackup collectionBackup = (CollectionBackup)backup;

      // Walks the saved positions: it appends items when the list is now shorter, replaces items
      // that differ, then restores each item's own state.
      for (int i = 0; i < collectionBackup.Items.Length; i++)
      {
        //add item if it does not exist yet. This can happen if a portion
        //of the list was loaded from DB after the backup was created.
        if (this.Count < i + 1)
        {
          this.Add((T)collectionBackup.Items[i]);
        }
        else if (!this[i].Equals(collectionBackup.Items[i]))
        {
          //Replace item only if it was changed
          this[i] = (T)collectionBackup.Items[i];
        }

        ((IBackupable)this[i]).Restore(collectionBackup.ItemBackups[i]);
      }

      //if the collection was extended after the backup was created
      //remove items that are not contained the backup.
      while (this.Count > collectionBackup.Items.Length)
      {
        // Trims from the end until the count matches the saved length; these removals are tracked
        // as usual.
        this.RemoveAt(this.Count - 1);
      }

      //Do NOT restore added and removed items.
      //If reference object was loaded completely during modification
      //the object will be contained in collection
    }

    #endregion

    #region IReferenceCollection<T> Members

    /// <summary>
    /// Both lists are returned directly, so they reflect later changes until AcceptChanges clears
    /// them.
    /// </summary>
    public IEnumerable<T> GetAddedEntities()
    {
      return this.addedItems;
    }

    public IEnumerable<T> GetRemovedEntities()
    {
      return this.removedItems;
    }

    public void AcceptChanges()
    {
      this.addedItems.Clear();
      this.removedItems.Clear();
    }

    /// <summary>
    /// Added items are removed and removed items are appended at the end, so restored items may not
    /// return to their former positions.
    /// </summary>
    public void RejectChanges()
    {
      this.isRejectingChanges = true;
      foreach (T item in this.addedItems)
      {
        this.Remove(item);
      }
      foreach (T item in this.removedItems)
      {
        this.Add(item);
      }
      this.addedItems.Clear();
      this.removedItems.Clear();
      this.isRejectingChanges = false;
    }

    public bool HasChanged
    {
      get { return this.addedItems.Count > 0 || this.removedItems.Count > 0; }
    }
    #endregion
  }
}
