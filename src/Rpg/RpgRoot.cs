/*
 * Keeps a root sequence running for the component's lifetime. It creates an RpgSeqRoot, waits
 * until its request reports done, then destroys it and starts a new one. Any live sequence is
 * destroyed together with the component.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg {
public class RpgRoot : MonoBehaviour {
	void OnDestroy()
	{
		if ( root_ != null ) {
			root_.Destroy();
			root_ = null;
		}
	}

	void Update()
	{
		// Phases that need no waiting run within the same frame; the loop exits only while waiting
		// in phase 1 or on an unknown phase.
		while ( true ) {
			switch ( phase_ ) {
			// ---------------------------------------
			// 初期化
			// ---------------------------------------
			case 0:	// 開始
				root_ = new RpgSeqRoot();
				phase_ = 1;
				break;
	
			case 1:	// ルートＳＥＱの終了を待つ
				if ( !root_.request.isDone ) return;
				root_.Destroy();
				root_ = null;
				phase_ = 2;
				break;
	
			case 2:	// 次
				phase_ = 0;
				break;

			default:
				return;
			}
		}
	}

// ========================================
// private
//
private int phase_;
private SysSequenceBase root_;
};	// class RpgRoot
}	// namespace Rpg
