/*
 * Generic base that keeps one surviving component per type argument, kept across scene loads.
 * Awake registers the first instance, calls OnSingletonAwake and marks its object persistent,
 * while later duplicates destroy their whole game object. OnDestroy clears the instance and calls
 * OnSingletonDestroy only for the registered one.
 */
using UnityEngine;

public class SysSingletonBase<Type> : MonoBehaviour where Type : MonoBehaviour
{
	static Type instance_;
	/// <summary>
	/// null before the first Awake and after the instance is destroyed, so subclass static
	/// accessors that read through it throw then.
	/// </summary>
	public static Type instance
	{
		get
		{
			return instance_;
		}
	}
	//==================================================================================
	// プロトタイプ宣言
	//==================================================================================
	//シングルトン化されたときに呼ばれる
	protected virtual void OnSingletonAwake()
	{
	}

	//シングルトンが破棄されるときに呼ばれる
	protected virtual void OnSingletonDestroy()
	{
	}

	#region MonoBehaviorイベント

	protected void Awake()
	{
		if( instance_ != null )
		{
			// Destroys the entire game object, not just this component, so other components on a
			// duplicate's object go with it.
			Destroy( gameObject );			
			return;
		}
		// The cast gives null when this object is not a Type, e.g. a subclass declared with
		// another class as its type argument.
		instance_ = this as Type;
		if( instance_ == null )
		{
			DRAROTEC.SysDebug.LogError( "nullptr" );
			Destroy( gameObject );
			return;
		}

		// Runs after instance is set, so the hook can already reach the singleton through it.
		OnSingletonAwake();

		DontDestroyOnLoad( this.gameObject );
	}

	protected void OnDestroy()
	{
		if( instance_ == this )
		{
			DRAROTEC.SysDebug.Log( "[{0}] OnDestroy", GetType().Name );
			instance_ = null;
			OnSingletonDestroy();
		}
	}

	#endregion
}
