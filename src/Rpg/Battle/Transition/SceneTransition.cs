/*
 * Base for scene transition effects. Create loads a prefab by name, places it at the centre anchor
 * of the main UI panel and registers it in a static list. Start runs a coroutine through the Out,
 * Hold and In phases in that order. Each phase sets CurrentState, resets elapsed time, fires
 * onBeforeTransition, polls Dispatch once per frame until it returns false, then fires
 * onAfterTransition. After In the object unregisters itself and destroys its GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rpg.Battle.Transition
{
  /// <summary>
  /// シーン間遷移演出用のオブジェクトの基底クラス
  /// </summary>
  public abstract class SceneTransition : MonoBehaviour
  {
    public enum State
    {
      Out,
      Hold,
      In
    }

    /// <summary>
    /// Shared by every subclass; Create adds entries, and a finished transition or DestroyAll
    /// removes them.
    /// </summary>
    private static List<SceneTransition> transitionList =
      new List<SceneTransition>();

    public System.Action<SceneTransition> onBeforeTransition = null;

    public System.Action<SceneTransition> onAfterTransition = null;

    public State CurrentState
    {
      get;
      protected set;
    }

    protected virtual void Start()
    {
      // The string must match the coroutine method's name.
      StartCoroutine("ExecTransition");
    }

    public static SceneTransition Create(string fadeName)
    {
      GameObject go = null;
      GameObject prefab = Data.BattleResources.GetPrefab(Data.BattleResources.CommonModelPath(fadeName));
      if (prefab != null)
      {
        go = DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Center, prefab);
      }
      // Returns null if the prefab is missing or has no SceneTransition component, and only
      // non-null results are registered.
      SceneTransition t = go != null ? go.GetComponent<SceneTransition>() : null;
      if (t != null)
      {
        transitionList.Add(t);
      }
      return t;
    }

    public static void DestroyAll()
    {
      // Destroys the GameObjects even if their coroutines are still mid-phase.
      foreach (var t in transitionList)
      {
        Destroy(t.gameObject);
      }
      transitionList.Clear();
    }

    public static T Get<T>() where T : SceneTransition
    {
      System.Type type = typeof(T);
      // Matches the exact runtime type, so a subclass of T is not found, and the first match wins
      // when several are registered.
      return transitionList.Find(p => p.GetType() == type) as T;
    }

    /// <summary>
    /// Returning true keeps the current phase for another frame; false ends it.
    /// </summary>
    protected abstract bool Dispatch(float elapsedTime);

    protected virtual void OnBeforeTransition()
    {
      if (onBeforeTransition != null)
      {
        onBeforeTransition(this);
      }
    }

    protected virtual void OnAfterTransition()
    {
      if (onAfterTransition != null)
      {
        onAfterTransition(this);
      }
    }

    private System.Collections.IEnumerator ExecTransition()
    {
      float elapsedTime = 0f;
      CurrentState = State.Out;
      OnBeforeTransition();
      // Dispatch first sees 0, so a phase that returns false at zero elapsed time ends without
      // waiting a frame.
      while (Dispatch(elapsedTime))
      {
        // Elapsed time grows by one frame's delta before each later Dispatch call.
        elapsedTime += Time.deltaTime;
        yield return null;
      }
      OnAfterTransition();

      elapsedTime = 0f;
      CurrentState = State.Hold;
      OnBeforeTransition();
      while (Dispatch(elapsedTime))
      {
        elapsedTime += Time.deltaTime;
        yield return null;
      }
      OnAfterTransition();

      elapsedTime = 0f;
      CurrentState = State.In;
      OnBeforeTransition();
      while (Dispatch(elapsedTime))
      {
        elapsedTime += Time.deltaTime;
        yield return null;
      }
      OnAfterTransition();

      // Unregistering before destroying keeps Get and DestroyAll from seeing a finished
      // transition.
      transitionList.Remove(this);
      Destroy(gameObject);
    }
  }
}
