/*
 * Extension methods on Unity's legacy Animation component that test whether a clip is still
 * playing, and that play a clip forwards, backwards or held on its end. The play methods treat an
 * empty name as the component's default clip. They set speed, time and wrap mode on every state
 * with that name and then call Play. PlayReverse and SetLastFrame return the clip length.
 */
using UnityEngine;
 
namespace DRAROTEC{
public static class SysAnimationExtension{
  /*------------------------------------------------------------
    アニメーション再生中？
    @param  name   Animation Name
    1回再生ならfalse、loopならtrue
  --------------------------------------------------------------*/
  public static bool IsAnimating( this Animation animation, string name ){
    AnimationState state = animation[ name ];
    // アニメーションが設定されていない。
    if( state == null ){
      return false;
    }
    if( state.enabled == false ){
      return false;
    }
    // A ClampForever state stays enabled after its last frame, so time is compared with length;
    // e.g. length 2.0 and time 2.0 counts as finished.
    if( state.wrapMode == WrapMode.ClampForever  &&  state.time >= state.length ){
      return false;
    }
    return true;
  }
  
  /*------------------------------------------------------------
    アニメーション再生中？
    1つでも再生中ならtrue
  --------------------------------------------------------------*/
  public static bool IsAnimating(this Animation animation){
    // The same test as above is applied to each state: true as soon as one state is playing, false
    // for an Animation with no states.
    foreach( AnimationState state in animation ){
      if( state == null ){
        continue;
      }
      if( state.enabled == false ){
        continue;
      }
      if( state.wrapMode == WrapMode.ClampForever  &&  state.time >= state.length ){
        continue;
      }
      return true;
    }
    return false;
  }
  /*------------------------------------------------------------
    正再生
    @param  name   Animation Name
  --------------------------------------------------------------*/
  public static void PlayForward( this Animation animation, string name = "" ){
    if( name == string.Empty ){
      // 初期アニメーション登録されていないとスキップ
      if( animation.clip == null ){
        return;
      }
      name = animation.clip.name;
    }
    // Speed, time and wrap mode are set before Play so the clip plays once from frame 0 forwards.
    // A name with no matching state changes nothing here, but Play is still called with it.
    foreach( AnimationState state in animation ){
      if( state.name != name ){
        continue;
      }
      state.speed = 1f;
      state.time = 0f;
      state.wrapMode = WrapMode.Once;
    }
    animation.Play( name );
  }
  /*------------------------------------------------------------
    逆再生
    @param  name   Animation Name
  --------------------------------------------------------------*/
  public static float PlayReverse( this Animation animation, string name = "" ){
    if( name == string.Empty ){
      // 初期アニメーション登録されていないとスキップ
      if( animation.clip == null ){
        return 0f;
      }
      name = animation.clip.name;
    }

    float return_value = 0f;

    foreach( AnimationState state in animation ){
      if( state.name != name ){
        continue;
      }
      // Negative speed starting at time = length runs the clip from its end back to frame 0. The
      // returned length tells the caller how long that takes.
      state.speed = -1f;
      state.wrapMode = WrapMode.Once;
      state.time = state.length;
      return_value = state.length;
    }
    animation.Play( name );
    return return_value;
  }
  
  /*------------------------------------------------------------
    終了時の状態
    @param  name   Animation Name
  --------------------------------------------------------------*/
  public static float SetLastFrame( this Animation animation, string name = "" ){
    if( name == string.Empty ){
      if( animation.clip == null ){
        return 0f;
      }
      name = animation.clip.name;
    }
    
    float return_value = 0f;

    foreach( AnimationState state in animation ){
      if( state.name != name ){
        continue;
      }

      // Speed 0 at time = length holds the pose of the last frame. The return value is 0 when no
      // state matches the name.
      state.speed = 0f;
      state.wrapMode = WrapMode.Once;
      state.time = state.length;
      
      return_value = state.length;
    }
    animation.Play( name );
    return return_value;
  }
}
}// namespace DRAROTEC
