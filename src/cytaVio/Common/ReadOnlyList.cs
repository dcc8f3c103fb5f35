/*
 * Exposes an IList<T> through a read-only surface that forwards lookups, counting, copying and
 * enumeration to it.
 */
namespace cytaVio.Common
{
  using System.Collections.Generic;
  using System.Collections;

  public class ReadOnlyList<T> : IEnumerable<T>
  {
    IList<T> _source;

    public ReadOnlyList(IList<T> source, bool copy)
    {
      // With copy true the wrapper holds its own List<T>, so later edits to the source stay
      // hidden; with false it reads the live source.
      if (copy)
        _source = new List<T>(source);
      else
        _source = source;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return _source.GetEnumerator();
    }

    public int IndexOf(T item)
    {
      return _source.IndexOf(item);
    }

    public T this[int index]
    {
      get { return _source[index]; }
    }

    public bool Contains(T item)
    {
      return _source.Contains(item);
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
      _source.CopyTo(array, arrayIndex);
    }

    public int Count { get { return _source.Count; } }

    public IEnumerator<T> GetEnumerator()
    {
      return _source.GetEnumerator();
    }
  }
}
