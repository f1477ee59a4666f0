/*
 * Presents a dictionary's values as a mutable list, so list-based consumers edit the dictionary
 * directly; the wrapper holds no copy, and changes made through either are seen by the other. List
 * positions follow the dictionary's own enumeration order, and each positional operation walks
 * that order from the start, so it costs time linear in Count. Add, Remove and the index setter
 * use the key selector to derive a value's key, while Contains and IndexOf compare values with
 * Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Wellatix.Klex.Common
{
  public class DictionaryWrapperList<TKey, TValue> : IList<TValue>, IList
  {
    private Dictionary<TKey, TValue> dictionary;
    private Func<TValue, TKey> keySelector;

    public DictionaryWrapperList(Dictionary<TKey, TValue> dictionary, Func<TValue, TKey> keySelector)
    {
      this.dictionary = dictionary;
      this.keySelector = keySelector;
    }

    public int IndexOf(TValue item)
    {
      int i = 0;
      foreach (var currentItem in dictionary.Values)
      {
        if (currentItem.Equals(item))
          return i;
        i++;
      }
      return -1;
    }

    /// <summary>
    /// Always throws NotSupportedException, so both Insert overloads refuse insertion.
    /// </summary>
    public void Insert(int index, TValue item)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// An index that is negative or not below Count matches no key, so nothing is removed and no
    /// exception is thrown.
    /// </summary>
    public void RemoveAt(int index)
    {
      int i = 0;
      TKey key = default(TKey);
      bool found = false;
      foreach (var currentKey in dictionary.Keys)
      {
        if (index == i)
        {
          key = currentKey;
          found = true;
          break;
        }
        i++;
      }
      if (found)
        dictionary.Remove(key);
    }

    public TValue this[int index]
    {
      get
      {
        if (index < Count)
        {
          int i = 0;
          foreach (var value in dictionary.Values)
          {
            if (i == index)
              return value;
            i++;
          }
          throw new Exception("Should never get here");
        }
        else
          throw new IndexOutOfRangeException();
      }
      // Computes the new value's key first; when it differs from the key at the index, the old
      // entry is removed and the new one added, so the value may end up at another position, and
      // when equal the entry is overwritten in place.
      set
      {
        if (index < Count)
        {
          var key = keySelector(value);
          int i = 0;
          foreach (var currentKey in dictionary.Keys)
          {
            if (i == index)
            {
              if (!dictionary.Comparer.Equals(currentKey, key))
                dictionary.Remove(currentKey);
              dictionary[key] = value;
              return;
            }
            i++;
          }
        }
        else
          throw new IndexOutOfRangeException();
      }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the selected key is already present, so
    /// duplicates are rejected.
    /// </summary>
    public void Add(TValue item)
    {
      var key = keySelector(item);
      dictionary.Add(key, item);
    }

    public void Clear()
    {
      dictionary.Clear();
    }

    public bool Contains(TValue item)
    {
      return dictionary.ContainsValue(item);
    }

    public void CopyTo(TValue[] array, int arrayIndex)
    {
      dictionary.Values.CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return dictionary.Count; }
    }

    public bool IsReadOnly
    {
      get { return false; }
    }

    /// <summary>
    /// Removes by the key derived from item, so a stored value with the same key is removed even if
    /// it is not equal to item.
    /// </summary>
    public bool Remove(TValue item)
    {
      var key = keySelector(item);
      return dictionary.Remove(key);
    }

    public IEnumerator<TValue> GetEnumerator()
    {
      return (IEnumerator<TValue>)dictionary.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return dictionary.Values.GetEnumerator();
    }

    /// <summary>
    /// Reports Count - 1 as the new item's index after adding.
    /// </summary>
    public int Add(object value)
    {
      Add((TValue)value);
      return dictionary.Count - 1;
    }

    public bool Contains(object value)
    {
      return Contains((TValue)value);
    }

    public int IndexOf(object value)
    {
      return IndexOf((TValue)value);
    }

    public void Insert(int index, object value)
    {
      Insert(index, (TValue)value);
    }

    public bool IsFixedSize
    {
      get { return false; }
    }

    public void Remove(object value)
    {
      Remove((TValue)value);
    }

    object IList.this[int index]
    {
      get
      {
        return this[index];
      }
      set
      {
        this[index] = (TValue)value;
      }
    }

    public void CopyTo(Array array, int index)
    {
      CopyTo((TValue[])array, index);
    }

    public bool IsSynchronized
    {
      get { return true; }
    }

    public object SyncRoot
    {
      get { return this; }
    }
  }
}
