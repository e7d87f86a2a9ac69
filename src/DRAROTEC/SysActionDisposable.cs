/*
 * Keeps a list of undo actions: Add registers a handler and records how to remove it. Free,
 * Dispose and the finalizer run every recorded removal once, then clear the list.
 */
using System;
using System.Collections.Generic;

namespace DRAROTEC {
public class SysActionDisposable : IDisposable {
  List<Action>  remover_ = new List<Action>();

  public SysActionDisposable(){}
  public void Add<T>(Action<T> action, Action<Action<T>> add, Action<Action<T>> remove)
  {
    remover_.Add(new Action(() => remove(action)));
    add(action);
  }
  public void Free()
  {
    foreach(var remover in remover_) remover();
    remover_.Clear();
  }
  ~SysActionDisposable()
  {
    Free();
  }

  public void Dispose()
  {
    Free();
  }
}

} // namespace DRAROTEC
