/*
 * Holds plain objects as components and calls their public methods by name through reflection.
 * AddComponent stores at most one object per exact runtime type, together with its public instance
 * methods, read once. GetComponent finds an object by exact type. SendMessage searches from the
 * most recently added component backwards and invokes the first method with a matching name,
 * returning its result. A protected overload fills a TinyMethod with the main method and an
 * optional suffixed variant, for subclasses that resolve calls ahead of time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;

namespace Rpg
{
  public abstract class TinyBehaviour
  {
    /// <summary>
    ///   コンポーネントリスト
    ///   ターゲットとセンドメッセージのリストを持ちます
    ///   ソートはしません
    /// </summary>
    protected List<TinyComponent> components = new List<TinyComponent>();

    protected TinyBehaviour()
    {
    }

    /// <summary>
    ///   ターゲットをリストに登録
    /// </summary>
    /// <param name="target">ターゲット</param>
    public void AddComponent(object target)
    {
      // A null target fails here, because the type is read from the object itself.
      System.Type type = target.GetType();

      // 初期化さしているリストを参照
      int num = components.FindIndex(p => p.target.GetType() == type);
      // A second object of the same runtime type is ignored, and the first one stays registered.
      if (num < 0)
      {
        components.Add(new TinyComponent(target, GetComponentMethods(target)));
      }
    }

    /// <summary>
    ///   リストに登録されたターゲットかどうか
    /// </summary>
    /// <typeparam name="T">ターゲット1</typeparam>
    /// <returns>登録されたあと その場合登録されたターゲットのインスタンスが戻り値</returns>
    public T GetComponent<T>() where T : class
    {
      System.Type type = typeof(T);

      // 初期化さしているリストを参照
      int num = components.FindIndex(p => p.target.GetType() == type);
      // Uses exact type equality, so asking for a base class or interface returns null even when a
      // derived object is registered.
      return (num < 0) ? null : components[num].target as T;
    }

    /// <summary>
    ///   リストに登録されている対象にメッセージを転送
    ///   そのメソッドが戻り値があるならそれを戻す
    /// </summary>
    /// <param name="methodName">メソッド名</param>
    /// <param name="args">パラメータ</param>
    public object SendMessage(string methodName, params object[] args)
    {
      // Walking backwards lets a later-added component take the call when several define the same
      // method name.
      for (int i = components.Count - 1; i >= 0; i--)
      {
        TinyComponent component = components[i];

        // 参照
        MethodInfo method = GetMethod(methodName, component);
        if (method != null)
        {
          // Only the first component that has the method is called. Arguments go through
          // reflection unchecked, so a wrong count or type fails at Invoke.
          return method.Invoke(components[i].target, args);
        }
      }

      // Null here means no component has the method, but a found method that returns void or null
      // also gives null.
      return null;
    }

    /// <summary>
    /// Subclasses can override this to narrow which methods each component exposes.
    /// </summary>
    protected virtual MethodInfo[] GetComponentMethods(object target)
    {
      System.Type type = target.GetType();
      return type.GetMethods(BindingFlags.Instance | BindingFlags.Public);
    }

    /// <summary>
    /// Searches components from index start down to 0 and fills method from the first one that has
    /// methodName; start must be below the component count. The option is looked up on that same
    /// component under methodName + optionName; for example, "Update" with "Late" looks for
    /// "UpdateLate".
    /// </summary>
    protected bool GetMethod(string methodName, string optionName, int start, ref TinyMethod method)
    {
      if (start >= 0)
      {
        for (int i = start; i >= 0; i--)
        {
          TinyComponent component = components[i];

          // 参照
          MethodInfo method2 = GetMethod(methodName, component);
          if (method2 != null)
          {
            method.name = methodName;
            method.target = component.target;
            method.main = method2;
            method.option = (string.IsNullOrEmpty(optionName)) ? null : GetMethod(methodName + optionName, component);
            return true;
          }
        }
      }

      // False for a negative start or when no component has the method, and method is left
      // unchanged.
      return false;
    }

    protected MethodInfo GetMethod(string methodName, TinyComponent component)
    {
      if (component.methodInfos != null)
      {
        // The match is exact and case-sensitive on the name alone, so among overloads the first
        // one in the cached array is returned.
        MethodInfo found = System.Array.Find<MethodInfo>(component.methodInfos, info => info.Name.Equals(methodName));
        if (found != null)
        {
          return found;
        }
      }
      return null;
    }

    /// <summary>
    ///   TinyBehaviour で管理される対象と 対象のメソッドのペアを格納
    /// </summary>
    protected class TinyComponent
    {
      // 対象
      public object target;

      // 対象のメソッドリスト
      public MethodInfo[] methodInfos;

      public TinyComponent(object target, MethodInfo[] methodInfos)
      {
        this.target = target;
        this.methodInfos = methodInfos;
      }
    }

    /// <summary>
    /// Filled by the ref overload of GetMethod: the component that answers, its main method, and
    /// the optional variant, or null.
    /// </summary>
    protected struct TinyMethod
    {
      public string name;
      public object target;
      public MethodInfo main;
      public MethodInfo option;
    }
  }
}
